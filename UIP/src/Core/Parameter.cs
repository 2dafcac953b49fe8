using System;
using System.Globalization;
using System.Text;

namespace UIP.Core
{
    /// <summary>
    /// One field of a device command. Pack turns Value into the field's bytes and Unpack turns the
    /// bytes back into Value, by DataType: a name of UIP.Common.DataType, matched ignoring case.
    /// As HART sends them, numbers are big-endian and Float/Double are IEEE 754.
    /// - Integers (Byte, Int, Int8..Int64, UInt8..UInt64): Length bytes, two's complement for the
    ///   signed names; a value that does not fit throws OverflowException.
    /// - Float 4 bytes, Double 8 bytes. Bool and Bit: Length bytes, non-zero is true.
    /// - String (Latin-1) and Ascii: Length bytes padded with NUL, which Unpack trims.
    /// - Packed: HART packed ASCII, 4 characters in 3 bytes, padded with spaces, which Unpack trims.
    /// - Date: day, month, year - 1900. Time: 1/32 ms since midnight, 4 bytes.
    /// - ByteArray: the bytes as they are; HexDecimal: the bytes as a hex string.
    /// Value may be given as the CLR type or as text (invariant culture); a null Value packs as
    /// zero bytes. Pack returns Length bytes, or the fixed size of Float, Double, Date and Time.
    /// </summary>
    public class Parameter : IParameter
    {
        private readonly string _Name;
        private readonly string _DataType;
        private readonly int _Length;

        public Parameter(string name, string dataType, int length)
        {
            _Name = name;
            _DataType = dataType;
            _Length = length;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string DataType
        {
            get { return _DataType; }
        }

        public int Length
        {
            get { return _Length; }
        }

        public object Value { get; set; }
        public int Position { get; set; }
        public string Group { get; set; }
        public int Index { get; set; }
        public int Bitmask { get; set; }
        public int ShiftLeft { get; set; }
        public int ShiftRight { get; set; }
        public bool IsConstantParam { get; set; }
        public int BitPosition { get; set; }
        public object ProcessItemValue { get; set; }
        public string ProcessItemName { get; set; }
        public string ScalingFactor { get; set; }
        public string Operation { get; set; }

        public byte[] Pack()
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            object value = Value;
            byte[] data;
            switch (TypeName)
            {
                case "FLOAT":
                    data = BitConverter.GetBytes(value == null ? 0f : Convert.ToSingle(value, inv));
                    break;
                case "DOUBLE":
                    data = BitConverter.GetBytes(value == null ? 0d : Convert.ToDouble(value, inv));
                    break;
                case "BOOL":
                case "BIT":
                    data = new byte[Math.Max(_Length, 1)];
                    data[data.Length - 1] = (byte)(value != null && Convert.ToBoolean(value, inv) ? 1 : 0);
                    return data;
                case "STRING":
                case "ASCII":
                    return PadTo(TextEncoding.GetBytes(value == null ? string.Empty : Convert.ToString(value, inv)));
                case "PACKED":
                    return PackAscii(value == null ? string.Empty : Convert.ToString(value, inv));
                case "DATE":
                    if (value == null)
                    {
                        return new byte[3];
                    }
                    DateTime date = Convert.ToDateTime(value, inv);
                    return new byte[] { (byte)date.Day, (byte)date.Month, checked((byte)(date.Year - 1900)) };
                case "TIME":
                    TimeSpan time = value == null ? TimeSpan.Zero : (value is TimeSpan ? (TimeSpan)value : TimeSpan.Parse(Convert.ToString(value, inv), inv));
                    data = BitConverter.GetBytes(checked((uint)(time.Ticks / (TimeSpan.TicksPerMillisecond / 32))));
                    break;
                case "BYTEARRAY":
                    return PadTo(value == null ? new byte[0] : (byte[])value);
                case "HEXDECIMAL":
                    return PadTo(Convert.FromHexString(value == null ? string.Empty : Convert.ToString(value, inv)));
                default:
                    int width = IntegerWidth();
                    ulong bits;
                    if (IsSigned)
                    {
                        long signedValue = value == null ? 0 : Convert.ToInt64(value, inv);
                        if (width < 8 && (signedValue < -(1L << (8 * width - 1)) || signedValue >= (1L << (8 * width - 1))))
                        {
                            throw new OverflowException(string.Format("{0} does not fit the {1} bytes of parameter {2}.", signedValue, width, _Name));
                        }
                        bits = (ulong)signedValue;
                    }
                    else
                    {
                        bits = value == null ? 0 : Convert.ToUInt64(value, inv);
                        if (width < 8 && (bits >> (8 * width)) != 0)
                        {
                            throw new OverflowException(string.Format("{0} does not fit the {1} bytes of parameter {2}.", bits, width, _Name));
                        }
                    }
                    data = new byte[width];
                    for (int i = width - 1; i >= 0; i--)
                    {
                        data[i] = (byte)bits;
                        bits >>= 8;
                    }
                    return data;
            }
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }
            return data;
        }

        public void Unpack(byte[] dataBuffer)
        {
            if (dataBuffer == null)
            {
                throw new ArgumentNullException("dataBuffer");
            }
            switch (TypeName)
            {
                case "FLOAT":
                    Value = BitConverter.ToSingle(BigEndian(dataBuffer, 4), 0);
                    break;
                case "DOUBLE":
                    Value = BitConverter.ToDouble(BigEndian(dataBuffer, 8), 0);
                    break;
                case "BOOL":
                case "BIT":
                    Value = Array.Exists(dataBuffer, b => b != 0);
                    break;
                case "STRING":
                case "ASCII":
                    Value = TextEncoding.GetString(dataBuffer).TrimEnd('\0');
                    break;
                case "PACKED":
                    Value = UnpackAscii(dataBuffer);
                    break;
                case "DATE":
                    Value = new DateTime(1900 + dataBuffer[2], dataBuffer[1], dataBuffer[0]);
                    break;
                case "TIME":
                    Value = TimeSpan.FromTicks(BitConverter.ToUInt32(BigEndian(dataBuffer, 4), 0) * (TimeSpan.TicksPerMillisecond / 32));
                    break;
                case "BYTEARRAY":
                    Value = (byte[])dataBuffer.Clone();
                    break;
                case "HEXDECIMAL":
                    Value = Convert.ToHexString(dataBuffer);
                    break;
                default:
                    int width = IntegerWidth();
                    if (dataBuffer.Length < width)
                    {
                        throw new ArgumentException(string.Format("Parameter {0} needs {1} bytes, got {2}.", _Name, width, dataBuffer.Length), "dataBuffer");
                    }
                    ulong raw = 0;
                    for (int i = 0; i < width; i++)
                    {
                        raw = (raw << 8) | dataBuffer[i];
                    }
                    // Sign-extend from the field width.
                    long signedRaw = width < 8 ? ((long)(raw << (64 - 8 * width))) >> (64 - 8 * width) : (long)raw;
                    switch (TypeName)
                    {
                        case "BYTE": case "UINT8": Value = (byte)raw; break;
                        case "UINT16": Value = (ushort)raw; break;
                        case "UINT24": case "UINT32": Value = (uint)raw; break;
                        case "UINT64": Value = raw; break;
                        case "INT8": Value = (sbyte)signedRaw; break;
                        case "INT16": Value = (short)signedRaw; break;
                        case "INT64": Value = signedRaw; break;
                        default: Value = width > 4 ? (object)signedRaw : (int)signedRaw; break;
                    }
                    break;
            }
        }

        private string TypeName
        {
            get { return _DataType == null ? string.Empty : _DataType.ToUpperInvariant(); }
        }

        private bool IsSigned
        {
            get { return TypeName.StartsWith("INT"); }
        }

        private Encoding TextEncoding
        {
            get { return TypeName == "ASCII" ? Encoding.ASCII : Encoding.Latin1; }
        }

        /// <summary>
        /// The byte count of an integer field: Length, 1 to 8.
        /// </summary>
        private int IntegerWidth()
        {
            switch (TypeName)
            {
                case "BYTE": case "INT": case "INT8": case "INT16": case "INT24": case "INT32": case "INT64":
                case "UINT8": case "UINT16": case "UINT24": case "UINT32": case "UINT64":
                    break;
                default:
                    throw new NotSupportedException(string.Format("Data type '{0}' of parameter {1} is not supported.", _DataType, _Name));
            }
            if (_Length < 1 || _Length > 8)
            {
                throw new NotSupportedException(string.Format("Parameter {0}: an integer field has 1 to 8 bytes, not {1}.", _Name, _Length));
            }
            return _Length;
        }

        private static byte[] BigEndian(byte[] dataBuffer, int size)
        {
            if (dataBuffer.Length < size)
            {
                throw new ArgumentException(string.Format("{0} bytes needed, got {1}.", size, dataBuffer.Length), "dataBuffer");
            }
            byte[] data = new byte[size];
            Array.Copy(dataBuffer, data, size);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }
            return data;
        }

        private byte[] PadTo(byte[] data)
        {
            if (data.Length > _Length)
            {
                throw new OverflowException(string.Format("{0} bytes do not fit the {1} bytes of parameter {2}.", data.Length, _Length, _Name));
            }
            byte[] padded = new byte[_Length];
            Array.Copy(data, padded, data.Length);
            return padded;
        }

        private byte[] PackAscii(string text)
        {
            int chars = _Length * 4 / 3;
            if (text.Length > chars)
            {
                throw new OverflowException(string.Format("'{0}' does not fit the {1} packed characters of parameter {2}.", text, chars, _Name));
            }
            text = text.PadRight(chars).ToUpperInvariant();
            byte[] data = new byte[_Length];
            for (int i = 0; i < chars; i++)
            {
                int code = text[i] & 0x3F;
                int bit = i * 6;
                // Six bits, most significant first, may straddle two bytes.
                int word = code << (10 - bit % 8);
                data[bit / 8] |= (byte)(word >> 8);
                if (bit / 8 + 1 < data.Length)
                {
                    data[bit / 8 + 1] |= (byte)word;
                }
            }
            return data;
        }

        private static string UnpackAscii(byte[] data)
        {
            StringBuilder text = new StringBuilder();
            for (int bit = 0; bit + 6 <= data.Length * 8; bit += 6)
            {
                int word = data[bit / 8] << 8 | (bit / 8 + 1 < data.Length ? data[bit / 8 + 1] : 0);
                int code = (word >> (10 - bit % 8)) & 0x3F;
                text.Append((char)(code < 0x20 ? code | 0x40 : code));
            }
            return text.ToString().TrimEnd(' ');
        }
    }
}
