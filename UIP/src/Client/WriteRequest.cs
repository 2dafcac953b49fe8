namespace UIP.Client
{
	using UIP.Data;

	/// <summary>
	/// This class represents the request for performing write operation on a device.
	/// </summary>
	public class WriteRequest : Request
	{
		/// <summary>
		/// Owned by the request and released in Dispose.
		/// </summary>
		private ItemValueCollection _ItemsToWrite;

		/// <summary>
		/// This property represents the collection of CDX Item objects to perform write operation on.
		/// </summary>
		public ItemValueCollection ItemsToWrite {
			get { return _ItemsToWrite; }
			set { _ItemsToWrite = value; }
		}

		private DeviceWriteCallback _Callback;

		/// <summary>
		/// This property represents the callback method to call when the request is complete.
		/// </summary>
		public DeviceWriteCallback Callback {
			get { return _Callback; }
			set { _Callback = value; }
		}

		/// <summary>
		/// The items are disposed only when disposing is true, and the field is cleared so a
		/// repeated call does nothing.
		/// </summary>
		protected override void Dispose(bool disposable)
		{
			if(disposable && _ItemsToWrite != null)
			{
				_ItemsToWrite.Dispose();
				_ItemsToWrite = null;
			}
			// Base Class Dispose with disposable.
			base.Dispose(disposable);
		}
		
	}

	/// <summary>
	/// This class is used to represent response for write operation on a device.
	/// </summary>
	public class WriteResponse
	{
		/// <summary>
		/// Overall status for the whole write; each item has its own ItemResult.
		/// </summary>
		private UIP.Common.FDAStatusCode _StatusCode;

		/// <summary>
		/// This property represents the status code in the response.
		/// </summary>
		public UIP.Common.FDAStatusCode Status {
			get { return _StatusCode; }
			set { _StatusCode = value; }
		}

		private ItemResultCollection _ResultCollection;

		/// <summary>
		/// This property represents the collection of CDX ItemResult objects (status information) returned from a device as
		/// part of the response.
		/// </summary>
		public ItemResultCollection ResultCollection {
			get { return _ResultCollection; }
			set { _ResultCollection = value; }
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
		/// This constructor allocates a WriteResponse.
		/// </summary>
		/// <param name="statusCode">Condensed status code for the entire operation</param>
		/// <param name="results">ItemResultCollection describing the results of each requested item</param>
		/// <param name="diagnosticInfoColleciton">DiagnosticInfoCollectionection describing any errors for the entire operation</param>
		public WriteResponse(UIP.Common.FDAStatusCode statusCode, 
		                     ItemResultCollection results,
		                     UIP.Common.DiagnosticInfoCollection diagnosticInfoColleciton)
		{
			// The arguments are stored as given, with no null check or copy.
			_StatusCode = statusCode;
			_ResultCollection = results;
			_DiagnosticInfoColleciton = diagnosticInfoColleciton;
		}
	}
}
