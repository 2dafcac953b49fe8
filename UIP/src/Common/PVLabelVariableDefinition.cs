/*
 * A PV label variable definition that takes every field from EnumVariableDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class PVLabelVariableDefinition : EnumVariableDefinition
    {
    }
}
