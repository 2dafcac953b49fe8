/*
 * Collects data type names as string constants, each spelled the same as its constant name. They
 * cover bit and boolean, signed and unsigned integers, floating point, packed, text, date, time
 * and byte array forms, and the class holds nothing else.
 */
using System;
using System.Text;

namespace UIP.Common
{
    public class DataType
    {
        public const string Bool = "Bool";
        public const string Bit = "Bit";
        /// <summary>
        /// Byte and UInt8 are distinct names, and so are Int and Int32; the class keeps them as
        /// separate strings and does not alias one to the other.
        /// </summary>
        public const string Byte = "Byte";
        public const string Int = "Int";
        public const string Int8 = "Int8";
        public const string Int16 = "Int16";
        public const string Int24 = "Int24";        
        public const string Int32 = "Int32";
        public const string Int64 = "Int64";        
        public const string Float = "Float";
        public const string Double = "Double";
        public const string Packed = "Packed";
        public const string String = "String";
        public const string Date = "Date";
        public const string UInt8 = "UInt8";
        public const string UInt16 = "UInt16";
        public const string UInt32 = "UInt32";
        public const string UInt24 = "UInt24";
        public const string UInt64 = "UInt64";
        public const string Ascii = "Ascii";
        public const string Time = "Time";
        public const string ByteArray = "ByteArray";

        public const string HexDecimal = "HexDecimal";
    }
}
