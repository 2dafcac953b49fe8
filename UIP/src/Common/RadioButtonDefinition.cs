using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// Radio button that may carry an image; its margins are raw strings from the XML.
    /// </summary>
    [Serializable]
    public class RadioButtonDefinition : ControlDefinition
    {
        public RadioButtonDefinition()
        {
        }

        /// <summary>
        /// ImageSource starts null until "imageSource" or code supplies one.
        /// </summary>
        string _ImageSource = null;
        [ConfigXMLField("imageSource")]
        public string ImageSource
        {
            get
            {
                return _ImageSource;
            }
            set
            {
                _ImageSource = value;
            }
        }

        [ConfigXMLField("imageMargin")]
        public string ImageMargin
        {
            get;
            set;
        }

        [ConfigXMLField("radiobuttonMargin")]
        public string RadiobuttonMargin
        {
            get;
            set;
        }

        /// <summary>
        /// Buttons with the same group name exclude each other.
        /// </summary>
        [ConfigXMLField("groupName")]
        public string GroupName
        {
            get;
            set;
        }

        /// <summary>
        /// Resource key of the tooltip shown while the button is disabled.
        /// </summary>
        [ConfigXMLField("toolTip")]
        public string ToolTip
        {
            get;
            set;
        }
    }
}
