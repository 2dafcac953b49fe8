/*
 * Control definition for a PV assignment. It holds a control type, a horizontal alignment flag and
 * a constant item name, each read through ConfigXMLField.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class PVAssignmentDefinition : ControlDefinition
    {
        /// <summary>
        /// Starts false, so horizontal alignment is off unless configured.
        /// </summary>
        bool _horizontalAlignment = false;

        [Configuration.ConfigXMLField("controltype")]
        public string ControlType { get; set; }

        [Configuration.ConfigXMLField("horizontalAlignment")]
        public bool HorizontalAlignment 
        {
            get { return _horizontalAlignment; }
            set { _horizontalAlignment = value; }
        }

        [Configuration.ConfigXMLField("constantItemName")]
        public string ConstantItemName { get; set; }
    }
}
