using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UIP.Client;
using UIP.Data;

namespace UIP.Controls
{
    /// <summary>
    /// Marks the entry the user picked but has not yet written (the data item is hot and the entry
    /// differs from the device value) with the light yellow used for edited values. Every other
    /// entry keeps the default style. SelectControl builds a new selector whenever the item
    /// changes, so the choice follows the current state.
    /// </summary>
    public class ComboBoxItemStyleSelector : StyleSelector
    {
        public EnumDataItem DataItem { get; set; }

        public ComboBox Combo { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            EnumItem enumItem = item as EnumItem;
            if (DataItem == null || enumItem == null || !DataItem.IsHot || !enumItem.Equals(DataItem.GetCurrentDataItem()))
            {
                return base.SelectStyle(item, container);
            }

            if (DataItem.DeviceValue != null && enumItem.Value != null && enumItem.Value.ToString() == DataItem.DeviceValue.ToString())
            {
                return base.SelectStyle(item, container);
            }

            Style style = new Style(typeof(ComboBoxItem));
            if (Combo != null && Combo.ItemContainerStyle != null)
            {
                style.BasedOn = Combo.ItemContainerStyle;
            }
            style.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, (Brush)new BrushConverter().ConvertFrom("#FFFF80")));
            return style;
        }
    }
}
