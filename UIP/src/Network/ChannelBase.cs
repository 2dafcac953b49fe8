using System;
using System.Collections.Generic;
using System.Threading;
using UIP.Common;

namespace UIP.Network
{
    /// <summary>
    /// Base of a channel that serves queued queries on its own worker thread. Start runs Run on a
    /// background thread; Run takes queries with GetNextRequest until _StopMaster is set by Stop.
    /// Queries are served by OperationContext.Priority (lower first, as DiagnosticPriority says),
    /// in arrival order within a priority; a query without a context counts as Normal.
    /// </summary>
    public abstract class ChannelBase : IChannel, IDisposable
    {
        protected NamedProperties _ConnectionProperties;
        protected volatile bool _StopMaster = true;

        private readonly object _StartLock = new object();
        private readonly object _QueueLock = new object();
        private readonly List<IChannelQuery> _Requests = new List<IChannelQuery>();
        private Thread _Worker;

        /// <summary>
        /// The query the worker is serving now.
        /// </summary>
        protected IChannelQuery CurrentRequest { get; set; }

        public NamedProperties ConnectionProperties
        {
            get { return _ConnectionProperties; }
        }

        public string Name { get; set; }

        /// <summary>
        /// The worker loop, run on the thread Start creates; it must end once _StopMaster is set.
        /// </summary>
        protected abstract void Run();

        public abstract IAsyncResult ExecuteQuery(IChannelQuery query);

        public abstract IChannelResponse ExecuteQuerySync(IChannelQuery query);

        public abstract void Shutdown();

        /// <summary>
        /// Starts the worker thread unless it is already running.
        /// </summary>
        public virtual void Start()
        {
            lock (_StartLock)
            {
                if (_Worker != null && _Worker.IsAlive)
                {
                    if (!_StopMaster)
                    {
                        return;
                    }
                    // A stopped worker leaves its loop within one pass; let it end so that only
                    // one worker runs.
                    if (_Worker != Thread.CurrentThread)
                    {
                        _Worker.Join();
                    }
                }
                _StopMaster = false;
                _Worker = new Thread(Run);
                _Worker.IsBackground = true;
                _Worker.Name = "Channel:" + Guid.NewGuid().ToString();
                _Worker.Start();
            }
        }

        /// <summary>
        /// Tells the worker to leave its loop; queued queries stay queued until Start.
        /// </summary>
        public virtual void Stop()
        {
            _StopMaster = true;
        }

        public virtual FDAStatusCode Connect(out DiagnosticInfo diagnosticInfo)
        {
            diagnosticInfo = null;
            return FDAStatusCode.Good;
        }

        public virtual void Initialize(NamedProperties connectionProperties)
        {
            _ConnectionProperties = connectionProperties;
        }

        /// <summary>
        /// The channel serves any caller; registration is not tracked here.
        /// </summary>
        public virtual void RequestChannel(IDataSource dataSource)
        {
        }

        public virtual void ReleaseChannel(IDataSource dataSource)
        {
        }

        /// <summary>
        /// Drops the queued queries of the session; a dropped query's AsyncQueryResult is marked
        /// completed with a Bad status, so a caller waiting on it returns.
        /// </summary>
        public virtual void CancelRequests(Guid sessionID)
        {
            List<IChannelQuery> cancelled;
            lock (_QueueLock)
            {
                cancelled = _Requests.FindAll(q => q.Context != null && q.Context.SessionID == sessionID);
                _Requests.RemoveAll(q => cancelled.Contains(q));
            }
            foreach (IChannelQuery query in cancelled)
            {
                AsyncQueryResult result = query.AsyncResult as AsyncQueryResult;
                if (result != null)
                {
                    result.Response.StatusCode = FDAStatusCode.Bad;
                    result.IsCompleted = true;
                }
            }
        }

        /// <summary>
        /// Called by ExecuteQuery before IsValidRequest; does nothing here.
        /// </summary>
        protected virtual void PreProcessRequest(IChannelQuery query)
        {
        }

        /// <summary>
        /// Every query is valid here.
        /// </summary>
        protected virtual bool IsValidRequest(IChannelQuery query)
        {
            return true;
        }

        protected void AddRequest(IChannelQuery query)
        {
            lock (_QueueLock)
            {
                _Requests.Add(query);
            }
        }

        /// <summary>
        /// Removes and returns the first query of the lowest priority value, or null when none is
        /// queued.
        /// </summary>
        protected IChannelQuery GetNextRequest()
        {
            lock (_QueueLock)
            {
                IChannelQuery next = null;
                foreach (IChannelQuery query in _Requests)
                {
                    if (next == null || PriorityOf(query) < PriorityOf(next))
                    {
                        next = query;
                    }
                }
                if (next != null)
                {
                    _Requests.Remove(next);
                }
                return next;
            }
        }

        private static int PriorityOf(IChannelQuery query)
        {
            return query.Context != null ? query.Context.Priority : (int)DiagnosticPriority.Normal;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops the worker and forgets the queued queries.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Stop();
            if (disposing)
            {
                lock (_QueueLock)
                {
                    _Requests.Clear();
                }
            }
        }
    }
}
