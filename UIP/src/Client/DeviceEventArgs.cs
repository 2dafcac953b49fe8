using System;
using UIP.Common;
using UIP.Data;
using UIP.Network;

namespace UIP.Client
{
	/// <summary>
	/// This delegate is the callback for handling the completed write event.
	/// </summary>
	/// <param name="response">The object generating the event.  This is generally the <see cref="IDataSource"/> object.</param>
	public delegate void DeviceWriteCallback(WriteResponse response);

    /// <summary>
    /// This delegate is the callback for handling the completed read event.
    /// </summary>
    /// <param name="response">The object generating the event.  This is generally the <see cref="IDataSource"/> object.</param>
    public delegate void DeviceReadCallback(ReadResponse response);

	/// <summary>
	/// This delegate is the event handler for handling the device subscription events.
	/// </summary>
	/// <param name="sender">The object generating the event.  This is generally the <see cref="IDataSource"/> object.</param>
	/// <param name="eventArgs">Subscription Event Argument.</param>
	public delegate void DeviceSubscriptionEventDelegate(object sender, SubscriptionEvent eventArgs);

	/// <summary>
	/// This class is used to represent the event argument of device write events.
	/// </summary>
	public class WriteItemsEventArgs{
		/// <summary>
		/// This field is set only in the constructor, so the collection reference is fixed for the
		/// lifetime of the event args.
		/// </summary>
		private ItemValueCollection _itemValueCollection;

		/// <summary>
		/// This property represents collection of item - value on which to perform an intended operation like write.
		/// </summary>
		public ItemValueCollection ItemValueCollection {
			get { return _itemValueCollection; }
		}

		/// <summary>
		/// This constructor creates <see cref="WriteItemsEventArgs"/> instances.
		/// </summary>
		public WriteItemsEventArgs(ItemValueCollection itemValueCollection){
			this._itemValueCollection = itemValueCollection;
		}
	}

	/// <summary>
	/// This class is used to represent the event argument of device connection, write and read events.
	/// </summary>
	public class ResultValueItemsEventArgs:EventArgs{
        /// <summary>
        /// The read response is immutable after construction; subscription events reuse it for the
        /// results of each cycle.
        /// </summary>
        ReadResponse _Response;

        /// <summary>
        /// Carries the full read result, covering status, values and diagnostics together.
        /// </summary>
        public ReadResponse Response
        {
            get { 
                return _Response;
            }
        }

        public ResultValueItemsEventArgs(ReadResponse response)
        {
            _Response = response;
        }

	}

	/// <summary>
	/// This class is used to represent the event argument of device write events.
	/// </summary>
	public class ResultItemsEventArgs{
		/// <summary>
		/// The three fields are read-only after construction, unlike the settable properties on
		/// WriteResponse.
		/// </summary>
		private UIP.Common.FDAStatusCode _StatusCode;

		/// <summary>
		/// This property represents the status code of the FDAP response returned from a device.
		/// </summary>
		public UIP.Common.FDAStatusCode StatusCode {
			get { return _StatusCode; }
		}
		
		private ItemResultCollection _itemResultCollection;

		/// <summary>
		/// This property represents the collection of CDX ItemResult objects (status information) returned from a device as
		/// part of FDAP response.
		/// </summary>
		public ItemResultCollection ItemResultCollection {
			get { return _itemResultCollection; }
		}
		
		private UIP.Common.DiagnosticInfoCollection _diagnosticInfoColleciton;

		/// <summary>
		/// This property represents the collection of CDX DiagnosticInfo objects representing the error information returned 
		/// from a device as part of the FDAP response.
		/// </summary>
		public UIP.Common.DiagnosticInfoCollection DiagnosticInfoColleciton {
			get { return _diagnosticInfoColleciton; }
		}

		 /// <summary>
		 /// This messages allocates a result event response.
		 /// </summary>
		 /// <param name="statusCode">Overall operation statusCode</param>
		 /// <param name="results">Result data resulting from operation</param>
		 /// <param name="diagnosticInfoColleciton">Error data resulting from operation</param>
		public ResultItemsEventArgs( 
		               UIP.Common.FDAStatusCode statusCode,
		               ItemResultCollection results,
		               UIP.Common.DiagnosticInfoCollection diagnosticInfoColleciton){
			
			// The references are stored as supplied; a null collection is passed through as-is.
			this._StatusCode = statusCode;
			this._itemResultCollection = results;
			this._diagnosticInfoColleciton = diagnosticInfoColleciton;
		}
	}

	/// <summary>
	/// This class is used to represent the event argument of device subscription events.
	/// </summary>
	public class SubscriptionEvent : ResultValueItemsEventArgs
	{
		/// <summary>
		/// Identifies which device produced the subscription data, so a handler shared across
		/// devices can tell them apart.
		/// </summary>
		private UIP.Network.IDevice _Device;

		/// <summary>
		/// Gets the device.
		/// </summary>
		/// <value>The device.</value>
		public UIP.Network.IDevice Device
		{
			get{
				return this._Device;
			}
		}

		/// <summary>
		/// This constructor creates <see cref="SubscriptionEvent"/> instances.
		/// </summary>
        /// <param name="response">Response object containing value results and status codes</param> 
		/// <param name="device">IDevice originating subscription</param>
        public SubscriptionEvent(ReadResponse response, IDevice device)
            : base(response)
		{
			// The device is stored as given and may be null.
			this._Device = device;
		}
	}
}
