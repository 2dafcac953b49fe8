using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// AlertActionsDefinition
    /// </summary>
    /// <remarks>
    /// <para>Defines the definition for AlertActions.</para>
    /// </remarks>
    [System.Serializable]
    public class AlertActionsDefinition : ElementDefinition
    {
    }
}
