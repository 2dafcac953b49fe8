// Stand-in for the FDI host API (namespace Fdi.Dtm.Facilities), written from the project's callers.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Fdi.Dtm.Facilities
{
    /// <summary>
    /// An IAsyncResult that the owner completes once, with ReportCompletion or ReportFailure. On
    /// completion it sets IsCompleted, signals AsyncWaitHandle and then calls the AsyncCallback
    /// (on the reporting thread; an exception from the callback reaches the reporter). Result
    /// waits for completion, then returns the value or rethrows the reported failure.
    /// CompletedSynchronously is always false.
    /// </summary>
    public class AsyncResult<T> : IAsyncResult
    {
        private readonly AsyncCallback _Callback;
        private readonly object _State;
        private readonly object _Sync = new object();
        private ManualResetEvent _WaitHandle;
        private bool _IsCompleted;
        private T _Result;
        private Exception _Exception;

        public AsyncResult(AsyncCallback callback, object state)
        {
            _Callback = callback;
            _State = state;
        }

        public object AsyncState
        {
            get { return _State; }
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

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                lock (_Sync)
                {
                    if (_WaitHandle == null)
                    {
                        _WaitHandle = new ManualResetEvent(_IsCompleted);
                    }
                    return _WaitHandle;
                }
            }
        }

        /// <summary>
        /// The value given to ReportCompletion. Blocks until the operation completes; throws the
        /// exception given to ReportFailure.
        /// </summary>
        public T Result
        {
            get
            {
                if (!IsCompleted)
                {
                    AsyncWaitHandle.WaitOne();
                }
                if (_Exception != null)
                {
                    ExceptionDispatchInfo.Capture(_Exception).Throw();
                }
                return _Result;
            }
        }

        public void ReportCompletion(T result)
        {
            Complete(result, null);
        }

        public void ReportFailure(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            Complete(default(T), exception);
        }

        private void Complete(T result, Exception exception)
        {
            lock (_Sync)
            {
                if (_IsCompleted)
                {
                    throw new InvalidOperationException("The operation has already been completed.");
                }
                _Result = result;
                _Exception = exception;
                _IsCompleted = true;
                if (_WaitHandle != null)
                {
                    _WaitHandle.Set();
                }
            }
            if (_Callback != null)
            {
                _Callback(this);
            }
        }
    }
}
