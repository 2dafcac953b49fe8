/*
 * Serializable control definition adding no members to ControlDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class HyperLinkDefinition : ControlDefinition
    {
        public HyperLinkDefinition()
        {
        }
    }
}
