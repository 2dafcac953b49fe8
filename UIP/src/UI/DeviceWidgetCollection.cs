/*
 * Collections that hand widget controllers, controls and widgets between plugins and the
 * container, and that tear their items down when disposed. Three are KeyedCollections keyed by a
 * name taken from each item, while UIWidgetCollection is a plain List with no key lookup. Dispose
 * on each walks the items, skips nulls, disposes each one after any detach or shutdown steps, and
 * then empties the collection.
 */
using System;
using System.Collections.Generic;
using UIP.Client;

namespace UIP.UI
{
    /// <summary>
    /// A collection that is used to exchange IWidgetController between plugins and Container.
    /// </summary>
    public class DeviceWidgetCollection : System.Collections.ObjectModel.KeyedCollection<string, IWidgetController>, IDisposable
    {
        /// <summary>
        /// The key is read when an item is added, so a duplicate Name throws ArgumentException;
        /// renaming an item later does not update the lookup.
        /// </summary>
        protected override string GetKeyForItem(IWidgetController item)
        {
            return item.Name;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                // Every non-null controller is disposed before the collection is emptied.
                using (IEnumerator<IWidgetController> itor = GetEnumerator())
                {
                    while (itor.MoveNext())
                    {
                        IWidgetController widgetController = itor.Current;
                        if (widgetController != null)
                        {
                            widgetController.Dispose();
                            widgetController = null;
                        }
                    }
                }
                Items.Clear();
            }
        }

        #endregion
    }

    /// <summary>
    /// A collection that is used to exchange IControl between plugins and Container.
    /// </summary>
    public class ControlCollection : System.Collections.ObjectModel.KeyedCollection<string, IControl>, IDisposable
    {
        /// <summary>
        /// Keys on Definition.Name, so every added control needs a Definition.
        /// </summary>
        protected override string GetKeyForItem(IControl item)
        {
            return item.Definition.Name;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                using (IEnumerator<IControl> itor = GetEnumerator())
                {
                    while (itor.MoveNext())
                    {
                        IControl control = itor.Current;
                        if (control != null)
                        {
                            // The control is detached from its device while it is still
                            // undisposed, then disposed.
                            if (control.Device != null) control.Device.RemoveControl(control);
                            control.Dispose();
                            control = null;
                        }
                    }

                }
                // ClearItems empties both the item list and the key lookup.
                ClearItems();
            }
        }

        #endregion
    }

    /// <summary>
    /// A plain list, so duplicates are allowed and there is no lookup by name.
    /// </summary>
    public class UIWidgetCollection : List<IWidget>, IDisposable
    {
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                using (List<IWidget>.Enumerator itor = GetEnumerator())
                {
                    while (itor.MoveNext())
                    {
                        IWidget uiPlugin = itor.Current;
                        if (uiPlugin != null)
                        {
                            // Each widget is deactivated, closed and disposed, in that order.
                            uiPlugin.DeactivateWidget();
                            uiPlugin.Close();
                            uiPlugin.Dispose();
                            uiPlugin = null;
                        }
                    }

                }
                Clear();
            }
        }
        #endregion
    }

    /// <summary>
    /// A collection that is used to exchange IWidget between plugins and Container.
    /// </summary>
    public class WidgetCollection : System.Collections.ObjectModel.KeyedCollection<string, IWidget>, IDisposable
    {
        /// <summary>
        /// Keys on WidgetName; a second widget with the same name throws ArgumentException when
        /// added.
        /// </summary>
        protected override string GetKeyForItem(IWidget item)
        {
            return item.WidgetName;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                using (IEnumerator<IWidget> itor = GetEnumerator())
                {
                    while (itor.MoveNext())
                    {
                        IWidget uiPlugin = itor.Current;
                        if (uiPlugin != null)
                        {
                            // Same teardown order as UIWidgetCollection: deactivate, close, then
                            // dispose.
                            uiPlugin.DeactivateWidget();
                            uiPlugin.Close();
                            uiPlugin.Dispose();
                            uiPlugin = null;
                        }
                    }

                }
                Clear();
            }
        }
        #endregion
    }
}
