/*
 * Shows a fixed, localised caption that never takes focus and is skipped by tab navigation. The
 * text comes from looking up the definition's Label key in the device's resource provider, with
 * optional indentation. Initialize then applies size, wrapping, font, alignment, margin and
 * background from a StaticTextBlockDefinition. It also subscribes to the provider's
 * LanguageChanged event so the text is looked up again after a language switch. Dispose removes
 * that handler and drops the Device and Container references.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;
using UIP.Common;
using UIP.Localization;
using UIP.UI;
using UIP.Network;

namespace UIP.Controls
{
    public class StaticTextBlock : TextBlock, IControl, IControlEx
    {
        public IUIPContainer Container { get; set; }
        /// <summary>
        /// Backing values returned by Enabled and Visible; they are not read back from IsEnabled or
        /// Visibility.
        /// </summary>
        public bool _Enabled;
        public bool _Visible;

        /// <summary>
        /// Keeps the block out of keyboard focus and tab order; Initialize sets vertical centring
        /// again.
        /// </summary>
        public StaticTextBlock()
            : base()
        {
            this.VerticalAlignment = VerticalAlignment.Center;
            this.Focusable = false;
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
        }

        public ControlDefinition Definition { get; set; }

        public UIP.UI.IWidgetController Controller { get; set; }

        public UIP.Network.IDevice Device { get; set; }

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }

            // Stores the value, then sets IsEnabled on the UI thread, blocking the caller until
            // the dispatcher has applied it.
            set
            {
                _Enabled = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Action(() => { this.IsEnabled = value; }));
                    return;
                }
                this.IsEnabled = value;
            }
        }

        public bool Visible
        {
            get
            {
                return _Visible;
            }

            set
            {
                _Visible = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Action(() => { this.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }));
                    return;
                }
                this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns early when there is no definition. A positive TabIndent adds four spaces per
        /// level before the text, so TabIndent 2 with a label resolving to "Flow" gives eight
        /// spaces followed by "Flow". With no indent, the text is replaced only when both a device
        /// and a resource provider exist; otherwise it keeps its previous value.
        /// </summary>
        public virtual void ApplyLabels()
        {
            if (Definition == null) return;

            if (Definition.TabIndent > 0)
            {
                int indent = Definition.TabIndent;
                StringBuilder indentedText = new StringBuilder();
                while (indent != 0)
                {
                    indentedText.Append("    ");
                    indent--;
                }

                indentedText.Append(Device.ResourceProvider.GetString(Definition.Label));
                this.Text = indentedText.ToString();
            }
            else
            {
                if (Device != null && Device.ResourceProvider != null)
                {
                    this.Text = Device.ResourceProvider.GetString(Definition.Label);
                }
            }
            // Reset after every relabel, including those triggered by a language change, so
            // bindings resolve against this control.
            this.DataContext = this;
        }

        /// <summary>
        /// Does nothing unless Definition is a StaticTextBlockDefinition. The label is applied
        /// first so the text is in place before sizing. A Width or Height of -1 means unset.
        /// </summary>
        public void Initialize()
        {
            StaticTextBlockDefinition definition = Definition as StaticTextBlockDefinition;
            if (definition == null) return;

            ApplyLabels();
            if (definition.Width != -1)
            {
                this.Width = definition.Width;
            }

            if (definition.Height != -1)
            {
                this.Height = definition.Height;
            }
            // "true" in any letter case turns wrapping on. Any other non-empty value turns it off,
            // and an empty value keeps the current setting.
            if (!string.IsNullOrEmpty(definition.TextWrapping) && definition.TextWrapping.ToLower() == "true")
            {
                this.TextWrapping = TextWrapping.Wrap;

            }
            else if (!string.IsNullOrEmpty(definition.TextWrapping))
            {
                this.TextWrapping = TextWrapping.NoWrap;
            }

            // Unmatched weight names keep the inherited FontWeight.
            switch (definition.FontWeight.ToLower())
            {
                case "normal":
                    this.FontWeight = FontWeights.Normal;
                    break;
                case "semibold":
                    this.FontWeight = FontWeights.SemiBold;
                    break;
                case "bold":
                    this.FontWeight = FontWeights.Bold;
                    break;
            }

            // A FontSize of 0 falls back to 10pt, which FontSizeConverter turns into
            // device-independent units: 10 × 96 / 72 ≈ 13.33.
            if (definition.FontSize != 0)
            {
                this.FontSize = definition.FontSize;
            }
            else
            {
                this.FontSize = (double)new FontSizeConverter().ConvertFrom("10pt");
            }

            // Starts from Center before reading TextAlignment. That setting positions the whole
            // block rather than the text inside it, and unmatched values leave Center in place.
            this.HorizontalAlignment = HorizontalAlignment.Center;

            if (!string.IsNullOrEmpty(definition.TextAlignment))
            {
                switch (definition.TextAlignment.ToLower())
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
                }
            }

            // Vertical position also defaults to Center, and unmatched values keep it.
            this.VerticalAlignment = VerticalAlignment.Center;

            if (!string.IsNullOrEmpty(definition.VerticalAlignment))
            {
                switch (definition.VerticalAlignment.ToLower())
                {
                    case "center":
                        this.VerticalAlignment = VerticalAlignment.Center;
                        break;
                    case "bottom":
                        this.VerticalAlignment = VerticalAlignment.Bottom;
                        break;
                    case "top":
                        this.VerticalAlignment = VerticalAlignment.Top;
                        break;
                    case "stretch":
                        this.VerticalAlignment = VerticalAlignment.Stretch;
                        break;
                }
            }

            // With no margin given, the default leaves 3 units on the left and 1 on the right. A
            // given margin is split on commas with empty parts kept, so each of the four parts
            // must be a number.
            if (!string.IsNullOrWhiteSpace(definition.Margin))
            {
                var margin = Definition.Margin.Split(',');
                Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]),
                    Convert.ToDouble(margin[3]));
            }
            else
            {
                Margin = new Thickness(3, 0, 1, 0);
            }
            if (!string.IsNullOrEmpty(Definition.Background))
            {
                BrushConverter converter = new BrushConverter();
                Brush brush = (Brush)converter.ConvertFrom(Definition.Background);
                this.Background = brush;
            }
            if (Device != null && Device.ResourceProvider != null)
            {
                // Removed again in Dispose, which passes an equal delegate for the same method and
                // instance.
                Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
            }
        }

        private void ResourceProvider_LanguageChanged(string culture)
        {
            this.ApplyLabels();
        }

        /// <summary>
        /// Always goes through Invoke, so the caller waits until the UI thread has set the text; on
        /// the UI thread itself Invoke runs the action directly.
        /// </summary>
        public void SetLabelText(string text)
        {
            this.Dispatcher.Invoke(new Action(() => { this.Text = text; }));
        }

        /// <summary>
        /// Needs Device, which Dispose clears, so Close has to run before Dispose.
        /// </summary>
        public void Close()
        {
            Device.RemoveControl(this);
        }

        public void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Acts only on true. The language handler is unhooked while Device is still set, and only
        /// then are Device and Container cleared.
        /// </summary>
        private void Dispose(bool disposable)
        {
            if (!disposable) return;

            if (Device != null)
            {
                if (Device.ResourceProvider != null)
                {
                    Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
                }
                Device = null;
            }
            if (Container != null) Container = null;
        }
        #endregion
    }
}
