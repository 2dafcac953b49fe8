/*
 * Base for objects that report property changes. Handlers are kept in a protected field so
 * subclasses can reach the delegate directly. OnPropertyChanged raises it with the given property
 * name and does nothing when nobody has subscribed. Dispose(bool) is empty so subclasses can
 * override it.
 */
using System;
using System.ComponentModel;

namespace UIP.Core
{
    public class UIPBase : INotifyPropertyChanged, IDisposable
    {
        protected PropertyChangedEventHandler _PropertyChanged;

        public UIPBase()
        {
            
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }

        protected void OnPropertyChanged(String info)
        {
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
