using System;
using System.Collections.Generic;
using UIP.Client;
using UIP.Common;
using UIP.UI;

namespace UIP.Controls
{
    /// <summary>
    /// Base class implementation for the IMethodPage interface.
    /// </summary>
    public class MethodPage : IMethodPage, IDisposable
    {
        /// <summary>
        /// These hold the objects Enter created, so Leave and ReEnter switch the same instances off
        /// and on rather than rebuilding them. They are null after Dispose.
        /// </summary>
        private List<IDeviceDataSubscription> _PageSubscriptions;

        private List<IWidgetMediator> _PageMediators;
        
        /// <summary>
        /// This returns the wizard that the method page belongs too and allows the method page to subscripe on the wizard for updates back.
        /// </summary>
        /// <value>
        /// Wizard instance to which this method page belongs.
        /// </value>
        public IWizard Wizard { get; set; }
        /// <summary>
        /// This gets or sets the IWidgetController assciated with this control. The controller links the method page into the method itself.
        /// </summary>
        /// <value>
        /// The IWidgetController.
        /// </value>
        public IWidgetController Controller { get; set; }
        /// <summary>
        /// Gets or sets the pages definition which defines what controls are on the method page, the layout and any subscriptions or mediators. This is a pointer to the object which is stored in the panel properties of the composer UI.
        /// </summary>
        /// <value>
        /// The IMethodPageDefinition object.
        /// </value>
        public MethodPageDefinition PageDefinition { get; set; }
        /// <summary>
        /// THis gets or sets the container for this method page, this container holds the page layout and references to the wizard and controller to which the page belongs.
        /// </summary>
        /// <value>
        /// IWizardContainer.
        /// </value>
        public IWizardContainer WizardContainer { get; set; }

        /// <summary>
        /// Initializes a new instance of the MethodPage class.
        /// </summary>
        public MethodPage()
        {
            _PageSubscriptions = new List<IDeviceDataSubscription>();
            _PageMediators = new List<IWidgetMediator>();
        }

        /// <summary>
        /// This method gets called when a method enters a method page. This registers the page without checking to see if the page has been previously entered.
        /// </summary>
        public virtual void Enter()
        {
            // Subscriptions are registered before mediators.
            InitializeMethodPageSubscriptions();
            this.InitializeMethodPageMediators();
        }

        /// <summary>
        /// This method gets called when a method leaves a method page. This UnRegisters the page.
        /// </summary>
        public virtual void Leave()
        {
            // Controller must be a MethodWidgetController, otherwise the casts throw. The lists
            // are kept, so ReEnter can register the same objects again.
            foreach (IDeviceDataSubscription subscription in _PageSubscriptions)
            {
                ((MethodWidgetController)this.Controller).UnSubscribe(subscription);
            }

            foreach (IWidgetMediator mediator in _PageMediators)
            {
                ((MethodWidgetController)this.Controller).UnRegisterMediator(mediator);
            }
        }

        /// <summary>
        /// This method gets called when a method re-enters a method page. This ReRegisters the subscriptions and mediators of the page.
        /// </summary>
        public virtual void ReEnter()
        {
            // We must re-enter all subscriptions in the re-enter function so that we
            // can do update proper pubish subscribe.
            foreach (IDeviceDataSubscription subscription in _PageSubscriptions)
            {
                ((MethodWidgetController)this.Controller).Subscribe(subscription);
            }

            // Uses the instances stored on Enter, not the page definition.
            foreach (IWidgetMediator mediator in _PageMediators)
            {
                ((MethodWidgetController)this.Controller).RegisterMediator(mediator);
            }
        }

        /// <summary>
        /// This method gets called from the leave of the method page has been clicked while the method still has a next step (inclusion loop executing not in last iteration).
        /// </summary>
        /// <param name="nextCallback">The callback function to call  when the control has finished its execution (which may be immediately).</param>
        public virtual void OnNext(LoadNextCallback nextCallback)
        {
            // By default the procedure continues at once. Overrides may call the callback later to
            // delay the step.
            nextCallback();
        }

        /// <summary>
        /// This function is called when a method is using a back button to move backward in the method page path.
        /// </summary>
        public virtual void OnBack()
        {

        }

        /// <summary>
        /// This function is called when a method is canceled. It calls the cancel callback which unwinds the included controls for the method.
        /// </summary>
        /// <param name="cancelCallback">The callback function to call  when the control has finished its execution (which may be immediately).</param>
        public virtual void OnCancel(LoadCancelCallback cancelCallback)
        {
            // By default the cancel continues at once.
            cancelCallback();
        }

        /// <summary>
        /// This function is called when a method is finished. It calls the finish callback.
        /// </summary>
        /// <param name="finishCallback">The callback function to call when the control has finished its execution (which may be immediately).</param>
        public virtual void OnFinish(LoadNextCallback finishCallback)
        {
            // By default the finish continues at once.
            finishCallback();
        }

        /// <summary>
        ///This method is optional - but should be overriden by the developer to perform some cleanup of the widget when it is no longer in use. 
        /// </summary>
        public virtual void WidgetClosing()
        {
        }

        /// <summary>
        /// This method enables IWizards to link together for method pages by defining the anchor point.
        /// </summary>
        /// <param name="callback">The callback function to call when the control has finished its execution (which may be immediately).</param>
        public virtual void GetFlow(GenericCallback callback)
        {

        }

        private void InitializeMethodPageMediators()
        {
            // The element keys are "Mediators" and lowercase "subscriptions", as spelled here. A
            // missing element or one of another type registers nothing.
            if (this.PageDefinition != null && this.PageDefinition.ContainsElement("Mediators"))
            {
                WidgetMediatorsDefinition mediatorsDefinition = this.PageDefinition.GetElement("Mediators") as WidgetMediatorsDefinition;
                if (mediatorsDefinition == null)
                {
                    return;
                }

                foreach (WidgetMediatorDefinition definition in mediatorsDefinition.Children)
                {
                    if (definition != null)
                    {
                        // The controller builds and registers the mediator. Its returned instance
                        // is what Leave and ReEnter use.
                        IWidgetMediator mediator = ((MethodWidgetController)this.Controller).RegisterMediator(definition);
                        this._PageMediators.Add(mediator);
                    }
                }
            }
        }

        private void InitializeMethodPageSubscriptions()
        {
            if (this.PageDefinition != null && this.PageDefinition.ContainsElement("subscriptions"))
            {
                SubscriptionCollctionDefinition subscriptionsDefinition = this.PageDefinition.GetElement("subscriptions") as SubscriptionCollctionDefinition;
                if (subscriptionsDefinition == null)
                {
                    return;
                }

                foreach (SubscriptionDefinition definition in subscriptionsDefinition.Children)
                {
                    if (definition != null)
                    {
                        // Created through the interface but subscribed through the cast
                        // controller. A null child definition is skipped.
                        IDeviceDataSubscription subscription = this.Controller.CreateSubscription(definition);
                        ((MethodWidgetController)this.Controller).Subscribe(subscription);
                        this._PageSubscriptions.Add(subscription);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the resources associated with this class instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(Boolean disposable)
        {
            if (disposable)
            {
                // Each subscription and mediator is disposed and the lists are set to null, so a
                // second Dispose skips them.
                if (_PageSubscriptions != null)
                {
                    foreach (IDeviceDataSubscription subscription in _PageSubscriptions)
                    {
                        if (subscription != null)
                        {
                            subscription.Dispose();
                        }
                    }
                    _PageSubscriptions.Clear();
                    _PageSubscriptions = null;
                }

                if (_PageMediators != null)
                {
                    foreach (IWidgetMediator mediator in _PageMediators)
                    {
                        if (mediator != null)
                        {
                            mediator.Dispose();
                        }
                    }
                    _PageMediators.Clear();
                    _PageMediators = null;
                }

                // References are dropped so the page no longer holds its wizard, controller or
                // definition.
                this.Wizard = null;
                this.Controller = null;
                this.PageDefinition = null;
                this.WizardContainer = null;
            }
        }
    }
}
