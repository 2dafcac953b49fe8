using System;
using System.Threading;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.DataAccess;
using uFdiUIP.Core.Delegates;
using uFdiUIP.DataTypes;
using UIP.Localization;

namespace uFdiUIP.Core
{
    /// <summary>
    /// The device a control works on, as the control sees it: its texts.
    /// </summary>
    public class Device
    {
        public IResourceProvider ResourceProvider { get; set; }
    }

    /// <summary>
    /// Carries a control's reads and writes to the data source. A callback runs in the
    /// synchronization context of the thread that made the request: on a WPF UI thread that is
    /// its Dispatcher, so the callback may change controls; without one it runs on the data
    /// source's worker. Dispose sets Device to null, which tells callbacks still to come that the
    /// control is closed.
    /// </summary>
    public class Controller : IDisposable
    {
        private readonly IDataSource _DataSource;

        public Controller(IDataSource dataSource, Device device)
        {
            _DataSource = dataSource;
            Device = device;
        }

        public Device Device { get; private set; }

        public IResourceProvider ResourceProvider
        {
            get { return null == Device ? null : Device.ResourceProvider; }
        }

        public IAsyncResult ReadAsync(OperationContext context, DpiList<ReadSpecifier> itemsToRead, ReadCompletedCallback callback)
        {
            SynchronizationContext caller = SynchronizationContext.Current;
            return _DataSource.ReadAsync(context, itemsToRead, R => OnCaller(caller, () => callback(R)));
        }

        public IAsyncResult WriteAsync(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, WriteCompletedCallback callback)
        {
            SynchronizationContext caller = SynchronizationContext.Current;
            return _DataSource.WriteAsync(context, itemsToWrite, R => OnCaller(caller, () => callback(R)));
        }

        private static void OnCaller(SynchronizationContext caller, Action action)
        {
            if (null == caller)
            {
                action();
            }
            else
            {
                caller.Post(S => action(), null);
            }
        }

        public void Dispose()
        {
            Device = null;
        }
    }
}
