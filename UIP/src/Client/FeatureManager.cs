/*
 * Creates, caches and queries device features described in the configuration's feature section,
 * read from DeviceConfiguration or, if that is null, from FDADeviceConfiguration. Every lookup
 * goes through GetOrCreateFeature, which on first use builds a feature through an
 * inversion-of-control container, caches it by name and initializes it. Singleton definitions
 * reuse an existing instance of the same type. Features report changes through OnFeatureChanged,
 * which forwards the name to the device. InitializeFeatures and IsFeatureInitialized walk the
 * whole section, so calling either one creates every feature that can be built.
 */
using System;
using System.Collections.Generic;
using InversionOfControl;
using UIP.Common;
using UIP.Configuration;
using UIP.Data;
using UIP.Feature;
using UIP.Network;
using UIP.Util;

namespace UIP.Client
{
	public class FeatureManager : IFeatureManager, IDisposable
	{
		#region Private Fields

		IDevice _Device;
		Section _FeatureSection;
		/// <summary>
		/// Cache of features keyed by definition name; one singleton instance may appear under
		/// several names.
		/// </summary>
		Dictionary<string, IFeature> _Featuredictionary;
		string _FeatureSecName = "featureSection";

		#endregion

		#region Public Methods

		public FeatureManager(IDevice Device)
		{
			_Device = Device;
			_Featuredictionary = new Dictionary<string, IFeature>();

            // The regular configuration is preferred; if neither configuration exists, the section
            // stays null and every lookup yields null or false.
            if (null != _Device.DeviceConfiguration)
			    _FeatureSection = _Device.DeviceConfiguration.GetSection(_FeatureSecName);
            else if (null != _Device.FDADeviceConfiguration)
            {
                _FeatureSection = _Device.FDADeviceConfiguration.GetSection(_FeatureSecName);
            }
		}

		public void InitializeFeatures()
		{
			if (_FeatureSection != null)
			{
				foreach (FeatureDefinition feature in _FeatureSection.Children)
				{
					// Called only to create and cache the feature; the returned instance is not
					// used here.
					IFeature fe = GetOrCreateFeature(feature.Name);
					Log.Debug("GetOrCreate Features to the dictionary : " + feature.Name);
				}
			}
		}

		public bool IsFeatureEnabled(string name)
		{
			// Null or empty names count as disabled, and so do names without a usable definition.
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}
			bool isEnabled = false;
			IFeature feature = GetOrCreateFeature(name);
			if (feature != null)
			{
				// The name is passed along because one shared singleton instance may answer for
				// several names.
				isEnabled = feature.IsFeatureEnabled(name);
			}
			return isEnabled;
		}

		public bool IsFeatureSetMatch(string expressionString)
		{
			// A null expression counts as no match; any other string is evaluated by a
			// FeatureExpression built on this manager.
			if (expressionString == null)
				return false;

			FeatureExpression exp = new FeatureExpression(this);
			return exp.Evaluate(expressionString);
		}

		#endregion

		#region Private Methods

		private IFeature GetOrCreateFeature(string name)
		{
			// A cached name returns its stored entry without consulting the configuration again.
			if (_Featuredictionary.ContainsKey(name))
			{
				return _Featuredictionary[name];
			}
			else
			{
				if (_FeatureSection == null)
				{
					return null;
				}
				if (!_FeatureSection.ContainsElement(name))
				{
					return null;
				}
				FeatureDefinition fd = _FeatureSection.GetElement(name) as FeatureDefinition;
				if (fd == null)
				{
					return null;
				}
				string strValue = fd.Value;
				// A missing value becomes an empty string, so the container always has a string to
				// register as "value".
				if (string.IsNullOrEmpty(strValue))
				{
					strValue = string.Empty;
				}
				try
				{
					Type fType = TypeLoader.LoadType(fd.Type);
					IFeature feature = null;
					// Handle singleton feature
					if ("Singleton" == fd.InstanceType)
					{
						//if Singleton Type, find all the feature types that match this particular type, find if there is an instance. 
						//If there is no instance for this particular singleton, we will create one and share the same for the feature set.
						foreach (var keyValuePair in _Featuredictionary)
						{
							// Matches the exact runtime type only, so a subclass instance is not
							// reused. The reused instance is stored under the new name without
							// being subscribed or initialized again.
							if (fType == keyValuePair.Value.GetType())
							{
								feature = keyValuePair.Value;
								break;
							}
						}
					}
					if (feature != null)
					{
						_Featuredictionary[name] = feature;
						return feature;
					}
					else
					{
						if (feature == null)
						{
							// A fresh container is built for each feature; it registers the value
							// string, the device and, when present, the FDA configuration, and
							// then resolves fType as IFeature.
							InversionOfControl.CompactContainer container = new InversionOfControl.CompactContainer();
							container.AddComponentInstance("value", typeof(string), strValue);
							container.AddComponentInstance(_Device.ToString(), typeof(IDevice), _Device);
							if (null != _Device.FDADeviceConfiguration)
								container.AddComponentInstance(_Device.FDADeviceConfiguration.GetType().ToString(), typeof(FDADeviceConfiguration), _Device.FDADeviceConfiguration);
							container.AddComponent(typeof(IFeature).ToString(), typeof(IFeature), fType);
							feature = container.Resolve<IFeature>();
							if (feature != null)
							{
								feature.FeatureChanged += OnFeatureChanged;
							}
							// The entry is cached before InitializeFeature runs. If initialization
							// throws, the exception is logged and this call returns null, but
							// later calls return the cached instance.
							_Featuredictionary[name] = feature;
							//Need to initialize the feature to make ready.
							feature.InitializeFeature();

							return feature;
						}
					}
				}
				catch (Exception ex)
				{
					// Errors from type loading, resolution or initialization are logged, and the
					// method then falls through to return null.
					Log.Error("Error in creating feature " + name + " type : " + fd.Type, ex);
				}
			}
			return null;
		}

		void OnFeatureChanged(object sender, FeatureChangedEventArgs args)
		{
			// Change notices that are null or have a blank name are ignored; otherwise the single
			// name is sent to the device as a one-element list.
			if ((args == null) || string.IsNullOrWhiteSpace(args.Name))
			{
				return;
			}
			_Device.FeatureChanged(new List<string> { args.Name });
		}

		#endregion

		public void Clear()
		{
			// Drops cached features without disposing or unsubscribing them, so later lookups
			// build new instances.
			_Featuredictionary.Clear();
		}

		public bool IsFeatureInitialized()
		{
			// Returns true when there is no section. Otherwise it stops at the first created
			// feature that reports it is not initialized; definitions that fail to create give
			// null and do not make the result false.
			bool isInitialized = true;
            if (_FeatureSection != null)
            {
                foreach (FeatureDefinition feature in _FeatureSection.Children)
                {
                    IFeature fe = GetOrCreateFeature(feature.Name);
                    if (fe != null && !fe.IsInitialized())
                    {
                        isInitialized = false;
                        Log.Debug("GetOrCreate Features to the dictionary : " + feature.Name + ":" + isInitialized);
                        break;
                    }
                    Log.Debug("GetOrCreate Features to the dictionary : " + feature.Name + ":" + isInitialized);

                }
            }
			return isInitialized;
		}
        #region IDisposable

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Private implementation of Dispose pattern.
        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                // Disposes the section and every cached entry, then nulls the section, the cache
                // and the device reference, which leaves the manager unusable after Dispose.
                if (_FeatureSection != null)
                {
                    _FeatureSection.Dispose();
                    _FeatureSection = null;
                }
               
                if (_Featuredictionary != null)
                {
                    Dictionary<string, IFeature>.Enumerator itor = _Featuredictionary.GetEnumerator();
                    while (itor.MoveNext())
                    {
                        IFeature feature = itor.Current.Value;
                        if (feature != null)
                        {
                            feature.Dispose();
                            feature = null;
                        }
                    }
                    _Featuredictionary.Clear();
                    _Featuredictionary = null;
                }
                if (_Device != null)
                {
                    _Device = null;
                }
            }
        }

    
        #endregion
	}
}
