using System;
using System.Threading;

namespace UIP.Client
{
	/// <summary>
	/// Class representing the asynchronous result for read and write operation on a
	/// device.
	/// </summary>
	public class DeviceReadWriteAsyncResult:IAsyncResult,IDisposable
	{
		/// <summary>
		/// CancelRequest property must be checked in the device handler
		/// to check whether to proceed with the operation or to just return
		/// whether the Cancel request was came from the client
		/// </summary>
		public bool CancelRequest{get;set;}
		
		/// <summary>
		/// This constructor creates a DeviceReadWriteAsyncResult.
		/// </summary>
		public DeviceReadWriteAsyncResult():base()
		{
			// Cancellation is cooperative: handlers have to poll this flag themselves, since
			// nothing here stops the work.
			CancelRequest = false;
		}
		
		#region IAsyncResult Members

		/// <summary>
		/// Gets a user-defined object that qualifies or contains information about an
		/// asynchronous operation.
		/// </summary>
		public object AsyncState {
			// Always returns boxed true; no caller state is carried.
			get { return true; }
		}

		/// <summary>
		/// Gets a WaitHandle that is used to wait for an asynchronous operation to complete.
		/// </summary>
		public System.Threading.WaitHandle AsyncWaitHandle {
			// No wait handle is ever provided, so callers must poll IsCompleted or rely on a
			// callback rather than wait on this.
			get { return null; }
		}

		private bool completedSynchronously = false;
		/// <summary>
		/// Gets a value that indicates whether the asynchronous operation completed
		/// synchronously.
		/// </summary>
		public bool CompletedSynchronously {
			// Publicly settable so the producing handler can report an inline completion.
			get {
				return completedSynchronously;

			}
			set {
				completedSynchronously = value;
			}
		}

		
		/// <summary>
		/// Gets a value that indicates whether the asynchronous operation has completed.
		/// </summary>
		public bool IsCompleted {
			// Set by the device handler when the work finishes; nothing here signals waiters.
			get { return completionStatus; }
			set { completionStatus = value;}
		}
		
		#endregion

		bool completionStatus = false;
		/// <summary>
		/// There are no resources to release.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
