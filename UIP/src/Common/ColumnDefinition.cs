/*
 * Serializable column definition with an integer width.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ColumnDefinition : ElementDefinition
    {
        public ColumnDefinition()
        {
            // Width starts at 800 until configuration changes it.
            Width = 800;
        }

        [ConfigXMLField("width")]
        public int Width
        {
            get;
            set;
        }
    }
}
