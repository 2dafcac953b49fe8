/*
 * Serializable ControlDefinition subtype with no members beyond its base.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class TotalizerAssignmentDefinition : ControlDefinition
    {
        public TotalizerAssignmentDefinition()
            : base()
        {
        }
    }
}
