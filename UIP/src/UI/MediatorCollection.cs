/*
 * Keeps widget mediators keyed by their Name, so lookups go by name and adding a second mediator
 * with an existing name throws. Disposing the collection disposes every non-null mediator and then
 * empties it.
 */
using System;
using System.Collections.ObjectModel;

namespace UIP.UI
{
    public class MediatorCollection : KeyedCollection<string, IWidgetMediator>, IDisposable
    {

        protected override string GetKeyForItem(IWidgetMediator item)
        {
            return item.Name;
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {

            if (disposable)
            {
                var items = GetEnumerator();
                while (items.MoveNext())
                {
                    var item = items.Current;
                    if (item != null)
                    {
                        item.Dispose();
                        item = null;
                    }
                }

                // Clearing only after the loop matters, because changing the collection while its
                // enumerator is running would make MoveNext throw.
                Clear();
            }

        }
    }



}
