/*
 * Reads and writes device items through a DD configuration and a network channel. Initialize must
 * run first: it builds and initializes the DDConfiguration from DDConfigurationPath, then stores
 * the channel that every DDCommand is built with. Each Read first tries one DDCommand over all
 * items. Items it did not return are then grouped by the read command name the configuration maps
 * them to, and each group is read through its HartCommand; results are merged by item name. The
 * Write overloads go through DDCommand, while WriteRawData writes per-command groups through
 * HartCommands, and Dispose releases the configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIP.Core;
using UIP.Data;
using System.Xml.Serialization;
using UIP.Configuration;
using UIP.Common;
using UIP.Util;
using UIP.Network;
namespace UIP.FDI
{
    /// <summary>
    /// Shares two pieces of state across its methods: _DDConfiguration, which maps item names to
    /// command names and commands, and the inherited _Channel, which every DDCommand is created
    /// over.
    /// </summary>
    public class FDIDataSource : DataSource, IFDIDataSource
    {
        public string ConfigurationPath { get; set; }
        /// <summary>
        /// Copied into the new DDConfiguration during Initialize, so it must be set before that
        /// call; later changes do not reach a configuration that already exists.
        /// </summary>
        public string DDConfigurationPath { get; set; }

        /// <summary>
        /// Created by Initialize and disposed and set to null by Dispose; the Read and Write paths
        /// dereference it to map items to commands.
        /// </summary>
        private DDConfiguration _DDConfiguration;
        public DDConfiguration DDConfiguration
        {
            get
            {
                return _DDConfiguration;
            }
            set
            {
                // Replaces the configuration without disposing the previous instance.
                _DDConfiguration = value;
            }
        }

        public FDIDataSource(IUIPApplication uipApplication) : base(uipApplication) { }
        public FDIDataSource(NamedProperties connectionProperties, IUIPApplication uipApplication) :
            base(connectionProperties, uipApplication) { }

        /// <summary>
        /// Rejects a null or empty tag through Guard and marks communication as Good; this
        /// constructor does not create a configuration, so Initialize is still required.
        /// </summary>
        public FDIDataSource(string deviceTag)
        {
            Guard.StringNotNullOrEmpty(deviceTag, "deviceTag");
            this._CommunicationStatus = Common.CommunicationStatusCode.Good;
        }

        /// <summary>
        /// The configuration is created and initialized before the channel is stored and requested,
        /// so it is ready by the time the channel has this source; the channel must be non-null.
        /// </summary>
        public void Initialize(Network.IChannel channel)
        {
            Guard.ArgumentNotNull(channel, "channel");
            this._DDConfiguration = new DDConfiguration(this);
            this._DDConfiguration.ConfigurationPath = this.DDConfigurationPath;
            this._DDConfiguration.Initialize();
            this._Channel = channel;
            _Channel.RequestChannel(this);

        }
        /// <summary>
        /// Fills values in the same order as itemsToRead and returns the last non-good status seen,
        /// or the DDCommand status if every item came back good.
        /// </summary>
        public override FDAStatusCode Read(OperationContext context, Data.ItemCollection itemsToRead, out Data.ItemValueResult[] values,
            out Common.DiagnosticInfo[] diagnosticInfos)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToRead, "itemsToRead");
            int noOfReadValues = 0;
            FDAStatusCode readError = FDAStatusCode.Good;
            // Sized to the request so that each slot lines up with the item at the same position
            // in itemsToRead.
            values = new ItemValueResult[itemsToRead.Count];
            diagnosticInfos = new DiagnosticInfo[itemsToRead.Count];
            ItemValueResultCollection readValues;
            DiagnosticInfoCollection diagnosticsGrabbed;

            // Seeds every slot with BadNotAvailable, so an item that neither DDCommand nor any
            // HartCommand returns keeps that status in the output.
            foreach (UIP.Data.Item item in itemsToRead)
            {
                ItemValueResult itemValue = new ItemValueResult(new ItemIdentifier(item.Name));
                itemValue.StatusCode = FDAStatusCode.BadNotAvailable;
                int index = itemsToRead.IndexOf(item);
                if (index < itemsToRead.Count)
                {
                    values[index] = itemValue;
                }
            }
            DDCommand command = new DDCommand(this, this._Channel);
            diagnosticsGrabbed = null;
            // One DDCommand read covers all items at once; its status becomes the starting
            // readError, which later item statuses can overwrite.
            readError = command.Read(context, itemsToRead, out readValues, out diagnosticsGrabbed);
            if (readValues != null)
            {
                foreach (UIP.Data.ItemValueResult value in readValues)
                {
                    // A non-good item status replaces readError, but a good one never resets it,
                    // so the returned code reflects the last failure in iteration order.
                    if (!UIP.Common.FDAStatusCode.IsGood(value.StatusCode))
                    {
                        readError = value.StatusCode;
                        Log.Error("Error while reading the item " + value.Name + " Status : " + value.StatusCode);
                    }
                    // Results are placed by name rather than by position, so the command may
                    // return them in any order.
                    int index = itemsToRead.IndexOf(value.Name);
                    if (index < values.Length)
                    {
                        noOfReadValues++;
                        values[index] = value;
                    }
                }
            }
            // Checking if all the commands were present in the FDI device if not discarding them from items to read as there are no read commands for them
            Data.ItemCollection remainingItemsToRead = new ItemCollection();
            // Maps each read command name to the distinct item names it must read, so each command
            // is sent once per call.
            Dictionary<string, List<string>> itemsToReadPerCommand = new Dictionary<string, List<string>>();
            // Collects the items DDCommand did not return by name; when readValues is null, every
            // requested item falls through to the per-command path.
            foreach (UIP.Data.Item item in itemsToRead)
            {
                if (readValues == null || !readValues.Contains(item.Name))
                {
                    remainingItemsToRead.Add(item);
                }
            }
            if (remainingItemsToRead.Count > 0)
            {

                foreach (UIP.Data.Item itemKey in remainingItemsToRead)
                {
                    if (itemKey != null)
                    {
                        // Items with no read command are logged and skipped, leaving their
                        // BadNotAvailable placeholder in place.
                        string commandName = _DDConfiguration.GetReadCommandNameForItem(itemKey.Name);
                        if (string.IsNullOrEmpty(commandName))
                        {
                            Log.Error(string.Format("HartDataSource::Read: ReadCommand is not available for the item {0}", itemKey.Name));
                            continue;
                        }
                        // Example: if items A and B map to command X and C maps to Y, the
                        // dictionary becomes {X: [A, B], Y: [C]}, which produces two HartCommand
                        // reads; a repeated A is not added twice.
                        if (itemsToReadPerCommand.ContainsKey(commandName))
                        {
                            if (!itemsToReadPerCommand[commandName].Contains(itemKey.Name))
                                itemsToReadPerCommand[commandName].Add(itemKey.Name);
                        }
                        else
                        {
                            List<string> itemNames = new List<string>();
                            itemNames.Add(itemKey.Name);
                            itemsToReadPerCommand.Add(commandName, itemNames);
                        }
                    }
                }
                foreach (string commandName in itemsToReadPerCommand.Keys)
                {
                    // Returns Bad at once and discards the readError gathered so far, though
                    // values already filled stay in the out array.
                    if (_DDConfiguration == null)
                    {
                        return FDAStatusCode.Bad;
                    }
                    UIP.Data.ItemCollection itemsForCmnd;
                    ItemValueResultCollection itemValues;
                    FDAStatusCode cmndReturnStatus;
                    if (!string.IsNullOrEmpty(commandName))
                    {
                        // No need to find out the missing commands again
                        HartCommand  cmnd = _DDConfiguration.GetCommandByName(commandName);
                        // An unresolvable command name is logged and its whole group skipped, so
                        // those items keep their placeholders.
                        if (cmnd == null)
                        {
                            Log.Error(string.Format("HartDataSource::Read:Unable to get HartCommand for the commandName {0}", commandName));
                            continue;
                        }
                        // The command receives fresh items built from the names alone, not the
                        // caller's item objects.
                        itemsForCmnd = new UIP.Data.ItemCollection();
                        foreach (string itemKey in itemsToReadPerCommand[commandName])
                        {
                            if (itemKey != null)
                            {
                                itemsForCmnd.Add(new UIP.Data.Item(itemKey));
                            }
                        }
                        // diagnosticsGrabbed is overwritten for every command, so only the most
                        // recent diagnostics are kept in the local variable.
                        cmndReturnStatus = cmnd.Read(context, itemsForCmnd, out itemValues, out diagnosticsGrabbed);
                        // The command status overrides readError only when it is an error, whereas
                        // any non-good item status below overrides it.
                        if (FDAStatusCode.IsError(cmndReturnStatus))
                        {
                            readError = cmndReturnStatus;
                        }
                        foreach (UIP.Data.ItemValueResult value in itemValues)
                        {
                            if (!UIP.Common.FDAStatusCode.IsGood(value.StatusCode))
                            {
                                readError = value.StatusCode;
                                Log.Error("Error while reading the item " + value.Name + " Status : " + value.StatusCode);
                            }
                            int index = itemsToRead.IndexOf(value.Name);
                            if (index < values.Length)
                            {
                                noOfReadValues++;
                                values[index] = value;
                            }
                        }

                    }
                }
            }
            return readError;
        }
        /// <summary>
        /// Same two-stage read as the array overload, but it returns a name-keyed collection and
        /// copies only Value into each entry, so item failures show up only through the returned
        /// status.
        /// </summary>
        public override FDAStatusCode Read(OperationContext context, Data.ItemCollection itemsToRead, out Data.ItemValueResultCollection values,
    out Common.DiagnosticInfoCollection diagnosticInfo)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToRead, "itemsToRead");
            FDAStatusCode readError = FDAStatusCode.Good;
            diagnosticInfo = null;
            values = new ItemValueResultCollection();
            int noOfReadValues = 0;
            // Pre-creates one entry per requested name in request order; the later merges look
            // entries up by name, so results for names that were not requested are ignored.
            foreach (UIP.Data.Item item in itemsToRead)
            {
                ItemValueResult itemValue = new ItemValueResult(new ItemIdentifier(item.Name));
                values.Add(itemValue);
            }
            ItemValueResultCollection readValues = null;
            DDCommand command = new DDCommand(this, this._Channel);
            if (command != null)
            {
                // diagnosticInfo receives DDCommand diagnostics here and is overwritten by each
                // HartCommand read below, so the caller gets the diagnostics of the last command
                // run.
                readError = command.Read(context, itemsToRead, out readValues, out diagnosticInfo);
                if (readValues != null)
                {
                    foreach (UIP.Data.ItemValueResult readValue in readValues)
                    {
                        if (!UIP.Common.FDAStatusCode.IsGood(readValue.StatusCode))
                        {
                            readError = readValue.StatusCode;
                            Log.Error(string.Format("Error while reading the item {0}", readValue.Name));
                        }
                        if (values.Contains(readValue.Name))
                        {
                            noOfReadValues++;
                            // Only the value is transferred; the entry keeps the status it was
                            // constructed with.
                            values[readValue.Name].Value = readValue.Value;
                        }
                    }
                }
            }
            // Checking if all the commands were present in the FDI device if not discarding them from items to read as there are no read commands for them
            Data.ItemCollection remainingItemsToRead = new ItemCollection();
            Dictionary<string, List<string>> itemsToReadPerCommand = new Dictionary<string, List<string>>();
            foreach (UIP.Data.Item item in itemsToRead)
            {
                // Same fallback rule as the array overload: anything DDCommand did not return, or
                // everything if it returned nothing, is retried per command.
                if (readValues == null || !readValues.Contains(item.Name))
                {
                    remainingItemsToRead.Add(item);
                }
            }
            if (remainingItemsToRead.Count > 0)
            {

                foreach (UIP.Data.Item itemKey in remainingItemsToRead)
                {
                    if (itemKey != null)
                    {
                        // Items without a read command are logged and stay with no value in the
                        // output collection.
                        string commandName = _DDConfiguration.GetReadCommandNameForItem(itemKey.Name);
                        if (string.IsNullOrEmpty(commandName))
                        {
                            Log.Error(string.Format("HartDataSource::Read: ReadCommand is not available for the item {0}", itemKey.Name));
                            continue;
                        }
                        if (itemsToReadPerCommand.ContainsKey(commandName))
                        {
                            if (!itemsToReadPerCommand[commandName].Contains(itemKey.Name))
                                itemsToReadPerCommand[commandName].Add(itemKey.Name);
                        }
                        else
                        {
                            List<string> itemNames = new List<string>();
                            itemNames.Add(itemKey.Name);
                            itemsToReadPerCommand.Add(commandName, itemNames);
                        }
                    }
                }
                foreach (string commandName in itemsToReadPerCommand.Keys)
                {
                    // Returns Bad immediately, dropping any status gathered so far.
                    if (_DDConfiguration == null)
                    {
                        return FDAStatusCode.Bad;
                    }
                    UIP.Data.ItemCollection itemsForCmnd;
                    ItemValueResultCollection itemValues;

                    FDAStatusCode cmndReturnStatus;
                    if (!string.IsNullOrEmpty(commandName))
                    {
                        // No need to find out the missing commands again
                        HartCommand cmnd = _DDConfiguration.GetCommandByName(commandName);
                        if (cmnd == null)
                        {
                            Log.Error(string.Format("HartDataSource::Read:Unable to get HartCommand for the commandName {0}", commandName));
                            continue;
                        }
                        itemsForCmnd = new UIP.Data.ItemCollection();
                        foreach (string itemKey in itemsToReadPerCommand[commandName])
                        {
                            if (itemKey != null)
                            {
                                itemsForCmnd.Add(new UIP.Data.Item(itemKey));
                            }
                        }
                        // Each group is read with name-only items built just above.
                        cmndReturnStatus = cmnd.Read(context, itemsForCmnd, out itemValues, out diagnosticInfo);
                        if (FDAStatusCode.IsError(cmndReturnStatus))
                        {
                            readError = cmndReturnStatus;
                        }
                        // Guards against a command that reports no values, which would otherwise
                        // stop the merge loop.
                        if (itemValues != null)
                        {
                            foreach (UIP.Data.ItemValueResult readValue in itemValues)
                            {
                                if (!UIP.Common.FDAStatusCode.IsGood(readValue.StatusCode))
                                {
                                    readError = readValue.StatusCode;
                                    Log.Error(string.Format("Error while reading the item {0}", readValue.Name));
                                }
                                if (values.Contains(readValue.Name))
                                {
                                    noOfReadValues++;
                                    values[readValue.Name].Value = readValue.Value;
                                }
                            }
                        }
                    }
                }
            }

            return readError;
        }
        /// <summary>
        /// Writes all items through a single DDCommand with no per-command fallback; each result
        /// starts as BadNotWritable and is updated by name from what the command reports.
        /// </summary>
        public override FDAStatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection results, out DiagnosticInfoCollection diagnosticInfo)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToWrite, "itemsToWrite");
            diagnosticInfo = null;
            FDAStatusCode writeError = FDAStatusCode.Good;
            results = new ItemResultCollection();
            foreach (UIP.Data.ItemValue item in itemsToWrite)
            {
                ItemResult itemResult = new ItemResult();
                itemResult.Name=(item.Name);
                itemResult.StatusCode = FDAStatusCode.BadNotWritable;
                results.Add(itemResult);
            }
            DDCommand command = new DDCommand(this, this._Channel);
            if (command != null)
            {
                UIP.Data.ItemValueCollection remainingItemsToWrite = new ItemValueCollection();
                ItemResultCollection writeResults = null;
                    // A non-good overall status returns at once, so every result is left as
                    // BadNotWritable even if the device accepted some items.
                    writeError = command.Write(context, itemsToWrite, out writeResults, out diagnosticInfo);
                if (!FDAStatusCode.IsGood(writeError))
                {
                    return writeError;
                }

                if (writeResults != null)
                        {
                            foreach (UIP.Data.ItemResult value in writeResults)
                            {
                                // Results for names outside the request are ignored.
                                if (results.Contains(value.Name))
                                {
                                    results[value.Name].StatusCode = value.StatusCode;
                                }
                            }
                        
                    }
            }
            return writeError;
        }
        /// <summary>
        /// The caller must supply a non-null results array; only the first results.Length items
        /// receive a result, and the diagnostics array is left as passed in.
        /// </summary>
        public override FDAStatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToWrite, "itemsToWrite");
            FDAStatusCode writeError = FDAStatusCode.Good;
            Dictionary<string, List<string>> itemsToWritePerCommand = new Dictionary<string, List<string>>();
            foreach (UIP.Data.ItemValue item in itemsToWrite)
            {
                int index = itemsToWrite.IndexOf(item);
                // Items whose position is beyond the caller's array get no result slot, which lets
                // a shorter array be passed without an index error.
                if (index < results.Length)
                {
                    ItemResult itemResult = new ItemResult();
                    itemResult.Name=(item.Name);
                    itemResult.StatusCode = FDAStatusCode.BadNotWritable;
                    results[index] = itemResult;
                }
            }
            ItemResultCollection writeResults = null;
            DiagnosticInfoCollection diagnosticsGrabbed = null;
            DDCommand command = new DDCommand(this, this._Channel);
            // The DDCommand status is returned unchanged; per-item statuses only update the result
            // slots and do not change the returned code.
            writeError = command.Write(context, itemsToWrite, out writeResults, out diagnosticsGrabbed);
            if (writeResults != null)
            {
                foreach (UIP.Data.ItemResult res in writeResults)
                {
                    if (itemsToWrite.Contains(res.Name))
                    {
                        // Looks up the ItemValue by name, then its position, to find the matching
                        // slot created in the first loop.
                        UIP.Data.ItemValue itemValue = itemsToWrite[res.Name];
                        int index = itemsToWrite.IndexOf(itemValue);
                        // Skips names whose position is not found or falls outside the caller's
                        // array.
                        if (index != -1 && index < results.Length)
                        {
                            results[index].StatusCode = res.StatusCode;
                        }
                    }
                }
                FDAStatusCode.IsGood(writeError);
                return writeError;
            }
            return writeError;
        }
        /// <summary>
        /// Disposes the configuration only on an explicit dispose; setting the field to null means
        /// a second call will not dispose it again, and the base class is disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this._DDConfiguration != null)
            {
                this._DDConfiguration.Dispose();
                this._DDConfiguration = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Bypasses DDCommand and writes each item through the HartCommand its write command name
        /// maps to. diagnosticInfos is replaced with a new array sized to the request; per-item
        /// outcomes affect only the returned status, and the results entries keep BadNotWritable.
        /// </summary>
        public FDAStatusCode WriteRawData(OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToWrite, "itemsToWrite");
            FDAStatusCode writeError = FDAStatusCode.Good;
            diagnosticInfos = new DiagnosticInfo[itemsToWrite.Count];
            // Implicit rule that items without write command shoud be discarded from the ItemsToWrite and return the error code 
            Dictionary<string, List<string>> itemsToWritePerCommand = new Dictionary<string, List<string>>();
            // As in Write, only items whose position fits within the caller's results array get a
            // BadNotWritable entry.
            foreach (UIP.Data.ItemValue item in itemsToWrite)
            {
                int index = itemsToWrite.IndexOf(item);
                if (index < results.Length)
                {
                    ItemResult itemResult = new ItemResult();
                    itemResult.Name = (item.Name);
                    itemResult.StatusCode = FDAStatusCode.BadNotWritable;
                    results[index] = itemResult;
                }
            }
            // Groups distinct item names by write command; items without a write command are
            // logged and left out, which is the discard rule stated above.
            foreach (UIP.Data.ItemValue itemKey in itemsToWrite)
            {
                if (itemKey != null)
                {
                    string commandName = _DDConfiguration.GetWriteCommandNameForItem(itemKey.Name);
                    if (string.IsNullOrEmpty(commandName))
                    {
                        Log.Error(string.Format("HartDataSource::Write: WriteCommand is not available for the item {0}", itemKey.Name));
                        continue;
                    }
                    if (itemsToWritePerCommand.ContainsKey(commandName))
                    {
                        if (!itemsToWritePerCommand[commandName].Contains(itemKey.Name))
                            itemsToWritePerCommand[commandName].Add(itemKey.Name);
                    }
                    else
                    {
                        List<string> itemNames = new List<string>();
                        itemNames.Add(itemKey.Name);
                        itemsToWritePerCommand.Add(commandName, itemNames);
                    }
                }
            }

            foreach (string commandName in itemsToWritePerCommand.Keys)
            {
                // Returns Bad at once, dropping any status gathered from earlier commands.
                if (_DDConfiguration == null)
                {
                    return FDAStatusCode.Bad;
                }
                HartCommand cmnd;
                UIP.Data.ItemValueCollection itemsForCmnd;
                ItemResultCollection itemResults;
                DiagnosticInfoCollection diagnosticsGrabbed;
                FDAStatusCode cmndReturnStatus;

                if (!string.IsNullOrEmpty(commandName))
                {
                    // An unknown command name is logged and its group skipped, so those items are
                    // never written.
                    cmnd = _DDConfiguration.GetCommandByName(commandName);
                    if (cmnd == null)
                    {
                        Log.Error(string.Format("HartDataSource::Write:Unable to get HartCommand for the commandName {0}", commandName));
                        continue;
                    }
                    itemsForCmnd = new UIP.Data.ItemValueCollection();
                    foreach (string itemKey in itemsToWritePerCommand[commandName])
                    {
                        if (itemKey != null)
                        {
                            // Passes the caller's original ItemValue, value included, by looking
                            // it up by name.
                            itemsForCmnd.Add(itemsToWrite[itemKey]);
                        }
                    }
                    cmndReturnStatus = cmnd.Write(context, itemsForCmnd, out itemResults, out diagnosticsGrabbed);
                    // An error status from the command replaces writeError, and later groups can
                    // replace it again.
                    if (FDAStatusCode.IsError(cmndReturnStatus))
                    {
                        writeError = cmndReturnStatus;
                    }
                    foreach (UIP.Data.ItemResult writeValue in itemResults)
                    {
                        // Items that report no status are not treated as failures; only a present,
                        // non-good status replaces writeError and is logged.
                        if (writeValue.StatusCode != null && !FDAStatusCode.IsGood(writeValue.StatusCode))
                        {
                            writeError = writeValue.StatusCode;
                            Log.Error("Error while writing the item " + writeValue.Name + " Status : " + writeValue.StatusCode);
                        }
                    }
                }
            }
            return writeError;
        }
    }
}
