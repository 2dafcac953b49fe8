/*
 * Reads device items by finding the configured transactions whose reply parameters name the
 * requested items, running each such transaction once and collecting the reply values. Read first
 * maps item names to transaction elements. For each element, ProcessTransaction then fills request
 * values, sets the shared Responses and calls ExecuteCommand, after which matching replies become
 * ItemValueResults. Writing is not supported.
 */
using System.Collections.Generic;
using System.Linq;
using UIP.Common;
using UIP.Core;
using UIP.Data;
using UIP.Network;
using UIP.Util;
using UIP.Configuration;

namespace UIP.FDI
{
    public class ReadCommand : HartCommand
    {
        #region Variables
        /// <summary>
        /// Transactions chosen for the current Read, keyed by element name so that a transaction
        /// answering several requested items runs once. Read clears it on entry, and Dispose drops
        /// it.
        /// </summary>
        Dictionary<string, ConfigurationElement> _TransactionElements = null;
        #endregion

        #region Constructors
        public ReadCommand(IDataSource dataSource, HartCommandDefinition tag, DDConfiguration config, IChannel channel)
            : base(dataSource, tag, config, channel)
        {
            _TransactionElements = new Dictionary<string, ConfigurationElement>();
        }
        #endregion

        #region Methods

        ///<inheritdoc/>
        public override FDAStatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection values, out DiagnosticInfoCollection diagnosticInfo)
        {
            _Context = context;
            FDAStatusCode status = FDAStatusCode.Good;
            values = new ItemValueResultCollection();
            diagnosticInfo = null;
            // Clearing here keeps transactions chosen by an earlier call from running again.
            _TransactionElements.Clear();

            ConfigurationElementCollection transactionElements = GetTransactionCollection();

            foreach (Item itemToRead in itemsToRead)
            {
                if (itemToRead != null)
                {
                    string itemName = itemToRead.Name;

                    foreach (ConfigurationElement transactionElement in transactionElements)
                    {
                        if (transactionElement != null)
                        {
                            // Responses is shared state on the base class; this loop leaves it
                            // holding the replies of the last element checked, and
                            // ProcessTransaction sets it again before each command.
                            Responses = GetReplyParameters(transactionElement);
                            
                            // Check whether the Response Parameters consist of the requested parameter.
                            IParameter replyParameter = Responses.Where(P => P.Name == itemName).FirstOrDefault();
                            if (replyParameter != null)
                            {
                                // Elements with the same name share one entry, with the later
                                // element replacing the earlier one.
                                if (_TransactionElements.ContainsKey(transactionElement.Name))
                                {
                                    _TransactionElements[transactionElement.Name] = transactionElement;
                                }
                                else
                                {
                                    _TransactionElements.Add(transactionElement.Name, transactionElement);
                                }
                                
                            }
                        }
                    }
                }
            }
            

            // If no transaction matched, this loop does nothing and Read returns Good with an
            // empty collection.
            foreach (ConfigurationElement transactionElement in _TransactionElements.Values)
            {
                if (transactionElement != null)
                {
                    // status holds the outcome of the latest transaction, and that is the value
                    // Read returns.
                    status = ProcessTransaction(transactionElement);

                    foreach (Item item in itemsToRead)
                    {

                        ItemValueResult itemValue = new ItemValueResult();

                        if (Responses == null)
                        {
                            Log.Error("ReadCommand :: Read : Failed to read parameters. Response or Parameters is Null.");
                            status = FDAStatusCode.Bad;

                            return status;
                        }

                        // Check whether the Response Parameters consist of the requested parameter.
                        // An item that an earlier transaction answered keeps that answer.
                        IParameter replyParameter = Responses.Where(P => P.Name == item.Name).FirstOrDefault();
                        if (replyParameter != null && !values.Contains(replyParameter.Name))
                        {
                            // A failed transaction still yields an entry for each matched item,
                            // with a null value and the error code.
                            if (FDAStatusCode.IsError(status))
                            {
                                itemValue.Name = replyParameter.Name;
                                itemValue.Value = null;
                                itemValue.StatusCode = (FDAStatusCode)status.Code;
                                values.Add(itemValue);
                            }
                            else
                            {
                                itemValue.Name = replyParameter.Name;
                                itemValue.Value = replyParameter.Value;
                                itemValue.StatusCode = (FDAStatusCode)status.Code;
                                values.Add(itemValue);
                            }
                        }
                    }

                }
            }
            return status;
        }

        /// <summary>
        /// Returns Bad without running anything for a null element; otherwise the result comes from
        /// ExecuteCommand.
        /// </summary>
        private FDAStatusCode ProcessTransaction(ConfigurationElement transactionDefinition)
        {
            FDAStatusCode status = FDAStatusCode.Bad;

            if (transactionDefinition == null)
            {
                Log.Debug("ReadCommand::ProcessTransaction:Transaction Defintion is null");
                return status;
            }

            RequestParameterCollection requestParams = GetRequestParameters(transactionDefinition);
            if (requestParams.Count > 0)
            {
                // Requests is replaced only when the transaction has request parameters; otherwise
                // the previous Requests stays.
                CalculateDataToWrite(requestParams);
            }
            // Responses is set before ExecuteCommand, and Read takes the reply values from it
            // afterwards.
            Responses = GetReplyParameters(transactionDefinition);

            status = ExecuteCommand();

            return status;
        }

        /// <summary>
        /// Fills each parameter that has no value from FDIConstants.Value by position. i counts
        /// only non-null parameters, so the third non-null parameter takes entry 2. The parameter
        /// objects are changed in place and collected into Requests.
        /// </summary>
        private void CalculateDataToWrite(RequestParameterCollection requestCollection)
        {
            RequestParameterCollection writeRequests = new RequestParameterCollection();
            int i = 0;
            foreach (Parameter requestParameter in requestCollection)
            {
                if (requestParameter != null)
                {
                    if(requestParameter.Value == null)
                    requestParameter.Value = FDIConstants.Value[i];
                    
                    writeRequests.Add(requestParameter);
                    i++;
                }
            }

            Requests = writeRequests;
        }

        /// <summary>
        /// Always returns Bad, with null results and diagnostics.
        /// </summary>
        public override FDAStatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection results, out DiagnosticInfoCollection diagnosticInfo)
        {
            results = null;
            diagnosticInfo = null;

            return FDAStatusCode.Bad;

        }

        /// <summary>
        /// Releases the transaction map, then lets the base class dispose.
        /// </summary>
        public override void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_TransactionElements != null)
                {
                    _TransactionElements.Clear();
                    _TransactionElements = null;
                }
            }

            base.Dispose(disposable);
        }


        #endregion
    }
}
