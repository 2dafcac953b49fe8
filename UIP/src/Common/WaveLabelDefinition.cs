/*
 * Wave control definition that only turns ShowUnit on, so TypeOf comes from its base.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WaveLabelDefinition:WaveControlDefinition
    {
        public WaveLabelDefinition()
        { 
            ShowUnit = true;
         }
    }
}
