using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// Image states for wirelessstatus
    /// </summary>
    [Serializable]
    public class ImageWirelessConnectionStateDefinition:ControlDefinition
    {
        /// <summary>
        /// Default state
        /// </summary>
        [ConfigXMLField("defaultState")]
        public string DefaultState
        {
            // Null when defaultState is absent; otherwise the attribute text is set unchanged.
            get;set;
        }
    }
}
