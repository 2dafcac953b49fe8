namespace UIP.Client
{
	using UIP.Data;

	/// <summary>
	/// This class represents the request for performing read operation on a device.
	/// </summary>
	public class ReadRequest : Request
	{
		/// <summary>
		/// Owned by the request: Dispose releases it and clears the field.
		/// </summary>
		private ItemCollection _ItemsToRead;

		/// <summary>
		/// This property represents the collection of CDX Items to perform read operation on.
		/// </summary>
		public ItemCollection ItemsToRead {
			get { return _ItemsToRead; }
			set { _ItemsToRead = value; }
		}

		private DeviceReadCallback _Callback;

		/// <summary>
		/// This property represents the callback method to call when the request is complete.
		/// </summary>
		public DeviceReadCallback Callback {
			get { return _Callback; }
			set { _Callback = value; }
		}

		/// <summary>
		/// The collection is released only on an explicit dispose, never from a finalizer path.
		/// </summary>
		protected override void Dispose(bool disposable)
		{
			if(disposable && _ItemsToRead != null)
			{
				_ItemsToRead.Dispose();
				// Clearing the field makes a second Dispose call skip the collection.
				_ItemsToRead = null;
			}
			// The base dispose runs last, after the owned collection has been released.
			base.Dispose(disposable);
		}
	}

	/// <summary>
	/// This class is used to represent response for read operation on a device.
	/// </summary>
	public class ReadResponse
	{
		/// <summary>
		/// Carries the overall status; per-item outcomes are in ResultCollection.
		/// </summary>
		private UIP.Common.FDAStatusCode _StatusCode;

		/// <summary>
		/// This property represents the status code in the response.
		/// </summary>
		public UIP.Common.FDAStatusCode Status {
			get { return _StatusCode; }
			set { _StatusCode = value; }
		}

		private UIP.Data.ItemValueResultCollection _ValueResultCollection;

		/// <summary>
		/// This property represents the collection of CDX ItemValueResult objects(status and value information) returned 
		/// from a device as part of the response.
		/// </summary>
		public UIP.Data.ItemValueResultCollection ResultCollection {
			get { return _ValueResultCollection; }
			set { _ValueResultCollection = value; }
		}

		private UIP.Common.DiagnosticInfoCollection _DiagnosticInfoColleciton;

		/// <summary>
		/// This property represents the collection of CDX DiagnosticInfo objects representing the error information returned 
		/// from a device as part of the response.
		/// </summary>
		public UIP.Common.DiagnosticInfoCollection DiagnosticInfoColleciton {
			get { return _DiagnosticInfoColleciton; }
			set { _DiagnosticInfoColleciton = value; }
		}

		/// <summary>
		///  This constructor creates a ReadResponse object.
		/// </summary>
		public ReadResponse(UIP.Common.FDAStatusCode statusCode, 
		                    ItemValueResultCollection valueResultCollection,
		                    UIP.Common.DiagnosticInfoCollection diagnosticInfoColleciton)
		{
			// The constructor stores references only and does not reject null collections.
			_StatusCode = statusCode;
			_ValueResultCollection = valueResultCollection;
			_DiagnosticInfoColleciton = diagnosticInfoColleciton;
		}
	}
}
