/*
 * Serializable layout definition whose constructor sets its Name to "UI".
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class UIDefinition:LayoutDefinition
    {
        public UIDefinition()
        {
           Name = "UI";
         }
    }
}
