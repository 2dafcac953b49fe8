/*
 * Enum data item whose constructor enables UpdateOnWrite, so the totalizer and special viscosity
 * items start with it on too.
 */
using System;
using UIP.Configuration;
namespace UIP.Common
{
    [Serializable]
    public class UnitDataItemDefinition : EnumDataItemDefinition
	{
        public UnitDataItemDefinition()
            : base()
        {
            UpdateOnWrite = true;
        }
    }
}
