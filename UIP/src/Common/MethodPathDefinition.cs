/*
 * Adds no members; all state comes from ElementDefinition.
 */
using System;
using UIP.Configuration;


namespace UIP.Common
{
    [Serializable]
    public class MethodPathDefinition : ElementDefinition
    {
        public MethodPathDefinition() : base()
        {
        }
    }
}
