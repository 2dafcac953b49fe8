/*
 * Control definition that presets Name to "Header" after the base constructor runs.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class TableHeaderDefinition : ControlDefinition
    {
        public TableHeaderDefinition() : base()
        {
            Name = "Header";
        }
    }
}
