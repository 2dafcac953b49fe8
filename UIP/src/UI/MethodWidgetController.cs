using System;
using System.Collections.Generic;
using System.Linq;
using Fdi.Frame;
using UIP.Client;
using UIP.Data;
using UIP.Network;

namespace UIP.UI
{
    /// <summary>
    /// Class responsible for Controlling all the Widgets in a Window.
    /// </summary>
    public class MethodWidgetController : WidgetController, IWidgetController, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Constructor for the MethodWidgetController
        /// </summary>
        /// <param name="device">The Device that this Controller Should Connect To</param>
        /// <param name="container">IUIPContainer</param>
        public MethodWidgetController(IDevice device, IUIPContainer container)
            : base(device, container)
        {
            // The base constructor has already run. IFrame must be resolvable from this container,
            // or construction fails.
            Container = container;
            Frame = Container.Resolve<IFrame>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Subscribes to the Device or attaches the Source
        /// </summary>
        /// <param name="subscription">Subscription to the Device Objects</param>
        public void Subscribe(IDeviceDataSubscription subscription)
        {
            // With a null subscription or no device this does nothing: no mapping, no handler, no
            // mediator initialization.
            if (subscription != null && Device != null)
            {
                // Builds a reverse index from each related item name to every bindable item that
                // lists it. Entries are appended on every call, so subscribing twice adds each
                // item to its lists again.
                foreach (DataItem item in _BindableItemCollection)
                {
                    foreach (Item detailedItem in item.GetRelatedDataItems())
                    {
                        List<DataItem> bindableItmes = null;

                        if (RelatedItemToBindableItemMap.ContainsKey(detailedItem.Name))
                        {
                            bindableItmes = RelatedItemToBindableItemMap[detailedItem.Name];
                        }
                        else
                        {
                            bindableItmes = new List<DataItem>();
                            RelatedItemToBindableItemMap[detailedItem.Name] = bindableItmes;
                        }
                        bindableItmes.Add(item);
                    }
                }

                // Order matters: the handler is attached before Subscribe() starts the
                // subscription, so events raised while starting reach it. Mediators are
                // initialized last.
                subscription.DeviceSubscriptionEvent += Subscription_DeviceSubscriptionEvent;
                Device.AddSubscription(subscription);
                subscription.Subscribe();

                foreach (IWidgetMediator mediator in MediatorCollection)
                {
                    mediator.InitializeSubscription();
                }
            }
        }

        /// <summary>
        /// UnSubscribes to the Device or detaches the Source
        /// </summary>
        /// <param name="subscription">Subscription to the Device Objects</param>
        public void UnSubscribe(IDeviceDataSubscription subscription)
        {
            if (subscription != null && Device != null)
            {
                // Removes only the handler and the device registration.
                // RelatedItemToBindableItemMap keeps the entries that Subscribe added.
                subscription.DeviceSubscriptionEvent -= Subscription_DeviceSubscriptionEvent;
                Device.RemoveSubscription(subscription);
            }
        }

        /// <summary>
        /// Register a Mediator the Controller.
        /// </summary>
        /// <param name="mediator">The Mediator that should be registered.</param>
        public override void RegisterMediator(IWidgetMediator mediator)
        {
            // Membership is tested by the mediator's Name, so a second mediator with an already
            // registered name is ignored without error.
            if (mediator != null && MediatorCollection != null && !MediatorCollection.Contains(mediator.Name))
            {
                MediatorCollection.Add(mediator);
            }
        }

        /// <summary>
        /// UnRegisters the Mediator from the Controller.
        /// </summary>
        /// <param name="mediator">The Mediator that should be Unregistered.</param>
        public void UnRegisterMediator(IWidgetMediator mediator)
        {
            // Removal happens only when the mediator's name is present. Otherwise the call is a
            // no-op.
            if (mediator != null && MediatorCollection != null && MediatorCollection.Count > 0 && MediatorCollection.Contains(mediator.Name))
            {
                MediatorCollection.Remove(mediator);
            }
        }

        /// <summary>
        /// Unregister all the Mediators associated with the Controller.
        /// </summary>
        public void UnRegisterAllMediators()
        {
            if (MediatorCollection != null)
            {
                MediatorCollection.Clear();
            }
        }

        /// <summary>
        /// Gets the Widget for a particular name.
        /// </summary>
        /// <param name="name">unique name of the widget</param>
        /// <returns>Returns the UI Control</returns>
        public override IControl GetControl(string name)
        {
            // Each name maps to a list of controls, and the last one in the list is returned. An
            // unknown name or an empty list gives null.
            if (_ControlDictionary != null && _ControlDictionary.ContainsKey(name) && _ControlDictionary[name].Count > 0)
            {
                return _ControlDictionary[name].Last();
            }
            return null;
        }

        #endregion
    }
}
