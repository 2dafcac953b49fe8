/*
 * Runs a combo box bound to an enumeration data item, laid out as Plain, Wave or Line. Initialize
 * reads the definition, fills the list with the item's visible entries, sizes and places the
 * control and subscribes to the data item. A user pick flows through Combo_SelectionChanged into
 * the data item's user value and hot flag, and is written back through the Controller when
 * AutoWrite is set. Data item changes come in on any thread and are replayed on the UI thread by
 * DataItem_PropertyChanged. UpdateComboItems recolours the generated item containers to mark the
 * entry that matches the device value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using UIP.Common;
using UIP.Configuration;
using UIP.Data;
using UIP.Client;

namespace UIP.Controls
{
    public partial class SelectControl : DataControl
    {
        public event SelectionChangedDelegate SelectionChanged;

        /// <summary>
        /// The selected entry as the combo holds it, which is normally an EnumItem from the data
        /// item's enumeration.
        /// </summary>
        public object SelectedItem
        {
            get { return Combo.SelectedItem; }
        }

        /// <summary>
        /// Rebuilt by SetStyleSelector whenever the data item or its device value changes, so the
        /// selector always carries the current data item and combo.
        /// </summary>
        private ComboBoxItemStyleSelector _StyleSelector = new ComboBoxItemStyleSelector();

        public SelectControl()
        {
            InitializeComponent();
            // Plain is only the starting layout; Initialize replaces it with the layout that
            // matches the definition's type.
            ControlType = ControlStyle.Plain;
        }

        public override void OnCultureChanged(string culture)
        {
            base.OnCultureChanged(culture);
            // The label keys are the same, but their resolved text depends on the culture, so the
            // label is rebuilt.
            ApplyLabels();
        }

        /// <summary>
        /// A new selector instance is assigned each time, which hands the combo a different
        /// ItemContainerStyleSelector value. DataItem is passed as EnumDataItem, so it is null for
        /// any other kind of data item.
        /// </summary>
        protected void SetStyleSelector()
        {
            _StyleSelector = new ComboBoxItemStyleSelector();
            _StyleSelector.DataItem = this.DataItem as EnumDataItem;
            _StyleSelector.Combo = Combo;
            this.Combo.ItemContainerStyleSelector = _StyleSelector;
        }

        /// <summary>
        /// Detaches from the data item and the combo's events so they no longer hold this control,
        /// then lets the base class finish disposing.
        /// </summary>
        protected override void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (this.DataItem != null)
                {
                    this.DataItem.PropertyChanged -= DataItem_PropertyChanged;
                }

                this.Combo.DropDownOpened -= Combo_DropDownOpened;
                this.Combo.DataContextChanged -= Combo_DataContextChanged;
                this.Combo.SelectionChanged -= Combo_SelectionChanged;
            }

            base.Dispose(disposable);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Keeps the definition's Name in step with the control's Name when the Name property
            // changes.
            if (e.Property.Name == "Name" && this.Definition != null)
            {
                Definition.Name = e.NewValue as string;
            }
            if (e.NewValue != null && e.Property.Name == "ControlType")
            {
                if (e.NewValue.ToString() == "Plain")
                {
                    Definition = this.Definition as SelectDefinition;                    
                }
                else if (e.NewValue.ToString() == "Wave")
                {
                    Definition = this.Definition as WaveSelectDefinition;
                  
                }
                else if (e.NewValue.ToString() == "Line")
                {
                    Definition = this.Definition as LineSelectDefinition;
                   
                }
            }
        }

        /// <summary>
        /// Picks the definition class from the current layout style and copies the control's name,
        /// label, enabled and visible state into it.
        /// </summary>
        public override ControlDefinition CreateControlDefinition()
        {
            ControlDefinition controlDefinition = null;
            switch (ControlType)
            {
                case ControlStyle.Line:
                    controlDefinition = new LineSelectDefinition();
                    break;
                case ControlStyle.Wave:
                    controlDefinition = new WaveSelectDefinition();
                    break;
                case ControlStyle.Plain:
                    controlDefinition = new SelectDefinition();
                    break;
            }
            controlDefinition.Name = ControlName;
            controlDefinition.Label = ControlLabel;
            controlDefinition.Enabled = Enabled;
            controlDefinition.Visible = Visible;
            return controlDefinition;
        }

        /// <summary>
        /// Chooses the grid placement for the current layout; each Set*Style method places Label
        /// and Combo in the control's grid.
        /// </summary>
        protected override void ApplyControlState()
        {
            switch (ControlType)
            {
                case ControlStyle.Line:
                    {
                        SetLineStyle();
                        break;
                    }
                case ControlStyle.Wave:
                    {
                        SetWaveStyle();
                        break;
                    }
                case ControlStyle.Plain:
                    {
                        SetPlainStyle();
                        break;
                    }
            }
        }

        private delegate void SetWidthDelegate(int width);
        /// <summary>
        /// Safe to call from any thread. Off the UI thread it calls itself again through a
        /// synchronous Dispatcher.Invoke, so the width is already set when the call returns.
        /// Combotext and SetEditable below work the same way.
        /// </summary>
        public void SetWidth(int width)
        {
            if (this.Dispatcher.CheckAccess())
            { Combo.Width = (double)width; }
            else
            { this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetWidthDelegate(SetWidth), width); }
        }

        private delegate void SetCombotextDelegate(string text);
        public void Combotext(string text)
        {
            if (this.Dispatcher.CheckAccess())
            { Combo.Text = text; }
            else
            { this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetCombotextDelegate(Combotext), text); }
        }

        private delegate void SetIsEditableDelegate(bool IsEditable);

        public void SetEditable(bool IsEditable)
        {
            // The flag is passed straight to IsReadOnly as given.
            if (this.Dispatcher.CheckAccess())
            { Combo.IsReadOnly = IsEditable; }
            else
            { this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetIsEditableDelegate(SetEditable), IsEditable); }
        }
        
        /// <summary>
        /// Order matters. When there is no data item the method returns after setting the enabled
        /// state, so no list, handler, layout or width is applied. The layout type is set before
        /// the width so that the Plain default width check sees the final style.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.Enabled = Definition.Enabled;
            this.Combo.IsEnabled = Definition.Enabled;
            if (DataItem == null)
            {
                return;
            }
            SetStyleSelector();
            // The visible items of the enumeration, followed as it changes; the selection is
            // bound to the item's value in the XAML.
            EnumDataItem enumDataItem = DataItem as EnumDataItem;
            if (enumDataItem != null)
            {
                Combo.ItemsSource = new ListCollectionView(enumDataItem.Enumeration) { Filter = EI => ((EnumItem)EI).EnumItemDefinition.Visible };
            }
            // The Description is a resource key; its resolved text becomes the tooltip and is also
            // sent to the Controller's help display.
            if (!string.IsNullOrEmpty(Definition.Description))
            {
                this.Combo.ToolTip = Controller.ResourceProvider.GetString(Definition.Description);
                Controller.ShowControlHelp(Controller.ResourceProvider.GetString(Definition.Description));
            }


            // Dispose removes this handler. Initialize attaches it every time it runs.
            this.DataItem.PropertyChanged += DataItem_PropertyChanged;
            if (!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                string[] margin = Definition.Margin.Split(',');
                this.Margin = new System.Windows.Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]), Convert.ToDouble(margin[3]));
            }
            // Derives the layout from the definition's runtime type, and the first matching test
            // wins. A definition of none of these types keeps the layout that was already set.
            if (Definition is UIP.Common.WaveSelectDefinition)
            {
                ControlType = ControlStyle.Wave;
            }
            else if (Definition is UIP.Common.LineSelectDefinition)
            {
                ControlType = ControlStyle.Line;
            }
            else if (Definition is UIP.Common.SelectDefinition)
            {
                ControlType = ControlStyle.Plain;
            }
            // A width of -1 means not set. Wave and Line then get 200 and Plain gets 110, because
            // the next test overrides the 200. An explicit width such as 150 is used for all three
            // layouts.
            if (Definition.Width != -1)
            {
                Combo.Width = Definition.Width;
            }
            else
            {
                Combo.Width = 200;
            }
            if (ControlType == ControlStyle.Plain && Definition.Width == -1)
            {
                Combo.Width = 110;
            }

            var lineSelectDefinition = Definition as LineSelectDefinition;
            if (lineSelectDefinition != null && lineSelectDefinition.SetDefaultValue)
            {
                Combo.SelectedIndex = 0;
            }

            // The control is its own binding source, so the XAML bindings resolve against the
            // control's properties rather than directly against the data item.
            DataContext = this;
            Combo.TabIndex = Device.ControlFactory.GetTabOrder();
            Combo.IsTabStop = true;
        }

        protected override void ApplyLabels()
        {
            // Falls back to the data item's own label key when the definition gives none. With a
            // PrefixLabel the text becomes the resolved prefix, then the Delimiter, then the
            // resolved label.
            string labelKey = string.IsNullOrEmpty(Definition.Label) && DataItem != null ? DataItem.Definition.Label : Definition.Label;
            string labelPrefixKey = string.Empty;
            if (!string.IsNullOrWhiteSpace(Definition.PrefixLabel))
            {
                labelPrefixKey += Device.ResourceProvider.GetString(Definition.PrefixLabel);
                labelPrefixKey += this.Definition.Delimiter;
            }
            labelPrefixKey += Device.ResourceProvider.GetString(labelKey);
            SetLabelText(labelPrefixKey);
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Puts the label on row 0 across columns 1 and 2, and the combo under it on row 2, with a
        /// fixed 180-wide label.
        /// </summary>
        private void SetWaveStyle()
        {
            Label.Width = 180;
            Label.Margin = new Thickness(4, 0, 0, 0);
            Grid.SetColumn(Label, 1);
            Grid.SetRow(Label, 0);
            Grid.SetColumnSpan(Label, 2);
            Grid.SetColumn(Combo, 1);
            Grid.SetRow(Combo, 2);
        }

        /// <summary>
        /// Puts the label in column 0 and the combo in column 2 of the same row.
        /// </summary>
        private void SetLineStyle()
        {
            Grid.SetColumn(Label, 0);
            Grid.SetRow(Label, 0);
            Grid.SetColumn(Combo, 2);
            Grid.SetRow(Combo, 0);
        }

        /// <summary>
        /// Hides the label and stretches the combo over columns 1 to 3 of row 0.
        /// </summary>
        private void SetPlainStyle()
        {
            Label.Visibility = Visibility.Collapsed;
            Grid.SetColumn(Combo, 1);
            Grid.SetRow(Combo, 0);
            Grid.SetColumnSpan(Combo, 3);
            Grid.SetRow(Combo, 0);
        }

        /// <summary>
        /// Runs synchronously on the UI thread. It clears and rebuilds the enumeration, then sets
        /// the value of the first rebuilt entry through SetManualValue.
        /// </summary>
        public void RefereshEnumItems()
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    EnumDataItem dataitem = this.DataItem as EnumDataItem;
                    if (dataitem != null)
                    {
                        dataitem.RemoveAllEnumItems();
                        dataitem.RefreshEnumItems();
                        dataitem.SetManualValue(dataitem.Enumeration[0].Value, false);
                    }
                }
                ));
        }

        /// <summary>
        /// Only containers that have been generated can be recoloured, because ContainerFromItem
        /// returns null for the rest. For that reason it also runs when the drop-down opens. Errors
        /// are logged and not rethrown.
        /// </summary>
        protected void UpdateComboItems()
        {
            try
            {
                foreach (EnumItem item in Combo.Items)
                {
                    string itemName = item.Name;
                    ComboBoxItem cbi = (ComboBoxItem)Combo.ItemContainerGenerator.ContainerFromItem(item);
                    if (cbi != null && DataItem.DeviceValue != null)
                    {
                        // A device value is treated as boolean if the data type is "bool" or the
                        // value reads "true" or "false". An item then matches if its value is
                        // either the word or its digit. For example, device value "True" makes
                        // "true" or "1" match, and any other device value makes "false" or "0"
                        // match.
                        if (DataItem.Definition.DataType.ToLower() == "bool" || DataItem.DeviceValue.ToString().ToLower() == "true" || DataItem.DeviceValue.ToString().ToLower() == "false")
                        {
                            string valueCompare = "false"; short valueCompareShortVal = 0;
                            if (DataItem.DeviceValue.ToString().ToLower() == "1" || DataItem.DeviceValue.ToString().ToLower() == "true")
                            {
                                valueCompare = "true"; valueCompareShortVal = 1;
                            }
                            if (item.Value.ToString().ToLower() == valueCompare.ToLower() || item.Value.ToString().ToLower() == valueCompareShortVal.ToString().ToLower())
                            {
                                cbi.Background = new SolidColorBrush(Colors.White);
                                if (!Definition.IsDynamic)
                                {
                                    continue;
                                }
                            }
                        }
                        else if (item.Value.ToString() == DataItem.DeviceValue.ToString())
                        {
                            cbi.Background = new SolidColorBrush(Colors.White);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("failed to Update ComboBox", ex);
            }
        }

        /// <summary>
        /// Used for editable combos. A typed text that differs from the device value, compared
        /// after trimming, marks the item hot. The text is then pushed into the data item and the
        /// list is rebuilt as a plain list of the visible entries. The text is captured first and
        /// written back after the list is replaced.
        /// </summary>
        private void UpdateComboItemSource()
        {
            try
            {
                if (DataItem.DeviceValue == null)
                { return; }
                string value = Combo.Text;
                if (DataItem.DeviceValue.ToString().Trim() == Combo.Text.Trim())
                    DataItem.IsHot = false;
                else
                    DataItem.IsHot = true;
                Combo.ForceCursor = true;
                EnumDataItem enumDataItem = this.DataItem as EnumDataItem;
                if (enumDataItem != null)
                {
                    enumDataItem.SetDataItemValue(value);
                    this.Combo.ItemsSource = enumDataItem.Enumeration.Where(EI => EI.EnumItemDefinition.Visible).ToList();
                    Combo.Text = value;
                    Combo.ForceCursor = true;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed to Update Combox Item source in EditableSelectControl", ex);
            }
        }

        /// <summary>
        /// Always runs on the UI thread, called through DataItem_PropertyChanged.
        /// </summary>
        private void ProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataItem dataItem = sender as DataItem;
            if (dataItem == null || Definition == null)
            { return; }

            // With nothing selected and IsDefault set, the first entry is selected and the item is
            // not treated as a pending user change.
            if (Combo.SelectedIndex < 0)
            {
                if (Definition.IsDefault)
                {
                    Combo.SelectedIndex = 0;
                    dataItem.IsHot = false;
                }
            }

            // Enumeration and Value changes are left to the bindings. Visible is mirrored onto the
            // control. Any other property, such as a new device value, rebuilds the style
            // selector.
            switch (e.PropertyName)
            {
                case "Enumeration":
                case "Value":
                    break;
                case "Visible":
                    Visible = dataItem.Visible;
                    break;
                default:
                    SetStyleSelector();
                    break;
            }
        }

        /// <summary>
        /// The data item may raise PropertyChanged off the UI thread. Dispatcher.Invoke blocks
        /// until ProcessPropertyChanged has run on the UI thread, and any exception is logged
        /// instead of reaching the data item.
        /// </summary>
        private void DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                Dispatcher.Invoke(new PropertyChangedEventHandler(ProcessPropertyChanged), sender, e);
            }
            catch (Exception ex)
            {
                Log.Error("Exception Captured", ex);
            }            
        }

        private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null || comboBox.SelectedItem == null)
            {
                return;
            }
            // The DataItem cast below expects an EnumDataItem when a data item is set.
            var currentEnumItem = ((sender as ComboBox).SelectedItem as EnumItem);
            if (DataItem != null)
            {
                EnumItem enumItem = ((EnumDataItem)DataItem).GetCurrentDataItem();
                // A pick that differs from the data item's current entry becomes the user value
                // and marks the item hot. Selecting the entry it already holds changes nothing.
                if (currentEnumItem != null && currentEnumItem != enumItem)
                {
                    this.DataItem.SetUserValue(currentEnumItem);
                    this.DataItem.IsHot = true;
                }
                // Selecting back to the device value clears the hot flag. For example, with device
                // value "2", picking the entry with Value 3 leaves the item hot, and picking the
                // entry with Value 2 again clears it.
                if (currentEnumItem != null
                              && this.DataItem.DeviceValue != null
                              && this.DataItem.DeviceValue.ToString().Equals(currentEnumItem.Value.ToString()) && DataItem.IsHot == true)
                {
                    this.DataItem.IsHot = false;
                }
            }

            // Only a settled, non-hot value on a dynamic definition flags the data item as dynamic
            // data.
            if (DataItem != null && !DataItem.IsHot)
            {
                if (DataItem != null && this.Definition.IsDynamic)
                {
                    DataItem.IsDynamicData = true;
                }
            }
            UpdateComboItems();
            // With AutoWrite the value is written at once and a refresh is started. Only the
            // refresh call is wrapped, so a failing WriteItem propagates.
            if (this.Definition != null && Definition.AutoWrite && DataItem != null)
            {
                Controller.WriteItem(this.DataItem);

                try
                {
                    Controller.RefreshAsync();
                }
                catch (Exception ex)
                {
                    Log.Error("Exception Captured", ex);
                }                
            }
            // Subscribers are notified last, after the data item, the colours and any write have
            // been updated.
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }

        private void Combo_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateComboItems();
        }

        /// <summary>
        /// When the item is not hot and not a device item, its current value is adopted as the
        /// device value before recolouring, so the entry that is already held is the one that gets
        /// marked.
        /// </summary>
        private void Combo_DropDownOpened(object sender, EventArgs e)
        {
            if (DataItem != null)
            {
                if (!this.DataItem.IsHot && !DataItem.IsDeviceItem)
                {
                    this.DataItem.DeviceValue = this.DataItem.Value;
                    SetStyleSelector();
                }
                UpdateComboItems();
                if (this.DataItem.Definition.IsEditable)
                {
                    UpdateComboItemSource();
                }
            }

        }
    }
}
