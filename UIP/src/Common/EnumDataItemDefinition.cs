/*
 * An FDADataItemDefinition subtype adding no members; UnitDataItemDefinition builds on it.
 */
using System;
using UIP.Configuration;
namespace UIP.Common
{
    [Serializable]
    public class EnumDataItemDefinition : FDADataItemDefinition
    {
        public EnumDataItemDefinition()
            : base()
        {
        }
    }
}
