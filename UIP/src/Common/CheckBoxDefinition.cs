/*
 * Check box definition that redeclares Margin as its own auto-property and adds an ActionType
 * string.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class CheckBoxDefinition : ControlDefinition
    {
        public CheckBoxDefinition()
        {
        }

        /// <summary>
        /// The auto-property override keeps Margin in this class's own backing field.
        /// </summary>
        [ConfigXMLField("margin")]
        public override string Margin
        {
            get;
            set;
        }

        [ConfigXMLField("actionType")]
        public string ActionType
        {
            get;
            set;
        }
    }

}
