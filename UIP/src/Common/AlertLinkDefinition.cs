using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// AlertLinkDefinition
    /// </summary>
    /// <remarks>
    /// <para>Defines the widget link of an alert.</para>
    /// </remarks>
    [System.Serializable]
    public class AlertLinkDefinition : ElementDefinition
    {
        /// <summary>
        /// Read from the link attribute, although the property is named WidgetLink.
        /// </summary>
        [ConfigXMLField("link")]
        public string WidgetLink{ get; set; }

    }
}
