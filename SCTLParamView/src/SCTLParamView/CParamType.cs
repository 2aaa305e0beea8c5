using System;

namespace SCTLParamView {
/// <summary>
/// Parameter Types used in parameter information clas SCTLTypeINfo etc.
/// </summary>
public static class CParamType
{
// ATTENTION !!! ATTENTION !!! ATTENTION !!!
// The identifier strings have to be the same as in module files !!!
    public const string c_strParamTypeBool   = "Bool";
    /// <summary>
    /// These values are compared against type names read from module files, so changing one breaks
    /// matching.
    /// </summary>
    public const string c_strParamTypeInt    = "Int";
    public const string c_strParamTypeUInt   = "UInt";
    public const string c_strParamTypeReal   = "Real";
    public const string c_strParamTypeString = "String";
    public const string c_strParamTypeVariant= "Variant";
    public const string c_strParamTypeDigits = "Digits";
}// class CParamType
}// namespace SCTLParamView
