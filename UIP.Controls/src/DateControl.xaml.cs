/*
 * Hosts a date picker named Date inside a grid and keeps it in step with a date data item.
 * Initialize derives the layout style from the definition's type, applies the background, width
 * and localized tooltip, places the picker in the grid, makes the control its own data context and
 * subscribes to the data item's property changes. The keyboard and text-input handlers mark the
 * data item hot when the user edits. When IsHot turns false, the picker's colours are reset to
 * white on the UI thread. Selected dates are written back to the DateDataItem, either as the
 * initial current value or as a user value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UIP.Core;
using UIP.Common;
using UIP.Data;
using System.ComponentModel;
using System.Windows.Media;

namespace UIP.Controls {
    /// <summary>
    /// Interaction logic for DateControl.xaml
    /// </summary>
    public partial class DateControl : DataControl {
        /// <summary>
        /// Set by Date_KeyDown and read by Date_KeyUp, so a V released after a Ctrl key down still
        /// counts as a paste.
        /// </summary>
        public bool IsControlKeyDown { get; set; }

        public DateControl() {
            InitializeComponent();
        }

        public override bool Enabled {
            get { return Date.IsEnabled; }
            set {
                // Date is owned by the dispatcher thread, so a call from another thread is
                // marshalled there with a blocking Invoke; the getter reads Date directly.
                if ( !this.Dispatcher.CheckAccess() ) {
                    this.Dispatcher.Invoke(new Action(() => {
                        Date.IsEnabled = value;
                    }));
                }
                else {
                    Date.IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// Builds a definition whose concrete type matches ControlType, the reverse of the mapping
        /// in Initialize, then copies the name, label and current enabled and visible state into
        /// it.
        /// </summary>
        public override ControlDefinition CreateControlDefinition() {
            ControlDefinition definition = null;

            switch ( ControlType ) {
                case ControlStyle.Line:
                    definition = new LineDateDefinition();
                    break;
                case ControlStyle.Wave:
                    definition = new WaveDateDefinition();
                    break;
                case ControlStyle.Plain:
                    definition = new DateDefinition();
                    break;
            }

            definition.Name = ControlName;
            definition.Label = ControlLabel;
            definition.Enabled = this.Enabled;
            definition.Visible = this.Visible;
            return definition;
        }

        /// <summary>
        /// Places Date in the hosting grid's cell for the current style; Initialize calls this only
        /// after ControlType has been derived from the definition.
        /// </summary>
        protected override void ApplyControlState() {
            switch ( ControlType ) {
                case ControlStyle.Line:
                    SetLineStyle();
                    break;
                case ControlStyle.Wave:
                    SetWaveStyle();
                    break;
                case ControlStyle.Plain:
                    SetPlainStyle();
                    break;
            }
        }

        public override void Initialize() {
            base.Initialize();
            InitializeConverter();

            // The specific definition types are tested before DateDefinition, so the first match
            // picks the style; a definition matching none leaves ControlType unchanged.
            if ( Definition is WaveDateDefinition ) {
                ControlType = ControlStyle.Wave;
            }
            else if (Definition is LineDateDefinition )
            {
                ControlType = ControlStyle.Line;
            }
            else if (Definition is DateDefinition)
            {
                ControlType = ControlStyle.Plain;
            }

            // BrushConverter parses the string, so colour forms such as "#FF336699" or a named
            // colour like "White" are accepted.
            if (!string.IsNullOrEmpty(Definition.Background)) {
                BrushConverter converter = new BrushConverter();
                Brush brush = (Brush)converter.ConvertFrom(Definition.Background);
                Date.Background = brush;
            }
            // A width of -1 means none was given, and the picker keeps its layout size.
            if (Definition.Width != -1) {
                this.Date.Width = Definition.Width;
            }
            // Description is a resource key; the localized text becomes the tooltip and is also
            // sent to the controller's help display.
            if ( !string.IsNullOrEmpty(Definition.Description) ) {
                Date.ToolTip = Controller.ResourceProvider.GetString(Definition.Description);

                Controller.ShowControlHelp(Controller.ResourceProvider.GetString(Definition.Description));
            }

            ApplyControlState();
            // Bindings declared in the XAML resolve against this control's own properties.
            this.DataContext = this;
            if (DataItem != null)
            {
                DataItem.PropertyChanged += DataItem_PropertyChanged;
            }
            
        }
        /// <summary>
        /// The event may be raised on any thread. Invoke runs ProcessPropertyChanged synchronously
        /// on the UI thread, and any exception is logged rather than passed back to the raiser.
        /// </summary>
        private void DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new PropertyChangedEventHandler(ProcessPropertyChanged), sender, e);
            }
            catch (Exception ex)
            {
                Log.Error("Exception Captured While firing DataItem_PropertyChanged in DateControl", ex);
            }
        }
        private void ProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsHot is handled; when it becomes false, the picker and its text box border and
            // background are set to white.
            if (e.PropertyName == "IsHot")
            {
                if (DataItem.IsHot)
                {
                    TextBox t = Date.TextBox;
                }
                else
                {
                    Date.Background = System.Windows.Media.Brushes.White;
                    // TextBox can be null before the picker's template is applied.
                    if (Date.TextBox != null)
                    {
                        Date.TextBox.BorderBrush = System.Windows.Media.Brushes.White;
                        Date.TextBox.Background = System.Windows.Media.Brushes.White;
                    }
                }

            }
        }

        /// <summary>
        /// Shared by all edit handlers below and does nothing without a data item.
        /// </summary>
        private void OnDataChanged()
        {
            if (DataItem != null)
            {
                DataItem.IsHot = true; 
            }
        }

        public override void Close() {
            base.Close();
        }

        public override void SetStatus(IOStatus status) {
            base.SetStatus(status);
        }

        private void SetWaveStyle() {
            Grid.SetColumn(Date, 1);
            Grid.SetRow(Date, 2);
        }

        private void SetLineStyle() {
            Grid.SetColumn(Date, 2);
            Grid.SetRow(Date, 0);
        }

        private void SetPlainStyle() {
            Grid.SetColumn(Date, 0);
            Grid.SetRow(Date, 0);
            Grid.SetColumnSpan(Date, 4);
        }

        /// <summary>
        /// Ctrl+V, Ctrl+X, Backspace and Delete are checked again in Date_KeyUp, so one keystroke
        /// can call OnDataChanged twice.
        /// </summary>
        private void Date_KeyDown(object sender, KeyEventArgs e)
        {
            // The flag is true while Ctrl is held; any other key pressed without Ctrl clears it.
            if (Key.LeftCtrl == e.Key || Key.RightCtrl == e.Key)
            {
                IsControlKeyDown = true;
            }
            else
            {
                // Pressing V while Ctrl is held keeps the flag true because Keyboard.Modifiers
                // still includes Control, so the paste check below fires.
                IsControlKeyDown = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            }
            if (IsControlKeyDown && Key.V == e.Key)
            {
                OnDataChanged();
            }
            // The equality test means Ctrl+Shift+X does not match, unlike the paste check, which
            // only requires the flag.
            if (Key.X == e.Key && Keyboard.Modifiers == ModifierKeys.Control)
            {
                OnDataChanged();
            }
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                OnDataChanged();
            }
        }
        
        private void Date_KeyUp(object sender, KeyEventArgs e)
        {
            // Space is handled only on release.
            if (Key.Space == e.Key)
            {
                OnDataChanged();
            }
            // The flag reflects the last KeyDown, because Date_KeyUp never clears it.
            if (Key.V == e.Key && IsControlKeyDown)
            {
                OnDataChanged();
            }
            if (Key.X == e.Key && Keyboard.Modifiers == ModifierKeys.Control)
            {
                OnDataChanged();
            }
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                OnDataChanged();
            }
        }

        /// <summary>
        /// Any composed text, such as typed digits or separators, marks the item hot before the
        /// picker receives it.
        /// </summary>
        private void Date_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            OnDataChanged();
        }

        /// <summary>
        /// DateTime.MinValue in the data item means no date is stored yet. The first non-null
        /// selection is stored through SetCurrentDataItem, and later selections that differ go
        /// through SetUserValue. A cleared (null) selection changes nothing.
        /// </summary>
        private void Date_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DateTime? currDate = (sender as DatePickerControl).SelectedDate;
            if (DataItem == null)
                return;

            var dateDataItemValue = (DataItem as DateDataItem).GetCurrentDataItem();
            if (currDate != null && (dateDataItemValue != DateTime.MinValue))
            {
                if (currDate != dateDataItemValue)
                {
                    DataItem.SetUserValue(currDate);
                }
            }
            else if (dateDataItemValue == DateTime.MinValue && currDate != null)
            {
                (DataItem as DateDataItem).SetCurrentDataItem((DateTime)currDate);
            }

        }     
    }
}
