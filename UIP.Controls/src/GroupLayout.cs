/*
 * Presents a group of child controls as an expandable tree view item whose header is a localized
 * label. Initialize subscribes to language changes and sets the header. It then builds every child
 * definition through the control factory and adds it as an item, logging and skipping any child
 * whose creation throws. The header is read again from the label key whenever the language changes
 * or OnCultureChanged is called. RemoveControl hands the removal to the UI thread, which looks the
 * name up in ControlList.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using UIP.Common;
using System.Windows;
using UIP.UI;
using UIP.Network;
using System.Windows.Input;
using UIP.Configuration;
using UIP.Localization;


namespace UIP.Controls
{
    public class GroupLayout : TreeViewItem, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        #region Public Properties
        public IUIPContainer Container { get; set; }

        /// <summary>
        /// Enabled starts true and Visible starts false.
        /// </summary>
        public bool _Enabled = true;
        public bool _Visible;

        public GroupLayout()
        {
            ControlList = new ControlCollection();
        }
        /// <summary>
        /// Delegate type used to pass RemoveControlHandler and its name argument to
        /// Dispatcher.Invoke.
        /// </summary>
        delegate void RemoveControlDelegate(string name);

        public ControlCollection ControlList { get; set; }
        
        public ControlDefinition Definition { get; set; }

        public IWidgetController Controller { get; set; }

        public IDevice Device { get; set; }

        /// <summary>
        /// Stores the flag and sets IsEnabled on the UI thread, waiting through Dispatcher.Invoke
        /// when called from another thread.
        /// </summary>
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
            set
            {
                _Visible = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(
                        new Action(() => { this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }));
                }
                else
                    this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
        #endregion

        #region Implementation
        private void ApplyLabels()
        {
            // Header becomes the plain translated string, which replaces any TextBlock header set
            // by SetLabel or SetLabelText.
            Header = Device.ResourceProvider.GetString(Definition.Label);
        }
        #endregion

        #region Public Methods

        public void Initialize()
        {
            // Subscribed before the first label is applied, so any later language change refreshes
            // the header.
            Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
            ApplyLabels();

            foreach (var child in Definition.Children)
            {
                ControlDefinition def = (ControlDefinition)child;

                // Each child has its own try block, so a failing child is logged and the remaining
                // children still load.
                try
                {
                    // register with rule set
                    Device.RegisterControlWithRule(this);

                    // add this control
                    this.AddControl(def);
                }
                catch (System.Exception ex)
                {
                    Log.Error("Exception Captured", ex);
                }
            }

            // Expanded so the children show without the user opening the item.
            IsExpanded = true;

            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);
            IsEnabled = Definition.Enabled;
        }

        void ResourceProvider_LanguageChanged(string culture)
        {
            ApplyLabels();
        }

        public void AddControl(ControlDefinition controlDefinition)
        {
            IControl control = Device.ControlFactory.CreateControl(Controller, this, controlDefinition);
            // Items holds the controls themselves, which the TreeViewItem shows as its child rows.
            Items.Add(control);
        }

        /// <summary>
        /// Label is a resource key that is looked up now. A later language change goes through
        /// ApplyLabels and leaves a plain string header instead of this semi-bold block.
        /// </summary>
        public void SetLabel(string Label)
        {
            // Label string lookup
            TextBlock txtBlock = new TextBlock();
            txtBlock.FontWeight = FontWeights.SemiBold;
            txtBlock.FontSize = System.Convert.ToDouble(12);
            txtBlock.Text = Device.ResourceProvider.GetString(Label);
            Header = txtBlock;
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Takes text that is already translated and builds the same semi-bold 12-point header as
        /// SetLabel.
        /// </summary>
        public void SetLabelText(string text)
        {
            // No lookup needed because this is already translated
            TextBlock txtBlock = new TextBlock();
            txtBlock.FontWeight = FontWeights.SemiBold;
            txtBlock.FontSize = System.Convert.ToDouble(12);
            txtBlock.Text = text;
            Header = txtBlock;
        }

        public void RemoveControlHandler(string name)
        {
            // Names that ControlList does not contain are ignored.
            if (ControlList.Contains(name))
            {
                IControl control = ControlList[name];
                this.Items.Remove(control);
            }
        }
        #endregion

        #region Public Methods
        public void RemoveControl(string name)
        {
            // Invoke runs the handler on the UI thread and waits for it, so the item is gone by
            // the time this returns.
            this.Dispatcher.Invoke(new RemoveControlDelegate(RemoveControlHandler), new object[] { name });
        }

        public void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }

        public void Close()
        {
            Device.RemoveControl(this);
        }
        #endregion

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (ControlList != null)
                {
                    this.ControlList.Dispose();
                    ControlList = null;
                }

                if (this.Device != null)
                {
                    // Removes the handler added in Initialize; the new delegate compares equal to
                    // it.
                    this.Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
                    this.Device.RemoveControl(this);
                    this.Device = null;
                }

                // Items are cleared after the device registration is dropped, and the references
                // are then reset, so the item no longer holds its children.
                this.Items.Clear();
                this.Controller = null;
                this.Container = null;
                this.Definition = null;
            }
        }
        #endregion

        
    }
}
