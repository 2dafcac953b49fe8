using System;
using uFdiUIP.Core;

namespace FSx4xx_MV_Calculations_UIP.Control
{
    /// <summary>
    /// The definition MVCalculations needs to start; it has no settings of its own.
    /// </summary>
    [Serializable]
    public class MVCalculationsDefinition : ControlDefinition
    {
    }
}
