/*
 * Declares the logic contract for a device widget. Most members are keyed by item, group, layout
 * or control name strings, and a few overloads take an Item, a DataItem or an IControl instead.
 * Values come in through the UpdateItemValue members as value results with diagnostic info, and go
 * out through WriteHotItems and WriteItem, which return an FDAStatusCode. Reads use GetValue,
 * GetItemValue and the Refresh members, and subscriptions use the Subscribe members and
 * WidgetSubscription. The conditional rules are generic in T, bounded by IConvertible and
 * IComparable, and end with a params list of the names they act on.
 */
using System;
using System.Collections.Generic;
using UIP.Common;
using UIP.Core;
using UIP.Data;
using UIP.DeviceUI;
using UIP.Network;
using UIP.Client;
using UIP.Localization;

namespace UIP.UI
{
    /// <summary>
    /// Logic side of a device widget: item values, hot items, subscriptions, and rules that show,
    /// hide, enable or disable items by a value.
    /// </summary>
    public interface IDeviceWidget
    {
        /// <summary>
        /// Read and write, so the IWidget can be assigned after the object is built rather than
        /// only passed in.
        /// </summary>
        IWidget Widget
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only here, and nothing in this interface sets it, so any change to it comes from
        /// the implementation's own members.
        /// </summary>
        bool IsDirty
        {
            get;
        }

        string Name { get; }

        /// <summary>
        /// Settable like Widget and Device, so the WidgetDefinition can be supplied or replaced at
        /// run time.
        /// </summary>
        WidgetDefinition Definition { get; set; }

        void Initialize();

        /// <summary>
        /// Check this before Subscribe.
        /// </summary>
        bool CanSubscribe();

        void Subscribe();

        /// <summary>
        /// Returns an ItemCollection, the same type that GroupRefreshSync and SetHotItems take, so
        /// the result can be passed straight on.
        /// </summary>
        ItemCollection GetItemsToSubscribeCollection();

        void SubscribeItem(string itemName);

        void SubscribeItem(Item item);

        /// <summary>
        /// Only a name-based form exists, unlike SubscribeItem, which also takes an Item.
        /// </summary>
        void UnsubscribeItem(string itemName);

        /// <summary>
        /// Get-only, so the IDeviceDataSubscription comes from the implementation and callers
        /// cannot replace it.
        /// </summary>
        IDeviceDataSubscription WidgetSubscription { get; }

        /// <summary>
        /// Interval is in milliseconds.
        /// </summary>
        void SetSubscribeInterval(int milliSeconds);

        /// <summary>
        /// ExecuteEvent and ExecuteOperation both look up work by a name string and report only a
        /// bool, with no status code or diagnostic info.
        /// </summary>
        bool ExecuteEvent(string eventName);

        bool ExecuteOperation(string operationName);

        /// <summary>
        /// Takes a whole MenuItemDefinition rather than a name, unlike ExecuteEvent and
        /// ExecuteOperation.
        /// </summary>
        void ProcessMenu(MenuItemDefinition menuDefinition);

        /// <summary>
        /// A synchronous refresh of only the given items, unlike RefreshSync, which takes no item
        /// list.
        /// </summary>
        void GroupRefreshSync(ItemCollection collection);

        /// <summary>
        /// Accepts an IControl, and the lookups that follow, GetControl and GetControlList, work by
        /// name string.
        /// </summary>
        void AddControl(IControl control);

        /// <summary>
        /// GetControl returns one IControl for a name and GetControlList returns a List for a name,
        /// so callers that expect several controls under one name should use the list form.
        /// </summary>
        IControl GetControl(string name);
        List<IControl> GetControlList(string name);

        /// <summary>
        /// Device and ResourceProvider are both settable, so the IDevice and IResourceProvider can
        /// be assigned after construction.
        /// </summary>
        IDevice Device
        {
            get;

            set;
        }

        IResourceProvider ResourceProvider
        {
            get;

            set;
        }

        /// <summary>
        /// Hot items are the values collected for writing; WriteHotItems writes them and the
        /// ClearHotItem overloads remove them.
        /// </summary>
        void SetHotItem(Item item);

        /// <summary>
        /// This is the name-based form of SetHotItem, and SetHotItems takes a whole ItemCollection
        /// in one call.
        /// </summary>
        void SetHotItem(string itemName);

        void SetHotItems(ItemCollection itemCollection);

        void ClearHotItem(Item item);

        void ClearHotItem(string itemName);

        /// <summary>
        /// Takes an ItemCollection whatever its parameter name, and the argument's type picks
        /// between this overload and the ItemResultCollection one.
        /// </summary>
        void ClearHotItems(ItemCollection itemResultCollection);

        void ClearAllHotItems();

        /// <summary>
        /// Hot items carry a source, so one source's items can be cleared or fetched without
        /// touching the rest.
        /// </summary>
        void ClearHotItemsBySource(string source);

        /// <summary>
        /// The ItemResult overloads clear by the results a write returned.
        /// </summary>
        void ClearHotItem(ItemResult itemResult);

        void ClearHotItems(ItemResultCollection itemResultCollection);

        /// <summary>
        /// GetItemValue returns an ItemValue by name or by Item.
        /// </summary>
        ItemValue GetItemValue(string itemName);

        ItemValue GetItemValue(Item item);

        /// <summary>
        /// Takes no filter and returns an ItemValueCollection, the same type GetHotItems returns.
        /// </summary>
        ItemValueCollection GetAllItemValueCollection();

        /// <summary>
        /// Returns the DataItem type that the DataItem overloads of ShowItem, HideItem, EnableItem,
        /// DisableItem and WriteItem take.
        /// </summary>
        DataItem GetItem(string itemName);

        void ShowItem(string itemName);

        void ShowItem(DataItem dataItem);

        void HideItem(string itemName);

        void HideItem(DataItem dataItem);

        void EnableItem(string itemName);

        void EnableItem(DataItem dataItem);

        void DisableItem(string itemName);

        void DisableItem(DataItem dataItem);

        /// <summary>
        /// Returns an ItemCollection like GetItemsToSubscribeCollection, so the read set and the
        /// subscribe set are fetched by separate calls.
        /// </summary>
        ItemCollection GetItemsToReadCollection();

        /// <summary>
        /// The Group members act by group name, and the Layout members further down also take a
        /// parameter named groupName.
        /// </summary>
        void ShowGroup(string groupName);

        void HideGroup(string groupName);

        void EnableGroup(string groupName);

        void DisableGroup(string groupName);

        void ShowLayout(string groupName);

        void HideLayout(string groupName);

        void EnableLayout(string groupName);

        void DisableLayout(string groupName);

        /// <summary>
        /// These take the IControl itself rather than a name, so they act on the given control
        /// directly.
        /// </summary>
        void EnableControl(IControl control);

        void DisableControl(IControl control);

        void ShowControl(IControl control);

        void HideControl(IControl control);

        /// <summary>
        /// Takes one ItemValueResult with one DiagnosticInfo, while UpdateItemsValue takes an
        /// ItemValueResultCollection with a DiagnosticInfoCollection.
        /// </summary>
        void UpdateItemValue(UIP.Data.ItemValueResult valueResult, UIP.Common.DiagnosticInfo diagnosticInfo);

        void UpdateItemsValue(UIP.Data.ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection);

        /// <summary>
        /// The IfNotChanged variants are meant to update an item only when it has not been changed
        /// locally.
        /// </summary>
        void UpdateItemValueIfNotChanged(UIP.Data.ItemValueResult valueResult, DiagnosticInfo diagnosticInfo);

        void UpdateItemsValueIfNotChanged(ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection);

        /// <summary>
        /// GetHotItems takes no filter, and GetHotItemsBySource narrows the set by the same source
        /// string that ClearHotItemsBySource takes.
        /// </summary>
        ItemValueCollection GetHotItems();

        ItemValueCollection GetHotItemsBySource(string source);

        void RefreshSync();

        /// <summary>
        /// Returns void, not an IAsyncResult as the IAsyncIO calls do, so a caller has nothing to
        /// wait on for completion.
        /// </summary>
        void RefreshAsync();

        /// <summary>
        /// Returns an IOperation for a name, and ExecuteOperation also takes an operation name.
        /// </summary>
        IOperation GetOperation(string name);

        /// <summary>
        /// Takes no arguments and returns an FDAStatusCode, and WriteItem returns the same type for
        /// a single DataItem, so the caller has a status on return.
        /// </summary>
        FDAStatusCode WriteHotItems();

        FDAStatusCode WriteItem(DataItem dataItem);

        /// <summary>
        /// This is an untyped read returning object, while GetValue&lt;T&gt; gives a typed result.
        /// </summary>
        object GetValue(string itemName);

        /// <summary>
        /// The value parameter is object, so any argument compiles, and a value-type argument such
        /// as an int is boxed on the way in.
        /// </summary>
        void SetValue(string name, object value);

        /// <summary>
        /// SetUserValue is separate from SetValue, for values entered by the user rather than set
        /// by code.
        /// </summary>
        void SetUserValue(string name, object value);

        /// <summary>
        /// Returns a DataItem for a name, and that DataItem can be passed to the DataItem overloads
        /// of the item members.
        /// </summary>
        DataItem GetOrCreateBindableDataItem(string dataItemName);

        /// <summary>
        /// Called with no names, a params method receives an empty array, not null; a caller can
        /// still pass null explicitly.
        /// </summary>
        void DisableItems(params string[] toDisableItemList);

        void EnableItems(params string[] toEnableItemList);

        /// <summary>
        /// The IsValue checks and the rule methods up to the DeviceValue group compare the widget's
        /// own item value; T must be IComparable for the comparison.
        /// </summary>
        bool IsValueEquals<T>(string itemName, T value) where T : IConvertible, IComparable;

        /// <summary>
        /// T is inferred from value, so IsValueNotEquals("X", 3) uses int and IsValueNotEquals("X",
        /// 3.0) uses double. The literal the caller picks decides the T the implementation
        /// receives.
        /// </summary>
        bool IsValueNotEquals<T>(string itemName, T value) where T : IConvertible, IComparable;

        /// <summary>
        /// values is a plain T[], so callers build an array; new[] { 1, 2 } infers T as int.
        /// </summary>
        bool IsValuesEqualsTo<T>(string itemName, T[] values) where T : IConvertible, IComparable;

        /// <summary>
        /// Each IsValue comparison returns a bool and, unlike the rule methods, takes no list of
        /// names.
        /// </summary>
        bool IsValueGreaterThan<T>(string itemName, T value) where T : IConvertible, IComparable;

        bool IsValueLessorThan<T>(string itemName, T value) where T : IConvertible, IComparable;

        bool IsValueGreaterThanOrEqualTo<T>(string itemName, T value) where T : IConvertible, IComparable;

        bool IsValueLessorThanOrEqualTo<T>(string itemName, T value) where T : IConvertible, IComparable;

        /// <summary>
        /// Range check against lowerRange and upperRange; whether the bounds are included depends
        /// on the implementation.
        /// </summary>
        bool IsValueWithInRange<T>(string itemName, T lowerRange, T upperRange) where T : IConvertible, IComparable;

        /// <summary>
        /// A one-way rule acts on the listed items only when the condition holds; otherwise it
        /// leaves them as they are.
        /// </summary>
        void DisableIfValueEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// Each rule family here (Disable, Enable, Show and Hide) has the same six comparisons:
        /// EqualsTo, NotEqualsTo, GreaterThan, GreaterThanOrEqualTo, LessorThan and
        /// LessorThanOrEqualTo. Each family also uses the same argument order.
        /// </summary>
        void DisableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// Arguments bind by position: in DisableIfValueGreaterThan("X", "a", "B"), T is inferred
        /// as string, "a" binds to value, and "B" becomes the one entry in the list.
        /// </summary>
        void DisableIfValueGreaterThan<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        void DisableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        void DisableIfValueLessorThan<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        void DisableIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// The Enable rules take the same arguments as the Disable rules, but their list is named
        /// toEnableItemList.
        /// </summary>
        void EnableIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void EnableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void EnableIfValueGreaterThan<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void EnableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void EnableIfValueLessorThan<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void EnableIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void ShowIfValueEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfValueGreaterThan<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfValueLessorThan<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void HideIfValueEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfValueNotEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfValueGreaterThan<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfValueLessorThan<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// T appears only in the return type, so C# cannot infer it and it must be written, as in
        /// GetValue&lt;int&gt;(name). It needs only IConvertible, not IComparable.
        /// </summary>
        T GetValue<T>(string itemName) where T : IConvertible;

        /// <summary>
        /// The DeviceValue rules compare the value held in the device instead of the widget's copy.
        /// </summary>
        void DisableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// The device-value rules keep the same (itemName, value, params names) shape as the
        /// widget-value rules, so switching a call between them only changes the method name.
        /// </summary>
        void DisableIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        void DisableIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        void DisableIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        void DisableIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        void DisableIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable;

        void EnableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// Named EnableItemsIfDeviceValueNotEqualsTo, unlike the other rules; callers must use that
        /// exact name.
        /// </summary>
        void EnableItemsIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void EnableIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void EnableIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void EnableIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void EnableIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// In this group the Hide rules are listed before the Show rules, and each of the four
        /// families again has six comparisons.
        /// </summary>
        void HideIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void HideIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable;

        void ShowIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        void ShowIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// The EnableOrDisable and ShowOrHide rules set the listed items on both outcomes, so the
        /// items always end up matching the condition.
        /// </summary>
        void EnableOrDisableIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// Each EnableOrDisable rule takes a single T value, and the MatchOne and Between forms
        /// further down take an array or a range instead.
        /// </summary>
        void EnableOrDisableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable;

        void EnableOrDisableIfValueGreaterThan<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable;

        void EnableOrDisableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable;

        void EnableOrDisableIfValueLessorThan<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// Named EnableOrDisableItemsIfItemValueLessorThanOrEqualTo, out of pattern with its group;
        /// callers must use that exact name.
        /// </summary>
        void EnableOrDisableItemsIfItemValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable;

        void ShowOrHideIfValueEqualsTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable;

        void ShowOrHideIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable;

        void ShowOrHideIfValueGreaterThan<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable;

        void ShowOrHideIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable;

        void ShowOrHideIfValueLessorThan<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable;

        void ShowOrHideIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// EnableOrDisableItems and ShowOrHideItems take the outcome as a bool, so a caller can
        /// work out any condition and pass the result in. The bool comes first because the params
        /// list must be the last parameter.
        /// </summary>
        void EnableOrDisableItems(bool value, params string[] toEnableOrDisableItemList);

        void ShowOrHideItems(bool value, params string[] toShowOrHideItemList);

        /// <summary>
        /// The MatchOne and MatchAny rules hold when the value equals any entry in values.
        /// </summary>
        void EnableOrDisableIfValueMatchOne<T>(string itemName, T[] values, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// values is a plain T[] because C# allows params only on the last parameter, which the
        /// name list already uses; new[] { 1, 3 } infers T as int.
        /// </summary>
        void EnableOrDisableIfValueNotMatchOne<T>(string itemName, T[] values, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable;

        void EnableIfValueMatchOne<T>(string itemName, T[] values, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void DisableIfValueMatchOne<T>(string itemName, T[] values, params string[] toDisableItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// This is the only item-level EnableOrDisable rule on the device value, and its list
        /// parameter is named toEnableItemList.
        /// </summary>
        void EnableOrDisableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable;

        void ShowOrHideIfValueMatchAny<T>(string itemName, T[] values, params string[] toShowOrHideItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// ShowOrHideIfNotValueMatchAny puts Not before Value, unlike
        /// EnableOrDisableIfValueNotMatchOne, so callers must use each exact name.
        /// </summary>
        void ShowOrHideIfNotValueMatchAny<T>(string itemName, T[] values, params string[] toShowOrHideItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// lowerRange and upperRange share one T, so (1, 10) infers int and (1, 10.5) infers
        /// double, because int converts implicitly to double.
        /// </summary>
        void EnableOrDisableIfValueBetween<T>(string itemName, T lowerRange, T upperRange, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable;

        void ShowOrHideIfValueBetween<T>(string itemName, T lowerRange, T upperRange, params string[] toShowOrHideItemList) where T : IConvertible, IComparable;

        void ShowIfValueMatchAny<T>(string itemName, T[] values, params string[] toShowItemList) where T : IConvertible, IComparable;

        void HideIfValueMatchAny<T>(string itemName, T[] values, params string[] toHideItemList) where T : IConvertible, IComparable;

        /// <summary>
        /// The Groups variants act on groups by name, not on items.
        /// </summary>
        void EnableOrDisableGroupsIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableGroupList) where T : IConvertible, IComparable;

        /// <summary>
        /// This is the only Groups rule on the device value, and its params list holds group names
        /// rather than item names.
        /// </summary>
        void EnableOrDisableGroupsIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableGroupList) where T : IConvertible, IComparable;

        void ShowOrHideGroupsIfValueEqualsTo<T>(string itemName, T value, params string[] toShowOrHideGroupList) where T : IConvertible, IComparable;

        void ShowOrHideGroupsIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowOrHideGroupList) where T : IConvertible, IComparable;

        /// <summary>
        /// Like the item forms, these take the outcome as a bool, followed by the params list of
        /// group names.
        /// </summary>
        void ShowOrHideGroups(bool value, params string[] toShowOrHideGroupList);

        void EnableOrDisableGroups(bool value, params string[] toEnableOrDisableGroupList);

        /// <summary>
        /// Returns a bool for a name, so callers can check an item exists before making name-based
        /// calls.
        /// </summary>
        bool IsItemExists(string itemName);

        /// <summary>
        /// Keyed store for arbitrary objects; GetObject returns them untyped, so callers must cast.
        /// </summary>
        void SetObject(string key, object value);

        object GetObject(string key);

        void PublishState(string stateName);
        /// <summary>
        /// Takes an item name and a bool rather than an IControl, unlike EnableControl and the
        /// other control members.
        /// </summary>
        void SetControlState(string itemName, bool value);

        void ShowControlHelp(string text);

        /// <summary>
        /// HelpTextChanged and HelpLabelChanged carry the text passed to ShowControlHelp and
        /// ShowControlLabel to subscribers.
        /// </summary>
        event HelpTextChangedDelegate HelpTextChanged;

        void ShowControlLabel(string text);

        event HelpLabelChangedDelegate HelpLabelChanged;

        void SaveToPDF();

        /// <summary>
        /// The event names differ from their methods: SaveToPDF goes with SaveAsPDF and Print goes
        /// with OnPrint, so subscribers must attach to those exact event names.
        /// </summary>
        event SaveToPDFDelegate SaveAsPDF;

        void Print();

        event PrintDelegate OnPrint;

        void Close();

        /// <summary>
        /// Wizard navigation hooks called on the widget.
        /// </summary>
        void OnNext();

        /// <summary>
        /// Each wizard hook takes no arguments and returns void, so any step result must be read
        /// from the widget's state after the call.
        /// </summary>
        void OnBack();

        void OnFinish();

        void OnCancel();

        /// <summary>
        /// Takes no arguments and returns void, and IsDirty is the read-only flag callers can query
        /// before and after calling it.
        /// </summary>
        void CancelChanges();
    }
}
