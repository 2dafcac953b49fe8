/*
 * Button definition whose constructor presets ActionType to "Event" and HorizontalAlignment to
 * "Stretch". Action falls back to the element's Name until an explicit action is set. MinWidth and
 * HorizontalAlignment are overridden so that each keeps its own backing field in this class.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ButtonDefinition : ControlDefinition
    {
        public ButtonDefinition()
        {
            _ActionType = "Event";
            _HorizontalAlignment = "Stretch";
        }

        string _ActionType;
        [ConfigXMLField("action")]
        public override string Action
        {
            get
            {
                // Null means unset, so a button named "Save" with no action reports "Save", and
                // assigning null brings the fallback back.
                return _Action == null ? Name : _Action;
            }
            set
            {
                _Action = value;
            }
        }

        string _Action;
        [ConfigXMLField("actionType")]
        public string ActionType
        {
            get
            {
                return _ActionType;
            }
            set
            {
                _ActionType = value;
            }
        }

        string _HorizontalAlignment;
        [ConfigXMLField("horizontalAlignment")]
        public override string HorizontalAlignment
        {
            get
            {
                return _HorizontalAlignment;
            }
            set
            {
                _HorizontalAlignment = value;
            }
        }

        /// <summary>
        /// Starts at 0 because the constructor sets no width.
        /// </summary>
        int _minwidth;
        [ConfigXMLField("minwidth")]
        public override int MinWidth
        {
            get
            {
                return _minwidth;
            }
            set
            {
                _minwidth = value;
            }
        }

        [ConfigXMLField("style")]
        public string Style
        {
            get;
            set;
        }

    }
}
