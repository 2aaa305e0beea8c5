/*
 * Marks which parameter form is shown: none, module, or channel.
 */
using System.Windows.Forms;

namespace SCTLParamViewDll {
public enum eFormTypeShown 
{ 
    Nothing, 
    ModuleParam, 
    ChannelParam 
}
} // namespace SCTLParamViewDll
