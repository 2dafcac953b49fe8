/*
 * Pairs an operation context with a device read/write async result. Disposing the request marks
 * that result as both completed and cancelled.
 */
using System;

namespace UIP.Client
{
    /// <summary>
    /// 请求操作
    /// </summary>
    public class Request : IDisposable
    { 
        #region 字段

        /// <summary>
        /// 上下文
        /// </summary>
        private Common.OperationContext _Context;
        /// <summary>
        /// 结果异步
        /// </summary>
        private DeviceReadWriteAsyncResult _AsyncResult;
        
        #endregion

        #region 属性

        /// <summary>
        /// 上下文
        /// </summary>
        public Common.OperationContext Context
        {
            get { return _Context; }
            set { _Context = value; }
        }
        /// <summary>
        /// 读写异步结果
        /// </summary>
        public DeviceReadWriteAsyncResult AsyncResult
        {
            get { return _AsyncResult; }
            // Replacing the result means Dispose flags only the newly assigned one; the previous
            // result is left untouched.
            set { _AsyncResult = value; }
        }
        #endregion

        #region 方法
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Subclasses can override to release more, but must call the base to keep the async
        /// result's flags being set.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            // With no async result assigned, disposal does nothing, and the context is never
            // touched here.
            if (disposable && _AsyncResult != null)
            {
                // Both flags are set on every disposal, even when the result had already completed
                // normally.
                _AsyncResult.IsCompleted = true;
                _AsyncResult.CancelRequest = true;
            }
        }
        #endregion

    }
}
