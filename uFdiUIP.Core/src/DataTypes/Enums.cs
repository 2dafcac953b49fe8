/*
 * Declares the value kinds, node attributes, dialog results, button sets and message severities as
 * plain enums; none sets explicit numbers, so each member's value is its position from 0, and
 * inserting or reordering members changes any number already stored or compared.
 */
namespace uFdiUIP.DataTypes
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
        RightsFlags,
        EUInfo,
        LocalizedText
    }

    /// <summary>
    /// Which attribute of a node a read or subscription asks for.
    /// </summary>
    public enum AttributeType
    {
        NodeClass,
        Description,
        DequeueMethod,
        DisplayName,
        Label,
        AccessLevel,
        ValueRank,
        ArrayDimensions,
        EUInformation,
        SemanticsChanged,
        UserAccessLevel,
        MaxQueueSize,
        QueueSize,
        MinimumSamplingInterval,
        Value,
        Type,
        InitialState
    }

    /// <summary>
    /// None (0) and Null (7) are distinct members; a default-initialized result reads as None.
    /// </summary>
    public enum MessageBoxResult
    {
        None,
        Ok,
        Cancel,
        Yes,
        No,
        Blank,
        Underscore,
        Null
    }

    /// <summary>
    /// Default is 0, so an unset field reads as Default.
    /// </summary>
    public enum MessageButtons
    {
        Default,
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        Cancel
    }

    public enum MessageType
    {
        Info,
        Warning,
        Error,
        Question
    }
}
