/*
 * A wave progress bar definition that adds nothing to WaveControlDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WaveProgressBarDefinition: WaveControlDefinition
    { 
    }
}
