using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// AlertConditionsDefinition
    /// </summary>
    /// <remarks>
    /// <para>Defines the definition for AlertConditions.</para>
    /// </remarks>
    [System.Serializable]
    public class AlertConditionsDefinition : ElementDefinition
    {
    }
}
