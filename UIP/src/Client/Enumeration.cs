/*
 * Observable list of enum items that finds an item by name with a linear scan. On disposal it
 * disposes each non-null item but leaves them in the list.
 */
using System;
using System.Collections.Generic;

namespace UIP.Client
{
    /// <summary>
    /// 枚举集合
    /// </summary>
    public class Enumeration : System.Collections.ObjectModel.ObservableCollection<EnumItem>, IDisposable
    {
        /// <summary>
        /// Returns the first item whose Name equals name by ordinal comparison, or null when
        /// nothing matches or the list is empty.
        /// </summary>
        public EnumItem GetEnumItem(string name)
        {
            foreach (EnumItem item in this)
            {
                if (item.Name == name)
                {
                    return item;
                }
            }

            return null;
        }

        public void Dispose()
        {
           Dispose(true);
           GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Items are not removed, so collection-changed subscribers get no notification and later
        /// readers still see the disposed items.
        /// </summary>
        private void Dispose(bool disposable)
        {
           if (disposable)
           {
               IEnumerator<EnumItem> enumer = GetEnumerator();
           
               while (enumer.MoveNext())
               {
                   EnumItem item = enumer.Current;
                   if (item != null)
                   {
                       item.Dispose();
                       item = null;                       
                   }
           
               }
           }
        }
    }
}
