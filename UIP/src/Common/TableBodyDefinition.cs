/*
 * Control definition that presets Name to "Body" after the base constructor runs.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class TableBodyDefinition : ControlDefinition
    {
        public TableBodyDefinition() : base()
        {
            Name = "Body";
        }
    }
}
