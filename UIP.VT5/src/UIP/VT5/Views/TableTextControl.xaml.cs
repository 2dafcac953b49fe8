using System.Windows.Controls;
using System.Windows.Data;
using UIP.Controls;

namespace UIP.VT5.Views
{
    /// <summary>
    /// An editable cell: a text box bound both ways to the text of its data item. An entry
    /// reaches the item (as a user value, which makes it hot) when the box loses focus; a new
    /// item value shows at once.
    /// </summary>
    public partial class TableTextControl : DataControl
    {
        public TableTextControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base binds DataItem from Definition.DataItem; without an item the box stays empty.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Enabled = Definition.Enabled;

            if (Definition.Width != -1)
            {
                Text.Width = Definition.Width;
            }

            if (DataItem != null)
            {
                Binding binding = new Binding("Text");
                binding.Source = DataItem;
                binding.Mode = BindingMode.TwoWay;
                binding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
                Text.SetBinding(TextBox.TextProperty, binding);
            }
        }
    }
}
