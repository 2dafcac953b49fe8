/*
 * Queues device read and write requests and serves them one at a time on a worker thread of its
 * own, calling overridable Read and Write methods that subclasses fill in. ReadAsync and
 * WriteAsync wrap the items, the caller's callback and a DeviceReadWriteAsyncResult into a request
 * and push it onto a C5 IntervalHeap keyed by the context priority. AsyncReadWrite polls that
 * heap, skips cancelled entries and hands each request to ExecuteRequest, which runs the
 * collection overload of Read or Write and then calls the callback. The heap and the in-flight
 * request are shared between callers and the worker, each behind its own lock. The constructor
 * already calls Start, while Stop, CancelRequests and Dispose flag or drain pending requests.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using UIP.Data;
using C5;
using UIP.Configuration;
using System.Diagnostics;
using UIP.Common;
using UIP.Client;
using UIP.Core;
#endregion

namespace UIP.Network
{
    public class DataSource : IDataSource, IDisposable
    {
        /// <summary>
        /// Kept only for GetCommunicationStatus and SetCommunicationStatus; this class gives its
        /// values no meaning.
        /// </summary>
        protected int _CommunicationStatus;
        /// <summary>
        /// Checked by the worker loop before each pass; Stop, Disconnect and Dispose set it, Start
        /// clears it.
        /// </summary>
        protected bool _Isstopped;
        protected object _CurrentRequestLock;
        /// <summary>
        /// The request the worker last took off the heap; Stop and CancelRequests flag it so its
        /// callback can be skipped.
        /// </summary>
        protected Request _CurrentRequest;
        /// <summary>
        /// This class only reads it, and every use here checks it for null first.
        /// </summary>
        protected IChannel _Channel;
        protected object _RequestQueueLock;
        protected IPriorityQueue<Prio<Request>> _RequestQueue;
        /// <summary>
        /// The loop in AsyncReadWrite runs only while the current thread equals this field, so a
        /// later Start swaps in a new worker and the old one exits at its next check.
        /// </summary>
        private volatile Thread _WorkerThread;

        /// <summary>
        /// Every get and set takes the lock separately, so a read followed by a write is not atomic
        /// as a whole.
        /// </summary>
        private Request CurrentRequest
        {
            get { lock (_CurrentRequestLock) { return _CurrentRequest; } }
            set { lock (_CurrentRequestLock) { _CurrentRequest = value; } }
        }

        public NamedProperties ConnectionProperties { get; set; }

        /// <summary>
        /// Separate from DeviceDefinition; Initialize and LoadFDAConfiguration read and set only
        /// DeviceDefinition.
        /// </summary>
        public DeviceDefinition Definition { get; set; }

        public DeviceDefinition DeviceDefinition { get; set; }

        public DataSourceDefinition DataSourceDefinition { get; set; }

        /// <summary>
        /// Replaced with a new FDADeviceConfiguration by LoadFDAConfiguration whenever Identity is
        /// set.
        /// </summary>
        public IConfiguration DeviceConfiguration { get; protected set; }

        /// <summary>
        /// Passes straight through to Identity, so reading or writing it throws
        /// NullReferenceException while Identity is null.
        /// </summary>
        public String DeviceID
        {
            get { return Identity.DeviceID; }
            set { Identity.DeviceID = value; }
        }

        public DeviceIdentity Identity { get; set; }

        /// <summary>
        /// Null when DeviceConfiguration is null or of another type.
        /// </summary>
        protected FDADeviceConfiguration FDAConfiguration
        {
            get { return DeviceConfiguration as FDADeviceConfiguration; }
        }

        public IUIPApplication UIPApplication { get; set; }

        public IChannel Channel
        {
            get { return _Channel; } 
        }

        /// <summary>
        /// The same per-access locking applies here, so callers that check Count and then change
        /// the heap hold this lock around both steps.
        /// </summary>
        IPriorityQueue<Prio<Request>> RequestQueue
        {
            get { lock (_RequestQueueLock) { return _RequestQueue; } }
            set { lock (_RequestQueueLock) { _RequestQueue = value; } }
        }

        /// <summary>
        /// Queues the request by its context's priority and keeps its heap handle, so
        /// CancelRequests can delete it.
        /// </summary>
        private void Enqueue(Request request)
        {
            IPriorityQueueHandle<Prio<Request>> handle = null;
            // Priority is read from request.Context, so a request without a context throws here
            // and is never queued.
            Prio<Request> prioRequest = new Prio<Request>(request, request.Context.Priority);
            lock (_RequestQueueLock) { if (RequestQueue.Add(ref handle, prioRequest)) prioRequest.Handle = handle; }
        }

        /// <summary>
        /// Takes the first request under the queue lock, or null when the queue is empty or gone.
        /// </summary>
        private Prio<Request> DeleteMinRequest()
        {
            // Reading the RequestQueue property inside this lock enters the same lock again, which
            // Monitor allows on the same thread.
            lock (_RequestQueueLock) return (RequestQueue != null && RequestQueue.Count > 0) ? RequestQueue.DeleteMin() : null;
        }

        public int ReadDelay { get; set; }

        public int WriteDelay { get; set; }

        public int RetryDelay { get; set; }

        /// <summary>
        /// The heap and both locks are created before Start, because the new worker reads the queue
        /// as soon as it runs.
        /// </summary>
        public DataSource()
        {
            _RequestQueue = new IntervalHeap<Prio<Request>>();
            _RequestQueueLock = new object();
            _CurrentRequestLock = new object();

            // Every instance therefore owns a running foreground thread, since new Thread defaults
            // IsBackground to false, until Stop, Disconnect or Dispose sets the stop flag. The
            // chained constructors assign UIPApplication and ConnectionProperties only after this
            // call.
            Start();

            RetryDelay = 20;
        }

        public DataSource(IUIPApplication application)
            : this()
        {
            UIPApplication = application;
        }

        public DataSource(NamedProperties connectionProperties, IUIPApplication uipApplication)
            : this(uipApplication)
        {
            ConnectionProperties = connectionProperties;
        }

        /// <summary>
        /// Runs on the worker thread. It gets its results from the collection overload of Read,
        /// then builds a ReadResponse for the caller's callback unless the request was cancelled in
        /// the meantime.
        /// </summary>
        protected void ExecuteRequest(ReadRequest readRequest)
        {
            ItemValueResultCollection results = null;
            DiagnosticInfoCollection diagnostics = null;
            FDAStatusCode statusCode = FDAStatusCode.Good; ;
            try
            {
                // Out arguments refer to these locals directly, so anything Read assigned before
                // throwing is still here in the catch block.
                statusCode = Read(readRequest.Context, readRequest.ItemsToRead, out results, out diagnostics);
            }
            catch (Exception ex)
            {
                Log.Error("Exception occurred while calling Read", ex);
                statusCode = FDAStatusCode.Bad;
                if (results == null) results = new ItemValueResultCollection();
                if (diagnostics == null) diagnostics = new DiagnosticInfoCollection();
                // Gives every item that has no result yet a Bad_OutOfService entry with an empty
                // DiagnosticInfo; for example, if Read filled one of three items and then threw,
                // two entries are added.
                foreach (Item item in readRequest.ItemsToRead)
                {
                    if (!results.Contains(item.Name))
                    {
                        results.Add(new ItemValueResult(item.Name, FDAStatusCodes.Bad_OutOfService));
                        diagnostics.Add(new DiagnosticInfo());
                    }
                }
            }
            // A request cancelled while Read ran is marked completed without calling its callback.
            if (readRequest.AsyncResult.CancelRequest)
            {
                readRequest.AsyncResult.IsCompleted = true;
                return;
            }
            // Exceptions thrown by the callback are logged and swallowed so the worker loop keeps
            // running, and the finally block marks the request completed either way.
            try
            {
                ReadResponse readResponse = new ReadResponse(statusCode, results, diagnostics);
                readRequest.Callback(readResponse);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in readRequest.Callback", ex);
            }
            finally
            {
                readRequest.AsyncResult.IsCompleted = true;
            }
        }

        /// <summary>
        /// Same flow as the read version: Write gives the results, any exception becomes per-item
        /// Bad_OutOfService entries, and the callback is skipped if the request was cancelled
        /// meanwhile.
        /// </summary>
        protected void ExecuteRequest(WriteRequest writeRequest)
        {
            ItemResultCollection results = null;
            DiagnosticInfoCollection diagnostics = null;
            FDAStatusCode statusCode = FDAStatusCode.Good; ;
            try
            {
                statusCode = Write(writeRequest.Context, writeRequest.ItemsToWrite, out results, out diagnostics);
            }
            catch (Exception ex)
            {
                Log.Error("Exception occurred while calling Write", ex);
                statusCode = FDAStatusCode.Bad;
                if (results == null) results = new ItemResultCollection();
                if (diagnostics == null) diagnostics = new DiagnosticInfoCollection();
                foreach (ItemValue itemValue in writeRequest.ItemsToWrite)
                {
                    if (!results.Contains(itemValue.Name))
                    {
                        results.Add(new ItemResult(new Item(itemValue.Name), FDAStatusCodes.Bad_OutOfService));
                        diagnostics.Add(new DiagnosticInfo());
                    }
                }
            }
            if (writeRequest.AsyncResult.CancelRequest)
            {
                writeRequest.AsyncResult.IsCompleted = true;
                return;
            }
            try
            {
                WriteResponse writeResponse = new WriteResponse(statusCode, results, diagnostics);
                writeRequest.Callback(writeResponse);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in writeRequest.Callback", ex);
            }
            finally
            {
                writeRequest.AsyncResult.IsCompleted = true;
            }
        }

        /// <summary>
        /// Sizes both arrays to the item count and lets the array overload fill them in place.
        /// Every slot is copied, nulls included, so each collection always has itemsToWrite.Count
        /// entries.
        /// </summary>
        public virtual UIP.Common.FDAStatusCode Write(UIP.Common.OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection resultCollection, out UIP.Common.DiagnosticInfoCollection diagnosticInfoCollection)
        {
            UIP.Common.FDAStatusCode statusCode = FDAStatusCode.Good;
            diagnosticInfoCollection = new DiagnosticInfoCollection();
            resultCollection = new ItemResultCollection();
            ItemResult[] results = new ItemResult[itemsToWrite.Count];
            UIP.Common.DiagnosticInfo[] diagnostics = new UIP.Common.DiagnosticInfo[itemsToWrite.Count];
            statusCode = Write(context, itemsToWrite, ref results, ref diagnostics);
          
            foreach (ItemResult result in results)
            {
                resultCollection.Add(result);
            }
            foreach (UIP.Common.DiagnosticInfo diagInfo in diagnostics)
            {
                diagnosticInfoCollection.Add(diagInfo);
            }
            return statusCode;
        }

        /// <summary>
        /// Does nothing without an Identity. When no DeviceDefinition is set, it looks one up
        /// through the DeviceRegistry in UIPApplication.Container, so that path needs
        /// UIPApplication to be set.
        /// </summary>
        protected void LoadFDAConfiguration()
        {
            if (Identity != null)
            {
                if (DeviceDefinition == null)
                {
                    DeviceRegistry deviceRegistry = UIPApplication.Container.Resolve<DeviceRegistry>();
                    DeviceDefinition = deviceRegistry.Configuration.GetDeviceDefinition(Identity);
                }

                // A fresh configuration is created even when no definition is found; in that case
                // it is simply not loaded.
                DeviceConfiguration = new FDADeviceConfiguration();

                if (DeviceDefinition != null)
                {
                    String configPath = DeviceDefinition.ClientDeviceDefinition.ConfigurationPath;
                    // Without an application, the configured path is passed to Load as it stands
                    // instead of being resolved against the package.
                    if (UIPApplication != null)
                    {
                        configPath = UIPApplication.Package.GetFileAbsoultePath(DeviceDefinition.ClientDeviceDefinition.ConfigurationPath);
                    }

                    DeviceConfiguration.Load(configPath);
                }
            }
        }

        public virtual int GetCommunicationStatus()
        {
            return _CommunicationStatus;
        }

        public virtual void SetCommunicationStatus(int status)
        {
            _CommunicationStatus = status;
        }

        /// <summary>
        /// Only stores the definition; no configuration is loaded here.
        /// </summary>
        public virtual void Initialize(DeviceDefinition definition)
        {
            DeviceDefinition = definition;
        }

        public virtual void SetConnectionParameters(NamedProperties properties)
        {
            ConnectionProperties = properties;
        }

        /// <summary>
        /// Each call creates a new worker and records it in _WorkerThread, which ends any earlier
        /// worker at its next loop check. The GUID in the thread name tells workers apart.
        /// </summary>
        public void Start()
        {
            _Isstopped = false;
            Thread asyncReadWriteThread = new Thread(AsyncReadWrite);
            _WorkerThread = asyncReadWriteThread;
            asyncReadWriteThread.Name = "ReadWriteThread:" + Guid.NewGuid().ToString();
            asyncReadWriteThread.Start();

            // During construction _Channel is still null, so this matters only on later calls.
            if (_Channel != null) _Channel.Start();
        }

        /// <summary>
        /// Setting the flag ends the worker after its current pass. The in-flight request and every
        /// request still queued are flagged both completed and cancelled, so none of the drained
        /// ones reach their callbacks.
        /// </summary>
        public void Stop()
        {
            _Isstopped = true;
            //Cancel previous requests.
            if (CurrentRequest != null && CurrentRequest.AsyncResult != null)
            {
                // The device call already running carries on, but ExecuteRequest skips the
                // callback if it sees the cancel flag first.
                CurrentRequest.AsyncResult.IsCompleted = true;
                CurrentRequest.AsyncResult.CancelRequest = true;
            }

            while (RequestQueue.Count > 0)
            {
                Prio<Request> prioRequest = DeleteMinRequest();
                if (prioRequest != null && prioRequest.data != null)
                {
                    //Cancel previous requests.
                    if (prioRequest.data.AsyncResult != null)
                    {
                        prioRequest.data.AsyncResult.IsCompleted = true;
                        prioRequest.data.AsyncResult.CancelRequest = true;
                    }
                }
            }

            if (_Channel != null) _Channel.Stop();
        }

        /// <summary>
        /// Polling loop of the worker thread. The 5 ms sleep in finally runs after every pass,
        /// including idle ones, so an idle worker checks the heap about 200 times a second and
        /// handles at most one request per pass.
        /// </summary>
        private void AsyncReadWrite()
        {
            while (!_Isstopped && Thread.CurrentThread == _WorkerThread)
            {
                try
                {
                    // The Count check and DeleteMinRequest lock separately, so DeleteMinRequest
                    // may still return null, and the next line handles that.
                    if (RequestQueue != null && RequestQueue.Count > 0)
                    {
                        Prio<Request> prioRequest = DeleteMinRequest();
                        if (prioRequest == null) continue;
                        // Set before the checks below, so Stop and CancelRequests can reach a
                        // request even while it is being skipped.
                        CurrentRequest = prioRequest.data;
                        if (CurrentRequest == null) continue;
                        // A request without an AsyncResult is taken off the heap and dropped
                        // without running.
                        if (CurrentRequest.AsyncResult == null) continue;
                        if (CurrentRequest.AsyncResult.CancelRequest)
                        {
                            Log.Debug("Request canceled by caller");
                            CurrentRequest.AsyncResult.IsCompleted = true;
                            continue;
                        }

                        // A request that is neither ReadRequest nor WriteRequest is taken off the
                        // heap and only marked completed.
                        if (CurrentRequest is ReadRequest) ExecuteRequest(CurrentRequest as ReadRequest);
                        else if (CurrentRequest is WriteRequest) ExecuteRequest(CurrentRequest as WriteRequest);
                        if (CurrentRequest != null && CurrentRequest.AsyncResult != null) CurrentRequest.AsyncResult.IsCompleted = true;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Error while while processing read/write data from server", ex);
                    if (CurrentRequest != null) CurrentRequest.AsyncResult.IsCompleted = true;
                }
                finally
                {
                    Thread.Sleep(5);
                }
            }
        }

        /// <summary>
        /// Hands this instance back to the channel and stops the worker; queued requests stay in
        /// the heap without being flagged.
        /// </summary>
        public virtual void Disconnect()
        {
            if (_Channel != null) _Channel.ReleaseChannel(this);
            _Isstopped = true;
        }

        /// <summary>
        /// Collection form built on the array overload, which subclasses override to do the device
        /// read. Both arrays are enumerated directly, and null entries are dropped, so the
        /// collections can hold fewer entries than itemsToRead.
        /// </summary>
        public virtual UIP.Common.FDAStatusCode Read(UIP.Common.OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection values, out UIP.Common.DiagnosticInfoCollection diagnosticInfoCollection)
        {
            FDAStatusCode status = FDAStatusCode.Bad;
            ItemValueResult[] tmpValues = null;
            UIP.Common.DiagnosticInfo[] tmpdiagnosticInfos = null;
            status = Read(context, itemsToRead, out tmpValues, out tmpdiagnosticInfos);
            values = new ItemValueResultCollection();
            foreach (ItemValueResult tmpValue in tmpValues)
            {
                if (tmpValue != null) values.Add(tmpValue);
            }
            diagnosticInfoCollection = new UIP.Common.DiagnosticInfoCollection();
            foreach (UIP.Common.DiagnosticInfo tmpDiagnosticInfo in tmpdiagnosticInfos)
            {
                if (tmpDiagnosticInfo != null) diagnosticInfoCollection.Add(tmpDiagnosticInfo);
            }

            return status;
        }

        /// <summary>
        /// A null or empty item set completes synchronously, with no callback and nothing queued.
        /// Otherwise the request is queued and the returned result is the handle CancelRequest
        /// takes.
        /// </summary>
        public virtual IAsyncResult ReadAsync(UIP.Common.OperationContext context, ItemCollection itemsToRead, DeviceReadCallback deviceReadcallback)
        {
            DeviceReadWriteAsyncResult result = new DeviceReadWriteAsyncResult();
            ReadRequest request = new ReadRequest() { Context = context, ItemsToRead = itemsToRead, Callback = deviceReadcallback, AsyncResult = result };
            if (itemsToRead == null)
            {
                result.IsCompleted = true;
                result.CompletedSynchronously = true;
                return result;
            }

            if (itemsToRead.Count() == 0)
            {
                result.IsCompleted = true;
                result.CompletedSynchronously = true;
                return result;
            }

            Enqueue(request);
            return result;
        }

        /// <summary>
        /// The base version returns Bad and leaves both arrays null.
        /// </summary>
        public virtual FDAStatusCode Read(UIP.Common.OperationContext context, ItemCollection itemsToRead, out ItemValueResult[] values, out UIP.Common.DiagnosticInfo[] diagnosticInfos)
        {
            values = null;
            diagnosticInfos = null;
            return FDAStatusCode.Bad;
        }

        /// <summary>
        /// Wraps the single item in a collection and returns the first value and first diagnostic,
        /// if any.
        /// </summary>
        public virtual FDAStatusCode Read(UIP.Common.OperationContext context, Item itemToRead, out ItemValueResult resultValue, out UIP.Common.DiagnosticInfo diagnosticInfo)
        {
            FDAStatusCode status = FDAStatusCode.Bad;
            resultValue = null;
            diagnosticInfo = null;
            ItemValueResultCollection values = null;
            UIP.Common.DiagnosticInfoCollection diagnosticInfoCollection = null;
            ItemCollection itemsToRead = new ItemCollection();
            itemsToRead.Add(itemToRead);
            status = Read(context, itemsToRead, out values, out diagnosticInfoCollection);
            if (values != null && values.Count >= 1)
                resultValue = values.FirstOrDefault();
            if (diagnosticInfoCollection != null && diagnosticInfoCollection.Count >= 1)
                diagnosticInfo = diagnosticInfoCollection.FirstOrDefault();
            return status;
        }

        /// <summary>
        /// The wrapping collection always has one entry, even for a null item, so this form never
        /// takes the empty-input shortcut.
        /// </summary>
        public virtual IAsyncResult ReadAsync(UIP.Common.OperationContext context, Item itemToRead, DeviceReadCallback deviceReadcallback)
        {
            ItemCollection itemsToRead = new ItemCollection();
            itemsToRead.Add(itemToRead);
            return ReadAsync(context, itemsToRead, deviceReadcallback);
        }

        /// <summary>
        /// Override point used by every write path here; the base throws, and ExecuteRequest turns
        /// that into Bad_OutOfService for each item.
        /// </summary>
        public virtual FDAStatusCode Write(UIP.Common.OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos)
        {
            throw new NotImplementedException();
        }

        public virtual FDAStatusCode WriteRawData(UIP.Common.OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// One-slot arrays go in by ref, so an override may fill them or replace them; the first
        /// element of each is returned.
        /// </summary>
        public virtual FDAStatusCode Write(UIP.Common.OperationContext context, ItemValue itemToWrite, out ItemResult result, out DiagnosticInfo diagnosticInfo)
        {
            FDAStatusCode status = FDAStatusCode.Bad;
            ItemResult[] results = new ItemResult[1];
            DiagnosticInfo[] DiagnosticInfos = new DiagnosticInfo[1];
            result = null;
            diagnosticInfo = null;
            ItemValueCollection itemsToWrite = new ItemValueCollection();
            itemsToWrite.Add(itemToWrite);
            status = Write(context, itemsToWrite, ref results, ref DiagnosticInfos);
            if (results != null && results.Count() >= 1)
                result = results.FirstOrDefault();
            if (DiagnosticInfos != null && DiagnosticInfos.Count() >= 1)
                diagnosticInfo = DiagnosticInfos.FirstOrDefault();
            return status;
        }

        /// <summary>
        /// Same rules as ReadAsync: null or empty input completes synchronously with no callback,
        /// and everything else is queued by priority.
        /// </summary>
        public IAsyncResult WriteAsync(UIP.Common.OperationContext context, ItemValueCollection itemsToWrite, DeviceWriteCallback deviceWriteCallback)
        {
            DeviceReadWriteAsyncResult result = new DeviceReadWriteAsyncResult();
            WriteRequest request = new WriteRequest() { Context = context, ItemsToWrite = itemsToWrite, Callback = deviceWriteCallback, AsyncResult = result };

            if (itemsToWrite == null)
            {
                result.IsCompleted = true;
                result.CompletedSynchronously = true;
                return result;
            }

            if (itemsToWrite.Count == 0)
            {
                result.IsCompleted = true;
                result.CompletedSynchronously = true;
                return result;
            }


            Enqueue(request);
            return result;
        }

        public IAsyncResult WriteAsync(UIP.Common.OperationContext context, ItemValue itemToWrite, DeviceWriteCallback deviceWriteCallback)
        {
            ItemValueCollection itemsToWrite = new ItemValueCollection();
            itemsToWrite.Add(itemToWrite);
            return WriteAsync(context, itemsToWrite, deviceWriteCallback);
        }

        /// <summary>
        /// Only sets the flag. A queued request stays in the heap until the worker takes it and
        /// marks it completed without running it. Results of any other IAsyncResult type are
        /// ignored.
        /// </summary>
        public void CancelRequest(IAsyncResult result)
        {
            DeviceReadWriteAsyncResult deviceReadWriteAsyncResult = result as DeviceReadWriteAsyncResult;
            if (deviceReadWriteAsyncResult != null) deviceReadWriteAsyncResult.CancelRequest = true;
        }

        /// <summary>
        /// Queued requests whose context has this SessionID are flagged cancelled and completed and
        /// removed from the heap by the handle Enqueue stored.
        /// </summary>
        public virtual void CancelRequests(Guid sessionID)
        {
            if (RequestQueue == null) return;
            lock (_RequestQueueLock)
            {
                // ToList takes a copy before any Delete, so the heap is not changed while it is
                // being enumerated.
                List<Prio<Request>> cancelRequests = RequestQueue.Where(R => R.data.Context.SessionID == sessionID).ToList();
                if (cancelRequests != null)
                    foreach (Prio<Request> cancelRequest in cancelRequests)
                    {
                        if (cancelRequest != null)
                        {
                            cancelRequest.data.AsyncResult.CancelRequest = true;
                            cancelRequest.data.AsyncResult.IsCompleted = true;
                            RequestQueue.Delete(cancelRequest.Handle);
                        }
                    }
            }
            if (CurrentRequest != null)
            {
                CurrentRequest.AsyncResult.CancelRequest = true;
            }
            if (Channel != null)
            {
                // Passes the cancellation on to the channel for any work it holds for the session.
                Channel.CancelRequests(sessionID);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The stop flag ends the worker at its next check. Queued and current requests are
        /// disposed without reaching their callbacks, and then the owned objects are disposed and
        /// their references cleared.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Isstopped = true;
                DisposeRequestQueue();
                if (FDAConfiguration != null) FDAConfiguration.Dispose();
                if (DeviceConfiguration != null)
                {
                    DeviceConfiguration.Dispose();
                    DeviceConfiguration = null;
                }
                if (DeviceDefinition != null)
                {
                    DeviceDefinition.Dispose();
                    DeviceDefinition = null;
                }

                if (DataSourceDefinition != null)
                {
                    DataSourceDefinition.Dispose();
                    DataSourceDefinition = null;
                }

                if (_Channel != null)
                {
                    _Channel.Dispose();
                    _Channel = null;
                }
                if (ConnectionProperties != null)
                {
                    ConnectionProperties.Dispose();
                    ConnectionProperties = null;
                }
            }
        }

        /// <summary>
        /// Disposes the current request and every queued request, then drops the heap. From then on
        /// DeleteMinRequest and the worker's null check treat the queue as empty.
        /// </summary>
        private void DisposeRequestQueue()
        {
            if (CurrentRequest != null)
            {
                CurrentRequest.Dispose();
                CurrentRequest = null;
            }

            if (RequestQueue != null)
            {
                while (RequestQueue.Count > 0)
                {
                    Prio<Request> prioRequest = DeleteMinRequest();
                    if (prioRequest != null && prioRequest.data != null)
                    {
                        prioRequest.data.Dispose();
                        prioRequest = null;
                    }
                }
                RequestQueue = null;
            }
        }
        #endregion
    }
}
