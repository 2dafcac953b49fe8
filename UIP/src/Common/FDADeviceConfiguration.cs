/*
 * Answers questions about device variables from a loaded configuration: upload and download order,
 * unit text, enumeration labels, groups and validators. Variables come from "variableSection" and
 * enumerations from "enumerationSection", and every lookup calls GetSection again instead of
 * caching results. Unit text takes two hops. The variable's Unit names another variable, and that
 * variable either holds a fixed text or points to an enumeration whose item value equals the unit
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIP.Configuration;
using UIP.Util;
namespace UIP.Common
{
    public class FDADeviceConfiguration : Configuration.Configuration
    {
        #region Properties

        private readonly string _DataItemSection = "variableSection";
        private readonly string _EnumerationSection = "enumerationSection";

        #endregion

        #region Methods

        public FDADeviceConfiguration()
        {
        }

        /// <summary>
        /// OrderBy is stable, so items with the same UploadOrder keep their order from the
        /// configuration. A child that is not an UpDownItemOrderDefinition throws
        /// InvalidCastException in the foreach.
        /// </summary>
        public List<UpDownItemOrderDefinition> GetUploadItemsOrder()
        {
            var UpDownItems = GetSection("uploadDownloadOrderSection");
            List<UpDownItemOrderDefinition> upDownList = new List<UpDownItemOrderDefinition>();
            foreach (UpDownItemOrderDefinition updownItem in UpDownItems.Children)
            {
                upDownList.Add(updownItem);
            }

            var result = upDownList.OrderBy(upDownItem => upDownItem.UploadOrder);

            return result.ToList();
        }

        /// <summary>
        /// Reads the same section as GetUploadItemsOrder and sorts by DownloadOrder instead.
        /// </summary>
        public List<UpDownItemOrderDefinition> GetDownloadItemsOrder()
        {
            var UpDownItems = GetSection("uploadDownloadOrderSection");
            List<UpDownItemOrderDefinition> upDownList = new List<UpDownItemOrderDefinition>();
            foreach (UpDownItemOrderDefinition updownItem in UpDownItems.Children)
            {
                upDownList.Add(updownItem);
            }

            var result = upDownList.OrderBy(upDownItem => upDownItem.DownloadOrder);

            return result.ToList();
        }

        /// <summary>
        /// Returns an empty string when the item has no unit variable, when the unit variable is
        /// neither fixed nor enum-based, or when no enumeration item matches the code.
        /// </summary>
        public string GetUnitText(string itemName, int unitCode) 
        {
            Guard.StringNotNullOrEmpty(itemName, "itemName");
            Guard.ArgumentNotNull(unitCode, "unitCode");

            string unitText = string.Empty;

            var dataItems = GetSection(_DataItemSection);
            var enumItems = GetSection(_EnumerationSection);

            FDAVariableDefinition def = GetUnitDefinitionForItem(itemName);
            if (def == null)
            {
                return unitText;
            }

            // A fixed unit variable carries its text directly in Value, so unitCode is ignored.
            if (def.TypeOf == "FixedUnitVariable")
            {
                unitText = def.Value;
            }
            else
            {
                EnumVariableDefinition itemSettting = def as EnumVariableDefinition;

                if (itemSettting == null || string.IsNullOrEmpty(itemSettting.Enum))
                {
                    return unitText;
                }

                var enumeration = GetEnumeration(itemSettting.Enum);

                if (enumeration != null)
                {
                    foreach (EnumItemDefinition item in enumeration.Children)
                    {
                        // Values are compared as integers, so "03" matches 3, and an item value
                        // that is not numeric throws FormatException. Example: unitCode 3 with
                        // items "1" and "3" returns the label of "3".
                        if (Convert.ToInt32(item.Value) == unitCode)
                        {
                            unitText = item.Label;
                            break;
                        }
                    }
                }
            }

            return unitText;
        }

        public EnumerationDefinition GetEnumeration(string name)
        {
            var section = GetSection(_EnumerationSection);
            var element = section.GetElement(name);

            var enumDef = element as EnumerationDefinition;

            return enumDef;
        }

        /// <summary>
        /// Unlike GetUnitText, this compares the values as exact strings, so "03" does not match
        /// "3". Returns an empty string if the item, its enumeration or a matching value is
        /// missing.
        /// </summary>
        public string GetEnumLabel(string itemName, string value)
        {
            string label = string.Empty;
            FDAVariableDefinition def = GetDataItemTag(itemName);

            if (def != null)
            {
                if (!string.IsNullOrEmpty(def.Enum))
                {
                    var enumeration = GetEnumeration(def.Enum);
                    if (enumeration != null)
                    {
                        foreach (EnumItemDefinition item in enumeration.Children)
                        {
                            if (item.Value == value)
                            {
                                label = item.Label;
                                break;
                            }
                        }
                    }
                }
            }

            return label;
        }

        /// <summary>
        /// Returns null if the element is missing or is not a conditional enumeration.
        /// </summary>
        public ConditionalEnumerationDefinition GetConditionalEnumeration(string name)
        {
            var section = GetSection(_EnumerationSection);
            var element = section.GetElement(name);

            if (element == null)
                return null;

            ConditionalEnumerationDefinition conditionalEnumDef = element as ConditionalEnumerationDefinition;

            return conditionalEnumDef;
        }

        /// <summary>
        /// Any exception from the lookup is logged and reported as false.
        /// </summary>
        public bool IsDataItemExists(string name)
        {
            try
            {
                return GetDataItemTag(name) != null;
            }
            catch (Exception exception)
            {
                Log.Error("Exception Captured in IsDataItemExists", exception);
            }
            return false;
        }

        /// <summary>
        /// Returns null when the element is not an FDAVariableDefinition.
        /// </summary>
        public FDAVariableDefinition GetDataItemTag(string name)
        {
            var section = GetSection(_DataItemSection);
            var element = section.GetElement(name);

            return element as FDAVariableDefinition;
        }

        /// <summary>
        /// Follows the variable's Unit name to another variable in the same section; returns null
        /// if there is no variable or it has no Unit.
        /// </summary>
        public FDAVariableDefinition GetUnitDefinitionForItem(string name)
        {
            FDAVariableDefinition def = GetDataItemTag(name);

            if (def != null)
            {
                if (!string.IsNullOrEmpty(def.Unit))
                {
                    return GetDataItemTag(def.Unit);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when the section is missing or the lookup throws; the exception is logged.
        /// </summary>
        public GroupDefinition GetGroup(string name)
        {
            var section = GetSection("groupSection");
            if (null == section)
            {
                return null;
            }

            GroupDefinition element = null;
            try
            {
                element = section.GetElement(name) as GroupDefinition;
            }
            catch (Exception exception)
            {
                Log.Error("Error while loading the Navigation Section " + name, exception);
            }
            return element;
        }

        /// <summary>
        /// Collects the Range, Length, Format and DynamicRange validators in that order and skips
        /// any that are absent. An unknown variable gives an empty list.
        /// </summary>
        public List<ValidatorDefinition> GetValidators(string name)
        {
            List<ValidatorDefinition> validators = new List<ValidatorDefinition>();
            FDAVariableDefinition DataItem;

            DataItem = GetDataItemTag(name);
            if (DataItem != null)
            {
                ValidatorDefinition rangeValidator = DataItem.GetElement("RangeValidator") as ValidatorDefinition;
                if (rangeValidator != null)
                {
                    validators.Add(rangeValidator);
                }

                ValidatorDefinition lengthValidator = DataItem.GetElement("LengthValidator") as ValidatorDefinition;
                if (lengthValidator != null)
                {
                    validators.Add(lengthValidator);
                }

                ValidatorDefinition formatValidator = DataItem.GetElement("FormatValidator") as ValidatorDefinition;
                if (formatValidator != null)
                {
                    validators.Add(formatValidator);
                }
                ValidatorDefinition dynamicRangeValidator = DataItem.GetElement("DynamicRangeValidator") as ValidatorDefinition;
                if (dynamicRangeValidator != null)
                {
                    validators.Add(dynamicRangeValidator);
                }
            }

            return validators;

        }
        #endregion
    }
}
