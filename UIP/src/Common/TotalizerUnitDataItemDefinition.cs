/*
 * Unit data item that sets TypeOf to "TotalizerUnitVariable"; UpdateOnWrite stays true from
 * UnitDataItemDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class TotalizerUnitDataItemDefinition : UnitDataItemDefinition
    {
        public TotalizerUnitDataItemDefinition()
            : base()
        {
            TypeOf = "TotalizerUnitVariable";
        }
    }
}
