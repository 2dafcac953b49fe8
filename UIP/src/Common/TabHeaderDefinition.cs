/*
 * Control definition whose constructor, after the base one, sets Name to "Header".
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class TabHeaderDefinition  : ControlDefinition
    {
        public TabHeaderDefinition() : base()
        {
            Name = "Header";
        }
	}
}
