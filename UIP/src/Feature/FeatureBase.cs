using System;
using System.Collections.Generic;
using System.Linq;
using UIP.Network;

namespace UIP.Feature
{
    /// <summary>
    /// Base class for all features added to the application.
    /// <remarks>
    /// This class should be derived when supporting a special feature.
    /// 
    /// Features are assoicated with each device and are described for
    /// each device in the device_FX2_01.XML file.
    /// 
    /// Each device can support many features.  A feature can be anything
    /// from user login, authentication, alert handling, export file, etc.
    /// 
    /// </remarks>    
    /// </summary>
    public abstract class FeatureBase : IFeature
    {
        #region Member Variables

        /// <summary>
        /// Indicates that this feature is initialiazed.
        /// </summary>
        protected Boolean _IsInitiazed;
        #endregion

        #region Public Members
        /// <summary>
        /// Initializes the feature
        /// </summary>
        public virtual void InitializeFeature()
        {
            //overide by dervied class
        }

        /// <summary>
        /// Determines if the feature has been initialized
        /// </summary>
        /// <returns></returns>
        public virtual Boolean IsInitialized()
        {
            // Nothing in this class sets _IsInitiazed. A derived class must set it, typically in
            // InitializeFeature, for this to return true.
            return _IsInitiazed; ;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Holds that collection of activity (PanelActivity) that support this feature.
        /// </summary>
        protected SortedSet<string> _CurrentFeatureSet = new SortedSet<string>();

        /// <summary>
        /// Tradnsfers markers for FeatureChanged event
        /// </summary>
        private FeatureChangedDelegate _FeatureChanged;
        #endregion


        #region Protected Members
        /// <summary>
        /// Reference to the device.
        /// </summary>
        protected IDevice _Device;

        /// <summary>
        /// Value of the feature
        /// </summary>
        protected string _Value;
        #endregion

        #region Events

        /// <summary>
        /// Called when the support for a feature changes, called when a user logs on or off
        /// </summary>
        public event FeatureChangedDelegate FeatureChanged
        {
            add
            {
                _FeatureChanged += value;
            }
            remove
            {
                _FeatureChanged -= value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">The value as defined in the device file, this is a unique identitfication for the particular class</param>
        /// <param name="device">The device that implements this feature</param>
        public FeatureBase(string value, IDevice device)
        {
            // Only the value and device are stored. InitializeFeature is not called here and must
            // be called separately.
            _Value = value;
            _Device = device;
        }

        public abstract bool IsFeatureEnabled(string name);

        /// <summary>
        /// Indicates that this feature is closing
        /// </summary>
        public virtual void Close()
        {
            // Close drops the device and value but keeps the feature set and event subscribers.
            // Derived code that touches _Device after Close sees null.
            _Device = null;
            _Value = null;
        }

        /// <summary>
        /// Fires a notification for the FeatureChanged event
        /// </summary>
        /// <param name="featureName">Feature that has changed</param>
        /// <param name="e">Action associated</param>
        protected void OnFeatureChanged(string featureName, FeatureActionType e)
        {
            OnFeatureChanged(new FeatureChangedEventArgs(featureName, e));
        }

        /// <summary>
        /// Fires a notification for the FeatureChanged event
        /// </summary>
        /// <param name="args">The EventArgs</param>
        protected void OnFeatureChanged(FeatureChangedEventArgs args)
        {
            // Handlers run synchronously on the caller's thread, with this feature as sender.
            if (_FeatureChanged != null)
            {
                _FeatureChanged(this, args);
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                // The device is only released, not disposed. Event subscribers are left attached.
                if (_Device != null)
                {
                    _Device = null;
                }
                if (_CurrentFeatureSet != null)
                {
                    _CurrentFeatureSet.Clear();
                    _CurrentFeatureSet = null;
                }
            }
        }

        #endregion
    }
}
