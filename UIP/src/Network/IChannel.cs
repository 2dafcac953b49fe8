using System;
using UIP.Common;
using UIP.Core;
using UIP.Data;

namespace UIP.Network
{

	/// <summary>
	/// This interface specifies methods and properties to manage the different DataSources.
	/// </summary>
	public interface IChannel:System.IDisposable
	{
		/// <summary>
		/// This operation is used to connect the DataSource to the underlying device.
		/// </summary>
		/// <param name="diagnosticInfo"><see cref="DiagnosticInfo"/> object (out param) describing errors if any</param>
		/// <returns><see cref="FDAStatusCode"/> the status of the operation</returns>
		FDAStatusCode Connect (out DiagnosticInfo diagnosticInfo);

		/// <summary>
		/// This operation issues a command asynchronously over a channel. 
		/// The behavior will depend on the concrete implementation. Some implementation can actually be lazy
		/// connections, meaning that a connection will be established when a query is issued.
		/// </summary>
		/// <param name="query">Already defined serialized query object.</param>
		/// <returns>The event that will be triggered when the request needs to be cancelled</returns>
		System.IAsyncResult ExecuteQuery (IChannelQuery query);
		
		/// <summary>
		/// This operation issues a synchronous command over a channel. The response is returned to the caller.
		/// </summary>
        /// <param name="query">Already defined serialized query object.</param>
		IChannelResponse ExecuteQuerySync (IChannelQuery query);

		/// <summary>
        /// Clean-up
		/// </summary>
		void Shutdown ();

		/// <summary>
		/// Gets the connection properties.
		/// </summary>
		/// <value>Named properties for the connection.</value>
	    NamedProperties ConnectionProperties { get; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		string Name { get; set; }

		/// <summary>
		/// Registers a DataSource on the channel. If the DataSource is already registered, this is a no-op. This informs
		/// the Channel that it will be credited with events and query processing originating from the corresponding DataSource.
		/// </summary>
		/// <param name="dataSource">Datasource to request access to channel</param>
		void RequestChannel (IDataSource dataSource);

		/// <summary>
		/// Unregisters a DataSource on the channel. This informs the Channel that the DataSource is completed with respect 
		/// to processing and monitoring. 
		/// </summary>
		/// <param name="dataSource">Data Source to release</param>
		void ReleaseChannel (IDataSource dataSource);

		/// <summary>
		/// Initializes the associated devices.
		/// </summary>
		/// <param name="connectionProperties">Connection properties.</param>
		void Initialize (NamedProperties connectionProperties);

        /// <summary>
        /// Cancels every pending request that belongs to the given session.
        /// </summary>
        void CancelRequests(Guid sessionID);

        /// <summary>
        /// Start and Stop control processing without releasing the channel, which Shutdown does.
        /// </summary>
        void Start();

        void Stop();
	}
}
