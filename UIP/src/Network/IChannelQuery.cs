using System;
using UIP.Common;

namespace UIP.Network
{
    /// <summary>
    /// Interface representing a query object, this is extendable to support transmission of requests using a particular transport
    /// layer. Each transport will implement its own concrete implementation of this interface, serializing the query into a stream
    /// which will be passed to the selected IChannel object. This is maintained opaque to the requestor.
    /// </summary>
    public interface IChannelQuery
    {
        /// <summary>
        /// Serialized query payload; its type depends on the transport.
        /// </summary>
        object Data { get; set; }

        /// <summary>
        /// Timing values for the query, in units set by the transport.
        /// </summary>
        int Delay { get; set; }
        
        int RetryDelay { get; set; }

        /// <summary>
        /// Lets the channel report completion or cancellation back to the requester.
        /// </summary>
        System.IAsyncResult AsyncResult { get; set; }

		/// <summary>
		/// Operation context carried with the query.
		/// </summary>
		OperationContext Context { get; set; }
    }
}
