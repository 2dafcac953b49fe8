using System;
using System.Globalization;

namespace uFdiUIP.DataTypes.DataValues
{
    /// <summary>
    /// A typed value of an item. Value is the CLR value boxed, for example a double for a
    /// DoubleValue.
    /// </summary>
    public abstract class DataValue
    {
        protected DataValue(DataType dataType, object value)
        {
            DataType = dataType;
            Value = value;
        }

        public DataType DataType { get; private set; }

        public object Value { get; private set; }

        /// <summary>
        /// Wraps a value as the given type, converting it (invariant culture) as needed: for
        /// example Float and 1.5d give a FloatValue of 1.5f, Int and "7" an IntValue of 7. A null
        /// value gives a NullValue; Short is widened into an IntValue.
        /// </summary>
        public static DataValue GetDataValue(DataType dataType, object value)
        {
            if (value == null)
            {
                return new NullValue();
            }

            IFormatProvider invariant = CultureInfo.InvariantCulture;
            switch (dataType)
            {
                case DataType.Null:
                    return new NullValue();
                case DataType.Float:
                    return new FloatValue(Convert.ToSingle(value, invariant));
                case DataType.Double:
                    return new DoubleValue(Convert.ToDouble(value, invariant));
                case DataType.Byte:
                    return new ByteValue(Convert.ToByte(value, invariant));
                case DataType.SByte:
                    return new SByteValue(Convert.ToSByte(value, invariant));
                case DataType.Short:
                case DataType.Int:
                    return new IntValue(Convert.ToInt32(value, invariant));
                case DataType.Long:
                    return new LongValue(Convert.ToInt64(value, invariant));
                case DataType.UShort:
                    return new UShortValue(Convert.ToUInt16(value, invariant));
                case DataType.UInt:
                    return new UIntValue(Convert.ToUInt32(value, invariant));
                case DataType.ULong:
                    return new ULongValue(Convert.ToUInt64(value, invariant));
                case DataType.DateTime:
                    return new DateTimeValue(Convert.ToDateTime(value, invariant));
                case DataType.TimeSpan:
                    return new TimeSpanValue((TimeSpan)value);
                case DataType.String:
                    return new StringValue(Convert.ToString(value, invariant));
                case DataType.Binary:
                    return new BinaryValue((byte[])value);
                case DataType.Boolean:
                    return new BooleanValue(Convert.ToBoolean(value, invariant));
                case DataType.EUInfo:
                    return new EUInfoValue((EUInfo)value);
                case DataType.LocalizedText:
                    return new LocalizedTextValue((LocalizedText)value);
                default:
                    throw new NotSupportedException("No data value for type " + dataType + ".");
            }
        }
    }

    public class NullValue : DataValue
    {
        public NullValue()
            : base(DataType.Null, null)
        {
        }
    }

    public class FloatValue : DataValue
    {
        public FloatValue(float value)
            : base(DataType.Float, value)
        {
        }
    }

    public class DoubleValue : DataValue
    {
        public DoubleValue(double value)
            : base(DataType.Double, value)
        {
        }
    }

    public class ByteValue : DataValue
    {
        public ByteValue(byte value)
            : base(DataType.Byte, value)
        {
        }
    }

    public class SByteValue : DataValue
    {
        public SByteValue(sbyte value)
            : base(DataType.SByte, value)
        {
        }
    }

    public class IntValue : DataValue
    {
        public IntValue(int value)
            : base(DataType.Int, value)
        {
        }
    }

    public class LongValue : DataValue
    {
        public LongValue(long value)
            : base(DataType.Long, value)
        {
        }
    }

    public class UShortValue : DataValue
    {
        public UShortValue(ushort value)
            : base(DataType.UShort, value)
        {
        }
    }

    public class UIntValue : DataValue
    {
        public UIntValue(uint value)
            : base(DataType.UInt, value)
        {
        }
    }

    public class ULongValue : DataValue
    {
        public ULongValue(ulong value)
            : base(DataType.ULong, value)
        {
        }
    }

    public class DateTimeValue : DataValue
    {
        public DateTimeValue(DateTime value)
            : base(DataType.DateTime, value)
        {
        }
    }

    public class TimeSpanValue : DataValue
    {
        public TimeSpanValue(TimeSpan value)
            : base(DataType.TimeSpan, value)
        {
        }
    }

    public class StringValue : DataValue
    {
        public StringValue(string value)
            : base(DataType.String, value)
        {
        }
    }

    public class BooleanValue : DataValue
    {
        public BooleanValue(bool value)
            : base(DataType.Boolean, value)
        {
        }
    }

    /// <summary>
    /// Binary data; Value is typed as the bytes.
    /// </summary>
    public class BinaryValue : DataValue
    {
        public BinaryValue(byte[] value)
            : base(DataType.Binary, value)
        {
        }

        public new byte[] Value
        {
            get { return (byte[])base.Value; }
        }
    }

    /// <summary>
    /// Engineering unit information: a unit code and its display name.
    /// </summary>
    public class EUInfo
    {
        public EUInfo(int unitId, LocalizedText displayName)
        {
            UnitId = unitId;
            DisplayName = displayName;
        }

        public int UnitId { get; private set; }

        public LocalizedText DisplayName { get; private set; }
    }

    public class EUInfoValue : DataValue
    {
        public EUInfoValue(EUInfo value)
            : base(DataType.EUInfo, value)
        {
        }
    }

    public class LocalizedTextValue : DataValue
    {
        public LocalizedTextValue()
            : base(DataType.LocalizedText, null)
        {
        }

        public LocalizedTextValue(LocalizedText value)
            : base(DataType.LocalizedText, value)
        {
        }
    }
}
