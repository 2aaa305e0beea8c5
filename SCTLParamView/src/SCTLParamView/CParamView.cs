using System;

namespace SCTLParamView {
/// <summary>
/// Parameter Views used as identificators in parameter information clas SCTLTypeINfo etc.
/// </summary>
public static class CParamView
{
// ATTENTION !!! ATTENTION !!! ATTENTION !!!
// The identifier strings have to be the same as in module files !!!
    public const string c_strParamViewValueDec   = "ValueDec";
    /// <summary>
    /// Must stay identical to the view names in module files. "String" also occurs as a type name.
    /// </summary>
    public const string c_strParamViewValueHex   = "ValueHex";
    public const string c_strParamViewString     = "String";
    public const string c_strParamViewEnum       = "Enum";
}// class CParamView
}// namespace SCTLParamView
