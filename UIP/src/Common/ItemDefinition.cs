/*
 * An item definition that adds nothing to the ElementDefinition configuration fields.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ItemDefinition : ElementDefinition
    {

    }
}
