using System;
using Fdi;
using Fdi.DeviceAccess;
using Fdi.StandIn;

namespace UIP.Tests.FDI
{
    /// <summary>
    /// Device access over the stand-in device that counts the access locks and direct-access
    /// sessions it holds and fails what a test asks: the lock, its release, a device-model write,
    /// or the transfers after the ones it passes.
    /// </summary>
    internal sealed class FailingDevice : IDeviceAccess, IAccessControl, IDeviceModel, IDirectAccess
    {
        private readonly StandInDeviceAccess _Device;

        public FailingDevice(StandInDeviceAccess device)
        {
            _Device = device;
        }

        public int LocksHeld { get; private set; }

        public int SessionsOpen { get; private set; }

        public bool RefuseLock { get; set; }

        public bool FailRelease { get; set; }

        public bool FailWrite { get; set; }

        public int PassTransfers { get; set; }

        public int FailTransfers { get; set; }

        public IDeviceModel DeviceModel { get { return this; } }

        public IAccessControl AccessControl { get { return this; } }

        public IDirectAccess DirectAccess { get { return this; } }

        private static void Fail(bool fail, string what)
        {
            if (fail)
            {
                throw new InvalidOperationException("The device failed the " + what + ".");
            }
        }

        public IAsyncResult BeginInitLock(NodeSpecifier node, string reason, AsyncCallback callback, object state)
        {
            return _Device.BeginInitLock(node, reason, callback, state);
        }

        public void EndInitLock(IAsyncResult asyncResult)
        {
            Fail(RefuseLock, "lock");
            _Device.EndInitLock(asyncResult);
            LocksHeld++;
        }

        public IAsyncResult BeginExitLock(NodeSpecifier node, AsyncCallback callback, object state)
        {
            return _Device.BeginExitLock(node, callback, state);
        }

        public void EndExitLock(IAsyncResult asyncResult)
        {
            _Device.EndExitLock(asyncResult);
            LocksHeld--;
            Fail(FailRelease, "release");
        }

        public IAsyncResult BeginRead(FdiList<ReadSpecifier> itemsToRead, bool flag, int timeout, AsyncCallback callback, object state)
        {
            return _Device.BeginRead(itemsToRead, flag, timeout, callback, state);
        }

        public FdiList<ReadResult> EndRead(IAsyncResult asyncResult)
        {
            return _Device.EndRead(asyncResult);
        }

        public IAsyncResult BeginWrite(FdiList<WriteSpecifier> itemsToWrite, bool flag, AsyncCallback callback, object state)
        {
            return _Device.BeginWrite(itemsToWrite, flag, callback, state);
        }

        public FdiList<WriteResult> EndWrite(IAsyncResult asyncResult)
        {
            Fail(FailWrite, "write");
            return _Device.EndWrite(asyncResult);
        }

        public IAsyncResult BeginInitDirectAccess(string options, AsyncCallback callback, object state)
        {
            return _Device.BeginInitDirectAccess(options, callback, state);
        }

        public void EndInitDirectAccess(IAsyncResult asyncResult)
        {
            _Device.EndInitDirectAccess(asyncResult);
            SessionsOpen++;
        }

        public IAsyncResult BeginTransfer(string sendData, AsyncCallback callback, object state)
        {
            return _Device.BeginTransfer(sendData, callback, state);
        }

        public string EndTransfer(IAsyncResult asyncResult)
        {
            if (PassTransfers > 0)
            {
                PassTransfers--;
            }
            else if (FailTransfers > 0)
            {
                FailTransfers--;
                Fail(true, "transfer");
            }
            return _Device.EndTransfer(asyncResult);
        }

        public IAsyncResult BeginExitDirectAccess(bool force, AsyncCallback callback, object state)
        {
            return _Device.BeginExitDirectAccess(force, callback, state);
        }

        public void EndExitDirectAccess(IAsyncResult asyncResult)
        {
            _Device.EndExitDirectAccess(asyncResult);
            SessionsOpen--;
        }
    }
}
