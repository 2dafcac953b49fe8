/*
 * Derives from ControlDefinition, not WaveControlDefinition, and sets TypeOf to "WaveRadioButton".
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WaveRadioButtonDefinition:ControlDefinition
    {
        public WaveRadioButtonDefinition()
        {
            TypeOf = "WaveRadioButton";
        }
    }
}
