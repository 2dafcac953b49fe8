/*
 * Retries the device's read and write calls on communication errors and builds named item groups
 * from the device configuration. MsgRead and MsgWrite call the base Read or Write once. While the
 * result is BadCommunicationError and _Isstopped is false, they log and repeat the call, pausing
 * 50 milliseconds between attempts. Any other status is returned at once. GetGroup reads a group
 * from the group section, keeps the entries whose IncludeIf matches the device features and gives
 * each a localized label; GetItemCollectionFromGroup turns that group into the ItemCollection the
 * batch MsgRead accepts.
 */
using System.Text;

using UIP.Core;
using UIP.UI;
using UIP.Network;
using UIP.Common;
using UIP.Configuration;
using UIP.Data;
using UIP.Client;


using UIP.Util;

using Fdi.DeviceAccess;

namespace UIP.FDI
{
    /// <summary>
    /// Class FDIDevice
    /// </summary>
    public class FDIDevice : ClientFDADevice
    {
        #region Static

        /// <summary>
        /// Name of the configuration section whose child elements are the groups GetGroup looks up
        /// by name.
        /// </summary>
        private static readonly string GroupSectionName = "groupSection"; 
        #endregion

        #region CTOR
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FDIDevice"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="dataSource">The data source.</param>
        public FDIDevice(IUIPContainer container, IDataSource dataSource)
            : base(container, dataSource)
        {
        }
        #endregion

        #region public member(s)
        /// <summary>
        /// Replaces the data source used by the base device; a null argument is rejected by the
        /// guard.
        /// </summary>
        public void SetDataSource(IDataSource dataSource)
        {
            Guard.ArgumentNotNull(dataSource, "dataSource");
            _DataSource = dataSource;
        }
        /// <summary>
        /// Re-runs the base class's feature initialization, on which IsFeatureSetMatch and
        /// IsFeatureEnabled depend.
        /// </summary>
        public void ReadFeatures()
        {
            InitializeFeatures();
        }
        public override bool IsFeatureSetMatch(string expressionString)
        {
            return base.IsFeatureSetMatch(expressionString);
        }

        public override bool IsFeatureEnabled(string name)
        {
            return base.IsFeatureEnabled(name);
        }

        /// <summary>
        /// Builds one Item per group entry, in the group's order, with only Name set; the localized
        /// labels stay in the group. An empty group yields an empty collection.
        /// </summary>
        public ItemCollection GetItemCollectionFromGroup(Group group)
        {
            Guard.ArgumentNotNull(group, "group");
            ItemCollection itemCollection = new ItemCollection();
            foreach (GroupItemName groupItemName in group.ItemList)
            {
                Item item = new Item();
                item.Name = groupItemName.Name;
                itemCollection.Add(item);
            }
            return itemCollection;
        }
        /// <summary>
        /// Sends read request to the Device Driver
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public FDAStatusCode MsgRead(string itemName, out object value)
        {
            Guard.StringNotNullOrEmpty(itemName, "itemName");
            // A first failure other than BadCommunicationError is returned without retry. On a
            // communication error the loop has no attempt limit and ends only on a good status, a
            // different error, or _Isstopped becoming true. For example, errors on attempts 1 and
            // 2 and success on 3 give two log entries and one 50 ms sleep.
            FDAStatusCode statusCode = Read(itemName, out value);
            if (!FDAStatusCode.IsGood(statusCode))
            {
                while (statusCode.Code == FDAStatusCodes.BadCommunicationError && !_Isstopped)
                {
                    Log.Error("Communication error Occured!!");
                    statusCode = Read(itemName, out value);
                    if (FDAStatusCode.IsGood(statusCode))
                    {
                        break;
                    }
                    // The sleep comes only after a failed retry, so the first retry follows the
                    // first failure immediately.
                    System.Threading.Thread.Sleep(50);
                }
            }
            return statusCode;
        }
        /// <summary>
        /// Sends read requests to the Device Driver
        /// </summary>
        /// <param name="context"></param>
        /// <param name="itemsToRead"></param>
        /// <param name="valueResultCollection"></param>
        /// <param name="diagnosticInfoCollection"></param>
        /// <returns></returns>
        public FDAStatusCode MsgRead(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection valueResultCollection, out DiagnosticInfoCollection diagnosticInfoCollection)
        {
            Guard.ArgumentNotNull(context, "context");
            Guard.CollectionNotNullOrEmpty(itemsToRead, "itemsToRead");
            FDAStatusCode statusCode = FDAStatusCode.Bad;
            valueResultCollection = null;
            diagnosticInfoCollection = null;
            statusCode = Read(context, itemsToRead, out valueResultCollection, out diagnosticInfoCollection);
            // The overall status is raised to Good as soon as any single item result is good, so a
            // batch with some failed items reports Good and is not retried; callers must inspect
            // each ItemValueResult.
            foreach (ItemValueResult valueResult in valueResultCollection)
            {
                if (FDAStatusCode.IsGood(valueResult.StatusCode))
                {
                    statusCode = FDAStatusCode.Good;
                    break;
                }
            }
            if (!FDAStatusCode.IsGood(statusCode))
            {
                // Each retry resends the whole item collection, and only the status returned by
                // Read decides whether to continue; the out collections hold whatever the last
                // attempt produced.
                while (statusCode.Code == FDAStatusCodes.BadCommunicationError && !_Isstopped)
                {
                    Log.Error("Communication error Occured!!");
                    statusCode = Read(context, itemsToRead, out valueResultCollection, out diagnosticInfoCollection);
                    if (FDAStatusCode.IsGood(statusCode))
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(50);
                }
            }
            return statusCode;
        }
        /// <summary>
        /// Sends write requests to the Device Driver
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public FDAStatusCode MsgWrite(string itemName, object value)
        {
            Guard.StringNotNullOrEmpty(itemName, "itemName");
            // A null value is rejected before any write is attempted; the retry loop below follows
            // the same rules as the single-item MsgRead.
            Guard.ArgumentNotNull(value, "value");
            FDAStatusCode statusCode = Write(itemName, value);
            if (!FDAStatusCode.IsGood(statusCode))
            {
                while (statusCode.Code == FDAStatusCodes.BadCommunicationError && !_Isstopped)
                {
                    Log.Error("Communication error Occured!!");
                    statusCode = Write(itemName, value);
                    if (FDAStatusCode.IsGood(statusCode))
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(50);
                }
            }
            return statusCode;
        }
        /// <summary>
        /// Returns the ItemCollection of the group.
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public ItemCollection GetItemCollectionFromGroup(string groupName)
        {
            Guard.StringNotNullOrEmpty(groupName, "groupName");
            // An unknown group name gives an empty group from GetGroup, and so an empty collection
            // rather than an error.
            Group group = GetGroup(groupName);
            return GetItemCollectionFromGroup(group);
        }
        /// <summary>
        /// Returns the list of item which contain the names of all variables from the groupName group
        /// using a localized label found in the device configuration.
        /// This method Verifies the "IncludeIf" attribute and return only variables that are included
        /// according to the attribute
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public Group GetGroup(string groupName)
        {
            Guard.StringNotNullOrEmpty(groupName, "groupName");
            // The group is created before any lookup, so a missing section or group element
            // returns it with no items.
            Group group = new Group(groupName);
            Section section = DeviceConfiguration.GetSection(GroupSectionName);
            if (section != null)
            {
                IConfigurationElement groupElement = section.GetElement(groupName);
                if (groupElement != null)
                {
                    foreach (IConfigurationElement element in groupElement.Children)
                    {
                        GroupItemDefinition groupItem = element as GroupItemDefinition;
                        string itemName = groupItem.Name;
                        string includeIf = groupItem.IncludeIf;
                        VariableDefinition variableDefinition = GetVariableDefinition(itemName);
                        bool include = true;
                        // An entry without an IncludeIf expression is always included; otherwise
                        // the expression is checked against the device's feature set.
                        if (!string.IsNullOrEmpty(includeIf))
                        {
                            include = IsFeatureSetMatch(includeIf);
                        }
                        if (include)
                        {
                            if (variableDefinition != null)
                            {
                                // The group entry's own Label takes precedence over the variable's
                                // Label, and a non-blank PrefixLabel is placed in front with a
                                // single space. Each key is resolved separately through
                                // ResourceProvider, so prefix key "Max" and label key "Speed" give
                                // the two localized strings joined by a space.
                                if (!string.IsNullOrWhiteSpace(variableDefinition.PrefixLabel))
                                {
                                    if (!string.IsNullOrWhiteSpace(groupItem.Label))
                                    {
                                        group.AddItem(new GroupItemName(itemName, ResourceProvider.GetString(variableDefinition.PrefixLabel) + " " + ResourceProvider.GetString(groupItem.Label)));
                                    }
                                    else
                                    {
                                        group.AddItem(new GroupItemName(itemName, ResourceProvider.GetString(variableDefinition.PrefixLabel) + " " + ResourceProvider.GetString(variableDefinition.Label)));
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrWhiteSpace(groupItem.Label))
                                    {
                                        group.AddItem(new GroupItemName(itemName, ResourceProvider.GetString(groupItem.Label)));
                                    }
                                    else
                                    {
                                        group.AddItem(new GroupItemName(itemName, ResourceProvider.GetString(variableDefinition.Label)));
                                    }
                                }
                            }
                            else
                            {
                                // Entries whose variable definition is not found are logged and
                                // left out, so a group can hold fewer items than its configuration
                                // lists.
                                Log.Error("Group item: " + itemName + "Not found");
                            }
                        }
                    }
                }
            }
            return group;
        } 
        #endregion
    }
}
