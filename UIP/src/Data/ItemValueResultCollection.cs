/*
 * Holds read results keyed by their Name, so each name appears once. HasValidValue tells whether a
 * named result is present and carries a value. ToString prints one name = value line per result,
 * with Null for missing values, and ToArray returns a copy of the results in insertion order.
 * Disposing just empties the collection.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using UIP.Configuration;

#endregion

namespace UIP.Data
{
    public class ItemValueResultCollection : KeyedCollection<String, ItemValueResult>, IDisposable
    {
        protected override string GetKeyForItem(ItemValueResult item)
        {
            return item.Name;
        }

        public bool HasValidValue(String name)
        {
           // Contains is checked first so the indexer is never reached for an absent name, where
           // it would throw KeyNotFoundException.
           if(this.Contains(name)&&this[name]!=null&&this[name].Value!=null)
           {
               return true;
           }
           else
           {
               return false;
           }
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (ItemValueResult result in this)
            {
                sb.Append(result.Name); sb.Append(" = ");
                if (result.Value == null)
                {
                    sb.Append(" Null ");
                }
                else
                {
                    sb.Append(result.Value.ToString());
                }
                sb.AppendLine();
            }

            return sb.ToString();
        }

        public ItemValueResult[] ToArray()
        {
            return this.Items.ToArray();
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
                ClearItems();
        }


        #endregion
    }


}
