/*
 * Serializable subclass of WaveControlDefinition that adds no members.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WaveListDefinition : WaveControlDefinition
    {
        public WaveListDefinition()
        {
        }
    }
}
