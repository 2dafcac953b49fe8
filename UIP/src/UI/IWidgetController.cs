/*
 * Declares the contract for a widget controller and a second contract for a widget mediator. Both
 * interfaces only declare members and extend IDisposable, so whoever holds an implementation is
 * responsible for disposing it. The controller's members take item names, Item, DataItem or
 * collection types for item access, subscription, hot-item marking, reads, writes and visibility
 * or enablement changes, and it also declares wizard-style navigation and print or PDF events. The
 * mediator's methods mostly take the sender and event-argument pairs of read, write, subscription
 * and data item events. The delegates at the end type the controller's SaveAsPDF and OnPrint
 * events, along with close and load callbacks.
 */
using System.Collections.Generic;
using System.Windows;
using Fdi.Frame;
using UIP.Client;
using UIP.Common;
using UIP.Data;
using UIP.Localization;
using UIP.Network;

namespace UIP.UI
{
    #region IWidget
    /// <summary>
    /// Interface <c>IWidgetController</c>.
    /// </summary>
    public interface IWidgetController : System.IDisposable
    {
        #region Properties
        /// <summary>
        /// Declared with a setter because an interface cannot declare a constructor, so the
        /// asynchronous I/O service has to be assigned through this property.
        /// </summary>
        IAsyncIO AsyncIO { get; set; }
        /// <summary>
        /// Settable, so the widget a controller drives can be assigned or swapped after the
        /// controller is created.
        /// </summary>
        IWidget Widget { get; set; }
        /// <summary>
        /// Has only a getter, so callers can read the dirty state but cannot reset it through this
        /// interface.
        /// </summary>
        bool IsDirty { get; }
        /// <summary>
        /// Unlike IsDirty, this flag can be both read and assigned by callers.
        /// </summary>
        bool IsStarted { get; set; }
        /// <summary>
        /// Widget name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets the widget definition.
        /// </summary>
        /// <value>
        /// The definition.
        /// </value>
        WidgetDefinition Definition { get; set; }

        /// <summary>
        /// Gets or sets the bindable item collection.
        /// </summary>
        /// <value>
        /// The bindable item collection.
        /// </value>
        DataItemCollection BindableItemCollection { get; }
        /// <summary>
        /// A settable flag that sits beside the CanSubscribe query. The interface does not link the
        /// two, so an implementation decides whether one reflects the other.
        /// </summary>
        bool IsSubscribable { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Returns a bool rather than throwing, so callers can test it before calling Subscribe.
        /// </summary>
        bool CanSubscribe();
        void Subscribe();
        void UnSubscribe();
        /// <summary>
        /// Returns an ItemCollection, the same type that GetItemsToReadCollection returns, so both
        /// sets can be passed to members that take an ItemCollection.
        /// </summary>
        ItemCollection GetItemsToSubscribeCollection();
        /// <summary>
        /// Takes a SubscriptionDefinition and returns the IDeviceDataSubscription interface rather
        /// than a concrete class.
        /// </summary>
        IDeviceDataSubscription CreateSubscription(SubscriptionDefinition subscriptionDefintion);
        /// <summary>
        /// Can be called by name or with an Item, while UnsubscribeItem below accepts only a name.
        /// </summary>
        void SubscribeItem(string itemName);
        void SubscribeItem(Item item);
        void UnsubscribeItem(string itemName);
        /// <summary>
        /// Has a getter only, so callers can read the subscription collection but cannot replace
        /// it.
        /// </summary>
        DeviceDataSubscriptionCollection WidgetSubscriptions { get; }

        /// <summary>
        /// Each execute member returns a bool and has two overloads, one taking a name and one
        /// taking a ControlDefinition.
        /// </summary>
        bool ExecuteEvent(string eventName);
        bool ExecuteEvent(ControlDefinition definition);
        bool ExecuteOperation(string operationName);
        bool ExecuteOperation(ControlDefinition definition);
        /// <summary>
        /// Takes a MenuItemDefinition and returns nothing, so any result has to surface through
        /// state or events.
        /// </summary>
        void ProcessMenu(MenuItemDefinition menuDefinition);
        /// <summary>
        /// A synchronous refresh limited to the items in the passed collection, unlike RefreshSync,
        /// which takes no items.
        /// </summary>
        void GroupRefreshSync(ItemCollection collection);
        /// <summary>
        /// AddControl and RemoveControl are paired so that controls registered here can be found
        /// later by GetControl and GetControlList.
        /// </summary>
        void AddControl(IControl control);
        void RemoveControl(IControl control);
        /// <summary>
        /// Retrieves the control with the specified name.
        /// </summary>
        /// <param name="name">Name of the control to retrieve.</param>
        /// <returns>
        /// The specified control.
        /// </returns>
        IControl GetControl(string name);

        /// <summary>
        /// Returns a List, so a single name can yield several controls, whereas GetControl returns
        /// one IControl.
        /// </summary>
        List<IControl> GetControlList(string name);

        #endregion Methods

        #region Services
        /// <summary>
        /// Gets or sets the current device.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        IDevice Device { get; set; }

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        IUIPContainer Container { get; set; }
        
        /// <summary>
        /// Gets or sets the frame.
        /// </summary>
        /// <value>
        /// The frame.
        /// </value>
        IFrame Frame { get; set; }

        /// <summary>
        /// Gets the resource provider.
        /// </summary>
        /// <value>
        /// The resource provider.
        /// </value>
        IResourceProvider ResourceProvider { get; }
        #endregion Services

        /// <summary>
        /// Marks the specified item to read periodically
        /// </summary>
        /// <param name="item">Item to read periodically</param>
        void SetHotItem(Item item);
        /// <summary>
        /// SetHotItem can take an Item or a name, and SetHotItems takes a whole ItemCollection.
        /// </summary>
        void SetHotItem(string itemName);
        void SetHotItems(ItemCollection itemCollection);
        /// <summary>
        /// Reset the specified item to not read periodically
        /// </summary>
        /// <param name="item">Item to reset.</param>
        void ClearHotItem(Item item);
        /// <summary>
        /// The name-based overload of ClearHotItem; the ItemResult overload is declared further
        /// down.
        /// </summary>
        void ClearHotItem(string itemName);
        /// <summary>
        /// Takes an ItemCollection even though the parameter is named itemResultCollection; the
        /// ItemResultCollection overload is declared separately below.
        /// </summary>
        void ClearHotItems(ItemCollection itemResultCollection);
        /// <summary>
        /// Reset all the previously marked items to not read periodically.
        /// </summary>
        void ClearAllHotItems();

        /// <summary>
        /// Pairs with IsInValidHotItemsExist, which lets a caller check for invalid records before
        /// clearing them.
        /// </summary>
        void ClearInvalidHotItems();

        /// <summary>
        /// Pairs with GetHotItemsBySource, and both use the same string source key.
        /// </summary>
        void ClearHotItemsBySource(string source);

        /// <summary>
        /// Qualified as Data.ItemResult, although the UIP.Data namespace is already imported above.
        /// </summary>
        void ClearHotItem(Data.ItemResult itemResult);

        /// <summary>
        /// Overload that takes an ItemResultCollection, alongside the ItemCollection overload
        /// declared earlier.
        /// </summary>
        void ClearHotItems(ItemResultCollection itemResultCollection);


        /// <summary>
        /// Returns an instance of ItemValueResult that contains the attached data relevant to the specified item. 
        /// </summary>
        /// <param name="itemName">The name of the item.</param>
        /// <returns></returns>
        ItemValue GetItemValue(string itemName);
        /// <summary>
        /// Can be called with an Item as well as with a name, and returns an ItemValue in both
        /// cases.
        /// </summary>
        ItemValue GetItemValue(Item item);
        /// <summary>
        /// Returns every item value in a single ItemValueCollection.
        /// </summary>
        ItemValueCollection GetAllItemValueCollection();

        /// <summary>
        /// Returns a DataItem, which is the type taken by the Show, Hide, Enable and Disable
        /// overloads below, whereas GetItemValue returns an ItemValue.
        /// </summary>
        DataItem GetItem(string itemName);
        /// <summary>
        /// Each visibility and enablement action has two overloads, one taking a name and one
        /// taking the DataItem itself.
        /// </summary>
        void ShowItem(string itemName);
        void ShowItem(DataItem dataItem);
        void HideItem(string itemName);
        void HideItem(DataItem dataItem);
        void EnableItem(string itemName);
        void EnableItem(DataItem dataItem);
        void DisableItem(string itemName);
        void DisableItem(DataItem dataItem);
        /// <summary>
        /// The layout members are keyed by a parameter called groupName, the same parameter name
        /// the group members below use.
        /// </summary>
        void ShowLayout(string groupName);
        void HideLayout(string groupName);
        void EnableLayout(string groupName);
        void DisableLayout(string groupName);
        /// <summary>
        /// Returns the collection type that RefreshAsync(ItemCollection, int) accepts.
        /// </summary>
        ItemCollection GetItemsToReadCollection();

        void ShowGroup(string groupName);
        void HideGroup(string groupName);
        void EnableGroup(string groupName);
        void DisableGroup(string groupName);
        /// <summary>
        /// Unlike the members above, these act on an IControl instance rather than on a name.
        /// </summary>
        void EnableControl(IControl control);
        void DisableControl(IControl control);
        void ShowControl(IControl control);
        void HideControl(IControl control);

        /// <summary>
        /// Updates the item value result in the widget.
        /// </summary>
        /// <param name="valueResult">The value result of the item that is read from the device.</param>
        /// <param name="diagnosticInfo">The collection of diagnostic info related to this read transaction.</param>
        void UpdateItemValue(ItemValueResult valueResult, DiagnosticInfo diagnosticInfo);

        /// <summary>
        /// Batch form of UpdateItemValue, taking a collection of value results and a matching
        /// collection of diagnostic info.
        /// </summary>
        void UpdateItemsValue(ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection);

        /// <summary>
        /// Same parameters as UpdateItemValue. The name marks it as conditional, but the condition
        /// is left to the implementation.
        /// </summary>
        void UpdateItemValueIfNotChanged(ItemValueResult valueResult, DiagnosticInfo diagnosticInfo);

        /// <summary>
        /// Batch counterpart of UpdateItemValueIfNotChanged, using the same collection types as
        /// UpdateItemsValue.
        /// </summary>
        void UpdateItemsValueIfNotChanged(ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection);

        /// <summary>
        /// Gets the hot items (items that are marked to read periodically)
        /// </summary>
        /// <returns></returns>
        ItemValueCollection GetHotItems();
        /// <summary>
        /// Determine whether hot items has invalid records
        /// </summary>
        bool IsInValidHotItemsExist();

        ItemValueCollection GetHotItemsBySource(string source);
        /// <summary>
        /// Refreshes the widget content synchronously with UC cache value
        /// </summary>
        void RefreshSync();
        /// <summary>
        /// Refreshes the widget content asynchronously with UC cache value
        /// </summary>
        void RefreshAsync();

        /// <summary>
        /// Takes an int priority together with the items to read. The interface does not define
        /// what range or ordering the priority uses.
        /// </summary>
        void RefreshAsync(ItemCollection itemsToRead, int priority);
        /// <summary>
        /// Returns an IOperation found by name, which complements ExecuteOperation(string) for
        /// callers that need the operation object itself.
        /// </summary>
        IOperation GetOperation(string name);

        /// <summary>
        /// Blocks until it can return an FDAStatusCode, whereas the async version below hands back
        /// an IAsyncResult.
        /// </summary>
        FDAStatusCode WriteHotItems();
        /// <summary>
        /// The callback defaults to null, so callers that omit it have only the returned
        /// IAsyncResult to track completion.
        /// </summary>
        System.IAsyncResult WriteHotItemsAsync(int priority, DeviceWriteCallback callback = null);
        /// <summary>
        /// Writes a single DataItem and returns the same status type as WriteHotItems.
        /// </summary>
        FDAStatusCode WriteItem(DataItem dataItem);
        /// <summary>
        /// Non-generic read that returns object, so the caller must cast; GetValue&lt;T&gt; further
        /// down returns a typed value.
        /// </summary>
        object GetValue(string itemName);
        /// <summary>
        /// SetValue and SetUserValue share the same signature, so the interface leaves it to the
        /// implementation to decide which value each one sets.
        /// </summary>
        void SetValue(string name, object value);
        void SetUserValue(string name, object value);
        void ShowInfoMessage(string message);
        void ShowErrorMessage(string message);
        /// <summary>
        /// Returns a DataItem even when no item of that name existed before, and the name ties it
        /// to BindableItemCollection.
        /// </summary>
        DataItem GetOrCreateBindableDataItem(string dataItemName);
       
        #region SimpleLogics
        /// <summary>
        /// Takes its names as params string[], so calling DisableItems() with no names passes an
        /// empty array rather than null.
        /// </summary>
        void DisableItems(params string[] toDisableItemList);
        void EnableItems(params string[] toEnableItemList);
        /// <summary>
        /// Each comparison requires T to implement both IConvertible and IComparable. For example,
        /// IsValueEquals&lt;int&gt;("level", 5) compiles because int implements both interfaces.
        /// </summary>
        bool IsValueEquals<T>(string itemName, T value) where T : System.IConvertible , System.IComparable;
        bool IsValueNotEquals<T>(string itemName, T value) where T : System.IConvertible , System.IComparable;
        /// <summary>
        /// Takes an array of candidate values, unlike the single-value comparisons around it.
        /// </summary>
        bool IsValuesEqualsTo<T>(string itemName, T[] values) where T : System.IConvertible, System.IComparable;

        bool IsValueGreaterThan<T>(string itemName, T value) where T : System.IConvertible , System.IComparable;
        bool IsValueLessorThan<T>(string itemName, T value) where T : System.IConvertible , System.IComparable;
        bool IsValueGreaterThanOrEqualTo<T>(string itemName, T value) where T : System.IConvertible , System.IComparable;
        bool IsValueLessorThanOrEqualTo<T>(string itemName, T value) where T : System.IConvertible , System.IComparable;
        /// <summary>
        /// Takes two bounds of the same T. Whether the bounds themselves count as inside the range
        /// is up to the implementation.
        /// </summary>
        bool IsValueWithInRange<T>(string itemName, T lowerRange, T upperRange) where T : System.IConvertible, System.IComparable;
        /// <summary>
        /// Each conditional action combines a comparison on one item with an action on a params
        /// list of other item names. For example, DisableIfValueEqualsTo("mode", 0, "a", "b") names
        /// one item to test and two items to act on.
        /// </summary>
        void DisableIfValueEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfValueGreaterThan<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfValueLessorThan<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfValueGreaterThan<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfValueLessorThan<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfValueEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfValueGreaterThan<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfValueLessorThan<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void HideIfValueEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfValueNotEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfValueGreaterThan<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfValueLessorThan<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
         
        /// <summary>
        /// Requires only IConvertible, without IComparable, because reading a value involves no
        /// comparison.
        /// </summary>
        T GetValue<T>(string itemName) where T : System.IConvertible;
     
        /// <summary>
        /// These mirror the conditional actions above but with DeviceValue in their names, and
        /// share the same parameters and constraints.
        /// </summary>
        void DisableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void DisableIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        /// <summary>
        /// Named EnableItemsIfDeviceValueNotEqualsTo, unlike the EnableIfDeviceValue siblings
        /// around it, so callers must use this exact name.
        /// </summary>
        void EnableItemsIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void EnableIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible , System.IComparable;
        void HideIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void HideIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;
        void ShowIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : System.IConvertible , System.IComparable;



        /// <summary>
        /// A single EnableOrDisable call covers both outcomes, in contrast to the one-way Enable
        /// and Disable members above.
        /// </summary>
        void EnableOrDisableIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : System.IConvertible, System.IComparable;
        void EnableOrDisableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : System.IConvertible, System.IComparable;
        void EnableOrDisableIfValueGreaterThan<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : System.IConvertible, System.IComparable;
        void EnableOrDisableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : System.IConvertible, System.IComparable;
        void EnableOrDisableIfValueLessorThan<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : System.IConvertible, System.IComparable;
        /// <summary>
        /// Named EnableOrDisableItemsIfItemValueLessorThanOrEqualTo, unlike the pattern its
        /// neighbours follow.
        /// </summary>
        void EnableOrDisableItemsIfItemValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : System.IConvertible, System.IComparable;
        void ShowOrHideIfValueEqualsTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : System.IConvertible, System.IComparable;
        void ShowOrHideIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : System.IConvertible, System.IComparable;
        void ShowOrHideIfValueGreaterThan<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : System.IConvertible, System.IComparable;
        void ShowOrHideIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : System.IConvertible, System.IComparable;
        void ShowOrHideIfValueLessorThan<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : System.IConvertible, System.IComparable;
        void ShowOrHideIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : System.IConvertible, System.IComparable;
        /// <summary>
        /// Takes the bool directly instead of deriving it from an item comparison.
        /// </summary>
        void EnableOrDisableItems(bool value, params string[] toEnableOrDisableItemList);
        void ShowOrHideItems(bool value, params string[] toShowOrHideItemList);

        /// <summary>
        /// The MatchOne members compare an item against an array of candidate values rather than a
        /// single value.
        /// </summary>
        void EnableOrDisableIfValueMatchOne<T>(string itemName, T[] values, params string[] toEnableOrDisableItemList) where T : System.IConvertible, System.IComparable;
        void EnableOrDisableIfValueNotMatchOne<T>(string itemName, T[] values, params string[] toEnableOrDisableItemList) where T : System.IConvertible, System.IComparable;
        void EnableIfValueMatchOne<T>(string itemName, T[] values, params string[] toEnableItemList) where T : System.IConvertible, System.IComparable;
        void DisableIfValueMatchOne<T>(string itemName, T[] values, params string[] toDisableItemList) where T : System.IConvertible, System.IComparable;
        /// <summary>
        /// The only DeviceValue variant among these EnableOrDisable members.
        /// </summary>
        void EnableOrDisableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : System.IConvertible, System.IComparable;


        /// <summary>
        /// ShowOrHideIfValueMatchAny and ShowOrHideIfNotValueMatchAny below take the same arguments
        /// and differ only in name.
        /// </summary>
        void ShowOrHideIfValueMatchAny<T>(string itemName, T[] values, params string[] toShowOrHideItemList) where T : System.IConvertible, System.IComparable;

        void ShowOrHideIfNotValueMatchAny<T>(string itemName, T[] values, params string[] toShowOrHideItemList) where T : System.IConvertible, System.IComparable;

        /// <summary>
        /// Takes a lower and an upper bound together with a params list of target names.
        /// </summary>
        void EnableOrDisableIfValueBetween<T>(string itemName, T lowerRange, T upperRange, params string[] toEnableOrDisableItemList) where T : System.IConvertible, System.IComparable;
        void ShowOrHideIfValueBetween<T>(string itemName, T lowerRange, T upperRange, params string[] toShowOrHideItemList) where T : System.IConvertible, System.IComparable;
        void ShowIfValueMatchAny<T>(string itemName, T[] values, params string[] toShowItemList) where T : System.IConvertible, System.IComparable;
        void HideIfValueMatchAny<T>(string itemName, T[] values, params string[] toHideItemList) where T : System.IConvertible, System.IComparable;

        /// <summary>
        /// Group-level members target group names instead of item names.
        /// </summary>
        void EnableOrDisableGroupsIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableGroupList) where T : System.IConvertible, System.IComparable;
        void EnableOrDisableGroupsIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableGroupList) where T : System.IConvertible, System.IComparable;

        void ShowOrHideGroupsIfValueEqualsTo<T>(string itemName, T value, params string[] toShowOrHideGroupList) where T : System.IConvertible, System.IComparable;
        void ShowOrHideGroupsIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowOrHideGroupList) where T : System.IConvertible, System.IComparable;
        /// <summary>
        /// ShowOrHideGroups and EnableOrDisableGroups take an explicit bool, like ShowOrHideItems
        /// and EnableOrDisableItems do for items.
        /// </summary>
        void ShowOrHideGroups(bool value, params string[] toShowOrHideGroupList);
        void EnableOrDisableGroups(bool value, params string[] toEnableOrDisableGroupList);
        #endregion

        /// <summary>
        /// Returns a bool, so callers can test for an item without calling GetItem.
        /// </summary>
        bool IsItemExists(string itemName);

        /// <summary>
        /// SetObject and GetObject form a store keyed by string. GetObject returns object, so
        /// callers must cast what they read back.
        /// </summary>
        void SetObject(string key, object value);

        object GetObject(string key);

        /// <summary>
        /// Takes only a state name, with no payload.
        /// </summary>
        void PublishState(string stateName);

        /// <summary>
        /// Takes an item name rather than an IControl, and sets the state with a bool.
        /// </summary>
        void SetControlState(string itemName, bool value);


        /// <summary>
        /// Each show member is paired with an event, so ShowControlHelp goes with HelpTextChanged
        /// and ShowControlLabel goes with HelpLabelChanged.
        /// </summary>
        void ShowControlHelp(string text);
        event HelpTextChangedDelegate HelpTextChanged;
        void ShowControlLabel(string text);
        event HelpLabelChangedDelegate HelpLabelChanged;

        /// <summary>
        /// Pairs with the SaveAsPDF event, which is typed by the parameterless SaveToPDFDelegate
        /// declared at the end of the file.
        /// </summary>
        void SaveToPDF();

        event SaveToPDFDelegate SaveAsPDF;

        /// <summary>
        /// Widget print operation
        /// </summary>
        void Print();

        /// <summary>
        /// Typed by PrintDelegate, which takes no arguments, so handlers receive no sender or event
        /// data.
        /// </summary>
        event PrintDelegate OnPrint;
        /// <summary>
        /// Declared separately from Dispose, which the interface inherits from IDisposable.
        /// </summary>
        void Close();
        /// <summary>
        /// Called when [next].
        /// </summary>
        void OnNext();
        /// <summary>
        /// Called when [back].
        /// </summary>
        void OnBack();
        /// <summary>
        /// Called when [finish].
        /// </summary>
        void OnFinish();
        /// <summary>
        /// Called when [cancel].
        /// </summary>
        void OnCancel();
        /// <summary>
        /// CancelRequests and CancelChanges are separate members, so cancelling pending requests
        /// and cancelling changes can be invoked independently.
        /// </summary>
        void CancelRequests();
        void CancelChanges();
        /// <summary>
        /// Both SetParentWindow and a settable ParentWindow property are declared, giving two ways
        /// to assign the window.
        /// </summary>
        void SetParentWindow(Window window);
        Window ParentWindow { get; set; }
        /// <summary>
        /// Overloads for write responses, result event arguments and read responses, each returning
        /// a bool.
        /// </summary>
        bool HandleErrorWarningMessages(WriteResponse writeResponse);
        bool HandleErrorWarningMessages(ResultItemsEventArgs eventArgs);
        bool HandleErrorWarningMessages(ReadResponse readResponse);

        /// <summary>
        /// WidgetActivate and WidgetDeactivate have names matching the mediator's OnWidgetActivate
        /// and OnWidgetDeactivate, although this interface does not reference the mediator.
        /// </summary>
        void WidgetActivate();

        void WidgetDeactivate();
    }
    #endregion IWidget

    #region IWidgetMediator
    /// <summary>
    /// Also extends IDisposable, and exposes a name and a settable device, just as the controller
    /// does.
    /// </summary>
    public interface IWidgetMediator : System.IDisposable
    {
        #region Properties
        /// <summary>
        /// Widget name.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// A settable IDevice, the same type the controller exposes through its Device property.
        /// </summary>
        IDevice Device { get; set; }

        #endregion Properties

        #region Methods
        void Initialize();

        /// <summary>
        /// Declared separately from Initialize, so subscription setup can be requested apart from
        /// general initialization.
        /// </summary>
        void InitializeSubscription();

        /// <summary>
        /// Returns nothing, so it gives no way to veto the close through its return value.
        /// </summary>
        void BeforeCloseWidget();

        void OnWidgetActivate();

        void OnWidgetDeactivate();

        /// <summary>
        /// Called after items read from the device successfully.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="eventArgs"></param>
        void AfterReadItems(object source, ResultValueItemsEventArgs eventArgs);

        /// <summary>
        /// Receives a SubscriptionEvent as its event argument, unlike the read and write handlers.
        /// </summary>
        void AfterSubscribe(object sender, SubscriptionEvent eventArgs);

        /// <summary>
        /// Follows the (source, args) pattern of the other read and write handlers.
        /// </summary>
        void BeforeWriteItems(object source, WriteItemsEventArgs eventArgs);

        /// <summary>
        /// Takes the ItemCollection directly instead of a sender and event-argument pair like the
        /// other handlers.
        /// </summary>
        void BeforeReadItems(ItemCollection itemsToReadCollection);

        /// <summary>
        /// Receives ResultItemsEventArgs, the same type HandleErrorWarningMessages accepts on the
        /// controller.
        /// </summary>
        void AfterWriteItems(object source, ResultItemsEventArgs eventArgs);

        /// <summary>
        /// Every data item handler shares the (sender, DataItemEventArgs) shape, so all of them can
        /// be attached to events that use that signature.
        /// </summary>
        void DataItemVisible(object sender, DataItemEventArgs eventArgs);

        void UserValueChanged(object sender, DataItemEventArgs eventArgs);

        void DeviceValueChanged(object sender, DataItemEventArgs eventArgs);

        void DataItemRemoved(object sender, DataItemEventArgs eventArgs);

        void DataItemHidden(object sender, DataItemEventArgs eventArgs);

        void DataItemEnabled(object sender, DataItemEventArgs eventArgs);

        void DataItemDisabled(object sender, DataItemEventArgs eventArgs);

        void DataItemAdded(object sender, DataItemEventArgs eventArgs);
        /// <summary>
        /// Called when [next].
        /// </summary>
        void OnNext();
        /// <summary>
        /// Called when [back].
        /// </summary>
        void OnBack();
        /// <summary>
        /// Called when [finish].
        /// </summary>
        void OnFinish();
        /// <summary>
        /// Called when [cancel].
        /// </summary>
        void OnCancel();
        #endregion Methods
    }
    #endregion IWidgetMediator

    /// <summary>
    /// Uses the standard (object, EventArgs) shape, the same shape WidgetClosedDelegate uses.
    /// </summary>
    public delegate void RequestCloseWidgetDelegate(object source, System.EventArgs ev);

    public delegate void WidgetClosedDelegate(object source, System.EventArgs ev);

    /// <summary>
    /// Both load callbacks take no parameters and return nothing.
    /// </summary>
    public delegate void LoadNextCallback();
    public delegate void LoadCancelCallback(); 

    /// <summary>
    /// Types the controller's SaveAsPDF event.
    /// </summary>
    public delegate void SaveToPDFDelegate();

    /// <summary>
    /// Types the controller's OnPrint event.
    /// </summary>
    public delegate void PrintDelegate();
}
