/*
 * Wraps one string so it can be passed where IComparable, IFormattable or IConvertible values are
 * expected. Every ToString form returns the wrapped text unchanged. Comparison uses the other
 * object's ToString result. An implicit conversion lets plain strings be assigned directly.
 */
using System;

namespace SCTLParamView
{
  public class CDummyString : IComparable, IFormattable, IConvertible
  {
    /// <summary>
    /// Holds the wrapped text; the parameterless constructor sets it to an empty string rather than
    /// null.
    /// </summary>
    public String m_string;

    public CDummyString()
    {
      m_string = "";
    }

    public CDummyString(String str)
    {
      m_string = str;
    }

    /// <summary>
    /// Builds a new wrapper on each conversion, so CDummyString s = "abc"; compiles and two
    /// conversions of the same text give distinct instances.
    /// </summary>
    public static implicit operator CDummyString(string str)
    {
      return new CDummyString(str);
    }

    // IFormattable
    public override string ToString() { return m_string; }
    /// <summary>
    /// The format and provider arguments are ignored, so asking for "F2" still returns the raw
    /// text.
    /// </summary>
    public string ToString(string format) { return m_string; }
    public string ToString(string format, IFormatProvider provider) { return m_string; }

    // IConvertable
    public int CompareTo(object obj) { return m_string.CompareTo(obj.ToString()); }
    public TypeCode GetTypeCode() { return TypeCode.Object; }
    public bool ToBoolean(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public byte ToByte(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public char ToChar(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public DateTime ToDateTime(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public decimal ToDecimal(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public double ToDouble(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public short ToInt16(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public int ToInt32(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public long ToInt64(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public sbyte ToSByte(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public float ToSingle(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public string ToString(IFormatProvider provider) { return m_string.ToString(provider); }
    public ushort ToUInt16(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public uint ToUInt32(IFormatProvider provider) { throw new Exception("Not implemented."); }
    public ulong ToUInt64(IFormatProvider provider) { throw new Exception("Not implemented."); }

    public object ToType(Type conversionType, IFormatProvider provider)
    {
      // Only CDummyString itself is accepted, and this same instance is returned. typeof(string)
      // has TypeCode String and fails the first test. typeof(object) passes the first test but
      // fails the second, so both throw InvalidCastException.
      if (TypeCode.Object != Type.GetTypeCode(conversionType))
        throw new InvalidCastException(string.Format("Conversion to {0} is not supported.", conversionType.Name));
      else if (typeof(CDummyString).Equals(conversionType))
        return this;
      else
        throw new InvalidCastException(string.Format("Conversion to a {0} is not supported.", conversionType.Name));
    }
  }
}
