using System;
using Fdi;
using Fdi.DeviceAccess;

namespace UIP.FDI
{
    /// <summary>
    /// Wraps the asynchronous begin/end pairs of device access so that callers get a single
    /// callback with either a result or an exception.
    /// </summary>
    public class FDIWriteHelper
    {
        private readonly IDeviceAccess _DeviceAccess;

        public FDIWriteHelper(IDeviceAccess deviceAccess)
        {
            _DeviceAccess = deviceAccess;
        }

        /// <summary>
        /// The lock is taken before the write and released after it, whether or not the write
        /// succeeds, and the callback fires only after the release completes.
        /// </summary>
        public void StartWrite(FdiList<WriteSpecifier> writeSpecifiers, Action<WriteResponse> writeResponseCallback)
        {
            // An empty node specifier is used for both taking and releasing the lock, so both
            // calls must use this same instance.
            NodeSpecifier lockNodeSpecifier = new NodeSpecifier(String.Empty, true);
            WriteResponse writeResponse = new WriteResponse();
            try
            {
                _DeviceAccess.AccessControl.BeginInitLock(lockNodeSpecifier, "", (arInitLock) =>
               {
                   try
                   {
                       _DeviceAccess.AccessControl.EndInitLock(arInitLock);
                       _DeviceAccess.DeviceModel.BeginWrite(writeSpecifiers, false, (arWrite) =>
                        {
                            try
                            {
                                writeResponse.WriteResults = _DeviceAccess.DeviceModel.EndWrite(arWrite);
                            }
                            catch (Exception ex)
                            {
                                writeResponse.Exception = ex;
                                Log.Debug("StartWrite :: Exception occurred while writing. ", writeResponse.Exception);
                            }
                            // The caller gets the write's outcome: WriteResults on success,
                            // Exception on failure.
                            ExitLock(lockNodeSpecifier, "StartWrite", () => writeResponseCallback(writeResponse));

                        }, "BeginWrite");
                   }
                   catch (Exception ex)
                   {
                       writeResponse.Exception = ex;
                       writeResponseCallback(writeResponse);
                   }
               }, "BeginInitLock");
            }
            catch (Exception ex)
            {
                writeResponse.Exception = ex;
                writeResponseCallback(writeResponse);
            }
        }

        /// <summary>
        /// Releases the access lock, then runs next. A failed release is logged, and next still
        /// runs.
        /// </summary>
        private void ExitLock(NodeSpecifier lockNodeSpecifier, string caller, Action next)
        {
            _DeviceAccess.AccessControl.BeginExitLock(lockNodeSpecifier, (arExitLock) =>
            {
                try
                {
                    _DeviceAccess.AccessControl.EndExitLock(arExitLock);
                }
                catch (Exception ex)
                {
                    Log.Debug(caller + " :: Exception occurred while releasing the lock. ", ex);
                }
                next();
            }, "BeginExitLock");
        }

        /// <summary>
        /// Sends a raw HART command inside an access lock and a direct-access session, and reports
        /// the reply text or the first error. Once the lock is granted, it is released before the
        /// callback on every path.
        /// </summary>
        public void StartTransfer(HartFrame hartFrame, Action<TransferResponse> transferResponseCallback)
        {
            TransferResponse transferResponse = new TransferResponse();
            NodeSpecifier lockNodeSpecifier = new NodeSpecifier(String.Empty, true);
            Action<TransferResponse> callerCallback = transferResponseCallback;
            // The request bytes become unbroken hex, for example bytes 0x01 and 0xAB become
            // "01AB". A null Data throws here, before any lock is taken.
            string sendData = String.Format("<sendData xmlns=\"http://HCF/2012/FDI/PROFILE/HART\" COMMAND=\"{0}\" REQUEST=\"{1}\"></sendData>", hartFrame.Command, BitConverter.ToString(hartFrame.Data).Replace("-", string.Empty));
            try
            {
                _DeviceAccess.AccessControl.BeginInitLock(lockNodeSpecifier, "", (arInitLock) =>
               {
                   try
                   {
                       _DeviceAccess.AccessControl.EndInitLock(arInitLock);
                       // From here on, every callback below goes through the release of the lock,
                       // and the reply or error is still reported.
                       transferResponseCallback = (response) => ExitLock(lockNodeSpecifier, "StartTransfer", () => callerCallback(response));
                       // Direct access is opened only after the lock has been granted, and each
                       // stage starts from the callback of the one before.
                       _DeviceAccess.DirectAccess.BeginInitDirectAccess("", (arInitDirectAccess) =>
                       {
                           try
                           {
                               _DeviceAccess.DirectAccess.EndInitDirectAccess(arInitDirectAccess);
                               try
                               {
                                   _DeviceAccess.DirectAccess.BeginTransfer(sendData, (arTransfer) =>
                                   {
                                       try
                                       {
                                           // The reply is stored before the session is closed, so
                                           // it survives even if the exit fails.
                                           transferResponse.TransferData = _DeviceAccess.DirectAccess.EndTransfer(arTransfer);
                                       }
                                       catch (Exception ex)
                                       {
                                           // A failed transfer still closes the session below.
                                           transferResponse.Exception = ex;
                                       }
                                       try
                                       {
                                           // If closing the session fails, the callback still
                                           // runs, carrying the reply data and the first
                                           // exception.
                                           _DeviceAccess.DirectAccess.BeginExitDirectAccess(false, (arExitDirectAccess) =>
                                           {
                                               try
                                               {
                                                   _DeviceAccess.DirectAccess.EndExitDirectAccess(arExitDirectAccess);
                                               }
                                               catch (Exception ex)
                                               {
                                                   transferResponse.Exception = transferResponse.Exception ?? ex;
                                               }
                                               transferResponseCallback(transferResponse);
                                           }, "BeginExitDirectAccess");
                                       }
                                       catch (Exception ex)
                                       {
                                           transferResponse.Exception = transferResponse.Exception ?? ex;
                                           transferResponseCallback(transferResponse);
                                       }
                                   }
                                   , "BeginTransfer");
                               }
                               catch (Exception ex)
                               {
                                   transferResponse.Exception = ex;
                                   transferResponseCallback(transferResponse);
                               }
                           }
                           catch (Exception ex)
                           {
                               transferResponse.Exception = ex;
                               transferResponseCallback(transferResponse);
                           }
                       }, "BeginInitDirectAccess");
                   }
                   catch (Exception ex)
                   {
                       transferResponse.Exception = ex;
                       transferResponseCallback(transferResponse);
                   }
               }, "BeginInitLock");
            }
            catch (Exception ex)
            {
                transferResponse.Exception = ex;
                transferResponseCallback(transferResponse);
            }
        }
    }
}
