using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Fdi.Frame;
using UIP.Client;
using UIP.Common;
using UIP.Configuration;
using UIP.Core;
using UIP.Data;
using UIP.Feature;
using UIP.Localization;
using UIP.Network;
using UIP.Util;
using InversionOfControl;
using System.Text;

namespace UIP.UI
{
    /// <summary>
    /// WidgetController class provides the techniques for UI Controller to read and write to the device
    /// The functionality includes Validation of data input using the conditional configuration of widget,
    /// states - activation of control either through user action or device feature or operational
    /// mode of device based on state diagram and mapping of data items.
    /// </summary>
    public class WidgetController : IWidgetController, IDisposable
    {
        public IAsyncIO AsyncIO
        {
            get;
            set;
        }
        public void SetParentWindow(Window window)
        {
            ParentWindow = window;
        }
        public Window ParentWindow
        {
            get;
            set;
        }
        #region Group Fields

        /// <summary>
        /// Operation Collection is used for holding all the operations related to a widget
        /// </summary>
        private OperationCollection _OperationCollection;
        /// <summary>
        /// Session ID is used to group the request by session for subscription or ReadASync request
        /// </summary>
        protected Guid _SessionID = Guid.Empty;
        private HelpLabelChangedDelegate _HelpLabelChanged;
        private HelpTextChangedDelegate _HelpTextChanged;

        /// <summary>
        /// It is the current asynchronous result to or from the device.
        /// </summary>
        protected IAsyncResult _RefreshAsyncResult;
        /// <summary>
        /// List to hold supported features for keeping track
        /// </summary>
        protected List<string> _FeatureList = new List<string>();
        protected bool _isBelongToFeature;
        protected DeviceDataSubscriptionCollection _Subscriptions;

        /// <summary>
        /// Controls of the widget grouped by their definition name
        /// </summary>
        protected Dictionary<string, List<IControl>> _ControlDictionary = new Dictionary<string, List<IControl>>();

        /// <summary>
        /// To map the Widget items to the Device items
        /// </summary>
        public Dictionary<string, List<DataItem>> RelatedItemToBindableItemMap;

        /// <summary>
        /// Current Wiget configuration, the value is being set by device
        /// </summary>
        private WidgetDefinition _Definition;

        protected DataItemCollection _BindableItemCollection;

        private ILocalizable localizable;

        private Dictionary<string, object> _ObjectCollections = new Dictionary<string, object>();

        #endregion Group Fields

        /// <summary>
        /// Creates the collections and a session ID unique to this controller. All asynchronous
        /// reads and subscriptions carry that ID, which CancelRequests cancels by. With this
        /// constructor Frame stays null, so the message helpers show nothing.
        /// </summary>
        public WidgetController(IDevice device)
        {
            Device = device;

            _OperationCollection = new OperationCollection();
            _BindableItemCollection = new DataItemCollection();
            RelatedItemToBindableItemMap = new Dictionary<string, List<DataItem>>();
            MediatorCollection = new MediatorCollection();
            _Subscriptions = new DeviceDataSubscriptionCollection();
            _SessionID = Guid.NewGuid();
        }

        public WidgetController(IDevice device, IUIPContainer container)
            : this(device)
        {
            // container must not be null. IFrame is resolved once, here.
            Container = container;
            Frame = Container.Resolve<IFrame>();
        }

        #region Control Collection
        /// <summary>
        /// Add the control to the widget list of children
        /// </summary>
        /// <param name="control">control instance </param>
        public void AddControl(IControl control)
        {
            // Several controls may share a definition name. They are kept in insertion order, and
            // GetControl returns the first.
            if (!_ControlDictionary.ContainsKey(control.Definition.Name))
            {
                _ControlDictionary[control.Definition.Name] = new List<IControl>();
            }
            List<IControl> listOfControls = _ControlDictionary[control.Definition.Name];
            listOfControls.Add(control);
        }

        public void RemoveControl(IControl control)
        {
            if (control != null)
            {
                // Removal is by name. The bound item of the same name and every control registered
                // under that name are removed, not only this instance. Nothing is disposed, and
                // mediators are not notified.
                if (_BindableItemCollection.Contains(control.Definition.Name))
                {
                    _BindableItemCollection.Remove(control.Definition.Name);
                }

                if (_ControlDictionary.ContainsKey(control.Definition.Name))
                {
                    _ControlDictionary.Remove(control.Definition.Name);
                }
            }
        }

        /// <summary>
        /// Get the control from the control dictionary
        /// </summary>
        /// <param name="name">The control definition name</param>
        /// <returns>associated control instance</returns>
        public virtual IControl GetControl(string name)
        {
            // Only the first control registered under the name is returned.
            if (_ControlDictionary.ContainsKey(name) && _ControlDictionary[name].Count > 0)
                return _ControlDictionary[name][0];
            return null;
        }

        public List<IControl> GetControlList(string name)
        {
            // Returns the live list rather than a copy, or null when the name is unknown.
            if (_ControlDictionary.ContainsKey(name))
                return _ControlDictionary[name];
            return null;
        }



        #endregion Control Collection

        #region IWidgetController Members

        /// <summary>
        /// Gets or Sets the flag to check if its subscribable widget
        /// </summary>
        public bool IsSubscribable
        {
            get;
            set;
        }

        public IWidget Widget
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the Primary subscription of the widget controller
        /// </summary>
        public DeviceDataSubscriptionCollection WidgetSubscriptions
        {
            get { return _Subscriptions; }
        }

        public string Name
        {
            get
            {
                // Throws when Definition has not been set.
                return Definition.Name;
            }
        }

        /// <summary>
        /// Gets or sets the device instance which is parent to the current instance of widget
        /// </summary>
        public IDevice Device { get; set; }

        public IUIPContainer Container { get; set; }

        public IFrame Frame { get; set; }

        public bool IsStarted { get; set; }

        public IResourceProvider ResourceProvider
        {
            get { return Device.ResourceProvider; }
        }
        /// <summary>
        /// Get or Set the WidgetDefinition.
        /// WidgetDefinition is an XmlElement from the Device configuration.
        /// This element holds all the details of items created for a widget/dialog
        /// This element contain certain infromation s to how to read and Write items.
        /// </summary>
        public WidgetDefinition Definition
        {
            get
            {
                return _Definition;
            }
            set
            {
                // value must not be null. IsSubscribable is copied at this point, so later changes
                // to CanSubscribe are not seen.
                _Definition = value;
                IsSubscribable = _Definition.CanSubscribe;
            }
        }

        /// <summary>
        /// Returns true if any of the item is edidted
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // Counts every hot item, including invalid ones that GetHotItems leaves out, so
                // this can be true while GetHotItems returns nothing.
                foreach (DataItem item in _BindableItemCollection)
                {
                    if (item.IsHot)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Initialize the widget configuration .
        /// widget configuration containes the items instantiation/subscription/validation/
        /// writing logic based on device state machine.
        /// </summary>
        public virtual void Initialize()
        {
            try
            {
                // Operations, subscriptions and mediators are set up in this order. An exception
                // in any step skips the steps after it and is only logged. For example, a failing
                // subscription setup leaves the widget without any mediators.
                InitializeOperations();
                InitializeSubscriptions();
                InitializeMediators();
            }
            catch (Exception ex)
            {
                Log.Error("Initialize Exception occured",ex);
            }

        }

        #region Operations

        /// <summary>
        /// Register the given operation
        /// </summary>
        /// <param name="operation"></param>
        public void RegisterOperation(IOperation operation)
        {
            _OperationCollection.Add(operation);
        }

        /// <summary>
        /// Get the registered operation by name
        /// </summary>
        /// <param name="name">operation name to get</param>
        /// <returns>IOperation</returns>
        public IOperation GetOperation(string name)
        {
            if (_OperationCollection.Contains(name))
                return _OperationCollection[name];
            return null;
        }

        public IOperation GetOrCreateOperation(string name)
        {
            IOperation operation = null;

            try
            {
                operation = GetOperation(name);
            }
            catch (Exception ex)
            {
                Log.Error("GetOrCreateOperation Exception occured",ex);
            }

            if (operation != null)
                return operation;

            // The widget has not registered this operation, so the device-wide operationSection is
            // searched next. A definition found there is registered, so later calls return the
            // same instance.
            Section section = Device.DeviceConfiguration.GetSection("operationSection");
            if (section != null)
            {
                OperationDefinition operationDefintion = section.GetElement(name) as OperationDefinition;
                if (operationDefintion != null)
                    RegisterOperation(operationDefintion);
            }
            try
            {
                // Still null when the definition is missing, when its IncludeIf does not match or
                // when the type could not be created. RegisterOperation only logs those cases.
                operation = GetOperation(name);
            }
            catch (Exception ex)
            {
                Log.Error("error while getting operation " + name, ex);
            }
            return operation;

        }

        /// <summary>
        /// Register the given operation definition
        /// </summary>
        /// <param name="operationDefinition"></param>
        public void RegisterOperation(OperationDefinition operationDefinition)
        {
            // An empty IncludeIf always registers. A non-matching one skips the operation without
            // logging.
            if (!string.IsNullOrEmpty(operationDefinition.IncludeIf))
            {
                if (!Device.IsFeatureSetMatch(operationDefinition.IncludeIf))
                {
                    return;
                }
            }
            try
            {
                // The operation type is loaded by name and built through a CompactContainer, which
                // can pass this controller and the definition to its constructor. Name and
                // OperationDefinition are assigned afterwards as well, so types that do not take
                // them in the constructor still get them. Any failure while loading or building is
                // logged and nothing is registered.
                System.Type type = TypeLoader.LoadType(operationDefinition.Type);
                CompactContainer container = new CompactContainer();
                if (this != null)
                {
                    IWidgetController dataConfiguration = this;
                    container.AddComponentInstance("deviceDataConfiguration", typeof(IWidgetController), dataConfiguration);
                }
                container.AddComponent("Operation", typeof(IOperation), type);
                container.AddComponentInstance("operationDefinition", typeof(OperationDefinition), operationDefinition);
                var instance = container.Resolve<IOperation>();
                instance.Name = operationDefinition.Name;
                instance.OperationDefinition = operationDefinition;
                RegisterOperation(instance);
            }
            catch (Exception ex)
            {
                Log.Error("Error while registering the oprtaiton " + operationDefinition.Name, ex);
            }
        }

        /// <summary>
        /// Register the given operations definition
        /// </summary>
        /// <param name="operationsDefinition"></param>
        public void RegisterOperations(OperationsDefinition operationsDefinition)
        {
            // The group's IncludeIf gates all of its children, and each child is then checked
            // against its own IncludeIf.
            if (!string.IsNullOrEmpty(operationsDefinition.IncludeIf))
            {
                if (!Device.IsFeatureSetMatch(operationsDefinition.IncludeIf))
                {
                    return;
                }

            }

            foreach (OperationDefinition operationDefinition in operationsDefinition.Children)
            {
                RegisterOperation(operationDefinition);
            }

        }

        /// <summary>
        /// Reads all the registered Operations present on the widget configuration file 
        /// </summary>
        protected void InitializeOperations()
        {
            if (Definition == null)
            {
                Log.Error("WidgetConfiguration is null ");
                return;
            }
            if (Definition.ContainsElement("Operations"))
            {
                OperationsDefinition operationsDefinition = Definition.GetElement("Operations") as OperationsDefinition;
                if (operationsDefinition != null)
                    RegisterOperations(operationsDefinition);
            }
            //check standard operation flag
            if (Definition.IncludeStandardOperations)
            {
                Section operationSection = Device.DeviceConfiguration.GetSection("operationSection");
                if (operationSection != null)
                {
                    // Apply is the only standard operation added. The Contains check keeps an
                    // Apply that the widget defined itself, registered above, so the widget's own
                    // definition takes precedence.
                    string[] includedOperations = new string[] { "Apply" };

                    foreach (var item in includedOperations)
                    {
                        if (!_OperationCollection.Contains(item))
                        {
                            OperationDefinition operationDefinition = operationSection.GetElement(item) as OperationDefinition;
                            if (operationDefinition != null)
                                RegisterOperation(operationDefinition);
                        }
                    }
                }
            }
        }
        #endregion Operations

        #region Subscription
        /// <summary>
        /// It Subscribes an item to the primary subscription
        /// </summary>
        /// <param name="itemName"></param>
        public void SubscribeItem(string itemName)
        {
            SubscribeItem(new Item(itemName));
        }

        public void SubscribeItem(Item item)
        {
            IDeviceDataSubscription subscription = Device.CreateSubscription(Guid.NewGuid().ToString(), _SessionID);
            SubscribeItem(item, ref subscription);
            if (!subscription.ContainsItem(item.Name))
                return;
            // While the widget's subscriptions run, the new one starts as ResumeSubscription starts
            // them; otherwise the next ResumeSubscription starts it.
            bool isRunning = _Subscriptions.Any(S => S != null && S.IsActive);
            _Subscriptions.Add(subscription);
            if (isRunning)
            {
                subscription.DeviceSubscriptionEvent += Subscription_DeviceSubscriptionEvent;
                Device.AddSubscription(subscription);
                subscription.Subscribe();
            }
        }

        /// <summary>
        /// It UnSubscribes an item from the primary subscription
        /// </summary>
        /// <param name="itemName"></param>
        public void UnsubscribeItem(string itemName)
        {
            if (_Subscriptions != null)
            {
                _Subscriptions.Remove(itemName);
            }
        }

        /// <summary>
        /// Reads subscription items listed in the widget configuration file and initializes the primary subscription  
        /// </summary>
        protected void InitializeSubscriptions()
        {
            if (Definition == null)
            {
                Log.Error("WidgetConfiguration is null ");
                return;
            }
            if (Definition.ContainsElement("subscriptions"))
            {
                var subscriptionCollctionDefinition = Definition.GetElement("subscriptions") as SubscriptionCollctionDefinition;
                if (subscriptionCollctionDefinition == null)
                {
                    Log.Info(string.Format("Subscription is not defined for {0} widget", Definition.Name));
                    return;
                }
                // Null children are skipped. A subscriptions element of another type returns above
                // with an info log.
                foreach (SubscriptionDefinition subscription in
                         subscriptionCollctionDefinition.Children)
                {
                    if (subscription != null)
                        CreateSubscription(subscription);
                }
            }
        }

        /// <summary>
        /// Create and returns the DeviceDataSubscription for the given  subscription definition object
        /// </summary>
        /// <param name="subscriptionDefintion"></param>
        /// <returns></returns>
        public IDeviceDataSubscription CreateSubscription(SubscriptionDefinition subscriptionDefintion)
        {
            // Each subscription gets a fresh name and this controller's session ID. It is only
            // collected here; ResumeSubscription later registers it with the device and starts it.
            IDeviceDataSubscription subscription = Device.CreateSubscription(Guid.NewGuid().ToString(), _SessionID);
            foreach (SubscribeItemDefination itemDef in subscriptionDefintion.Children)
            {
                if (itemDef != null)
                {
                    Item objItem = new Item(itemDef.Name);
                    SubscribeItem(objItem, ref subscription);
                }
            }
            // Publishing settings are copied after the items are added and before the subscription
            // is started.
            subscription.PublishingInterval = subscriptionDefintion.PublishingInterval;
            subscription.isUpdateOnce = subscriptionDefintion.UpdateOnce;
            subscription.Priority = subscriptionDefintion.Priority;
            _Subscriptions.Add(subscription);
            return subscription;
        }

        /// <summary>
        /// Add an Item to the given subscription
        /// </summary>
        /// <param name="item"></param>
        /// <param name="subscription"></param>
        protected void SubscribeItem(Item item, ref IDeviceDataSubscription subscription)
        {
            // This check also ends recursion over related items. An item is added before its
            // related items are visited, so a cycle such as A related to B and B related to A
            // stops here.
            if (subscription.ContainsItem(item.Name))
            {
                return;
            }

            // Items without a variable definition, fixed-unit items and items whose source is
            // Screen or Application are never added to a device subscription, and their related
            // items are not visited either.
            VariableDefinition definition = Device.GetVariableDefinition(item.Name);
            if (definition == null)
                return;

            if (definition is FixedUnitVariableDefinition)
                return;

            if (definition.Source == "Screen" || definition.Source == "Application")
                return;

            subscription.AddItem(item);

            // Related items are followed only when the item is already bound in this controller.
            // Items bound after the subscription was built do not pull their related items in.
            DataItem objDataItem = GetItem(item.Name);
            if (objDataItem != null)
            {
                //add depended properties
                foreach (var dependedItem in objDataItem.GetRelatedDataItems())
                {
                    SubscribeItem(dependedItem, ref subscription);
                }
            }
        }
        #endregion Subscription

        #region Mediators

        private MediatorCollection _MediatorCollection = new MediatorCollection();

        /// <summary>
        /// Get or Sets the widget mediator collection
        /// </summary>
        public MediatorCollection MediatorCollection
        {
            get { return _MediatorCollection; }
            set { _MediatorCollection = value; }
        }

        /// <summary>
        /// registers the given mediator to be notified from the data events on the data items
        /// </summary>
        /// <param name="mediator">IWidgetMediator instance</param>
        public virtual void RegisterMediator(IWidgetMediator mediator)
        {
            // Mediator names are unique. A second mediator with a name that is already registered
            // is ignored, and the first one stays.
            if (!_MediatorCollection.Contains(mediator.Name))
            {
                _MediatorCollection.Add(mediator);
            }
        }

        /// <summary>
        /// Registers the mediator to the data item.
        /// 
        /// NOTE: Please note that controls can be associated to more than one data item.
        /// Examples textbox for ErrorThreshold consists two textboxes one for
        /// low error threshold and another for high error threshold, in this scenario we have
        /// to have two data items with one control
        /// </summary>
        /// <param name="mediatorDefinition"></param>
        /// <returns></returns>
        public IWidgetMediator RegisterMediator(WidgetMediatorDefinition mediatorDefinition)
        {
            // Returns null and registers nothing when IncludeIf does not match the device feature
            // set or when the mediator type cannot be loaded.
            if (!string.IsNullOrEmpty(mediatorDefinition.IncludeIf))
            {
                if (!Device.IsFeatureSetMatch(mediatorDefinition.IncludeIf))
                {
                    return null;
                }
            }

            // No exception is caught in this method. A failure while resolving or initializing the
            // mediator propagates to the caller, and from InitializeMediators it stops the
            // remaining registrations.
            System.Type mediatorType = TypeLoader.LoadType(mediatorDefinition.Type);

            if (mediatorType == null)
            {
                Log.Error("Unable to load the type " + mediatorDefinition.Type + " part of mediator element " + mediatorDefinition.Name);
                return null;
            }
            // The container supplies the mediator's constructor arguments: its name, this
            // controller as IWidgetController and the current widget definition.
            CompactContainer container = new CompactContainer();
            container.AddComponentInstance("name", mediatorDefinition.Name);
            if (this != null)
            {
                IWidgetController dataConfiguration = this;
                container.AddComponentInstance("dataConfiguration", typeof(IWidgetController), dataConfiguration);
            }
            container.AddComponentInstance("WidgetDefinition", typeof(WidgetDefinition), Definition);
            container.AddComponent("mediator", typeof(IWidgetMediator), mediatorType);

            IWidgetMediator widgetMediator = container.Resolve<IWidgetMediator>();
            widgetMediator.Device = Device;
            // Initialize runs before the name check in RegisterMediator. A mediator whose name is
            // already taken is therefore still created, initialized and returned, but it never
            // receives notifications because the first one keeps the name.
            widgetMediator.Initialize();
            RegisterMediator(widgetMediator);

            return widgetMediator;
        }

        /// <summary>
        /// registers the mediators definition to the Widget Controller.
        /// 
        /// </summary>
        /// <param name="mediatorsDefinition">WidgetMediatorsDefinition</param>
        public void RegisterMediators(WidgetMediatorsDefinition mediatorsDefinition)
        {
            if (!string.IsNullOrEmpty(mediatorsDefinition.IncludeIf))
            {
                if (!Device.IsFeatureSetMatch(mediatorsDefinition.IncludeIf))
                {
                    return;
                }
            }
            foreach (WidgetMediatorDefinition mediatorDefinition in mediatorsDefinition.Children)
            {
                RegisterMediator(mediatorDefinition);
            }
        }
        /// <summary>
        /// Initializes the mediators given in the configuration element
        /// Config element contains the settings to map the ui control with the data item.
        /// </summary>
        protected void InitializeMediators()
        {
            if (Definition == null)
            {
                Log.Error("WidgetConfiguration is null ");
                return;
            }
            if (!Definition.ContainsElement("Mediators"))
            {
                return;
            }
            WidgetMediatorsDefinition mediatorsDefinition = Definition.GetElement("Mediators") as WidgetMediatorsDefinition;
            RegisterMediators(mediatorsDefinition);

        }

        #endregion Mediators

        #region Controls
        /// <summary>
        /// Process menu item, launch the widget mapped to the menu item
        /// </summary>
        /// <param name="menuDefinition">MenuItemDefinition instance</param>
        public void ProcessMenu(MenuItemDefinition menuDefinition)
        {
            if (Device != null)
                Device.LaunchUseCase(menuDefinition);
        }

        /// <summary>
        /// Method to hide the layouts from widget's list of child controls
        /// </summary>
        /// <param name="LayoutName"></param>
        public void HideLayout(string LayoutName)
        {
            IControl ctrl = GetControl(LayoutName);
            if (ctrl != null)
            {
                HideControl(ctrl);
                // Hiding a layout also abandons edits on its direct children. Each bound child
                // loses its hot flag and, when a device value is known, is reset to it, so hidden
                // values are not written. ShowLayout restores nothing, and only the layout's
                // immediate child definitions are visited.
                foreach (ElementDefinition childDefinition in ctrl.Definition.Children)
                {
                    DataItem dataItem = GetItem(childDefinition.Name);
                    if (dataItem != null)
                    {
                        dataItem.IsHot = false;
                        if (dataItem.DeviceValue != null)
                        {
                            dataItem.Value = dataItem.DeviceValue;
                        }
                    }
                }
            }
        }

        public void HideLayouts(params string[] toHideLayoutList)
        {
            Guard.ArgumentNotNull(toHideLayoutList, "toHideLayoutList");
            foreach (string item in toHideLayoutList)
            {
                HideLayout(item);
            }
        }

        public void ShowLayout(string LayoutName)
        {
            IControl ctrl = GetControl(LayoutName);
            if (ctrl != null)
            {
                ShowControl(ctrl);
            }
        }

        public void ShowLayouts(params string[] toShowLayoutList)
        {
            Guard.ArgumentNotNull(toShowLayoutList, "toShowLayoutList");
            foreach (string item in toShowLayoutList)
            {
                ShowLayout(item);
            }
        }

        public void EnableLayout(string LayoutName)
        {
            IControl ctrl = GetControl(LayoutName);
            if (ctrl != null)
            {
                EnableControl(ctrl);
            }
        }

        public void EnableLayouts(params string[] toEnableLayoutList)
        {
            Guard.ArgumentNotNull(toEnableLayoutList, "toEnableLayoutList");
            foreach (string item in toEnableLayoutList)
            {
                EnableLayout(item);
            }
        }

        public void DisableLayout(string LayoutName)
        {
            IControl ctrl = GetControl(LayoutName);
            if (ctrl != null)
            {
                DisableControl(ctrl);
            }
        }

        public void DisableLayouts(params string[] toDisableLayoutList)
        {
            Guard.ArgumentNotNull(toDisableLayoutList, "toDisableLayoutList");
            foreach (string item in toDisableLayoutList)
            {
                DisableLayout(item);
            }
        }

        #endregion Controls

        #region Data Item Event dispatchers

        public void UndoEdits()
        {
            // Only the items that GetHotItems returns are reverted. Invalid edits, and hot items
            // from sources other than Screen that are not device items, keep their values and hot
            // flags.
            ItemValueCollection hotItems = GetHotItems();
            ItemCollection undoItemCollection = new ItemCollection();
            foreach (ItemValue item in hotItems)
            {
                undoItemCollection.Add(new Item(item.Name));
                // Hot flags are cleared before the read, so later subscription updates, which skip
                // hot items, reach these items as well.
                ClearHotItem(item.Name);
            }
           // The read is asynchronous. Until its callback arrives, the items keep the edited
           // values while no longer marked hot. An empty collection sends no request.
           RefreshAsync(undoItemCollection);


        }

        #region OnDataItemAdded
        private void OnDataItemAdded(DataItem dataItem)
        {
            OnDataItemAdded(new DataItemEventArgs(dataItem));
        }

        private void OnDataItemAdded(DataItemEventArgs eventArgs)
        {
            // Each dispatcher skips null mediators and does nothing once Dispose has cleared the
            // collection.
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.DataItemAdded(this, eventArgs);
            }
        }
        #endregion OnDataItemAdded

        #region OnDataItemRemoved
        private void OnDataItemRemoved(DataItem dataItem)
        {
            OnDataItemRemoved(new DataItemEventArgs(dataItem));
        }

        private void OnDataItemRemoved(DataItemEventArgs eventArgs)
        {
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.DataItemRemoved(this, eventArgs);
            }
        }
        #endregion OnDataItemRemoved

        #region DataItemHidden
        private void OnDataItemHidden(DataItem dataItem)
        {
            OnDataItemHidden(new DataItemEventArgs(dataItem));
        }

        private void OnDataItemHidden(DataItemEventArgs eventArgs)
        {
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.DataItemHidden(this, eventArgs);
            }
        }
        #endregion DataItemHidden

        #region DataItemVisible
        private void OnDataItemVisible(DataItem dataItem)
        {
            OnDataItemVisible(new DataItemEventArgs(dataItem));
        }

        private void OnDataItemVisible(DataItemEventArgs eventArgs)
        {
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.DataItemVisible(this, eventArgs);
            }
        }
        #endregion DataItemVisible

        #region OnDeviceValueChanged
        protected void OnDeviceValueChanged(DataItem dataItem)
        {
            OnDeviceValueChanged(new DataItemEventArgs(dataItem));
        }

        /// <summary>
        /// OnDeviceValueChanged, DeviceValueChanged event is notified to the Mediator
        /// </summary>
        /// <param name="eventArgs"></param>
        protected void OnDeviceValueChanged(DataItemEventArgs eventArgs)
        {
            
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.DeviceValueChanged(this, eventArgs);
            }
        }
        #endregion OnDeviceValueChanged

        #region OnDataItemEnabled
        private void OnDataItemEnabled(DataItem dataItem)
        {
            OnDataItemEnabled(new DataItemEventArgs(dataItem));
        }

        private void OnDataItemEnabled(DataItemEventArgs eventArgs)
        {
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.DataItemEnabled(this, eventArgs);
            }
        }
        #endregion OnDataItemEnabled

        #region OnDataItemDisabled
        private void OnDataItemDisabled(DataItem dataItem)
        {
            OnDataItemDisabled(new DataItemEventArgs(dataItem));
        }

        private void OnDataItemDisabled(DataItemEventArgs eventArgs)
        {
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.DataItemDisabled(this, eventArgs);
            }
        }
        #endregion OnDataItemDisabled

        #region OnBeforeRead

        /// <summary>
        /// Widget controller or dialog controller invokes OnBeforeRead method after reading the values 
        /// from the device layer for the widget or dialog, the corresponding mediator will be notified for further processing.
        /// </summary>
        /// <param name="itemsToRead">collection of the items to read from device</param>
        public void OnBeforeRead(UIP.Data.ItemCollection itemsToRead)
        {
            // Called before the device read, with the items about to be read.
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.BeforeReadItems(itemsToRead);
            }
        }
        #endregion OnBeforeRead

        #region OnAfterRead

        /// <summary>
        /// Widget controller or dialog controller invokes OnAfterRead method after reading the values
        /// from the device layer for the widget or dialog, the corresponding mediator will be notified for further processing.
        /// </summary>
        /// <param name="response">contains the stauscode, itemresultcollection, diagnosticinfo collection if any</param>
        public void OnAfterRead(ReadResponse response)
        {
            OnAfterRead(new ResultValueItemsEventArgs(response));
        }
        #endregion OnAfterRead

        #region OnBeforeWrite

        /// <summary>
        /// Widget controller or dialog controller invokes OnBeforeWrite method before writing 
        /// the values to the device layer for the widget or dialog 
        /// </summary>
        /// <param name="itemsToWrite"></param>
        public void OnBeforeWrite(UIP.Data.ItemValueCollection itemsToWriteCollection)
        {
            OnBeforeWrite(new WriteItemsEventArgs(itemsToWriteCollection));
        }
        #endregion OnBeforeWrite

        #region OnAfterWrite

        /// <summary>
        /// Widget controller or dialog controller invokes OnAfterWrite method 
        /// after writing the values to the device layer for the widget or dialog,
        /// the corresponding mediator will be notified for further processing.
        /// </summary>
        /// <param name="response"></param>
        public void OnAfterWrite(FDAStatusCode statusCode, UIP.Data.ItemValueCollection itemsToWrite, UIP.Data.ItemResultCollection itemResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            // itemsToWrite is not forwarded, so mediators receive only the status, the per-item
            // results and the diagnostics.
            OnAfterWrite(new ResultItemsEventArgs(statusCode, itemResultCollection, diagnosticInfoCollection));
        }
        #endregion OnAfterWrite

        #region OnSubscribe
        public void OnSubscribe(ReadResponse response)
        {
            OnSubscribe(new SubscriptionEvent(response, Device));
        }
        #endregion OnSubscribe


        #region Priavte methods to Notify Mediator

        private void OnAfterRead(ResultValueItemsEventArgs eventArgs)
        {
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.AfterReadItems(this, eventArgs);
            }
        }

        private void OnBeforeWrite(WriteItemsEventArgs eventArgs)
        {
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.BeforeWriteItems(this, eventArgs);
            }
        }

        private void OnAfterWrite(ResultItemsEventArgs eventArgs)
        {
            if (_MediatorCollection == null)
                return;
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                if (mediator != null)
                    mediator.AfterWriteItems(this, eventArgs);
            }
        }

        public virtual void OnSubscribe(SubscriptionEvent eventArgs)
        {
            if (_MediatorCollection == null)
                return;
            // The loop runs over a copy of the mediator collection, so a mediator may register
            // mediators from AfterSubscribe. The other dispatchers iterate the live collection.
            foreach (IWidgetMediator mediator in _MediatorCollection.ToList())
            {
                if (mediator != null)
                    mediator.AfterSubscribe(this, eventArgs);
            }
        }
        #endregion Private methods to Notify Mediator
        #endregion Event dispatchers
        #endregion IWidgetController Members

        #region Public Methods

        /// <summary>
        /// Performes Synchronous Read.
        /// Sender sends the collection of items to read to the device and waits until the response
        /// is received to process the data
        /// </summary>
        /// <param name="collection">Collection of Items to read</param>
        public void GroupRefreshSync(UIP.Data.ItemCollection collection)
        {
            if (collection.Count > 0)
            {
                RefreshSync(collection);
            }
        }

        #region item manipulations methods
        /// <summary>
        /// sets hot item
        /// </summary>
        /// <param name="itemName">Name of the DataItem to set it as hot</param>
        public void SetHotItem(string itemName)
        {

            try
            {
                DataItem item = GetItem(itemName);
                if (item != null)
                    item.IsHot = true;
            }
            catch (Exception ex)
            {
                Log.Error("SetHotItem Exception occured",ex);
            }
        }
        public void SetHotItem(Item item)
        {
            SetHotItem(item.Name);
        }

        public void SetHotItems(UIP.Data.ItemCollection itemCollection)
        {
            foreach (Item item in itemCollection)
            {
                SetHotItem(item);
            }
        }
        public void ClearHotItem(string itemName)
        {
            try
            {
                DataItem item = GetItem(itemName);
                if (item != null)
                    item.IsHot = false;
            }
            catch (Exception ex)
            {
                Log.Error("error ", ex);
            }
        }

        public void ClearHotItem(Item item)
        {
            ClearHotItem(item.Name);
        }

        public void ClearHotItems(UIP.Data.ItemCollection itemCollection)
        {
            foreach (Item item in itemCollection)
            {
                ClearHotItem(item);
            }
        }

        public void ClearAllHotItems()
        {
            // Items with invalid data keep their hot flag. ClearInvalidHotItems clears those items
            // and their validation error, so calling both clears every item.
            foreach (DataItem item in _BindableItemCollection)
            {
                if (!item.IsInvalidData)
                {
                    if (item.IsHot)
                        item.IsHot = false;
                }
            }
        }

        public void ClearInvalidHotItems()
        {
            foreach (DataItem item in _BindableItemCollection)
            {
                if (item.IsInvalidData)
                {
                    item.IsHot = false;
                    item.ValidationError = null;
                }
            }
        }

        /// <summary>
        /// Returns true if any of the item is edited
        /// </summary>
        public bool IsHot
        {
            get
            {
                // Same rule as IsDirty: invalid hot items count here too.
                foreach (DataItem item in _BindableItemCollection)
                {
                    if (item.IsHot)
                        return true;
                }
                return false;
            }
        }

        public void ClearHotItemsBySource(string source)
        {
            // Items with invalid data are skipped. Screen clears non-device items, and any other
            // source clears device items.
            foreach (DataItem item in _BindableItemCollection)
            {
                if (!item.IsInvalidData)
                {
                    if (source == "Screen")
                    {
                        if (!item.IsDeviceItem)
                        {
                            if (item.IsHot)
                                item.IsHot = false;
                        }
                    }
                    else
                    {
                        if (item.IsHot)
                        {
                            if (item.IsDeviceItem)
                                item.IsHot = false;
                        }
                    }
                }
            }
        }

        public void ClearHotItem(ItemResult itemResult)
        {
            // Only a good status clears the flag, so items whose write failed stay hot.
            if (FDAStatusCode.IsGood(itemResult.StatusCode))
            {
                ClearHotItem(itemResult.Name);
            }
        }

        public void ClearHotItems(ItemResultCollection itemResultCollection)
        {
            foreach (ItemResult itemResult in itemResultCollection)
            {
                ClearHotItem(itemResult);
            }
        }

        #region HighlightColor
        /// <summary>
        /// Clears the highlighted state for the given dataItem
        /// </summary>
        /// <param name="itemName"></param>
        public void ClearItemHighlight(string itemName)
        {
            DataItem item = GetItem(itemName);
            if (item != null)
                item.IsHighlight = false;
        }

        public void ClearItemHighlight(Item item)
        {
            ClearItemHighlight(item.Name);
        }

        public void ClearItemsHighlight(UIP.Data.ItemCollection itemCollection)
        {
            foreach (Item item in itemCollection)
            {
                ClearItemHighlight(item);
            }
        }

        public void ClearAllItemsHighlightColor()
        {
            foreach (DataItem item in _BindableItemCollection)
            {
                item.IsHighlight = false;
            }
        }
        #endregion HighlightColor
        /// <summary>
        /// Returns the collection of readable device items, which doesn't exist in subscription
        /// </summary>
        /// <returns></returns>
        public UIP.Data.ItemCollection GetDeviceItemToReadCollection()
        {
            UIP.Data.ItemCollection readItemCollection = new UIP.Data.ItemCollection();
            foreach (DataItem item in _BindableItemCollection)
            {
                // Only device items outside every subscription are read, because subscribed items
                // get their values from subscription events. Each item is looked up in every
                // subscription, so the cost grows with the number of items times the number of
                // subscriptions.
                bool isIncludedInSubscription = IsIncludedInSubscription(item.Name);

                if (item.IsDeviceItem && !isIncludedInSubscription)
                {
                    readItemCollection.Add(item.GetItemToRead());
                }

            }
            return readItemCollection;
        }

        private bool IsIncludedInSubscription(string itemName)
        {
            bool isIncludedInSubscription = false;
            // Null entries are skipped, and the search stops at the first subscription that
            // contains the item.
            foreach (IDeviceDataSubscription subscription in _Subscriptions)
            {
                if (subscription != null)
                {
                    isIncludedInSubscription = subscription.ContainsItem(itemName);
                    if (isIncludedInSubscription)
                    {
                        break;
                    }
                }
            }
            return isIncludedInSubscription;
        }

        /// <summary>
        /// Returns the collection of items to read for the given widget
        /// </summary>
        /// <returns></returns>
        public UIP.Data.ItemCollection GetItemsToReadCollection()
        {
            return GetDeviceItemToReadCollection();
        }

        public UIP.Data.ItemCollection GetItemsToSubscribeCollection()
        {
            return GetDeviceItemToReadCollection();
        }

        public bool CanSubscribe()
        {
            return IsSubscribable;
        }
        #endregion item manipulations methods

        #region UI state managment methods
        private void UpdateItemValueInternal(UIP.Data.ItemValueResult valueResult, UIP.Common.DiagnosticInfo diagnosticInfo)
        {
            DataItem item = GetItem(valueResult.Name);
            // Related bound items are updated first, then the item's own device value. The result
            // may feed related items even when the item itself is not bound in this widget.
            if (RelatedItemToBindableItemMap.ContainsKey(valueResult.Name))
            {
                foreach (DataItem bindableItem in RelatedItemToBindableItemMap[valueResult.Name])
                {
                    bindableItem.UpdateRelatedItem(valueResult);
                }
            }
            if (item != null)
                item.SetDeviceValue(valueResult);
        }

        private void UpdateItemValueIfNotChangedInternal(UIP.Data.ItemValueResult valueResult, UIP.Common.DiagnosticInfo diagnosticInfo)
        {
            // A hot item is skipped entirely, including the fan-out to related items.
            if (!IsItemHot(valueResult.Name))
            {
                UpdateItemValueInternal(valueResult, diagnosticInfo);
            }
        }

        private void UpdateItemsValueInternal(UIP.Data.ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            foreach (ItemValueResult valueResult in valueResultCollection)
            {
                UpdateItemValueInternal(valueResult, null);
            }
        }

        private void UpdateItemsValueIfNotChangedInternal(UIP.Data.ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            // The loop runs over a copy, so changes made to the result collection while values are
            // applied do not break the enumeration.
            foreach (ItemValueResult valueResult in valueResultCollection.ToList())
            {
                UpdateItemValueIfNotChangedInternal(valueResult, null);
            }
        }

        /// <summary>
        /// Sets the read value as the device value of the DataItem and passes it to the items related to it
        /// </summary>
        /// <param name="valueResult">value read from the device</param>
        /// <param name="diagnosticInfo">diagnostic information of the read</param>
        public void UpdateItemValue(UIP.Data.ItemValueResult valueResult, UIP.Common.DiagnosticInfo diagnosticInfo)
        {
            UpdateItemValueInternal(valueResult, diagnosticInfo);
        }

        public virtual void UpdateItemsValue(UIP.Data.ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            UpdateItemsValueInternal(valueResultCollection, diagnosticInfoCollection);
        }

        public void UpdateItemValueIfNotChanged(UIP.Data.ItemValueResult valueResult, UIP.Common.DiagnosticInfo diagnosticInfo)
        {
            UpdateItemValueIfNotChangedInternal(valueResult, diagnosticInfo);
        }

        public void UpdateItemsValueIfNotChanged(UIP.Data.ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            UpdateItemsValueIfNotChangedInternal(valueResultCollection, diagnosticInfoCollection);
        }

        public void UpdateItemWriteResultInternal(UIP.Data.ItemResult itemResult, UIP.Common.DiagnosticInfo diagnosticInfo)
        {
            // Only good results change anything. The device value is set from the item's
            // UserValue, the value just written, without reading it back from the device.
            if (FDAStatusCode.IsGood(itemResult.StatusCode))
            {
                DataItem item = GetItem(itemResult.Name);
                if (item == null)
                {
                    return;
                }
                // A result for an item that is not bound here has already returned above.
                ClearHotItem(itemResult);
                if (item != null)
                    item.SetDeviceValue(new UIP.Data.ItemValueResult() { Name = itemResult.Name, Value = item.UserValue });
            }
        }

        public void UpdateItemsWriteResultInternal(UIP.Data.ItemResultCollection itemResultCollection,
        UIP.Common.DiagnosticInfoCollection diagnosticInfoCollection)
        {
            foreach (UIP.Data.ItemResult itemResult in itemResultCollection)
            {
                UpdateItemWriteResultInternal(itemResult, null);
            }
        }

        public void UpdateItemWriteResult(UIP.Data.ItemResult itemResult, UIP.Common.DiagnosticInfo diagnosticInfo)
        {
            UpdateItemWriteResultInternal(itemResult, diagnosticInfo);
        }
        public void UpdateItemsWriteResult(UIP.Data.ItemResultCollection itemResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            UpdateItemsWriteResultInternal(itemResultCollection, diagnosticInfoCollection);
        }
        #endregion UI state managment methods

        #region Read Write methods
        /// <summary>
        /// Get the collection of items to write which are marked as hot and are valid
        /// </summary>
        /// <returns></returns>
        public UIP.Data.ItemValueCollection GetHotItems()
        {
            UIP.Data.ItemValueCollection valueCollection = new UIP.Data.ItemValueCollection();

            foreach (DataItem item in _BindableItemCollection)
            {
                // A hot item is collected when it is a device item or when its source is Screen;
                // hot items from other non-device sources are left out. Items with invalid data
                // are never included, even when hot, so they stay hot after a write.
                if (item.IsHot && item.IsDeviceItem && !item.IsInvalidData)
                {
                    valueCollection.Add(GetItemValue(item));
                }
                else if (item.IsHot && item.Definition.Source == "Screen" &&
                         !item.IsInvalidData)
                {
                    valueCollection.Add(GetItemValue(item));
                }
            }
            return valueCollection;
        }

        /// <summary>
        /// Returns true if any invalid DataItem is marked as hot (edited)
        /// </summary>
        /// <returns></returns>
        public bool IsInValidHotItemsExist()
        {
            bool isInValidHotItemPresent = false;
            foreach (DataItem item in _BindableItemCollection)
            {
                if (item.IsHot && item.IsInvalidData)
                {
                    isInValidHotItemPresent = true;
                    break;
                }
            }

            return isInValidHotItemPresent;
        }

        /// <summary>
        /// It returns the hot item collection by source
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public UIP.Data.ItemValueCollection GetHotItemsBySource(string source)
        {
            UIP.Data.ItemValueCollection valueCollection = new UIP.Data.ItemValueCollection();
            foreach (DataItem item in _BindableItemCollection)
            {
                // Screen selects non-device items, and any other string selects device items.
                // Unlike GetHotItems, items with invalid data are included.
                if (source == "Screen")
                {
                    if (!item.IsDeviceItem && item.IsHot)
                    {
                        valueCollection.Add(GetItemValue(item));
                    }
                }
                else
                {
                    if (item.IsHot && item.IsDeviceItem)
                    {
                        valueCollection.Add(GetItemValue(item));
                    }
                }
            }
            return valueCollection;
        }

        /// <summary>
        /// Returns ItemValue for the given dataItem
        /// </summary>
        /// <param name="dataItem">DataItem which needs to be written</param>
        /// <returns>ItemValue Object</returns>
        public UIP.Data.ItemValue GetItemValue(UIP.Data.DataItem dataItem)
        {
            return dataItem.GetWritableValue();
        }

        /// <summary>
        /// Get the item value for the item name
        /// </summary>
        /// <param name="itemName">item name</param>
        /// <returns></returns>
        public UIP.Data.ItemValue GetItemValue(string itemName)
        {
            DataItem dataItem = GetItem(itemName);
            if (dataItem != null)
            {
                return GetItemValue(dataItem);
            }
            return null;
        }

        /// <summary>
        /// Get the item value for the item name
        /// </summary>
        /// <param name="itemName">item model</param>
        /// <returns></returns>
        public UIP.Data.ItemValue GetItemValue(Item item)
        {
            return GetItemValue(item.Name);
        }

        /// <summary>
        /// Gets all the dataItems in the Widget
        /// </summary>
        /// <returns>ItemValueCollection consists of all dataItems </returns>
        public UIP.Data.ItemValueCollection GetAllItemValueCollection()
        {
            UIP.Data.ItemValueCollection valueCollection = new UIP.Data.ItemValueCollection();
            foreach (DataItem item in _BindableItemCollection)
            {
                valueCollection.Add(GetItemValue(item));
            }
            return valueCollection;
        }

        /// <summary>
        /// Get the collection of the bindable items for the ui
        /// </summary>
        public DataItemCollection BindableItemCollection
        {
            get { return _BindableItemCollection; }
        }

        /// <summary>
        /// Returns true if an item is Hot st5art
        /// </summary>
        /// <param name="itemName">Item Name</param>
        /// <returns>bool is hot or not</returns>
        public bool IsItemHot(string itemName)
        {
            DataItem itemModel = GetItem(itemName);
            return itemModel != null && itemModel.IsHot;
        }

        /// <summary>
        /// Gets the dataItem for the given itemname
        /// </summary>
        /// <param name="itemName">DataItem name</param>
        /// <returns>DataItem</returns>
        public DataItem GetItem(string itemName)
        {
            // Null when the name is unknown or the stored item is not a DataItem.
            if (_BindableItemCollection != null)
            {
                if (!_BindableItemCollection.Contains(itemName))
                {
                    return null;
                }
                return _BindableItemCollection[itemName] as DataItem;
            }

            return null;
        }
        #endregion end of Read Write methods

        #region Control Manipulation methods

        /// <summary>
        /// Unhides the dataItem
        /// <remarks>The element will be by default visible</remarks>
        /// </summary>
        /// <param name="itemName">DataItem name</param>
        public void ShowItem(string itemName)
        {
            DataItem item = GetItem(itemName);
            if (item != null)
            {
                ShowItem(item);
            }
        }

        /// <summary>
        /// Unhides the dataItems
        /// <remarks>The element will be by default visible</remarks>
        /// </summary>
        /// <param name="toShowItemList">params of dataItem names</param>
        public void ShowItems(params string[] toShowItemList)
        {
            Guard.ArgumentNotNull(toShowItemList, "toShowItemList");

            foreach (var item in toShowItemList)
            {
                ShowItem(item);
            }
        }

        /// <summary>
        /// Unhides the data item given
        /// </summary>
        /// <param name="dataItem">DataItem</param>
        public void ShowItem(DataItem dataItem)
        {
            if (dataItem != null)
            {
                dataItem.Visible = true;
            }
        }

        /// <summary>
        /// Hides the dataItem
        /// <remarks>The element will be by default visible</remarks>
        /// </summary>
        /// <param name="itemName">DataItem name</param>
        public void HideItem(string itemName)
        {
            DataItem item = GetItem(itemName);
            if (item != null)
            {
                HideItem(item);
            }
        }

        /// <summary>
        /// Hides the dataItems
        /// <remarks>The element will be by default visible</remarks>
        /// </summary>
        /// <param name="toHideItemList">params of dataItem names</param>
        public void HideItems(params string[] toHideItemList)
        {
            Guard.ArgumentNotNull(toHideItemList, "toHideItemList");

            foreach (string item in toHideItemList)
            {
                HideItem(item);
            }
        }

        /// <summary>
        /// Hides the given dataItem
        /// </summary>
        /// <param name="dataItem">DataItem to hide</param>
        public void HideItem(DataItem dataItem)
        {
            if (dataItem != null)
            {
                dataItem.Visible = false;
            }
        }

        /// <summary>
        /// Enables the dataItem
        /// </summary>
        /// <param name="itemName">DataItem name</param>
        public void EnableItem(string itemName)
        {
            DataItem item = GetItem(itemName);
            if (item != null)
            {
                EnableItem(item);
            }
        }

        /// <summary>
        /// Enables the given dataItem
        /// </summary>
        /// <param name="dataItem">DataItem to enable</param>
        public void EnableItem(DataItem dataItem)
        {
            if (dataItem != null)
            {
                dataItem.Enabled = true;
            }
        }

        /// <summary>
        /// Enables the dataItems
        /// </summary>
        /// <param name="toEnableItemList">params of dataItem names</param>
        public void EnableItems(params string[] toEnableItemList)
        {
            Guard.ArgumentNotNull(toEnableItemList, "toEnableItemList");
            foreach (string item in toEnableItemList)
            {
                EnableItem(item);
            }
        }

        /// <summary>
        /// Disables the dataItem
        /// </summary>
        /// <param name="itemName">DataItem name</param>
        public void DisableItem(string itemName)
        {
            DataItem item = GetItem(itemName);
            if (item != null)
            {
                DisableItem(item);
            }
        }

        /// <summary>
        /// Disables the given dataItem
        /// </summary>
        /// <param name="dataItem">DataItem to disable</param>
        public void DisableItem(DataItem dataItem)
        {
            if (dataItem != null)
            {
                dataItem.Enabled = false;
            }
        }

        /// <summary>
        /// Disables the dataItems
        /// </summary>
        /// <param name="toDisableItemList">params of dataItem names</param>
        public void DisableItems(params string[] toDisableItemList)
        {
            Guard.ArgumentNotNull(toDisableItemList, "toDisableItemList");

            foreach (string item in toDisableItemList)
            {
                DisableItem(item);
            }
        }

        /// <summary>
        /// Sets the enable property of the widget
        /// </summary>
        /// <param name="control">IControl instance</param>
        public void EnableControl(IControl control)
        {
            if (control != null)
            {
                control.Enabled = true;
            }
        }

        /// <summary>
        /// Resets the enable property of the widget
        /// </summary>
        /// <param name="control">IControl instance</param>
        public void DisableControl(IControl control)
        {
            if (control != null)
            {
                control.Enabled = false;
            }
        }

        /// <summary>
        /// Sets the visibility property of the widget
        /// </summary>
        /// <param name="control">IControl instance</param>
        public void ShowControl(IControl control)
        {
            if (control != null)
            {
                control.Visible = true;
            }
        }

        /// <summary>
        /// Resets the visibility property of the widget
        /// </summary>
        /// <param name="control">IControl instance</param>
        public void HideControl(IControl control)
        {
            if (control != null)
            {
                control.Visible = false;
            }
        }

        /// <summary>
        /// Method to get the group from widget list of child controls
        /// </summary>
        /// <param name="groupName">name of the dataItem group on the widget</param>
        /// <returns>returns the IControl instance</returns>
        public IControl GetGroup(string groupName)
        {
            return GetControl(groupName);
        }

        /// <summary>
        /// hides the dataItem group
        /// </summary>
        /// <param name="groupName">name of the dataItem group on the widget</param>
        public void HideGroup(string groupName)
        {
            // Groups and layouts are controls looked up by name in the control dictionary, so only
            // the first control of that name is affected. The Item helpers act on bound data items
            // instead.
            IControl control = GetControl(groupName);
            if (control != null)
            {
                HideControl(control);
            }
        }
        /// <summary>
        /// Hides the dataItems given in the dataItem names
        /// </summary>
        /// <param name="toHideGroupList">params of dataItem group names</param>
        public void HideGroups(params string[] toHideGroupList)
        {
            Guard.ArgumentNotNull(toHideGroupList, "toHideGroupList");
            foreach (string item in toHideGroupList)
            {
                HideGroup(item);
            }
        }

        /// <summary>
        /// Unhides the dataItem group
        /// <remarks>By default dataItem group is visible</remarks>
        /// </summary>
        /// <param name="groupName">name of the dataItem group name</param>
        public void ShowGroup(string groupName)
        {
            IControl control = GetControl(groupName);
            if (control != null)
            {
                ShowControl(control);
            }
        }

        /// <summary>
        /// Unhides the dataItem groups
        /// <remarks>By default dataItem group is visible</remarks>
        /// </summary>
        /// <param name="toShowGroupList">params of dataItem group names</param>
        public void ShowGroups(params string[] toShowGroupList)
        {
            Guard.ArgumentNotNull(toShowGroupList, "toShowGroupList");
            foreach (string item in toShowGroupList)
            {
                ShowGroup(item);
            }
        }

        /// <summary>
        /// Enables the dataItem group
        /// </summary>
        /// <param name="groupName">name of the dataItem group</param>
        public void EnableGroup(string groupName)
        {
            IControl control = GetControl(groupName);
            if (control != null)
            {
                EnableControl(control);
            }
        }

        /// <summary>
        /// Enables the dataItem groups
        /// </summary>
        /// <param name="toEnableGroupList">params of dataItem group names</param>
        public void EnableGroups(params string[] toEnableGroupList)
        {
            Guard.ArgumentNotNull(toEnableGroupList, "toEnableGroupList");
            foreach (string item in toEnableGroupList)
            {
                EnableGroup(item);
            }
        }

        /// <summary>
        /// Disables the dataItem group
        /// </summary>
        /// <param name="groupName">name of the dataItem group name</param>
        public void DisableGroup(string groupName)
        {
            IControl control = GetControl(groupName);
            if (control != null)
            {
                DisableControl(control);
            }
        }

        /// <summary>
        /// Disables the dataItem groups
        /// </summary>
        /// <param name="toDisableGroupList">params of dataItem group names</param>
        public void DisableGroups(params string[] toDisableGroupList)
        {
            Guard.ArgumentNotNull(toDisableGroupList, "toDisableGroupList");
            foreach (string item in toDisableGroupList)
            {
                DisableGroup(item);
            }
        }

        /// <summary>
        /// Used to enable or disable the given groups
        /// </summary>
        /// <param name="value">boolean flag help resolve to groups</param>
        /// <param name="toEnableOrDisableGroupList">params of dataItem group names</param>
        public void EnableOrDisableGroups(bool value, params string[] toEnableOrDisableGroupList)
        {
            // Runs synchronously on the application's UI dispatcher, so it can be called from any
            // thread, but Application.Current must exist. It is the only show, hide, enable or
            // disable helper here that switches threads; the others run on the calling thread.
            Application.Current.Dispatcher.Invoke(new System.Action(() => {
                if (value)
                {
                    EnableGroups(toEnableOrDisableGroupList);
                }
                else
                {
                    DisableGroups(toEnableOrDisableGroupList);
                }
            }));
        }


        /// <summary>
        /// Returns item value collection for the given bindable item collection
        /// </summary>
        /// <param name="bindableItemCollection">bindable item collection  </param>
        /// <returns>ItemValue Collection</returns>
        public UIP.Data.ItemValueCollection GetWritableItems(DataItemCollection bindableItemCollection)
        {
            UIP.Data.ItemValueCollection valueCollection = new UIP.Data.ItemValueCollection();
            foreach (DataItem item in bindableItemCollection)
            {
                valueCollection.Add(GetItemValue(item));
            }
            return valueCollection;
        }

        /// <summary>
        /// Method to write the item value collection
        /// </summary>
        /// <param name="bindableItemCollection">bindable item collection to write </param>
        /// <returns>FDAStautsCode enum indicates the return result</returns>
        public FDAStatusCode WriteItems(DataItemCollection bindableItemCollection)
        {
            // Every item in the collection is written, hot or not, because GetWritableItems
            // applies no filter.
            UIP.Data.ItemValueCollection valueCollection = GetWritableItems(bindableItemCollection);
            return WriteItems(valueCollection);
        }

        public FDAStatusCode WriteSync(DataItemCollection bindableItemCollection)
        {
            // This is the same synchronous write as WriteItems(DataItemCollection).
            return WriteItems(bindableItemCollection);
        }

        public FDAStatusCode WriteAsync(UIP.Data.ItemValueCollection valueCollection)
        {
            if (valueCollection.Count == 0)
            {
                return FDAStatusCode.Good;
            }

            //invoke mediator
            OnBeforeWrite(valueCollection);
            Device.WriteAsync(new OperationContext(), valueCollection, writeResponse =>
            {
                if (writeResponse != null)
                {
                    OnAfterWrite(new ResultItemsEventArgs(writeResponse.Status, writeResponse.ResultCollection, writeResponse.DiagnosticInfoColleciton));
                    UpdateItemsWriteResult(writeResponse.ResultCollection, writeResponse.DiagnosticInfoColleciton);
                }
            });
            return FDAStatusCode.Good;
        }

        public FDAStatusCode WriteItem(DataItem dataItem)
        {
            UIP.Data.ItemValueCollection valueCollection = new UIP.Data.ItemValueCollection();
            valueCollection.Add(GetItemValue(dataItem));
            var result = WriteItems(valueCollection);
            // The hot flag is cleared here only when the overall status is good. WriteItems has
            // already cleared it for each item with a good result.
            if (FDAStatusCode.IsGood(result))
            {
                ClearHotItem(dataItem.Name);
            }
            return result;
        }

        public FDAStatusCode WriteAsync(DataItemCollection bindableItemCollection)
        {
            UIP.Data.ItemValueCollection valueCollection = GetWritableItems(bindableItemCollection);
            return WriteAsync(valueCollection);
        }


        /// <summary>
        /// Writes the given ItemValue Collection to the device
        /// </summary>
        /// <param name="valueCollection">Item Value Collection to be written</param>
        /// <returns>FDAStatusCode</returns>
        public FDAStatusCode WriteItems(UIP.Data.ItemValueCollection valueCollection)
        {
            // An empty collection returns Good without calling the device or any mediator.
            if (valueCollection.Count == 0)
            {
                return FDAStatusCode.Good;
            }

            //invoke mediator
            OnBeforeWrite(valueCollection);
            UIP.Data.ItemResultCollection itemResultCollection;
            DiagnosticInfoCollection diagnosticInfoCoolleciton;
            //invoke device layer
            FDAStatusCode statusCode = Device.Write(new OperationContext(), valueCollection, out itemResultCollection, out diagnosticInfoCoolleciton);
            //invoke mediator
            OnAfterWrite(new ResultItemsEventArgs(statusCode, itemResultCollection, diagnosticInfoCoolleciton));
            // This runs after OnAfterWrite, so mediators still see successfully written items as
            // hot. For each good result the hot flag is cleared and the written value becomes the
            // device value. Failed items stay hot and remain in GetHotItems.
            UpdateItemsWriteResult(itemResultCollection, diagnosticInfoCoolleciton);

            return statusCode;
        }

        /// <summary>
        /// Get all the hot items from the given bindable items
        /// </summary>
        /// <param name="bindableItemCollection">bindableitem collection contining bindable items </param>
        /// <returns>ItemValueCollection consists of all hot items in the given bindable items</returns>
        public UIP.Data.ItemValueCollection GetHotItems(DataItemCollection bindableItemCollection)
        {
            UIP.Data.ItemValueCollection valueCollection = new UIP.Data.ItemValueCollection();
            foreach (DataItem item in bindableItemCollection)
            {
                if (item.IsHot)
                    valueCollection.Add(GetItemValue(item));
            }
            return valueCollection;
        }

        /// <summary>
        /// Write the hot items present in the given bindable items
        /// </summary>
        /// <param name="bindableItemCollection">bindable items collection</param>
        /// <returns>hotitems of the bindable items</returns>
        public FDAStatusCode WriteHotItems(DataItemCollection bindableItemCollection)
        {
            UIP.Data.ItemValueCollection valueCollection = GetHotItems(bindableItemCollection);
            return WriteHotItems(valueCollection);
        }

        /// <summary>
        /// Tries to write all the hot dataItems
        /// </summary>
        /// <returns>returns the FDAStatusCode</returns>
        public FDAStatusCode WriteHotItems()
        {
            UIP.Data.ItemValueCollection valueCollection = GetHotItems();
            return WriteHotItems(valueCollection);
        }

        public IAsyncResult WriteHotItemsAsync(int priority, DeviceWriteCallback callback = null)
        {
            DeviceReadWriteAsyncResult result = new DeviceReadWriteAsyncResult();
            UIP.Data.ItemValueCollection valueCollection = GetHotItems();

            // With nothing to write, a completed result is returned, callback is never called and
            // no mediator is notified.
            if (valueCollection.Count == 0)
            {
                Log.Debug("WriteHotItemsAsync : Value collection is empty. ");
                result.IsCompleted = true;
                return result;
            }

            //invoke mediator for before write
            OnBeforeWrite(valueCollection);

            // Device.WriteAsync must return a DeviceReadWriteAsyncResult, because the cast throws
            // InvalidCastException otherwise. Unlike the reads, no session ID is set on this
            // request.
            result = (DeviceReadWriteAsyncResult)Device.WriteAsync(new OperationContext { Priority = priority }, valueCollection, writeResponse =>
            {
                // A null response skips the mediators, the hot-item update and the caller's
                // callback alike.
                if (writeResponse != null)
                {
                    OnAfterWrite(new ResultItemsEventArgs(writeResponse.Status, writeResponse.ResultCollection, writeResponse.DiagnosticInfoColleciton));
                    // Mediators get OnAfterWrite before hot flags are cleared, and the caller's
                    // callback runs last.
                    UpdateItemsWriteResult(writeResponse.ResultCollection, writeResponse.DiagnosticInfoColleciton);
                    if (callback != null)
                    {
                        callback(writeResponse);
                    }
                }
            });


            return result;
        }

        /// <summary>
        /// Get the device item which are hot and writes to the device
        /// </summary>
        /// <param name="valueCollection">value collection of the items to be written</param>
        /// <returns>FDAStatusCode</returns>
        public FDAStatusCode WriteHotItems(UIP.Data.ItemValueCollection valueCollection)
        {
            if (valueCollection.Count == 0)
            {
                return FDAStatusCode.Good;
            }

            //invoke mediator
            OnBeforeWrite(valueCollection);
            UIP.Data.ItemResultCollection itemResultCollection;
            DiagnosticInfoCollection diagnosticInfoCoolleciton;
            //invoke device layer
            FDAStatusCode statusCode = Device.Write(new OperationContext(), valueCollection, out itemResultCollection, out diagnosticInfoCoolleciton);
            //invoke mediator
            OnAfterWrite(new ResultItemsEventArgs(statusCode, itemResultCollection, diagnosticInfoCoolleciton));
            UpdateItemsWriteResult(itemResultCollection, diagnosticInfoCoolleciton);
            // Per-item status: a good result sets Status to Good and clears the hot flag; an error
            // sets Status to Error and leaves the item hot; a code that is neither keeps the
            // earlier Status.
            foreach (var itemResult in itemResultCollection)
            {
                DataItem dataItem = GetItem(itemResult.Name);
                if (dataItem != null)
                {
                    if (FDAStatusCode.IsGood(itemResult.StatusCode))
                    {
                        dataItem.Status = IOStatus.Good;
                        dataItem.IsHot = false;
                    }
                    else if (FDAStatusCode.IsError(itemResult.StatusCode))
                    {
                        dataItem.Status = IOStatus.Error;
                    }
                }
            }
            // Reads back, synchronously, every device item not covered by a subscription, so the
            // items hold the device's values before the method returns.
            RefreshSync();
            return statusCode;
        }

        /// <summary>
        /// It return the items to read from the bindable item collections
        /// </summary>
        /// <param name="itemsToRefresh">Bindable items</param>
        /// <returns>ItemCollection for the bindable items</returns>
        public UIP.Data.ItemCollection GetItemsToReadFromBindableCollection(DataItemCollection itemsToRefresh)
        {
            UIP.Data.ItemCollection itemsToRead = new UIP.Data.ItemCollection();
            foreach (DataItem item in itemsToRefresh)
            {
                itemsToRead.Add(item.GetItemToRead());
            }
            return itemsToRead;
        }

        /// <summary>
        /// Performs synchronous read request, top or raise the event using the mediator
        /// </summary>
        /// <param name="itemsToRefresh">bindable items collection</param>
        public void RefreshSync(DataItemCollection itemsToRefresh)
        {
            UIP.Data.ItemCollection itemsToRead = GetItemsToReadFromBindableCollection(itemsToRefresh);
            RefreshSync(itemsToRead);
        }

        /// <summary>
        /// Performs synchronous read request, top or raise the event using the mediator
        /// </summary>
        /// <param name="itemsToRead">item collection to read</param>
        public void RefreshSync(UIP.Data.ItemCollection itemsToRead)
        {
            // There is no empty check here. RefreshSync() and GroupRefreshSync skip empty
            // collections before calling this method.
            ItemValueResultCollection resultCollection = null;
            DiagnosticInfoCollection diagnosticInfoCollection = null;
            //Invoke mediator
            OnBeforeRead(itemsToRead);
            FDAStatusCode statusCode = Device.Read(new OperationContext(), itemsToRead, out resultCollection, out diagnosticInfoCollection);
            // Results are applied whatever the returned status code, and before OnAfterRead, so
            // mediators see the updated items. The device's diagnostics reach only the response
            // passed to mediators; the items get an empty collection.
            UpdateItemsValue(resultCollection, new DiagnosticInfoCollection());
            //Invoke mediator
            ReadResponse response = new ReadResponse(statusCode, resultCollection, diagnosticInfoCollection);

            OnAfterRead(response);
        }

        /// <summary>
        /// Performs synchronous read request, top or raise the event using the mediator
        /// </summary>
        public void RefreshSync()
        {
            UIP.Data.ItemCollection itemsToRead = GetItemsToReadCollection();
            if (itemsToRead.Count > 0)
            {
                RefreshSync(itemsToRead);
            }
        }

        /// <summary>
        /// Converts the bindable items collection to the non-bindable items collection
        /// initiates the asynchronous read by using the mediator
        /// the response is processed and notifies the mediator in one of the following callbacks
        /// 1. OnAfterRead
        /// 2. OnSubscribe
        /// </summary>
        /// <param name="itemsToRefresh">bindable items collection</param>
        public void RefreshAsync(DataItemCollection itemsToRefresh)
        {
            UIP.Data.ItemCollection itemsToRead = GetItemsToReadFromBindableCollection(itemsToRefresh);
            if (itemsToRead.Count > 0)
            {
                RefreshAsync(itemsToRead);
            }
        }

        public virtual void RefreshAsync(UIP.Data.ItemCollection itemsToRead)
        {
            // Only a non-null, empty collection returns early. A null collection is passed on to
            // OnBeforeRead and to the device.
            if (itemsToRead != null && itemsToRead.Count == 0)
                return;
            //Invoke mediator
            OnBeforeRead(itemsToRead);
            // The request uses priority 1 and this controller's session ID, and CancelRequests
            // cancels by that ID. Only the latest request is kept in _RefreshAsyncResult.
            _RefreshAsyncResult = Device.ReadAsync(new OperationContext { Priority = (int)DiagnosticPriority.Normal, SessionID = _SessionID }, itemsToRead, response =>
            {
                try
                {
                    if (response != null && response.ResultCollection != null)
                    {
                       
                        // Device variables are updated before the bound items, and both are
                        // updated before mediators get OnAfterRead. UpdateItemsValue also applies
                        // results to hot items, unlike the subscription path, which skips them.
                        UpdateVariableCollection(response.ResultCollection);
                        UpdateItemsValue(response.ResultCollection, new DiagnosticInfoCollection());
                        //Invoke mediator
                        OnAfterRead(response);

                        // With no subscriptions, this read is what enables the widget. With
                        // subscriptions, enabling waits for Subscription_DeviceSubscriptionEvent.
                        if (_Subscriptions != null && _Subscriptions.Count == 0)
                        {
                            Widget.SetEnableState(true);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Exceptions in the callback are logged and go no further, because the caller
                    // has already returned.
                    Log.Error("Error while processing callback ", ex);
                }
            });
        }


        protected void UpdateVariableCollection(ItemValueResultCollection resultCollection)
        {
            foreach (var itemResult in resultCollection)
            {
                // Results with no name are skipped. The device creates the variable when none
                // exists yet.
                if (itemResult != null && !string.IsNullOrWhiteSpace(itemResult.Name))
                {
                    IVariable variable = Device.GetOrCreateVariable(itemResult.Name);
                    
                    if(variable != null)
                    {
                        variable.UpdateValue(itemResult);
                    }
                }
            }
        }
        /// <summary>
        /// Unlike RefreshAsync(ItemCollection), an empty collection is still sent to the device,
        /// and the widget's enable state is never changed here.
        /// </summary>
        public void RefreshAsync(UIP.Data.ItemCollection itemsToRead, int priority)
        {
            //Invoke mediator
            OnBeforeRead(itemsToRead);
            _RefreshAsyncResult = Device.ReadAsync(new OperationContext { Priority = priority, SessionID = _SessionID }, itemsToRead, response =>
            {
                try
                {
                    if (response != null && response.ResultCollection != null)
                    {
                        UpdateVariableCollection(response.ResultCollection);
                        UpdateItemsValue(response.ResultCollection, new DiagnosticInfoCollection());
                        //Invoke mediator
                        OnAfterRead(response);
                    }

                }
                catch (Exception ex)
                {
                    Log.Error("Error while processing callback ", ex);
                }
            });

        }

        /// <summary>
        /// Cancel all the current request cancels the asynchronous request for the controller
        /// </summary>
        public void CancelRequests()
        {
            Device.CancelRequests(_SessionID);
        }

        /// <summary>
        /// Converts the bindable items collection to the non-bindable items collection
        /// initiates the asynchronous read using the mediator API's
        /// the response is processed and notifies the mediator in one of the following callbacks
        /// 1. OnAfterRead
        /// 2. OnSubscribe
        /// </summary>
        public void RefreshAsync()
        {
            UIP.Data.ItemCollection itemsToRead = GetItemsToReadCollection();
            RefreshAsync(itemsToRead);
        }

        /// <summary>
        /// Handle Device write response after the successful write event
        /// </summary>
        /// <param name="response">Response contains write status</param>
        protected virtual void DeviceWriteCallback(WriteResponse response)
        {
            try
            {
                    foreach (ItemResult result in response.ResultCollection)
                {
                    string nm = result.Name;
                    object value = result.Result;
                }

                // Only good results clear the hot flag, so failed items stay hot. The read that
                // follows covers all unsubscribed device items, not just the written ones.
                ClearHotItems(response.ResultCollection);
                RefreshSync();
            }
            catch (Exception ex)
            {
                Log.Error("Error while processing callback ",ex);
            }
        }

        private void AddToPrimarySubscription(string itemName)
        {

        }
        #endregion Read Write methods
        #region Subscription methods

        public virtual void Subscribe()
        {
            // IsSubscribable is copied from the definition when Definition is set. When it is
            // false, no subscription is started and mediators are not asked to set up theirs.
            if (!CanSubscribe())
                return;

            ResumeSubscription();

            // Mediators set up their own subscriptions only after the widget's subscriptions have
            // started.
            foreach (var mediator in _MediatorCollection)
                mediator.InitializeSubscription();
        }

        /// <summary>
        /// Starts every collected subscription. For each one it registers the subscription with the
        /// device, attaches the event handler and calls Subscribe.
        /// </summary>
        public virtual void ResumeSubscription()
        {
            if (_Subscriptions != null)
            {
                foreach (IDeviceDataSubscription subscription in _Subscriptions)
                {
                    if (subscription != null)
                    {
                        // Builds RelatedItemToBindableItemMap from each bound item's related
                        // items, for the fan-out done in UpdateItemValueInternal. Example: if item
                        // A lists B as related, the map entry for B holds A, and a value arriving
                        // for B is passed to A.UpdateRelatedItem. The map is filled only here, so
                        // reads made before the first Subscribe or ResumeSubscription do not reach
                        // related items.
                        foreach (DataItem dataItem in _BindableItemCollection)
                        {
                            foreach (var dependedItem in dataItem.GetRelatedDataItems())
                            {

                                List<DataItem> bindableItems = null;

                                if (RelatedItemToBindableItemMap.ContainsKey(dependedItem.Name))
                                {
                                    bindableItems = RelatedItemToBindableItemMap[dependedItem.Name];
                                }
                                else
                                {
                                    bindableItems = new List<DataItem>();
                                    RelatedItemToBindableItemMap[dependedItem.Name] = bindableItems;
                                }

                                bindableItems.Add(dataItem);
                            }
                        }

                        // Each call adds the handler again. A C# event handler added twice runs
                        // twice per event, so calls must alternate with PauseSubscription or
                        // UnSubscribe.
                        subscription.DeviceSubscriptionEvent += Subscription_DeviceSubscriptionEvent;

                        Device.AddSubscription(subscription);
                        subscription.Subscribe();
                    }
                }
            }
        }

        public virtual void PauseSubscription()
        {
            if (_Subscriptions != null)
            {
                foreach (IDeviceDataSubscription subscription in _Subscriptions)
                {
                    if (subscription != null)
                    {
                        // Pausing stops delivery and detaches the handler but keeps each
                        // subscription registered with the device. UnSubscribe does the opposite:
                        // it removes the subscription from the device and detaches the handler
                        // without calling Unsubscribe on it.
                        subscription.Unsubscribe();
                        subscription.DeviceSubscriptionEvent -= Subscription_DeviceSubscriptionEvent;
                    }
                }
            }
        }

        public virtual void UnSubscribe()
        {
            if (_Subscriptions != null)
            {
                foreach (IDeviceDataSubscription subscription in _Subscriptions)
                {
                    if (subscription != null)
                    {
                        subscription.DeviceSubscriptionEvent -= Subscription_DeviceSubscriptionEvent;
                        Device.RemoveSubscription(subscription);
                    }
                }
            }
        }

        protected virtual void Subscription_DeviceSubscriptionEvent(object sender, SubscriptionEvent eventArgs)
        {
            // An event with no diagnostic collection is dropped as a whole, including its values.
            if (eventArgs == null || eventArgs.Response == null || eventArgs.Response.ResultCollection == null || eventArgs.Response.DiagnosticInfoColleciton == null)
                return;

            // Only items that are not hot take the new value, so an item with a pending edit keeps
            // it while subscription updates keep arriving.
            UpdateItemsValueIfNotChanged(eventArgs.Response.ResultCollection, eventArgs.Response.DiagnosticInfoColleciton);

            OnSubscribe(eventArgs.Response);
            if (_Subscriptions == null)
                return;

            //for the very first time update the control status
            IDeviceDataSubscription subscription = _Subscriptions.Where(S => S.UpdatedOnce == false).FirstOrDefault();

            // The widget is enabled once no subscription still has UpdatedOnce false, that is,
            // after every subscription has delivered at least once. An empty collection also
            // qualifies. The check runs on every event, so SetEnableState(true) is called again on
            // each event after that point.
            if (subscription == null)
            {
                Widget.SetEnableState(true);
            }
        }

        public virtual void OnDeviceSubscribe(object sender, SubscriptionEvent eventArgs)
        {
        }

        #endregion Subscription methods

        #region Data Item Methods

        protected void AddDataItem(DataItem bindableDataItem)
        {
            // Item names are unique. A second item with a name already present is dropped, and
            // mediators are not notified.
            if (!_BindableItemCollection.Contains(bindableDataItem.Name))
            {
                _BindableItemCollection.Add(bindableDataItem);
                OnDataItemAdded(bindableDataItem);
            }
        }

        #endregion Data Item Methods

        #region Device event execution

        public virtual void PublishEvent(string eventName) { }

        /// <summary>
        /// Runs a configured event by publishing states and executing operations listed under it,
        /// in document order. An empty name returns false. With no EventSubscription element, only
        /// OnFinish returns true. With the element present but the event not listed, OnFinish and
        /// OnNext return true and every other name returns false. An event whose IncludeIf does not
        /// match the device feature set returns false. Otherwise the result is true unless an
        /// operation returns false.
        /// </summary>
        public virtual bool ExecuteEvent(string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
                return false;

            EventSubscriptionDefinition eventSubscriptionCollection = null;
            Log.Info("Perform operation " + eventName);

            try
            {
                if (Definition.ContainsElement("EventSubscription"))
                {
                    eventSubscriptionCollection = Definition.GetElement("EventSubscription") as EventSubscriptionDefinition;
                }

                //For safely coming out from the widget,
                //Even if there is no event subscription
                if (eventSubscriptionCollection == null)
                {
                    if (eventName == "OnFinish")
                    {
                        return true;
                    }
                    else
                        return false;
                }
                if (eventSubscriptionCollection.ContainsElement(eventName))
                {
                   EventDefinition eventDefinition = eventSubscriptionCollection.GetElement(eventName) as EventDefinition;
                    if (eventDefinition == null)
                        return false;
                    if (!string.IsNullOrEmpty(eventDefinition.IncludeIf))
                    {
                        if (!Device.IsFeatureSetMatch(eventDefinition.IncludeIf))
                        {
                            return false;
                        }
                    }

                    // Children run in order and are not rolled back. For example, with
                    // PublishState S1, then an operation A that returns false, then an operation
                    // B: S1 is applied, A runs and the method returns false before B is reached,
                    // while S1 stays applied.
                    foreach (OperationalDefinition operationalDefinition in eventDefinition.Children)
                    {
                        if (operationalDefinition is PublishStateDefinition)
                        {
                            PublishState(operationalDefinition.Name);
                        }
                        if (operationalDefinition is ExecuteOperationDefinition)
                        {
                            ExecuteOperationDefinition executeOperationDefintion = operationalDefinition as ExecuteOperationDefinition;
                            if (!string.IsNullOrEmpty(executeOperationDefintion.IncludeIf))
                            {
                                if (!Device.IsFeatureSetMatch(executeOperationDefintion.IncludeIf))
                                {
                                    continue;
                                }
                            }
                            try
                            {
                                // An operation that cannot be found or created is skipped and does
                                // not affect the result. An exception thrown by an operation is
                                // caught below and only logged, and the loop continues as if it
                                // had succeeded.
                                var operation = GetOrCreateOperation(operationalDefinition.Name);
                                if (operation != null)
                                {
                                    // Operation instances are cached in the operation collection
                                    // and shared by later calls, so Device is assigned again on
                                    // every execution.
                                    operation.Device = Device;
                                    
                                    //Since the execute method returns Boolean value, we can make use of to check the correcness and incorrectness of the operation...
                                    if (!operation.Execute())
                                        return false;

                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Error("Event Error while performing the operation " + operationalDefinition.Name + " exception : " + ex.Message);
                            }
                        }
                    }
                }
                else if (eventName != "OnFinish" && eventName != "OnNext")
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Any other failure is logged and the method still returns true, so callers see it
                // as success.
                Log.Error("Error while performing operation " + eventName + " On widget " + Definition.Name, ex);
            }

            return true;

        }

        public virtual bool ExecuteEvent(ControlDefinition controlDefinition)
        {


            return true;
        }

        public virtual bool ExecuteOperation(string operationName)
        {
            bool status = false;
            try
            {
                // Returns false when the operation is missing, when it returns false or when it
                // throws. The caller cannot tell these cases apart.
                var operation = GetOrCreateOperation(operationName);
                if (operation != null)
                {
                    operation.Device = Device;
                    status = operation.Execute();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error while performing the operation" + operationName + " exception : " + ex.Message);
            }

            return status;
        }

        public virtual bool ExecuteOperation(ControlDefinition controlDefinition)
        {
            bool status = false;
            try
            {
                // The control's Action names the operation. ControlDefinition is set on the
                // cached, shared instance, so it stays set for later runs of the same operation,
                // including runs started through ExecuteOperation(string).
                var operation = GetOrCreateOperation(controlDefinition.Action);
                if (operation != null)
                {
                    operation.Device = Device;
                    operation.ControlDefinition = controlDefinition;

                    status = operation.Execute();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error occured while performing the operation " + controlDefinition.Action, ex);
            }

            return status;
        }

        #region CanSubscription/Can Enable State/CanVisible State
        #region CanSubscription
        protected bool CanInclude(ElementDefinition elementDefintion)
        {
            return IsExpressionMatch(elementDefintion.IncludeIf);
        }

        protected bool IsExpressionMatch(string expression)
        {
            // No expression means no condition, so it matches.
            if (string.IsNullOrEmpty(expression))
            {
                return true;
            }
            if (Device.IsFeatureSetMatch(expression))
            {
                return true;
            }

            return false;
        }
        #endregion CanSubscription

        #region Enable State
        protected bool CanEnable(string expression)
        {
            // Enable and visible conditions follow the same rule as IncludeIf: an empty expression
            // is true.
            return IsExpressionMatch(expression);
        }
        #endregion Enable State

        #region Visible State
        protected bool CanVisible(string expression)
        {
            return IsExpressionMatch(expression);
        }
        #endregion Visible State

        #region Control Enable state and Visible state
        protected bool CanEnable(ControlStateDefinition controlState)
        {
            return CanEnable(controlState.EnableIf);
        }

        protected bool CanVisible(ControlStateDefinition controlState)
        {
            return CanVisible(controlState.VisibleIf);
        }
        #endregion Control Enable state and Visible state
        #endregion CanSubscription/Can Enable State/CanVisible State

        #region SyncUIWithDevice
        /// <summary>
        /// Synchronizes the widget's UI with Device data in order to know the
        /// connection status
        /// </summary>
        protected void SyncUIWithDevice()
        {
            if (Definition.IsReadAsync)
            {
                RefreshAsync();
            }
            else
            {
                RefreshSync();
            }
        }

        #endregion SyncUIWithDevice  

        protected void ClearWidget()
        {
            // Subscriptions are detached first, so no subscription event is handled against the
            // cleared collection. The items' change handlers stay attached.
            UnSubscribe();
            _BindableItemCollection.Clear();
        }
        /// <summary>
        /// This method wouldn't trigger OnAfterWrite Events
        /// </summary>
        /// <param name="dataItems"></param>
        public void OnBeforeWriteDataItems(UIP.Data.ItemValueCollection dataItems)
        {
            OnBeforeWrite(dataItems);
        }

        /// <summary>
        /// For enlisting the features
        /// </summary>
        /// <param name="name"></param>
        public void AddFeature(string name)
        {
            // Duplicate names are ignored. _isBelongToFeature is set on the first add and stays
            // set, even after ResetFeatureList.
            if (!_FeatureList.Contains(name))
            {
                _FeatureList.Add(name);
                _isBelongToFeature = true;
            }
        }

        public void AddFeatures(List<string> names)
        {
            foreach (var item in names)
            {
                AddFeature(item);
            }
        }

        public void ResetFeatureList()
        {
            _FeatureList.Clear();
        }

        public void AddFeatureByExpression(string expression)
        {
            // Feature names come from the parsed expression. A null or empty expression adds
            // nothing.
            if (!string.IsNullOrEmpty(expression))
            {
                ExpressionParser parser = new ExpressionParser(expression);
                AddFeatures(parser.FeatureList);
            }
        }

        /// <summary>
        /// To create bindable data item
        /// </summary>
        /// <param name="dataItemName"></param>
        /// <returns></returns>
        public DataItem GetOrCreateBindableDataItem(string dataItemName)
        {
            // A blank name or a failed creation returns null, and failures are logged.
            if (!string.IsNullOrWhiteSpace(dataItemName))
            {
                IDataItem dataItem = null;
                // An existing item is returned as it is, so the handlers below are attached only
                // once per item.
                if (_BindableItemCollection.Contains(dataItemName))
                {
                    dataItem = _BindableItemCollection[dataItemName];
                    return dataItem as DataItem;
                }
                try
                {
                    dataItem = Device.CreateBindableDataItem(dataItemName);
                    if (dataItem == null)
                    {
                        Log.Error("Error while creating BindableDataItem" + dataItemName);
                        return null;
                    }
                    DataItem bindableDataItem = dataItem as DataItem;
                    // Handlers are attached before AddDataItem notifies mediators, so value
                    // changes made from DataItemAdded already reach them.
                    bindableDataItem.UserChangedDataItem += DataItem_UserChangedDataItem;
                    bindableDataItem.DeviceValueChanged += DataItem_DeviceValueChanged;
                    AddDataItem(bindableDataItem);

                    return dataItem as DataItem;

                }
                catch (Exception ex)
                {
                    Log.Error("Error while creating BindableDataItem", ex);
                }
            }
            return null;
        }

        private void ResourceProvider_LanguageChanged(string culture)
        {
            EnumDataItem enumDataItem = localizable as EnumDataItem;
            if (localizable != null)
            {
                localizable.OnCultureChanged(culture);
            }
        }

        private void DataItem_DeviceValueChanged(object sender, DataItemEventArgs eventArgs)
        {
            OnDeviceValueChanged(eventArgs);
        }

        private void DataItem_UserChangedDataItem(object sender, DataItemEventArgs eventArgs)
        {
            try
            {
                // The data item is passed on as sender, whereas the other dispatchers pass this
                // controller. An exception in one mediator stops delivery to the remaining ones
                // and is only logged.
                foreach (var mediator in _MediatorCollection)
                {
                    mediator.UserValueChanged(sender, eventArgs);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error on updating user value changed ", ex);
            }
        }

        public bool IsItemExists(string itemName)
        {
            return _BindableItemCollection.Contains(itemName);
        }

        public bool IsItemVisible(string itemName)
        {
            // An unknown item counts as hidden, and IsItemEnabled likewise counts one as disabled.
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null)
                {
                    return dataItem.Visible;
                }
            }
            return false;
        }

        public bool IsItemEnabled(string itemName)
        {
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null)
                {
                    return dataItem.Enabled;
                }
            }
            return false;
        }

        public void SetUserValue(string itemName, object value)
        {
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null)
                {
                    dataItem.SetUserValue(value);
                }
            }
        }

        public object GetValue(string itemName)
        {
            // Returns null when the item is missing and when it has no value. The two cases cannot
            // be told apart.
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null && dataItem.Value != null)
                {
                    return dataItem.Value;
                }
            }
            return null;
        }

        public void SetValue(string itemName, object value)
        {
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null)
                {
                    dataItem.SetValue(value);
                }
            }
        }

        public void WidgetActivate()
        {
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                mediator.OnWidgetActivate();
            }
        }

        public void WidgetDeactivate()
        {
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                mediator.OnWidgetDeactivate();
            }
        }

        /// <summary>
        /// Converts the source value to the target type value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceValue"></param>
        /// <returns></returns>
        public T ConvertTo<T>(object sourceValue)
            where T : IConvertible
        {
            // Convert.ChangeType uses the current culture for strings. For example, the text 1,5
            // becomes 1.5 as a double under a culture that uses a comma as the decimal separator.
            if (sourceValue != null)
            {
                return (T)System.Convert.ChangeType(sourceValue, typeof(T));
            }

            // A null source converts as the Int32 0. That gives 0 for numeric types, false for
            // bool and the text 0 for string. Types with no conversion from Int32, such as
            // DateTime, throw InvalidCastException.
            return (T)System.Convert.ChangeType(0, typeof(T));
        }

        /// <summary>
        /// To Get value from Item
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public T GetValue<T>(string itemName) 
            where T : IConvertible
        {

            // A missing item and a failed conversion both return the converted 0, and only the
            // failure is logged. For example, an item holding abc read as int returns 0.
            try
            {
                if (IsItemExists(itemName))
                {
                    DataItem dataItem = GetItem(itemName);
                    return ConvertTo<T>(dataItem.Value);
                }
            }
            catch(Exception ex)
            {
                Log.Error("Item not exist to get the value--- public T GetValue<T>(string itemName) where T : IConvertible{ } in WidgetController.cs", ex);
            }
            return ConvertTo<T>(0);
        }

        /// <summary>
        /// Returns true if Value from item matches with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueEquals<T>(string itemName, T value)
            where T : IConvertible, IComparable
        {
            try
            {
                // A missing item gives false rather than throwing. A null item value is converted
                // and compared as 0, so IsValueEquals<int>(name, 0) is true for an item that has
                // no value yet.
                if (IsItemExists(itemName))
                {
                    DataItem dataItem = GetItem(itemName);
                    if (dataItem != null)
                        return value.CompareTo(ConvertTo<T>(dataItem.Value)) == 0;
                    return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Any failure, such as a conversion error, is logged here and surfaces to the
                // caller as a plain Exception. The original cause is only in the log.
                Log.Error("Exception Captured", ex);
                throw new Exception();
            }
        }

        /// <summary>
        /// Returns true if Value from item doesn't match with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueNotEquals<T>(string itemName, T value)
            where T : IConvertible, IComparable
        {
            // A missing item counts as not equal, so every NotEquals helper acts when the item
            // does not exist. Exceptions from IsValueEquals pass through unchanged.
            if (!IsValueEquals<T>(itemName, value))
                return true;
            return false;
        }

        /// <summary>
        /// Returns true if Value from item is greater than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueGreaterThan<T>(string itemName, T value)
            where T : IConvertible, IComparable
        {
            // A missing item throws here, while IsValueEquals returns false for one. Every Show,
            // Hide, Enable or Disable helper built on this method therefore throws for an unknown
            // item name. A null item value is compared as 0.
            if (IsItemExists(itemName))
            {
                DataItem dataItem = GetItem(itemName);
                // The given value is the receiver of CompareTo, so the sign reads reversed. With
                // an item value of 10 and a value of 5, 5.CompareTo(10) is negative and the method
                // returns true, meaning the item value is the greater one.
                return value.CompareTo(ConvertTo<T>(dataItem.Value)) < 0;
            }
            throw new Exception();
        }

        /// <summary>
        /// Returns true if Value from item is greater than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueGreaterThanOrEqualTo<T>(string itemName, T value)
            where T : IConvertible, IComparable
        {
            if (IsItemExists(itemName))
            {
                DataItem dataItem = GetItem(itemName);
                // With a value of 5, an item value of 5 gives CompareTo 0 and returns true, and an
                // item value of 4 gives 5.CompareTo(4) positive and returns false. A missing item
                // throws.
                return value.CompareTo(ConvertTo<T>(dataItem.Value)) <= 0;
            }
            throw new Exception();
        }

        /// <summary>
        /// Returns true if Value from item is less or than the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueLessorThan<T>(string itemName, T value)
            where T : IConvertible, IComparable
        {
            if (IsItemExists(itemName))
            {
                DataItem dataItem = GetItem(itemName);
                // A positive CompareTo means the given value is the larger one, so the item value
                // is smaller. For example, an item value of 3 with a value of 5 gives true. A
                // missing item throws.
                return value.CompareTo(ConvertTo<T>(dataItem.Value)) > 0;
            }
            throw new Exception();
        }

        /// <summary>
        /// Returns true if Value from item is less than or equals to the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueLessorThanOrEqualTo<T>(string itemName, T value)
            where T : IConvertible, IComparable
        {
            if (IsItemExists(itemName))
            {
                DataItem dataItem = GetItem(itemName);
                // An item value of 5 or 3 with a value of 5 gives true, and 6 gives false. A
                // missing item throws.
                return value.CompareTo(ConvertTo<T>(dataItem.Value)) >= 0;
            }
            throw new Exception();
        }

        #region Data Item Sensitive methods

        /// <summary>
        /// Disables the widget or data item if the corresponding dataItem equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfValueEqualsTo<T>(string itemName, T value, params string[] toDisableItemList)
            where T : IConvertible, IComparable
        {
            if (IsValueEquals<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding dataItem doesn't equal to the value
        /// </summary>
        /// <typeparam name="T">Value of type T generic type</typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toDisableItemList)
            where T : IConvertible, IComparable
        {
            if (!IsValueEquals<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding dataItem value is greater than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList)
            where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding dataItem value is less than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList)
           where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding dataItem value is greater than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfValueGreaterThan<T>(string itemName, T value, params string[] toDisableItemList)
            where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding dataItem value is less than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfValueLessorThan<T>(string itemName, T value, params string[] toDisableItemList)
                                                        where T : IConvertible, IComparable
        {
            if (IsValueLessorThan<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding dataItem equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList)
            where T : IConvertible, IComparable
        {
            if (IsValueEquals<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding dataItem doesn't equal to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableItemList)
                                                            where T : IConvertible, IComparable
        {
            if (!IsValueEquals<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding dataItem value is greater than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList)
                                                        where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding dataItem value is less than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList)
                                where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding dataItem value is greater than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfValueGreaterThan<T>(string itemName, T value, params string[] toEnableItemList)
                                                    where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding dataItem value is less than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfValueLessorThan<T>(string itemName, T value, params string[] toEnableItemList)
                                                    where T : IConvertible, IComparable
        {
            if (IsValueLessorThan<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding dataItem value equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfValueEqualsTo<T>(string itemName, T value, params string[] toShowItemList)
            where T : IConvertible, IComparable
        {
            // A one-sided helper: when the condition fails, visibility is left as it is. The
            // ShowOrHide helpers act in both cases.
            if (IsValueEquals<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding dataItem value not equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowItemList)
          where T : IConvertible, IComparable
        {
            if (!IsValueEquals<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding dataItem value is greater than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList)

                where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding dataItem value is less than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList)
                                        where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding dataItem value is greater than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfValueGreaterThan<T>(string itemName, T value, params string[] toShowItemList)
            where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding dataItem value is less than the value
        /// </summary>
        /// <typeparam name="T">short, int, double, decimal</typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfValueLessorThan<T>(string itemName, T value, params string[] toShowItemList)
                                                    where T : IConvertible, IComparable
        {
            if (IsValueLessorThan<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding dataItem value equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfValueEqualsTo<T>(string itemName, T value, params string[] toHideItemList)
            where T : IConvertible, IComparable
        {
            if (IsValueEquals<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding dataItem value not equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfValueNotEqualsTo<T>(string itemName, T value, params string[] toHideItemList)
                                                            where T : IConvertible, IComparable
        {
            if (!IsValueEquals<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding dataItem value is greater than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList)
                                                    where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding dataItem value is less than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList)
                                                        where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding dataItem value is greater than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfValueGreaterThan<T>(string itemName, T value, params string[] toHideItemList)
                                                            where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding dataItem value is less than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfValueLessorThan<T>(string itemName, T value, params string[] toHideItemList)
                                            where T : IConvertible, IComparable
        {
            if (IsValueLessorThan(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }
        #endregion Data Item Sensitive methods

        #region DeviceValue Sensitive methods

        /// <summary>
        /// Disables the widget or data item if the corresponding device dataItem equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toDisableItemList)
                                                                    where T : IConvertible, IComparable
        {
            // The comparison is made by the device, not on the bound item's value as in the
            // helpers above, so an edit held in the bound item does not change the outcome.
            if (Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding device dataItem doesn't equal to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toDisableItemList)
                                                                    where T : IConvertible, IComparable
        {
            if (!Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding device dataItem value is greater than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toDisableItemList)
                                                                where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThan<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding device dataItem value is greater than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList)
                                                                                where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding device dataItem value is less than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toDisableItemList)
                                                                    where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThan<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding device dataItem value is less than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList)
                                where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThanOrEqualTo<T>(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding device dataItem equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList)
                                                                        where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding device dataItem doesn't equal to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableItemsIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableItemList)
                                                                            where T : IConvertible, IComparable
        {
            if (!Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding device dataItem value is greater than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toEnableItemList)
                                                                    where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThan<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding device dataItem value is greater than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList)
                                                                                where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding device dataItem value is less than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toEnableItemList)
                                                                    where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThan<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding device dataItem value is less than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList)
                                                                                where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThanOrEqualTo<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding device dataItem equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toHideItemList)
                                                                    where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding device dataItem value not equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toHideItemList)
                                                            where T : IConvertible, IComparable
        {
            if (!Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding device dataItem value is greater than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toHideItemList)
                                                            where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThan<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding device dataItem value is greater than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList)
                                                                        where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding device dataItem value is less than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toHideItemList)
                                                                    where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThan<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding device dataItem value is less than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList)
                                                                    where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThanOrEqualTo<T>(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding device dataItem equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toShowItemList)
                                                                            where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding device dataItem value not equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toShowItemList)
                                                    where T : IConvertible, IComparable
        {
            if (!Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding device dataItem value is greater than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toShowItemList)
                                                                where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThan<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding device dataItem value is greater than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList)
                                                                                where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding device dataItem value is less than the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toShowItemList)
                                                                where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThan<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding device dataItem value is less than or equals to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList)
                                                                            where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThanOrEqualTo<T>(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }
        #endregion DeviceValue Sensitive methods

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList)
                                                                        where T : IConvertible, IComparable
        {
            // Exactly one branch runs, so every listed item is either enabled or disabled on each
            // call. Names not bound here are skipped.
            if (IsValueEquals<T>(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList)
                                                                            where T : IConvertible, IComparable
        {
            if (!IsValueEquals<T>(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList)
                                                                                where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableItemsIfItemValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList)
                                                                                    where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo<T>(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableIfValueGreaterThan<T>(string itemName, T value, params string[] toEnableOrDisableItemList)
                                                                                where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan<T>(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableIfValueLessorThan<T>(string itemName, T value, params string[] toEnableOrDisableItemList)
                                                            where T : IConvertible, IComparable
        {
            if (IsValueLessorThan<T>(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Used to enable or disable the given dataItems
        /// </summary>
        /// <param name="value">boolean flag help resolve to dataItems</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableItems(bool value, params string[] toEnableOrDisableItemList)
        {
            if (value)
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Used to show or hide the given groups
        /// </summary>
        /// <param name="value">boolean flag help resolve to groups</param>
        /// <param name="toShowOrHideGroupList">params of dataItem group names</param>
        public void ShowOrHideGroups(bool value, params string[] toShowOrHideGroupList)
        {
            if (value)
            {
                ShowGroups(toShowOrHideGroupList);
            }
            else
            {
                HideGroups(toShowOrHideGroupList);
            }
        }

        /// <summary>
        /// Used to show or hide the given dataItems
        /// </summary>
        /// <param name="value">boolean flag help resolve to dataItems</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideItems(bool value, params string[] toShowOrHideItemList)
        {
            if (value)
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideIfValueEqualsTo<T>(string itemName, T value, params string[] toShowOrHideItemList)
                                                where T : IConvertible, IComparable
        {
            // Exactly one branch runs, so every listed item ends up shown or hidden. Names not
            // bound here are skipped.
            if (IsValueEquals<T>(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowOrHideItemList)
                                                                where T : IConvertible, IComparable
        {
            if (!IsValueEquals<T>(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowOrHideItemList)
                                                                where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo<T>(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowOrHideItemList)
                                    where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo<T>(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideIfValueGreaterThan<T>(string itemName, T value, params string[] toShowOrHideItemList)
                                                            where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan<T>(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideIfValueLessorThan<T>(string itemName, T value, params string[] toShowOrHideItemList)
                                                           where T : IConvertible, IComparable
        {
            if (IsValueLessorThan<T>(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="values">Set of Values of generic type T</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableIfValueMatchOne<T>(string itemName, T[] values, params string[] toEnableOrDisableItemList)
                                                   where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo<T>(itemName, values))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="values">Set of Values of generic type T</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableIfValueNotMatchOne<T>(string itemName, T[] values, params string[] toEnableOrDisableItemList)
                                                    where T : IConvertible, IComparable
        {
            // This is the inverse of EnableOrDisableIfValueMatchOne. A missing item throws.
            if (IsValuesEqualsTo<T>(itemName, values))
            {
                DisableItems(toEnableOrDisableItemList);
            }
            else
            {
                EnableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of generic type T</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList)
                                                        where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
            else
            {
                DisableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Returns true if value of the dataItem in the set of values provided
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="values">Set of Values of generic type T</param>
        /// <returns>True if the item value match one of the values</returns>
        public bool IsValuesEqualsTo<T>(string itemName, T[] values)
                    where T : IConvertible, IComparable
        {
            bool areEqual = false;

            // A missing item throws. All values are compared even after a match is found. An empty
            // array gives false. Example: values {1, 3} with an item value of 3 give true.
            if (IsItemExists(itemName))
            {
                DataItem dataItem = GetItem(itemName);
                T itemValue = ConvertTo<T>(dataItem.Value);
                foreach (var value in values)
                {
                    if (value.CompareTo(itemValue) == 0)
                    {
                        areEqual = true;
                    }
                }
                return areEqual;
            }
            throw new Exception();
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideIfValueMatchAny<T>(string itemName, T[] values, params string[] toShowOrHideItemList)
                                                    where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo<T>(itemName, values))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideIfNotValueMatchAny<T>(string itemName, T[] values, params string[] toShowOrHideItemList)
                                                            where T : IConvertible, IComparable
        {
            // This is the inverse of ShowOrHideIfValueMatchAny. A missing item throws.
            if (IsValuesEqualsTo<T>(itemName, values))
            {
                HideItems(toShowOrHideItemList);
            }
            else
            {
                ShowItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T">Value of generic type T</typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="lowerRange">Lower Range of Value</param>
        /// <param name="upperRange">Upper Range of Value</param>
        /// <param name="toEnableOrDisableItemList">params of dataItem or widget name</param>
        public void EnableOrDisableIfValueBetween<T>(string itemName, T lowerRange, T upperRange, params string[] toEnableOrDisableItemList)
                                                                where T : IConvertible, IComparable
        {
            if (IsValueWithInRange<T>(itemName, lowerRange, upperRange))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given dataItem or widget
        /// </summary>
        /// <typeparam name="T">Value of generic type T</typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="lowerRange">Lower Range of Value</param>
        /// <param name="upperRange">Upper Range of Value</param>
        /// <param name="toShowOrHideItemList">params of dataItem or widget name</param>
        public void ShowOrHideIfValueBetween<T>(string itemName, T lowerRange, T upperRange, params string[] toShowOrHideItemList)
                                                           where T : IConvertible, IComparable
        {
            if (IsValueWithInRange<T>(itemName, lowerRange, upperRange))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Unhides the widget or data item if the corresponding dataItem value equals to one of the value in the set of values provided
        /// </summary>
        /// <typeparam name="T">Value of generic type T</typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="values">Set of Values of generic type T</param>
        /// <param name="toShowItemList">params of dataItem or widget name</param>
        public void ShowIfValueMatchAny<T>(string itemName, T[] values, params string[] toShowItemList)
                                    where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo<T>(itemName, values))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Hides the widget or data item if the corresponding dataItem value equals to one of the value in the set of values provided
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="values">Set of Values of generic type T</param>
        /// <param name="toHideItemList">params of dataItem or widget name</param>
        public void HideIfValueMatchAny<T>(string itemName, T[] values, params string[] toHideItemList)
                                    where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo<T>(itemName, values))
            {
                HideItems(toHideItemList);
            }
        }

        #region group methods

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given groups
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableOrDisableGroupList">params of dataItem group names</param>
        public void EnableOrDisableGroupsIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableGroupList)
                                                where T : IConvertible, IComparable
        {
            if (IsValueEquals<T>(itemName, value))
            {
                EnableGroups(toEnableOrDisableGroupList);
            }
            else
            {
                DisableGroups(toEnableOrDisableGroupList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for enable or disable on the given groups
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toEnableOrDisableGroupList">params of dataItem group names</param>
        public void EnableOrDisableGroupsIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableGroupList)
                                                        where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                EnableGroups(toEnableOrDisableGroupList);
            }
            else
            {
                DisableGroups(toEnableOrDisableGroupList);
            }
        }


        /// <summary>
        /// Do the corresponding operation for show or hide on the given groups
        /// </summary>
        /// <typeparam name="T">Value of type T generic type</typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideGroupList">params of dataItem group names</param>
        public void ShowOrHideGroupsIfValueEqualsTo<T>(string itemName, T value, params string[] toShowOrHideGroupList)
                                            where T : IConvertible, IComparable
        {
            if (IsValueEquals<T>(itemName, value))
            {
                ShowGroups(toShowOrHideGroupList);
            }
            else
            {
                HideGroups(toShowOrHideGroupList);
            }
        }

        /// <summary>
        /// Do the corresponding operation for show or hide on the given groups
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="value">Value of type T generic type</param>
        /// <param name="toShowOrHideGroupList">params of dataItem group names</param>
        public void ShowOrHideGroupsIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowOrHideGroupList)
                                                        where T : IConvertible, IComparable
        {
            if (!IsValueEquals<T>(itemName, value))
            {
                ShowGroups(toShowOrHideGroupList);
            }
            else
            {
                HideGroups(toShowOrHideGroupList);
            }
        }

        /// <summary>
        /// Enables the widget or data item if the corresponding dataItem value is equal to one of the value in the set of values provided
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="values">Set of Values of generic type T</param>
        /// <param name="toEnableItemList">params of dataItem or widget name</param>
        public void EnableIfValueMatchOne<T>(string itemName, T[] values, params string[] toEnableItemList)
                                        where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo<T>(itemName, values))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Disables the widget or data item if the corresponding dataItem value is not equal to one of the value in the set of values provided
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="values">Set of Values of generic type T</param>
        /// <param name="toDisableItemList">params of dataItem or widget name</param>
        public void DisableIfValueMatchOne<T>(string itemName, T[] values, params string[] toDisableItemList)
                                                            where T : IConvertible, IComparable
        {
            if (!IsValuesEqualsTo<T>(itemName, values))
            {
                DisableItems(toDisableItemList);
            }
        }
        #endregion group methods

        /// <summary>
        /// Returns true if value of the dataItem is in the range of lower to upper value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName">DataItem name</param>
        /// <param name="lowerRange">Lower Range of Value</param>
        /// <param name="upperRange">Upper Range of Value</param>
        /// <returns>True if dataItem value is in the range</returns>
        public bool IsValueWithInRange<T>(string itemName, T lowerRange, T upperRange)
                            where T : IConvertible, IComparable
        {
            if (IsItemExists(itemName))
            {
                DataItem dataItem = GetItem(itemName);
                T itemValue = ConvertTo<T>(dataItem.Value);
                // Both bounds are inclusive. With bounds 1 and 5, item values 1 and 5 are in range
                // and 6 is not. When the lower bound is above the upper one, no value is in range.
                // A null item value is tested as 0.
                if ((upperRange.CompareTo(itemValue) >= 0) && (lowerRange.CompareTo(itemValue) <= 0))
                {
                    return true;
                }
                return false;
            }
            throw new Exception();
        }

        #endregion DisableEnable DataItem methods

        /// <summary>
        /// Cleanup all the resources
        /// </summary>
        public virtual void Cleanup()
        {
            UnSubscribe();
        }

        public void SetObject(string key, object value)
        {
            // An existing key is overwritten. GetObject returns null for both a missing key and a
            // stored null.
            if (_ObjectCollections.ContainsKey(key))
                _ObjectCollections[key] = value;
            else
                _ObjectCollections.Add(key, value);
        }

        public object GetObject(string key)
        {
            if (_ObjectCollections.ContainsKey(key))
                return _ObjectCollections[key];
            return null;
        }

        public virtual void SetState(String stateName)
        {

        }

        public virtual void SetControlState(String itemName, bool value)
        {
            // Acts on the first control with that name only. Unknown names are ignored.
            IControl control = GetControl(itemName);

            if (control != null)
                control.Enabled = value;
        }

        public virtual void Launchusecase(String UseCase)
        {

        }

        public void PublishState(string stateName)
        {
            // Definition must be set. A missing States element or an unknown state name is logged
            // at info level and nothing changes.
            StatesDefinition statesDefinition = Definition.GetElement("States") as StatesDefinition;
            if (statesDefinition == null)
            {
                Log.Info("Could not get states defintion " + stateName + " on widget " + Definition.Name);
                return;
            }
            StateDefinition stateDefinition = statesDefinition.GetElement(stateName) as StateDefinition;
            if (stateDefinition == null)
            {
                Log.Info("Could not get state defintion " + stateName + " on widget " + Definition.Name);
                return;
            }
            // Child states are applied in order, and only when their IncludeIf matches.
            // ItemStateDefinition children target bound data items, and all others target controls
            // of the same name; unknown names are ignored. Only the attributes a state mentions
            // are applied, so an enable or visible setting it does not mention keeps its current
            // value.
            foreach (StateDefinition childState in stateDefinition.Children)
            {
                if (CanInclude(childState))
                {
                    if (childState is ItemStateDefinition)
                    {
                        DataItem item = GetItem(childState.Name);
                        if (item != null)
                        {
                            if (childState.IsEnableMentioned)
                            {
                                item.Enabled = childState.Enabled;
                            }
                            if (childState.IsVisibleMentioned)
                            {
                                item.Visible = childState.Visible;
                            }
                        }
                    }
                    else
                    {
                        IControl control = GetControl(childState.Name);
                        if (control != null)
                        {
                            if (childState.IsEnableMentioned)
                            {
                                control.Enabled = childState.Enabled;
                            }
                            if (childState.IsVisibleMentioned)
                            {
                                control.Visible = childState.Visible;
                            }
                        }
                    }
                }
            }
        }

        #region HelpText Notification
        /// <summary>
        /// Closes the widget related controller
        /// </summary>
        public void Close()
        {
            // Mediators get BeforeCloseWidget first, while subscriptions are still live. Then
            // subscriptions are detached, the language handler is removed and this session's
            // pending requests are cancelled. Nothing is disposed here.
            foreach (IWidgetMediator mediator in _MediatorCollection)
            {
                mediator.BeforeCloseWidget();
            }
            UnSubscribe();
            ResourceProvider.LanguageChanged -= ResourceProvider_LanguageChanged;
            CancelRequests();
        }



        public event HelpTextChangedDelegate HelpTextChanged
        {
            add
            {
                _HelpTextChanged += value;
            }
            remove
            {
                _HelpTextChanged -= value;
            }
        }

        public void ShowControlHelp(string text)
        {
            if (_HelpTextChanged != null)
            {
                _HelpTextChanged(text);
            }
        }

        public event HelpLabelChangedDelegate HelpLabelChanged
        {
            add
            {
                _HelpLabelChanged += value;
            }
            remove
            {
                _HelpLabelChanged -= value;
            }
        }

        public void ShowControlLabel(string text)
        {
            if (_HelpLabelChanged != null)
            {
                _HelpLabelChanged(text);
            }
        }

        private SaveToPDFDelegate _SaveAsPDF;
        public void SaveToPDF()
        {
            if (_SaveAsPDF != null)
            {
                _SaveAsPDF();
            }
        }

        public event SaveToPDFDelegate SaveAsPDF
        {
            add
            {
                _SaveAsPDF += value;
            }
            remove
            {
                _SaveAsPDF -= value;
            }
        }

        private PrintDelegate _OnPrint;
        public void Print()
        {
            if (_OnPrint != null)
            {
                _OnPrint();
            }
        }

        public event PrintDelegate OnPrint
        {
            add
            {
                _OnPrint += value;
            }
            remove
            {
                _OnPrint -= value;
            }
        }

        public void OnNext()
        {
            foreach (IWidgetMediator item in _MediatorCollection)
            {
                item.OnNext();
            }
        }

        public void OnBack()
        {
            foreach (IWidgetMediator item in _MediatorCollection)
            {
                item.OnBack();
            }
        }

        public void OnFinish()
        {
            foreach (IWidgetMediator item in _MediatorCollection)
            {
                // Each mediator gets BeforeCloseWidget immediately before its own OnFinish, so a
                // later mediator's BeforeCloseWidget runs after earlier mediators have finished.
                // Close instead notifies every mediator before anything else.
                item.BeforeCloseWidget();
                item.OnFinish();
            }
        }

        public void OnCancel()
        {
            foreach (IWidgetMediator item in _MediatorCollection)
            {
                // Same per-mediator order as OnFinish.
                item.BeforeCloseWidget();
                item.OnCancel();
            }
        }

        public void CancelChanges()
        {
            // Reverts locally without a device read, unlike UndoEdits. Hot items get their last
            // device value back, invalid ones included, and the hot flag is cleared even when no
            // device value is known.
            foreach (DataItem item in _BindableItemCollection)
            {
                if (item.IsHot)
                {
                    if (item.DeviceValue != null)
                        item.SetValue(item.DeviceValue);
                    item.IsHot = false;
                }
            }
        }

        

        public bool HandleErrorWarningMessages(WriteResponse writeResponse)
        {
            return HandleErrorWarningMessages(writeResponse.Status, writeResponse.ResultCollection);
        }

        public bool HandleErrorWarningMessages(ResultItemsEventArgs eventArgs)
        {
            return HandleErrorWarningMessages(eventArgs.StatusCode, eventArgs.ItemResultCollection);
        }

        private bool HandleErrorWarningMessages(FDAStatusCode writeStatus, ItemResultCollection resultCollection)
        {
            bool retVal = false;
            StringBuilder errStrBuilder = new StringBuilder();
            StringBuilder warningStrBuilder = new StringBuilder();

            foreach (ItemResult itemResult in resultCollection)
            {
                if (!string.IsNullOrEmpty(itemResult.StatusCode.Message))
                {
                    string label = Device.GetLabelForItem(itemResult.Name);
                    string classification = itemResult.StatusCode.Classification;

                    if (classification == "Error")
                    {
                        errStrBuilder.AppendLine(ResourceProvider.GetString("res_TransmitterRejected"));
                        errStrBuilder.AppendLine(ResourceProvider.GetString("res_Parameter") + " : " + label + "\n" + classification + " : " + ResourceProvider.GetString(itemResult.StatusCode.Message));
                    }
                }

            }

            return retVal;
        }
        public bool HandleErrorWarningMessages(ReadResponse readResponse)
        {
            bool retVal = false;
            StringBuilder errStrBuilder = new StringBuilder();
            StringBuilder warningStrBuilder = new StringBuilder();

            foreach (ItemValueResult itemResult in readResponse.ResultCollection)
            {
                if (!string.IsNullOrEmpty(itemResult.StatusCode.Message))
                {
                    string label = Device.GetLabelForItem(itemResult.Name);
                    string classification = itemResult.StatusCode.Classification;

                    if (classification == "Error")
                    {
                        errStrBuilder.AppendLine(ResourceProvider.GetString("res_Parameter") + " : " + label + "\n" + classification + " : " + ResourceProvider.GetString(itemResult.StatusCode.Message));
                    }
                    else if (classification == "Warning")
                    {
                        warningStrBuilder.AppendLine(ResourceProvider.GetString("res_Parameter") + " : " + label + "\n" + classification + " : " + ResourceProvider.GetString(itemResult.StatusCode.Message));
                    }
                }

            }

            return retVal;
        }

        public virtual void ShowInfoMessage(string message)
        {
            // Does nothing for an empty message or when no frame UI is available, as with the
            // single-argument constructor.
            if (!string.IsNullOrEmpty(message) && Frame != null && Frame.FrameUi != null)
                Frame.FrameUi.ShowMessageBox(message,
                    ResourceProvider.GetString("res_VT5UIP"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        public virtual void ShowErrorMessage(string message)
        {
            if (!string.IsNullOrEmpty(message) && Frame != null && Frame.FrameUi != null)
                Frame.FrameUi.ShowMessageBox(message,
                    ResourceProvider.GetString("res_VT5UIP"), MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        #endregion HelpText Notification

        #endregion Public Methods

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposable)
        {
            // Unlike Close, mediators are not told and pending requests are not cancelled. Each
            // field is set to null after release, so a second call does nothing, while most other
            // members throw NullReferenceException afterwards.
            if (disposable)
            {
                if (_Subscriptions != null)
                {
                    foreach (IDeviceDataSubscription deviceDataSubscription in _Subscriptions)
                    {
                        if (deviceDataSubscription != null)
                        {
                            // Each subscription is removed from the device before it is stopped
                            // and its handler is detached.
                            Device.RemoveSubscription(deviceDataSubscription);
                            deviceDataSubscription.Unsubscribe();
                            deviceDataSubscription.DeviceSubscriptionEvent -= Subscription_DeviceSubscriptionEvent;
                        }
                    }
                    _Subscriptions.Dispose();
                    _Subscriptions = null;
                }
                if (_BindableItemCollection != null)
                {
                    foreach (IDataItem bindableItem in _BindableItemCollection)
                    {
                        DataItem item = bindableItem as DataItem;
                        if (item != null)
                        {
                            // Item handlers are detached before the collection is disposed, so
                            // items that outlive it no longer call into this controller.
                            item.UserChangedDataItem -= DataItem_UserChangedDataItem;
                            item.DeviceValueChanged -= DataItem_DeviceValueChanged;
                        }
                    }
                    _BindableItemCollection.Dispose();
                    _BindableItemCollection = null;
                }
                if (_MediatorCollection != null)
                {
                    _MediatorCollection.Dispose();
                    _MediatorCollection = null;
                }
                if (_OperationCollection != null)
                {
                    _OperationCollection.Dispose();
                    _OperationCollection = null;
                }
                if (_ControlDictionary != null)
                {
                    foreach (var item in _ControlDictionary)
                    {
                        List<IControl> listOfControls = item.Value;
                        if (listOfControls != null)
                        {
                            foreach (IControl control in listOfControls)
                            {
                                if (control != null)
                                {
                                    // Controls belong to this controller, so each one is removed
                                    // from the device and disposed.
                                    Device.RemoveControl(control);
                                    control.Dispose();
                                }
                            }
                            listOfControls.Clear();
                            listOfControls = null;
                        }

                    }
                    _ControlDictionary.Clear();
                    _ControlDictionary = null;
                }
                if (Device != null)
                {
                    Device = null;
                }
                if (_Definition != null)
                {
                    _Definition = null;
                }
                if (AsyncIO != null)
                {
                    AsyncIO.Dispose();
                    AsyncIO = null;
                }
            }
        }
        #endregion
    }
}
