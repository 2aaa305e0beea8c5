using System;
using System.Windows.Forms;

namespace Utilities {
/// <summary>
/// Severities step by 8, so levels rise in order from TST 0 to SYS_ERR 48.
/// </summary>
public enum eErrorType
{
                TST = 0         // only for tests
    ,           INF = 8*1
    ,          WARN = 8*2
    ,           ERR = 8*3
    ,       EXP_ERR = 8*4       // guarded Exception errors
    ,           FAT = 8*5       // unguarded Exception errors
    ,       SYS_ERR = 8*6       // system errors, exceptions
};
} // namespace Utilities
