/*
 * Serves queued channel queries on a worker loop against an FDI IDeviceAccess. Parameter reads and
 * writes go through read and write helpers, and raw HART frames go through a transfer. Each helper
 * reports through a callback that fills an FDIAsyncQueryResult and sets IsCompleted. ExecuteQuery
 * only enqueues, while Run dequeues and dispatches on the request's AccessType. ExecuteQuerySync
 * blocks until the request completes or the master stops, pumping Windows messages as it waits.
 * _StopMaster is shared by the loop and both waits.
 */
using System;
using System.Linq;
using Fdi;
using Fdi.DeviceAccess;
using Fdi.DataTypes;
using UIP.Network;
using System.Threading;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using UIP.Common;
using UIP.Util;

namespace UIP.FDI
{
    public class FDIChannelMaster : ChannelBase
    {
        private IDeviceAccess _DeviceAccess;
        /// <summary>
        /// Passed to every NodeSpecifier, choosing whether nodes are addressed online.
        /// </summary>
        private bool _IsUseOnline;
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool PeekMessage(ref MSG lpMsg, int hwnd, int wMsgFilterMin, int wMsgFilterMax, PeekMessageOption wRemoveMsg);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool TranslateMessage(ref MSG lpMsg);

        [DllImport("user32.dll", SetLastError = true)]
        static extern int DispatchMessage(ref MSG lpMsg);

        private enum PeekMessageOption : int
        {
            PM_NOREMOVE = 0,
            PM_REMOVE,
        }

        private ClientGroupCollection _ClientGroupCollection = new ClientGroupCollection();
        public ClientGroupCollection ClientGroupCollection
        {
            get { return _ClientGroupCollection; }
            set { _ClientGroupCollection = value; }
        }
        /// <summary>
        /// Set when the wait timer has expired while messages are being pumped, and cleared once
        /// ExecuteQuerySync returns.
        /// </summary>
        public bool DelayedResponse;

        /// <summary>
        /// Start is called last, so the worker sees both fields already assigned.
        /// </summary>
        public FDIChannelMaster(IDeviceAccess deviceAccess, bool useOnline)
        {
            _DeviceAccess = deviceAccess;
            _IsUseOnline = useOnline;
            _ConnectionProperties = null;
            Start();
        }

        /// <summary>
        /// Populates a collection of NodeSpecifier objects with the provided reference path values and associates them to an identified device.
        /// </summary>
        public IAsyncResult ReadItems(ClientGroup clientGroup)
        {
            Guard.ArgumentNotNull(clientGroup, "clientGroup");
            Guard.CollectionNotNullOrEmpty(clientGroup.ItemCollection, "clientGroup.ItemCollection");

            // Starts at Bad, so an empty ReadResults list or one where every item failed ends with
            // a non-good status.
            FDAStatusCode status = FDAStatusCode.Bad;

            FDIAsyncQueryResult queryResult = new FDIAsyncQueryResult();

            FdiList<ReadSpecifier> readList = new FdiList<ReadSpecifier>();
            foreach (ClientSideItem item in clientGroup.ItemCollection)
            {
                // Each item maps to a node under ParameterSet; an ItemPath of "PV" becomes
                // "/ParameterSet/PV".
                string nodeId = string.Format("/{0}/{1}", "ParameterSet", item.ItemPath);
                readList.Add(new ReadSpecifier(new NodeSpecifier(nodeId, _IsUseOnline), AttributeType.Value));
            }

            FDIReadHelper helper = new FDIReadHelper(_DeviceAccess);
            helper.StartRead(
                readList,
                AttributeType.Value,
                readResponse =>
                {
                    // On a helper exception, ClientGroup is set to null and the message is stored
                    // on the status. The result is completed so the waiter is released.
                    if (readResponse.Exception != null)
                    {
                        queryResult.ClientGroup = null;
                        queryResult.Response.StatusCode = status;
                        if (queryResult.Response.StatusCode == null)
                        {
                            queryResult.Response.StatusCode = new FDAStatusCode();
                        }
                        queryResult.Response.StatusCode.Message = status.Message = readResponse.Exception.Message;
                        queryResult.IsCompleted = true;
                        Log.Debug("Read exception occurred in ReadItems" + readResponse.Exception.Message);
                        return;
                    }

                    // Results are matched to items by position, so ReadResults[i] answers the i-th
                    // item in the order readList was built.
                    if (readResponse.ReadResults.Count > 0)
                    {
                        int i = 0;
                        foreach (ClientSideItem item in clientGroup.ItemCollection)
                        {
                            // A missing value leaves the item's current value in place, so a
                            // configured default survives; the status code is always overwritten.
                            if (readResponse.ReadResults[i].Value != null && readResponse.ReadResults[i].Value.Value != null)
                            {
                                item.Value = readResponse.ReadResults[i].Value.Value;
                            }
                            item.StatusCode = readResponse.ReadResults[i].StatusCode;

                            // The last item decides the returned code: a success resets status to
                            // Good, and a failure writes its own code and message into status.
                            if (item.StatusCode == StatusCode.OKSuccess)
                            {
                                status = FDAStatusCode.Good;
                            }
                            else
                            {
                                status.Code = GetErrorCode(readResponse.ReadResults[i].StatusCode);
                                status.Message = GetErrorMessage(readResponse.ReadResults[i].StatusCode);
                                Log.Error(string.Format("{0} item failed to read, Status code is {1}", item.Name, item.StatusCode));
                            }
                            i++;
                        }
                    }
                    // The same group instance goes back to the caller with the values and codes it
                    // now holds.
                    queryResult.ClientGroup = clientGroup;
                    queryResult.Response.StatusCode = status;
                    queryResult.IsCompleted = true;
                }
                );

            return queryResult;

        }

        /// <summary>
        /// Writes the items of the client group to the applicable device data values.
        /// </summary>
        public IAsyncResult WriteItems(ClientGroup clientGroup)
        {
            Guard.ArgumentNotNull(clientGroup, "clientGroup");
            Guard.CollectionNotNullOrEmpty(clientGroup.ItemCollection, "clientGroup.ItemCollection");

            // Stays Bad when conversion fails, so the early return reports a failure.
            FDAStatusCode status = FDAStatusCode.Bad;

            FDIAsyncQueryResult queryResult = new FDIAsyncQueryResult();

            FdiList<WriteSpecifier> writeList = new FdiList<WriteSpecifier>();
            try
            {
                // Every value is converted before anything is sent, so a single bad value stops
                // the whole write.
                foreach (ClientSideItem item in clientGroup.ItemCollection)
                {
                    DataValue value = TypeCastDataType(item);
                    string nodeId = string.Format("/{0}/{1}", "ParameterSet", item.ItemPath);
                    writeList.Add(new WriteSpecifier(new NodeSpecifier(nodeId, _IsUseOnline), value));
                }
            }
            catch (Exception ex)
            {
                // A value that does not convert to its configured type fails the write, and
                // nothing is sent.
                status.Message = ex.Message;
                queryResult.Response.StatusCode = status;
                queryResult.IsCompleted = true;
                Log.Error("WriteItems: a value does not convert to its configured type. " + ex.Message);
                return queryResult;
            }

            FDIWriteHelper helper = new FDIWriteHelper(_DeviceAccess);
            helper.StartWrite(
                writeList,
                writeResponse =>
                {
                    if (writeResponse.Exception != null)
                    {
                        queryResult.Response.StatusCode = status;
                        if (queryResult.Response.StatusCode == null)
                        {
                            queryResult.Response.StatusCode = new FDAStatusCode();
                        }
                        queryResult.Response.StatusCode.Message = status.Message = writeResponse.Exception.Message;
                        queryResult.IsCompleted = true;
                        Log.Debug("Write exception occurred WriteItems " + writeResponse.Exception.Message);
                        return;
                    }

                    // Results are matched by position, and the loop stops at the first failure.
                    // With three items where the second fails, the first gets OKSuccess, the
                    // second gets its own code and the third keeps its previous status. The
                    // overall code is the second item's.
                    int i = 0;
                    foreach (ClientSideItem item in clientGroup.ItemCollection)
                    {
                        item.StatusCode = writeResponse.WriteResults[i].ResultCode;

                        if (item.StatusCode == StatusCode.OKSuccess)
                        {
                            status = FDAStatusCode.Good;
                        }
                        else
                        {
                            status.Code = GetErrorCode(writeResponse.WriteResults[i].ResultCode);
                            status.Message = GetErrorMessage(writeResponse.WriteResults[i].ResultCode);
                            Log.Error(string.Format("{0} item failed to write, Status code is {1}", item.Name, item.StatusCode));
                            break;
                        }
                        i++;
                    }
                    queryResult.Response.StatusCode = status;
                    queryResult.IsCompleted = true;
                }
                );
            return queryResult;
        }

        /// <summary>
        /// Type names are compared case-insensitively, by prefix for the numeric, bool and string
        /// kinds. "Int32" hits the int branch and "UInt16" the uint branch. A type matching no
        /// branch leaves the result null, while a null type parses the value as uint. Numeric
        /// parses use the current culture.
        /// </summary>
        private DataValue TypeCastDataType(ClientSideItem item)
        {
            DataValue data = null;
            if (item.DataType != null)
            {
                if (item.DataType.ToLower().Equals("date"))
                {
                    // Convert.ToDateTime throws on text it cannot parse, as the Parse branches
                    // below do.
                    data = new DateTimeValue(Convert.ToDateTime(item.Value.ToString()));
                }
                else if (item.DataType.ToLower().Equals("time"))
                {
                    // Text that does not parse as the configured type throws, and WriteItems fails
                    // the write instead of sending zero, false or an empty time span.
                    TimeSpan value = TimeSpan.Parse(item.Value.ToString());
                    data = new TimeSpanValue(value);
                }
                else if (item.DataType.ToLower().Equals("float"))
                {
                    float value = float.Parse(item.Value.ToString());
                    data = new FloatValue(value);
                }
                else if (item.DataType.ToLower().StartsWith("int"))
                {
                    int value = int.Parse(item.Value.ToString());
                    data = new IntValue(value);
                }
                else if (item.DataType.ToLower().StartsWith("uint"))
                {
                    uint value = uint.Parse(item.Value.ToString());
                    data = new UIntValue(value);
                }
                else if (item.DataType.ToLower().StartsWith("ulong"))
                {
                    ulong value = ulong.Parse(item.Value.ToString());
                    data = new ULongValue(value);
                }
                else if (item.DataType.ToLower().StartsWith("long"))
                {
                    long value = long.Parse(item.Value.ToString());
                    data = new LongValue(value);
                }
                else if (item.DataType.ToLower().StartsWith("bool"))
                {
                    bool value = bool.Parse(item.Value.ToString());
                    data = new BooleanValue(value);
                }
                else if (item.DataType.ToLower().StartsWith("string"))
                {
                    data = new StringValue(item.Value.ToString());
                }
            }
            else
            {
                uint value = uint.Parse(item.Value.ToString());
                data = new UIntValue(value);
            }
            return data;
        }



        /// <summary>
        /// Shuts down the FDI channel master.
        /// </summary>
        public override void Shutdown()
        {
            // Stop comes before Dispose so the worker loop ends before resources are released.
            Stop();
            this.Dispose(true);
        }

        /// <summary>
        /// Queues a query into the query queue of the current channel.
        /// </summary>
        /// <param name="query">An object of IChannelQuery</param>
        /// <returns>The asynchronous result of the queued request</returns>
        public override IAsyncResult ExecuteQuery(IChannelQuery query)
        {
            Guard.ArgumentNotNull(query, "query");
            Guard.ArgumentNotNull(query.Data, "query.Data");
            // PreProcessRequest and IsValidRequest belong to the base channel, and a request they
            // reject throws ArgumentException before anything is queued.
            PreProcessRequest(query);
            if (!IsValidRequest(query))
            {
                Log.Error("Invalid HartIP request.");
                throw new ArgumentException("Checksum failed", "query.Data");
            }
            // The placeholder result is attached before queuing so a waiter always has something
            // to poll. The worker later replaces it with the helper's result.
            AsyncQueryResult asyncResult = new AsyncQueryResult();
            query.AsyncResult = asyncResult;

            AddRequest(query);

            return asyncResult;
        }

        protected override void Run()
        {
            // Without device access the loop never runs, so queued requests are never served.
            // ExecuteQuerySync refuses such calls up front.
            if (_DeviceAccess == null) return;
            while (!_StopMaster)
            {
                CurrentRequest = GetNextRequest();
                if (CurrentRequest != null)
                {
                    if (CurrentRequest.Data as ClientChannelData != null)
                    {
                        ClientChannelData request = CurrentRequest.Data as ClientChannelData;
                        // Any access type other than Read or Write is treated as a raw HART
                        // transfer of the request's HartFrame.
                        if (request.AccessType == AccessType.Read)
                        {
                            CurrentRequest.AsyncResult = ReadItems(request.ClientGroup);
                        }
                        else if (request.AccessType == AccessType.Write)
                        {
                            CurrentRequest.AsyncResult = WriteItems(request.ClientGroup);
                        }
                        else
                        {
                            CurrentRequest.AsyncResult = ReadDataBytes(request.HartFrame);
                        }
                    }
                }
                else
                {
                    // An empty queue is polled every 5 ms.
                    Thread.Sleep(5);
                }
            }

        }

        /// <summary>
        /// Drops the first two response bytes and builds a header from the query bytes starting at
        /// index 5: eight bytes for queries of 14 or more bytes, else four. The header's last byte
        /// is the data length, and a trailing XOR checksum covers everything before it. With a
        /// 10-byte response and a 10-byte query, the data is 8 bytes and the header is query[5..7]
        /// plus 8, giving 13 bytes. A response shorter than two bytes throws.
        /// </summary>
        private byte[] ProcessResponseData(byte[] response, byte[] queryData)
        {
            Guard.ArgumentNotNull(response, "response");
            Guard.ArgumentNotNull(queryData, "queryData");
            byte[] hartData = new byte[response.Length - 2];
            Buffer.BlockCopy(response, 2, hartData, 0, hartData.Length);
            byte[] retData = null;
            if (hartData != null)
            {
                byte[] comHeader = null;
                if (queryData != null)
                {
                    comHeader = new byte[(queryData.Length >= 14) ? 8 : 4];
                    Buffer.BlockCopy(queryData, 5, comHeader, 0, comHeader.Length - 1);
                    comHeader[comHeader.Length - 1] = (byte)hartData.Length;
                    retData = new byte[hartData.Length + comHeader.Length + 1];
                    Buffer.BlockCopy(comHeader, 0, retData, 0, comHeader.Length);
                    Buffer.BlockCopy(hartData, 0, retData, comHeader.Length, hartData.Length);
                }
                else
                {
                    retData = new byte[hartData.Length + 1];
                    Buffer.BlockCopy(hartData, 0, retData, 0, hartData.Length);
                }
                int checksum = 0;
                for (int i = 0; i < retData.Length - 1; i++)
                {
                    checksum = checksum ^ retData[i];
                }
                retData[retData.Length - 1] = (byte)checksum;
            }
            return retData;
        }

        /// <summary>
        /// Blocks the caller until the query completes or the master stops, pumping window messages
        /// (on Windows) so a UI thread keeps responding while it waits.
        /// </summary>
        public override IChannelResponse ExecuteQuerySync(IChannelQuery channelQuery)
        {

            if (_DeviceAccess == null)
            {
                Log.Debug(string.Format("DeviceAccess null"));
                return new ChannelResponse() { StatusCode = (FDAStatusCode)(int)StatusCode.Exception };
            }
            else if (channelQuery == null)
            {
                Log.Debug(string.Format("ExecuteQuerySync Query is null"));
                return new ChannelResponse() { StatusCode = (FDAStatusCode)(int)StatusCode.Exception };
            }

            // The waiter polls channelQuery.AsyncResult, which the worker replaces, while the
            // value returned is the Response of the placeholder created by ExecuteQuery.
            AsyncQueryResult asyncResult = ExecuteQuery(channelQuery) as AsyncQueryResult;

            HiPerfTimer timer = new HiPerfTimer();
            timer.Start(300000); //300 seconds

            // Timer expiry only sets DelayedResponse and logs; the wait itself ends only on
            // completion or stop.
            while (!channelQuery.AsyncResult.IsCompleted && !_StopMaster)
            {
                // The pump needs user32 and WPF's MSG, so it runs only on Windows; elsewhere the
                // loop just waits.
                if (OperatingSystem.IsWindows())
                {
                    PumpMessages(channelQuery, timer);
                }
                Thread.Sleep(2);
            }
            DelayedResponse = false;

            return asyncResult.Response;
        }

        private void PumpMessages(IChannelQuery channelQuery, HiPerfTimer timer)
        {
            MSG msg = new MSG();
            // A null window handle with a zero filter range removes every message queued for this
            // thread, one at a time, until the queue is empty or the query finishes.
            while (PeekMessage(ref msg, 0, 0, 0, PeekMessageOption.PM_REMOVE))
            {
                TranslateMessage(ref msg);
                DispatchMessage(ref msg);
                if (channelQuery.AsyncResult.IsCompleted || _StopMaster)
                    break;
                // The timer is checked only while messages are arriving, so an idle queue never
                // sets DelayedResponse.
                if (timer.IsExpired)
                {
                    DelayedResponse = true;
                    Log.Error("Timer expired while waiting, response delayed error!");
                }
            }
        }

        public IAsyncResult ReadDataBytes(HartFrame hartFrame)
        {
            Guard.ArgumentNotNull(hartFrame, "hartFrame");
            FDAStatusCode status = FDAStatusCode.Bad;

            FDIAsyncQueryResult queryResult = new FDIAsyncQueryResult();
            try
            {
                FDIWriteHelper helper = new FDIWriteHelper(_DeviceAccess);
                // The callback completes the result with Bad and no data on an exception, or with
                // Good and the parsed reply bytes otherwise. If StartTransfer itself throws, the
                // exception is logged and the uncompleted result is returned.
                helper.StartTransfer(
                    hartFrame,
                    transferResponse =>
                    {
                        if (transferResponse.Exception != null)
                        {
                            status = FDAStatusCode.Bad;
                            queryResult.Response.Data = null;
                            queryResult.Response.StatusCode = status;
                            queryResult.IsCompleted = true;
                            Log.Debug("Exception occurred ReadDataBytes " + transferResponse.Exception.Message);
                        }
                        else
                        {
                            status = FDAStatusCode.Good;
                            queryResult.Response.Data = GetData(transferResponse.TransferData);
                            queryResult.Response.StatusCode = status;
                            queryResult.IsCompleted = true;
                        }
                    }
                    );
            }
            catch (Exception ex)
            {
                Log.Debug("ReadDataBytes:: Exception occurred", ex);
            }
            return queryResult;

        }
        /// <summary>
        /// Scans the transfer XML for receiveData elements and keeps the REPLY attribute of the
        /// last one that has it. The hex text is converted two characters per byte, so "0A1F"
        /// becomes { 0x0A, 0x1F }. An odd-length reply throws, and an empty or missing one gives
        /// null.
        /// </summary>
        private byte[] GetData(string transferData)
        {
            string replyData = string.Empty;
            using (StringReader reader = new StringReader(transferData))
            {
                using (XmlTextReader textReader = new XmlTextReader(reader))
                {
                    // DTDs are ignored and no resolver is set, so no external entity or DTD is
                    // fetched while parsing.
                    textReader.DtdProcessing = DtdProcessing.Ignore;
                    textReader.XmlResolver = null;
                    while (textReader.Read())
                    {
                        string elementName = textReader.Name;
                        if (elementName == "receiveData")
                        {
                            XElement data = XNode.ReadFrom(textReader) as XElement;
                            if (data != null && data.Attribute("REPLY") != null)
                            {
                                replyData = data.Attribute("REPLY").Value;
                            }
                        }

                    }
                }
            }

            if (!string.IsNullOrEmpty(replyData))
            {
                return Enumerable.Range(0, replyData.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(replyData.Substring(x, 2), 16)).ToArray();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same mapping as in DDCommand: a defined member gives its name, and a failed parse gives
        /// "Error occured - &lt;code&gt;".
        /// </summary>
        private string GetErrorMessage(Fdi.DeviceAccess.StatusCode statusCode)
        {
            StatusCode status;
            uint errorcode = (uint)statusCode;
            if (!Enum.TryParse<StatusCode>(errorcode.ToString(), out status))
            {
                return "Error occured" + " - " + errorcode.ToString();
            }
            return status.ToString();
        }
        private int GetErrorCode(Fdi.DeviceAccess.StatusCode statusCode)
        {
            return (int)statusCode;
        }
    }

    /// <summary>
    /// Carries the updated ClientGroup back to ExecuteCommand. ReadItems sets it, or sets null
    /// after an exception, while WriteItems and ReadDataBytes leave it unset.
    /// </summary>
    public class FDIAsyncQueryResult : AsyncQueryResult
    {
        #region Properties
        public ClientGroup ClientGroup { get; set; }
        #endregion Properties
    }
}
