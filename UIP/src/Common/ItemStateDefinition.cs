using System;

using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// Item state class - used for representing state of the items
    /// </summary>
    [Serializable]
    public class ItemStateDefinition:StateDefinition
    {
    }

}
