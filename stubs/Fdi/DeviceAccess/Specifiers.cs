// Stand-in for the FDI host API (namespace Fdi.DeviceAccess), written from the project's callers.
using Fdi.DataTypes;

namespace Fdi.DeviceAccess
{
    /// <summary>
    /// Which attribute of a node a read asks for. The project reads only Value.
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
    /// A node by path, for example "/ParameterSet/PV", and whether to reach the online device.
    /// </summary>
    public class NodeSpecifier
    {
        public NodeSpecifier(string nodePath, bool useOnline)
        {
            NodePath = nodePath;
            UseOnline = useOnline;
        }

        public string NodePath { get; private set; }

        public bool UseOnline { get; private set; }

        public override string ToString()
        {
            return NodePath;
        }
    }

    /// <summary>
    /// An inclusive range of array elements.
    /// </summary>
    public class ArrayIndexRange
    {
        public ArrayIndexRange(int startIndex, int endIndex)
        {
            StartIndex = startIndex;
            EndIndex = endIndex;
        }

        public int StartIndex { get; private set; }

        public int EndIndex { get; private set; }
    }

    public class ReadSpecifier
    {
        public ReadSpecifier(NodeSpecifier node, AttributeType attributeType)
            : this(node, attributeType, null)
        {
        }

        public ReadSpecifier(NodeSpecifier node, AttributeType attributeType, ArrayIndexRange indexRange)
        {
            Node = node;
            AttributeType = attributeType;
            IndexRange = indexRange;
        }

        public NodeSpecifier Node { get; private set; }

        public AttributeType AttributeType { get; private set; }

        public ArrayIndexRange IndexRange { get; private set; }
    }

    public class WriteSpecifier
    {
        public WriteSpecifier(NodeSpecifier node, DataValue value)
            : this(node, value, null)
        {
        }

        public WriteSpecifier(NodeSpecifier node, DataValue value, ArrayIndexRange indexRange)
        {
            Node = node;
            Value = value;
            IndexRange = indexRange;
        }

        public NodeSpecifier Node { get; private set; }

        public DataValue Value { get; private set; }

        public ArrayIndexRange IndexRange { get; private set; }
    }
}
