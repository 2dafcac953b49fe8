/*
 * Stacks child controls horizontally or vertically, as the definition describes. Initialize
 * requires a StackLayoutDefinition and sets orientation, alignment and optional sizes. BuildLayout
 * then registers the panel with the device's rules and adds each child in definition order. A
 * child of type WaveOptionSet is followed by its own children, added flat into this same panel,
 * and its Height, when given, replaces the panel's height. AddControl wraps a control in a
 * vertical ScrollViewer when its definition asks to scroll, and Dispose releases the control list,
 * the children and the device registration.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using UIP.UI;
using UIP.Common;
using UIP.Network;
using UIP.Localization;

namespace UIP.Controls
{
    public class StackLayout : StackPanel, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        #region Public Properties

        public IUIPContainer Container { get; set; }
        public ControlDefinition Definition { get; set; }
        public IWidgetController Controller { get; set; }
        public IDevice Device { get; set; }
        /// <summary>
        /// Both flags start false.
        /// </summary>
        public bool _Enabled;
        public bool _Visible;
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(
                        new Action(() => { this.IsEnabled = value; }));
                }
                else
                    this.IsEnabled = value;
            }
        }
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            // Unlike the other setters, this one writes the field inside the dispatched action, so
            // _Visible and Visibility change together on the UI thread.
            set
            {
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(
                        new Action(() => { _Visible = value; this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }));
                }
                else
                {
                    _Visible = value;
                    this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

                }
            }
        }
        public ControlCollection ControlList { get; set; }
        #endregion

        #region Constructor
        public StackLayout()
        {
            ControlList = new ControlCollection();
        }
        #endregion

        #region Public Methods
        public void Initialize()
        {
            StackLayoutDefinition stackLayout = Definition as StackLayoutDefinition;

            if (stackLayout == null)
                return;

            // Orientation is compared case-insensitively, and any other value, including null,
            // gives Vertical.
            if (stackLayout.Orientation != null && stackLayout.Orientation.ToLower() == "horizontal")
            {
                Orientation = Orientation.Horizontal;
            }
            else
            {
                Orientation = Orientation.Vertical;
            }
            // Only the first matching case applies, and these comparisons are case-sensitive. A
            // VerticalAlignment of Center or Bottom skips the horizontal cases and leaves
            // HorizontalAlignment at its default. With no matching vertical value, an unmatched
            // horizontal one gives Center. For example, VerticalAlignment "Bottom" with
            // HorizontalAlignment "Right" sets only Bottom.
            if (stackLayout.VerticalAlignment != null && stackLayout.VerticalAlignment == "Center")
            {
                VerticalAlignment = VerticalAlignment.Center;
            }
            else if (stackLayout.VerticalAlignment != null && stackLayout.VerticalAlignment == "Bottom")
            {
                VerticalAlignment = VerticalAlignment.Bottom;
            }
            else if (stackLayout.HorizontalAlignment != null && stackLayout.HorizontalAlignment == "Right")
            {
                HorizontalAlignment = HorizontalAlignment.Right;
            }
            else if (stackLayout.HorizontalAlignment != null && stackLayout.HorizontalAlignment == "Left")
            {
                HorizontalAlignment = HorizontalAlignment.Left;
            }
            else
            {
               HorizontalAlignment = HorizontalAlignment.Center;

            }
            // A value of -1 marks a size as not given. For example, Height 200 fixes the panel at
            // 200, while -1 leaves it sized by its content.
            if (stackLayout.Height != -1)
            {
                Height = Convert.ToDouble(stackLayout.Height);
            }
            if (stackLayout.MinWidth != -1)
            {
                MinWidth = Convert.ToDouble(stackLayout.MinWidth);
           }
            if (stackLayout.Width != -1)
            {
                Width = Convert.ToDouble(stackLayout.Width);
            }
            // Runs after the definition's Height is applied, so the height of a WaveOptionSet
            // child replaces it.
            BuildLayout(stackLayout);
            if (!string.IsNullOrWhiteSpace(stackLayout.Margin))
            {
                // Empty entries are dropped, so "5,,5,5,5" still yields four values. Fewer than
                // four remaining values makes the indexing throw.
                var vals = stackLayout.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Margin = new Thickness(Convert.ToDouble(vals[0]), Convert.ToDouble(vals[1]), Convert.ToDouble(vals[2]), Convert.ToDouble(vals[3]));
            }

            // Cycle wraps Tab from the last child back to the first instead of leaving the panel.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);
            this.IsEnabled = Definition.Enabled;
        }

        private void BuildLayout(LayoutDefinition layout)
        {
            // subscribe to rule set events
            Device.RegisterControlWithRule(this);

            // get display components
            foreach (var child in layout.Children)
            {
                ControlDefinition controlDefinition = child as ControlDefinition;
                AddControl(controlDefinition);

                // TypeOf is matched exactly. A WaveOptionSet with no children is added only as
                // itself.
                if ((controlDefinition.TypeOf == "WaveOptionSet") && controlDefinition.Children.Count > 0)
                {
                    // The cast can fail even when TypeOf matches; the height step is then skipped,
                    // but the children are still added.
                    WaveOptionSetDefinition waveOptionSet = controlDefinition as WaveOptionSetDefinition;

                    if (waveOptionSet != null)
                    {
                        if (waveOptionSet.Height != -1)
                        {
                            // Each WaveOptionSet with a height overwrites the panel's Height, so
                            // the last one listed wins.
                            Height = Convert.ToDouble(waveOptionSet.Height);
                        }
                    }

                    foreach (var wo in controlDefinition.Children)
                    {
                        ControlDefinition waveOptionDefinition = wo as ControlDefinition;
                        // The options become siblings of the set in this panel and are placed
                        // right after it, in order.
                        AddControl(waveOptionDefinition);
                    }
                }
            }
        }
        public void AddControl(ControlDefinition controlDefinition)
        {
            IControl control = Device.ControlFactory.CreateControl(Controller, this, controlDefinition);
            UIElement ctrl = control as UIElement;

            // The scroll viewer, not the control, becomes the child. Its vertical bar is always
            // shown, and CanContentScroll makes it scroll by item when the content supports that.
            if (controlDefinition.Scroll)
            {
                ctrl = new ScrollViewer
                {
                    VerticalScrollBarVisibility = ScrollBarVisibility.Visible,
                    CanContentScroll = true,
                    Content =  control
                };
            }

            Children.Add(ctrl);
        }

        public void RemoveControl(string name)
        {
        }

        public void Close()
        {
            // Only unregisters from the device; the children and references stay until Dispose.
            Device.RemoveControl(this);
        }
        #endregion

        #region Events
        public void OnCultureChanged(string culture)
        {
        }
        #endregion

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// References are set to null after release, so repeat calls skip the list and device
        /// steps.
        /// </summary>
        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (ControlList != null)
                {
                    this.ControlList.Dispose();
                    ControlList = null;
                }

                this.Children.Clear();

                if (this.Device != null)
                {
                    this.Device.RemoveControl(this);
                    this.Device = null;
                }
                this.Controller = null;
                this.Container = null;
                this.Definition = null;
            }
        }
        #endregion
    }
}
