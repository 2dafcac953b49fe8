/*
 * Wave check box definition that records both the checked value and whether it was ever assigned.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class WaveCheckBoxDefinition : WaveControlDefinition
    {
        bool _checked = false;

        [ConfigXMLField("checked")]
        public bool Checked
        {
            get
            {
                return _checked;
            }

            set
            {
                _checked = value;
                // Any assignment sets this, even false, so isChecked separates an explicit false
                // from the default.
                isChecked = true;
            }

        }

        public bool isChecked = false;
    }
}
