using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// TabWidgetDefinition
    /// </summary>
    /// <remarks>
    /// <para>To Create and Customize <see cref="TabWidget"/> widget.</para>
    /// </remarks>
    [Serializable]
    public class TabWidgetDefinition : WidgetDefinition
    {
    }
}
