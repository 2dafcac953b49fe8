/*
 * Holds item values keyed by their Name, so each name can appear only once and adding a duplicate
 * throws. ToString writes one line per item as name = value, with Null in place of a missing
 * value, e.g. Speed = 12. Disposing just empties the collection.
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
    public class ItemValueCollection : KeyedCollection<String, ItemValue>, IDisposable
    {
        protected override string GetKeyForItem(ItemValue item)
        {
            return item.Name;
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (ItemValue result in this)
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
