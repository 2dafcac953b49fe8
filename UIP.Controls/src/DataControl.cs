/*
 * Turns bound data items into display text for a control, and keeps that text current as the items
 * change, along with status, enabled state, visibility, unit text and label text.
 * DataControl.Initialize resolves the main, unit and label items through the controller's
 * GetOrCreateBindableDataItem, subscribes to each item's PropertyChanged, and computes the first
 * text. Main-item notifications are moved onto the control's dispatcher before
 * ProcessPropertyChanged updates properties and calls the DataItemHasChanged hook. Formatter names
 * come from the control definition first, then the item definition's Formatter, then its DataType.
 * DataControl also falls back to "Generic", and Dispose detaches and disposes all three items.
 */
namespace UIP.Controls
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using UIP.Core;
    using UIP.Configuration;
    using UIP.Common;
    using UIP.Localization;
    using UIP.UI;
    using UIP.Data;

    /// <summary>
    /// Binding converter that formats values as strings. Its DataItem, Controller and Control
    /// properties are read on every Convert call, so they must be assigned first;
    /// InitializeConverter does this for a control.
    /// </summary>
    public class DataValueConveter : IValueConverter
    {
        public DataValueConveter() { }
        public DataItem DataItem { get; set; }
        public IWidgetController Controller { get; set; }
        public IControl Control { get; set; }

        /// <summary>
        /// Null gives an empty string and anything else gives ToString; no formatter is looked up
        /// here.
        /// </summary>
        public string Format(object value)
        {
            if (value == null)
                return string.Empty;

            return value.ToString();
        }

        public void Initialize()
        {

        }

        /// <summary>
        /// Any exception inside is logged and the incoming value is returned unchanged, so the
        /// binding receives the raw value instead of an exception.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (targetType == typeof(string)) //We only know how to convert to string
                {
                    // Formatter name precedence is the control definition's Formatter, then the
                    // data item definition's Formatter, then its DataType. For example, an empty
                    // control formatter, an empty item formatter and a DataType of "Float" give
                    // the name "Float".
                    if (value != null)
                    {                        
                        //Find the Formatter
                        var FormatterName = "";

                        //Element Formatter
                        if (Control != null && Control.Definition != null && !string.IsNullOrWhiteSpace(Control.Definition.Formatter))
                        {
                            FormatterName = Control.Definition.Formatter;
                        }
                        //DataItem
                        else if (DataItem != null && DataItem.Definition != null && !string.IsNullOrWhiteSpace(DataItem.Definition.Formatter))
                        {
                            FormatterName = DataItem.Definition.Formatter;
                        }
                        else if (DataItem != null && DataItem.Definition != null && !string.IsNullOrWhiteSpace(DataItem.Definition.DataType))
                        {
                            FormatterName = DataItem.Definition.DataType;
                        }

                        //Element.FormatString
                        var FormatString = "";
                        // The format string follows the same control-before-item order and stays
                        // empty when neither definition sets one.
                        if (Control != null && Control.Definition != null && !string.IsNullOrWhiteSpace(Control.Definition.FormatString))
                        {
                            FormatString = Control.Definition.FormatString;
                        }
                        else if (DataItem != null && DataItem.Definition != null && !string.IsNullOrWhiteSpace(DataItem.Definition.FormatString))
                        {
                            FormatString = DataItem.Definition.FormatString;
                        }

                        // Unlike DataControl.GetFormatter there is no "Generic" fallback here.
                        // With no name, or when the device returns no formatter, the value's own
                        // ToString is used. Controller.Device is only touched when a name was
                        // found.
                        if (!string.IsNullOrWhiteSpace(FormatterName))
                        {
                            var Formatter = Controller.Device.GetFormatter(FormatterName);
                            if (Formatter != null)
                                return Formatter.Format(value, FormatString);
                        }                        
                   
                        return value.ToString();
                    }
                    else
                    {
                        return string.Empty;
                    }
                }

                // Values bound to any non-string target pass through untouched.
                return value;


            }
            catch (Exception ex)
            {
                Log.Error("Exception Captured", ex);
                return value;
            }
        }

        /// <summary>
        /// Values flow back to the source exactly as received, with no parsing.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Control that shows one data item as formatted text and mirrors the item's status, enabled
    /// and visible flags. It can also show a unit and a label, each of which can be driven by its
    /// own data item.
    /// </summary>
    public class DataControl : Control
    {
        /// <summary>
        /// SetDataItem must come before UpdateText and before the unit fallback, because both read
        /// DataItem. A failure while resolving the unit is logged and does not stop the label item
        /// from being bound.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            SetDataItem(this.Definition.DataItem);
            UpdateText();

            ApplyLabels();

            if (this.Definition.ShowUnit)
            {
                try
                {

                    // Unit name is the definition's UnitItem when set, otherwise the bound item's
                    // definition Unit. For example, an empty UnitItem with an item unit of "U1"
                    // binds the unit item named "U1".
                    string unitName = !string.IsNullOrEmpty(this.Definition.UnitItem) ? this.Definition.UnitItem : this.DataItem != null ? DataItem.Definition.Unit : string.Empty;
                    if (!string.IsNullOrEmpty(unitName))
                    {
                        SetUnitDataItem(unitName);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Failed to set Unit in UIPDataControl for the definition" + Definition.Name + "Typeof" + Definition.TypeOf, ex);
                }
            }

            if (!string.IsNullOrEmpty(this.Definition.LabelItem))
            {
                SetLabelDataItem(this.Definition.LabelItem);               
            }
        }

        #region :: IUIPUnit ::
        /// <summary>
        /// Setter raises PropertyChanged so bindings on the unit text refresh.
        /// </summary>
        private string _UnitText;
        public string UnitText
        {
            get { return _UnitText; }
            protected set
            {
                _UnitText = value;
                this.OnPropertyChanged("UnitText");
            }
        }

        private DataItem _UnitDataItem;
        public DataItem UnitDataItem
        {
            get
            {
                return _UnitDataItem;
            }
            protected set
            {
                _UnitDataItem = value;
                this.OnPropertyChanged("UnitDataItem");
            }
        }

        /// <summary>
        /// Only Value changes update the unit text. Text goes through the unit formatter when one
        /// applies and the text is non-blank, is used as-is when there is no formatter, and blank
        /// text clears the unit.
        /// </summary>
        void _UnitDataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var str = string.Empty;
            if (e.PropertyName == "Value")
            {
                DataItem dataItem = sender as DataItem;
                if (dataItem != null)
                {
                    var formatter = GetUnitFormatter();
                    if (formatter != null && !string.IsNullOrWhiteSpace(dataItem.Text))
                    {
                        str = formatter.Format(dataItem.Text, string.Empty);
                    }
                    else if (!string.IsNullOrWhiteSpace(dataItem.Text))
                    {
                        str = dataItem.Text;
                    }
                    else
                    {
                        str = string.Empty;
                    }

                    SetUnitText(str);
                }
            }
        }

        public void SetUnitText(String text)
        {
            this.UnitText = text;
        }

        /// <summary>
        /// The argument is a resource key; the localized string becomes the unit text.
        /// </summary>
        public void SetUnitLabel(String stringLabel)
        {
            this.SetUnitText(this.Controller.ResourceProvider.GetString(stringLabel));
        }

        /// <summary>
        /// Detaches the handler from the previous unit item first, so the old item can no longer
        /// overwrite the text. An exception while unsubscribing is logged and ignored.
        /// </summary>
        public void SetUnitDataItem(String unitName)
        {
            if (_UnitDataItem != null)
            {
                try
                {
                    _UnitDataItem.PropertyChanged -= _UnitDataItem_PropertyChanged;
                }
                catch (Exception ex)
                {
                    Log.Error("Exception Captured", ex);
                }
            }

            this.UnitDataItem = this.Controller.GetOrCreateBindableDataItem(unitName);
            if (_UnitDataItem != null)
            {
                _UnitDataItem.PropertyChanged += _UnitDataItem_PropertyChanged;
                // A null Value leaves the current unit text in place until the first Value
                // notification; a null item clears the text.
                if (_UnitDataItem.Value != null)
                {                    
                    SetUnitText(this._UnitDataItem.Text);
                }
            }
            else
            {
                SetUnitText(string.Empty);
            }
        }


        #endregion


        #region :: IUIPDataControl ::

        /// <summary>
        /// Assigned only by InitializeConverter and stays null when no "TextConveter" resource is
        /// found.
        /// </summary>
        protected DataValueConveter TextConveter;

        /// <summary>
        /// Copies the current DataItem into the converter, so it must run after SetDataItem to see
        /// the bound item. Initialize runs before the control is in a tree, so only application
        /// resources can supply the converter; without one TextConveter stays null.
        /// </summary>
        protected void InitializeConverter()
        {
            this.TextConveter = this.TryFindResource("TextConveter") as DataValueConveter;
            if (this.TextConveter != null)
            {
                this.TextConveter.Control = this;
                this.TextConveter.DataItem = this.DataItem;
                this.TextConveter.Controller = this.Controller;
                this.TextConveter.Initialize();
            }
        }

        /// <summary>
        /// Setter raises PropertyChanged; it does not subscribe to the item's events, which
        /// SetDataItem handles.
        /// </summary>
        private DataItem _DataItem;
        public DataItem DataItem
        {
            get
            {
                return _DataItem;
            }
            protected set
            {
                _DataItem = value;
                this.OnPropertyChanged("DataItem");
            }
        }

        private string _Text;
        public string Text
        {
            get { return _Text; }
            set
            {
                _Text = value;
                this.OnPropertyChanged("Text");
            }
        }

        protected virtual void DataItemHasChanged()
        {

        }

        /// <summary>
        /// Unsubscribes before rebinding, so switching items leaves exactly one handler attached.
        /// It does not refresh Text; callers run UpdateText afterwards, as Initialize does.
        /// </summary>
        public void SetDataItem(string dataItemName)
        {
            if (DataItem != null)
            {
                DataItem.PropertyChanged -= DataItem_PropertyChanged;
            }

            if (this.Controller != null)
            {
                DataItem = this.Controller.GetOrCreateBindableDataItem(dataItemName);
                if (DataItem != null)
                {
                    this.DataItem.PropertyChanged += new PropertyChangedEventHandler(DataItem_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Items can raise changes on any thread. Dispatcher.Invoke runs the update synchronously
        /// on the control's thread, so the raising thread waits until the properties are updated.
        /// </summary>
        void DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                ProcessPropertyChanged(sender, e);
            }
            else
            {
                this.Dispatcher.Invoke(new PropertyChangedEventHandler(ProcessPropertyChanged), new object[] { sender, e });
            }
        }

        /// <summary>
        /// Uses the formatter with the resolved format string only when a formatter exists and the
        /// value is non-null. Otherwise it uses ToString, or an empty string when there is no item
        /// or value. On an exception, Text keeps its previous value.
        /// </summary>
        protected void UpdateText()
        {
            try
            {
                var formatter = GetFormatter();
                var formatString = GetFormatString();
                if (formatter != null && DataItem != null && DataItem.Value != null)
                {
                    Text = formatter.Format(DataItem.Value, formatString);
                }
                else
                {   
                    Text = DataItem != null && DataItem.Value != null ? DataItem.Value.ToString() : string.Empty;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception Captured", ex);
            }
        }

        /// <summary>
        /// Each handled property name maps to one setter. DataItemHasChanged runs after every
        /// notification from a DataItem, including names not handled here, so subclasses see all
        /// changes.
        /// </summary>
        void ProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataItem item = sender as DataItem;

            if (item == null)
                return;

            if (e.PropertyName == "Status")
            {
                this.SetStatus(item.Status);
            }

            if (e.PropertyName == "Enabled")
            {
                this.Enabled = item.Enabled;
            }

            if (e.PropertyName == "Visible")
            {
                this.Visible = item.Visible;
            }

            if (e.PropertyName == "Value")
            {
                UpdateText();
            }

            DataItemHasChanged();
        }

        /// <summary>
        /// Control definition's FormatString wins over the item definition's; the result is empty
        /// when neither is set.
        /// </summary>
        public virtual string GetFormatString()
        {
            var FormatString = string.Empty;
            if (this.Definition != null && !string.IsNullOrWhiteSpace(this.Definition.FormatString))
            {
                FormatString = this.Definition.FormatString;
            }
            else if (this.DataItem != null && this.DataItem.Definition != null && !string.IsNullOrWhiteSpace(this.DataItem.Definition.FormatString))
            {
                FormatString = this.DataItem.Definition.FormatString;
            }

            return FormatString;
        }

        /// <summary>
        /// Reads the "Unit" property element of the data item's definition and looks up the
        /// variable it names. A formatter is returned only when that variable's Formatter is
        /// exactly "UnitFormatter"; every other case returns null, so the raw unit text is shown.
        /// </summary>
        public virtual IValueFormatter GetUnitFormatter()
        {
            var FormatterName = string.Empty;
            if (this.Definition != null)
            {
                PropertyDefinition propdef = this.DataItem.Definition.GetElement("Unit") as PropertyDefinition;
                if (propdef != null && propdef.Value != null)
                {
                    VariableDefinition variable = this.Device.GetVariableDefinition(propdef.Value);
                    if (variable != null && variable.Formatter != null && variable.Formatter == "UnitFormatter")
                    {
                        FormatterName = variable.Formatter;
                        return this.Controller.Device.GetFormatter(FormatterName);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same precedence as the converter, ending in "Generic" when nothing is configured.
        /// Returns null when there is no controller or device, and UpdateText then falls back to
        /// ToString.
        /// </summary>
        public virtual IValueFormatter GetFormatter()
        {
            var FormatterName = string.Empty;

            if (this.Definition != null && !string.IsNullOrWhiteSpace(this.Definition.Formatter))
            {
                FormatterName = this.Definition.Formatter;
            }
            else if (this.DataItem != null && this.DataItem.Definition != null && !string.IsNullOrWhiteSpace(this.DataItem.Definition.Formatter))
            {
                FormatterName = this.DataItem.Definition.Formatter;
            }
            else if (this.DataItem != null && this.DataItem.Definition != null && !string.IsNullOrWhiteSpace(this.DataItem.Definition.DataType))
            {
                FormatterName = this.DataItem.Definition.DataType;
            }
            else
            {
                FormatterName = "Generic";
            }
            if (Controller == null || Controller.Device == null)
                return null;

            return this.Controller.Device.GetFormatter(FormatterName);
        }
        #endregion

        #region :: IWidgetStatus ::
        /// <summary>
        /// Setter raises PropertyChanged for bindings on Status.
        /// </summary>
        private IOStatus _Status;
        public IOStatus Status
        {
            get
            {
                return _Status;
            }

            protected set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Virtual so subclasses can react to status changes beyond storing the value.
        /// </summary>
        public virtual void SetStatus(IOStatus status)
        {
            this.Status = status;
        }
        #endregion


        #region :: IControllerLabel ::

        private String _LabelText;
        public String LabelText
        {
            get { return this._LabelText; }
            set
            {
                this._LabelText = value;
                OnPropertyChanged("LabelText");
            }
        }

        /// <summary>
        /// Runs only when the definition has a Label, which is treated as a resource key and
        /// localized through the device's resource provider.
        /// </summary>
        protected virtual void ApplyLabels()
        {
            if (!string.IsNullOrEmpty(this.Definition.Label))
            {
                string label = !string.IsNullOrEmpty(this.Definition.Label) ? this.Definition.Label : this.DataItem.Definition.Label;
                this.LabelText = this.Device.ResourceProvider.GetString(label);
            }
        }

        /// <summary>
        /// The argument is a resource key, not display text.
        /// </summary>
        public virtual void SetLabel(string Label)
        {
            this.LabelText = this.Device.ResourceProvider.GetString(Label);
        }
        #endregion

        #region IContollerLabelText

        /// <summary>
        /// Sets the text directly with no resource lookup, unlike SetLabel.
        /// </summary>
        public void SetLabelText(String text)
        {
            this.LabelText = text;
        }

        protected DataItem _LabelDataItem;
        public DataItem LabelDataItem
        {
            get
            {
                return _LabelDataItem;
            }
            // Moves the handler from the old item to the new one. The current value is not copied,
            // so the label text only changes on the next Value notification.
            set
            {
                if (_LabelDataItem != null)
                {
                    _LabelDataItem.PropertyChanged -= _LabelDataItem_PropertyChanged;
                }
                _LabelDataItem = value;
                if (_LabelDataItem != null)
                {
                    _LabelDataItem.PropertyChanged += _LabelDataItem_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Only Value changes are copied, using the item's Text rather than its raw Value.
        /// </summary>
        void _LabelDataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                DataItem dataItem = sender as DataItem;
                if (dataItem != null)
                {
                    this.LabelText = dataItem.Text;
                }
            }
        }

        public void SetLabelDataItem(string labelItemName)
        {
            this.LabelDataItem = this.Controller.GetOrCreateBindableDataItem(labelItemName);
        }

        #endregion

        #region :: Dispose ::

        /// <summary>
        /// Each item is unsubscribed before it is disposed, then nulled, so a repeated Dispose
        /// skips it. The base class is disposed last.
        /// </summary>
        protected override void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_UnitDataItem != null)
                {
                    _UnitDataItem.PropertyChanged -= _UnitDataItem_PropertyChanged;
                    _UnitDataItem.Dispose();
                    _UnitDataItem = null;
                }

                if (_DataItem != null)
                {
                    _DataItem.PropertyChanged -= DataItem_PropertyChanged;
                    _DataItem.Dispose();
                    _DataItem = null;
                }

                if (_LabelDataItem != null)
                {
                    _LabelDataItem.PropertyChanged -= _LabelDataItem_PropertyChanged;
                    _LabelDataItem.Dispose();
                    _LabelDataItem = null;
                }
            }

            base.Dispose(disposable);
        }

        #endregion
    }
}
