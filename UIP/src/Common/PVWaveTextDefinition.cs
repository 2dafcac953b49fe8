/*
 * Wave control definition that turns ShowUnit on and leaves TypeOf to its base.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class PVWaveTextDefinition:WaveControlDefinition
    {
        public PVWaveTextDefinition()
        {
            ShowUnit = true;
        }
    }
}
