using UIP.Common;

namespace UIP.Network
{
	/// <summary>
	/// This interface represents the methods a DataSourceConnector must implements.
	/// A DataSourceConnector is an object that tries to establish a connection with a device.
	/// </summary>
	public interface IDataSourceConnector
	{

		/// <summary>
		/// Gets a value indicating whether this instance is connected.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is connected; otherwise, <c>false</c>.
		/// </value>
		bool IsConnected {
			// Reports whether this connector currently has a connection.
			get;
		}

		/// <summary>
		/// Determines whether this instance is connecting.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is connecting; otherwise, <c>false</c>.
		/// </returns>
		bool IsInProgress ();
		
		/// <summary>
		/// Stops this instance.
		/// </summary>
		void Stop ();

		/// <summary>
		/// Gets the DataSource connection session identifier.
		/// </summary>
		/// <value>The session identifier.</value>
		object SessionID { get; set;}

		/// <summary>
		/// Gets the remainning seconds time.
		/// </summary>
		/// <returns>The time remaining.</returns>
		int GetTimeRemaining ();

		/// <summary>
		/// Gets the max seconds of connecting session.
		/// </summary>
		/// <value>The max time.</value>
		int MaxTime { get; }

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		FDAStatusCode Initialize (NamedProperties connectionProperties);

		/// <summary>
		/// Gets the connect diagnostic information.
		/// </summary>
		/// <value>The diagnostic info.</value>
		DiagnosticInfo DiagnosticInfo { get; }


		/// <summary>
		/// Connects this instance.
		/// </summary>
		DiagnosticInfo Connect ();

		/// <summary>
		/// Gets the connection string of the connected DataSource.
		/// </summary>
		/// <value>The connected device string.</value>
		string ConnectedDeviceString { get; }

		/// <summary>
		/// Gets the connection properties.
		/// </summary>
		/// <value>The connection properties.</value>
		NamedProperties ConnectionProperties { get; }

		/// <summary>
		/// Gets the data source.
		/// </summary>
		/// <value>The data source.</value>
		IDataSource DataSource {
			get;
		}

		/// <summary>
		/// Gets the identity.
		/// </summary>
		/// <value>The identity.</value>
		DeviceIdentity Identity {
			get;
		}

		/// <summary>
		/// Gets the errors.
		/// </summary>
		/// <value>The errors.</value>
		DiagnosticInfoCollection GetErrors();
	}
}
