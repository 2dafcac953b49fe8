/*
 * A wave option set definition that adds nothing to WaveControlDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WaveOptionSetDefinition : WaveControlDefinition
    {     


    }
}
