using System;
using System.Linq;
using System.Text;
using UIP.Core;
using UIP.Data;
using UIP.Network;
using UIP.Common;
using UIP.Configuration;
using Microsoft.Win32;

namespace UIP.FDI
{
    public class WriteCommand : HartCommand
    {

        #region Constructor

        public WriteCommand(IDataSource dataSource, HartCommandDefinition tag, DDConfiguration config, IChannel channel)
            : base(dataSource, tag, config, channel)
        {
        }
        #endregion

        public override FDAStatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection results, out DiagnosticInfoCollection diagnosticInfo)
        {
            _Context = context;
            FDAStatusCode result = FDAStatusCode.Good;
            FDAStatusCode failure = null;
            results = new ItemResultCollection();
            diagnosticInfo = new DiagnosticInfoCollection();

            // One result entry per item is added, in input order, before any transaction runs.
            foreach (ItemValue itemValue in itemsToWrite)
            {
                ItemResult itemResult = new ItemResult(new ItemIdentifier(itemValue.Name));
                results.Add(itemResult);
            }

            ConfigurationElementCollection transactions = GetTransactionCollection();
            if (transactions.Count > 0)
            {
                foreach (ConfigurationElement transaction in transactions)
                {
                    if (transaction != null)
                    {
                        RequestParameterCollection requestParameter = GetRequestParameters(transaction);

                        // the transaction is setting one or more parameters
                        ItemCollection itemsToRead;
                        // A transaction counts only if at least one of its request parameters is
                        // being written. Its remaining parameters come back in itemsToRead so they
                        // can be filled from the device first.
                        if (IsValidTransaction(itemsToWrite, requestParameter, out itemsToRead))
                        {
                            if (itemsToRead.Count > 0)
                            {
                                ItemValueResultCollection resultsToRead = null;
                                DiagnosticInfoCollection diagnosticInfoToRead = null;
                                // If this read is not good, the command still runs, with only the
                                // written values set on the request parameters.
                                result = _HartDataSource.Read(context, itemsToRead, out resultsToRead, out diagnosticInfoToRead);
                                if (FDAStatusCode.IsGood(result))
                                {
                                    // Only parameters that came back in the read results are
                                    // overwritten. Written values were never read, so they keep
                                    // the values set in IsValidTransaction.
                                    foreach (IParameter requestPrameter in requestParameter)
                                    {
                                        if (resultsToRead.Contains(requestPrameter.Name))
                                        {
                                            ItemValueResult resultToRead = resultsToRead[requestPrameter.Name];
                                            requestPrameter.Value = resultToRead.Value;
                                        }
                                    }
                                }
                            }

                            Requests = requestParameter;

                            // execute the transaction; the items it writes carry its failure,
                            // and the first failure is the one returned
                            result = ExecuteCommand();
                            if (FDAStatusCode.IsError(result))
                            {
                                failure = failure ?? result;
                                foreach (ItemResult itemResult in results)
                                {
                                    if (requestParameter.Any(P => P.Name == itemResult.Name))
                                    {
                                        itemResult.StatusCode = result;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return failure ?? result;
        }

        private bool IsValidTransaction(ItemValueCollection itemsToWrite, RequestParameterCollection requestParameter, out ItemCollection itemsToRead)
        {
            bool transactionIsRequired = false;
            itemsToRead = new ItemCollection();
            if (requestParameter == null) {
                return transactionIsRequired;
            }

            foreach (IParameter request in requestParameter
                ) 
            {    
                if (request != null)
                {
                    string name = request.Name;
                    // Update the parameter value with the value of the item to write
                    foreach (ItemValue itemValue in itemsToWrite)
                    {
                        if (itemValue != null)
                        {
                            if (itemValue.Name == name)
                            {
                                request.Value = itemValue.Value;
                                transactionIsRequired = true; // isRequired: at least one attribute of the transaction is to be written
                                break;
                            }
                            else if (!itemsToWrite.Contains(name) && !itemsToRead.Contains(name))
                            {
                                itemsToRead.Add(new Item(name));
                            }
                        }
                    }
                }
            }
            return transactionIsRequired;
        }

        /// <summary>
        /// This always fails with Bad and null outputs. The item names are logged run together with
        /// no separator.
        /// </summary>
        public override FDAStatusCode Read(OperationContext context, Data.ItemCollection itemsToRead, out ItemValueResultCollection values, out DiagnosticInfoCollection diagnosticInfo)
        {
            values = null;
            diagnosticInfo = null;
            StringBuilder sb = new StringBuilder();
            foreach (Data.Item item in itemsToRead)
            {
                sb.Append(item.Name);
            }

            Log.Error(string.Format("WriteCommand::Read:ReadCommand is not available for the parameters {0}", sb));
            return FDAStatusCode.Bad;
        }
    }
}
