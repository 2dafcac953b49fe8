/*
 * Turns named item requests into device reads and writes and maps the outcome back onto the
 * caller's item names. Read and Write look up each name in the data source's DD configuration and
 * build a ClientGroup whose entries carry the configured VarName. ExecuteCommand then queues the
 * group on the channel master and blocks until it finishes. It also records the data source's
 * communication status from the response. Finally each group entry becomes one named result, with
 * a status code and a readable message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdi.DeviceAccess;
using UIP.Network;
using UIP.Data;
using UIP.Common;
using UIP.Util;

namespace UIP.FDI
{
    public class DDCommand
    {
        FDIChannelMaster _ChannelMaster;
        IFDIDataSource _DataSource;

        /// <summary>
        /// Both arguments are cast to concrete types, so any other IChannel or IDataSource
        /// implementation throws InvalidCastException here.
        /// </summary>
        public DDCommand(IDataSource dataSource, IChannel channel)
        {
            Guard.ArgumentNotNull(dataSource, "dataSource");
            Guard.ArgumentNotNull(channel, "channel");

            _ChannelMaster = (FDIChannelMaster)channel;
            _DataSource = (IFDIDataSource)dataSource;
        }

        /// <summary>
        /// Reads the specified item.
        /// </summary>
        public FDAStatusCode Read(UIP.Common.OperationContext context, UIP.Data.ItemCollection itemsToRead, out UIP.Data.ItemValueResultCollection results, out UIP.Common.DiagnosticInfoCollection diagnosticInfoCollection)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToRead, "itemsToRead");

            FDAStatusCode status = FDAStatusCode.Bad;
            results = new ItemValueResultCollection();
            diagnosticInfoCollection = null;

            ClientGroup group = new ClientGroup();
            group.ItemCollection = new List<ClientSideItem>();

            foreach (Item item in itemsToRead)
            {
                // Only the first definition with a matching Name is used, so a duplicated name in
                // the configuration shadows later entries.
                var value = _DataSource.DDConfiguration.DDItemCollection.Where(I => I.Name == item.Name).FirstOrDefault();
                if (value != null)
                {
                    // A configured Value is carried into the item, so it stays as the reported
                    // value when the device returns none for it.
                    if (value.Value != null)
                        group.ItemCollection.Add(new ClientSideItem(item.Name, value.VarName, value.Value));
                    else
                        group.ItemCollection.Add(new ClientSideItem(item.Name, value.VarName));
                }
                else
                {
                    // An item with no definition is left out of the group, so it gets no entry in
                    // results.
                    Log.Info("DDItem definition is missed for " + item.Name);
                }
            }

            // The group may come back as a different instance holding the device's values and
            // per-item status codes.
            status = ExecuteCommand(ref group, AccessType.Read);

            foreach (ClientSideItem item in group.ItemCollection)
            {
                // A name requested twice yields two group entries, but only the first one is
                // reported.
                if (!results.Contains(item.Name))
                {
                    ItemValueResult result = new ItemValueResult();
                    result.Name = item.Name;
                    result.Value = item.Value;
                    result.StatusCode.Code = (int)item.StatusCode;
                    // The numeric code is turned into the enum member name, or into an "Error
                    // occured - <code>" text.
                    result.StatusCode.Message = GetErrorMessage(result.StatusCode.Code);
                    results.Add(result);
                }
            }

            return status;
        }

        public FDAStatusCode Write(UIP.Common.OperationContext context, UIP.Data.ItemValueCollection itemsToWrite, out UIP.Data.ItemResultCollection results, out UIP.Common.DiagnosticInfoCollection diagnosticInfoCollection)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToWrite, "itemsToWrite");

            FDAStatusCode status = FDAStatusCode.Bad;
            results = new ItemResultCollection();
            diagnosticInfoCollection = null;

            ClientGroup group = new ClientGroup();
            group.ItemCollection = new List<ClientSideItem>();

            foreach (ItemValue item in itemsToWrite)
            {
                var value = _DataSource.DDConfiguration.DDItemCollection.Where(I => I.Name == item.Name).FirstOrDefault();
                // Items with no definition or a null value are silently skipped and get no result
                // entry.
                if (value != null && item.Value != null)
                {
                    group.ItemCollection.Add(new ClientSideItem(item.Name, value.VarName, item.Value, value.Type));
                }
            }
            status = ExecuteCommand(ref group, AccessType.Write);
            foreach (ClientSideItem item in group.ItemCollection)
            {
                if (!results.Contains(item.Name))
                {
                    ItemResult result = new ItemResult();
                    result.Name = item.Name;
                    result.StatusCode = new FDAStatusCode();
                    result.StatusCode.Code = (int)item.StatusCode;
                    result.StatusCode.Message = GetErrorMessage(result.StatusCode.Code);
                    results.Add(result);
                }
            }
            return status;
        }

        /// <summary>
        /// An empty group returns Good at once without touching the channel. Otherwise the group
        /// travels inside a ClientChannelData on a ChannelQuery, and ExecuteQuerySync blocks until
        /// the worker completes it. Any outcome with a response status ends in
        /// CommunicationStatusCode.Good, except NoDeviceFound.
        /// </summary>
        public FDAStatusCode ExecuteCommand(ref ClientGroup clientGroup, AccessType accessType)
        {
            // No DD item to send: nothing is sent and no communication status recorded (the
            // channel master's worker would throw on the empty group).
            if (clientGroup.ItemCollection.Count == 0)
            {
                return FDAStatusCode.Good;
            }
            FDAStatusCode status = FDAStatusCode.Bad;
            ClientChannelData channelData = new ClientChannelData();
            channelData.ClientGroup = clientGroup;
            channelData.AccessType = accessType;

            ChannelQuery request = new ChannelQuery();
            request.Data = channelData;
            // A freshly built query normally has no context, so one at Normal priority is
            // supplied.
            if (request.Context == null)
            {
                request.Context = new UIP.Common.OperationContext();
                request.Context.Priority = (short)DiagnosticPriority.Normal;
            }

            _ChannelMaster.ExecuteQuerySync(request);
            // Run assigns the FDIAsyncQueryResult from ReadItems or WriteItems to the dequeued
            // request. Reading request.AsyncResult rather than the return value of
            // ExecuteQuerySync is what reaches the ClientGroup.
            FDIAsyncQueryResult asyncResult = request.AsyncResult as FDIAsyncQueryResult;
            if (asyncResult == null || asyncResult.Response == null || asyncResult.Response.StatusCode == null)
            {
                _DataSource.SetCommunicationStatus(CommunicationStatusCode.CommunicationError);
                return status;
            }
            else
            {
                status = new FDAStatusCode(asyncResult.Response.StatusCode.Code, asyncResult.Response.StatusCode.Message);
                // A device that cannot be found counts as a communication error even though a
                // status did arrive.
                if (status == (uint)StatusCode.NoDeviceFound)
                {
                    _DataSource.SetCommunicationStatus(CommunicationStatusCode.CommunicationError);
                    return status;
                }
                // Without response data the caller keeps its own group, whose items ReadItems and
                // WriteItems update in place through the shared reference.
                if (asyncResult.Response.Data != null)
                {
                    clientGroup = asyncResult.ClientGroup;
                }
            }
            _DataSource.SetCommunicationStatus(CommunicationStatusCode.Good);
            return status;
        }

        private string GetErrorMessage(int statusCode)
        {
            StatusCode status;
            uint errorcode = (uint)statusCode;
            // A code naming a defined StatusCode member yields that member's name; when parsing
            // fails, the text is "Error occured - " followed by the number.
            if (!Enum.TryParse<StatusCode>(errorcode.ToString(), out status))
            { 
                return "Error occured" + " - " + errorcode.ToString();
            }
            return status.ToString();

        }
    }
}
