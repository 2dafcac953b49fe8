/*
 * Declares serializable definition types for configuration elements, each filled from the XML
 * attribute named in its ConfigXMLField. VariableDefinition sets the shared defaults in its
 * constructor, and its subclasses differ mostly by constructor values they replace, such as
 * Source, UpdateOnWrite or TypeOf, since a derived constructor body runs after the base one.
 * EnumerationDefinition finds among its Children the EnumItemDefinition that matches a value or a
 * name. ItemNameList and GroupCollection index GroupItemName and Group objects by their Name.
 */
using System;
using UIP.Configuration;
using UIP.Util;

namespace UIP.Common
{
    [Serializable]
    public class FormatterDefinition : ElementDefinition
    {
    }

    [Serializable]
    public class RelationalVariableCollectionDefinition : ElementDefinition
    {
    }

    /// <summary>
    /// This class contains the member definitions for a Variable definition that is
    /// contained within a variableManager.xml file.
    /// </summary>
    [Serializable]
    public class VariableDefinition : ElementDefinition
    {
        /// <summary>
        /// Public backing field of IsSort, so writing it or the property changes the same state; it
        /// starts true both here and in the constructor.
        /// </summary>
        public bool _isSort = true;

        /// <summary>
        /// Upload, download and edit flags stay false unless their attributes set them.
        /// </summary>
        private bool _isUploadable = false;
        private bool _isDownloadable = false;
        private bool _isEditable = false;
        
        /// <summary>
        /// set default values
        /// </summary>
        public VariableDefinition()
        {
            // Baseline values that a subclass constructor may replace, as
            // FixedUnitVariableDefinition does with Source.
            Source = "Device";
            StorageType = "Dynamic";
            // -1 makes IsCacheable false until a positive cache value is configured.
            Cache = -1;
            // Empty strings rather than null, so limit checks can call string members without a
            // null test.
            LowerLimit = string.Empty;
            UpperLimit = string.Empty;
            IsSort = true;
            UpdateOnWrite = false;
        }

        [ConfigXMLField("updateOnWrite")]
        public bool UpdateOnWrite { get; set; }

        [ConfigXMLField("prefixLabel")]
        public string PrefixLabel { get; set; }

        [ConfigXMLField("minValue")]
        public int MinValue { get; set; }

        [ConfigXMLField("maxValue")]
        public int MaxValue { get; set; }

        [ConfigXMLField("upperLimit")]
        public string UpperLimit { get; set; }

        [ConfigXMLField("lowerLimit")]
        public string LowerLimit { get; set; }

        [ConfigXMLField("storageType")]
        public string StorageType { get; set; }

        [ConfigXMLField("cache")]
        public int Cache { get; set; }

        [ConfigXMLField("expiry")]
        public int Expiry { get; set; }

        [ConfigXMLField("isExpired")]
        public bool IsExpired { get; set; }

        [ConfigXMLField("unit")]
        public string Unit { get; set; }

        [ConfigXMLField("enum")]
        public string Enum { get; set; }

        /// <summary>
        /// Derived only from Cache: 0 or -1 gives false and 5 gives true; it has no setter of its
        /// own.
        /// </summary>
        public bool IsCacheable
        {
            get
            {
                if (Cache <= 0)
                    return false;

                return true;
            }
        }
        [ConfigXMLField("isSort")]
        public bool IsSort
        {
            get
            {
                return _isSort;
            }
            set
            {
                _isSort = value;
            }
        }

        [ConfigXMLField("isUploadable")]
        public bool IsUploadable
        {
            get
            {
                return _isUploadable;
            }
            set
            {
                _isUploadable = value;
            }
        }

        [ConfigXMLField("isDownloadable")]
        public bool IsDownloadable
        {
            get
            {
                return _isDownloadable;
            }
            set
            {
                _isDownloadable = value;
            }
        }

        /// <summary>
        /// (used in Upload/Download)
        /// It Contains order of upload/download.
        /// </summary>
        [ConfigXMLField("uploadDownloadOrder")]
        public int uploadDownloadOrder { get; set; }

        [ConfigXMLField("isEditable")]
        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                _isEditable = value;
            }
        }
    }

    [Serializable]
    public class VariableNameDefinition : ElementDefinition
    {
    }

    [Serializable]
    public class EnumerationDefinition : VariableDefinition
    {

        #region ConfigurationLevelRememberablity

        /// <summary>
        /// Returns the itemDefinition for the passed value.
        /// </summary>
        /// <param name="value">value to retrieve itemDefinition for</param>
        /// <returns>
        /// requested item definition or
        /// null if it was not found.
        /// </returns>
        public EnumItemDefinition GetItemMatchingValue(object value)
        {
            // A null value returns null at once instead of throwing when ToString is called.
            if (value == null)
                return null;

            // The foreach casts every child to EnumItemDefinition, so a child of any other type
            // throws InvalidCastException.
            foreach (EnumItemDefinition item in Children)
            {
                // Compares text forms, so an int 3 matches an item whose Value is "3"; the first
                // match in Children order wins.
                if (item.Value.ToString() == value.ToString())
                    return item;
            }
            return null;
        }

        public int GetItemValue(string name)
        {
            // Null, empty or whitespace names give -1, the same result as a name that matches no
            // child.
            if (String.IsNullOrWhiteSpace(name))
                return -1;
            foreach (EnumItemDefinition item in Children)
            {
                // Case-sensitive ordinal name match; the item's Value is parsed by
                // Convert.ToInt32, so "7" yields 7 and non-numeric text throws FormatException.
                if (item.Name == name)
                    return Convert.ToInt32(item.Value);
            }
            return -1;
        }

        public object GetItemValue(string name, string property)
        {
            // Empty string is returned when no child has this name; the result is the matching
            // child's Value text, not a number.
            String val = string.Empty;
            foreach (EnumItemDefinition eid in Children)
            {
                // There is no blank check here, so a null name matches a child whose Name is also
                // null.
                if (eid.Name == name)
                {
                    val = eid.Value;
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Returns the itemDefinition whose name matches the passed value.
        /// </summary>
        /// <param name="value">name to retrieve itemDefinition for; must not be null</param>
        /// <returns>
        /// requested item definition or
        /// null if it was not found.
        /// </returns>
        public EnumItemDefinition GetItemMatchingName(object value)
        {
            Guard.ArgumentNotNull(value, "value");

            foreach (EnumItemDefinition item in Children)
            {
                // Matches on Name rather than Value, comparing against the text of the argument
                // with case-sensitive ordinal equality.
                if (item.Name == value.ToString())
                    return item;
            }
            return null;
        }
        #endregion
        string _rememberableItem;
        [ConfigXMLField("rememberableItem")]
        public string RememberableItem { get { return _rememberableItem; } set { _rememberableItem = value; } }
    }

    [Serializable]
    public class StaticVariableDefinition : VariableDefinition
    {
    }

    [Serializable]
    public class ConditionalEnumerationDefinition : EnumerationDefinition
    {
    }

    #region Home Screen
    //Added for HOMESCREEN - Tag Grouping Item
    [Serializable]
    public class ItemNameList : System.Collections.ObjectModel.KeyedCollection<string, GroupItemName>
    {
        /// <summary>
        /// Items are indexed by Name, so adding a second item with the same Name throws
        /// ArgumentException.
        /// </summary>
        protected override string GetKeyForItem(GroupItemName item)
        {
            return item.Name;
        }
    }

    //Added for HOMESCREEN - Tag Grouping Item
    [Serializable]
    public class Group
    {
        private string name;
        
        string label;
        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        /// <summary>
        /// Created with the group, so ItemList is not null unless the setter assigns null.
        /// </summary>
        private ItemNameList itemList = new ItemNameList();

        public Group(String name)
        {
            this.name = name;
        }

        /// <summary>
        /// Renaming a group already held in a GroupCollection leaves the collection's stored key
        /// unchanged, so lookups still use the old name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public ItemNameList ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }

        /// <summary>
        /// Contains here checks the item object itself with its own equality, not its Name; Add
        /// still throws ArgumentException if a different item already uses that Name.
        /// </summary>
        public void AddItem(GroupItemName item)
        {
            if (!itemList.Contains(item))
            {
                itemList.Add(item);
            }
        }
    }

    //Added for HOMESCREEN - Tag Grouping Item
    [Serializable]
    public class GroupCollection : System.Collections.ObjectModel.KeyedCollection<string, Group>
    {
        /// <summary>
        /// Groups are looked up by Name, the string given to the Group constructor unless changed
        /// later.
        /// </summary>
        protected override string GetKeyForItem(Group item)
        {
            return item.Name;
        }
    }
    #endregion

    [Serializable]
    public class FDAVariableDefinition : VariableDefinition
    {
        /// <summary>
        /// Holds default(AccessType) until assigned; it carries no ConfigXMLField, so only code
        /// sets it.
        /// </summary>
        private AccessType accessType;

        public AccessType AccessType
        {
            get { return accessType; }
            set { accessType = value; }
        }
    }

    [Serializable]
    public class EnumVariableDefinition : FDAVariableDefinition
    {
    }

    [Serializable]
    public class ConditionalEnumVariableDefinition : EnumVariableDefinition
    {
    }

    [Serializable]
    public class statusItemsDefinition : ElementDefinition
    {
        public statusItemsDefinition()
        {
            // Fixes the element type name for every instance, replacing whatever ElementDefinition
            // set.
            base.TypeOf = "statusItems";
        }
    }

    [Serializable]
    public class statusItemDefinition : ElementDefinition
    {
        public statusItemDefinition()
        {
            // Same pattern as statusItemsDefinition, giving the singular element type name.
            base.TypeOf = "statusItem";
        }
    }

    [Serializable]
    public class SpecialEnumVariableDefinition : FDAVariableDefinition
    {
    }

    [Serializable]
    public class UnitVariableDefinition : EnumVariableDefinition
    {
        public UnitVariableDefinition()
        {
            // Replaces the false set by VariableDefinition, since this body runs after the base
            // constructor.
            UpdateOnWrite = true;
        }
    }


    [Serializable]
    public class ScreenLabelVariable : EnumVariableDefinition
    {
    }


    [Serializable]
    public class SpecialUnitVariableDefinition : UnitVariableDefinition
    {
        public SpecialUnitVariableDefinition()
        {
            // Runs after the UnitVariableDefinition constructor and keeps UpdateOnWrite true.
            UpdateOnWrite = true;
        }
    }

    [Serializable]
	public class FixedUnitVariableDefinition : VariableDefinition
	{
        public FixedUnitVariableDefinition()
        {
            // Replaces the "Device" source set by the VariableDefinition constructor.
            Source = "Screen";
        }
	}


    [Serializable]
    public class SpecialLabelVariableDefinition : VariableDefinition
    {
    }

    [Serializable]
    public class FeatureDefinition : ElementDefinition
    {
        [ConfigXMLField("instanceType")]
        public string InstanceType { get; set; }
    }


    [Serializable]
    public class EventSubscriptionDefinition : VariableDefinition
    {
    }

    [Serializable]
    public class EnumItemDefinition : FDAVariableDefinition
    {
        private string _specialEnumName;

        private string _AlertMessage;

        public EnumItemDefinition()
        {
            // Text members start as empty strings, not null, so callers can join PrefixLabel and
            // Delimiter without null tests.
            PrefixLabel = string.Empty;
            Delimiter = string.Empty;
            AlertMessage = string.Empty;
            ConfigSeverity = String.Empty;
        }

        [ConfigXMLField("Delimiter")]
        public string Delimiter { get; set; }

        [ConfigXMLField("configSeverity")]
        public string ConfigSeverity { get; set; }

        [ConfigXMLField("specialEnumName")]
        public string SpecialEnumName
        {
            get
            {
                return _specialEnumName;
            }
            set
            {
                _specialEnumName = value;
            }
        }


        [ConfigXMLField("imagePath")]
        public string ImagePath { get; set; }

        [ConfigXMLField("alertMessage")]
        public string AlertMessage
        {
            get { return _AlertMessage; }
            set
            {
                _AlertMessage = value;
            }
        }

        /// <summary>
        /// this is a property that can set where the enum can be renamed while retaining the
        /// actual de facto enum value.
        /// </summary>
        [ConfigXMLField("alternateName")]
        public string AlternateName { get; set; }

        /// <summary>
        /// Without a configured value this is false, the C# default for bool.
        /// </summary>
        [ConfigXMLField("visible")]
        public bool Visible { get; set; }
    }

    [Serializable]
    public class EventDefinition : VariableDefinition
    {
    }

    [Serializable]
    public class WidgetMediatorsDefinition : VariableDefinition
    {
    }

    [Serializable]
    public class WidgetMediatorDefinition : VariableDefinition
    {
    }
}
