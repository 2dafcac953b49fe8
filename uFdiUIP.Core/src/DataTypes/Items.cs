using System;
using uFdiUIP.DataTypes.DataValues;

namespace uFdiUIP.DataTypes
{
    /// <summary>
    /// A text with its locale, for example ("Pressure", "en-US").
    /// </summary>
    public class LocalizedText
    {
        public LocalizedText(string text, string locale)
        {
            Text = text;
            Locale = locale;
        }

        public string Text { get; private set; }

        public string Locale { get; private set; }
    }

    /// <summary>
    /// Why an item failed: a symbolic id (an error code or name) and a text for the user.
    /// </summary>
    public class DiagnosticInformation
    {
        public DiagnosticInformation(string symbolicId, LocalizedText errorText)
        {
            SymbolicId = symbolicId;
            ErrorText = errorText;
        }

        public string SymbolicId { get; set; }

        public LocalizedText ErrorText { get; private set; }
    }

    /// <summary>
    /// A slice of an array item, both ends included.
    /// </summary>
    public class ArrayIndexRange
    {
        public int StartIndex { get; set; }

        public int EndIndex { get; set; }
    }

    /// <summary>
    /// An item to read, by name; the Value attribute unless told otherwise.
    /// </summary>
    public class ReadSpecifier
    {
        public ReadSpecifier()
        {
            AttributeType = AttributeType.Value;
        }

        public ReadSpecifier(string name)
            : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public AttributeType AttributeType { get; set; }

        public ArrayIndexRange ArrayIndexRange { get; set; }
    }

    /// <summary>
    /// An item to write, by name, with its value.
    /// </summary>
    public class WriteSpecifier
    {
        public WriteSpecifier(string name, DataValue value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public DataValue Value { get; set; }

        public ArrayIndexRange ArrayIndexRange { get; set; }
    }

    /// <summary>
    /// The outcome of reading one item. TransactionStatus is the protocol's own answer to the
    /// transaction that carried the item (for HART, the response code).
    /// </summary>
    public class ReadResult
    {
        public ReadResult(DataValue value, StatusCode statusCode, DateTime sourceTimestamp, DateTime serverTimestamp, DiagnosticInformation diagnosticInfo)
        {
            Value = value;
            StatusCode = statusCode;
            SourceTimestamp = sourceTimestamp;
            ServerTimestamp = serverTimestamp;
            DiagnosticInfo = diagnosticInfo;
        }

        public string Name { get; set; }

        public DataValue Value { get; set; }

        public StatusCode StatusCode { get; set; }

        public DateTime SourceTimestamp { get; set; }

        public DateTime ServerTimestamp { get; set; }

        public DiagnosticInformation DiagnosticInfo { get; set; }

        public int TransactionStatus { get; set; }

        public bool IsStatusBad()
        {
            return ((uint)StatusCode & (uint)StatusCode.Bad) != 0;
        }

        /// <summary>
        /// The value itself, for example a double for a DoubleValue, or null when there is none.
        /// </summary>
        public object GetValue()
        {
            return Value == null ? null : Value.Value;
        }
    }

    /// <summary>
    /// The outcome of writing one item.
    /// </summary>
    public class WriteResult
    {
        public WriteResult(string name, StatusCode statusCode, DiagnosticInformation diagnosticInfo)
        {
            Name = name;
            StatusCode = statusCode;
            DiagnosticInfo = diagnosticInfo;
        }

        public string Name { get; set; }

        public StatusCode StatusCode { get; set; }

        public DiagnosticInformation DiagnosticInfo { get; set; }

        public int TransactionStatus { get; set; }

        public bool IsStatusBad()
        {
            return ((uint)StatusCode & (uint)StatusCode.Bad) != 0;
        }
    }

    /// <summary>
    /// One field of a protocol command: its name (the item it carries), its data type name as
    /// configured, its value, and its configured priority (0 when none is given).
    /// </summary>
    public class Parameter
    {
        public Parameter(string name, string dataType)
        {
            Name = name;
            DataType = dataType;
        }

        public string Name { get; private set; }

        public string DataType { get; private set; }

        public object Value { get; set; }

        public int Priority { get; set; }
    }
}
