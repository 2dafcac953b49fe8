/*
 * Unit data item whose constructor sets TypeOf to "SpecialViscosityUnitDataItem"; UpdateOnWrite
 * stays true, as the base constructor already sets.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class SpecialViscosityUnitDataItemDefinition : UnitDataItemDefinition
    {
        public SpecialViscosityUnitDataItemDefinition()
            : base()
        {
            TypeOf = "SpecialViscosityUnitDataItem";
            UpdateOnWrite = true;
        }
    }
}
