using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// ToolBarItemDefinition
    /// </summary>
    /// <remarks>
    /// <para>Defines a ToolBarItemDefinition that defines a ToolBarItem.</para>
    /// </remarks>
    /// <seealso href="UIP.Configuration.ElementDefinition">UIP.Configuration.ElementDefinition</seealso>
    [Serializable]
    public class ToolBarItemDefinition : MenuDefinition
    {
    }
}
