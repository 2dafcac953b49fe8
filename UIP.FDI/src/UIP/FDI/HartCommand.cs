/*
 * Abstract base for a single HART command, with Read and Write supplied by subclasses. It holds
 * the definition, configuration, channel and data source given to it by
 * DDConfiguration.GetCommandByName. Initialize must run first: it parses the definition number
 * into _CommandNumber, which Pack writes into the frame and Unpack uses to decide whether to drop
 * two leading reply bytes. ExecuteCommand packs Requests into a frame by Length and Position, runs
 * it synchronously on the channel, updates the data source's communication status, and unpacks the
 * reply into Responses. The protected Get helpers turn definition transactions into parameter
 * collections, and CommErrorCode lists byte status values.
 */
using System;
using System.Linq;
using UIP.Core;
using UIP.Configuration;
using UIP.Common;
using UIP.Network;
using UIP.Data;
using UIP.Util;

namespace UIP.FDI
{
    /// <summary>
    /// Represents the Hart Protocol Command , Provides the functionality to read or write the data from the hart device.
    /// </summary>
    public abstract class HartCommand:Command
    {
        /// <summary>
        /// Configuration, channel, definition and data source are all disposed by this command's
        /// Dispose.
        /// </summary>
        protected DDConfiguration _Configuration;
        protected ConfigurationElement _CommandStatus;
        protected IChannel _Channel;
        protected HartCommandDefinition _CommandDefinition;
        protected FDIDataSource _HartDataSource;
        private const int _TransactionTimeOut = 720000;
        protected OperationContext _Context;
        /// <summary>
        /// Stays 0 until Initialize succeeds; the setter lets callers override the parsed value.
        /// </summary>
        protected ushort _CommandNumber;

        /// <summary>
        /// Writes the given items to the device
        /// </summary>
        public abstract FDAStatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection results, out DiagnosticInfoCollection diagnosticInfo);

        /// <summary>
        /// Reads the given items from the device
        /// </summary>
        public abstract FDAStatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection values, out DiagnosticInfoCollection diagnosticInfo);

        /// <summary>
        /// Get/Set the HartCommand Number
        /// </summary>
        public ushort CommandNumber
        {
            get { return _CommandNumber; }
            set { _CommandNumber = value; }
        }

        #region constructors

        /// <summary>
        /// Hart Command Constructor
        /// </summary>
        /// <param name="dataSource">Hart Data Source</param>
        /// <param name="commandDefinition">Command Definition</param>
        /// <param name="config">Hart Configuration</param>
        /// <param name="channel">Hart Channel</param>
        public HartCommand(IDataSource dataSource,HartCommandDefinition commandDefinition ,DDConfiguration config, IChannel channel)
        {
            _Channel = channel;
            // Request and response collections start empty, so Pack produces a zero-length data
            // array until a subclass fills Requests.
            _Requests = new RequestParameterCollection();
            _Responses = new ResponseParameterCollection();
            _Configuration = config;
            // With the as cast, a data source that is not an FDIDataSource leaves this field null,
            // and ExecuteCommand then throws when it sets the communication status.
            _HartDataSource = dataSource as FDIDataSource;
            _CommandDefinition = commandDefinition;
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Method to initialize the command.
        /// </summary>
        /// <returns>Returns true if command initialization is successfull, otherwise false.</returns>
        public override bool Initialize()
        {
            bool isSuccess = false;
            if (_CommandDefinition == null)
            {
                Log.Error("HartCommand::Initialize:Command Definition is null, failed to initialize");
                return isSuccess;
            }
            // The number is turned into text and parsed as UInt16, so only whole values 0 to 65535
            // pass. For example, 31 gives 31, while 70000 fails and Initialize returns false.
            isSuccess = UInt16.TryParse(_CommandDefinition.Number.ToString(), out _CommandNumber);
            if (!isSuccess) { Log.Error("HartCommand::Initialize:Unable to parse the command number, returning false"); }
            return isSuccess;
        }

        /// <summary>
        /// Returns the ResponseParameterCollection from the transaction
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns>ResponseParameterCollection</returns>
        protected ResponseParameterCollection GetReplyParameters(ConfigurationElement transaction)
        {
            // Returns an empty collection when the transaction or its Reply is missing. It returns
            // null when any non-null child is not a HartParamDefinition, so callers must handle
            // both cases.
            ResponseParameterCollection respParamCollection = new ResponseParameterCollection();
            if (transaction == null)
            {
                Log.Error(string.Format("HartCommand::GetReplyParameters:Failed to get reply parameters , Transaction Element is Null"));
                return respParamCollection;
            }
            IConfigurationElement replyTag = transaction.GetElement("Reply");
            if (replyTag == null)
            {
                Log.Error(string.Format("HartCommand::GetRequestParameters:Failed to get Reply parameters, reply tag is not part of transaction {0}.", transaction.Name));
                return respParamCollection;
            }
            ConfigurationElement reply = replyTag as ConfigurationElement;
            if (reply == null)
            {
                Log.Error(string.Format("HartCommand::GetReplyParameters: Failed to get Reply parameters for transaction {0}, Reply tag is Null", transaction.Name));
                return respParamCollection;
            }
            foreach (ConfigurationElement replyParam in reply.Children)
            {
                if (replyParam != null)
                {
                    HartParamDefinition param = replyParam as HartParamDefinition;
                    if (param == null)
                    {
                        Log.Error(string.Format("HartCommand::GetReplyParameters:Parameter definition {0} is not hart parameter definition.", replyParam.Name));
                        // Parameters already gathered are discarded along with the collection, so
                        // one bad child voids the whole reply.
                        respParamCollection.Clear();
                        respParamCollection = null;
                        break;
                    }
                    Parameter parameter = new Parameter(param.Name, param.DataType, param.Length)
                    {
                        Value = param.Value,
                        Group = param.Group,
                        Position = param.Position
                    };
                    respParamCollection.Add(parameter);
                }
            }
            return respParamCollection;
        }

        /// <summary>
        /// Returns the RequestParameterCollection from the transaction
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns>RequestPameterCollection</returns>
        protected RequestParameterCollection GetRequestParameters(ConfigurationElement transaction)
        {
            // Works like GetReplyParameters for the Request element: empty when absent, null on a
            // non-HART child. A missing Request is logged only at Debug level, unlike a missing
            // Reply.
            RequestParameterCollection requestParamCollection = new RequestParameterCollection();
            if (transaction == null)
            {
                Log.Error("HartCommand::GetRequestParameters: Failed to get request parameters , Transaction is Null");
                return requestParamCollection;
            }
            if (transaction.GetElement("Request") == null)
            {
                Log.Debug("HartCommand::GetRequestParameters:Failed to get request parameters, request tag is not part of transaction.");
                return requestParamCollection;
            }
            ConfigurationElement request = transaction.GetElement("Request") as ConfigurationElement;
            if (request == null)
            {
                Log.Debug(string.Format("HartCommand::GetRequestParameters: Failed to get Request parameters for transaction {0} , Request tag is Null", transaction.Name));
                return requestParamCollection;
            }
            foreach (ConfigurationElement requestParam in request.Children)
            {
                if (requestParam != null)
                {
                    HartParamDefinition param = requestParam as HartParamDefinition;
                    if (param == null)
                    {                        
                        Log.Error(string.Format("HartCommand::GetRequestParameters:Parameter definition {0} is not hart parameter definition.", requestParam.Name));
                        requestParamCollection.Clear();
                        requestParamCollection = null;
                        break;
                    }
                    Parameter parameter = new Parameter(param.Name, param.DataType, param.Length)
                    {
                        Value = param.Value,
                        Group = param.Group,
                        Position = param.Position
                    };
                   requestParamCollection.Add(parameter);
                }
            }
            return requestParamCollection;
        }

        /// <summary>
        /// Returns the collection of Transaction elements.
        /// </summary>
        /// <returns>Transaction Collection</returns>
        protected ConfigurationElementCollection GetTransactionCollection()
        {
            // Never returns null. It keeps only children that hold a Reply or Request, so
            // error-list children of the definition are left out.
            ConfigurationElementCollection transactionCollection = new ConfigurationElementCollection();
            if (_CommandDefinition == null)
            {
                Log.Error("HartCommand :: GetTransactionCollection : Failed to get transaction collection. Hart Command tag is Null");
                return transactionCollection;
            }
            foreach (IConfigurationElement element in _CommandDefinition.Children)
            {
                if (element != null)
                {
                    ConfigurationElement transaction = element as ConfigurationElement;
                    if (transaction == null)
                    {
                        Log.Error(string.Format("HartCommand::GetTransactionCollection: Failed to typecast transaction element {0} to configuration element definition , transactionElement defintion is Null",element.Name));
                        continue;
                    }
                    if (transaction.ContainsElement("Reply") || transaction.ContainsElement("Request"))
                    {
                        transactionCollection.Add(transaction);
                    }
                }
            }
            return transactionCollection;
        }

        /// <summary> Executes the Hart Command on the channel </summary>
        /// <returns>FDAStatus Code</returns>
        public FDAStatusCode ExecuteCommand()
        {
            // The result stays Bad unless the channel returns a status.
            FDAStatusCode statusCode = FDAStatusCode.Bad;
            //collect the protocol Data from stored requests
            HartFrame requestFrame = Pack();
            ClientChannelData data  = new ClientChannelData();
            data.HartFrame = requestFrame;
            // The frame is sent with RawRead access whatever the command does; its Data and
            // Command come from Pack.
            data.AccessType =  AccessType.RawRead;

            ChannelQuery query = new ChannelQuery();
            query.Data = data;
            // A freshly created query is given a new context with Normal priority if it has none.
            if (query.Context == null)
            {
                query.Context = new OperationContext();
                query.Context.Priority = (short)DiagnosticPriority.Normal;
            }
            // The call runs synchronously, and its outcome is read afterwards from the query's
            // AsyncResult.
            _Channel.ExecuteQuerySync(query);
            FDIAsyncQueryResult queryResult = query.AsyncResult as FDIAsyncQueryResult;
            // With no result, response or status, the data source is marked with a communication
            // error and Bad is returned without unpacking.
            if (queryResult == null || queryResult.Response == null || queryResult.Response.StatusCode == null)
            {
                _HartDataSource.SetCommunicationStatus(CommunicationStatusCode.CommunicationError);
                return statusCode;
            }
            statusCode = new FDAStatusCode(queryResult.Response.StatusCode.Code, queryResult.Response.StatusCode.Message);
            // When no device answers, the status is passed back as is, the communication error is
            // recorded, and nothing is unpacked.
            if (statusCode == (uint)Fdi.DeviceAccess.StatusCode.NoDeviceFound)
            {
                _HartDataSource.SetCommunicationStatus(CommunicationStatusCode.CommunicationError);
                return statusCode;
            }
            // A missing or unpackable reply turns the returned code Bad with its own message.
            // Communication status is still set to Good, because the device did answer.
            if (queryResult.Response.Data == null || !Unpack(queryResult.Response.Data))
            {
                statusCode.Message = "Failed to Unpack the data";
                statusCode.Code = FDAStatusCode.Bad.Code;
            }
            _HartDataSource.SetCommunicationStatus(CommunicationStatusCode.Good);
            return statusCode;
        }

           /// <summary>
        /// Method to unpack the data for the specified command
        /// </summary>
        /// <param name="dataBuffer">Byte buffer</param>
        /// <returns>True if the data is successfully unpacked or otherwise it will return false</returns>
        protected virtual bool Unpack(byte[] dataBuffer)
        {
            #region pre-validations
            // Fills each response parameter from the reply bytes at its Position for its Length.
            // It returns false on the first parameter that does not fit or fails to unpack;
            // parameters unpacked before that keep their new values.
            if (Responses == null || dataBuffer == null)
            {
                Log.Error("HartCommand :: Unpack : Unable to unpack the data buffer. Response is Null.");
                return false;
            }
            #endregion pre-validations

            #region framebuffer extraction
            byte[] buffer = null;
            // For numbers above 255 the first two reply bytes are dropped before any Position is
            // applied. For example, a 5-byte reply to command 1024 leaves 3 bytes, and Position 0
            // then reads the reply's third byte.
            if (_CommandNumber > 255)
            {
                //resize byte buffer exluding protocol preamble bytes and command bytes
                buffer = new byte[dataBuffer.Length - 2];
                Array.Copy(dataBuffer, 2, buffer, 0, buffer.Length);
            }
            else
                buffer = dataBuffer;
            #endregion framebuffer extraction

            #region unpack
            foreach (Parameter resParam in Responses)
            {
                if (resParam != null)
                {
                    //resize buffer 
                    byte[] subBuffer = new byte[resParam.Length];
                    // A parameter must end inside the buffer. With a 4-byte buffer, Position 2 and
                    // Length 4 need 6 bytes, so Unpack returns false.
                    if (buffer.Length < resParam.Length + resParam.Position)
                    {
                        return false;
                    }
                    try
                    {
                        Array.Copy(buffer, resParam.Position, subBuffer, 0, resParam.Length);
                        resParam.Unpack(subBuffer);
                    }
                    catch (Exception ex)
                    {
                        Log.Fatal(string.Format("HartCommand::Unpack:Exception thrown while unpacking the response data for the parameter {0} of command number {1}", resParam.Name, _CommandNumber), ex);
                        return false;
                    }
                }
            }
            #endregion unpack
            return true;
        }

        protected bool IsResponseStatusGood(byte response)
        {
            // Only ERR_NONE and ERR_INVALID_SELECTION count as good. Every other value, including
            // each communication error with bit 7 set, gives false.
            Guard.ArgumentNotNull(response, "response");
            bool isResponseStatusGood = false;
            if (CommErrorCode.ERR_NONE == response ||CommErrorCode.ERR_INVALID_SELECTION == response)
            {
                isResponseStatusGood = true;
            }
            return isResponseStatusGood;
        }

        /// <summary>
        /// Method to pack the request parameters
        /// </summary>
        /// <returns>Byte buffer</returns>
        protected virtual HartFrame Pack()
        {
            // Two passes over Requests: the first sizes the buffer, the second copies each packed
            // parameter into it. A null Requests collection gives a frame with no Data and no
            // command number.
            HartFrame frame = new HartFrame();
            
            //pre validation
            if (Requests == null)
            {
                Log.Error("HartCommand :: Pack : Failed to pack data. Hart Request is Null");
                return frame;
            }
            int length = 0;
            int position = -1;

            //get the size of the array buffer
            foreach (Core.Parameter parameter in Requests)
            {
                // A parameter adds its Length only when its Position differs from the previous
                // parameter's. For example, Positions 0, 0, 1 with Lengths 1, 1, 2 give a 3-byte
                // buffer.
                if (parameter.Position != position)
                {
                    length += parameter.Length;
                    position = parameter.Position;
                }
            }
            int counter = 0; 
            int offset = 0;
            position = -1;
            frame.Data = new byte[length];
            // The command number from Initialize goes into the frame alongside the data.
            frame.Command = _CommandNumber;
            foreach (Core.Parameter parameter in Requests)
            {
                if (parameter != null)
                {
                    // Each parameter's Pack result must be at least Length bytes long, and
                    // parameters are written in collection order, not by Position. As counted
                    // above, consecutive parameters sharing a Position go to the same bytes.
                    if (parameter.Position != position)
                    {
                        // Continuing the example, the two Position 0 parameters both write at
                        // offset 0, and the Position 1 parameter writes at offset 1.
                        offset = counter;
                        counter += parameter.Length;
                        position = parameter.Position;
                    }
                    Array.Copy(parameter.Pack(), 0, frame.Data, offset, parameter.Length);
                }
            }
            return frame;
        }

        /// <summary>
        /// Method to pack ProcessItem parameter values
        /// </summary>
        /// <param name="param">Parameter</param>
        /// <returns>Packed Byte value</returns>
        private byte PackProcessItemValues(Core.Parameter param)
        {
            byte value = 0;
            Core.IParameter requestParam = _Requests.Where(P => P.Name.Equals(param.ProcessItemName)).FirstOrDefault();
            if (param != null)
            {
                param.ProcessItemValue = requestParam.Value;
            }
            param.Pack();
            if (param.ProcessItemValue == null) { Log.Debug(string.Format("HartCommand::Write:Unable to pack the data, processItemvalue is null for the parameter {0}", param.Name)); return value; }
            if (!Byte.TryParse(param.ProcessItemValue.ToString(), out value)) { Log.Debug(string.Format("HartCommand::Write:Failed to parse the processItemvalue for the parameter {0}", param.Name)); }
            requestParam.Value = param.ProcessItemValue;
            return value;
        }

        #endregion public Methods
     
        #region IDisposble
        /// <summary>
        /// Disposes off the Object
        /// </summary>
        /// <param name="isDisposable"></param>
        public override void Dispose(bool isDisposable)
        {
            // The configuration, channel, definition and data source given to this command are
            // disposed here. GetCommandByName passes the same configuration, data source and
            // channel to every command it builds, so those objects are then unusable for other
            // commands too.
            if (isDisposable)
            {
                if (_Configuration != null)
                {
                    _Configuration.Dispose();
                    _Configuration = null;
                }
                if (_CommandStatus != null)
                {
                    _CommandStatus.Dispose();
                    _CommandStatus =null;
                }
                if (_Channel != null)
                {
                    ((IDisposable)_Channel).Dispose();
                    _Channel=null;
                }
                if(_CommandDefinition !=null)
                {
                    _CommandDefinition.Dispose();
                    _CommandDefinition=null;
                }
                if (_HartDataSource != null)
                {
                    _HartDataSource.Dispose();
                    _HartDataSource =null;
                }
                if (_Context != null)
                {
                    _Context = null;
                }
            }
            // Base disposal runs last, after this class's references are released.
            base.Dispose(isDisposable);
        }
        #endregion IDisposable

    }

    /// <summary>
    /// Byte values for HART response status, stored as static readonly fields rather than const.
    /// </summary>
    public class CommErrorCode
    {
        /// <summary>
        /// communication errors,bits 7-8 are used to differentiate from invalid selection error
        /// </summary>
        public static readonly byte COMMUNICATION_ERROR = 128; //Bit 7 = 1
        public static readonly byte COM_ERR_UNDEFINED = 129; //Bit 7=1, Bit0=1
        public static readonly byte COM_ERR_BUFFER_OVERFLOW = 130; //bit 7=1,bit 1=1
        public static readonly byte COM_ERR_RESERVED  = 132;//bit 7=1, bit 2=1
        public static readonly byte COM_ERR_LONGITUD_PARITY  = 136; //bit 7 = 1, bit 3 =1
        public static readonly byte COM_ERR_FRAMING  = 144; //bit 7 = 1, bit 4 = 1
        public static readonly byte COM_ERR_RCVR_OVERRUN  = 160; //bit 7 = 1, bit 5 = 1
        public static readonly byte COM_ERR_VERTICAL_PARITY  = 192; //bit 7 = 1, bit 6 =1
        /// <summary>
        /// communication status codes
        /// </summary>
        public static readonly byte ERR_NONE = 0;
        /// <summary>
        /// Together with ERR_NONE, the only value IsResponseStatusGood accepts.
        /// </summary>
        public static readonly byte ERR_INVALID_SELECTION = 2;
        public static readonly byte ERR_PARAMETER_TOO_LARGE = 3;
        public static readonly byte ERR_PARAMETER_TOO_SMALL = 4;
        public static readonly byte ERR_TOO_FEW_DATA_BYTES = 5;
        public static readonly byte ERR_XMTR_SPECIFIC = 6;
        public static readonly byte ERR_WRITE_PROTECTED = 7;
        public static readonly byte WARN_SET_NEAREST = 8;
        public static readonly byte MULTIDROP_MODE = 11;
        public static readonly byte ERR_ACCESS_RESTRICTED = 16;
        public static readonly byte ERR_BUSY = 32;
        public static readonly byte ERR_NO_COMMAND = 64;       
    }
}
