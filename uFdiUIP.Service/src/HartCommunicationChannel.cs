using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Fdi.DeviceAccess;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.DataAccess;
using uFdiUIP.DataTypes.Communication;
using uFdiUIP.DataTypes.Communication.HART;

namespace uFdiUIP.Service
{
    /// <summary>
    /// Carries HART transactions over the host's direct access. Each transaction takes the
    /// access lock, opens direct access, transfers
    /// &lt;sendData xmlns="http://HCF/2012/FDI/PROFILE/HART" COMMAND="n" REQUEST="HEX"/&gt; and
    /// reads the REPLY hex of the receiveData answer, then closes direct access and releases the
    /// lock. The reply's first two bytes are the status bytes; the rest is the data. A reply
    /// without those two bytes comes back as ErrorInformation; a host call that throws gives no
    /// response at all (null), as a transfer the host could not carry out. The transaction
    /// completes before BeginTransaction returns.
    /// </summary>
    public class HartCommunicationChannel : IOnlineCommunicationChannel
    {
        private const string HartNamespace = "http://HCF/2012/FDI/PROFILE/HART";

        private IDeviceAccess _DeviceAccess;

        public HartCommunicationChannel(IDeviceAccess deviceAccess)
        {
            _DeviceAccess = deviceAccess;
        }

        public IAsyncResult BeginTransaction(TransactionRequest request, AsyncCallback callback, object state)
        {
            DpiAsyncOperation<TransactionResponse> operation = new DpiAsyncOperation<TransactionResponse>(callback, state);
            operation.Complete(Transfer((HartTransactionRequest)request));
            return operation;
        }

        public TransactionResponse EndTransaction(IAsyncResult asyncResult)
        {
            return ((DpiAsyncOperation<TransactionResponse>)asyncResult).Result;
        }

        private HartTransactionResponse Transfer(HartTransactionRequest request)
        {
            HartTransactionResponse response = new HartTransactionResponse { Id = request.Id };
            try
            {
                string sendData = new XElement(XName.Get("sendData", HartNamespace),
                    new XAttribute("COMMAND", request.CommandNumber.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("REQUEST", Convert.ToHexString(request.CommunicationData))).ToString(SaveOptions.DisableFormatting);
                byte[] reply = ReplyBytes(Exchange(sendData));
                if (null == reply || reply.Length < 2)
                {
                    response.ErrorInformation = new ErrorInformation { Error = CommunicationErrors.InvalidResponse, ErrorCode = string.Empty, ErrorDescriptor = string.Format("Command {0}: the reply carries no HART status bytes", request.CommandNumber) };
                    return response;
                }

                response.Status = new HartResponseStatus { CommandStatus = reply[0], DeviceStatus = reply[1] };
                response.CommunicationData = reply.Skip(2).ToArray();
            }
            catch (Exception)
            {
                return null;
            }
            return response;
        }

        private string Exchange(string sendData)
        {
            IAccessControl accessControl = _DeviceAccess.AccessControl;
            IDirectAccess directAccess = _DeviceAccess.DirectAccess;
            NodeSpecifier lockNode = new NodeSpecifier(string.Empty, true);

            accessControl.EndInitLock(accessControl.BeginInitLock(lockNode, string.Empty, null, null));
            try
            {
                directAccess.EndInitDirectAccess(directAccess.BeginInitDirectAccess(string.Empty, null, null));
                try
                {
                    return directAccess.EndTransfer(directAccess.BeginTransfer(sendData, null, null));
                }
                finally
                {
                    directAccess.EndExitDirectAccess(directAccess.BeginExitDirectAccess(false, null, null));
                }
            }
            finally
            {
                accessControl.EndExitLock(accessControl.BeginExitLock(lockNode, null, null));
            }
        }

        /// <summary>
        /// The REPLY bytes of the last receiveData element, or null when there is none.
        /// </summary>
        private static byte[] ReplyBytes(string transferData)
        {
            XElement receiveData = XElement.Parse(transferData).DescendantsAndSelf().LastOrDefault(E => E.Name.LocalName == "receiveData");
            XAttribute reply = null == receiveData ? null : receiveData.Attribute("REPLY");
            return null == reply ? null : Convert.FromHexString(reply.Value);
        }

        public void Dispose()
        {
            _DeviceAccess = null;
        }
    }
}
