using System;
using System.ComponentModel;
using System.Reflection;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.DataTypes;

namespace uFdiUIP.Core.Util
{
    public static class Utility
    {
        /// <summary>
        /// The status code of that number; a number that is none of them gives Bad.
        /// </summary>
        public static StatusCode GetStatusCode(uint statusCode)
        {
            return Enum.IsDefined(typeof(StatusCode), statusCode) ? (StatusCode)statusCode : StatusCode.Bad;
        }

        /// <summary>
        /// The text of the member's [Description], or its name when it has none.
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute description = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
            return description == null ? value.ToString() : description.Description;
        }
    }

    public static class DPIUtility
    {
        /// <summary>
        /// The data value type for a configured data type name (a UIP.Common.DataType name,
        /// ignoring case): for example Float gives Float, UInt16 gives UShort, Packed gives
        /// String. An unknown name gives Null.
        /// </summary>
        public static DataType GetDataType(string dataTypeName)
        {
            switch ((dataTypeName ?? string.Empty).ToUpperInvariant())
            {
                case "FLOAT":
                    return DataType.Float;
                case "DOUBLE":
                    return DataType.Double;
                case "BYTE":
                case "UINT8":
                    return DataType.Byte;
                case "INT8":
                    return DataType.SByte;
                case "INT":
                case "INT16":
                case "INT24":
                case "INT32":
                    return DataType.Int;
                case "INT64":
                    return DataType.Long;
                case "UINT16":
                    return DataType.UShort;
                case "UINT24":
                case "UINT32":
                    return DataType.UInt;
                case "UINT64":
                    return DataType.ULong;
                case "BOOL":
                case "BIT":
                    return DataType.Boolean;
                case "STRING":
                case "ASCII":
                case "PACKED":
                case "HEXDECIMAL":
                    return DataType.String;
                case "DATE":
                    return DataType.DateTime;
                case "TIME":
                    return DataType.TimeSpan;
                case "BYTEARRAY":
                    return DataType.Binary;
                default:
                    return DataType.Null;
            }
        }
    }

    /// <summary>
    /// Loads types through UIP's UIP.Util.TypeLoader.
    /// </summary>
    public class TypeLoader : ITypeLoader
    {
        public Type LoadType(string typeName)
        {
            return global::UIP.Util.TypeLoader.LoadType(typeName);
        }
    }
}
