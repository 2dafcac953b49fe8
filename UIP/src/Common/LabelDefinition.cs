/*
 * Serializable label definition carrying a single SetDefaultValue flag.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class LabelDefinition : ControlDefinition
    {
        public LabelDefinition()
        {
        }

        /// <summary>
        /// Stays false until configured; the property only reads and writes this field and has no
        /// other effect.
        /// </summary>
        bool _SetDefaultValue = false;
        [ConfigXMLField("setDefaultValue")]
        public bool SetDefaultValue
        {
            get
            {
                return _SetDefaultValue;
            }
            set
            {
                _SetDefaultValue = value;
            }
        }
    }

}
