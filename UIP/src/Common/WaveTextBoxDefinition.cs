/*
 * Wave text box that both shows and includes units by default.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class WaveTextBoxDefinition : WaveControlDefinition
    {
        public WaveTextBoxDefinition()
        {
            // ShowUnit is inherited; only this constructor sets it here.
            ShowUnit = true;
        }

        [ConfigXMLField("includeUnit")]
        public bool IncludeUnit
        {
            get
            {
                return _includeUnit;
            }
            set
            {
                _includeUnit = value;
            }
        }

        /// <summary>
        /// The field initializer makes IncludeUnit true before the constructor body runs.
        /// </summary>
        bool _includeUnit = true;
    }
}
