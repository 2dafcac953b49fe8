using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using UIP.Configuration;
using UIP.Common;
using UIP.Localization;
using UIP.Network;
using UIP.UI;

namespace UIP.Controls
{
    /// <summary>
    /// Displays a read-only text box at runtime.
    /// </summary>
    public class StaticTextBox : TextBox, IControl, IDisposable, IControlEx, ILocalizable
    {
        /// <summary>
        /// Visible
        /// </summary>
        public Boolean _Visible = false;

        /// <summary>
        /// Gets or sets the IUIPContainer instance to which this control belongs.
        /// </summary>
        /// <value>
        /// The IUIPContainer instance to which this control belongs.
        /// </value>
        public IUIPContainer Container { get; set; }

        /// <summary>
        /// Constructor for StaticTextBox delegate status handler for the underlying UI control.
        /// </summary>
        public StaticTextBox()
        {
            // Label-style box: it never takes keyboard focus and is left out of tab navigation.
            this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            this.Focusable = false;
            this.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.None);
        }

        /// <summary>
        /// Gets or sets the control definition associated with this control.
        /// </summary>
        /// <value>
        /// The control definition associated with this control.
        /// </value>
        public ControlDefinition Definition { get; set; }
        /// <summary>
        /// Gets or sets the IWidgetController assciated with this control.
        /// </summary>
        /// <value>
        /// The IWidgetController
        /// </value>
        public IWidgetController Controller { get; set; }
        /// <summary>
        /// Gets or sets the Device instance associated with this control.
        /// </summary>
        /// <value>
        /// The Device instance associated with this control.
        /// </value>
        public IDevice Device { get; set; }
        /// <summary>
        /// Gets or sets the control's disabled state.
        /// </summary>
        /// <value>
        /// <c>false</c> if control is enabled, <c>true</c> if control is disabled.
        /// </value>
        public Boolean Enabled
        {
            get
            {
                return this.IsEnabled;
            }
            // IsEnabled is owned by the UI thread, so calls from other threads are marshalled with
            // a blocking Invoke. The return stops the value being set a second time.
            set
            {
                //if calling from the Non UI thread get the UI thread
                //dispatcher to invoke.
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        this.IsEnabled = value;
                    }));
                    return;
                }

                this.IsEnabled = value;
            }
        }
        /// <summary>
        /// Gets or sets the visibilty status of the control.
        /// </summary>
        /// <value>
        /// <c>false</c> if control is hidden, <c>true</c> if control is shown.
        /// </value>
        public Boolean Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // The field is set before marshalling, so the getter returns the requested value.
                // The getter reads this field, not Visibility. Collapsed, not Hidden, so a hidden
                // label frees its layout space.
                _Visible = value;
                //if calling from the Non UI thread get the UI thread
                //dispatcher to invoke.
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        //use the ternary operator to set visibltiy
                        //based on the input value.
                        this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    }));
                }
                else
                {
                    //use the ternary operator to set visibltiy
                    //based on the input value.
                    this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Releases the resources associated with this class instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the resources associated with this class instance.
        /// </summary>
        /// <param name="disposable">indicates whether disposing is supported.</param>
        public virtual void Dispose(Boolean disposable)
        {
            // Disposal only drops the Device reference.
            if (disposable)
            {
                if (this.Device != null)
                {
                    this.Device.ResourceProvider.LanguageChanged -= NotificationHandler;
                    this.Device = null;
                }
            }
        }

        /// <summary>
        /// Applies the Label for this control.
        /// </summary>
        public void ApplyLabels()
        {
            //If the tab indent parameter > 0 then we need to indent the label
            //for this control within the method tree control.
            if (this.Definition.TabIndent > 0)
            {
                //Number of tab indents.
                Int32 tabCount = this.Definition.TabIndent;
                //String builder to hold the tab indent spaces for this label.
                StringBuilder label = new StringBuilder();
                // Each indent level puts four spaces before the localized text. For example,
                // TabIndent 2 gives eight leading spaces. Zero or negative gives none.
                for (Int32 i = 0; i < tabCount; i++)
                {
                    label.Append("    ");
                }
                // The key is resolved again on every call, so re-running this after a language
                // change picks up the new text.
                label.Append(Device.ResourceProvider.GetString(Definition.Label));
                this.Text = label.ToString();
            }
            else
            {
                this.Text = Device.ResourceProvider.GetString(this.Definition.Label);
            }

            // Bindings on this control resolve against its own properties.
            this.DataContext = this;
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public void Initialize()
        {
            // The default margin is set before the type check, so every definition gets it. A
            // Margin value in the definition replaces it below.
            this.Margin = new Thickness(1, 5, 1, 5);

            // Labels are applied for any definition type. Everything after the type check,
            // including the language subscription, runs only for a StaticTextBlockDefinition.
            ApplyLabels();

            StaticTextBlockDefinition staticDefinition = (this.Definition as StaticTextBlockDefinition);
            if (staticDefinition == null)
            {
                return;
            }

            // A width of -1 keeps automatic sizing.
            if (this.Definition.Width != -1)
            {
                this.Width = this.Definition.Width;
            }


            // This is temporary. The final enabled state comes from Definition.Enabled further
            // down.
            this.IsEnabled = false;
            this.MinWidth = 220;
            // Matching here is case-sensitive, unlike the alignments below. An unknown or empty
            // weight keeps the inherited weight.
            switch (staticDefinition.FontWeight)
            {
                case "Normal":
                    this.FontWeight = FontWeights.Normal;
                    break;
                case "SemiBold":
                    this.FontWeight = FontWeights.SemiBold;
                    break;
                case "Bold":
                    this.FontWeight = FontWeights.Bold;
                    break;
                default:
                    break;
            }
            // Center is the default. An empty or unrecognised alignment string leaves it.
            this.HorizontalAlignment = HorizontalAlignment.Center;
            if (!String.IsNullOrEmpty(this.Definition.TextAlignment))
            {
                switch (this.Definition.TextAlignment.ToLower())
                {
                    case "center":
                        this.HorizontalAlignment = HorizontalAlignment.Center;
                        break;
                    case "left":
                        this.HorizontalAlignment = HorizontalAlignment.Left;
                        break;
                    case "right":
                        this.HorizontalAlignment = HorizontalAlignment.Right;
                        break;
                    case "stretch":
                        this.HorizontalAlignment = HorizontalAlignment.Stretch;
                        break;
                    default:
                        break;
                }
            }

            // Center is the default. An empty or unrecognised alignment string leaves it.
            this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            if (!String.IsNullOrEmpty(this.Definition.VerticalAlignment))
            {
                switch (this.Definition.VerticalAlignment.ToLower())
                {
                    case "center":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        break;
                    case "bottom":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case "top":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case "stretch":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        break;
                    default:
                        break;
                }
            }

            // Four comma-separated numbers in left, top, right, bottom order. For example,
            // "2,4,2,4" gives left 2, top 4, right 2, bottom 4.
            if (!String.IsNullOrWhiteSpace(this.Definition.Margin))
            {
                String[] margins = this.Definition.Margin.Split(',');
                this.Margin = new Thickness(Convert.ToDouble(margins[0]), Convert.ToDouble(margins[1]), Convert.ToDouble(margins[2]), Convert.ToDouble(margins[3]));
            }

            if (!String.IsNullOrEmpty(this.Definition.Background))
            {
                // Accepts any string BrushConverter understands, such as "Red" or "#FF0000".
                BrushConverter converter = new System.Windows.Media.BrushConverter();
                Brush brush = (Brush)converter.ConvertFrom(this.Definition.Background);
                this.Background = brush;
            }

            // Goes through the Enabled setter, so it is marshalled to the UI thread when needed.
            this.Enabled = Definition.Enabled;

            // Re-applies the labels on every language change. Each call to Initialize adds one
            // more handler.
            Device.ResourceProvider.LanguageChanged += NotificationHandler;
        }

        private void NotificationHandler(String culture)
        {
            this.ApplyLabels();
        }

        /// <summary>
        /// Queues the Dispatcher to update the Label on the control.
        /// </summary>
        /// <param name="text">A string that contains the new Label to be used for this control.</param>
        public void SetLabelText(String text)
        {
            // Always a blocking Invoke, even on the UI thread. A later ApplyLabels overwrites this
            // text.
            this.Dispatcher.Invoke((Action)(() =>
            {
                this.Text = text;
            }));
        }

        /// <summary>
        /// Closes this control.
        /// </summary>
        public void Close()
        {
            Device.RemoveControl(this);
        }

        /// <summary>
        /// This Method is in the interface for the Localization manager and dictates what needs to happen when the language changes.
        /// </summary>
        /// <param name="culture">the string value of the culture</param>
        public void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }
    }
}
