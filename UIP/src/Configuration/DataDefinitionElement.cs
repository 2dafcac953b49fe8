/*
 * Describes configured items as property bags. ElementDefinition holds display, data and indexing
 * settings for one element, and each public property is tagged with ConfigXMLField and the key
 * string it is tied to. CommandDefinition adds a write delay, and ElementTypeDefinition adds a
 * runtime Type with no ConfigXMLField tag. Except for Formatter and Height, each accessor just
 * stores and returns its backing field, so defaults come from the field initializers.
 */
using System;
using System.ComponentModel;
namespace UIP.Configuration
{
    [Serializable]
    public class ElementDefinition : ConfigurationElement
    {
        #region member variables
        /// <summary>
        /// _Description, _OnValueChange, _AlternateValue and _Gaugeformat start as empty strings;
        /// the other string fields start as null.
        /// </summary>
        private string _Description = string.Empty;
        private string _Access;
        private string _DataType;
        private string _Source;
        private string _Type;
        private string _Formatter;
        private string _Formatstring;
        private string _Cache;
        private string _Value;
        private string _SpecialUnit;
        /// <summary>
        /// -1 marks a height that was never set; because the field is protected, derived classes
        /// can write it directly, which bypasses the setter and leaves IsHeightMentioned false.
        /// </summary>
        protected int _Height = -1;
        private bool _IsIndexed;
        private string _IndexType;
        private bool _IsColoringNeed;
        /// <summary>
        /// The row and column index bounds default to 0, and no code here relates a minimum to its
        /// maximum.
        /// </summary>
        private int _RowMinIndex;
        private int _RowMaxIndex;
        private int _ColMinIndex;
        private int _ColMaxIndex;
        private string _RowIndexVariable;
        private string _ColIndexVariable;
        private string _OnValueChange = string.Empty;
        private string _IndexItemName;
        /// <summary>
        /// Spans default to 1 rather than 0 when nothing sets them.
        /// </summary>
        private int _ColumnSpan =1;
        private int _RowSpan =1;
        private string _LicensedIf;
        private string _AlternateValue = string.Empty;
        /// <summary>
        /// GaugeDisplay and IsSearch start true, so an element turns them off only by setting them
        /// false; every other bool field starts false.
        /// </summary>
        private bool _GaugeDisplay = true;
        private string _Gaugeformat =string.Empty;
        private bool _IsAvoidNaN;
        private bool _IsSearch =true;
        private string _valueContainterType;
        private string _BackColor;
        #endregion member variables

        #region Properties
        [ConfigXMLField("description")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        [ConfigXMLField("access")]
        public string Access
        {
            get { return _Access; }
            set { _Access = value; }
        }

        [ConfigXMLField("dataType")]
        public virtual string DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }
        [ConfigXMLField("source")]
        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }
        [ConfigXMLField("type")]
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        [ConfigXMLField("formatter")]
        public string Formatter
        {
            // Falls back to DataType when no formatter is set; for example, with dataType "float"
            // and a formatter of null or "", this returns "float", while a formatter of "hex"
            // returns "hex".
            get
            {
                if (!string.IsNullOrEmpty(_Formatter))
                    return _Formatter;
                return _DataType;
            }
            set { _Formatter = value; }
        }
        [ConfigXMLField("formatString")]
        public string FormatString
        {
            get { return _Formatstring; }
            set { _Formatstring = value; }
        }
        [ConfigXMLField("cache")]
        public string Cache
        {
            get { return _Cache; }
            set { _Cache = value; }
        }
        [ConfigXMLField("value")]
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        [ConfigXMLField("specialUnit")]
        public string SpecialUnit
        {
            get { return _SpecialUnit; }
            set { _SpecialUnit = value; }
        }
        [ConfigXMLField("isIndexed")]
        public bool IsIndexed
        {
            get { return _IsIndexed; }
            set { _IsIndexed = value; }
        }
        [ConfigXMLField("indexType")]
        public string IndexType
        {
            get { return _IndexType; }
            set { _IndexType = value; }
        }

        [ConfigXMLField("height")]
        public int Height
        {
            get { return _Height; }
            // Any assignment, even of -1, sets IsHeightMentioned, so callers can tell an explicit
            // height from the default.
            set 
            { 
                IsHeightMentioned=true;
                _Height = value; 
            }
        }

        /// <summary>
        /// Carries no ConfigXMLField tag; it is set only as a side effect of the Height setter or
        /// directly by code.
        /// </summary>
        public bool IsHeightMentioned
        {
            get; set;
        }

        [ConfigXMLField("isColoringNeed")]
        public bool IsColoringNeed
        {
            get { return _IsColoringNeed; }
            set { _IsColoringNeed = value; }
        }

        [ConfigXMLField("rowMinIndex")]
        public int RowMinIndex
        {
            get { return _RowMinIndex; }
            set { _RowMinIndex = value; }
        }
        [ConfigXMLField("rowMaxIndex")]
        public int RowMaxIndex
        {
            get { return _RowMaxIndex; }
            set { _RowMaxIndex = value; }
        }
        [ConfigXMLField("colMinIndex")]
        public int ColMinIndex
        {
            get { return _ColMinIndex; }
            set { _ColMinIndex = value; }
        }
        [ConfigXMLField("colMaxIndex")]
        public int ColMaxIndex
        {
            get { return _ColMaxIndex; }
            set { _ColMaxIndex = value; }
        }
        [ConfigXMLField("rowIndexVariable")]
        public string RowIndexVariable
        {
            get { return _RowIndexVariable; }
            set { _RowIndexVariable = value; }
        }
        [ConfigXMLField("colIndexVariable")]
        public string ColIndexVariable
        {
            get { return _ColIndexVariable; }
            set { _ColIndexVariable = value; }
        }
        [ConfigXMLField("onValueChange")]
        public string OnValueChange
        {
            get { return _OnValueChange; }
            set { _OnValueChange = value; }
        }
        [ConfigXMLField("indexItemName")]
        public string IndexItemName
        {
            get { return _IndexItemName; }
            set { _IndexItemName = value; }
        }

        [ConfigXMLField("columnSpan")]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        [ConfigXMLField("rowSpan")]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }
        [ConfigXMLField("licensedIf")]
        public string LicensedIf
        {
            get { return _LicensedIf; }
            set { _LicensedIf = value; }
        }

        [ConfigXMLField("alternateValue")]
        public string AlternateValue
        {
            get { return _AlternateValue; }
            set { _AlternateValue = value; }
        }
        /// <summary>
        /// The key here is "CanGaugeDisplay", not the property name.
        /// </summary>
        [ConfigXMLField("CanGaugeDisplay")]
        public bool GaugeDisplay
        {
            get { return _GaugeDisplay; }
            set { _GaugeDisplay = value; }
        }

        [ConfigXMLField("gaugeformat")]
        public string GaugeFormat
        {
            get { return _Gaugeformat; }
            set { _Gaugeformat = value; }
        }

        /// <summary>
        /// The key is "avoidNaN", without the Is prefix of the property.
        /// </summary>
        [ConfigXMLField("avoidNaN")]
        public bool IsAvoidNaN
        {
            get { return _IsAvoidNaN; }
            set { _IsAvoidNaN = value; }
        }

        [ConfigXMLField("isSearch")]
        public bool IsSearch
        {
            get { return _IsSearch; }
            set { _IsSearch = value; }
        }

        [ConfigXMLField("valueContainterType")]
        public string ValueContainterType
        {
            get { return _valueContainterType; }
            set { _valueContainterType = value; }
        }
        [ConfigXMLField("backColor")]
        public string BackColor
        {
            get { return _BackColor; }
            set { _BackColor = value; }
        }
        #endregion 
    }

	/// <summary>
	/// Adds writeDelay, which defaults to 0; everything else comes from ElementDefinition.
	/// </summary>
	[Serializable]
    public class CommandDefinition :ElementDefinition
    {
        protected int _WriteDelay;
        [ConfigXMLField("writeDelay")]
        public int WriteDelay
        {
            get { return _WriteDelay; }
            set { _WriteDelay = value; }
        }
    }

    /// <summary>
    /// TargetType has no ConfigXMLField tag, so it is not tied to any key.
    /// </summary>
    [Serializable]
    public class ElementTypeDefinition : ElementDefinition
    {
        public Type TargetType { get; set; }       
    }
}
