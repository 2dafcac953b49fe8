using System;
using System.Globalization;
using System.Linq;
using uFdiUIP.Core.DataAccess;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.Communication;
using uFdiUIP.DataTypes.Communication.HART;

namespace uFdiUIP.HART
{
    /// <summary>
    /// A HART command as its definition describes it. Pack builds the request data of one
    /// transaction: each request field at its position, with the value written to its item or
    /// else its configured constant; a field with neither, or a value that does not fit, means
    /// the transaction is not sent (null). Unpack takes the reply to the transaction packed last:
    /// a response code other than 0 fails the command unless the command's status groups class
    /// that code as a "Warning"; otherwise each reply field is read from the data after the
    /// status bytes. A reply too short for its fields gives null parameters.
    /// </summary>
    public class HartCommand : ICommand
    {
        private readonly HartCommandDefinition _CommandDefinition;
        private readonly ICommandConfiguration _Configuration;
        private readonly ILogger _Logger;
        private IConfigurationElement _Transaction;

        /// <param name="dataSource">The data source the command serves; this command does not need it.</param>
        public HartCommand(IDataSource dataSource, HartCommandDefinition commandDefinition, ICommandConfiguration configuration, ILogger logger)
        {
            _CommandDefinition = commandDefinition;
            _Configuration = configuration;
            _Logger = logger;
        }

        public ushort CommandNumber { get; private set; }

        /// <summary>
        /// False, logged, when the definition's number is not a command number (0 to 65535).
        /// </summary>
        public bool Initialize()
        {
            ushort number;
            if (!ushort.TryParse(_CommandDefinition.Number, NumberStyles.None, CultureInfo.InvariantCulture, out number))
            {
                _Logger.Error(string.Format("HartCommand::Initialize:Command {0} has no valid number", _CommandDefinition.Name), LogType.FileOnly);
                return false;
            }

            CommandNumber = number;
            return true;
        }

        /// <summary>
        /// The command's transactions: its children that hold a Request or a Reply.
        /// </summary>
        public ConfigurationElementCollection GetTransactionCollection()
        {
            ConfigurationElementCollection transactions = new ConfigurationElementCollection();
            foreach (IConfigurationElement element in _CommandDefinition.Children)
            {
                if (element.ContainsElement("Request") || element.ContainsElement("Reply"))
                {
                    transactions.Add(element);
                }
            }
            return transactions;
        }

        public byte[] Pack(IConfigurationElement transaction, DpiList<ReadSpecifier> readSpecifiers)
        {
            return Pack(transaction, name => null);
        }

        public byte[] Pack(IConfigurationElement transaction, DpiList<WriteSpecifier> writeSpecifiers)
        {
            return Pack(transaction, name => writeSpecifiers.Find(W => null != W && name == W.Name)?.Value?.Value);
        }

        public StatusCode Unpack(TransactionResponse response, out DpiList<Parameter> parameters, out string errorCode, out string completionInfo)
        {
            parameters = null;
            errorCode = string.Empty;
            completionInfo = string.Empty;

            HartTransactionResponse reply = response as HartTransactionResponse;
            if (null == reply || null == reply.Status || null == reply.CommunicationData)
            {
                completionInfo = string.Format("Command {0} got no HART reply", CommandNumber);
                return StatusCode.BadUnknownResponse;
            }

            int code = reply.Status.CommandStatus;
            ErrorDefinition status = _CommandDefinition.CommandStatus.Find(E => E.Code == code);
            if (code != 0 && (null == status || status.Classification != "Warning"))
            {
                errorCode = code.ToString(CultureInfo.InvariantCulture);
                completionInfo = null != status ? status.MessageID : string.Format("Command {0} answered response code {1}", CommandNumber, code);
                return StatusCode.Bad;
            }

            DpiList<Parameter> replyParameters = _Transaction.ContainsElement("Reply") ? _Configuration.GetReplyParameters(_Transaction) : new DpiList<Parameter>();
            if (null != replyParameters && replyParameters.Cast<HartParameter>().All(P => P.Unpack(reply.CommunicationData)))
            {
                parameters = replyParameters;
            }
            return StatusCode.Good;
        }

        private byte[] Pack(IConfigurationElement transaction, Func<string, object> writtenValue)
        {
            _Transaction = transaction;
            DpiList<Parameter> requestParameters = _Configuration.GetRequestParameters(transaction);
            if (null == requestParameters)
            {
                return null;
            }

            HartParameter[] fields = requestParameters.Cast<HartParameter>().ToArray();
            byte[] data = new byte[fields.Length == 0 ? 0 : fields.Max(P => P.Position + P.Length)];
            foreach (HartParameter field in fields)
            {
                field.Value = writtenValue(field.Name) ?? field.Value;
                if (null == field.Value)
                {
                    _Logger.Debug(string.Format("HartCommand::Pack:Command {0} is not sent, {1} has no value", CommandNumber, field.Name), LogType.FileOnly);
                    return null;
                }

                if (!field.Pack(data))
                {
                    return null;
                }
            }
            return data;
        }
    }
}
