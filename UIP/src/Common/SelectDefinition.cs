/*
 * Serializable base for select controls; it adds nothing to ControlDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class SelectDefinition : ControlDefinition
    {
        public SelectDefinition()
        {
        }
    }
}
