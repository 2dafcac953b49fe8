// Stand-in for the FDI host API (namespace Fdi.DeviceAccess), written from the project's callers.
// The host implements these interfaces; Fdi.StandIn.StandInDeviceAccess is this repo's plain one.
using System;

namespace Fdi.DeviceAccess
{
    /// <summary>
    /// What the host hands the UIP for reaching the device.
    /// </summary>
    public interface IDeviceAccess
    {
        IDeviceModel DeviceModel { get; }

        IAccessControl AccessControl { get; }

        IDirectAccess DirectAccess { get; }
    }

    /// <summary>
    /// Reads and writes device parameters by node. Each Begin call completes its callback once;
    /// End returns one result per specifier, in request order, or throws when the call failed.
    /// The project passes true and 1000 to BeginRead and false to BeginWrite; what the bool
    /// means in the real host is not visible in the code (the parameter names are guesses), and
    /// the stand-in ignores it.
    /// </summary>
    public interface IDeviceModel
    {
        IAsyncResult BeginRead(FdiList<ReadSpecifier> itemsToRead, bool flag, int timeout, AsyncCallback callback, object state);

        FdiList<ReadResult> EndRead(IAsyncResult asyncResult);

        IAsyncResult BeginWrite(FdiList<WriteSpecifier> itemsToWrite, bool flag, AsyncCallback callback, object state);

        FdiList<WriteResult> EndWrite(IAsyncResult asyncResult);
    }

    /// <summary>
    /// Takes and releases a lock on a node before device access.
    /// </summary>
    public interface IAccessControl
    {
        IAsyncResult BeginInitLock(NodeSpecifier node, string reason, AsyncCallback callback, object state);

        void EndInitLock(IAsyncResult asyncResult);

        IAsyncResult BeginExitLock(NodeSpecifier node, AsyncCallback callback, object state);

        void EndExitLock(IAsyncResult asyncResult);
    }

    /// <summary>
    /// Raw protocol access: Transfer sends a sendData XML request and returns the host's reply
    /// text, which carries a receiveData element.
    /// </summary>
    public interface IDirectAccess
    {
        IAsyncResult BeginInitDirectAccess(string options, AsyncCallback callback, object state);

        void EndInitDirectAccess(IAsyncResult asyncResult);

        IAsyncResult BeginTransfer(string sendData, AsyncCallback callback, object state);

        string EndTransfer(IAsyncResult asyncResult);

        IAsyncResult BeginExitDirectAccess(bool force, AsyncCallback callback, object state);

        void EndExitDirectAccess(IAsyncResult asyncResult);
    }
}
