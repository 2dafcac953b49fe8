/*
 * Column definition subclass keeping ColumnDefinition's default width of 800.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]

    public class TableColumnWidgetDefinition : ColumnDefinition
    {
        public TableColumnWidgetDefinition()
        {
        }
    }


}
