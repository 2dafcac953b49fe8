// Stand-in for the C5 collections library (C5.dll). Written from the way UIP calls it
// (Client/Prio.cs, Network/DataSource.cs); it holds only the members those callers use.

using System.Collections.Generic;

namespace C5
{
    /// <summary>
    /// Queue that hands out its smallest item first.
    /// </summary>
    public interface IPriorityQueue<T> : IEnumerable<T>
    {
        int Count { get; }

        /// <summary>
        /// Adds the item and sets handle to a new handle for it. Always returns true.
        /// </summary>
        bool Add(ref IPriorityQueueHandle<T> handle, T item);

        /// <summary>
        /// Adds the item without a handle. Always returns true.
        /// </summary>
        bool Add(T item);

        /// <summary>
        /// Removes and returns the smallest item; throws InvalidOperationException when empty.
        /// </summary>
        T DeleteMin();

        /// <summary>
        /// Removes the item behind the handle and returns it. A null handle, or one whose item is
        /// already gone, returns default(T).
        /// </summary>
        T Delete(IPriorityQueueHandle<T> handle);
    }
}
