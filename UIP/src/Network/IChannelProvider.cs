using UIP.Common;
using UIP.Core;
using UIP.Data;

namespace UIP.Network
{
	/// <summary>
    /// The interface is designed to manage collection of instances implementing the IChannel interface. Concrete implementations
    /// will have to implement this interface in order to be functional.
	/// </summary>
	public interface IChannelProvider
	{
		/// <summary>
		/// This method is intended to implement a mechanism to either create a channel or obtain an already established
        /// channel. Concrete implementations will have to make sure that if a channel is obtained, the register count on that channel
        /// variable is incremented. This is a place to implement channel reuse.
		/// </summary>
		/// <param name="context">Context with information about the request</param>
		/// <param name="connectionProperties">Connection properties to create the channel</param>
		/// <param name="uipApplication">Entity that hosts THE APPLICATION object (device, panel, etc.). This object is in some cases a callback
		/// target</param>
		/// <param name="diagnosticInfo">Diagnostic Information (out) in case of error</param>
	    IChannel GetOrCreateChannel (OperationContext context, NamedProperties connectionProperties, 
	        IUIPApplication uipApplication, out DiagnosticInfo diagnosticInfo);
	}
}
