/*
 * Presents a group of controls inside an expandable panel whose header is localized. Initialize
 * creates child controls from the definition's children through the device's control factory,
 * applies a comma-separated margin and the localized header, then expands the panel. Because each
 * new child replaces Content, only the last child created is shown. The header is re-localized on
 * language changes, and Close and Dispose unsubscribe from those changes and unregister from the
 * device.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UIP.Common;
using UIP.Localization;
using UIP.Core;
using UIP.UI;
using UIP.Network;

namespace UIP.Controls {
    public class ExpanderLayout : Expander, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable {
        public ExpanderLayout() {
            ControlList = new ControlCollection();
        }

        public IUIPContainer Container { get; set; }
        public ControlCollection ControlList { get; set; }

        public ControlDefinition Definition { get; set; }
        public IWidgetController Controller { get; set; }
        public IDevice Device { get; set; }

        /// <summary>
        /// The getter returns this field without touching the dispatcher; the setter also pushes
        /// the value to IsEnabled through a blocking Invoke on the UI thread.
        /// </summary>
        public bool _Enabled = true;
        public bool Enabled {
            get { return _Enabled; }
            set {
                _Enabled = value;
                this.Dispatcher.Invoke(new Action(() => { this.IsEnabled = value; }));
            }
        }

        /// <summary>
        /// A false value maps to Collapsed, so the hidden expander takes no layout space.
        /// </summary>
        public bool _Visible = false;
        public bool Visible {
            get { return _Visible; }
            set {
                _Visible = value;
                this.Dispatcher.Invoke(
                    new Action(delegate
                    {
                        Visibility = value? Visibility.Visible: Visibility.Collapsed;
                    }));
            }
        }

        /// <summary>
        /// Called when the layout is built, when the language changes and from OnCultureChanged.
        /// </summary>
        void ApplyLabels() {
            Header = Device.ResourceProvider.GetString(Definition.Label);
        }

        /// <summary>
        /// Definition, Device and Controller must be set before this call. IsEnabled is taken from
        /// the definition directly, so _Enabled is left unchanged.
        /// </summary>
        public void Initialize() {
            GroupLayoutDefinition layout = Definition as GroupLayoutDefinition;
            BuildLayout(layout);
            IsExpanded = true;
            // Tab order is resolved within this expander's subtree before focus moves on.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);
            IsEnabled = Definition.Enabled;
        }

        private void BuildLayout(GroupLayoutDefinition layout) {
            // Each child is built in its own try block, so a failing child is logged and the
            // remaining children are still built.
            foreach (ControlDefinition controlDefinition in Definition.Children) {
                try {
                    Device.RegisterControlWithRule(this);
                    AddControl(controlDefinition);
                }
                catch (Exception ex) {
                    Log.Error("Exception Captured", ex);
                }
            }
            if (!string.IsNullOrWhiteSpace(Definition.Margin)) {
                // Four comma-separated numbers map to left, top, right and bottom, so "5,0,5,10"
                // gives Thickness(5,0,5,10); parsing follows the current culture.
                string[] marginStr = Definition.Margin.Split(',');
                Margin = new Thickness(System.Convert.ToDouble(marginStr[0]), System.Convert.ToDouble(marginStr[1]), System.Convert.ToDouble(marginStr[2]), System.Convert.ToDouble(marginStr[3]));
            }
            ApplyLabels();
            // Removed again in Close and in Dispose.
            Device.ResourceProvider.LanguageChanged += ResourceProvider_LanguageChanged;
        }

        void ResourceProvider_LanguageChanged(string culture) {
            ApplyLabels();
        }
        
        public void AddControl(ControlDefinition controlDefinition) {
            // The factory receives this expander as the parent; assigning Content discards any
            // previously added child.
            IControl control = Device.ControlFactory.CreateControl(Controller, this, controlDefinition);

            Content = control;
        }

        private delegate void RemoveControlDelegate(string name);
        public void RemoveControlHandler(string name) {
            if (ControlList.Contains(name)) {
                IControl control = ControlList[name];
            }
        }

        public void RemoveControl(string name) {
            // Runs the handler synchronously on the UI thread.
            this.Dispatcher.Invoke(new RemoveControlDelegate(RemoveControlHandler), name);
        }

        public void OnCultureChanged(string culture) {
            ApplyLabels();
        }

        public void Close() {
            Device.RemoveControl(this);
            Device.ResourceProvider.LanguageChanged -= ResourceProvider_LanguageChanged;
        }

        #region IDisposable Members

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only a true argument releases anything. Nulling ControlList and Device makes a second
        /// call skip those steps.
        /// </summary>
        public virtual void Dispose(bool disposable) {
            if ( disposable ) {
                if ( ControlList != null ) {
                    ControlList.Dispose();
                    ControlList = null;
                }

                if ( Device != null ) {
                    Device.ResourceProvider.LanguageChanged -= ResourceProvider_LanguageChanged;
                    Device.RemoveControl(this);
                    Device = null;
                }

                Controller = null;
                Container = null;
                Definition = null;
            }
        }
        #endregion
    }
}
