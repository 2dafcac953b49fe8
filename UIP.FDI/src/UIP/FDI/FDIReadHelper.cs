/*
 * Wraps an asynchronous device-model read so the caller always gets exactly one ReadResponse
 * through a callback. On completion the response carries the results, and if starting or ending
 * the read throws, it carries the Exception instead.
 */
using System;
using Fdi.DeviceAccess;

namespace UIP.FDI
{
    public class FDIReadHelper
    {
        #region Private Members
        /// <summary>
        /// Supplies the DeviceModel whose BeginRead and EndRead do the actual read; the constructor
        /// stores it as given.
        /// </summary>
        private readonly IDeviceAccess _DeviceAccess;
        #endregion
        
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FDIReadHelper"/> class with default values.
        /// </summary>
        /// <param name="deviceAccess">The device access.</param>
        public FDIReadHelper(IDeviceAccess deviceAccess)
        {
            _DeviceAccess = deviceAccess;
        }

        #endregion

        #region  Public/Internal Methods
        /// <summary>
        /// Method to read values from the connected device. This method reads value asychronously
        /// </summary>
        public void StartRead(Fdi.FdiList<Fdi.DeviceAccess.ReadSpecifier> readSpecifierList, 
            AttributeType attributeType, 
            Action<ReadResponse> readResponseCallback)
        {
            // A failure while starting the read becomes a failed response, so the callback is
            // still called on that path.
            try
            {
                _DeviceAccess.DeviceModel.BeginRead(readSpecifierList, true, 1000, (ar) =>
                {
                    ReadResponse response = new ReadResponse();
                    try
                    {
                        // EndRead is called for the started operation; anything it throws is
                        // caught below and carried in the response.
                        response.ReadResults = _DeviceAccess.DeviceModel.EndRead(ar);

                        // A null or empty result is only logged, and the response still goes to
                        // the callback with those results.
                        if (response.ReadResults == null || response.ReadResults.Count <= 0)
                        {
                            Log.Debug("StartRead :: Read result is null");
                        }

                        if (response.Exception != null)
                        {
                            Log.Debug("StartRead :: Exception occurred while reading. ", response.Exception);
                        }
                    }
                    catch (Exception ex)
                    {
                        response.Exception = ex;
                        Log.Debug("StartRead :: Exception occurred while reading. ", response.Exception);
                    }

                    // Called after both success and failure inside the completion, so callers must
                    // check Exception before using ReadResults.
                    readResponseCallback.Invoke(response);

                }, "BeginRead");
                
            }
            catch (Exception e)
            {
                Log.Debug("StartRead :: Exception occurred while reading. ", e);
                ReadResponse failedResponse = new ReadResponse();
                failedResponse.Exception = e;
                readResponseCallback.Invoke(failedResponse);
            }
        }

        #endregion
    }
}
