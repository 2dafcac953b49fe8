/*
 * Runs a radio button bound to a single data item through a RadioButtonDefinition. Initialize gets
 * the item from the Controller, applies label, width, group, margin and enabled state, and
 * subscribes to language changes. Checked and Unchecked both go through OnDataChanged, which
 * writes the checked state into the data item and decides whether it is a pending user change
 * (hot). The public setters can be called from any thread and marshal themselves onto the UI
 * thread with a synchronous Dispatcher.Invoke.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using UIP.Configuration;
using UIP.Data;
using UIP.Common;
using UI = UIP.UI;
using UIP.UI;

namespace UIP.Controls
{
    public partial class UIPRadioButton : DataControl
    {
        /// <summary>
        /// Backing value for Enabled, which starts out enabled.
        /// </summary>
        private bool _IsControlEnabled = true;
        public UI.IUIPContainer Container { get; set; }
        /// <summary>
        /// Set by Initialize and null until then. The setters below use it without a null check, so
        /// they expect Initialize to have found an item.
        /// </summary>
        public DataItem DataItem { get; set; }
        public bool DefaultValue { get; set; }
        private string _SelectedRadioBUttton = string.Empty;

        public string SelectedRadioButton
        {
            get { return _SelectedRadioBUttton; }
            set { _SelectedRadioBUttton = value; }
        }
        /// <summary>
        /// Updates the stored flag and IsEnabled together on the UI thread. Disabling also
        /// refreshes the tooltip through SetToolTip, while enabling leaves any tooltip in place.
        /// </summary>
        public override bool Enabled
        {
            get { return _IsControlEnabled; }
            set
            {
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        _IsControlEnabled = value;
                        this.IsEnabled = value;
                        if (!Enabled)
                        {
                            SetToolTip();
                        }
                    }));
                }
                else
                {
                    _IsControlEnabled = value;
                    this.IsEnabled = value;
                    if (!Enabled)
                    {
                        SetToolTip();
                    }
                }
            }
        }
        /// <summary>
        /// These three handlers are attached here and detached in Dispose.
        /// </summary>
        public UIPRadioButton()
        {
            InitializeComponent();
            radiobutton.PreviewMouseMove += OnRadiobuttonPreviewMouseMove;
            radiobutton.Checked += OnRadioButtonChecked;
            radiobutton.Unchecked += OnRadioButtonUnchecked;
        }

        /// <summary>
        /// Subscribed to the resource provider's LanguageChanged at the end of Initialize, so only
        /// a fully initialised button relabels itself.
        /// </summary>
        public override void OnCultureChanged(string culture)
        {
            base.OnCultureChanged(culture);
            radiobutton.Content = Device.ResourceProvider.GetString(Definition.Label);
        }

        /// <summary>
        /// Returns early when no data item can be created or the definition is not a
        /// RadioButtonDefinition. In that case the label, group and state are not applied and no
        /// language subscription is made.
        /// </summary>
        public override void Initialize()
        {
            DataItem = Controller.GetOrCreateBindableDataItem(Definition.DataItem);
            if (DataItem == null)
            {
                return;
            }
            this.DataContext = DataItem;
            var radioButtonDefinition = Definition as RadioButtonDefinition;
            if (radioButtonDefinition == null)
            {
                return;
            }
            radiobutton.Name = Definition.Name;
            radiobutton.Content = Device.ResourceProvider.GetString(Definition.Label);
            // Checking here raises Checked and so OnDataChanged. Because IsDefault is set, the
            // data item gets the value true without being marked hot.
            if (Definition.IsDefault)
            {
                radiobutton.IsChecked = true;
            }
            if (Definition.Width != -1)
            {
                Width = Definition.Width;
            }
            // WPF unchecks other buttons with the same GroupName, and their Unchecked handlers
            // write false into their own data items.
            radiobutton.GroupName = radioButtonDefinition.GroupName;
            if (!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                // Empty entries are dropped before the left, top, right and bottom values are read
                // in that order.
                string[] margin = Definition.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                this.Margin = new System.Windows.Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]), Convert.ToDouble(margin[3]));
            }
            if (Definition.Visible)
            {
                radiobutton.Visibility = Definition.Visible ? Visibility.Visible : Visibility.Collapsed;
            }
            if (Definition.Enabled)
            {
                IsEnabled = Definition.Enabled;
                radiobutton.IsEnabled = Definition.Enabled;
                IsEnabled = Definition.Enabled;
            }
            if (!Definition.Enabled)
            {
                if (radioButtonDefinition != null && radioButtonDefinition.ToolTip != null && !string.IsNullOrWhiteSpace(radioButtonDefinition.ToolTip))
                {
                    ToolTip = Device.ResourceProvider.GetString(radioButtonDefinition.ToolTip);
                }
            }
            // A feature-set condition that does not match disables the button even when the
            // definition enables it, and shows the definition's tooltip.
            if (!string.IsNullOrWhiteSpace(Definition.IncludeIf) && !Device.IsFeatureSetMatch(Definition.IncludeIf))
            {
                IsEnabled = false;
                radiobutton.IsEnabled = false;
                if (radioButtonDefinition != null && radioButtonDefinition.ToolTip != null && !string.IsNullOrWhiteSpace(radioButtonDefinition.ToolTip))
                {
                    ToolTip = Device.ResourceProvider.GetString(radioButtonDefinition.ToolTip);
                }
            }
            Device.ResourceProvider.LanguageChanged += OnCultureChanged;
        }
        /// <summary>
        /// A checked, non-default button on a non-AutoWrite definition stores the user value and is
        /// left hot, as a pending change. Every other case stores the value and clears hot. For
        /// example, clicking an option in a non-AutoWrite group marks its item hot, while the
        /// option being unchecked stores false and is not hot.
        /// </summary>
        void OnDataChanged()
        {
            if ((DataItem) != null)
            {
                if (!(Definition as RadioButtonDefinition).AutoWrite && (radiobutton.IsChecked == true) && !Definition.IsDefault)
                {
                    DataItem.IsHot = true;
                    DataItem.SetUserValue(radiobutton.IsChecked.Value);
                    DataItem.Checked = radiobutton.IsChecked.Value;
                    return;
                }
                DataItem.SetUserValue(radiobutton.IsChecked.Value);
                DataItem.Checked = radiobutton.IsChecked.Value;
                DataItem.IsHot = false;
            }
        }

        private ImageSource GetImageSource(string imageSource)
        {
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.UriSource = new Uri(imageSource, UriKind.Relative);
            bitmapImage.EndInit();
            return bitmapImage;
        }

        private delegate void SetUIPRadioButtonCheckedDelegate(bool value);
        /// <summary>
        /// Sets the UI and the data item's Checked and Value. For true it also calls OnDataChanged
        /// directly, which runs again from the Checked handler whenever IsChecked actually changes.
        /// </summary>
        public void SetUIPRadioButtonChecked(bool value)
        {
            if (this.Dispatcher.CheckAccess())
            {
                radiobutton.IsChecked = value;
                DataItem.Checked = value;
                DataItem.Value = value;
                if (value == true)
                {
                    OnDataChanged();
                }
            }
            else
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetUIPRadioButtonCheckedDelegate(SetUIPRadioButtonChecked), value);
            }
        }

        private delegate void SetDataItemCheckedDelegate(bool value);
        /// <summary>
        /// IsDefault is updated first, so OnDataChanged takes the path that clears hot. That first
        /// call reads the button's old state. Setting IsChecked afterwards raises Checked or
        /// Unchecked, which calls OnDataChanged again with the new state if it changed.
        /// </summary>
        public void SetDataItemChecked(bool value)
        {
            if (this.Dispatcher.CheckAccess())
            {
                if (value == true)
                {
                    Definition.IsDefault = true;
                    OnDataChanged();
                }
                else
                {
                    Definition.IsDefault = false;
                }
                radiobutton.IsChecked = value;
                DataItem.Checked = value;
                DataItem.Value = value;
            }
            else
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetDataItemCheckedDelegate(SetDataItemChecked), value);
            }
        }

        private delegate void SetRadioButtonCheckedDelegate(bool value);
        /// <summary>
        /// Like SetDataItemChecked, but it has no direct OnDataChanged call. The data item is
        /// updated only through the Checked or Unchecked event when the state changes, and through
        /// the direct Checked and Value assignments.
        /// </summary>
        public void RadioButtonChecked(bool value)
        {
            if (this.Dispatcher.CheckAccess())
            {
                if (value == true)
                {
                    Definition.IsDefault = true;
                    radiobutton.IsChecked = true;
                }
                else
                {
                    Definition.IsDefault = false;
                    radiobutton.IsChecked = false;
                }

                DataItem.Checked = value;
                DataItem.Value = value;
            }
            else
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetRadioButtonCheckedDelegate(RadioButtonChecked), value);
            }
        }

        private delegate bool IsCheckedDelegate();
        /// <summary>
        /// Off the UI thread the Dispatcher.Invoke result comes back as an object and is unboxed to
        /// bool.
        /// </summary>
        public bool IsChecked()
        {
            if (this.Dispatcher.CheckAccess())
            {
                return radiobutton.IsChecked.Value;
            }
            else
            {
                return (bool)Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new IsCheckedDelegate(IsChecked));
            }
        }

        private delegate void SetDataItemEnabledDelegate(bool value);
        /// <summary>
        /// Changes only the inner radio button and the data item. The Enabled property and its
        /// tooltip handling are left as they are.
        /// </summary>
        public void SetDataItemEnabled(bool value)
        {
            if (this.Dispatcher.CheckAccess())
            {
                radiobutton.IsEnabled = value;
                DataItem.Enabled = value;
            }
            else
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetDataItemEnabledDelegate(SetDataItemEnabled), value);
            }

        }
        private delegate void SetToolTipDelegate();
        /// <summary>
        /// Acts only for a RadioButtonDefinition whose ToolTip is not blank. The text it shows is
        /// resolved from the Description key.
        /// </summary>
        public void SetToolTip()
        {
            if (this.Dispatcher.CheckAccess())
            {
                if (Definition != null)
                {
                    var radioButtonDefinition = Definition as RadioButtonDefinition;
                    if (radioButtonDefinition != null && radioButtonDefinition.ToolTip != null && !string.IsNullOrWhiteSpace(radioButtonDefinition.ToolTip.ToString()))
                    {
                        radiobutton.ToolTip = Device.ResourceProvider.GetString(radioButtonDefinition.Description);
                    }
                }
            }
            else
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetToolTipDelegate(SetToolTip));
            }
        }
        /// <summary>
        /// Every mouse move over the button sends the resolved description and label to the
        /// Controller's help display.
        /// </summary>
        void OnRadiobuttonPreviewMouseMove(object sender, MouseEventArgs e)
        {
            Controller.ShowControlHelp(Controller.ResourceProvider.GetString(Definition.Description));
            Controller.ShowControlLabel(Controller.ResourceProvider.GetString(Definition.Label));
        }

        /// <summary>
        /// Checked and Unchecked both go through OnDataChanged, which reads the button's current
        /// state itself.
        /// </summary>
        void OnRadioButtonUnchecked(object sender, RoutedEventArgs e)
        {
            OnDataChanged();
        }

        void OnRadioButtonChecked(object sender, RoutedEventArgs e)
        {
            OnDataChanged();
        }


        void OnDataItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                if (DataItem.Value != null)
                {
                    DataItem.Checked = Convert.ToBoolean(DataItem.Value);
                    if (this.Dispatcher.CheckAccess())
                    {
                        radiobutton.IsChecked = DataItem.Checked;
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            radiobutton.IsChecked = DataItem.Checked;
                        }));
                    }
                }

            }
        }

        /// <summary>
        /// An image click checks this button through the same path that outside callers use.
        /// </summary>
        void OnImageMouseUp(object sender, MouseButtonEventArgs e)
        {
            SetUIPRadioButtonChecked(true);

        }

        /// <summary>
        /// Detaches the handlers added in the constructor before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposable)     
        {
            if (disposable)
            {
                radiobutton.PreviewMouseMove -= OnRadiobuttonPreviewMouseMove;
                radiobutton.Checked -= OnRadioButtonChecked;
                radiobutton.Unchecked -= OnRadioButtonUnchecked;

            }
            base.Dispose(disposable);
        }
    }
}
