/*
 * Declares the contract a device object offers to the rest of the program. It covers identity and
 * configuration properties, widget and control management, feature and condition checks, and reads
 * and writes of items. Reads and writes come in four forms: batched calls with out parameters for
 * results and diagnostics, single-item calls, name-based shortcuts, and asynchronous calls that
 * report through callbacks and return an IAsyncResult. Subscriptions are created, looked up,
 * paused, resumed and removed through the device, by object or by string. The interface extends
 * IDisposable, so the owner of an implementation is expected to dispose it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UIP.Client;
using UIP.Common;
using UIP.Data;
using UIP.UI;

namespace UIP.Network
{
    public interface IDevice : IDisposable
    {
        DeviceInformationDefinition DeviceInformation { get; }
        /// <summary>
        /// Exposed with a setter, so callers can replace the queue object itself, not only enqueue
        /// or dequeue variables in it.
        /// </summary>
        Queue<UIP.Data.IVariable> PublishChangeNotificationQueue { get; set; }
        string DeviceConfigurationPath { get; set; }

        string FDADeviceConfigurationPath { get; set; }
        string DeviceID { get; }

        DeviceIdentity Identity { get; }
        IDataSource DataSource { get; }
        UIP.UI.IControlFactory ControlFactory { get; set; }
        UIP.Localization.IResourceProvider ResourceProvider { get; set; }
        string ResourcePath { get; set; }
        UIP.UI.DeviceWidgetCollection WidgetCollection { get; }
        UIP.Client.IFeatureManager FeatureManager { get; set; }
        UIP.Common.IConditionManager ConditionManager { get; set; }
        string DeviceName { get; }
        UIP.Core.IUIPPackage Pakage { get; }

        FDADeviceConfiguration FDADeviceConfiguration { get; set; }

        UIP.Client.DeviceConfiguration DeviceConfiguration { get; set; }

        string DisplayName { get; }

        int UserLevel { get; set; }

        bool IsObserver();

        bool PrepareToClose();

        void Close();

        void Print();

        bool LaunchUseCase(string useCaseName);

        void LaunchUseCase(MenuItemDefinition menuDefinition);

        object DeviceIcon { get; }

        object ConnectionTypeIcon { get; }

        void LaunchLauncher(string launcherName);

        void CloseWidgetSet();

        /// <summary>
        /// statusCollection is passed by ref, so an implementation may swap in a different
        /// collection instance rather than only adding entries to the one given.
        /// </summary>
        void PrepareToMainWindowClose(ref ObservableCollection<string> statusCollection);

        /// <summary>
        /// Batched read: the status code is the return value, while the per-item values and the
        /// diagnostics come back through separate out parameters.
        /// </summary>
        FDAStatusCode Read(UIP.Common.OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection values, out DiagnosticInfoCollection diagnosticInfo);

        /// <summary>
        /// Unlike the Read overloads, returns the value collection directly and gives only the
        /// diagnostics through an out parameter, with no status code in the signature.
        /// </summary>
        UIP.Data.ItemValueResultCollection ReadSync(OperationContext context, ItemCollection itemsToRead,out DiagnosticInfoCollection diagnosticInfoCollection);

        FDAStatusCode Write(UIP.Common.OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection results, out DiagnosticInfoCollection diagnosticInfo);

        /// <summary>
        /// Has exactly the same parameters as the batched Write, so at this level the two are told
        /// apart only by name.
        /// </summary>
        FDAStatusCode WriteRawData(UIP.Common.OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection results, out DiagnosticInfoCollection diagnosticInfo);

        void Disconnect();

        /// <summary>
        /// Single-item counterpart of the batched Read, using one Item, ItemValueResult and
        /// DiagnosticInfo in place of collections.
        /// </summary>
        FDAStatusCode Read(UIP.Common.OperationContext context, Item itemToRead, out ItemValueResult resultValue, out DiagnosticInfo diagnosticInfo);

        FDAStatusCode Write(UIP.Common.OperationContext context, ItemValue itemToWrite, out ItemResult result, out DiagnosticInfo diagnosticInfo);

        void RemoveWidget(UIP.UI.IWidgetController widget);

        UIP.UI.IWidgetController GetWidget(string name);

        void AddWidget(UIP.UI.IWidgetController widget);

        bool IsFeatureEnabled(string name);

        void RegisterControlWithRule(UIP.UI.IControl control);

        /// <summary>
        /// The IConvertible constraint limits T to convertible types such as the numeric
        /// primitives, bool, string and DateTime.
        /// </summary>
        T ReadValue<T>(string itemName) where  T : IConvertible;

        /// <summary>
        /// Three overloads follow: no arguments, a name, or a name plus a session Guid.
        /// </summary>
        UIP.Client.IDeviceDataSubscription CreateSubscription();

        UIP.Client.IDeviceDataSubscription CreateSubscription(string name);

        UIP.Client.IDeviceDataSubscription CreateSubscription(string name, Guid SessionID);

        VariableDefinition GetVariableDefinition(string name);

        /// <summary>
        /// Returns an IAsyncResult and delivers its outcome through the DeviceReadCallback instead
        /// of through out parameters.
        /// </summary>
        System.IAsyncResult ReadAsync(UIP.Common.OperationContext context, ItemCollection itemsToRead, UIP.Client.DeviceReadCallback deviceReadcallback);

        bool IsFeatureSetMatch(string p);

        /// <summary>
        /// Name-based read with an untyped result, so the caller has to cast the object or pass it
        /// to ConvertTo.
        /// </summary>
        FDAStatusCode Read(string name, out object value);

        void CancelRequests(Guid sessionID);

        void AddSubscription(UIP.Client.IDeviceDataSubscription subscription);

        void RemoveSubscription(UIP.Client.IDeviceDataSubscription subscription);

        UIP.Data.DataItem CreateBindableDataItem(string dataItemName);

        /// <summary>
        /// This comparison helper and the four after it constrain T to both IConvertible and
        /// IComparable, so the value passed in can be converted and ordered.
        /// </summary>
        bool IsDeviceValueEqualsTo<T>(string itemName, T value) where T : IConvertible, IComparable;

        bool IsDeviceValueGreaterThan<T>(string itemName, T value) where T : IConvertible, IComparable;

        bool IsDeviceValueLessorThan<T>(string itemName, T value) where T : IConvertible, IComparable;

        bool IsDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value) where T : IConvertible, IComparable;

        bool IsDeviceValueLessorThanOrEqualTo<T>(string itemName, T value) where T : IConvertible, IComparable;

        void RemoveControl(UIP.UI.IControl control);

        UIP.Localization.IValueFormatter GetFormatter(string name);

        UIP.DeviceUI.IValidator GetValidator(string name);

        UIP.Data.IVariable GetOrCreateVariable(string name);

        void RemoveAllSubscription();

        FDAStatusCode Write(string FDAName, object value);

        IAsyncResult WriteAsync(OperationContext context, ItemValueCollection itemsToWrite, DeviceWriteCallback deviceWriteCallback);

        bool IsFeatureInitialized();

        void RemoveAllWidgets();

		/// <summary>
		/// Generic conversion helper with the same IConvertible constraint as ReadValue.
		/// </summary>
		T ConvertTo<T>(object sourceValue) where T : IConvertible;

        void Stop();

        void FeatureChanged(List<string> features);

        UIP.Common.ControlDefinition GetSnippetDefinition(string name);

        void Initialize();

        void LoadWidget();

        void RefreshControl();

        UIP.Common.FDAStatusCode ReadUnitValueForDataItem(UIP.Common.OperationContext context, UIP.Data.Item item, out UIP.Data.ItemValueResult value, out UIP.Common.DiagnosticInfo diagnosticInfo);

        UIP.Common.FDAStatusCode ReadUnitEnumItemForDataItem(UIP.Common.OperationContext context, UIP.Data.Item item, out UIP.Client.EnumItem enumDataValue, out UIP.Common.DiagnosticInfo diagnosticInfo);

        UIP.Common.FDAStatusCode ReadUnitItem(UIP.Common.OperationContext context, UIP.Data.Item item, out UIP.Data.ItemValueResult value, out UIP.Common.DiagnosticInfo diagnosticInfo);

        void ShutDown();

        UIP.Client.IDeviceDataSubscription GetOrCreateSubscription(string name);

        UIP.Client.IDeviceDataSubscription GetSubscription(string name);


        /// <summary>
        /// Subscriptions can be removed or paused either by object or by string id, as this
        /// overload and the PauseSubscription pair show.
        /// </summary>
        void RemoveSubscription(string subscriptionId);

        void PauseSubscription(IDeviceDataSubscription subscription);

        void PauseSubscription(string subscriptionId);

        void PauseAllSubscription();

        void AddVariable(UIP.Data.IVariable variable);

		UIP.Data.IVariable GetVariable(string name);

        bool HasVariable(string name);

        EnumerationDefinition GetEnumeration(string name);
        void ResumeAllSubscription();
        bool IsConditionValid(string name);

        string GetLabelForItem(string itemName);
    }
}
