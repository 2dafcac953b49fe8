using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// ToolBarGroupDefinition
    /// </summary>
    /// <remarks>
    /// <para>Defines a ToolBarGroupDefinition that defines a ToolBarGroup.</para>
    /// </remarks>
    /// <seealso href="UIP.Configuration.ElementDefinition">UIP.Configuration.ElementDefinition</seealso>
    [Serializable]
    public class ToolBarGroupDefinition : MenuGroupDefinition
    {

    }
}
