// Stand-in for the C5 collections library (C5.dll). Written from the way UIP calls it
// (Client/Prio.cs, Network/DataSource.cs); it holds only the members those callers use.

namespace C5
{
    /// <summary>
    /// Opaque handle to an entry in a priority queue; the queue fills it in on Add.
    /// </summary>
    public interface IPriorityQueueHandle<T>
    {
    }
}
