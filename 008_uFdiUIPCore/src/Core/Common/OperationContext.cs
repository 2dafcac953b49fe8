using System.ComponentModel;

namespace uFdiUIP.Core.Common
{
    /// <summary>
    /// Where a request goes: the device's offline data set, the online device, or the online
    /// device block by block.
    /// </summary>
    public enum OperationMode
    {
        Offline,
        OnlineMode,
        ScanAllBlocks
    }

    /// <summary>
    /// Queued requests of a higher priority go first.
    /// </summary>
    public enum Priorities
    {
        Low,
        Normal,
        High
    }

    /// <summary>
    /// What a command does; configurations name it by its description.
    /// </summary>
    public enum Operations
    {
        [Description("Read")]
        Read,
        [Description("Write")]
        Write
    }

    /// <summary>
    /// How a read or write request is to be carried out.
    /// </summary>
    public class OperationContext
    {
        public OperationContext()
        {
            Priority = Priorities.Normal;
        }

        public OperationMode OperationMode { get; set; }

        public Priorities Priority { get; set; }
    }
}
