/*
 * Declares disposable asynchronous read and write operations that return an IAsyncResult and
 * report through device callbacks.
 */
using System;
using UIP.Client;
using UIP.Common;
using UIP.Data;
using UIP.Network;

namespace UIP.UI
{
    public interface IAsyncIO : System.IDisposable
    {
        IAsyncResult WriteAsync(OperationContext context, ItemValueCollection itemsToWrite, DeviceWriteCallback deviceWritecallback);

        IAsyncResult ReadAsync(OperationContext context, ItemCollection itemsToRead, DeviceReadCallback deviceReadcallback);

        /// <summary>
        /// The priority is required, while the callback defaults to null and may be omitted.
        /// </summary>
        IAsyncResult WriteHotItemsAsync(int priority, DeviceWriteCallback callback = null);
    }
}
