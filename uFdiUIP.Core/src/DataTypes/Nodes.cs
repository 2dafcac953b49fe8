using System;
using uFdiUIP.DataTypes.DataValues;

namespace uFdiUIP.DataTypes
{
    /// <summary>
    /// A node of the device model by path, and whether to reach the online device.
    /// </summary>
    public class DpiNodeSpecifier
    {
        public string NodePath { get; set; }

        public bool UseOnline { get; set; }
    }

    /// <summary>
    /// One child node found by a browse.
    /// </summary>
    public class DpiBrowseResult
    {
        public DpiBrowseResult(string nodePath, string name, string label)
        {
            NodePath = nodePath;
            Name = name;
            Label = label;
        }

        public string NodePath { get; private set; }

        public string Name { get; private set; }

        public string Label { get; private set; }
    }

    /// <summary>
    /// A node attribute to watch; notifications carry the ClientHandle back.
    /// </summary>
    public class SubscribeItemSpecifier
    {
        public DpiNodeSpecifier Node { get; set; }

        public AttributeType AttributeType { get; set; }

        public uint ClientHandle { get; set; }

        public double SamplingInterval { get; set; }
    }

    /// <summary>
    /// A subscription as the host granted it.
    /// </summary>
    public class DpiSubscriptionId
    {
        public DpiSubscriptionId(double revisedUpdateRate)
        {
            RevisedUpdateRate = revisedUpdateRate;
        }

        public double RevisedUpdateRate { get; private set; }
    }

    /// <summary>
    /// A changed value of a subscribed item.
    /// </summary>
    public class NotificationData
    {
        public NotificationData(DataValue value, StatusCode statusCode, DateTime sourceTimestamp, DateTime serverTimestamp, uint clientHandle, DiagnosticInformation diagnosticInfo)
        {
            Value = value;
            StatusCode = statusCode;
            SourceTimestamp = sourceTimestamp;
            ServerTimestamp = serverTimestamp;
            ClientHandle = clientHandle;
            DiagnosticInfo = diagnosticInfo;
        }

        public DataValue Value { get; private set; }

        public StatusCode StatusCode { get; private set; }

        public DateTime SourceTimestamp { get; private set; }

        public DateTime ServerTimestamp { get; private set; }

        public uint ClientHandle { get; private set; }

        public DiagnosticInformation DiagnosticInfo { get; private set; }
    }

    /// <summary>
    /// Progress of a long operation, in percent.
    /// </summary>
    public class ProgressInfo
    {
        public int PercentComplete { get; set; }
    }

    /// <summary>
    /// An entry for the host's audit trail.
    /// </summary>
    public abstract class AuditTrailNotification
    {
    }

    /// <summary>
    /// A parameter as it stood before or after a change: its name and its value as text.
    /// </summary>
    public class ParameterState
    {
        public string Name { get; set; }

        public string Descriptor { get; set; }
    }

    public class ParameterChangeNotification : AuditTrailNotification
    {
        public ParameterState BeforeChange { get; set; }

        public ParameterState AfterChange { get; set; }
    }

    /// <summary>
    /// A function the user ran, described in Descriptor.
    /// </summary>
    public class FunctionNotication : AuditTrailNotification
    {
        public string Descriptor { get; set; }
    }

    public class GeneralNotification : AuditTrailNotification
    {
        public string Descriptor { get; set; }
    }
}
