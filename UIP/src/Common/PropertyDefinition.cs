using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// Property contains system wide configuration. See PropertiesSection for details
    /// </summary>
    [Serializable]
    public class PropertyDefinition : ElementDefinition
    {

    }
}
