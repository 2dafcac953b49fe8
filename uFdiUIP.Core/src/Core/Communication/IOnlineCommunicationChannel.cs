using System;
using uFdiUIP.DataTypes.Communication;

namespace uFdiUIP.Core.Communication
{
    /// <summary>
    /// Carries protocol transactions to the online device. EndTransaction waits for the response.
    /// </summary>
    public interface IOnlineCommunicationChannel : IDisposable
    {
        IAsyncResult BeginTransaction(TransactionRequest request, AsyncCallback callback, object state);

        TransactionResponse EndTransaction(IAsyncResult asyncResult);
    }
}
