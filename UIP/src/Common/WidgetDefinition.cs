/*
 * Serializable base for widgets: a container definition carrying many tagged display and
 * data-access switches whose defaults the constructor sets, plus a View accessor for the child
 * named View. Subclasses such as wizard pages inherit every default and add their own members.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class WidgetDefinition : ControlContainerDefinition
    {
        public WidgetDefinition()
        {
            // By default subscription, async read and write, saving, sync on load, standard
            // operations, search, header and apply are on. Printing, help, modal mode, popup
            // close, ack-all, Style and apply-all are off. Source is "Device", target is
            // "ContentHolderWidget", the interval is 0 and Value is "0".
            CanSubscribe = true;
            IsReadAsync = true;
            IsWriteAsync = true;
            UpdateInterval = 0;
            CanSave = true;
            SyncDataOnLoad = true;
            LoadAckAll = false;
            Source = "Device";
            CanPrint = false;
            Target = "ContentHolderWidget";
            IncludeStandardOperations = true;
            // Empty rather than null, so a widget without a menu holds an empty string.
            ContextMenu = string.Empty;
            IsSearch = true;
            ShowHeader = true;
            ShowHelp = false;
            IsShowHelpOpen = false;
            PopupClose = false;
            Value = "0";
            IsModalDialog = false;
            Style = false;
            CanApplyEnable = true;
            CanApplyAllEnable = false;
        }

        [ConfigXMLField("target")]
        public string Target { get; set; }

        [ConfigXMLField("style")]
        public bool Style { get; set; }

        [ConfigXMLField("showHelp")]
        public bool ShowHelp { get; set; }

        [ConfigXMLField("isShowHelpOpen")]
        public bool IsShowHelpOpen { get; set; }

        [ConfigXMLField("showHeader")]
        public bool ShowHeader { get; set; }

        [ConfigXMLField("popupClose")]
        public bool PopupClose { get; set; }

        [ConfigXMLField("contextMenu")]
        public string ContextMenu { get; set; }

        [ConfigXMLField("loadAckAll")]
        public bool LoadAckAll { get; set; }

        [ConfigXMLField("isSearch")]
        public bool IsSearch { get; set; }

        /// <summary>
        /// LoadOnStartup and CanClose are absent from the constructor, so both start false.
        /// </summary>
        [ConfigXMLField("loadOnStartup")]
        public bool LoadOnStartup { get; set; }

        [ConfigXMLField("standardOperations")]
        public bool IncludeStandardOperations { get; set; }

        [ConfigXMLField("canSubscribe")]
        public bool CanSubscribe { get; set; }

        [ConfigXMLField("canPrint")]
        public bool CanPrint
        {
            get;
            set;
        }

        [ConfigXMLField("canClose")]
        public bool CanClose { get; set; }

        [ConfigXMLField("canSave")]
        public bool CanSave { get; set; }

        [ConfigXMLField("isReadAsync")]
        public bool IsReadAsync { get; set; }

        [ConfigXMLField("isWriteAsync")]
        public bool IsWriteAsync { get; set; }

        /// <summary>
        /// An integer with no range check; it defaults to 0.
        /// </summary>
        [ConfigXMLField("updateInterval")]
        public int UpdateInterval { get; set; }

        [ConfigXMLField("syncDataOnLoad")]
        public bool SyncDataOnLoad { get; set; }

        [ConfigXMLField("widgetType")]
        public string WidgetType { get; set; }

        [ConfigXMLField("isModalDialog")]
        public bool IsModalDialog { get; set; }

        [ConfigXMLField("closeDescription")]
        public string CloseDescription { get; set; }

        /// <summary>
        /// Unlike DeviceDefinition's accessors, it calls GetElement without a ContainsElement
        /// check, and a View child of another type gives null through the as cast.
        /// </summary>
        public ViewDefinition View
        {
            get
            {
                return GetElement("View") as ViewDefinition;
            }
        }

        [ConfigXMLField("canApplyEnable")]
        public bool CanApplyEnable { get; set; }

        [ConfigXMLField("canApplyAllEnable")]
        public bool CanApplyAllEnable { get; set; }
    }
}
