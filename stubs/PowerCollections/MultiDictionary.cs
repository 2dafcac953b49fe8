// Stand-in for Wintellect Power Collections (PowerCollections.dll). Written from the way UIP
// calls it (Client/ClientFDADevice.cs); it holds only the members that caller uses.

using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// Dictionary that maps each key to a collection of values. A key exists only while it has at
    /// least one value. The indexer, Values and the enumerator return read-only copies, so the
    /// dictionary may be changed while a caller walks what they returned.
    /// </summary>
    public class MultiDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, ICollection<TValue>>>
    {
        private readonly Dictionary<TKey, List<TValue>> _Items = new Dictionary<TKey, List<TValue>>();
        private readonly bool _AllowDuplicateValues;

        /// <summary>
        /// When allowDuplicateValues is false, adding a value the key already holds does nothing.
        /// </summary>
        public MultiDictionary(bool allowDuplicateValues)
        {
            _AllowDuplicateValues = allowDuplicateValues;
        }

        /// <summary>
        /// Empty read-only collection when the key is absent.
        /// </summary>
        public ICollection<TValue> this[TKey key]
        {
            get
            {
                List<TValue> values;
                if (_Items.TryGetValue(key, out values))
                {
                    return new ReadOnlyCollection<TValue>(new List<TValue>(values));
                }
                return new ReadOnlyCollection<TValue>(new List<TValue>());
            }
        }

        /// <summary>
        /// Every value of every key, one entry per key-value pair.
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                List<TValue> all = new List<TValue>();
                foreach (List<TValue> values in _Items.Values)
                {
                    all.AddRange(values);
                }
                return new ReadOnlyCollection<TValue>(all);
            }
        }

        public void Add(TKey key, TValue value)
        {
            List<TValue> values;
            if (!_Items.TryGetValue(key, out values))
            {
                values = new List<TValue>();
                _Items.Add(key, values);
            }
            if (_AllowDuplicateValues || !values.Contains(value))
            {
                values.Add(value);
            }
        }

        public bool Contains(TKey key, TValue value)
        {
            List<TValue> values;
            return _Items.TryGetValue(key, out values) && values.Contains(value);
        }

        public bool ContainsKey(TKey key)
        {
            return _Items.ContainsKey(key);
        }

        /// <summary>
        /// Removes one occurrence of the value; the key goes too when its last value is removed.
        /// </summary>
        public bool Remove(TKey key, TValue value)
        {
            List<TValue> values;
            if (!_Items.TryGetValue(key, out values) || !values.Remove(value))
            {
                return false;
            }
            if (values.Count == 0)
            {
                _Items.Remove(key);
            }
            return true;
        }

        public void Clear()
        {
            _Items.Clear();
        }

        public IEnumerator<KeyValuePair<TKey, ICollection<TValue>>> GetEnumerator()
        {
            List<KeyValuePair<TKey, ICollection<TValue>>> pairs = new List<KeyValuePair<TKey, ICollection<TValue>>>(_Items.Count);
            foreach (KeyValuePair<TKey, List<TValue>> pair in _Items)
            {
                ICollection<TValue> copy = new ReadOnlyCollection<TValue>(new List<TValue>(pair.Value));
                pairs.Add(new KeyValuePair<TKey, ICollection<TValue>>(pair.Key, copy));
            }
            return pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
