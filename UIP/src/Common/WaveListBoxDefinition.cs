/*
 * A wave list box definition that adds nothing to WaveControlDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WaveListBoxDefinition : WaveControlDefinition
    {
    }
}
