using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace uFdiUIP.Core.DataAccess
{
    /// <summary>
    /// An operation that completes once, with a result (Complete) or an exception
    /// (HandleException); a later completion is ignored. On completion it signals
    /// AsyncWaitHandle and then calls the AsyncCallback on the completing thread. Result waits
    /// for completion, then returns the result or rethrows the exception.
    /// </summary>
    public class DpiAsyncOperation<T> : IAsyncResult
    {
        private readonly AsyncCallback _Callback;
        private readonly ManualResetEvent _Completed = new ManualResetEvent(false);
        private readonly object _Sync = new object();
        private bool _IsCompleted;
        private T _Result;
        private Exception _Exception;

        public DpiAsyncOperation(AsyncCallback callback, object state)
        {
            _Callback = callback;
            AsyncState = state;
        }

        public object AsyncState { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get { return _Completed; }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get
            {
                lock (_Sync)
                {
                    return _IsCompleted;
                }
            }
        }

        public T Result
        {
            get
            {
                _Completed.WaitOne();
                if (_Exception != null)
                {
                    ExceptionDispatchInfo.Capture(_Exception).Throw();
                }
                return _Result;
            }
        }

        public void Complete(T result)
        {
            Finish(result, null);
        }

        public void HandleException(Exception exception)
        {
            Finish(default(T), exception);
        }

        private void Finish(T result, Exception exception)
        {
            lock (_Sync)
            {
                if (_IsCompleted)
                {
                    return;
                }
                _IsCompleted = true;
                _Result = result;
                _Exception = exception;
            }
            _Completed.Set();
            if (_Callback != null)
            {
                _Callback(this);
            }
        }
    }
}
