/*
 * Describes one HART command bound from configuration: its number from the XML "number" field and
 * a map from integer status codes to error definitions. Disposing clears and drops that map before
 * base cleanup.
 */
using System.Collections.Generic;
using UIP.Configuration;
using UIP.Common;

namespace UIP.FDI
{
    public class HartCommandDefinition : CommandDefinition
    {
        #region Constructor
        public HartCommandDefinition()
        {
        }
        #endregion

        #region Properties
        private string _Number;
        /// <summary>
        /// Number of command
        /// </summary>
        [ConfigXMLFieldAttribute("number")]
        public string Number
        {
            get { return _Number; }
            set { _Number = value; }
        }

        /// <summary>
        /// Starts empty so entries can be added without a null check, but the setter may replace it
        /// with null.
        /// </summary>
        private Dictionary<int, ErrorDefinition> _CommandStatus = new Dictionary<int, ErrorDefinition>();
        /// <summary>
        /// Command Status
        /// </summary>
        public Dictionary<int, ErrorDefinition> CommandStatus
        {
            get { return _CommandStatus; }
            set { _CommandStatus = value; }
        }
        #endregion

        protected override void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_CommandStatus != null)
                {
                    _CommandStatus.Clear();
                    // After disposal CommandStatus returns null, so callers must not read it.
                    _CommandStatus = null;
                }
            }
            base.Dispose(disposable);
        }

    }
}
