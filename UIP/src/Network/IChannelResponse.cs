using UIP.Common;

namespace UIP.Network
{
	/// <summary>
	/// This interface is intended to be an opaque encapsulation of the serialized response of a query. This will be created
    /// and serialized to the network stream.
    /// 
    /// The purpose of this is to act as a vehicle for data returned from the query along with success or failure codes and a messages
    /// describing the failure cause.
	/// </summary>
	public interface IChannelResponse
	{
        /// <summary>
        /// Raw response bytes; StatusCode and DiagnosticInfo report any failure.
        /// </summary>
        byte[] Data { get; set;}

        FDAStatusCode StatusCode { get;set;}

        DiagnosticInfo DiagnosticInfo { get;set;}
    }
}
