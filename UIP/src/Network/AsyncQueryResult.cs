/*
 * Holds the outcome of an asynchronous channel query: a response object, completion flags set by
 * whoever runs the query, and a retry count.
 */
using System;
using UIP.Core;
using System.Threading;

namespace UIP.Network
{
public class AsyncQueryResult : IAsyncResult, IDisposable
{
	#region Private member attributes

	/// <summary>
	/// Starts as an empty ChannelResponse, so Response is not null before a result is assigned.
	/// </summary>
	IChannelResponse _MResponse = new ChannelResponse();
	bool _McompletionStatus;
	bool _McompletedSynchronously;
	/// <summary>
	/// Starts at 1; this class never changes it, and only callers reset it.
	/// </summary>
	int _RetryCount = 1;
	#endregion

	#region Public Properties
	public IChannelResponse Response {
		get{ return _MResponse ; }
		set{ _MResponse = value ; }
	}

	public bool IsCompleted {
		get{ return _McompletionStatus ; }
		set{ _McompletionStatus = value ; }
	}

	public WaitHandle AsyncWaitHandle {
		get{ return null ; }
	}

	public object AsyncState {
		get{ return true ; }
	}

	public bool CompletedSynchronously {
		get{ return _McompletedSynchronously ; }
		set{ _McompletedSynchronously = value ; }
	}

	public int RetryCount {
		get{ return _RetryCount ; }
		set{ _RetryCount = value ; }
	}

	#endregion

	#region Public Methods

	public void Dispose() {
	}
	#endregion
}
}
