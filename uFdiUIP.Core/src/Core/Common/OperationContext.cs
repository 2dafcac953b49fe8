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
    /// A request's priority; the data source's queue takes requests in arrival order.
    /// </summary>
    public enum Priorities
    {
        Normal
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
        public OperationMode OperationMode { get; set; }

        public Priorities Priority { get; set; }
    }
}
