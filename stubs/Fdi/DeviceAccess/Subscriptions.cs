// Stand-in for the FDI host API (namespace Fdi.DeviceAccess), written from the project's callers.
// Only uFdiUIP.Service's converters use these types; nothing in the repo browses or subscribes. The numeric
// types (uint client handle, double intervals and rates) are this stand-in's choice.
using System;
using Fdi.DataTypes;

namespace Fdi.DeviceAccess
{
    public class BrowseResult
    {
        public BrowseResult(string nodePath, string name, string label)
        {
            NodePath = nodePath;
            Name = name;
            Label = label;
        }

        public string NodePath { get; private set; }

        public string Name { get; private set; }

        public string Label { get; private set; }
    }

    public class MonitoredItemSpecifier
    {
        public MonitoredItemSpecifier(NodeSpecifier node, AttributeType attributeType, uint clientHandle, double samplingInterval)
        {
            Node = node;
            AttributeType = attributeType;
            ClientHandle = clientHandle;
            SamplingInterval = samplingInterval;
        }

        public NodeSpecifier Node { get; private set; }

        public AttributeType AttributeType { get; private set; }

        public uint ClientHandle { get; private set; }

        public double SamplingInterval { get; private set; }
    }

    public class SubscriptionId
    {
        public SubscriptionId(double revisedUpdateRate)
        {
            RevisedUpdateRate = revisedUpdateRate;
        }

        public double RevisedUpdateRate { get; private set; }
    }

    /// <summary>
    /// Identifies one monitored item of a subscription.
    /// </summary>
    public class MonitoredItemId
    {
    }

    public class SubscribeResult
    {
        public SubscribeResult(MonitoredItemId monitoredItemId)
        {
            MonitoredItemId = monitoredItemId;
        }

        public MonitoredItemId MonitoredItemId { get; private set; }
    }

    public class ChangeNotificationData
    {
        public DataValue Value { get; set; }

        public StatusCode StatusCode { get; set; }

        public DateTime SourceTimestamp { get; set; }

        public DateTime ServerTimestamp { get; set; }

        public uint ClientHandle { get; set; }

        public InnerErrorInfo InnerErrorInfo { get; set; }
    }
}
