/*
 * A WPF button control that takes its layout, label and action from a ButtonDefinition. Initialize
 * copies margin, size and alignment onto the inner button, wires the click handler and the
 * localized label, and subscribes to language changes. A click dispatches the definition's Action
 * to the device or the controller according to ActionType. Mouse entry shows localized help and
 * label text, and Dispose unhooks the handlers added here. Definition, Controller and Device must
 * be set before Initialize runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UIP.Common;
using UIP.Localization;
using UIP.UI;

namespace UIP.Controls
{
    /// <summary>
    /// Interaction logic for ButtonControl.xaml
    /// </summary>
    public partial class ButtonControl : DataControl
    {
        public IUIPContainer Container { get; set; }

        public ButtonControl()
        {
            InitializeComponent();

            // Hooked once per instance here and unhooked in Dispose, not in Initialize, so
            // repeated initialization does not stack mouse handlers.
            MouseEnter += ButtonControl_MouseEnter;
        }

        /// <summary>
        /// Only reacts to events raised by this control. The tooltip and help text are set only
        /// when Description is non-empty, but the localized label is shown on every entry.
        /// </summary>
        void ButtonControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (Definition == null)
                return;

            if (sender == this)
            {
                if (!string.IsNullOrEmpty(Definition.Description))
                {
                    btn.ToolTip = Controller.ResourceProvider.GetString(Definition.Description);
                    Controller.ShowControlHelp(Controller.ResourceProvider.GetString(Definition.Description));
                }
                Controller.ShowControlLabel(Controller.ResourceProvider.GetString(Definition.Label));
            }
        }

        public override void Initialize()
        {
            ButtonDefinition btnDefinition = Definition as ButtonDefinition;

            if (!string.IsNullOrWhiteSpace(btnDefinition.Margin))
            {
                string[] strMargins = btnDefinition.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                btn.Margin = new Thickness(System.Convert.ToDouble(strMargins[0]), System.Convert.ToDouble(strMargins[1]), System.Convert.ToDouble(strMargins[2]), System.Convert.ToDouble(strMargins[3]));
            }

            // Zero or negative sizes leave the XAML defaults in place.
            if (btnDefinition.Height > 0)
                btn.Height = btnDefinition.Height;

            if (btnDefinition.MinWidth > 0)
                btn.MinWidth = btnDefinition.MinWidth;

            if (btnDefinition.Width > 0)
                btn.Width = btnDefinition.Width;

            if (!string.IsNullOrEmpty(btnDefinition.HorizontalAlignment))
            {
                // Lower-casing makes "Left" and "LEFT" match. An unrecognized value leaves the
                // alignment unchanged. Alignment is applied to this control, not to the inner
                // button.
                switch (btnDefinition.HorizontalAlignment.ToLower())
                {
                    case "left":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        break;
                    case "right":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        break;
                    case "center":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        break;
                    case "stretch":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        break;
                }

                // Click wiring, enabled and visible state, the DataContext, the default-button
                // flag and the label are applied only in this branch, when a horizontal alignment
                // is given.
                btn.Click += OnButtonClick;
                this.IsEnabled = Definition.Enabled;
                Visible = Definition.Visible;
                btn.DataContext = Definition;

                btn.IsDefault = btnDefinition.IsDefault;

                ApplyLabels();
            }
            else
            {
                // The definition itself is also marked disabled and hidden, so bindings through
                // the DataContext see the same state as the control.
                this.IsEnabled = false;
                Visible = false;
                btnDefinition.Enabled = false;
                btnDefinition.Visible = false;
                btn.DataContext = btnDefinition;
            }

            if (!string.IsNullOrEmpty(btnDefinition.VerticalAlignment))
            {
                // Matching is case-insensitive, as for horizontal alignment.
                switch (btnDefinition.VerticalAlignment.ToLower())
                {
                    case "top":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case "bottom":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case "center":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        break;
                    case "stretch":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        break;
                }
            }

            // subscribe; removed first, as in Control.Initialize, so that a second Initialize
            // (an IncludeIf feature change) leaves one handler for Dispose to remove
            Device.ResourceProvider.LanguageChanged -= OnCultureChanged;
            Device.ResourceProvider.LanguageChanged += OnCultureChanged;
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Focus moves to the button before the action runs.
            ButtonDefinition def = Definition as ButtonDefinition;

            (sender as Button).Focus();

            if (Device != null && Controller != null && def != null)
            {
                // ActionType is compared case-sensitively: "UseCase" goes to the device, while
                // "Event" and "Operation" go to the controller. Any other value, or a missing
                // Device, Controller or ButtonDefinition, does nothing.
                if (!string.IsNullOrEmpty(def.ActionType) && def.ActionType.Equals("UseCase"))
                {                    
                    Device.LaunchUseCase(def.Action);
                }
                else if ("Event".Equals(def.ActionType))                
                    Controller.ExecuteEvent(def.Action);                
                else if ("Operation".Equals(def.ActionType))                
                    Controller.ExecuteOperation(def.Action);                
            }
        }

        void ResourceProvider_LanguageChanged(string culture)
        {
            ApplyLabels();
        }

        private void ApplyLabels()
        {
            // The label key is resolved on each call, so the content follows the resource
            // provider's current language.
            btn.Content = Controller.ResourceProvider.GetString(this.Definition.Label);
        }

        public override void SetLabel(string Label)
        {
            // Resolves the definition's label key through the resource provider, as ApplyLabels
            // does.
            btn.Content = Controller.ResourceProvider.GetString(this.Definition.Label);
        }

        public override void Close()
        {
        }

        /// <summary>
        /// Handlers added here are removed when disposing; the base removes the LanguageChanged
        /// subscription made in Initialize.
        /// </summary>
        protected override void Dispose(bool disposable)
        {
            // Handlers are detached only on managed disposal. Base disposal still runs in both
            // cases.
            if (disposable)
            {
                this.MouseEnter -= ButtonControl_MouseEnter;

                btn.Click -= OnButtonClick;
            }

            base.Dispose(disposable);
        }       

        /// <summary>
        /// Runs through the LanguageChanged subscription made in Initialize and re-resolves the
        /// button text.
        /// </summary>
        public override void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }
    }
}
