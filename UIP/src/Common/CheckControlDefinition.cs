/*
 * Check control that records whether Checked was ever assigned.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class CheckControlDefinition : ControlDefinition
    {
        bool _checked;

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
                // Any assignment, even false, sets isChecked, which tells an explicit value apart
                // from the default false.
                isChecked = true;
            }
        }

        public bool isChecked = false;

    }
}
