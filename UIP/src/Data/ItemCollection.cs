/*
 * Keeps Item objects keyed by name and adds helpers to add items by name, find an item's position,
 * copy the items to an array and print them. Disposing only empties the collection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System;

namespace UIP.Data
{
    public class ItemCollection : KeyedCollection<string, Item>, IDisposable
    {        
        protected override string GetKeyForItem(Item item)
        {
            // An item without a name gets a null key, which KeyedCollection leaves out of its
            // lookup. Such an item can be reached by index but not by name.
            if(item == null || item.Name == null)
            {
                return null;
            }

            return item.Name;
        }
        #region IDisposable Members

        public override string ToString()
        {
            return string.Join(", ", this);
        }

        public void AddItems(params string[] items)
        {
            // Each name becomes a new Item. A duplicate name throws partway through, leaving the
            // earlier names added.
            foreach (string item in items)
                Add(new Item(item));
        }

        public int IndexOf(string name)
        {
            for (int index = 0; index < Count; index++)
            {
                // The linear scan returns the first match, so it also finds items with a null
                // name, which the keyed lookup cannot reach.
                if (this[index].Name == name)
                {
                    return index;
                }
            }

            return -1;
        }



        public Item[] ToArray()
        {
            return Items.ToArray();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {
            if (disposable) {
                ClearItems();
            }
        }

        #endregion
    }
}
