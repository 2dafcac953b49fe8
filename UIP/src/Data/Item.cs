using System;
using UIP.Common;
using UIP.Core;

namespace UIP.Data
{
    /// <summary>
    /// The name of a device parameter.
    /// </summary>
    public class ItemIdentifier
    {
        public ItemIdentifier(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A device parameter addressed by name; the base of values and results.
    /// </summary>
    public class Item : UIPBase
    {
        public Item()
        {
        }

        public Item(string name)
        {
            Name = name;
        }

        public Item(ItemIdentifier identifier)
        {
            if (identifier != null)
            {
                Name = identifier.Name;
            }
        }

        public Item(Item item)
        {
            if (item != null)
            {
                Name = item.Name;
            }
        }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A value for a named item, e.g. one to write.
    /// </summary>
    public class ItemValue : Item
    {
        public ItemValue()
        {
        }

        public ItemValue(string name)
            : base(name)
        {
        }

        public ItemValue(ItemIdentifier identifier)
            : base(identifier)
        {
        }

        public ItemValue(string name, object value)
            : base(name)
        {
            Value = value;
        }

        public object Value { get; set; }
    }

    /// <summary>
    /// The value read for a named item and its status. The status starts as a Good code, never
    /// null, so callers can set its Code directly.
    /// </summary>
    public class ItemValueResult : ItemValue
    {
        private FDAStatusCode _StatusCode = new FDAStatusCode();

        public ItemValueResult()
        {
        }

        public ItemValueResult(string name)
            : base(name)
        {
        }

        public ItemValueResult(ItemIdentifier identifier)
            : base(identifier)
        {
        }

        public ItemValueResult(string name, int statusCode)
            : base(name)
        {
            _StatusCode = statusCode;
        }

        public FDAStatusCode StatusCode
        {
            get { return _StatusCode; }
            set { _StatusCode = value; }
        }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(object newValue, object oldValue)
        {
            NewValue = newValue;
            OldValue = oldValue;
        }

        public object NewValue { get; private set; }

        public object OldValue { get; private set; }
    }
}
