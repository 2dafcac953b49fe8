/*
 * ElementDefinition subtype that declares no members of its own.
 */
using System;
using UIP.Configuration;


namespace UIP.Common
{
    [Serializable]
    public class UpDownGroupDefinition : ElementDefinition
    {
        public UpDownGroupDefinition()
            : base()
        {
 
        }
    }
}
