/*
 * Wave control definition with TypeOf "Text" and ShowUnit on, overriding whatever its base set.
 */
using System;
namespace UIP.Common
{
    [Serializable]
    public class WaveTextDefinition:WaveControlDefinition
    {
        public WaveTextDefinition()
        {
            TypeOf = "Text";
            ShowUnit = true;
        }
    }
}
