/*
 * Control definition whose constructor, after the base one, sets Name to "Body".
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class TabBodyDefinition : ControlDefinition
	{
        public TabBodyDefinition() : base()
        {
            Name = "Body";
        }
	}
}
