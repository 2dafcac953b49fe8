/*
 * Enum variable whose constructor, after the base one, sets TypeOf to "PVUnitVariable" and enables
 * UpdateOnWrite.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class PVUnitVariableDefinition : EnumVariableDefinition
    {
        public PVUnitVariableDefinition() : base()
        {
            TypeOf = "PVUnitVariable";
            UpdateOnWrite = true;
        }
    }
}
