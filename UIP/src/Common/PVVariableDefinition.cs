using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// PVVariableDefinition Class.
    /// </summary>
    /// <remarks>
    /// <para>A definition for SupCodeVariable</para>
    /// </remarks>
    /// <seealso href="Fdi.Common/UIP.Configuration.ElementDefinition.html">UIP.Configuration.ElementDefinition</seealso>
    [Serializable]
    public class PVVariableDefinition : EnumVariableDefinition
    {
    }
}
