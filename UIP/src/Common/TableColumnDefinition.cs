using System;
namespace UIP.Common
{

    /// <summary>
    /// TableColumnDefinition
    /// </summary>
    [System.Serializable]
    public class TableColumnDefinition : ControlDefinition
    {
        /// <summary>
        /// The Style
        /// </summary>
        [Configuration.ConfigXMLField("style")]
        public string Style
        {
            // Style and WidthType are free strings held as written; both start null unless
            // assigned.
            get;
            set;
        }

        /// <summary>
        /// The WidthType
        /// </summary>
        [Configuration.ConfigXMLField("widthType")]
        public string WidthType
        {
            get;
            set;
        }

        /// <summary>
        /// The column's header control is built but not shown.
        /// </summary>
        [Configuration.ConfigXMLField("noTitle")]
        public bool NoTitle
        {
            get;
            set;
        }
    }
}
