using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Configuration;
using uFdiUIP.Core.Delegates;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.DataValues;

namespace uFdiUIP.Core.DataAccess
{
    /// <summary>
    /// A source of device items that takes queued reads and writes.
    /// </summary>
    public interface IDataSource : IDisposable
    {
        IAsyncResult ReadAsync(OperationContext context, DpiList<ReadSpecifier> itemsToRead, ReadCompletedCallback callback);

        IAsyncResult WriteAsync(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, WriteCompletedCallback callback);
    }

    /// <summary>
    /// Base of the protocol data sources. ReadAsync and WriteAsync queue a request; one worker
    /// runs the queue in arrival order, through the protocol's Read and Write, which must
    /// complete the request's AsyncResult. The callback then gets the results (null when the
    /// request threw). Values read or written are kept in a cache by item name until ClearCache,
    /// which a protocol calls when the device's configuration changed (SendChangeCounterRequest).
    /// </summary>
    public abstract class DataSource : IDataSource
    {
        protected ILogger _Logger;
        protected ITypeLoader _TypeLoader;
        protected FDADeviceConfiguration _FDAConfiguration;

        private readonly IDPIContainer _Container;
        private readonly Dictionary<string, DataValue> _Cache = new Dictionary<string, DataValue>();
        private readonly Queue<DPIRequest> _Queue = new Queue<DPIRequest>();
        private bool _Processing;

        protected DataSource(IDPIContainer container, ILogger logger)
        {
            _Container = container;
            _Logger = logger;
        }

        /// <summary>
        /// Loads the device's variables (the variableSection) from the configuration file.
        /// </summary>
        public virtual bool Initialize(string configFilePath)
        {
            _TypeLoader = _Container.TypeLoader;
            _FDAConfiguration = new FDADeviceConfiguration(_TypeLoader, _Logger);
            return _FDAConfiguration.Load(configFilePath);
        }

        public IAsyncResult ReadAsync(OperationContext context, DpiList<ReadSpecifier> itemsToRead, ReadCompletedCallback callback)
        {
            DpiAsyncOperation<DpiList<ReadResult>> operation = new DpiAsyncOperation<DpiList<ReadResult>>(null, null);
            Enqueue(new DPIReadRequest(itemsToRead, context, callback, operation));
            return operation;
        }

        public IAsyncResult WriteAsync(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, WriteCompletedCallback callback)
        {
            DpiAsyncOperation<DpiList<WriteResult>> operation = new DpiAsyncOperation<DpiList<WriteResult>>(null, null);
            Enqueue(new DPIWriteRequest(itemsToWrite, context, callback, operation));
            return operation;
        }

        /// <summary>
        /// The item names of the list grouped by the command that carries them for the operation.
        /// </summary>
        public abstract Dictionary<string, List<string>> GroupVariablesByCommand(List<ReadSpecifier> items, Operations operation);

        protected abstract void Read(DPIReadRequest readRequest);

        protected abstract void Write(DPIWriteRequest writeRequest);

        /// <summary>
        /// Checks the device's configuration change counter and clears the cache when it moved.
        /// </summary>
        protected abstract void SendChangeCounterRequest();

        /// <summary>
        /// One result per item, named, without a value and BadNoData until a command answers.
        /// </summary>
        protected DpiList<ReadResult> GetDefaultReadResults(ref DpiList<ReadSpecifier> readSpecifiers)
        {
            DpiList<ReadResult> results = new DpiList<ReadResult>();
            foreach (ReadSpecifier specifier in readSpecifiers.Where(S => null != S))
            {
                results.Add(new ReadResult(null, StatusCode.BadNoData, DateTime.MinValue, DateTime.MinValue, null) { Name = specifier.Name });
            }
            return results;
        }

        /// <summary>
        /// One result per item, named and Bad until a command answers.
        /// </summary>
        protected DpiList<WriteResult> GetDefaultWriteResults(ref DpiList<WriteSpecifier> writeSpecifiers)
        {
            DpiList<WriteResult> results = new DpiList<WriteResult>();
            foreach (WriteSpecifier specifier in writeSpecifiers.Where(S => null != S))
            {
                results.Add(new WriteResult(specifier.Name, StatusCode.Bad, null));
            }
            return results;
        }

        /// <summary>
        /// Fills the results of cached items with the cached value and Good, and returns the
        /// specifiers of the items still to be read from the device.
        /// </summary>
        protected DpiList<ReadSpecifier> ValidateCache(DpiList<ReadSpecifier> readSpecifiers, ref DpiList<ReadResult> readResults)
        {
            DpiList<ReadSpecifier> toRead = new DpiList<ReadSpecifier>();
            lock (_Cache)
            {
                foreach (ReadSpecifier specifier in readSpecifiers.Where(S => null != S))
                {
                    DataValue value;
                    if (string.IsNullOrEmpty(specifier.Name) || !_Cache.TryGetValue(specifier.Name, out value))
                    {
                        toRead.Add(specifier);
                        continue;
                    }

                    foreach (ReadResult result in readResults.Where(R => R.Name == specifier.Name))
                    {
                        result.Value = value;
                        result.StatusCode = StatusCode.Good;
                    }
                }
            }
            return toRead;
        }

        /// <summary>
        /// Caches the value of every result that is not Bad and has one.
        /// </summary>
        protected void UpdateCacheValues(DpiList<ReadResult> readResults)
        {
            foreach (ReadResult result in readResults.Where(R => null != R && !R.IsStatusBad()))
            {
                SetCacheParameter(result.Name, result.Value);
            }
        }

        /// <summary>
        /// Caches the written values.
        /// </summary>
        protected void UpdateCacheValues(DpiList<WriteSpecifier> writeSpecifiers)
        {
            foreach (WriteSpecifier specifier in writeSpecifiers.Where(S => null != S))
            {
                SetCacheParameter(specifier.Name, specifier.Value);
            }
        }

        /// <summary>
        /// Caches a value under a name; a missing name or value is not cached.
        /// </summary>
        protected void SetCacheParameter(string name, DataValue value)
        {
            if (string.IsNullOrEmpty(name) || null == value)
            {
                return;
            }

            lock (_Cache)
            {
                _Cache[name] = value;
            }
        }

        protected void ClearCache()
        {
            lock (_Cache)
            {
                _Cache.Clear();
            }
        }

        private void Enqueue(DPIRequest request)
        {
            lock (_Queue)
            {
                _Queue.Enqueue(request);
                if (_Processing)
                {
                    return;
                }
                _Processing = true;
            }
            Task.Run(ProcessQueue);
        }

        private void ProcessQueue()
        {
            while (true)
            {
                DPIRequest request;
                lock (_Queue)
                {
                    if (_Queue.Count == 0)
                    {
                        _Processing = false;
                        return;
                    }
                    request = _Queue.Dequeue();
                }

                DPIReadRequest readRequest = request as DPIReadRequest;
                if (null != readRequest)
                {
                    Execute(() => Read(readRequest), (DpiAsyncOperation<DpiList<ReadResult>>)request.AsyncResult, R => readRequest.Callback?.Invoke(R));
                    continue;
                }

                DPIWriteRequest writeRequest = (DPIWriteRequest)request;
                Execute(() => Write(writeRequest), (DpiAsyncOperation<DpiList<WriteResult>>)request.AsyncResult, R => writeRequest.Callback?.Invoke(R));
            }
        }

        /// <summary>
        /// Runs one request and hands its results to the callback; a request that throws is
        /// completed with the exception and the callback gets null. Nothing thrown here stops the
        /// queue.
        /// </summary>
        private void Execute<T>(Action work, DpiAsyncOperation<T> operation, Action<T> callback) where T : class
        {
            T results = null;
            try
            {
                work();
                results = operation.Result;
            }
            catch (Exception ex)
            {
                _Logger.Exception("DataSource::Execute:The request failed", ex, LogType.FileOnly);
                operation.HandleException(ex);
            }

            try
            {
                callback(results);
            }
            catch (Exception ex)
            {
                _Logger.Exception("DataSource::Execute:The completion callback failed", ex, LogType.FileOnly);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Requests still queued run on against the disposed source.
        /// </summary>
        protected virtual void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                ClearCache();
                if (null != _FDAConfiguration)
                {
                    _FDAConfiguration.Dispose();
                    _FDAConfiguration = null;
                }
            }
        }
    }
}
