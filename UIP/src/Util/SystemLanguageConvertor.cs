using System;
using System.Globalization;

namespace UIP.Util
{
    /// <summary>
    /// Turns text typed in the UI into the CLR value of a data type, reading numbers and dates in
    /// the user's (current) culture.
    /// </summary>
    public static class SystemLanguageConvertor
    {
        public static bool ConvertValueToNativeType(string dataType, object value, out object result)
        {
            result = value;
            if (value == null)
            {
                return false;
            }
            string text = value.ToString().Trim();
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                switch (dataType)
                {
                    case "Bool":
                    case "Bit":
                        result = bool.Parse(text);
                        break;
                    case "Byte":
                    case "UInt8":
                        result = byte.Parse(text, NumberStyles.Integer, culture);
                        break;
                    case "Int8":
                        result = sbyte.Parse(text, NumberStyles.Integer, culture);
                        break;
                    case "Int16":
                        result = short.Parse(text, NumberStyles.Integer, culture);
                        break;
                    case "UInt16":
                        result = ushort.Parse(text, NumberStyles.Integer, culture);
                        break;
                    case "Int":
                    case "Int24":
                    case "Int32":
                        result = int.Parse(text, NumberStyles.Integer, culture);
                        break;
                    case "UInt24":
                    case "UInt32":
                        result = uint.Parse(text, NumberStyles.Integer, culture);
                        break;
                    case "Int64":
                        result = long.Parse(text, NumberStyles.Integer, culture);
                        break;
                    case "UInt64":
                        result = ulong.Parse(text, NumberStyles.Integer, culture);
                        break;
                    case "Float":
                        result = float.Parse(text, NumberStyles.Float, culture);
                        break;
                    case "Double":
                        result = double.Parse(text, NumberStyles.Float, culture);
                        break;
                    case "Date":
                    case "Time":
                        result = DateTime.Parse(text, culture);
                        break;
                    default:
                        result = text;
                        break;
                }
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}
