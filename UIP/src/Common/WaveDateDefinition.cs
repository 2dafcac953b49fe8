/*
 * Wave control definition that shows the unit and sets TypeOf to "WaveDate".
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WaveDateDefinition:WaveControlDefinition
    {
        public WaveDateDefinition()
        {
            ShowUnit = true;
            TypeOf = "WaveDate";
        }
    }
}
