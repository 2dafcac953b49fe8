/*
 * Validators check a user-entered value against a configured rule and return true or false. Each
 * concrete class receives its rule through the set-only Definition property, casts it to the
 * definition type it expects, and reads its limits or format there when isValid runs. A null value
 * passes every validator. DynamicRangeValidator also needs its Device set and then
 * InitializeValidator called, so that its range tables exist before isValid runs. It picks its
 * limits at run time from another device variable's current value.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UIP.Common;
using UIP.Configuration;
using UIP.Data;
using UIP.Network;
using UIP.Core;
using System.Linq;
using System.Globalization;

namespace UIP.DeviceUI
{
    /// <summary>
    /// Common base for all validators. It keeps the device reference for subclasses and leaves rule
    /// storage and the check itself to each subclass.
    /// </summary>
    public abstract class Validator : IValidator
    {
        
        /// <summary>
        /// Protected so subclasses can query the device. The public property only writes it, so
        /// this field is the one place it is read.
        /// </summary>
        protected UIP.Network.IDevice _Device = null;
        public IDevice Device
        {
            set { _Device = value; }
        }

        /// <summary>
        /// Each override stores the value with an "as" cast. A definition of the wrong type is
        /// therefore stored as null rather than rejected here, and isValid then fails when it reads
        /// the rule.
        /// </summary>
        public abstract ValidatorDefinition Definition {set;}

        public abstract bool isValid(object value);

        /// <summary>
        /// Does nothing by default. DynamicRangeValidator overrides it to build its lookup tables
        /// from the device configuration.
        /// </summary>
        public virtual void InitializeValidator()
        {
        }
    
    }

    public class IntRangeValidator : Validator
    {
        private RangeValidatorDefinition _RangeValidatorDefn;
        public override ValidatorDefinition Definition
        {
            set { _RangeValidatorDefn = value as RangeValidatorDefinition; }
        }


        /// <summary>
        /// The text must parse as an int, or the value is invalid. If it parses, the original value
        /// is converted to long and passed with the definition's minValue and maxValue to
        /// ValueComparer.IsValueWithInRange.
        /// </summary>
        public override bool isValid(object value)
        {
            bool isValid = true;

            if (value != null)
            {
                int parsedValue, maxValue;
                // int.TryParse uses the current culture and rejects decimals and values beyond
                // Int32. For example, "3.5" or "3000000000" is invalid here even if the range
                // would allow it.
                if (int.TryParse(value.ToString(), out parsedValue))
                {
                    isValid = ValueComparer.IsValueWithInRange<long>(Convert.ToInt64(value), _RangeValidatorDefn.minValue, _RangeValidatorDefn.maxValue);
                }
                else
                {
                    isValid = false;
                }
            }

            return isValid;
        }
    }

    
    public class IntFormatValidator : Validator
    {
        private FormatValidatorDefinition _FormatValidatorDefn;
        public override ValidatorDefinition Definition
        {
            set { _FormatValidatorDefn = value as FormatValidatorDefinition; }
        }

        public override bool isValid(object value)
        {
            bool isValid = true;
            if (value != null)
            {
                int result;
                // Non-integer text is invalid. Integer text is then checked only for its digit
                // count, not its size.
                if (int.TryParse(value.ToString(), out result))
                {
                    // The leading sign is removed so it does not count as a digit. "-123" gives
                    // "123", length 3.
                    string toValidate = value.ToString().TrimStart('+', '-');
                    int length = toValidate.ToString().Length;

                    // An empty or missing format puts no limit on length. Any parsable integer
                    // then passes.
                    if (!string.IsNullOrEmpty(_FormatValidatorDefn.format))
                    {
                        //d2, d4, u4
                        string format = _FormatValidatorDefn.format.Trim('d', 'u');

                        // The format is assumed to be a letter d or u followed by digits. "d4"
                        // becomes "4" after trimming, so count is 4 and "-123" (length 3) passes
                        // while "12345" fails. A format with other characters makes
                        // Convert.ToInt16 throw.
                        Int16 count = Convert.ToInt16(format);
                        
                        isValid = (length <= count);
                    }
                }
                else
                {
                    isValid = false;
                }
            }
           
            return isValid;
        }
    }

    public class StringLengthValidator : Validator
    {
        private LengthValidatorDefinition _LengthValidatorDefn;
        public override ValidatorDefinition Definition
        {
            set { _LengthValidatorDefn = value as LengthValidatorDefinition; }
        }

        /// <summary>
        /// Only the length of the value's string form is checked, against minLength and maxLength.
        /// For example, 12345 converts to "12345" with length 5.
        /// </summary>
        public override bool isValid(object value)
        {
            bool isValid = true;

            if (value != null)
            {
                // Convert.ToString is used so non-string values such as numbers are measured by
                // their text form.
                int valueLength = Convert.ToString(value).Length;

                isValid = ValueComparer.IsValueWithInRange<int>(valueLength, _LengthValidatorDefn.minLength, _LengthValidatorDefn.maxLength);
            }

            return isValid;
        }
    }

    public class StringFormatValidator : Validator
    {
        private FormatValidatorDefinition _FormatValidatorDefn;
        public override ValidatorDefinition Definition
        {
            set { _FormatValidatorDefn = value as FormatValidatorDefinition; }
        }

        /// <summary>
        /// A format name not listed in the switch leaves isValid true, so the value passes. Every
        /// pattern uses *, so an empty string passes all of them.
        /// </summary>
        public override bool isValid(object value)
        {
            bool isValid = true;

            if (value != null)
            {
                string format = _FormatValidatorDefn.format;

                switch (format)
                {
                    case "alphanumeric":
                        {
                            Regex alphaNumericPattern = new Regex("^[a-zA-Z0-9]*$");
                            isValid = alphaNumericPattern.IsMatch(value.ToString());
                        }
                        break;

                    case "numeric":
                        {
                            Regex numericPattern = new Regex("^([0-9]*)$");
                            isValid = numericPattern.IsMatch(value.ToString());
                        }
                        break;

                    case "alphabetic":
                        {
                            Regex alphaPattern = new Regex("^([a-zA-Z]*)$");
                            isValid = alphaPattern.IsMatch(value.ToString());
                        }
                        break;

                    // The "packedascii" and "ascii" cases use the same pattern.
                    case "packedascii":
                        {
                            Regex packedAsciiPattern = new Regex("^[a-zA-Z0-9_\\s\\.\\W+]*$");
                            isValid = packedAsciiPattern.IsMatch(value.ToString());
                        }
                        break;

                    case "ascii":
                        {
                            Regex asciiPattern = new Regex("^[a-zA-Z0-9_\\s\\.\\W+]*$");
                            isValid = asciiPattern.IsMatch(value.ToString());
                        }
                        break;
                }
            }

            return isValid;
        }
    }

    public class FloatRangeValidator : Validator
    {
        private RangeValidatorDefinition _RangeValidatorDefn;
        public override ValidatorDefinition Definition
        {
            set { _RangeValidatorDefn = value as RangeValidatorDefinition; }
        }


        /// <summary>
        /// The value must parse as a float, or it is invalid. If it parses, it is converted with
        /// Convert.ToSingle and checked against the definition's minValue and maxValue.
        /// </summary>
        public override bool isValid(object value)
        {
            bool isValid = true;

            if (value != null)
            {
                float parsedValue, maxValue;

                // float.TryParse follows the current culture's decimal separator. So "1,5" may
                // parse or fail depending on the machine's locale.
                if (float.TryParse(value.ToString(), out parsedValue))
                {
                    isValid = ValueComparer.IsValueWithInRange<float>(Convert.ToSingle(value), _RangeValidatorDefn.minValue, _RangeValidatorDefn.maxValue);
                }
                else
                {
                    isValid = false;
                }
            }

            return isValid;
        }
   }

    public class FloatFormatValidator : Validator
    {
        private FormatValidatorDefinition _FormatValidatorDefn;
        public override ValidatorDefinition Definition
        {
            set { _FormatValidatorDefn = value as FormatValidatorDefinition; }
        }

        /// <summary>
        /// The check has three stages. The trimmed text must parse as a float. It must match a
        /// pattern built from the format. Its integer part and decimal part must not be longer than
        /// the digit counts in the format. An empty format skips the last two stages.
        /// </summary>
        public override bool isValid(object value)
        {
            bool isValid = true;

            if (value != null)
            {
                string toValidate = value.ToString().Trim();

                float result;

                if (!float.TryParse(toValidate, out result))
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(_FormatValidatorDefn.format))
                {
                    // The format is split on '.' into an integer part and a decimal part. Reading
                    // index 1 throws if the format contains no '.'.
                    var formatStringData = _FormatValidatorDefn.format.Split('.');

                    string numPlaces = formatStringData[0];
                    // For example, "d5.2f" gives numPlaces "d5" and decPlaces "2f". The next step
                    // trims the trailing f to get "2".
                    string decPlaces = formatStringData[1];
                    
                    //"d5.3f" or "d5.2f" = nn.nn = "f3"; "d3.3f" or "d3.2f" = n.nn = "f3";

                    decPlaces = decPlaces.TrimEnd('f', 'F');

                    string actFormat = @"^[-+]?[0-9]{0,"+numPlaces+@"}(\\.[0-9]{0,"+decPlaces+@"}?)||(\\.)?$";

                    Regex floatPattern = new Regex(actFormat);
                    isValid = floatPattern.IsMatch(value.ToString());

                    if (!isValid)
                    {
                        return isValid;
                    }

                    // Digits are split on the current culture's separator, not a fixed '.'. This
                    // keeps the check consistent with float.TryParse above.
                    var decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                    char decimalSeparatorChar = '.';

                    // A separator longer than one character cannot become a char. In that case
                    // every value with a format is rejected.
                    if (!char.TryParse(decimalSeparator, out decimalSeparatorChar))
                    {
                        return false;
                    }

                    // Only the first two parts are used. valueParts[0] is the integer part and
                    // still includes any sign, so "-12" counts as 3 places.
                    var valueParts = toValidate.Split(decimalSeparatorChar);
                    var valueNumPlaces = valueParts[0];
                    var valueDecPlaces = string.Empty;

                    if (toValidate.Contains(decimalSeparatorChar))
                    {
                        // A value with a decimal separator fails when the format allows no decimal
                        // digits, for example a format ending in "." or "f".
                        if (string.IsNullOrEmpty(decPlaces))
                        {
                            return false;
                        }

                        valueDecPlaces = valueParts[1];
                    }

                    int maxLenNumPlaces = 0;
                    int maxLenDecPlaces = 0;

                    // The leading d is removed before parsing. "d5" becomes 5, and a non-numeric
                    // count makes the value invalid.
                    isValid = int.TryParse(numPlaces.TrimStart('d'), out maxLenNumPlaces);

                    if (!isValid)
                    {
                        return isValid;
                    }

                    isValid = int.TryParse(decPlaces, out maxLenDecPlaces);

                    if (!isValid)
                    {
                        return isValid;
                    }

                    // Worked example for format "d5.2f" and value "12.345" with a "." separator.
                    // The integer part "12" has 2 places, which is at most 5. The decimal part
                    // "345" has 3 places, which is more than 2, so the value fails. "12.34" would
                    // pass.
                    isValid = !(valueNumPlaces.Count() > maxLenNumPlaces);

                    if (!isValid)
                    {
                        return isValid;
                    }

                    isValid = !(valueDecPlaces.Count() > maxLenDecPlaces);
                }
            }
            
            return isValid;
        }
    }
   
    /// <summary>
    /// The allowed range depends on another variable. The dependsOn entry in the device
    /// configuration names a variable, either directly or through the first matching feature-set
    /// condition. That variable's current value picks one named range, and the input must fall
    /// within it.
    /// </summary>
    public class DynamicRangeValidator : Validator
    {
        private string _DynamicRangeSectionName = "dynamicRangeSection";
        private Section _DynamicRangeSection;
        /// <summary>
        /// Maps a range-section entry name to its ranges, for entries that name their variable
        /// directly.
        /// </summary>
        private Dictionary<string, List<RangeDefinition>> _DynamicRangeMap;
        /// <summary>
        /// Maps a condition name to its ranges, for entries whose variable is chosen by a
        /// feature-set condition.
        /// </summary>
        private Dictionary<string, List<RangeDefinition>> _ConditionalDynamicRangeMap;
       
        private DynamicRangeValidatorDefinition _DynamicRangeValidatorDefn;
        public override ValidatorDefinition Definition
        {
            set { _DynamicRangeValidatorDefn = value as DynamicRangeValidatorDefinition; }
        }

        /// <summary>
        /// Must run after Device is set. Without a device or its configuration, both maps stay
        /// empty and the section stays null, so isValid then accepts every value.
        /// </summary>
        public override void InitializeValidator()
        {
            _DynamicRangeMap = new Dictionary<string, List<RangeDefinition>>();
            _ConditionalDynamicRangeMap = new Dictionary<string, List<RangeDefinition>>();

            if (_Device != null)
            {
                if (_Device.FDADeviceConfiguration != null)
                {
                    _DynamicRangeSection = _Device.FDADeviceConfiguration.GetSection(_DynamicRangeSectionName);

                    foreach (UIP.Common.DynamicRangeDefinition rangeDefn in _DynamicRangeSection.Children)
                    {
                        // An entry with no variableName holds conditions instead. Each condition's
                        // ranges are stored under the condition's own name.
                        if (string.IsNullOrEmpty(rangeDefn.variableName))
                        {
                            foreach (UIP.Common.ConditionDefinition conditionDefn in rangeDefn.Children)
                            {
                                var rangeDefList = new List<RangeDefinition>();
                                foreach (RangeDefinition subRangeDefn in conditionDefn.Children)
                                {
                                    rangeDefList.Add(subRangeDefn);
                                }

                                if (!_ConditionalDynamicRangeMap.ContainsKey(conditionDefn.Name))
                                {
                                    _ConditionalDynamicRangeMap[conditionDefn.Name] = rangeDefList;
                                }
                            }
                        }
                        else
                        {
                            var rangeDefList = new List<RangeDefinition>();
                            foreach (RangeDefinition subRangeDefn in rangeDefn.Children)
                            {
                                rangeDefList.Add(subRangeDefn);
                            }

                            if (!_DynamicRangeMap.ContainsKey(rangeDefn.Name))
                            {
                                _DynamicRangeMap[rangeDefn.Name] = rangeDefList;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true whenever no rule can be found. That covers a null value or device, an empty
        /// dependsOn, a missing section or entry, a null controlling value, no range list, or no
        /// range named after the controlling value. Only a matched range can make the value
        /// invalid.
        /// </summary>
        public override bool isValid(object value)
        {
            bool isValid = true;

            if ((value != null) && (_Device != null))
            {
                var dependsOn = _DynamicRangeValidatorDefn.dependsOn;

                if ((!string.IsNullOrEmpty(dependsOn)) && (_DynamicRangeSection != null))
                {
                    bool isConditionalMap = false;

                    object rangeValue = null;
                    
                    var rangeDef = _DynamicRangeSection.GetElement(dependsOn) as DynamicRangeDefinition;

                    if (rangeDef != null)
                    {
                        var itemName = rangeDef.variableName;
                        var condition = string.Empty;
                        
                        if (string.IsNullOrEmpty(itemName))
                        {
                            isConditionalMap = true;
                            // Conditions are tested in configuration order, and the first whose
                            // IncludeIf matches the device's feature set supplies the variable
                            // name and the condition key.
                            foreach (UIP.Common.ConditionDefinition conditionDefn in rangeDef.Children)
                            {
                                if (_Device.IsFeatureSetMatch(conditionDefn.IncludeIf))
                                {
                                    itemName = conditionDefn.variableName;
                                    condition = conditionDefn.Name;
                                    break;
                                }
                            }
                        }

                        // The controlling value comes from the device's variable if it exists. If
                        // not, it comes from a one-item synchronous read from the device, which
                        // can block isValid while the read runs.
                        var varItem = _Device.GetVariable(itemName);
                        if (varItem == null)
                        {
                            var itemCollection = new ItemCollection();
                            var item = new UIP.Data.Item(itemName);
                            itemCollection.Add(item);

                            UIP.Common.DiagnosticInfoCollection diagnostics = null;
                            var result = _Device.ReadSync(new Common.OperationContext(), itemCollection, out diagnostics);
                            if (result != null)
                            {
                                UIP.Data.ItemValueResult itemResult = result[itemName];
                                if (itemResult != null)
                                {
                                    rangeValue = itemResult.Value;
                                }
                            }
                        }
                        else
                        {
                            rangeValue = varItem.Value;
                        }


                        // An unreadable controlling value is logged and treated as valid rather
                        // than failing the input.
                        if (rangeValue == null)
                        {
                            Log.Error("DynamicRangeValidation Error: Range value for Item " + itemName + " is NULL. returninig true");
                            return true;
                        }

                        Log.Debug("DynamicRangeValidation Debug: Range value for Item " + itemName + " : " + rangeValue.ToString());

                        List<RangeDefinition> rangeDefsList = null;
                        // Conditional entries look up ranges by the chosen condition name, and
                        // direct entries by dependsOn. This matches how InitializeValidator keyed
                        // the two maps.
                        if ((isConditionalMap) && (!string.IsNullOrEmpty(condition)))
                        {
                            if ((_ConditionalDynamicRangeMap != null) && (_ConditionalDynamicRangeMap.ContainsKey(condition)))
                            {
                                rangeDefsList = _ConditionalDynamicRangeMap[condition];
                            }
                        }
                        else if ((_DynamicRangeMap != null) && (_DynamicRangeMap.ContainsKey(dependsOn)))
                        {
                            rangeDefsList = _DynamicRangeMap[dependsOn];
                        }


                        if (rangeDefsList != null)
                        {
                            // Ranges are named after controlling values and compared as exact
                            // strings. If the variable reads 2 and a range is named "2" with
                            // limits 0 and 10, then "7.5" is checked against 0 to 10. A variable
                            // reading "2.0" would match no range, so the input passes.
                            RangeDefinition matchedRangeDef = rangeDefsList.Where(p => string.Equals(p.Name, rangeValue.ToString())).FirstOrDefault();

                            if (matchedRangeDef != null)
                            {
                                float parsedValue, maxValue;

                                if (float.TryParse(value.ToString(), out parsedValue))
                                {
                                    isValid = ValueComparer.IsValueWithInRange<float>(Convert.ToSingle(value), matchedRangeDef.minValue, matchedRangeDef.maxValue);
                                }
                                else
                                {
                                    isValid = false;
                                }

                                return isValid;
                            }
                        }
                    }
                }
            }
            
            return isValid;
        }

    }


}
