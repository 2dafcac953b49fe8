/*
 * A WPF Border that holds one child control built from a layout definition. Initialize reads a
 * BorderLayoutDefinition from Definition, styles the border, asks Device's control factory to
 * build the first child with Controller and this border as parent, then applies size and margin.
 * Enabled and Visible store a bool and route the matching WPF property onto the dispatcher thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using UIP.Localization;
using UIP.UI;
using UIP.Common;
using UIP;

namespace UIP.Controls {
    public class BorderLayout : Border, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable {

        public bool _Enabled;
        public bool _Visible;
        public IUIPContainer Container { get; set; }
        public ControlDefinition Definition { get; set; }
        public UIP.Network.IDevice Device { get; set; }
        public bool Enabled {
            get {
                return _Enabled;
            }

            set {
                _Enabled = value;
                // WPF element properties may only be set on the owning thread, so other threads go
                // through Dispatcher.Invoke, which blocks until the UI thread applies the value.
                if (!Dispatcher.CheckAccess())
                    Dispatcher.Invoke(new Action(delegate { IsEnabled = value; }));
                else
                    IsEnabled = value;
            }
        }
        public bool Visible {
            get {
                return _Visible;
            }

            set {
                _Visible = value;
                // False maps to Collapsed rather than Hidden, so the border also gives up its
                // layout space.
                if (!Dispatcher.CheckAccess())
                    Dispatcher.Invoke(new Action(delegate { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }));
                else
                    Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }

        }
        public ControlCollection ControlList { get; set; }
        public IWidgetController Controller { get; set; }

        public BorderLayout() {
            ControlList = new ControlCollection();
        }


        public void Initialize() {
            BorderLayoutDefinition layout = Definition as BorderLayoutDefinition;

            // Any other definition type leaves the border unstyled, empty and unsized.
            if (layout == null)
                return;

            this.Background = new SolidColorBrush(Colors.Transparent);
            this.BorderBrush = new SolidColorBrush(Colors.Gray);
            this.BorderThickness = new Thickness(1);
            this.CornerRadius = new CornerRadius(1);
            BuildLayout(layout);
            // A value of -1 leaves the size unset, so WPF sizes the border from its content and
            // container.
            if (Definition.Width != -1)
                this.Width = (double)Definition.Width;
            if (Definition.Height != -1)
                this.Height = (double)Definition.Height;
            if (!string.IsNullOrWhiteSpace(Definition.Margin)) {
                // Margin must hold four comma-separated numbers in left, top, right, bottom order;
                // "5,0,5,0" gives Thickness(5,0,5,0).
                string[] margins = Definition.Margin.Split(new char[] {
                    ','
                });
                this.Margin = new Thickness(Convert.ToDouble(margins[0]), Convert.ToDouble(margins[1]), Convert.ToDouble(margins[2]), Convert.ToDouble(margins[3]));
            }
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
        }

        private void BuildLayout(BorderLayoutDefinition layout) {
            // A Border holds a single Child, so only the first child definition is built and any
            // others are ignored.
            if (layout.GetElementCount() > 0) {
                ControlDefinition childDefinition = layout.Children[0] as ControlDefinition;

                IControl child = Device.ControlFactory.CreateControl(Controller, this, childDefinition);
                this.Child = child as UIElement;
            }
        }
        public void AddControl(ControlDefinition controlDefinition) {
        }

        public void RemoveControl(string name) {
        }

        public void Close() {
            Device.RemoveControl(this);
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public virtual void Dispose(bool disposable) {
            if (disposable) {
                if (ControlList != null) {
                    ControlList.Dispose();
                    ControlList = null;
                }
                // Device is cleared after removal, so a second Dispose call does not remove the
                // control from the device again.
                if (Device != null) {
                    Device.RemoveControl(this);
                    Device = null;
                }
            }
        }

        public void OnCultureChanged(string culture) {
            
        }
    }
}
