/*
 * Wave control definition setting TypeOf to "WaveSelect" and leaving ShowUnit to its base.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WaveSelectDefinition:WaveControlDefinition
    {
        public WaveSelectDefinition()
        {
            TypeOf = "WaveSelect";
        }
    }
}
