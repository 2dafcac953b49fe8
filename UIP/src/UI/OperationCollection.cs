using System;
using System.Collections.ObjectModel;
using UIP.Common;

namespace UIP.UI
{
    /// <summary>
    /// A widget's operations keyed by Name. Dispose only clears the collection.
    /// </summary>
    public class OperationCollection : KeyedCollection<string, IOperation>, IDisposable
    {
        protected override string GetKeyForItem(IOperation item)
        {
            return item.Name;
        }

        public void Dispose()
        {
            ClearItems();
        }
    }
}
