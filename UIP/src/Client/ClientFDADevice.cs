/*
 * Client-side device object that reads and writes device items through the data source and keeps
 * each item's latest value in a named variable. It also runs interval subscriptions on a dedicated
 * thread and applies feature-based enable, visible and include rules to registered controls.
 * Initialize loads the configurations, then starts two loops. A background worker turns queued
 * variables, plus a periodic communication-status value, into value-changed events. A thread
 * repeatedly executes active, expired subscriptions from a snapshot of the subscription
 * collection. Sync and async reads push each named result into its variable through
 * GetOrCreateVariable, while successful writes copy the sent value into the variable and fire its
 * change event at once. The volatile stop flag is shared by both loops; Stop and Dispose set it,
 * and both loops then end.
 */
using Fdi;
using UIP.Configuration;
using UIP.Data;
using UIP.Localization;
using UIP.DeviceUI;
using UIP.Util;
using System;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Wintellect.PowerCollections;
using UIP.Network;
using InversionOfControl;
using UIP.Common;
using System.Collections;
using UIP.UI;
using UIP.Feature;

namespace UIP.Client
{
	public class ClientFDADevice : Device, IDevice
	{

		#region  Members

		private object _PriorityLock = new object();
		/// <summary>
		/// Guards the subscription collection for create, add, remove and the pause/resume loops;
		/// GetSubscriptions takes it while copying a snapshot.
		/// </summary>
		private object _SubscriptionLock = new object();
		/// <summary>
		/// Volatile because the notify worker and the subscription thread read it while Stop,
		/// Dispose or InitializeSubscriptionThread write it from another thread; true ends both
		/// loops.
		/// </summary>
		protected volatile bool _Isstopped = false;
		
		/// <summary>
		/// Each dictionary maps a feature name to the controls whose EnableIf, VisibleIf or
		/// IncludeIf expression mentions that feature, so FeatureChanged touches only the affected
		/// controls. With PowerCollections, false means a key does not hold the same control twice.
		/// </summary>
		private MultiDictionary<string, IControl> _EnableIfdictionary;
		private MultiDictionary<string, IControl> _VisibleIfdictionary;
		private MultiDictionary<string, IControl> _IncludeIfdictionary;
		/// <summary>
		/// Runs the notify loop in DoWork and raises ProgressChanged once for each variable to
		/// announce; created by InitializeSubscriptionThread.
		/// </summary>
		protected BackgroundWorker _VariableChangeNotifyWorker;
		/// <summary>
		/// UI configuration that InitializeUIConfiguration loads from _DeviceConfigurationPath;
		/// also exposed through the DeviceConfiguration property.
		/// </summary>
		public DeviceConfiguration _Deviceconfiguration;
		/// <summary>
		/// Cache of variables by name, filled lazily by GetOrCreateVariable; ShutDown closes and
		/// empties it, and Dispose disposes it and sets it to null.
		/// </summary>
		private VariableCollection _VariableCollection = new VariableCollection();
		private DeviceDataSubscriptionCollection _SubscriptionCollection;
		protected string _DeviceName;
		private string _DisplayName = string.Empty;
		protected string _DeviceConfigurationPath;
		private int _Opmode;
		private int _Keepaliveinterval = 1000;
		private string _WidgetSetName = string.Empty;
		/// <summary>
		/// Formatters and validators keyed by their configuration element name, built by
		/// InitializeFormatters and InitializeValidators.
		/// </summary>
		private Dictionary<string, IValueFormatter> _Formatters;
		private Dictionary<string, IValidator> _Validators;
		private IFeatureManager _FeatureManager;
		/// <summary>
		/// Set by the subscription thread when it starts; InitializeSubscriptionThread waits on it
		/// before returning.
		/// </summary>
		private bool _SubscriptionStarted;

		#endregion

		#region  Constructors

		/// <summary>
		/// Only allocates the collections and the notification queue; configuration, both loops,
		/// formatters and validators come later from Initialize.
		/// </summary>
		public ClientFDADevice(IUIPContainer container, IDataSource dataSource) : base(container, dataSource)
		{			
			WidgetCollection = new DeviceWidgetCollection();
			_PublishChangeNotificationQueue = new Queue<IVariable>();
			_EnableIfdictionary = new MultiDictionary<string, IControl>(false);
			_VisibleIfdictionary = new MultiDictionary<string, IControl>(false);
			_IncludeIfdictionary = new MultiDictionary<string, IControl>(false);
			_SubscriptionCollection = new DeviceDataSubscriptionCollection();
			_Formatters = new Dictionary<string, IValueFormatter>();
			_Validators = new Dictionary<string, IValidator>();
			_VariableCollection = new VariableCollection();
		}

		#endregion

		#region Properties

	    /// <summary>
	    /// Needed by IsConditionValid, which logs and returns false while it is null; disposed and
	    /// cleared in Dispose.
	    /// </summary>
	    public virtual IConditionManager ConditionManager { get; set; }

		public virtual IFeatureManager FeatureManager
		{
			get { return _FeatureManager; }
			set { _FeatureManager = value; }
		}

		public object DeviceIcon { get; protected set; }

		public object ConnectionTypeIcon { get; protected set; }


		#endregion

		#region  public methods

		/// <summary>
		/// Empty hooks that derived devices can override; the base behaviour is to do nothing.
		/// </summary>
		public virtual void CloseWidgetSet()
		{
			
		}
		
		public virtual void LaunchLauncher(string launcherName)
		{
			
		}

		public virtual void PrepareToMainWindowClose(ref ObservableCollection<string> statusCollection)
		{
			
		}

		/// <summary>
		/// Sets the stop flag first so the notify worker and the subscription thread leave their
		/// loops. It then disconnects the data source, which through ShutDown also closes every
		/// cached variable. Last, it unsubscribes and drops every subscription.
		/// </summary>
		public void Stop()
		{
			Log.Fatal(" Stop called. _Isstopped is true ");
			_Isstopped = true;
			Disconnect();
			RemoveAllSubscription();
		}

		/// <summary>
		/// OnPropertyChanged is raised on every set, whether or not the value changed.
		/// </summary>
		public string DisplayName
		{
			get { return _DisplayName; }
			protected set
			{
				_DisplayName = value;
				OnPropertyChanged("DisplayName");
			}

		}

		public DeviceConfiguration DeviceConfiguration
		{
			get { return _Deviceconfiguration; }
			set	{ _Deviceconfiguration = value; }
		}

		public string DeviceName
		{
			get { return _DeviceName; }
		}

		public string DeviceConfigurationPath
		{
			get { return _DeviceConfigurationPath; }
			set { _DeviceConfigurationPath = value; }
		}

		public int OpMode
		{
			get { return _Opmode; }
			set { _Opmode = value; }
		}

		public int KeepAliveInterval
		{
			get { return _Keepaliveinterval; }
			set { _Keepaliveinterval = value; }
		}

		public string WidgetSetName
		{
			get { return _WidgetSetName; }
			set { _WidgetSetName = value; }
		}

		public int SubscriptionCount
		{
			get { return _SubscriptionCollection.Count; }
		}


		public EnumerationDefinition GetEnumeration(string name)
		{
			return FDADeviceConfiguration.GetEnumeration(name);
		}

		/// <summary>
		/// Two devices are equal when the other object is a ClientFDADevice with the same DeviceID;
		/// null or any other type gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			ClientFDADevice FDADevice = obj as ClientFDADevice;
			if ((FDADevice != null) && (FDADevice.DeviceID == this.DeviceID))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public void RemoveAllWidgets()
		{
			WidgetCollection.Clear();
		}

		//This method shall be called from control when Initialize is called.
		public virtual bool IsFeatureEnabled(string name)
		{
           
			// Creates a feature manager on first use, so callers need not have run
			// InitializeFeatures first; InitializeFeatures is not called on a manager created
			// here.
			if(FeatureManager == null)
				FeatureManager = new FeatureManager(this);
            
			return _FeatureManager.IsFeatureEnabled(name);           
		}

		/// <summary>
		/// Same lazy creation as IsFeatureEnabled; RefreshControl and FeatureChanged evaluate every
		/// rule expression through this method.
		/// </summary>
		public virtual bool IsFeatureSetMatch(string expressionString)
		{
            
			if(FeatureManager == null)
				FeatureManager = new FeatureManager(this);
            
			return _FeatureManager.IsFeatureSetMatch(expressionString);
            
		}


		/// <summary>
		/// Looks the name up in the variableSection of the FDA device configuration and returns the
		/// element only when it is a VariableDefinition. A missing configuration, section or
		/// element, or an element of another type, gives null.
		/// </summary>
		public VariableDefinition GetVariableDefinition(string name)
		{
			Guard.StringNotNullOrEmpty(name, "name");
			if (_FDADeviceConfiguration == null)
			{
				return null;
			}
			// Reading Item name from ConfigurationFile 
			Section variableSection = FDADeviceConfiguration.GetSection("variableSection");
			if (variableSection == null)
			{
				return null;
			}
			IConfigurationElement element = variableSection.GetElement(name);
			if ((element == null) || !(element is VariableDefinition))
			{
				return null;
			}
			return (element as VariableDefinition);
		}
		
		
		
		

		/// <summary>
		/// Uses Convert.ChangeType, so a value that cannot be converted to T throws
		/// InvalidCastException or FormatException, and a value too large for T throws
		/// OverflowException.
		/// </summary>
		public T ConvertTo<T>(object sourceValue) where T: IConvertible
		{
			return (T) Convert.ChangeType(sourceValue, typeof(T));
		}

		/// <summary>
		/// Reads one item synchronously through Read(string, out object). When the status is not
		/// good or the value is null, it returns 0 converted to T. ReadValue&lt;int&gt; then gives
		/// 0, ReadValue&lt;bool&gt; gives false and ReadValue&lt;string&gt; gives "0", so a failed
		/// read looks like a real zero.
		/// </summary>
		public T ReadValue<T>(string itemName) where T: IConvertible
		{
			Guard.ArgumentNotNullOrEmptyString(itemName, "itemName");
			object value = null;
			FDAStatusCode statusCode = Read(itemName, out value);
			if (FDAStatusCode.IsGood(statusCode) && value != null)
			{
				return (ConvertTo<T>(value));
			}
			else
			{
			    return ConvertTo<T>(0);
			}
		}

		/// <summary>
		/// These comparisons put the caller's value on the left of CompareTo and the device value
		/// on the right, so the sign tests read inverted. IsDeviceValueGreaterThan(item, 5) with a
		/// device value of 7 evaluates 5.CompareTo(7) = -1, which is below 0, so it returns true. A
		/// failed read is compared as the zero default from ReadValue.
		/// </summary>
		public bool IsDeviceValueEqualsTo<T>(string itemName, T value) where T: IConvertible, IComparable
		{
			return (value.CompareTo(ReadValue<T>(itemName)) == 0);
		}

		public bool IsDeviceValueGreaterThan<T>(string itemName, T value) where T: IConvertible, IComparable
		{
			return (value.CompareTo(ReadValue<T>(itemName)) < 0);
		}

		public bool IsDeviceValueLessorThan<T>(string itemName, T value) where T: IConvertible, IComparable
		{
			return (value.CompareTo(ReadValue<T>(itemName)) > 0);
		}

		public bool IsDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value) where T: IConvertible, IComparable
		{
			return (value.CompareTo(ReadValue<T>(itemName)) <= 0);
		}

		public bool IsDeviceValueLessorThanOrEqualTo<T>(string itemName, T value) where T: IConvertible, IComparable
		{
			return (value.CompareTo(ReadValue<T>(itemName)) >= 0);
		}

		/// <summary>
		/// Files the control under every feature that ExpressionParser.FeatureList reports for each
		/// non-empty EnableIf, VisibleIf and IncludeIf expression. An expression naming features A
		/// and B files the control under both keys. Controls without a Definition are not
		/// registered, and the Contains checks keep a repeated call from adding the same pair
		/// twice.
		/// </summary>
		public void RegisterControlWithRule(IControl control)
		{
            

			if ((control.Definition != null))
			{
				ExpressionParser parser;
				if (!String.IsNullOrEmpty(control.Definition.EnableIf))
				{
					parser = new ExpressionParser(control.Definition.EnableIf);
					foreach (string feature in parser.FeatureList)
					{
						if (!_EnableIfdictionary.Contains(feature, control))
						{
							_EnableIfdictionary.Add(feature, control);
						}
					}
				}
				if (!String.IsNullOrEmpty(control.Definition.VisibleIf))
				{
					parser = new ExpressionParser(control.Definition.VisibleIf);
					foreach (string feature in parser.FeatureList)
					{
						if (!_VisibleIfdictionary.Contains(feature, control))
						{
							_VisibleIfdictionary.Add(feature, control);
						}
					}

				}
				if (!String.IsNullOrEmpty(control.Definition.IncludeIf))
				{
					parser = new ExpressionParser(control.Definition.IncludeIf);
					foreach (string feature in parser.FeatureList)
					{
						if (!_IncludeIfdictionary.Contains(feature, control))
						{
							_IncludeIfdictionary.Add(feature, control);
						}
					}
				}
			}
		}
		

		/// <summary>
		/// Re-evaluates every registered control against the current feature set; a control filed
		/// under several features is evaluated once per key. IncludeIf and VisibleIf both write
		/// Visible, and the VisibleIf pass runs last, so for a control with both rules the
		/// VisibleIf result is what stays.
		/// </summary>
		public void RefreshControl()
		{
			foreach (IControl control in _EnableIfdictionary.Values)
			{
				if(!String.IsNullOrEmpty(control.Definition.EnableIf))
					control.Enabled = this.IsFeatureSetMatch(control.Definition.EnableIf);
			}
			foreach (IControl control in _IncludeIfdictionary.Values)
			{
				if(!String.IsNullOrEmpty(control.Definition.IncludeIf))
					control.Visible = this.IsFeatureSetMatch(control.Definition.IncludeIf);
			}
			foreach (IControl control in _VisibleIfdictionary.Values)
			{
				if(!String.IsNullOrEmpty(control.Definition.VisibleIf))
					control.Visible = this.IsFeatureSetMatch(control.Definition.VisibleIf);
			}
		}
		
		/// <summary>
		/// Re-evaluates only the controls filed under the changed feature names; features with no
		/// registered control are skipped. EnableIf and VisibleIf recompute Enabled and Visible
		/// from the whole expression, while IncludeIf calls Initialize on the control instead. Each
		/// control has its own try block, so one failure is logged and the remaining controls are
		/// still updated.
		/// </summary>
		public void FeatureChanged(List<string> features)
		{
			foreach (string feature in features)
			{
				// Enable - if
				if (_EnableIfdictionary.ContainsKey(feature))
				{
					foreach (IControl control in _EnableIfdictionary[feature])
					{
						if(!String.IsNullOrEmpty(control.Definition.EnableIf))
						{
							try
							{
								control.Enabled = this.IsFeatureSetMatch(control.Definition.EnableIf);									
							}
                            catch (Exception ex)
                            {
                                Log.Error("Exception while setting control Enabled based on Feature", ex);
                            }
						}
					}
				}
				// Visible - if
				if (_VisibleIfdictionary.ContainsKey(feature))
				{
					foreach (IControl control in _VisibleIfdictionary[feature])
					{
						if(!String.IsNullOrEmpty(control.Definition.VisibleIf))
						{
							try
							{
								control.Visible = this.IsFeatureSetMatch(control.Definition.VisibleIf);
							}
                            catch (Exception ex)
                            {
                                Log.Error("Exception while setting control Visible based on Feature", ex);
                            }
						}
					}
				}
				// Include - if
				if (_IncludeIfdictionary.ContainsKey(feature))
				{
					foreach (IControl control in _IncludeIfdictionary[feature])
					{
						if(!String.IsNullOrEmpty(control.Definition.IncludeIf))
						{
							try
							{
							    control.Initialize();
							}
                            catch (Exception ex)
                            {
                                Log.Error("Exception Includeif Initialization", ex);
                            }
						}
					}
				}
			}
		}

        /// <summary>
        /// Re-parses each of the control's rule expressions to find the feature keys it was filed
        /// under and removes the pair from each one. A dictionary that does not hold the control, a
        /// missing Definition or an empty rule leaves that dictionary alone.
        /// </summary>
        public void RemoveControl(IControl control)
        {
            if( _EnableIfdictionary.Values.Contains(control) && control.Definition != null && !String.IsNullOrEmpty(control.Definition.EnableIf))
            {
                ExpressionParser parser = new ExpressionParser(control.Definition.EnableIf);
                foreach (string feature in parser.FeatureList)
                {
                    if (_EnableIfdictionary.Contains(feature, control))
                    {
                        if( !_EnableIfdictionary.Remove(feature, control) )
                            Log.Debug(string.Format("ClientFDADevice::RemoveControl: Failed to remove the Control {0} from the Enable If dictionary",control.Definition.Name));
                    }                            
                }
            }

            if (_VisibleIfdictionary.Values.Contains(control) && control.Definition != null && !String.IsNullOrEmpty(control.Definition.VisibleIf))
            {
                ExpressionParser parser = new ExpressionParser(control.Definition.VisibleIf);
                foreach (string feature in parser.FeatureList)
                {
                    if (_VisibleIfdictionary.Contains(feature, control))
                    {
                        if( !_VisibleIfdictionary.Remove(feature, control) )
                            Log.Debug(string.Format("ClientFDADevice::RemoveControl: Failed to remove the Control {0} from the Visible If dictionary",control.Definition.Name));
                    }
                }

            }
            if (_IncludeIfdictionary.Values.Contains(control) && control.Definition != null && !String.IsNullOrEmpty(control.Definition.IncludeIf))
            {
                ExpressionParser parser = new ExpressionParser(control.Definition.IncludeIf);
                foreach (string feature in parser.FeatureList)
                {
                    if (_IncludeIfdictionary.Contains(feature, control))
                    {
                        if( !_IncludeIfdictionary.Remove(feature, control) )
                            Log.Debug(string.Format("ClientFDADevice::RemoveControl: Failed to remove the Control {0} from the Include If dictionary",control.Definition.Name));
                    }                                
                }

            }
                 
        }
		
		/// <summary>
		/// Create a BindableDataItem based on the DeviceDataItem
		/// </summary>
		/// <param name="dataItemName">Name of the FDA Data Item</param>
		/// <returns>BindableDataItem</returns>
		public DataItem CreateBindableDataItem(string dataItemName)
		{
			// Null, empty or whitespace names return null straight away; a name without a
			// VariableDefinition is logged and also returns null.
			if (!String.IsNullOrWhiteSpace(dataItemName))
			{
				IDataItem dataItem = null;
				VariableDefinition dataItemDefinition = GetVariableDefinition(dataItemName);
				if (dataItemDefinition != null)
				{
					// The definition's TypeOf selects the concrete data item type. The container
					// receives the definition, this device and the resource provider as named
					// instances, so Resolve can supply them when it constructs that type as
					// IDataItem.
					Type dataItemType = FDADeviceConfiguration.GetConfigElementType(dataItemDefinition.TypeOf);

					CompactContainer container = new CompactContainer();
					container.AddComponentInstance("dataItemDefinition", typeof(VariableDefinition), dataItemDefinition);
					container.AddComponentInstance("device", typeof(IDevice), this);
					container.AddComponentInstance("stringProvider", typeof(IResourceProvider), ResourceProvider);
					container.AddComponent("IBindableDataItem", typeof(IDataItem), dataItemType);
				    
					try
					{
						dataItem = container.Resolve<IDataItem>();
					}
					catch (Exception resolveException)
					{
						Log.Error("Error while creating BindableDataItem: " + dataItemName, resolveException);
					}
					// If Resolve threw, dataItem is still null here, and a resolved item that is
					// not a DataItem also becomes null through the as cast.
					return (dataItem as DataItem);
				}
				else
				{
					Log.Error("Could not found data item definition for " + dataItemName); 
				}
			}

			return null;
		}

		/// <summary>
		/// Replaces any existing feature manager, including one created lazily by IsFeatureEnabled
		/// or IsFeatureSetMatch, then initializes it.
		/// </summary>
		public void InitializeFeatures()
		{
			_FeatureManager = new FeatureManager(this);
			_FeatureManager.InitializeFeatures();
		}

		/// <summary>
		/// False until a feature manager exists and reports itself initialized.
		/// </summary>
		public bool IsFeatureInitialized()
		{
			bool result = false;
			if(_FeatureManager != null)
				result = _FeatureManager.IsFeatureInitialized();
			return result;
		}

		/// <summary>
		/// Reads from the UI DeviceConfiguration. Until InitializeUIConfiguration has run or the
		/// setter has assigned it, that is null and this getter throws NullReferenceException.
		/// </summary>
		public DeviceInformationDefinition DeviceInformation
		{
			get
			{
				Section DeviceInformationSection = DeviceConfiguration.GetSection("deviceInformationSection");
				if (DeviceInformationSection != null)
				{
					return DeviceInformationSection.GetElement("DeviceInformation") as DeviceInformationDefinition;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the named element of snippetsSection when it is a ControlDefinition, otherwise
		/// null; like DeviceInformation, it needs DeviceConfiguration to be set.
		/// </summary>
		public ControlDefinition GetSnippetDefinition(string name)
		{
			Section snippetSection = DeviceConfiguration.GetSection("snippetsSection");
			if (snippetSection != null)
			{
				return (snippetSection.GetElement(name) as ControlDefinition);
			}
			return null;
		}

		#endregion

		#region  Initialization

		/// <summary>
		/// Must be called after device has been connected.
		/// </summary>
		public virtual void Initialize()
		{

			// The UI configuration is loaded before InitializeFormatters, which reads
			// formatterSection from it whenever it is set. InitializeSubscriptionThread blocks
			// until the subscription thread has started, so both loops are running before
			// formatters and validators are built.
			InitializeDeviceConfiguration();
            
			InitializeUIConfiguration();
            
			InitializeSubscriptionThread();
            
			InitializeFormatters();
            
			InitializeValidators();
      
          
		}

		public virtual void InitializeUIConfiguration()
		{
			try
			{
                
				// The field is assigned before Load. If Load throws, the device keeps a non-null
				// but unloaded configuration, and InitializeFormatters reads that object instead
				// of falling back to the FDA configuration.
				_Deviceconfiguration = new DeviceConfiguration();
				Log.Info("Loading Device Configuration " + _DeviceConfigurationPath);
				_Deviceconfiguration.Load(_DeviceConfigurationPath);
                
			}
			catch (Exception exp)
			{
				Log.Error("Failed to load device application configuration file" + _DeviceConfigurationPath, exp);
			}
		}

        public virtual void InitializeSubscriptionThread()
        {
            // Clears the stop flag first, so a device stopped earlier can run its loops again.
            // BackgroundWorker raises ProgressChanged, and so FireValueChanged, through the
            // synchronization context current at RunWorkerAsync, which is the UI thread when this
            // is called from there.
            _Isstopped = false;
            _VariableChangeNotifyWorker = new BackgroundWorker();
            _VariableChangeNotifyWorker.WorkerSupportsCancellation = true;
            _VariableChangeNotifyWorker.WorkerReportsProgress = true;
            _VariableChangeNotifyWorker.DoWork += _VariableChangeNotifyWorker_DoWork;
            _VariableChangeNotifyWorker.ProgressChanged += _VariableChangeNotifyWorker_ProgressChanged;
            _VariableChangeNotifyWorker.RunWorkerAsync();
        
            // Each thread name gets a fresh Guid, so names differ between devices and restarts.
            // The loop below waits in 5 ms sleeps until SubscriptionThread sets
            // _SubscriptionStarted, so this method returns only once that thread is running.
            Thread thread = new Thread(SubscriptionThread);
            thread.Name = "Subscription Thread:" + Guid.NewGuid().ToString();
            thread.Start();
            while (!_SubscriptionStarted)
            {
                Thread.Sleep(5);
            }
        }
		
		public virtual void LoadWidget()
		{
			
		}

        #endregion

		#region "Fire Change Notification on UI Thread"

		/// <summary>
		/// Variables queued here are dequeued one per pass by the notify worker and announced
		/// through ProgressChanged.
		/// </summary>
		private Queue<IVariable> _PublishChangeNotificationQueue;

		public Queue<IVariable> PublishChangeNotificationQueue
		{
			get { return _PublishChangeNotificationQueue; }
			set { _PublishChangeNotificationQueue = value; }
		}


		/// <summary>
		/// Loops until the stop flag is set. When the queue holds a variable, it dequeues one,
		/// reports it and sleeps 1 ms. Otherwise it sleeps 3 ms, and whenever the timer has expired
		/// it also pushes DataSource.GetCommunicationStatus() into the DeviceCommunicationStatus
		/// variable, reports it and restarts the timer with the same 4000 timeout.
		/// </summary>
		protected virtual void _VariableChangeNotifyWorker_DoWork(object sender, DoWorkEventArgs e)                                                                                        
		{
			HiPerfTimer timer = new HiPerfTimer();
			Int32 timeout = 4000;      
            timer.Start(timeout);
			while (!_Isstopped)
			{
				if (PublishChangeNotificationQueue != null && PublishChangeNotificationQueue.Count > 0)
				{
					IVariable variable = PublishChangeNotificationQueue.Dequeue();
					_VariableChangeNotifyWorker.ReportProgress(0, variable);
                    Thread.Sleep(1);
				}
				else
				{
				    if(timer.IsExpired)
                    {
                        // Publish communication status periodically.
                        if (DataSource != null)
                        {
                            int communicationStatus = DataSource.GetCommunicationStatus();
                            IVariable statusVariable = GetOrCreateVariable("DeviceCommunicationStatus");
                            if (statusVariable != null)
                            {
                                statusVariable.UpdateValue(communicationStatus);
                                _VariableChangeNotifyWorker.ReportProgress(0, statusVariable);
                            }
                        }
                        timer.Start(timeout);
					}
                    Thread.Sleep(3);
				}
			}
		}

		/// <summary>
		/// Anything other than an IVariable in UserState is ignored. An exception thrown by a
		/// value-changed listener is logged rather than passed back to the worker.
		/// </summary>
		private void _VariableChangeNotifyWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			try
			{
				if (e != null && e.UserState != null && e.UserState is IVariable)
				{
					IVariable variable = e.UserState as IVariable;
					if (variable != null)
					{
						variable.FireValueChanged();
					}
				}
			}
			catch(Exception ex)
			{
				Log.Fatal(" Exception in Variable Change " + ex.Message);
			}
		}
		#endregion

		#region Intialization

		/// <summary>
		/// Builds one formatter per FormatterDefinition in formatterSection, taken from the UI
		/// configuration when it is set and from the FDA configuration otherwise. Each type is
		/// loaded by name, created through its parameterless constructor, given this device and its
		/// definition, initialized, and stored under the element name. A later element with the
		/// same name replaces an earlier one, and a failing element is logged and skipped.
		/// </summary>
		protected void InitializeFormatters()
		{
			Section formatterSection = null;
			if (_Deviceconfiguration != null)
			{
				formatterSection = _Deviceconfiguration.GetSection("formatterSection");
			}
			else
			{
				formatterSection = _FDADeviceConfiguration.GetSection("formatterSection");
			}

			if (formatterSection != null)
			{
				foreach (ElementDefinition element in formatterSection.Children)
				{
					try
					{
						if (element is FormatterDefinition)
						{
							FormatterDefinition formatterDefinition = element as FormatterDefinition;
							Type formatterType = TypeLoader.LoadType(formatterDefinition.Type);
							if (formatterType != null)
							{
								IValueFormatter formatter = Activator.CreateInstance(formatterType) as IValueFormatter;
								if (formatter != null)
								{
									formatter.Device = this;
									formatter.Definition = formatterDefinition;
									formatter.Initialize();
									_Formatters[element.Name] = formatter;
								}
							}
						}
					}
					catch (Exception ex)
					{
						Log.Error("Error in initializing formatter ", ex);
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as InitializeFormatters, but reads validatorSection only from the FDA
		/// configuration, gives the validator no definition and calls InitializeValidator; without
		/// an FDA configuration no validators are built.
		/// </summary>
		protected void InitializeValidators()
		{
			Section validatorSection = null;
			if (_FDADeviceConfiguration != null)
			{
				validatorSection = _FDADeviceConfiguration.GetSection("validatorSection");
			}
			if (validatorSection != null)
			{
				foreach (ElementDefinition element in validatorSection.Children)
				{
					try
					{
						if (element is ValidatorDefinition)
						{
							ValidatorDefinition validatorDefinition = element as ValidatorDefinition;
							Type validatorType = TypeLoader.LoadType(validatorDefinition.Type);
							if (validatorType != null)
							{
								IValidator validator = Activator.CreateInstance(validatorType) as IValidator;
								if (validator != null)
								{
									validator.Device = this;
									validator.InitializeValidator();
									_Validators[element.Name] = validator;
								}
							}
						}
					}
					catch (Exception ex)
					{
						Log.Error("Error in initializing formatter ", ex);
					}
				}
			}
		}

		#endregion

		#region Read - Async, Sync

		/// <summary>
		/// Follows the item's Unit property to another item name and reads that item: if item X has
		/// a Unit property whose value is Y, this reads Y. An item with no tag or no Unit property
		/// gives Bad, a null value and a new DiagnosticInfo.
		/// </summary>
		public FDAStatusCode ReadUnitValueForDataItem(OperationContext context, Item item, out ItemValueResult value, out DiagnosticInfo diagnosticInfo)
		{
			Guard.ArgumentNotNull(item, "item");
			FDAVariableDefinition itemDefintion = FDADeviceConfiguration.GetDataItemTag(item.Name);
			if ((itemDefintion != null) && itemDefintion.ContainsElement("Unit"))
			{
				PropertyDefinition unitProperty = itemDefintion.GetElement("Unit") as PropertyDefinition;
				return ReadUnitItem(context, new Item(unitProperty.Value), out value, out diagnosticInfo);
			}
			value = null;
			diagnosticInfo = new DiagnosticInfo();
			return FDAStatusCode.Bad;
		}

		/// <summary>
		/// Maps the current unit value to an enum member by following the item to its Unit
		/// property, that unit's tag to its Enum property, and that name to an
		/// EnumVariableDefinition. The definition's children are then compared by Value.ToString()
		/// with the read value; a unit read returning 3 selects the first member whose value prints
		/// as "3". The returned status is that of the unit read, so Good with a null enumDataValue
		/// means no member matched or the tags did not lead to an enum.
		/// </summary>
		public FDAStatusCode ReadUnitEnumItemForDataItem(OperationContext context, Item item, out EnumItem enumDataValue, out DiagnosticInfo diagnosticInfo)
		{
			Guard.ArgumentNotNull(item, "item");
			FDAStatusCode result = FDAStatusCode.Bad;
			enumDataValue = null;
			diagnosticInfo = null;
			ItemValueResult value = null;
			FDAVariableDefinition itemDefintion = FDADeviceConfiguration.GetDataItemTag(item.Name);
			// The unit value is read first. If the unit read fails, value can be null, and
			// the member match below then finds nothing.
			result = ReadUnitValueForDataItem(context, item, out value, out diagnosticInfo);

			if ((itemDefintion != null) && itemDefintion.ContainsElement("Unit"))
			{
				PropertyDefinition unitProperty = itemDefintion.GetElement("Unit") as PropertyDefinition;
				FDAVariableDefinition unitTagDefinition = FDADeviceConfiguration.GetDataItemTag(unitProperty.Value);
				if ((unitTagDefinition != null) && unitTagDefinition.ContainsElement("Enum"))
				{
					PropertyDefinition enumProperty = unitTagDefinition.GetElement("Enum") as PropertyDefinition;
					EnumVariableDefinition enumDefinition = FDADeviceConfiguration.GetDataItemTag(enumProperty.Value) as EnumVariableDefinition;
					if (enumDefinition != null)
					{
						ElementDefinition resultEnumMemberDefinition = null;
						foreach (ElementDefinition enumMemberDefinition in enumDefinition.Children)
						{
							if (value != null && value.Value != null && enumMemberDefinition.Value.ToString() == value.Value.ToString())
							{
								resultEnumMemberDefinition = enumMemberDefinition;
								break;
							}
						}
						if (resultEnumMemberDefinition != null)
						{
							enumDataValue = new EnumItem(resultEnumMemberDefinition.Name, resultEnumMemberDefinition.Value, resultEnumMemberDefinition.Label);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Plain read of the given item; ReadUnitValueForDataItem passes the unit item here.
		/// </summary>
		public FDAStatusCode ReadUnitItem(OperationContext context, Item item, out ItemValueResult value, out DiagnosticInfo diagnosticInfo)
		{
			Guard.ArgumentNotNull(item, "item");
			FDAStatusCode result = FDAStatusCode.Bad;
			FDAVariableDefinition itemDefintion = FDADeviceConfiguration.GetDataItemTag(item.Name);
			return Read(context, item, out value, out diagnosticInfo);
		}


		/// <summary>
		/// Wrapper that drops the status code and returns only the collected results.
		/// </summary>
		public ItemValueResultCollection ReadSync(OperationContext context, ItemCollection itemsToRead, out DiagnosticInfoCollection diagnosticInfoCollection)
		{
			ItemValueResultCollection valueResultCollection;
			Read(context, itemsToRead, out valueResultCollection, out diagnosticInfoCollection);
			return valueResultCollection;
		}

		/// <summary>
		/// Each result with a non-blank name updates or creates its cached variable before it is
		/// added to the output, so reads keep the variable cache current. Unnamed results are left
		/// out, so valueResultCollection can be shorter than itemsToRead and its positions need not
		/// match the request.
		/// </summary>
		public FDAStatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection valueResultCollection, out DiagnosticInfoCollection diagnosticInfoCollection)
		{
			FDAStatusCode status = FDAStatusCode.Good;
			valueResultCollection = new ItemValueResultCollection();
			diagnosticInfoCollection = new DiagnosticInfoCollection();
			// When _DataSource.Read throws, these arrays keep their original length with all-null
			// entries. The loops below then skip the null results and add null diagnostics. Status
			// is Bad in that case.
			ItemValueResult[] results = new ItemValueResult[itemsToRead.Count];
			DiagnosticInfo[] diagnosticInfoArray = new DiagnosticInfo[itemsToRead.Count];
			try
			{
				status = _DataSource.Read(context, itemsToRead, out results, out diagnosticInfoArray);
			}
			catch (Exception readException)
			{
				status = FDAStatusCode.Bad;
				Log.Error("Error _DataSource.Read " + itemsToRead.ToString(), readException);
			}

			foreach (ItemValueResult result in results)
			{
				if (result != null && !String.IsNullOrWhiteSpace(result.Name))
				{
					IVariable variable = GetOrCreateVariable(result.Name);
					if (variable != null)
					{						
						variable.UpdateValue(result);
					}
					valueResultCollection.Add(result);
				}
			}
            foreach (DiagnosticInfo info in diagnosticInfoArray)
            {
                diagnosticInfoCollection.Add(info);
            }
			return status;
		}

		/// <summary>
		/// Wraps the single name into a collection and reads it with a fresh OperationContext;
		/// value is set only for a good status with a first result present, and stays null
		/// otherwise.
		/// </summary>
		public FDAStatusCode Read(string FDAName,
			out object value)
		{
			Guard.StringNotNullOrEmpty(FDAName, "FDAName");
			DiagnosticInfoCollection diagnosticInfoCollection;
			ItemValueResultCollection valueResultCollection;
			ItemCollection itemsToRead = new ItemCollection();
			FDAStatusCode statusCode = FDAStatusCode.Bad;
			value = null;
			try
			{
				Item nvItem = new Item();
				nvItem.Name = FDAName;
				itemsToRead.Add(nvItem);
				value = null;
				statusCode = Read(new OperationContext(), itemsToRead, out valueResultCollection, out diagnosticInfoCollection);
				if (FDAStatusCode.IsGood(statusCode))
				{
					if ((valueResultCollection != null) && (valueResultCollection[0] != null))
					{
						value = valueResultCollection[0].Value;
					}
				}
			}
			catch (ArgumentOutOfRangeException ex)
			{
				// An ArgumentOutOfRangeException, such as one raised when index 0 is out of range,
				// is reported as status code 5102 rather than Bad.
				statusCode = new FDAStatusCode(5102);
				Log.Error("Error while reading items " + itemsToRead.ToString(), ex);
			}
			catch (Exception ex)
			{
				statusCode = FDAStatusCode.Bad;
				Log.Error("Error while reading items " + itemsToRead.ToString(), ex);
			}
			return statusCode;
		}

		#endregion

		#region Write - Sync

	    /// <summary>
	    /// Sets Priority to 1 on the caller's context before writing, and, unlike Read, does not
	    /// catch exceptions from the data source. The result and diagnostic arrays are passed by
	    /// ref and then copied in order, null entries included. UpdateVariableCollection then
	    /// copies the sent values of successful items into their variables.
	    /// </summary>
	    public virtual FDAStatusCode  Write(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection resultCollection, out DiagnosticInfoCollection diagnosticInfoCollection)
		{
			FDAStatusCode status = FDAStatusCode.Good;
			diagnosticInfoCollection = new DiagnosticInfoCollection();
			resultCollection = new ItemResultCollection();
			ItemResult[] results = new ItemResult[itemsToWrite.Count];
			DiagnosticInfo[] diagnosticInfoArray = new DiagnosticInfo[itemsToWrite.Count];
			context.Priority = 1;
			status = _DataSource.Write(context, itemsToWrite, ref results, ref diagnosticInfoArray);
			foreach (ItemResult result in results)
			{
				resultCollection.Add(result);
			}
            
            //Start Monitoring Items to be Write
			UpdateVariableCollection(itemsToWrite, resultCollection);
            //End Monitoring Item to be Write            
            
			foreach (DiagnosticInfo info in diagnosticInfoArray)
			{
				diagnosticInfoCollection.Add(info);
			}
			return status;
		}

		/// <summary>
		/// Same flow as Write, but sends the values through the data source's WriteRawData;
		/// successful items are mirrored into their variables the same way.
		/// </summary>
		public virtual FDAStatusCode WriteRawData(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection resultCollection, out DiagnosticInfoCollection diagnosticInfoCollection)
		{
            FDAStatusCode status = FDAStatusCode.Good;
            diagnosticInfoCollection = new DiagnosticInfoCollection();
            resultCollection = new ItemResultCollection();
            ItemResult[] results = new ItemResult[itemsToWrite.Count];
            DiagnosticInfo[] diagnosticInfoArray = new DiagnosticInfo[itemsToWrite.Count];
            context.Priority = 1;
            status = _DataSource.WriteRawData(context, itemsToWrite, ref results, ref diagnosticInfoArray);
            foreach (ItemResult result in results)
            {
                resultCollection.Add(result);
            }

            //Start Monitoring Items to be Write
            UpdateVariableCollection(itemsToWrite, resultCollection);
            //End Monitoring Item to be Write            

            foreach (DiagnosticInfo info in diagnosticInfoArray)
            {
                diagnosticInfoCollection.Add(info);
            }
            return status;
		}

		/// <summary>
		/// The returned status is the first item's own status code whenever a result came back, and
		/// the overall write status only when resultCollection is empty. An overall Good with an
		/// item result of Bad therefore returns Bad.
		/// </summary>
		public FDAStatusCode Write(string FDAName, object value)
		{
			Guard.StringNotNullOrEmpty(FDAName, "FDAName");
			ItemValueCollection itemsToWrite = new ItemValueCollection();
			ItemResultCollection resultCollection;
			DiagnosticInfoCollection diagnosticCollection;
			FDAStatusCode statusCode = FDAStatusCode.Bad;
			ItemValue nvItem = new ItemValue();
			nvItem.Name = FDAName;
			nvItem.Value = value;
			itemsToWrite.Add(nvItem);
			statusCode = Write(new OperationContext() {Priority = 1}, itemsToWrite, out resultCollection, out diagnosticCollection);
			if (resultCollection.Count > 0)
            {
                statusCode = resultCollection[0].StatusCode;
            }
            return statusCode;

		}

		#endregion

		#region  "Device Connection"

		/// <summary>
		/// Disconnects the data source when there is one, then ShutDown empties the variable cache
		/// and clears the feature manager; subscriptions are left alone here, and Stop removes them
		/// separately.
		/// </summary>
		public void Disconnect()
		{
			if (_DataSource != null)
			{
				_DataSource.Disconnect();
			}
			ShutDown();
		}

		/// <summary>
		/// Each variable is closed before it is disposed; afterwards GetOrCreateVariable rebuilds
		/// the cache from empty.
		/// </summary>
		public virtual void ShutDown()
		{
			if (_VariableCollection != null)
			{
				foreach (IVariable variable in _VariableCollection)
				{
					variable.Close();
					variable.Dispose();
				}
				_VariableCollection.Clear();
			}
            if (_FeatureManager != null)
            {
                _FeatureManager.Clear();
            }
		}

		#endregion

		#region  "Read-Write Async"

		/// <summary>
		/// The wrapping callback updates the variable cache from the response before calling
		/// deviceReadcallback, on whatever thread the data source uses to complete the read.
		/// </summary>
		public IAsyncResult  ReadAsync(OperationContext context, ItemCollection itemsToRead, DeviceReadCallback deviceReadcallback)
		{
		    IAsyncResult result = _DataSource.ReadAsync(context, itemsToRead, delegate(ReadResponse readResponse)
			                  {
			                      UpdateVariableCollection(readResponse.ResultCollection);
			                      deviceReadcallback(readResponse);
			                  });

            return result;
		}

		/// <summary>
		/// Null or unnamed results are skipped; every other result creates its variable if needed
		/// and updates it.
		/// </summary>
		public void UpdateVariableCollection(ItemValueResultCollection resultCollection)
		{
			foreach (ItemValueResult result in resultCollection)
			{
				if (result != null && !String.IsNullOrWhiteSpace(result.Name))
				{
					IVariable variable = GetOrCreateVariable(result.Name);
					if (variable != null)
					{
						variable.UpdateValue(result);
					}
				}
			}
		}


		public void CancelRequests(Guid sessionID)
		{
            _DataSource.CancelRequests(sessionID);
		}

		/// <summary>
		/// Sets Priority to 1 like the sync Write. On completion, the sent values of successful
		/// items go into their variables and fire their change events before deviceWriteCallback
		/// runs.
		/// </summary>
		public IAsyncResult WriteAsync(OperationContext context, ItemValueCollection itemsToWrite,DeviceWriteCallback deviceWriteCallback)
		{
			context.Priority = 1;
		    IAsyncResult result = _DataSource.WriteAsync(context, itemsToWrite, delegate(WriteResponse writeResponse)
			                   {
			                       UpdateVariableCollection(itemsToWrite, writeResponse.ResultCollection);
			                       deviceWriteCallback(writeResponse);
			                   });
            return result;
		}

		/// <summary>
		/// Acts on each good result whose name has a VariableDefinition and appears in itemsToWrite
		/// with a non-null value. The variable is set to the value that was sent, not one read back
		/// from the device, and FireValueChanged is called directly on the current thread rather
		/// than through the notify queue.
		/// </summary>
		public void UpdateVariableCollection(ItemValueCollection itemsToWrite, ItemResultCollection results)
		{
			foreach (ItemResult result in results)
			{
				if (result != null && FDAStatusCode.IsGood(result.StatusCode))
				{
					VariableDefinition dataItemDefinition = GetVariableDefinition(result.Name);
					if (dataItemDefinition != null)
					{
						IVariable variable = GetOrCreateVariable(result.Name);
						if (variable != null && itemsToWrite.Contains(result.Name) && itemsToWrite[result.Name].Value != null)
						{							
							variable.UpdateValue(itemsToWrite[result.Name].Value);
							variable.FireValueChanged();
						}
					}
				}
			}
		}

		#endregion

		#region "Device Subscription"

		/// <summary>
		/// The CreateSubscription overloads only construct an interval subscription tied to this
		/// device; this one names it with a new Guid. The subscription thread runs a subscription
		/// only after AddSubscription or GetOrCreateSubscription has put it in the collection.
		/// </summary>
		public IDeviceDataSubscription CreateSubscription()
		{		    
		    return CreateSubscription(Guid.NewGuid().ToString());
		}

		public IDeviceDataSubscription CreateSubscription(String name)
		{
			return new DeviceDataIntervalSubscription(name, this);
		}

        public IDeviceDataSubscription CreateSubscription(String name, Guid sessionID)
        {
            return new DeviceDataIntervalSubscription(name, this, sessionID);
        }

		/// <summary>
		/// Lookup and insert happen under one lock, so two callers asking for the same name get the
		/// same subscription; AddSubscription takes the same lock again, which Monitor allows on
		/// the same thread.
		/// </summary>
		public IDeviceDataSubscription GetOrCreateSubscription(String name)
		{
			lock (_SubscriptionLock)
			{
				if (_SubscriptionCollection.Contains(name))
				{
					return GetSubscription(name);
				}
				else
				{
					IDeviceDataSubscription item = new DeviceDataIntervalSubscription(name, this);
					AddSubscription(item);
					return item;
				}
			}
		}


		/// <summary>
		/// Adding a subscription that is already in the collection does nothing.
		/// </summary>
		public void AddSubscription(IDeviceDataSubscription subscription)
		{
			lock (_SubscriptionLock)
			{
				if (!_SubscriptionCollection.Contains(subscription))
				{
					_SubscriptionCollection.Add(subscription);
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown name.
		/// </summary>
		public IDeviceDataSubscription GetSubscription(String name)
		{
			if (_SubscriptionCollection.Contains(name))
			{
				return _SubscriptionCollection[name];
			}
			return null;
		}

		/// <summary>
		/// Removes the subscription if it is present and unsubscribes it either way; failures are
		/// logged, not thrown.
		/// </summary>
		public void RemoveSubscription(IDeviceDataSubscription subscription)
		{
			lock (_SubscriptionLock)
			{
				try
				{
					if (_SubscriptionCollection != null && _SubscriptionCollection.Contains(subscription))
					{
						_SubscriptionCollection.Remove(subscription);
					}
					subscription.Unsubscribe();
				}
				catch (Exception ex)
				{
					Log.Error("error while removing subscription", ex);
				}
			}
		}

        public void RemoveSubscription(String subscriptionId)
        {
            IDeviceDataSubscription subscription = GetSubscription(subscriptionId);
            if (subscription != null)
            {
                RemoveSubscription(subscription);
            }
        }

		/// <summary>
		/// Pausing only unsubscribes: the subscription stays in the collection, so
		/// ResumeAllSubscription subscribes it again.
		/// </summary>
		public void PauseSubscription(IDeviceDataSubscription subscription)
		{
			subscription.Unsubscribe();
		}

		public void PauseSubscription(String subscriptionId)
		{
			IDeviceDataSubscription subscription = GetSubscription(subscriptionId);
			if (subscription != null)
			{
				subscription.Unsubscribe();
			}
		}

		/// <summary>
		/// Iterates a snapshot from GetSubscriptions, because RemoveSubscription changes the live
		/// collection, which cannot be modified while it is being enumerated.
		/// </summary>
		public void RemoveAllSubscription()
		{
			lock (_SubscriptionCollection)
			{
				DeviceDataSubscriptionCollection removalList = GetSubscriptions();
				foreach (IDeviceDataSubscription subscriptionItem in removalList)
				{
					RemoveSubscription(subscriptionItem);
				}
			}
		}

		public void PauseAllSubscription()
		{
			lock (_SubscriptionLock)
			{
				foreach (IDeviceDataSubscription subscription in _SubscriptionCollection)
				{
					subscription.Unsubscribe();
				}
			}
		}


		public void ResumeAllSubscription()
		{
			lock (_SubscriptionLock)
			{
				foreach (IDeviceDataSubscription subscription in _SubscriptionCollection)
				{
					subscription.Subscribe();
				}
			}
		}

		/// <summary>
		/// Copies the collection under the lock and returns the copy, so callers can iterate and
		/// execute without holding the lock or seeing concurrent adds and removes.
		/// </summary>
		private DeviceDataSubscriptionCollection GetSubscriptions()
		{
			DeviceDataSubscriptionCollection subscriptions = new DeviceDataSubscriptionCollection();
			lock (_SubscriptionLock)
			{
				foreach (IDeviceDataSubscription subscription in _SubscriptionCollection)
				{
					subscriptions.Add(subscription);
				}
			}
			return subscriptions;
		}

		/// <summary>
		/// Each pass takes a fresh snapshot and executes the subscriptions that are active and
		/// expired, skipping update-once subscriptions that have already updated; the stop flag is
		/// checked again before each Execute. An error in one subscription is logged and the rest
		/// still run. The 5 ms sleep in finally keeps the loop from spinning even when a pass
		/// throws.
		/// </summary>
		private void SubscriptionThread()
		{
			_SubscriptionStarted = true;
			while (!_Isstopped)
			{
				try
				{
					DeviceDataSubscriptionCollection subscriptions = GetSubscriptions();                                                                                      
					foreach (IDeviceDataSubscription dataSubscription in subscriptions)
					{
						if (!dataSubscription.isUpdateOnce || !dataSubscription.UpdatedOnce)
						{
							try
							{
								if (dataSubscription.IsActive && dataSubscription.IsExpired && !_Isstopped)
								{
									dataSubscription.Execute();									
								}
							}
							catch (Exception ex)
							{
								Log.Error("Terminal Image Could not found",ex);
							}
						}
					}
				}
				catch (Exception exception)
				{
					Log.Error("Exception Captured in Subscription Thread", exception);
				}
				finally
				{
					Thread.Sleep(5);
				}
			}
		}

		#endregion
		/// <summary>
		/// Unknown names fall back to the formatter stored under "Generic"; if none was configured,
		/// the dictionary indexer throws KeyNotFoundException. After Dispose the dictionary is
		/// null, and this returns null.
		/// </summary>
		public IValueFormatter GetFormatter(string name)
		{
			if (_Formatters == null)
			{
				return null;
			}
			if (_Formatters.ContainsKey(name))
			{
				return _Formatters[name];
			}
			else
			{
				return _Formatters["Generic"];
			}
		}
       
		/// <summary>
		/// Returns the cached variable, or creates, initializes and caches a new one, so any name
		/// passed in gets a variable even without a VariableDefinition. After Dispose the
		/// collection is null, and the new variable is returned without being cached.
		/// </summary>
		public IVariable GetOrCreateVariable(string name)
		{
			if (HasVariable(name))
			{
				return GetVariable(name);
			}
			else
			{
				IVariable item = new Variable(name, this);
				item.Initialize();
				AddVariable(item);
				return item;
			}
		}

		/// <summary>
		/// Names are unique in the cache: a variable whose name is already present is ignored.
		/// </summary>
		public void AddVariable(IVariable variable)
		{
			if (!HasVariable(variable.Name))
			{
				if (_VariableCollection != null)
				{
					_VariableCollection.Add(variable);
				}
			}
		}

		public IVariable GetVariable(String name)
		{
			if (_VariableCollection != null && _VariableCollection.Contains(name))
			{
				return _VariableCollection[name];
			}
			return null;
		}

		public bool HasVariable(String name)
		{
			if (_VariableCollection != null && _VariableCollection.Contains(name))
			{
				return true;
			}
			return false;
		}

		public virtual bool PrepareToClose()
		{
			return true;
		}

		public virtual void Close()
		{
		}

		public virtual void Print()
		{
		}

		public virtual bool LaunchUseCase(string useCaseName)
		{
			return true;
		}

		public virtual void LaunchUseCase(MenuItemDefinition menuDefinition)
		{
		}

		public virtual int UserLevel { get; set; }

		/// <summary>
		/// Widgets are keyed by name; Dispose disposes the collection and sets it to null.
		/// </summary>
		public DeviceWidgetCollection WidgetCollection { get; private set; }

		public IWidgetController GetWidget(string name)
		{
		    IWidgetController widget = null;
			if (WidgetCollection.Contains(name))
			{
				widget = WidgetCollection[name];
			}
			return widget;
		}

		/// <summary>
		/// Null widgets and names already present are ignored, so the first widget added under a
		/// name stays.
		/// </summary>
		public void AddWidget(IWidgetController widget)
		{
			if (widget != null && !WidgetCollection.Contains(widget.Name))
			{
				WidgetCollection.Add(widget);
			}
		}

		public void RemoveWidget(IWidgetController widget)
		{
			if (widget != null && WidgetCollection.Contains(widget.Name))
			{
				WidgetCollection.Remove(widget.Name);
			}
		}

		public void RemoveWidget(string widgetName)
		{
			if (!String.IsNullOrEmpty(widgetName))
			{
				if (WidgetCollection.Contains(widgetName))
				{
					IWidgetController widget = GetWidget(widgetName);
					WidgetCollection.Remove(widgetName);
				}
			}
		}

		/// <summary>
		/// Returns null for unknown names, whereas GetFormatter falls back to Generic.
		/// </summary>
		public IValidator GetValidator(string name)
		{
			if (_Validators != null && _Validators.ContainsKey(name))
			{
				return _Validators[name];
			}
			return null;
		}

		public virtual bool IsConditionValid(string name)
		{
	        if (ConditionManager == null)
	        {
               Log.Error("ConditionManager is NULL and IsConditionValid called for Name : " + name);
               return false;
	        }

            return ConditionManager.IsConditionValid(name);
		}

		public virtual bool IsObserver()
		{
			return false;
		}

		/// <summary>
		/// Uses the item name itself when there is no VariableDefinition; otherwise the
		/// definition's Label is looked up through ResourceProvider.GetString.
		/// </summary>
		public string GetLabelForItem(string itemName)
		{
			string result = itemName;
			VariableDefinition vardef = GetVariableDefinition(itemName);
			if (vardef != null)
			{
				result = ResourceProvider.GetString(vardef.Label);
			}
			return result;
		}

		#region IDisposable

		/// <summary>
		/// Sets the stop flag first so both loops end, then disposes and nulls each owned object.
		/// CancelAsync only marks the worker as cancelled; the DoWork loop itself exits through the
		/// stop flag. Variables still queued for notification are disposed too. ControlFactory is
		/// cleared and the base disposal runs whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposable)
		{
			if (disposable)
			{
				_Isstopped = true;
				if (_SubscriptionCollection != null)
				{
					_SubscriptionCollection.Dispose();
					_SubscriptionCollection = null;
				}

				if (WidgetCollection != null)
				{
					WidgetCollection.Dispose();
					WidgetCollection = null;
				}

				if (this._VariableChangeNotifyWorker != null)
				{
					_VariableChangeNotifyWorker.CancelAsync();
					_VariableChangeNotifyWorker.DoWork -= _VariableChangeNotifyWorker_DoWork;
					_VariableChangeNotifyWorker.ProgressChanged -= _VariableChangeNotifyWorker_ProgressChanged;
					_VariableChangeNotifyWorker.Dispose();
					_VariableChangeNotifyWorker = null;
				}

				if (_Deviceconfiguration != null)
				{
					_Deviceconfiguration.Dispose();
					_Deviceconfiguration = null;
				}

				if (ConditionManager != null)
				{
					ConditionManager.Dispose();
					ConditionManager = null;
				}

				if (_Formatters != null)
				{
					IEnumerator enumerator = (IEnumerator) _Formatters.Values.GetEnumerator();
					if (enumerator != null)
					{
						while (enumerator.MoveNext())
						{
							IValueFormatter formatter = enumerator.Current as IValueFormatter;
							if (formatter != null)
							{
								formatter.Dispose();
								formatter = null;
							}
						}
					}
					_Formatters.Clear();
					_Formatters = null;
				}

				if (_Validators != null)
				{
					_Validators.Clear();
					_Validators = null;
				}

				if (_VariableCollection != null)
				{
					_VariableCollection.Dispose();
					_VariableCollection = null;
				}

				if (_PublishChangeNotificationQueue != null)
				{
					IEnumerator enumerator;
					enumerator = (IEnumerator) _PublishChangeNotificationQueue.GetEnumerator();
					if (enumerator != null)
					{
						while (enumerator.MoveNext())
						{
							IVariable variable = enumerator.Current as IVariable;
							if (variable != null)
							{
								variable.Dispose();
								variable = null;
							}
						}
					}
					_PublishChangeNotificationQueue.Clear();
					_PublishChangeNotificationQueue = null;
				}

                if (_FeatureManager != null)
                {
                    _FeatureManager.Dispose();
                    _FeatureManager = null;
                }

				// Controls registered for feature rules are disposed here; a control filed under
				// several features has Dispose called once for each key.
				DisposeControlsInMultiDictionary(_EnableIfdictionary);
				_EnableIfdictionary = null;
				DisposeControlsInMultiDictionary(_VisibleIfdictionary);
				_VisibleIfdictionary = null;
				DisposeControlsInMultiDictionary(_IncludeIfdictionary);
				_IncludeIfdictionary = null;
            }
            ControlFactory = null;

			base.Dispose(disposable);
		}

		/// <summary>
		/// Walks the value collection of every key, disposes each non-null control, then empties
		/// the dictionary; a null dictionary is ignored.
		/// </summary>
		private void DisposeControlsInMultiDictionary(MultiDictionary<string,IControl> controlDictionary)
		{
			if (controlDictionary == null) return;
			foreach (var keyValuePair in controlDictionary)
			{
				ICollection<IControl> controlCollection = keyValuePair.Value;
				foreach (IControl control in controlCollection)
				{
					if (control != null)
					{
						control.Dispose();
					}
				}
			}
			controlDictionary.Clear();
		}

		#region IDisposable Members

		void IDisposable.Dispose()
		{
			this.Dispose();
		}

		#endregion
        #endregion
    }

}
