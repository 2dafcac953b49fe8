/*
 * Keeps data items keyed by their Name and disposes them along with the collection. Dispose walks
 * the contents, disposes each entry that is a DataItem, skips any other IDataItem, and then clears
 * the underlying list.
 */
using System.Collections.ObjectModel;
using System;

namespace UIP.Data
{
    public class DataItemCollection : KeyedCollection<string, IDataItem>, IDisposable
    {
        #region KeyedCollection<string,Item> Members

        /// <summary>
        /// Names must be unique, because adding a second item with the same name throws.
        /// </summary>
        protected override string GetKeyForItem(IDataItem item)
        {
            return item.Name;
        }
        #endregion
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            if (disposing)
            {

                var items = GetEnumerator();

                while (items.MoveNext())
                {
                    DataItem item = items.Current as DataItem;

                    if (item != null)
                    {
                        item.Dispose();
                        item = null;
                    }
                }
                Items.Clear();

            }
        }
    }
}
