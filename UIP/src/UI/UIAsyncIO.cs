/*
 * Passes reads and writes on to the controller or its device, and wraps each completion callback
 * so it runs on the dispatcher thread of a private Button. Dispose drops the controller, so no I/O
 * call may follow it.
 */
using System;
using Button = System.Windows.Controls.Button;
using UIP.Client;
using UIP.Common;
using UIP.Data;

namespace UIP.UI
{
    public class UIAsyncIO : IAsyncIO, IDisposable
    {
        /// <summary>
        /// The button serves only for its Dispatcher, which is bound to the thread that builds this
        /// object, so construct it on the UI thread.
        /// </summary>
        private Button _Btn;

        private IWidgetController Controller { get; set; }




        public UIAsyncIO(IWidgetController controller)
        {
            Controller = controller;
            _Btn = new Button();
        }


        #region Implementation of IAsyncIO

        public IAsyncResult WriteAsync(OperationContext context, ItemValueCollection itemsToWrite, DeviceWriteCallback deviceWritecallback)
        {
            // Dispatcher.Invoke is synchronous, so the device's completion thread blocks until the
            // callback has finished on the UI thread.
            var ret = Controller.Device.WriteAsync(context, itemsToWrite, (writeResponse) =>
                   _Btn.Dispatcher.Invoke(deviceWritecallback, writeResponse));
            return ret;
        }

        public IAsyncResult ReadAsync(OperationContext context, ItemCollection itemsToRead, DeviceReadCallback deviceReadcallback)
        {
            var ret = Controller.Device.ReadAsync(context, itemsToRead, (readResponse) =>
                _Btn.Dispatcher.Invoke(deviceReadcallback, readResponse));
            return ret;
        }

        /// <summary>
        /// 立即写入Hot项目
        /// </summary>
        public IAsyncResult WriteHotItemsAsync(int priority, DeviceWriteCallback callback = null)
        {
            var ret = Controller.WriteHotItemsAsync(priority, (writeCompleted) =>
            {
                // When the callback is null, the hot items are still written, but nothing is
                // marshalled to the UI thread.
                if (callback != null)
                {
                    _Btn.Dispatcher.Invoke(callback, writeCompleted);
                }
            });
            return ret;
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool isDisposable)
        {
            if (isDisposable && Controller != null)
            {
                Controller = null;
            }

        }

        #endregion
    }
}
