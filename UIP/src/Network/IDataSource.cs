/*
 * Declares a device data source: its identity, configuration, connection properties and channel,
 * plus communication status, start and stop, and item reads and writes. Synchronous reads and
 * writes return an FDAStatusCode and hand back results and diagnostics through out or ref
 * arguments. Asynchronous ones take a callback and return an IAsyncResult, which CancelRequest
 * accepts to cancel that one operation.
 */
using System;
using C5;

using UIP.Client;
using UIP.Common;
using UIP.Configuration;
using UIP.Data;

namespace UIP.Network
{
    public interface IDataSource:IDisposable
    {
        string DeviceID
        {
            get;set;
        }

        DeviceIdentity Identity
        {
            get;set;
        }

        IConfiguration DeviceConfiguration {
            get;
        }

        UIP.Common.NamedProperties ConnectionProperties
        {
            get;set;
        }

        IChannel Channel
        {
            get;
        }

        /// <summary>
        /// The status is a plain int, and this interface gives no meaning to its values.
        /// </summary>
        int GetCommunicationStatus();
        void SetCommunicationStatus(int status);

        void Disconnect();

        void SetConnectionParameters(NamedProperties properties);

        void Initialize(DeviceDefinition definition);

        /// <summary>
        /// The Read overloads differ only in packaging: result collections, result arrays, or a
        /// single item.
        /// </summary>
        FDAStatusCode Read(OperationContext context, ItemCollection itemsToRead,
                                    out ItemValueResultCollection values, out DiagnosticInfoCollection diagnosticInfoCollection);

        IAsyncResult ReadAsync(OperationContext context, ItemCollection itemsToRead, DeviceReadCallback deviceReadcallback);


        FDAStatusCode Read(OperationContext context, ItemCollection itemsToRead,
                                    out ItemValueResult[] values, out DiagnosticInfo[] diagnosticInfos);

        FDAStatusCode Read(OperationContext context, Item itemToRead, out ItemValueResult resultValue, out DiagnosticInfo diagnosticInfo);

        IAsyncResult ReadAsync(OperationContext context, Item itemToRead, DeviceReadCallback deviceReadcallback);

        /// <summary>
        /// Array results here use ref, so the caller passes the arrays in, whereas the single-item
        /// Write uses out.
        /// </summary>
        FDAStatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos);
        
        FDAStatusCode WriteRawData(OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos);

        FDAStatusCode Write(OperationContext context, ItemValue itemToWrite, out ItemResult result, out DiagnosticInfo diagnosticInfo);

        IAsyncResult WriteAsync(OperationContext context, ItemValueCollection itemsToWrite, DeviceWriteCallback deviceWriteCallback);

        IAsyncResult WriteAsync(OperationContext context, ItemValue itemToWrite, DeviceWriteCallback deviceWriteCallback);

        void CancelRequest (IAsyncResult result);

		/// <summary>
		/// Cancels every request of one session, identified by Guid, as opposed to CancelRequest
		/// for one IAsyncResult.
		/// </summary>
		void CancelRequests(Guid sessionID);

        void Start();

        void Stop();
    }
}
