namespace UIP.DeviceUI
{
    #region Using Directives
    using System;
    using System.Linq;
    using UIP.UI;
    using UIP.Data;
    using UIP.Common;
    using UIP.Network;
    using UIP.Client;    
    using UIP.Localization;
    #endregion

    /// <summary>
    /// This class serves as a base class for all UIP DeviceUI widget mediators
    /// </summary>
    public class WidgetMediatorBase : IWidgetMediator
    {
        #region Fields
        /// <summary>
        /// The name of the widget
        /// </summary>
        protected string _Name;  
        /// <summary>
        /// The definition of the widget
        /// </summary>
        protected WidgetDefinition _WidgetDefinition;
        /// <summary>
        /// The widget controller
        /// </summary>
        protected IWidgetController Controller;
        /// <summary>
        /// The container
        /// </summary>
        private IUIPContainer _Container;
        /// <summary>
        /// The string provider for this widget.
        /// </summary>
        private IResourceProvider _StringProvider;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets / sets the container.  
        /// </summary>
        /// <value>The container.</value>
        public IUIPContainer Container
        {
            get { return _Container; }
            // The value is stored without checks. Dispose sets it back to null, so reading it
            // after disposal yields null.
            set { _Container = value; }
        }
        /// <summary>
        /// Gets the String Provider
        /// </summary>
        /// <value>The String Provider instance for this widget.</value>
        public IResourceProvider StringProvider
        {
            get { return _StringProvider; }
        }
        /// <summary>
        /// Gets/ Sets the device associated with this widget.
        /// </summary>
        /// <value> The device object associated with this widget.</value>
        public IDevice Device { get; set; }
        /// <summary>
        /// Gets the name of this widget.
        /// </summary>
        /// <value>The name of the widget.</value>
        public String Name
        {
            get
            {
                // This property is read-only from outside. Only the constructor, or a subclass
                // writing _Name, can change the value.
                return _Name;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetMediatorBase"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dataConfiguration">The data configuration.</param>
        /// <param name="widgetDefinition">The widget definition.</param>
        public WidgetMediatorBase(string name, IWidgetController dataConfiguration, WidgetDefinition widgetDefinition)
        {
            // The hook methods below all have empty bodies, so an override loses nothing by not
            // calling the base version. The arguments are stored exactly as given, with no null
            // checks, and the dataConfiguration argument becomes Controller.
            this._Name = name;
            this._WidgetDefinition = widgetDefinition;
            this.Controller = dataConfiguration;
        }
        #endregion 

        #region Public Virtual Methods

        #region UI and Navigation

        /// <summary>
        /// This method is invoked when the mediator is being initialized.  
        /// All necessary initializations specific to the widget 
        /// should be done in this method.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Called when the widget Next button is clicked.
        /// </summary>
        public virtual void OnNext()
        {
        }

        /// <summary>
        /// Called when the widget Back button is clicked.
        /// </summary>
        public virtual void OnBack()
        {
        }

        /// <summary>
        /// Called when the widget Finish button is clicked.
        /// </summary>
        public virtual void OnFinish()
        {
        }    

        /// <summary>
        /// Called when the widget Cancel button is clicked.
        /// </summary>
        public virtual void OnCancel()
        {
        }
        #endregion

        /// <summary>
        /// This method is invoked after data items are subscribed.
        /// All widget specific subscription initializations should be done here.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.SubscriptionEvent"/> instance containing the event data.</param>
        public virtual void AfterSubscribe(object sender, SubscriptionEvent eventArgs)
        {
        }

        /// <summary>
        /// This method is invoked after a user requests a write, but before the data is actually written. 
        /// If custom data validation needs to be performed in this widget, override this method and handle the request.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.WriteItemsEventArgs"/> instance containing the event data.</param>
        public virtual void BeforeWriteItems(object source, WriteItemsEventArgs eventArgs)
        {
        }

        /// <summary>
        /// This method is invoked after a user requests a read but before the data is actually read from the device.
        /// </summary>
        /// <param name="itemsToReadCollection">The items to read collection.</param>
        public virtual void BeforeReadItems(ItemCollection itemsToReadCollection)
        {
        }
        /// <summary>
        /// This method is invoked after performing a write. If custom validation 
        /// or additional data manipulation needs to be performed after a write, 
        /// then override this method and handle the request appropriately.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.ResultItemsEventArgs"/> instance containing the event data.</param>
        public virtual void AfterWriteItems(object source, ResultItemsEventArgs eventArgs)
        {            
        }

        /// <summary>
        /// This method is invoked after  reading data items from the device.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.ResultValueItemsEventArgs"/> instance containing the event data.</param>
        public virtual void AfterReadItems(object source, ResultValueItemsEventArgs eventArgs)
        {           
        }

        /// <summary>
        /// This method is invoked if a data item has finally come into view on widget canvas. 
        /// If subscription needs to be performed only for items that are visible in the widget canvas, then
        /// you may override this method and perform any subscription if required.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
        public virtual void DataItemVisible(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// This is invoked after a user sets a value on an item. If any data item in this widget is linked
        /// to local widget repository, then users changes to items must be saved locally.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
        public virtual void UserValueChanged(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// This method is invoked after communication notifies a data change event.
        /// When ever communication sends notification about a data change, after updating the 
        /// widget UI, if any further action need to be performed, this method can be
        /// overridden.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
        public virtual void DeviceValueChanged(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// This method is invoked after an item has been removed from widget repository.
        /// If any actions need to be performed when an item is removed from repository,
        /// this method can be overridden and perform those operations.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
        public virtual void DataItemRemoved(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// This method is invoked after a item value has been marked as hidden.
        /// If there are any actions that need to be performed any time before
        /// communicating with device or updating widget UI, this method can
        /// be overridden and handle those operations.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
        public virtual void DataItemHidden(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// This method is invoked after a item value has been marked as enabled.
        /// If there are any actions that need to be performed any time before
        /// communicating with device or updating widget UI, this method can
        /// be overridden and handle those operations.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
        public virtual void DataItemEnabled(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// This method is invoked after a item value has been marked as disabled.
        /// If there are any actions that need to be performed any time before
        /// communicating with device or updating widget UI, this method can
        /// be overridden and handle those operations.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
        public virtual void DataItemDisabled(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// This method is invoked after an item has been added to the widget data item repository.
        /// If there are any widget specific actions that should be performed after a data item has been added        
        /// to the repository, then override this method and perform the actions there.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
        public virtual void DataItemAdded(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Invoked when Widget is added to the client
        /// </summary>
        public virtual void InitializeSubscription()
        {
        }

        /// <summary>
        /// This method is invoked just before a widget is closed. Any actions that need to be performed
        /// before closing the widget can be performed in this method.
        /// </summary>
        public virtual void BeforeCloseWidget()
        {
        }

        /// <summary>
        /// This method is invoked when a widget gets activation
        /// </summary>
        public virtual void OnWidgetActivate()
        {
        }

        /// <summary>
        /// This method is invoked when a widget gets de-activation
        /// </summary>
        public virtual void OnWidgetDeactivate()
        {
        }
        #endregion

        #region Dispose Methods
        /// <summary>
        /// Called when this widget being disposed of.
        /// </summary>
        public void Dispose()
        {
            // Subclasses put their cleanup in an override of Dispose(bool). This entry point
            // always passes true.
            Dispose(true);
            // The class declares no finalizer itself. This call only has an effect if a subclass
            // adds one, and that finalizer is then skipped after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When ever a widget called closed, then this method is invoked. 
        /// All the resources used by a widget should be disposed 
        /// when this method is invoked.
        /// </summary>
        /// <param name="disposable">if set to <c>true</c> dispose operation will be performed.</param>
        protected virtual void Dispose(bool disposable)
        {
            // Only references are dropped here; nothing they point to is closed or disposed.
            // Device and _Name stay set. Afterwards Controller, Container and StringProvider are
            // null, so a hook that uses them must not run once the mediator is disposed.
            if (disposable)
            {
                if (_WidgetDefinition != null)
                {
                    _WidgetDefinition = null;
                }

                if (Controller != null)
                {
                    Controller = null;
                }
                if (_Container != null)
                {
                    _Container = null;
                }
                if (_StringProvider != null)
                {
                    _StringProvider = null;
                }
            }
        }
        #endregion
    }
}
