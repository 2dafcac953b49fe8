using System.Windows;
using UIP.Common;
using UIP.Configuration;
using UIP.Controls;
using UIP.VT5.Common;

namespace UIP.VT5.Views
{
    /// <summary>
    /// The widget the UI configuration names "UIPWidget". Initialize builds the controls of the
    /// definition's control children through the device's control factory, top to bottom, and
    /// registers the widget's operations. Once the widget is shown it reads its items from the
    /// device and, if its definition has a LaunchWidget child, raises LoadWidget with that
    /// child's name. The events tell FDIUIControl about messages, device writes and the next
    /// widget; the operations raise them through IOperationWidget.
    /// </summary>
    public partial class UIPWidget : WidgetControl, IOperationWidget
    {
        public UIPWidget()
        {
            InitializeComponent();
        }

        #region Events

        public event UpdateNoteInfo UpdateMessage;

        public event SendToDeviceDelegate SendToDevice;

        public event LoadWidget LoadWidget;

        #endregion

        #region Properties

        public WidgetDefinition WidgetDefinition { get; set; }

        #endregion

        #region Initialization

        /// <summary>
        /// The base creates the controller, which then knows this widget as its Widget, and sets
        /// WidgetName from the definition. Controls are built before Controller.Initialize, as the
        /// operations and mediators it sets up look the controls up.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            WidgetDefinition = Definition as WidgetDefinition;

            foreach (ConfigurationElement child in Definition.Children)
            {
                ControlDefinition controlDefinition = child as ControlDefinition;
                if (controlDefinition != null)
                {
                    AddControl(controlDefinition);
                }
            }

            Controller.Initialize();
            Loaded += OnWidgetLoaded;
        }

        /// <summary>
        /// The factory registers the control in ControlList and with the controller; a control it
        /// could not create is left out.
        /// </summary>
        public override void AddControl(ControlDefinition controlDefinition)
        {
            UIElement control = Device.ControlFactory.CreateControl(Controller, this, controlDefinition) as UIElement;
            if (control != null)
            {
                pnlControls.Children.Add(control);
            }
        }

        /// <summary>
        /// Runs once, the first time the widget is shown: by then the launcher has hooked
        /// LoadWidget.
        /// </summary>
        private void OnWidgetLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnWidgetLoaded;

            if (WidgetDefinition.IsReadAsync)
            {
                Controller.RefreshAsync();
            }
            else
            {
                Controller.RefreshSync();
            }

            foreach (ConfigurationElement child in Definition.Children)
            {
                LaunchWidgetDefinition launchWidget = child as LaunchWidgetDefinition;
                if (launchWidget != null)
                {
                    if (LoadWidget != null)
                    {
                        LoadWidget(launchWidget.Name);
                    }
                    break;
                }
            }
        }

        #endregion

        #region IOperationWidget Members

        /// <summary>
        /// False while an operation works with the device or the table: the launcher then blocks
        /// the tabs.
        /// </summary>
        public void OnSendToDevice(bool value)
        {
            if (SendToDevice != null)
            {
                SendToDevice(value);
            }
        }

        /// <summary>
        /// The widget takes no input while it reads its items again.
        /// </summary>
        public void OnReRead(bool value)
        {
            Enabled = value;
        }

        /// <summary>
        /// A computed table replaces an earlier error note with a note that it is not yet sent.
        /// </summary>
        public void OnSuccessfulCalculation(bool value)
        {
            if (value)
            {
                UpdateNoteInfo(Controller.ResourceProvider.GetString("res_CalculationDone"), MessageType.Info);
            }
        }

        public void UpdateNoteInfo(string message, MessageType messageType)
        {
            if (UpdateMessage != null)
            {
                UpdateMessage(message, messageType);
            }
        }

        #endregion
    }
}
