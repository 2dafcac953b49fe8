using System;
using System.Collections.ObjectModel;

namespace UIP.Data
{
    /// <summary>
    /// Variables keyed by Name. The variables are shared with the device, so Dispose only clears
    /// the collection.
    /// </summary>
    public class VariableCollection : KeyedCollection<string, IVariable>, IDisposable
    {
        protected override string GetKeyForItem(IVariable item)
        {
            return item == null ? null : item.Name;
        }

        public void Dispose()
        {
            ClearItems();
        }
    }
}
