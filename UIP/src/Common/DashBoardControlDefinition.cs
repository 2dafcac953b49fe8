using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// DashBoardControlDefinition
    /// </summary>
    /// <remarks>
    /// <para>Defines a DashBoardControlDefinition that defines a DashBoard control.</para>
    /// </remarks>
    /// <seealso href="UIP.Configuration.ElementDefinition">UIP.Configuration.ElementDefinition</seealso>
    [Serializable]
    public class DashBoardControlDefinition : MenuDefinition
    {
    }
}
