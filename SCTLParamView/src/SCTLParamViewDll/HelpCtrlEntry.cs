using System.Collections.Generic;

namespace SCTLParamViewDll
{
    /// <summary>
    /// The help of one control, one display per language.
    /// </summary>
    public class HelpCtrlEntry
    {
        public string ControlName;
        public Dictionary<string, HelpOption> dictLanguage = new Dictionary<string, HelpOption>();
    }

    /// <summary>
    /// One help display: Type is "text", "html" or "picture"; Display is the text or the file name.
    /// </summary>
    public class HelpOption
    {
        public string Language;
        public string Type;
        public string Display;
    }
}
