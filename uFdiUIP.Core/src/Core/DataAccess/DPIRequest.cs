using System;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Delegates;
using uFdiUIP.DataTypes;

namespace uFdiUIP.Core.DataAccess
{
    /// <summary>
    /// A queued request to a data source. The data source completes AsyncResult, a
    /// DpiAsyncOperation of the request's results.
    /// </summary>
    public abstract class DPIRequest
    {
        protected DPIRequest(OperationContext context, IAsyncResult asyncResult)
        {
            Context = context;
            AsyncResult = asyncResult;
        }

        public OperationContext Context { get; private set; }

        public IAsyncResult AsyncResult { get; private set; }
    }

    /// <summary>
    /// A read; AsyncResult is a DpiAsyncOperation&lt;DpiList&lt;ReadResult&gt;&gt;.
    /// </summary>
    public class DPIReadRequest : DPIRequest
    {
        public DPIReadRequest(DpiList<ReadSpecifier> readSpecifiers, OperationContext context, ReadCompletedCallback callback, IAsyncResult asyncResult)
            : base(context, asyncResult)
        {
            ReadSpecifiers = readSpecifiers;
            Callback = callback;
        }

        public DpiList<ReadSpecifier> ReadSpecifiers { get; private set; }

        public ReadCompletedCallback Callback { get; private set; }
    }

    /// <summary>
    /// A write; AsyncResult is a DpiAsyncOperation&lt;DpiList&lt;WriteResult&gt;&gt;.
    /// </summary>
    public class DPIWriteRequest : DPIRequest
    {
        public DPIWriteRequest(DpiList<WriteSpecifier> writeSpecifiers, OperationContext context, WriteCompletedCallback callback, IAsyncResult asyncResult)
            : base(context, asyncResult)
        {
            WriteSpecifiers = writeSpecifiers;
            Callback = callback;
        }

        public DpiList<WriteSpecifier> WriteSpecifiers { get; private set; }

        public WriteCompletedCallback Callback { get; private set; }
    }
}
