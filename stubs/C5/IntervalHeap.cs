// Stand-in for the C5 collections library (C5.dll). Written from the way UIP calls it
// (Client/Prio.cs, Network/DataSource.cs); it holds only the members those callers use.

using System;
using System.Collections;
using System.Collections.Generic;

namespace C5
{
    /// <summary>
    /// Binary min-heap priority queue. Items that compare equal come out in the order they were
    /// added. Every member takes an internal lock, since one thread adds while another removes.
    /// Enumeration walks a copy taken at the start, in no particular order.
    /// </summary>
    public class IntervalHeap<T> : IPriorityQueue<T>
    {
        private sealed class Handle : IPriorityQueueHandle<T>
        {
            public T Item;
            public long Sequence;
            // Position in the heap list, or -1 once the entry has left the queue.
            public int Index;
            public IntervalHeap<T> Owner;
        }

        private readonly object _Lock = new object();
        private readonly List<Handle> _Heap = new List<Handle>();
        private readonly IComparer<T> _Comparer;
        private long _NextSequence;

        public IntervalHeap()
        {
            _Comparer = Comparer<T>.Default;
        }

        public int Count
        {
            get { lock (_Lock) { return _Heap.Count; } }
        }

        public bool Add(ref IPriorityQueueHandle<T> handle, T item)
        {
            handle = Insert(item);
            return true;
        }

        public bool Add(T item)
        {
            Insert(item);
            return true;
        }

        public T DeleteMin()
        {
            lock (_Lock)
            {
                if (_Heap.Count == 0)
                {
                    throw new InvalidOperationException("The priority queue is empty.");
                }
                return RemoveAt(0);
            }
        }

        public T Delete(IPriorityQueueHandle<T> handle)
        {
            Handle entry = handle as Handle;
            lock (_Lock)
            {
                if (entry == null || entry.Owner != this || entry.Index < 0)
                {
                    return default(T);
                }
                return RemoveAt(entry.Index);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            List<T> items;
            lock (_Lock)
            {
                items = new List<T>(_Heap.Count);
                foreach (Handle entry in _Heap)
                {
                    items.Add(entry.Item);
                }
            }
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private Handle Insert(T item)
        {
            lock (_Lock)
            {
                Handle entry = new Handle();
                entry.Item = item;
                entry.Sequence = _NextSequence++;
                entry.Owner = this;
                entry.Index = _Heap.Count;
                _Heap.Add(entry);
                SiftUp(entry.Index);
                return entry;
            }
        }

        // Caller holds the lock.
        private T RemoveAt(int index)
        {
            Handle removed = _Heap[index];
            int last = _Heap.Count - 1;
            if (index != last)
            {
                Place(_Heap[last], index);
            }
            _Heap.RemoveAt(last);
            if (index != last)
            {
                SiftDown(index);
                SiftUp(index);
            }
            removed.Index = -1;
            return removed.Item;
        }

        private bool Less(Handle a, Handle b)
        {
            int result = _Comparer.Compare(a.Item, b.Item);
            if (result != 0)
            {
                return result < 0;
            }
            return a.Sequence < b.Sequence;
        }

        private void Place(Handle entry, int index)
        {
            _Heap[index] = entry;
            entry.Index = index;
        }

        private void SiftUp(int index)
        {
            Handle entry = _Heap[index];
            while (index > 0)
            {
                int parent = (index - 1) / 2;
                if (!Less(entry, _Heap[parent]))
                {
                    break;
                }
                Place(_Heap[parent], index);
                index = parent;
            }
            Place(entry, index);
        }

        private void SiftDown(int index)
        {
            Handle entry = _Heap[index];
            int count = _Heap.Count;
            while (true)
            {
                int child = 2 * index + 1;
                if (child >= count)
                {
                    break;
                }
                if (child + 1 < count && Less(_Heap[child + 1], _Heap[child]))
                {
                    child++;
                }
                if (!Less(_Heap[child], entry))
                {
                    break;
                }
                Place(_Heap[child], index);
                index = child;
            }
            Place(entry, index);
        }
    }
}
