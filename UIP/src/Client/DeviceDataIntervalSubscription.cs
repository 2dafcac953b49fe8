/*
 * Performs one read of the subscription's items per Execute call and raises
 * DeviceSubscriptionEvent with the results. Execute sends an asynchronous read tagged with the
 * subscription's priority and session ID, and blocks until that read completes. It then stamps the
 * last read time, which the base class's IsExpired compares with PublishingInterval.
 */
using System;
using UIP.Common;
using UIP.Data;
using UIP.Network;

namespace UIP.Client
{
    public class DeviceDataIntervalSubscription : DeviceDataSubscription, IDeviceDataSubscription, IDisposable
    {
        /// <summary>
        /// Backing delegate for the explicit event accessors; Execute tests it for null and skips
        /// the read entirely when no handler is attached.
        /// </summary>
        private DeviceSubscriptionEventDelegate _DeviceSubscriptionEvent;
        public event DeviceSubscriptionEventDelegate DeviceSubscriptionEvent
        {
            add { _DeviceSubscriptionEvent += value; }
            remove { _DeviceSubscriptionEvent -= value; }
        }

        public DeviceDataIntervalSubscription(IDevice device) : base(device)
        {
        }

        public DeviceDataIntervalSubscription(string name, IDevice device) : base(name, device)
        {
        }

        public DeviceDataIntervalSubscription(string name, IDevice device, Guid sessionID) : base(name, device)
        {
            // The base constructor already generated a fresh session ID, and this replaces it so
            // reads and Unsubscribe's cancellation use the caller's session.
            _SessionID = sessionID;
        }


        public void Execute()
        {
            if (_ItemsToSubscribeCollection.Count < 1)
            {
                return;
            }
            if (_IsActive)
            {
                if (_DeviceSubscriptionEvent != null)
                {
                    IAsyncResult asycResult = _Device.ReadAsync(new OperationContext() { Priority = Priority, SessionID = _SessionID }, _ItemsToSubscribeCollection, delegate(ReadResponse response)
                    {
                        // These conditions are checked again inside the callback because the
                        // subscription may have been unsubscribed, or lost its handlers, while the
                        // read was pending; such responses are dropped.
                        if (_Device != null && response != null && _IsActive && _DeviceSubscriptionEvent != null)
                        {
                            if (response.ResultCollection != null)
                            {
                                ResultCollection = response.ResultCollection;
                                UpdatedOnce = true;
                                UpdateVariableCollection(response.ResultCollection);
                                SubscriptionEvent args = new SubscriptionEvent(response, _Device);
                                _DeviceSubscriptionEvent(this, args);
                            }
                        }


                    });
                    // Polling every 5 ms makes Execute return only after the read completes, so
                    // the stamp below marks the end of the read and the next interval counts from
                    // there.
                    while (!asycResult.IsCompleted)
                    {
                        System.Threading.Thread.Sleep(5);
                    }
                    _lastReadTime = DateTime.Now;
                }

            }
        }

       
    }
}
