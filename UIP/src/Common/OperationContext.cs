/*
 * Carries per-operation settings: retries allowed (3 by default), retries made so far, a priority
 * stored as an int that starts at DiagnosticPriority.Normal, and a session Guid that stays
 * Guid.Empty until it is set.
 */
using System;

namespace UIP.Common
{
    /// <summary>
    /// No. of Retry
    ///  Priority
    /// GUID (for Tracing purpose)
    /// </summary>
    public class OperationContext
    {
        private int _RetryAttempted;

        #region Constructors
        public OperationContext()
        { }
        #endregion
        #region Properties
        private int _NumberOfRetry = 3;
        public int NumberOfRetry
        {
            get { return _NumberOfRetry; }
            set { _NumberOfRetry = value; }
        }
        private int _priority = (int)DiagnosticPriority.Normal;
        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        private Guid _SessionID = Guid.Empty;

        public Guid SessionID
        {
            get { return _SessionID; }
            set { _SessionID = value; }
        }

        /// <summary>
        /// Nothing here increments this count or checks it against NumberOfRetry; callers do both.
        /// </summary>
        public int RetryAttempted {
            get { return _RetryAttempted; }
            set { _RetryAttempted = value; }
        }

        #endregion

    }
}
