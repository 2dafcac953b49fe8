/*
 * Serializable subclass of WaveLabelDefinition that adds no members.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class GradientWaveLabelDefinition : WaveLabelDefinition
    {
        public GradientWaveLabelDefinition()
        {
        }
    }
}
