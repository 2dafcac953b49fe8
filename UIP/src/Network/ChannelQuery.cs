/*
 * Carries one query to a channel: the payload in Data, the delay settings, the operation context,
 * and an IAsyncResult slot for tracking the query once it starts.
 */
using System;
using UIP.Common;

namespace UIP.Network
{
	public class ChannelQuery : IChannelQuery
	{
        #region Member Members
        object _Data;
        /// <summary>
        /// Delay and RetryDelay are stored as given, with no units or range checks applied here.
        /// </summary>
        int _Delay;
        int _RetryDelay;
        /// <summary>
        /// Null until a caller assigns it, because this class never sets it.
        /// </summary>
        IAsyncResult _AsyncResult;
        OperationContext _Context;
        #endregion 

		#region Public Properties
        public object Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        public int Delay
        {
            get { return _Delay; }
            set { _Delay = value; }
        }

        public int RetryDelay
        {
            get { return _RetryDelay; }
            set { _RetryDelay = value; }
        }

        public IAsyncResult AsyncResult
        {
            get { return _AsyncResult; }
            set { _AsyncResult = value; }
        }

        public OperationContext Context
        {
            get { return _Context; }
            set { _Context = value; }
        }
        #endregion
	}
}
