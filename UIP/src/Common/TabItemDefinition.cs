using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// TabItemDefinition
    /// </summary>
    /// <remarks>
    /// <para>To Create and Customize <see cref="TabItem"/> widget.</para>
    /// </remarks>
    [Serializable]
    public class TabItemDefinition : ControlDefinition
    {
        public TabItemDefinition()
        {
            // Header template styling stays off unless headerTemplateStyle is set true.
            HeaderTemplateStyle = false;
        }

        [ConfigXMLField("headerTemplateStyle")]
        public bool HeaderTemplateStyle { get; set; }
    }
}
