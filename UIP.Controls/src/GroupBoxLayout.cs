/*
 * Shows one child control inside a bordered group box whose header is a localized label.
 * Initialize proceeds only when Definition is a GroupLayoutDefinition. It styles the border,
 * builds the content from the first child definition, applies size and margin from the definition,
 * and subscribes to the resource provider's language change. On a language change the header text
 * is looked up again from the label key and rebuilt through SetLabelText, which marshals the work
 * to the UI thread. Dispose drops that subscription and the device registration, and it clears the
 * references the caller assigned.
 */
using System;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using UIP.Configuration;
using UIP.Common;
using UIP.UI;
using UIP.Network;
using UIP.Localization;

namespace UIP.Controls
{
    public class GroupBoxLayout : GroupBox, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        #region Public Properties
        public IUIPContainer Container { get; set; }
        public ControlDefinition Definition { get; set; }
        public IWidgetController Controller { get; set; }
        public IDevice Device { get; set; }
        /// <summary>
        /// Both flags start false and change only through the Enabled and Visible setters.
        /// </summary>
        public bool _Enabled;
        public bool _Visible;
        /// <summary>
        /// Records the flag and applies IsEnabled on the dispatcher thread. When called from
        /// another thread it invokes synchronously, so the change is in effect when the setter
        /// returns.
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
                // Collapsed removes the box from layout rather than leaving an empty gap.
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(
                        new Action(() => { this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }));
                }
                else
                    this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
        public ControlCollection ControlList { get; set; }
        #endregion

        #region Constructor
        public GroupBoxLayout()
        {
            ControlList = new ControlCollection();
        }
        #endregion

        #region Public Methods
        public void Initialize()
        {
            GroupLayoutDefinition groupLayout = Definition as GroupLayoutDefinition;

            // Any other definition type leaves the box unstyled and empty, with no language
            // subscription.
            if (groupLayout == null)
                return;

            this.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
            this.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Gray);
            this.BorderThickness = new Thickness(1);

            BuildLayout(groupLayout);

            // A value of -1 means no width was given, so the box is sized by its content and
            // container; Width 300 fixes it at 300. MinWidth follows the same rule.
            if (Definition.Width != -1)
                Width = Convert.ToDouble(Definition.Width);

            if (Definition.MinWidth != -1)
                MinWidth = Convert.ToDouble(Definition.MinWidth);

            // Same left, top, right, bottom format as the other layouts; fewer than four values
            // makes the indexing throw.
            if (!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                var vals = Definition.Margin.Split(new char[] { ',' });
                this.Margin = new Thickness(Convert.ToDouble(vals[0]), Convert.ToDouble(vals[1]), Convert.ToDouble(vals[2]), Convert.ToDouble(vals[3]));
            }

            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);

            // The provider holds this handler, and so refers to this box, until Dispose removes
            // it.
            Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(OnLanguageChanged);
            IsEnabled = Definition.Enabled;
        }

        private void OnLanguageChanged(string culture)
        {
            // Definition.Label holds a resource key, and the string for the current culture
            // replaces the header.
            SetLabelText(Device.ResourceProvider.GetString(Definition.Label));
        }

        private void BuildLayout(GroupLayoutDefinition layout)
        {
            // subscribe to rule set events
            Device.RegisterControlWithRule(this);

            // set label
            if (!string.IsNullOrWhiteSpace(layout.Label))
                SetLabelText(Device.ResourceProvider.GetString(layout.Label));

            // get displayed control
            if (layout.GetElementCount() > 0)
            {
                // Only the first child is shown. A group box holds a single Content, so further
                // child definitions are not built.
                ControlDefinition controlDefinition = layout.Children[0] as ControlDefinition;

                IControl control = Device.ControlFactory.CreateControl(Controller, this, controlDefinition);

                Content = control;
            }
        }
        public void AddControl(ControlDefinition controlDefinition)
        {
        }
        public void RemoveControl(string name)
        {
        }
        public void Close()
        {
            Device.RemoveControl(this);
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Set the caption/header of groupbox
        /// </summary>
        /// <param name="text"></param>
        public void SetLabelText(string text)
        {
            // The header is a new TextBlock rather than a plain string, so font size 12 and the
            // optional bold weight apply. Both branches build the same block; the first goes
            // through Dispatcher.Invoke when the call comes from another thread.
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        TextBlock tb = new TextBlock();
                        tb.FontSize = 12;
                        tb.Text = text;
                        // Definition is read when the block is built, so it must still be assigned
                        // at that point.
                        if (Definition.Bold)
                        {
                           tb.FontWeight = FontWeights.Bold;                        
                        }
                        Header = tb;
                    }));
            }
            else
            {
                TextBlock tb = new TextBlock();
                tb.FontSize = 12;
                tb.Text = text;
                if (Definition.Bold)
                {
                    tb.FontWeight = FontWeights.Bold;                        
                }
                Header = tb;
            }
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
                    // A fresh delegate for the same method and target compares equal to the one
                    // added in Initialize, so this removes that handler.
                    this.Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(OnLanguageChanged);

                    this.Device.RemoveControl(this);
                    this.Device = null;
                }
                this.Controller = null;
                this.Container = null;
                this.Definition = null;
            }
        }
        #endregion

        #region ILocalizable Members

        public void OnCultureChanged(string culture)
        {
        }

        #endregion
    }
}
