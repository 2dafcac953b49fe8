using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// Menu group class - used for each menu item
    /// </summary>
     [Serializable]
    public class MenuGroupDefinition: ElementDefinition
    {
        /// <summary>
        /// Small size icon path
        /// </summary>
        [ConfigXMLField("smallIconPath")]
        public string SmallIconPath
        {
            // SmallIconPath and Action stay null when their attributes are absent.
            get; set;
        }
        /// <summary>
        /// Menu action - can be page, dialog, method
        /// </summary>
        [ConfigXMLField("action")]
        public string Action
        {
            get; set;
        }

        /// <summary>
        /// Specifies whether the menu visible only on connection.
        /// </summary>
        [ConfigXMLField("isDeviceMenu")]
        public bool IsDeviceMenu
        {
            get { return _IsDeviceMenu; }
            set { _IsDeviceMenu = value; }
        }
        /// <summary>
        /// Defaults to true, so a menu counts as a device menu unless the XML sets
        /// isDeviceMenu="false".
        /// </summary>
        private bool _IsDeviceMenu=true;

        /// <summary>
        /// Specifies the action type. If its "internal", its an action defined within the XML. If it is "keyboard" action then its the name of the key defined in the keyboard configuration
        /// </summary>
        [ConfigXMLField("actionType")]
        public string ActionType
        {
            get { return _ActionType; }
            set { _ActionType = value; }
        }
        /// <summary>
        /// Empty, not null, when actionType is absent.
        /// </summary>
        private string _ActionType = string.Empty;

    
    }
}
