using uFdiUIP.DataTypes;

namespace uFdiUIP.Core.Delegates
{
    /// <summary>
    /// Receives the results of a queued read, or null when the read failed.
    /// </summary>
    public delegate void ReadCompletedCallback(DpiList<ReadResult> results);

    /// <summary>
    /// Receives the results of a queued write, or null when the write failed.
    /// </summary>
    public delegate void WriteCompletedCallback(DpiList<WriteResult> results);
}
