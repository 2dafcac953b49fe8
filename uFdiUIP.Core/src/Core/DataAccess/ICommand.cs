using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.Communication;
using UIP.Configuration;

namespace uFdiUIP.Core.DataAccess
{
    /// <summary>
    /// A protocol command. Pack builds the request data of one of its transactions (null when
    /// that transaction cannot be sent); Unpack decodes the response to the transaction packed
    /// last.
    /// </summary>
    public interface ICommand
    {
        byte[] Pack(IConfigurationElement transaction, DpiList<ReadSpecifier> readSpecifiers);

        byte[] Pack(IConfigurationElement transaction, DpiList<WriteSpecifier> writeSpecifiers);

        /// <summary>
        /// Returns Good when the device carried the command out. Otherwise errorCode and
        /// completionInfo tell why; parameters is null when the reply could not be decoded.
        /// </summary>
        StatusCode Unpack(TransactionResponse response, out DpiList<Parameter> parameters, out string errorCode, out string completionInfo);
    }
}
