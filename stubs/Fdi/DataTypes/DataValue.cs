// Stand-in for the FDI host API (namespace Fdi.DataTypes), written from the project's callers.
using System;

namespace Fdi.DataTypes
{
    /// <summary>
    /// The kind of value a DataValue holds.
    /// </summary>
    public enum DataType
    {
        Null,
        Float,
        Double,
        Byte,
        SByte,
        Int,
        Short,
        Long,
        UShort,
        UInt,
        ULong,
        DateTime,
        TimeSpan,
        String,
        Binary,
        Boolean,
        EUInfo,
        LocalizedText,
        RightsFlags
    }

    /// <summary>
    /// A typed value read from or written to a device node. Value is the CLR value boxed, for
    /// example a float for a FloatValue.
    /// </summary>
    public abstract class DataValue
    {
        private readonly DataType _DataType;
        private readonly object _Value;

        protected DataValue(DataType dataType, object value)
        {
            _DataType = dataType;
            _Value = value;
        }

        public DataType DataType
        {
            get { return _DataType; }
        }

        public object Value
        {
            get { return _Value; }
        }

        public override string ToString()
        {
            return _DataType + ":" + (_Value == null ? "null" : _Value.ToString());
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
    /// Binary data. Value is typed here because uFdiUIP.Service reads the bytes from the BinaryValue itself.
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

    public class AccessRightsValue : DataValue
    {
        public AccessRightsValue(AccessRight value)
            : base(DataType.RightsFlags, value)
        {
        }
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
