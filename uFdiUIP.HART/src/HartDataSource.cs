/*
 * Connects a HART device to the data-access layer through an online channel. A read first takes
 * what it can from the base cache. It then groups the remaining items by configured command, packs
 * each transaction element of that command into a request and sends it synchronously. Each reply
 * is unpacked into per-item results, and the cache and device status are updated. Writes follow
 * the same path, with values scaled the inverse way before packing. Initialize loads the command
 * configuration and starts a repeating timer whose check sends command 0 on the thread pool and
 * clears the whole cache when the change counter moves. Until Initialize succeeds, _Configuration
 * is null, so no item maps to a command and results not served from the cache keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.Communication;
using uFdiUIP.DataTypes.Communication.HART;
using uFdiUIP.DataTypes.DataValues;
using uFdiUIP.Core;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.Configuration;
using uFdiUIP.Core.DataAccess;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.Util;
using System.Timers;

namespace uFdiUIP.HART
{
   /// <summary>
   /// Relies on the DataSource base for the cache, the default result lists, the logger,
   /// _FDAConfiguration and _TypeLoader, and supplies the HART-specific read, write, grouping,
   /// change-counter and disposal steps.
   /// </summary>
   public class HartDataSource: DataSource
    {
        /// <summary>
        /// Resolves item names, command names and command numbers to HART commands. It is null
        /// until Initialize builds it and again after Dispose, which is why lookups use the
        /// null-conditional operator.
        /// </summary>
        private HartCommandConfiguration _Configuration;
        /// <summary>
        /// Taken from the constructor and owned by this source: Dispose disposes it. Every
        /// transaction calls BeginTransaction and then EndTransaction at once, so each call blocks
        /// until the device replies.
        /// </summary>
        private IOnlineCommunicationChannel _CommunicationChannel;

        /// <summary>
        /// Holds the last change-counter parameter seen from the device. The first reply is added
        /// as is, and later replies overwrite its Value in place. It is used only inside the
        /// change-counter check.
        /// </summary>
        private DpiList<Parameter> _ChangeCounterMap;
        /// <summary>
        /// Cache key under which UpdateReadResults and UpdateWriteResults store the device status
        /// from a HART reply as an IntValue.
        /// </summary>
        private const string DEVICE_STATUS = "device_status";

        #region Construction/Installation
        /// <summary>
        /// Only stores its arguments and sends nothing to the device. A null channel is accepted:
        /// Read and Write then skip every packet, so their results keep their defaults.
        /// </summary>
        public HartDataSource(IOnlineCommunicationChannel communicationChannel, IDPIContainer container, ILogger logger):
            base(container, logger)
        {
            _CommunicationChannel = communicationChannel;
            // Starts empty, so the first counter reply only seeds the map and cannot clear the
            // cache.
            _ChangeCounterMap = new DpiList<Parameter>();
        }

        /// <summary>
        /// The steps run in a fixed order: base initialization, then loading the HART command
        /// configuration from the same path, then its Initialize, then the timer. It returns false
        /// only when the base or Load fails.
        /// </summary>
        public override bool Initialize(string configFilePath)
        {
            // When the base fails, the method returns before any HART configuration is built, so
            // _Configuration stays null.
            bool ret = base.Initialize(configFilePath);
            if(!ret)
            {
                return ret;
            }

            // The configuration object is assigned before Load runs. After a failed load it stays
            // assigned but unloaded, and the method returns false.
            _Configuration = new HartCommandConfiguration(this, _FDAConfiguration, _TypeLoader, _Logger);
            ret = _Configuration.Load(configFilePath);
            if(!ret)
            {
                _Logger.Error(string.Format("HartDataSource::Initialize:Failed to load the HartConfiguration from the path {0}", configFilePath), LogType.FileOnly);
                return false;
            }

            // Runs only after a successful Load.
            _Configuration.Initialize();

            // Without a change counter parameter the source still initializes successfully, but no
            // timer is created and cached values are never invalidated by configuration changes.
            ConfigChangeParameter deviceConfigChangeParam = _Configuration?.GetDeviceConfigurationChangeParameter();
            if(null == deviceConfigChangeParam)
            {
                _Logger.Error("HartDataSource::Initialize:Failed to send the ChangeCounter Request, device configuration parameters is not defined", LogType.FileOnly);
                return ret;
            }

            // Single entry; SendChangeCounterRequest relies on index 0 being this parameter.
            _ConfigChangeParam = new DpiList<ReadSpecifier>() { new ReadSpecifier() { Name = deviceConfigChangeParam.Name } };

            // Created after _ConfigChangeParam is set, so the first tick always finds the
            // specifier list built.
            _ConfigTimer = new System.Timers.Timer();
            // The handler is attached before the timer is enabled, so no tick can be missed.
            _ConfigTimer.Elapsed += OnConfigTimerElapased;
            // MonitorInterval is in seconds. Zero falls back to 5 minutes (300000 ms); a setting
            // of 30 gives 30000 ms. System.Timers.Timer repeats by default, so the check runs
            // every interval until disposed.
            _ConfigTimer.Interval = deviceConfigChangeParam.MonitorInterval == 0 ? 5 * 60 * 1000 : deviceConfigChangeParam.MonitorInterval * 1000;
            // Enabling starts the countdown, so the first check happens one interval after
            // Initialize, not at once.
            _ConfigTimer.Enabled = true;
            return ret;
        }

        /// <summary>
        /// Runs on a timer thread and only starts the check. The check itself goes on to a separate
        /// task, so this handler returns quickly.
        /// </summary>
        private void OnConfigTimerElapased(object sender, ElapsedEventArgs e)
        {
            SendChangeCounterRequest();
        }
        #endregion

        #region DataSourceImplementation
        /// <summary>
        /// Every item ends with the status from the last step that touched it: the default, the
        /// cache, a command failure or a good reply. The finally block completes the request with
        /// readResults, even after the early return below.
        /// </summary>
        protected override void Read(DPIReadRequest readRequest)
        {
            // On invalid input the operation is completed with null instead of a list. Because
            // this returns before the try, the finally below does not complete it a second time.
            if (null == readRequest || null == readRequest.ReadSpecifiers)
            {
                _Logger.Error("HartDataSource::Read:Failed to process the read request, input argument is null or invalid", LogType.FileOnly);
                (readRequest?.AsyncResult as DpiAsyncOperation<DpiList<ReadResult>>)?.Complete(null);
                return;
            }

            DpiList<ReadSpecifier> readSpecifiers = readRequest.ReadSpecifiers;
            // readResults is the one list that every later step changes in place by item name, and
            // it is what the finally block completes the request with.
            DpiList<ReadResult> readResults = base.GetDefaultReadResults(ref readSpecifiers);

            try
            {
                // ValidateCache fills results already cached and returns only the specifiers still
                // to be fetched from the device.
                DpiList<ReadSpecifier> updatedReadSpecifiers = base.ValidateCache(readRequest.ReadSpecifiers, ref readResults);

                // If every item was served from the cache, the map is empty and no transaction is
                // sent. A null map makes the method return, but the finally still completes the
                // request with the cache-filled results.
                Dictionary<string, List<string>> commandMap = GetReadCommandMap(updatedReadSpecifiers);
                if (null == commandMap)
                {
                    _Logger.Error("HartDataSource::Read:Failed to get command information for request items, unable to process the request", LogType.FileOnly);
                    return;
                }

                DpiList<ReadResult> lstReadResults = new DpiList<ReadResult>();
                // Commands are handled one after another in dictionary order. itemList holds only
                // the names mapped to the current command, so a failure marks just those items.
                foreach (string commandName in commandMap.Keys)
                {
                    if (string.IsNullOrEmpty(commandName))
                    {
                        continue;
                    }
                    List<string> itemList = commandMap[commandName];

                    // A missing command, or one that is not a HartCommand, is logged and skipped.
                    // Its items keep whatever results they already had.
                    ICommand command = _Configuration?.GetCommand(commandName);
                    if (null == command || !(command is HartCommand))
                    {
                        _Logger.Error(string.Format("HartDataSource::Read:Command configuration is not avilable, failed to process the item for the command {0}", command), LogType.FileOnly);
                        continue;
                    }
                    HartCommand hartCommand = command as HartCommand;

                    // One request object and one new Id serve all packets of this command.
                    HartTransactionRequest transRequest = new HartTransactionRequest();
                    transRequest.Id = Guid.NewGuid().ToString();

                    // One command can need several transaction elements. Each one is packed and
                    // sent as a separate transaction.
                    ConfigurationElementCollection transactionCollection = hartCommand.GetTransactionCollection();
                    foreach (IConfigurationElement confElementPacket in transactionCollection)
                    {
                        if (null == confElementPacket)
                        {
                            continue;
                        }

                        // The full specifier list is passed for every packet, so Pack is expected
                        // to pick out the items that belong to this command.
                        transRequest.CommunicationData = command.Pack(confElementPacket, updatedReadSpecifiers);

                        // A packet that packs to null is skipped without logging, and its items
                        // keep their current results.
                        if (null == transRequest.CommunicationData)
                        {
                            continue;
                        }

                        // Each packet reuses the same request object and Id, so a response is
                        // matched only against the Id set for this command.
                        transRequest.CommandNumber = hartCommand.CommandNumber;

                        // Checked for every packet. After Dispose sets the channel to null, each
                        // packet is skipped.
                        if (null == _CommunicationChannel)
                        {
                            continue;
                        }

                        // The empty callback is enough because EndTransaction right after it
                        // blocks until the reply arrives and returns the reply directly.
                        IAsyncResult communication = _CommunicationChannel?.BeginTransaction(transRequest, (result) => { /*No handling required for this scenario*/ }, null);
                        TransactionResponse webServiceResponse = _CommunicationChannel?.EndTransaction(communication);

                        // A null reply is only logged. The items are not marked, so they keep
                        // their defaults or the status of an earlier packet.
                        if (null == webServiceResponse)
                        {
                            _Logger.Error("HartDataSource::Read: Failed. Transaction response is invalid or null", LogType.FileOnly);
                            continue;
                        }

                        // A mismatched Id means the reply belongs to another transaction; only the
                        // items mapped to this command are marked bad.
                        if (webServiceResponse.Id != transRequest.Id)
                        {
                            _Logger.Error(string.Format("HartDataSource::Read:Transaction Response Id is not matches with transaction Request, return Bad StatusCode"), LogType.FileOnly);
                            UpdateReadResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadSessionIdInvalid), string.Empty, "Transaction Response Id is not matches with transaction Request", ref readResults, itemList);
                            continue;
                        }

                        // A reported error other than GenericSuccess marks this command's items
                        // BadUnknownResponse and passes on the device's own error code and
                        // descriptor.
                        if (null != webServiceResponse.ErrorInformation && webServiceResponse.ErrorInformation.Error != CommunicationErrors.GenericSuccess)
                        {
                            _Logger.Error(string.Format("HartDataSource::Read:Command {0} execution fail, return error information", command), LogType.FileOnly);
                            UpdateReadResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadUnknownResponse), webServiceResponse.ErrorInformation.ErrorCode, webServiceResponse.ErrorInformation.ErrorDescriptor, ref readResults, itemList);
                            continue;
                        }

                        // A reply of another response type marks this command's items BadNoData.
                        if (!(webServiceResponse is HartTransactionResponse))
                        {
                            _Logger.Error(string.Format("HartDataSource::ExecuteReadRequest:Command {0} execution fail, Invalid Transaction Response Received", command), LogType.FileOnly);
                            UpdateReadResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadNoData), string.Empty, "Invalid Transaction Response Received", ref readResults, itemList);
                            continue;
                        }

                        // Kept for its Status and ErrorInformation, which UpdateReadResults copies
                        // onto the results and into the device-status cache entry.
                        HartTransactionResponse transResponse = webServiceResponse as HartTransactionResponse;

                        DpiList<Parameter> responses;
                        string complInfo = string.Empty;
                        string errorCode = string.Empty;
                        // Unpack turns the reply into named parameters. Any status other than Good
                        // marks this command's items BadCommunicationError, carrying the error
                        // code and completion info from Unpack.
                        StatusCode returnStatusCode = command.Unpack(webServiceResponse, out responses, out errorCode, out complInfo);
                        if (returnStatusCode != StatusCodes.Good)
                        {
                            UpdateReadResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadCommunicationError), errorCode, complInfo, ref readResults, itemList);
                            continue;
                        }

                        if (null == responses)
                        {
                            _Logger.Error(string.Format("HartDataSource::Read:Command {0} execution fail, Invalid Transaction Response Received, Data Conversion failed", command), LogType.FileOnly);
                            UpdateReadResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadUnknownResponse), string.Empty, "Invalid Transaction Response Received", ref readResults, itemList);
                            // With null responses no result changes; only the device status is stored.
                            UpdateReadResults(Utility.GetStatusCode(StatusCodes.BadNoData), transResponse, responses, ref readResults);
                            continue;
                        }

                        // Only the results of items in this reply change, so an item no command
                        // carries keeps its Bad default and an earlier command's failure stays.
                        UpdateReadResults(StatusCodes.Good, transResponse, responses, ref readResults);

                        // The whole result list is written to the cache after each successful
                        // packet, including results filled from the cache or by earlier commands.
                        UpdateCacheValues(readResults);
                    }
                }
            }
            finally
            {
                (readRequest?.AsyncResult as DpiAsyncOperation<DpiList<ReadResult>>).Complete(readResults);
            }
        }

        /// <summary>
        /// Mirrors Read, but does not check the cache first. Values are scaled toward the device
        /// before packing, and the cache takes the caller's values for each command that succeeds.
        /// The finally block always completes the request with writeResults.
        /// </summary>
        protected override void Write(DPIWriteRequest writeRequest)
        {
            if (null == writeRequest || null == writeRequest.WriteSpecifiers)
            {
                _Logger.Error("HartDataSource::Write:Failed to process the write request, input argument is null or invalid", LogType.FileOnly);
                (writeRequest?.AsyncResult as DpiAsyncOperation<DpiList<WriteResult>>)?.Complete(null);
                return;
            }

            DpiList<WriteSpecifier> writeSpecifiers = writeRequest.WriteSpecifiers;
            // Every later step updates this list in place by item name, and the finally block
            // completes the request with it.
            DpiList<WriteResult> writeResults = base.GetDefaultWriteResults(ref writeSpecifiers);

            try
            {

                // Grouping uses the caller's specifiers with the Write operation, so an item can
                // be served by a different command than it is for a read.
                Dictionary<string, List<string>> commandMap = GetWriteCommandMap(writeRequest.WriteSpecifiers);
                if (null == commandMap)
                {
                    _Logger.Error("HartDataSource::Write:Failed to get command information for request items, unable to process the request", LogType.FileOnly);
                    return;
                }

                // The device gets each value scaled the inverse way of a read; the caller's
                // specifiers keep the values as given.
                DpiList<WriteSpecifier> deviceSpecifiers = new DpiList<WriteSpecifier>(writeRequest.WriteSpecifiers.Select(W => null == W ? null : new WriteSpecifier(W.Name, DataValue.GetDataValue(W.Value.DataType, CalculateScalingFactor(W.Name, W.Value.Value, true)))));

                DpiList<WriteResult> writeResult = new DpiList<WriteResult>();
                foreach (string commandName in commandMap.Keys)
                {
                    if (string.IsNullOrEmpty(commandName))
                    {
                        continue;
                    }
                    List<string> itemList = commandMap[commandName];

                    // A missing or non-HART command is logged, and its items keep their default
                    // results.
                    ICommand command = _Configuration?.GetCommand(commandName);
                    if (null == command || !(command is HartCommand))
                    {
                        _Logger.Error(string.Format("HartDataSource::Write:Command configuration is not avilable, failed to process the item for the command {0}", command), LogType.FileOnly);
                        continue;
                    }
                    HartCommand hartCommand = command as HartCommand;

                    // A new Id is made per command and shared by all of that command's packets.
                    HartTransactionRequest transRequest = new HartTransactionRequest();
                    transRequest.Id = Guid.NewGuid().ToString();
                    // Unlike Read, the command number is set once per command before the packets,
                    // since it does not depend on the packet.
                    transRequest.CommandNumber = hartCommand.CommandNumber;
                    // Each transaction element of the command becomes a separate packet.
                    ConfigurationElementCollection transactionCollection = hartCommand.GetTransactionCollection();
                    foreach (IConfigurationElement confElementPacket in transactionCollection)
                    {
                        if (null == confElementPacket)
                        {
                            continue;
                        }

                        // Pack receives the device-scaled values. For example, with Multiplication
                        // by 2, a requested 20 is packed as 10.
                        transRequest.CommunicationData = command.Pack(confElementPacket, deviceSpecifiers);
                        if (null == transRequest.CommunicationData)
                        {
                            continue;
                        }

                        // After Dispose the channel is null, and every packet is skipped.
                        if (null == _CommunicationChannel)
                        {
                            continue;
                        }

                        // Blocks until the reply comes, because EndTransaction is called right
                        // away.
                        IAsyncResult communication = _CommunicationChannel?.BeginTransaction(transRequest, (result) => { /*No handling required for this scenario as read is separate transaction*/ }, null);
                        TransactionResponse webServiceResponse = _CommunicationChannel?.EndTransaction(communication);

                        if (null == webServiceResponse)
                        {
                            _Logger.Error("HartDataSource::Write: Failed. Transaction response is invalid or null", LogType.FileOnly);
                            continue;
                        }

                        // A reply with another Id marks only this command's items
                        // BadSessionIdInvalid.
                        if (webServiceResponse.Id != transRequest.Id)
                        {
                            _Logger.Error(string.Format("HartDataSource::Write:Transaction Response Id is not matches with transaction Request, return Bad StatusCode"), LogType.FileOnly);
                            UpdateWriteResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadSessionIdInvalid), string.Empty, "Transaction Response Id is not matches with transaction Request", ref writeResults, itemList);
                            continue;
                        }

                        // A device error other than GenericSuccess marks this command's items
                        // BadUnknownResponse, carrying the reported code and descriptor.
                        if (null != webServiceResponse.ErrorInformation && webServiceResponse.ErrorInformation.Error != CommunicationErrors.GenericSuccess)
                        {
                            _Logger.Error(string.Format("HartDataSource::Write:Command {0} execution fail, return error information", hartCommand.CommandNumber), LogType.FileOnly);
                            UpdateWriteResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadUnknownResponse), webServiceResponse.ErrorInformation.ErrorCode, webServiceResponse.ErrorInformation.ErrorDescriptor, ref writeResults, itemList);
                            continue;
                        }

                        // A reply that is not a HartTransactionResponse marks this command's items
                        // BadNoData.
                        if (!(webServiceResponse is HartTransactionResponse))
                        {
                            _Logger.Error(string.Format("HartDataSource::ExecuteReadRequest:Command {0} execution fail, Invalid Transaction Response Received", command), LogType.FileOnly);
                            UpdateWriteResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadNoData), string.Empty, "Invalid Transaction Response Received", ref writeResults, itemList);
                            continue;
                        }

                        HartTransactionResponse transResponse = webServiceResponse as HartTransactionResponse;

                        DpiList<Parameter> responses;
                        string errorCode = string.Empty;
                        string complInfo = string.Empty;
                        // A status other than Good from Unpack marks this command's items
                        // BadCommunicationError, carrying the code and info that Unpack returned.
                        StatusCode returnStatusCode = command.Unpack(webServiceResponse, out responses, out errorCode, out complInfo);
                        if(returnStatusCode != StatusCodes.Good)
                        {
                            UpdateWriteResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadCommunicationError), errorCode, complInfo, ref writeResults, itemList);
                            continue;
                        }

                        // Unlike the matching branch in Read, no device status is stored when the
                        // parameters are null.
                        if (null == responses)
                        {
                            _Logger.Error(string.Format("HartDataSource::Write:Command {0} execution fail, Invalid Transaction Response Received, Data Conversion failed", hartCommand.CommandNumber), LogType.FileOnly);
                            UpdateWriteResultsWithStatus(Utility.GetStatusCode(StatusCodes.BadUnknownResponse), string.Empty, "Invalid Transaction Response Received", ref writeResults, itemList);
                            continue;
                        }

                        // The cache takes this command's requested values as given, not values
                        // echoed back by the device.
                        UpdateCacheValues(new DpiList<WriteSpecifier>(writeRequest.WriteSpecifiers.Where(W => null != W && itemList.Contains(W.Name))));

                        // Device status is cached only from a reply that carries a status.
                        UpdateWriteResults(StatusCodes.Good, transResponse, ref writeResults, itemList);
                    }
                }
            }
            finally
            {
                (writeRequest?.AsyncResult as DpiAsyncOperation<DpiList<WriteResult>>).Complete(writeResults);
            }
        }

        /// <summary>
        /// Lets callers read without building a request. It wraps the specifiers in a request, runs
        /// the protected Read on the calling thread and returns the completed result. Null or empty
        /// input returns an empty list and sends nothing.
        /// </summary>
        public DpiList<ReadResult> Read(DpiList<ReadSpecifier> itemsToRead)
        {
            if (null == itemsToRead || itemsToRead.Count == 0)
            {
                return new DpiList<ReadResult>();
            }

            // The operation is created without a callback; Read completes it synchronously, so
            // Result is ready when Read returns.
            DpiAsyncOperation<DpiList<ReadResult>> dpiAsyncOperation = new DpiAsyncOperation<DpiList<ReadResult>>(null, null);

            // The Normal priority is only recorded on the request's context. The protected Read is
            // called directly below.
            OperationContext operationContext = new OperationContext() { Priority = Priorities.Normal };

            DPIReadRequest readRequest = new DPIReadRequest(itemsToRead, operationContext, null, dpiAsyncOperation);
            // A constructor never returns null, so this branch does not run.
            if (null == readRequest)
            {
                _Logger.Error("HartDataSource::Read:Failed to read the request parameters, unable to prepare the readRequest.");
                dpiAsyncOperation.HandleException(new InvalidOperationException("ReadRequest is null"));
                return (new DpiList<ReadResult>());
            }

            // Runs synchronously on the caller's thread; each transaction blocks in
            // EndTransaction.
            Read(readRequest);

            // Holds the list that the protected Read passed to Complete in its finally block.
            return dpiAsyncOperation.Result;
        }

        /// <summary>
        /// Lets callers write without building a request. It wraps the specifiers and runs the
        /// protected Write on the calling thread. Null or empty input returns an empty list and
        /// sends nothing.
        /// </summary>
        public DpiList<WriteResult> Write(DpiList<WriteSpecifier> itemsToWrite)
        {

            if (null == itemsToWrite || itemsToWrite.Count == 0)
            {
                return new DpiList<WriteResult>();
            }

            // Has no callback, because the protected Write completes it synchronously before
            // Result is read below.
            DpiAsyncOperation<DpiList<WriteResult>> dpiAsyncOperation = new DpiAsyncOperation<DpiList<WriteResult>>(null, null);

            OperationContext operationContext = new OperationContext() { Priority = Priorities.Normal };
            DPIWriteRequest writeRequest = new DPIWriteRequest(itemsToWrite, operationContext, null, dpiAsyncOperation);
            if (null == writeRequest)
            {
                _Logger.Error("HartDataSource::Write:Failed to read the request parameters, unable to prepare the Write Request.");
                dpiAsyncOperation.HandleException(new InvalidOperationException("WriteRequest is null"));
                return new DpiList<WriteResult>();
            }

            // Blocks for each transaction in turn. When this returns, the operation has been
            // completed with writeResults.
            Write(writeRequest);

            return dpiAsyncOperation.Result;
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Stays null when the configuration defines no change-counter parameter. Once created it
        /// repeats until Dispose unhooks and disposes it.
        /// </summary>
        private Timer _ConfigTimer = null;
        /// <summary>
        /// Holds exactly one specifier, built in Initialize. It is packed into command 0 and used
        /// to match change-counter parameters in replies.
        /// </summary>
        private DpiList<ReadSpecifier> _ConfigChangeParam = null;

        /// <summary>
        /// Called on each timer tick. The method only builds the check and hands it to a task.
        /// </summary>
        protected override void SendChangeCounterRequest()
        {
            // Sends command 0 to read the configuration change counter and clears the value cache
            // when the counter moves. Returns false on any missing configuration, channel or bad
            // reply, but the return value is only the delegate result.
            Func<bool> sendChangeCounterRequestDelegate = delegate ()
                                                          {
                                                              // Command 0 is looked up by its number as a string.
                                                              // If it is not configured, the check ends with false
                                                              // and the cache is left alone.
                                                              ICommand command = _Configuration?.GetCommandByNumber("0");

                                                              if (null == command)
                                                              {
                                                                  return false;
                                                              }

                                                              HartCommand hartCommand = command as HartCommand;
                                                              HartTransactionRequest transRequest = new HartTransactionRequest();
                                                              // Each check uses a new Id. The reply's Id is not
                                                              // compared with it here.
                                                              transRequest.Id = Guid.NewGuid().ToString();

                                                              ConfigurationElementCollection transactionCollection = hartCommand.GetTransactionCollection();
                                                              // Only the first transaction element of command 0 is
                                                              // sent. An empty collection throws here instead of
                                                              // returning false.
                                                              IConfigurationElement confElementPacket = transactionCollection[0];
                                                              if (null == confElementPacket)
                                                              {
                                                                  return false;
                                                              }

                                                              // Packing with _ConfigChangeParam limits the request
                                                              // to the change-counter item.
                                                              transRequest.CommunicationData = command.Pack(confElementPacket, _ConfigChangeParam);

                                                              if (null == transRequest.CommunicationData)
                                                              {
                                                                  return false;
                                                              }

                                                              transRequest.CommandNumber = hartCommand.CommandNumber;

                                                              // After Dispose the channel is null, so a check that
                                                              // is still running ends here with false.
                                                              if (null == _CommunicationChannel)
                                                              {
                                                                  return false;
                                                              }

                                                              // Blocks the thread-pool thread running the check,
                                                              // not the timer thread.
                                                              IAsyncResult communication = _CommunicationChannel?.BeginTransaction(transRequest, (result) => { /*No handling required for this scenario as read is separate transaction*/ }, null);
                                                              TransactionResponse webServiceResponse = _CommunicationChannel?.EndTransaction(communication);

                                                              if (null == webServiceResponse)
                                                              {
                                                                  _Logger.Error("HartDataSource::ExecuteReadRequest: Failed. Transaction response is invalid or null", LogType.FileOnly);
                                                                  return false;
                                                              }

                                                              // Only the response type is checked here. The
                                                              // reply's ErrorInformation is never consulted, and
                                                              // the status from Unpack decides the outcome.
                                                              if (!(webServiceResponse is HartTransactionResponse))
                                                              {
                                                                  _Logger.Error(string.Format("HartDataSource::ExecuteReadRequest:Command {0} execution fail, Invalid Transaction Response Received", command), LogType.FileOnly);
                                                                  return false;
                                                              }

                                                              HartTransactionResponse transResponse = webServiceResponse as HartTransactionResponse;

                                                              DpiList<Parameter> responses;
                                                              string complInfo = string.Empty;
                                                              string errorCode = string.Empty;
                                                              StatusCode returnStatusCode = command.Unpack(webServiceResponse, out responses, out errorCode, out complInfo);
                                                              // When Unpack is not Good, the check returns false.
                                                              // The stored counter and the cache stay unchanged.
                                                              if (returnStatusCode != StatusCodes.Good)
                                                              {
                                                                  return false;
                                                              }

                                                              // Only reply parameters whose name matches the
                                                              // configured change-counter specifier take part. All
                                                              // others are skipped.
                                                              foreach (Parameter confChangeInfo in responses)
                                                              {
                                                                  if (null == confChangeInfo)
                                                                  {
                                                                      continue;
                                                                  }

                                                                  ReadSpecifier specifier = _ConfigChangeParam.Find(I => I.Name.Equals(confChangeInfo.Name));
                                                                  if (null == specifier)
                                                                  {
                                                                      continue;
                                                                  }

                                                                  // -1 stands for a counter that has not been read.
                                                                  // The comparison below therefore sees a change only
                                                                  // when both values parse and differ.
                                                                  int oldCounter = -1;
                                                                  int newCounter = -1;
                                                                  // The lookup uses the name of the first configured
                                                                  // specifier, not the name in the reply. The two
                                                                  // agree only because the list is built with a single
                                                                  // entry in Initialize.
                                                                  Parameter param = _ChangeCounterMap.Find(R => R.Name.Equals(_ConfigChangeParam[0].Name));
                                                                  if (null == param)
                                                                  {
                                                                      // The reply's own Parameter object is stored. Later
                                                                      // replies change its Value in place.
                                                                      _ChangeCounterMap.Add(confChangeInfo);
                                                                  }
                                                                  else
                                                                  {
                                                                      // If the stored counter does not parse, this
                                                                      // parameter is skipped without comparing and the
                                                                      // cache is left as it is.
                                                                      if (!Int32.TryParse(param.Value.ToString(), out oldCounter))
                                                                      {
                                                                          continue;
                                                                      }

                                                                      // The new counter is stored before it is parsed, so
                                                                      // an unparsable reply still replaces the stored
                                                                      // value and the next pass compares against it.
                                                                      param.Value = confChangeInfo.Value;

                                                                      if (!Int32.TryParse(param.Value.ToString(), out newCounter))
                                                                      {
                                                                          continue;
                                                                      }
                                                                  }

                                                                  // On the first reply both counters stay -1, so the
                                                                  // first reading only seeds the map and never clears
                                                                  // the cache. Any later difference, for example 7
                                                                  // then 8, clears the whole cache once and stops
                                                                  // scanning.
                                                                  if (oldCounter != newCounter)
                                                                  {
                                                                      // Clears every cached value, not just this item's.
                                                                      // The next reads then go to the device.
                                                                      base.ClearCache();
                                                                      break;
                                                                  }
                                                              }

                                                              // Also returns true when the counter did not change
                                                              // or no matching parameter came back.
                                                              return true;
                                                          };

            // The check runs on a thread-pool thread and its result is never collected, so a
            // failing check is silent and the timer thread returns at once.
            System.Threading.Tasks.Task.Run(sendChangeCounterRequestDelegate);
        }

        /// <summary>
        /// Groups item names by the command that serves them for the given operation. Duplicate
        /// names within a command are stored once; items with no command are logged and skipped.
        /// Null input gives an empty map.
        /// </summary>
        public override Dictionary<string, List<string>> GroupVariablesByCommand(List<ReadSpecifier> lstReadItems, Operations operation)
        {
            Dictionary<string, List<string>> commandMap = new Dictionary<string, List<string>>();
            if (null == lstReadItems)
            {
                return commandMap;
            }

            foreach (ReadSpecifier readItem in lstReadItems)
            {
                // Checked inside the loop, so a null configuration returns an empty map on the
                // first item.
                if (null == _Configuration)
                {
                    return commandMap;
                }

                // The operation passed in decides which command serves the item, so one name can
                // map to different commands for read and write.
                string command = _Configuration?.GetCommandNameByItem(readItem.Name, operation);
                if (string.IsNullOrEmpty(command))
                {
                    _Logger.Error(string.Format("HartDataSource::GroupItemsByCommand:Command is not available for the item {0}", readItem.Name), LogType.FileOnly);
                    continue;
                }

                // If items A and B map to command X and item C maps to Y, the map is X:[A, B] and
                // Y:[C]. A second A is not added again.
                if (commandMap.ContainsKey(command))
                {
                    if (!commandMap[command].Contains(readItem.Name))
                    {
                        commandMap[command].Add(readItem.Name);
                    }
                    continue;
                }

                List<string> itemNames = new List<string>();
                itemNames.Add(readItem.Name);
                commandMap.Add(command, itemNames);
            }

            return commandMap;
        }

        /// <summary>
        /// Sets a failure on every result whose name is in itemList. Only the status and diagnostic
        /// change; any value already set stays. Results for items of other commands are left
        /// untouched.
        /// </summary>
        private void UpdateReadResultsWithStatus(StatusCode statusCode, string errorCode, string errorInfo, ref DpiList<ReadResult> readResults, List<string> itemList)
        {
            foreach (ReadResult readResult in readResults)
            {
                // Matches by exact name; results for items of other commands are left untouched.
                if (string.IsNullOrEmpty(itemList.Find(I => I.Equals(readResult.Name))))
                {
                    continue;
                }

                // The error code becomes the diagnostic code. The text goes into a LocalizedText
                // with an empty second argument.
                readResult.DiagnosticInfo = new DiagnosticInformation(errorCode, new LocalizedText(errorInfo, string.Empty));
                readResult.StatusCode = statusCode;
            }
        }

        /// <summary>
        /// The write counterpart of UpdateReadResultsWithStatus. An empty or null name in itemList
        /// counts as not found, because the found name is tested with IsNullOrEmpty.
        /// </summary>
        private void UpdateWriteResultsWithStatus(StatusCode statusCode, string errorCode, string errorInfo, ref DpiList<WriteResult> writeResults, List<string> itemList)
        {
            foreach (WriteResult writeResult in writeResults)
            {
                if (string.IsNullOrEmpty(itemList.Find(I => I.Equals(writeResult.Name))))
                {
                    continue;
                }

                // Only the status and diagnostic are set; nothing else on the result is touched.
                writeResult.DiagnosticInfo = new DiagnosticInformation(errorCode, new LocalizedText(errorInfo, string.Empty));
                writeResult.StatusCode = statusCode;
            }
        }

        /// <summary>
        /// Sets the status, and the value scaled as read, of each result whose item is found in the
        /// responses by name. Device status is cached from the response when it carries a Status.
        /// </summary>
        private void UpdateReadResults(StatusCode statusCode, HartTransactionResponse transResponse, DpiList<Parameter> responses, ref DpiList<ReadResult> readResults)
        {
            foreach (ReadResult readResult in readResults)
            {
                // When several parameters share a name, the first one found is used.
                Parameter response = responses?.Find(R => R.Name.Equals(readResult.Name));
                if (null == response)
                {
                    continue;
                }

                // Only results whose item is in the reply get this status. Other results keep the
                // status they already had.
                readResult.StatusCode = statusCode;

                if (null != transResponse && null != transResponse.Status)
                {
                    readResult.TransactionStatus = transResponse.Status.CommandStatus;
                }

                if (null != transResponse && null != transResponse.ErrorInformation)
                {
                    // A diagnostic is set whenever ErrorInformation exists, even for
                    // GenericSuccess. Its code is the text of the Error value.
                    readResult.DiagnosticInfo = new DiagnosticInformation(transResponse.ErrorInformation.Error.ToString(), new LocalizedText(transResponse.ErrorInformation.ErrorDescriptor, transResponse.ErrorInformation.ErrorCode));
                }

                // A device value of 10 with Multiplication by 0.1 is reported as 1.
                object responseValue = CalculateScalingFactor(response.Name, response.Value, false);

                // The data type comes from the response parameter, not from the original
                // specifier. Since scaling returns a double, the conversion here decides the final
                // type.
                readResult.Value = DataValue.GetDataValue(DPIUtility.GetDataType(response.DataType), responseValue);
            }
            // Runs once per call, even when no result matched a parameter, so the device status is
            // cached from every reply that carries a Status.
            if (null != transResponse && null != transResponse.Status)
            {
                base.SetCacheParameter(DEVICE_STATUS, new IntValue(transResponse.Status.DeviceStatus));
            }
        }

        /// <summary>
        /// Marks every item of the command with the given status. Unlike reads, no value is set,
        /// because a write result carries only the status, the transaction status and the
        /// diagnostic.
        /// </summary>
        private void UpdateWriteResults(StatusCode statusCode, HartTransactionResponse transResponse, ref DpiList<WriteResult> writeResults, List<string> itemList)
        {
            foreach (WriteResult writeResult in writeResults)
            {
                // Matches names with Contains, so an empty name that appears in itemList is still
                // updated here.
                if (!itemList.Contains(writeResult.Name))
                {
                    continue;
                }

                writeResult.StatusCode = statusCode;

                if (null != transResponse && null != transResponse.Status)
                {
                    writeResult.TransactionStatus = transResponse.Status.CommandStatus;
                }

                // As for reads, a diagnostic is attached whenever ErrorInformation exists,
                // including on success.
                if (null != transResponse && null != transResponse.ErrorInformation)
                {
                    writeResult.DiagnosticInfo = new DiagnosticInformation(transResponse.ErrorInformation.Error.ToString(), new LocalizedText(transResponse.ErrorInformation.ErrorDescriptor, transResponse.ErrorInformation.ErrorCode));
                }
            }

            // Caches the device status from the write reply under the same key that reads use.
            if (null != transResponse && null != transResponse.Status)
            {
                base.SetCacheParameter(DEVICE_STATUS, new IntValue(transResponse.Status.DeviceStatus));
            }
        }

        /// <summary>
        /// Builds the command-to-items map for Read with the Read operation. Null input gives null,
        /// which Read treats as a reason to stop. Null entries and items with no command are
        /// skipped.
        /// </summary>
        private Dictionary<string, List<string>> GetReadCommandMap(DpiList<ReadSpecifier> readSpecifiers)
        {
            if (null == readSpecifiers)
            {
                _Logger.Error("HartDataSource::GetReadCommandMap:Failed to prepare command map, input argument is invalid or null", LogType.FileOnly);
                return null;
            }

            Dictionary<string, List<string>> commandMap = new Dictionary<string, List<string>>();

            foreach (ReadSpecifier readItem in readSpecifiers)
            {
                if (null == readItem)
                {
                    continue;
                }

                // An item whose name maps to no command is logged and left out, so its result
                // keeps whatever the cache or the defaults gave it.
                string command = _Configuration?.GetCommandNameByItem(readItem.Name, Operations.Read);
                if (string.IsNullOrEmpty(command))
                {
                    _Logger.Error(string.Format("HartDataSource::GetReadCommandMap:Command is not available for the item {0}", readItem.Name), LogType.FileOnly);
                    continue;
                }

                if (commandMap.ContainsKey(command))
                {
                    List<string> itemNames = commandMap[command];
                    // When itemNames is null, Add is called on it anyway and throws.
                    if (null == itemNames || !itemNames.Contains(readItem.Name))
                    {
                        itemNames.Add(readItem.Name);
                    }

                    continue;
                }

                List<string> itemList = new List<string>();
                itemList.Add(readItem.Name);
                commandMap.Add(command, itemList);
            }

            return commandMap;
        }

        /// <summary>
        /// Same grouping as GetReadCommandMap, but for write specifiers with the Write operation.
        /// Null input gives null, and Write then stops.
        /// </summary>
        private Dictionary<string, List<string>> GetWriteCommandMap(DpiList<WriteSpecifier> writeSpecifiers)
        {
            if (null == writeSpecifiers)
            {
                _Logger.Error("HartDataSource::GetWriteCommandMap:Failed to prepare command map, input argument is invalid or null", LogType.FileOnly);
                return null;
            }

            Dictionary<string, List<string>> commandMap = new Dictionary<string, List<string>>();
            foreach (WriteSpecifier writeParam in writeSpecifiers)
            {
                if (null == writeParam)
                {
                    continue;
                }

                // Items with no write command are logged and skipped, so their write results keep
                // their defaults.
                string command = _Configuration?.GetCommandNameByItem(writeParam.Name, Operations.Write);
                if (string.IsNullOrEmpty(command))
                {
                    _Logger.Error(string.Format("HartDataSource::GetWriteCommandMap:Command is not available for the item {0}", writeParam.Name), LogType.FileOnly);
                    continue;
                }

                if (commandMap.ContainsKey(command))
                {
                    List<string> itemNames = commandMap[command];
                    // Names already listed under the command are not added twice, so each item is
                    // sent and marked once per command.
                    if (null == itemNames || !itemNames.Contains(writeParam.Name))
                    {
                        itemNames.Add(writeParam.Name);
                    }

                    continue;
                }

                List<string> itemList = new List<string>();
                itemList.Add(writeParam.Name);
                commandMap.Add(command, itemList);
            }

            return commandMap;
        }

        /// <summary>
        /// Applies the variable's configured operation to a value read from the device: with
        /// factor 2, Addition turns 10 into 12, Subtraction into 8, Multiplication into 20 and
        /// Division into 5. A value going to the device (toDevice) gets the inverse: with factor 2,
        /// Multiplication turns 20 back into 10. A value, factor or definition that cannot be used
        /// returns the value unchanged. An unknown operation name returns null, and Division by a
        /// factor of zero yields infinity or NaN. A null value throws at ToString.
        /// </summary>
        protected object CalculateScalingFactor(string name, object value, bool toDevice)
        {
            object result = null;

            // Without a name or base configuration, nothing can be looked up, so the value is
            // returned as given.
            if (string.IsNullOrEmpty(name) || null == _FDAConfiguration)
            {
                _Logger.Error("HartDataSource::CalculateScalingFactor:Failed to calculate scaling factor, invalid arguments", LogType.FileOnly);
                return value;
            }

            VariableDefinition variableDef = _FDAConfiguration.GetVariableDefinition(name);
            // Variables without a configured ScalingFactor pass through unchanged. Only a Debug
            // message is logged, because this is a normal case.
            if (null == variableDef || string.IsNullOrEmpty(variableDef.ScalingFactor))
            {
                _Logger.Debug(string.Format("HartDataSource::CalculateScalingFactor:No scaling factor found for variable {0}", name), LogType.FileOnly);
                return value;
            }

            double paramValue = 0;
            // The value is parsed from its ToString text with Double.TryParse, which uses the
            // current culture. A value that does not parse is returned unchanged.
            bool ret = Double.TryParse(value.ToString(), out paramValue);
            if (!ret)
            {
                _Logger.Error(string.Format("HartDataSource::CalculateScalingFactor:Failed to convert the parameter value for the parameter {0}", name), LogType.FileOnly);
                return value;
            }

            double scalingFactorValue = 0;
            // The factor is parsed the same way, with the current culture. A factor that does not
            // parse returns the value unchanged.
            ret = Double.TryParse(variableDef.ScalingFactor, out scalingFactorValue);
            if (!ret)
            {
                _Logger.Error(string.Format("HartDataSource::CalculateScalingFactor:Failed to convert the scalingFactor for the parameter {0}", name), LogType.FileOnly);
                return value;
            }

            // Operation names must match exactly, including case. For example, "addition" matches
            // no case and leaves result null.
            switch (variableDef.Operation)
            {
                case "Addition":
                    // The two directions undo each other. With factor 2, a read of 10 gives 12,
                    // and writing 12 sends 12 - 2 = 10.
                    result = toDevice ? paramValue - scalingFactorValue : scalingFactorValue + paramValue;
                    break;

                case "Subtraction":
                    result = toDevice ? paramValue + scalingFactorValue : paramValue - scalingFactorValue;
                    break;

                case "Multiplication":
                    result = toDevice ? paramValue / scalingFactorValue : scalingFactorValue * paramValue;
                    break;

                case "Division":
                    // With factor 2, a read of 10 gives 5, and writing 5 sends 5 * 2 = 10.
                    result = toDevice ? paramValue * scalingFactorValue : paramValue / scalingFactorValue;
                    break;
            }

            // Any computed result is a boxed double, even when the input was an integer. Callers
            // convert it back through DataValue.GetDataValue.
            return result;
        }

        /// <summary>
        /// The timer is unhooked and disposed last, after the channel is set to null; a check
        /// already running on the thread pool sees a null channel and returns false.
        /// </summary>
        protected override void Dispose(bool isDisposable)
        {
            // Managed resources are released only when isDisposable is true. The base Dispose runs
            // in both cases.
            if (isDisposable)
            {
                if (null != _Configuration)
                {
                    // Setting the field to null after disposing makes later lookups through the
                    // null-conditional operator return null instead of reaching a disposed object.
                    _Configuration.Dispose();
                    _Configuration = null;
                }

                if (null != _CommunicationChannel)
                {
                    // The channel given to the constructor is disposed here, so the caller must
                    // not use it after this source is disposed.
                    _CommunicationChannel.Dispose();
                    _CommunicationChannel = null;
                }

                if (null != _ConfigTimer)
                {
                    // The handler is unhooked before disposal, so no new check starts from this
                    // timer.
                    _ConfigTimer.Elapsed -= OnConfigTimerElapased;
                    _ConfigTimer.Dispose();
                    _ConfigTimer = null;
                }
            }

            base.Dispose(isDisposable);
        }
        #endregion
    }
}
