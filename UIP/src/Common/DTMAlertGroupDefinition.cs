using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// DTMAlertGroupDefinition
    /// </summary>
    /// <remarks>
    /// <para>Definition for DTMAlertGroup</para>
    /// </remarks>
    [Serializable]
    public class DTMAlertGroupDefinition : WidgetDefinition
    {
    }
}
