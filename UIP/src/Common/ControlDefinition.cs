using UIP.Configuration;

namespace UIP.Common
{
    using System;

    /// <summary>
    /// Base of every control element of the UI configuration. Each member is filled from the XML
    /// attribute named in its ConfigXMLField.
    /// </summary>
    [Serializable]
    public class ControlDefinition : ElementDefinition
    {
        /// <summary>
        /// -1 marks a width or position that the configuration did not set.
        /// </summary>
        protected int _Width = -1;
        protected int _left = -1;
        protected int _top = -1;
        private int _MinWidth = -1;

        /// <summary>
        /// A control is enabled and visible, and spans one grid column, unless configured
        /// otherwise.
        /// </summary>
        private bool _Enabled = true;
        private bool _Visible = true;
        private int _Span = 1;

        [ConfigXMLField("width")]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        [ConfigXMLField("left")]
        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }

        [ConfigXMLField("top")]
        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        [ConfigXMLField("enableIf")]
        public string EnableIf { get; set; }

        [ConfigXMLField("visibleIf")]
        public string VisibleIf { get; set; }

        [ConfigXMLField("action")]
        public virtual string Action { get; set; }

        [ConfigXMLField("defaultValue")]
        public string DefaultValue { get; set; }

        [ConfigXMLField("showUnit")]
        public bool ShowUnit { get; set; }

        [ConfigXMLField("navigationEvent")]
        public bool NavigationEvent { get; set; }

        [ConfigXMLField("enabled")]
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        [ConfigXMLField("visible")]
        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        [ConfigXMLField("minWidth")]
        public virtual int MinWidth
        {
            get { return _MinWidth; }
            set { _MinWidth = value; }
        }

        /// <summary>
        /// "left,top,right,bottom", as the controls split it.
        /// </summary>
        [ConfigXMLField("margin")]
        public virtual string Margin { get; set; }

        [ConfigXMLField("horizontalAlignment")]
        public virtual string HorizontalAlignment { get; set; }

        [ConfigXMLField("verticalAlignment")]
        public string VerticalAlignment { get; set; }

        [ConfigXMLField("textAlignment")]
        public string TextAlignment { get; set; }

        /// <summary>
        /// Any text BrushConverter accepts, such as "Red" or "#FF0000".
        /// </summary>
        [ConfigXMLField("background")]
        public string Background { get; set; }

        [ConfigXMLField("bold")]
        public bool Bold { get; set; }

        /// <summary>
        /// Names of the data items the control shows: its value, its unit and its label.
        /// </summary>
        [ConfigXMLField("dataItem")]
        public string DataItem { get; set; }

        [ConfigXMLField("unitItem")]
        public string UnitItem { get; set; }

        [ConfigXMLField("labelItem")]
        public string LabelItem { get; set; }

        /// <summary>
        /// Resource key put before the label, joined by Delimiter.
        /// </summary>
        [ConfigXMLField("prefixLabel")]
        public string PrefixLabel { get; set; }

        [ConfigXMLField("delimiter")]
        public string Delimiter { get; set; }

        /// <summary>
        /// Number of four-space indents before the label.
        /// </summary>
        [ConfigXMLField("tabIndent")]
        public int TabIndent { get; set; }

        /// <summary>
        /// Grid placement: Prepend empty columns, the control over Span columns, then Append empty
        /// columns; IsLast ends the row.
        /// </summary>
        [ConfigXMLField("span")]
        public int Span
        {
            get { return _Span; }
            set { _Span = value; }
        }

        [ConfigXMLField("prepend")]
        public int Prepend { get; set; }

        [ConfigXMLField("append")]
        public int Append { get; set; }

        [ConfigXMLField("isLast")]
        public bool IsLast { get; set; }

        [ConfigXMLField("scroll")]
        public bool Scroll { get; set; }

        [ConfigXMLField("isDynamic")]
        public bool IsDynamic { get; set; }

        /// <summary>
        /// The user's choice is written to the device at once.
        /// </summary>
        [ConfigXMLField("autoWrite")]
        public bool AutoWrite { get; set; }
    }

    [Serializable]
    public  class ControlContainerDefinition : ControlDefinition
    {
    }

    [Serializable]
    public class LayoutDefinition : ControlContainerDefinition
    {
    }

    [Serializable]
    public class GridWidgetDefinition : WidgetDefinition
    {
        public GridWidgetDefinition()
        {
            // BrickSize is 20 for every new grid widget until brickSize is assigned.
            BrickSize = 20;
        }
        [ConfigXMLField("brickSize")]
        public int BrickSize { get; set; }
    }

    [Serializable]
    public class GroupBoxDefinition : ControlContainerDefinition
    {

    }



    [Serializable]
    public class StatusWidgetDefinition : WidgetDefinition
    {
        string _templateType;

        [ConfigXMLField("templateType")]
        public string TemplateType { get { return _templateType; } set { _templateType = value; } }

    }

	[Serializable]
	public class StatusItemDefinition : ElementDefinition
	{
        /// <summary>
        /// Only these two start as empty strings. Every other image, label and name field below
        /// starts null until assigned.
        /// </summary>
        string _resolution = string.Empty;
        string _relationalItemName = string.Empty;
        string _trueImage;
        string _truePrefixImage;
        string _trueSufixImage;
        string _falseImage;
        string _falsePrefixImage;
        string _falseSufixImage;
        string _falseLabel;
        string _trueLabel;
        string _variableName;
        string _statusName;

        [ConfigXMLField("resolution")]
        public string Resolution { get { return _resolution; } set { _resolution = value; } }

        [ConfigXMLField("relationalItemName")]
        public string RelationalItemName { get { return _relationalItemName; } set { _relationalItemName = value; } }
        
        [ConfigXMLField("onTrueImage")]
        public string TrueImage { get { return _trueImage; } set { _trueImage = value; } }

        [ConfigXMLField("onTruePrefixImage")]
        public string TruePrefixImage { get { return _truePrefixImage; } set { _truePrefixImage = value; } }

        [ConfigXMLField("onTrueSufixImage")]
        public string TrueSufixImage { get { return _trueSufixImage; } set { _trueSufixImage = value; } }

        [ConfigXMLField("onFalseImage")]
        public string FalseImage { get { return _falseImage; } set { _falseImage = value; } }

        [ConfigXMLField("onFalsePrefixImage")]
        public string FalsePrefixImage { get { return _falsePrefixImage; } set { _falsePrefixImage = value; } }

        [ConfigXMLField("onFalseSufixImage")]
        public string FalseSufixImage { get { return _falseSufixImage; } set { _falseSufixImage = value; } }

        [ConfigXMLField("onFalseLabel")]
        public string FalseLabel { get { return _falseLabel; } set { _falseLabel = value; } }

        [ConfigXMLField("onTrueLabel")]
        public string TrueLabel { get { return _trueLabel; } set { _trueLabel = value; } }
        
        [ConfigXMLField("variableName")]
        public string VariableName { get { return _variableName; } set { _variableName = value; } }

        [ConfigXMLField("statusName")]
        public string StatusName { get { return _statusName; } set { _statusName = value; } }

	}

    [Serializable]
    public class DependentItemDefinition : ControlDefinition
    {
        public DependentItemDefinition()
        {
            // Fixes the type name for every dependent item.
            TypeOf = "DependentItem";
        }
    }

    [Serializable]
    public class ViewDefinition : LayoutDefinition
    {
        public ViewDefinition()
        {
            // Every view starts with the name "View" until another name is assigned.
            Name = "View";
        }
    }

    [Serializable]
    public class BorderLayoutDefinition : LayoutDefinition
    {
        public BorderLayoutDefinition()
        {
            // TypeOf is set to "GroupLayout" rather than a name taken from the class, so code
            // matching on TypeOf sees that value.
            TypeOf = "GroupLayout";
        }
    }

    /// <summary>
    /// A group box or expander around the layout's children, headed by the translated Label.
    /// </summary>
    [Serializable]
    public class GroupLayoutDefinition : LayoutDefinition
    {
    }

    /// <summary>
    /// Children placed left to right in ColumnCount columns; a child's IsLast ends the row.
    /// </summary>
    [Serializable]
    public class GridDefinition : LayoutDefinition
    {
        [ConfigXMLField("columnCount")]
        public int ColumnCount { get; set; }
    }

    /// <summary>
    /// Children stacked in one direction: "horizontal" (any case) or, for any other value,
    /// vertical.
    /// </summary>
    [Serializable]
    public class StackLayoutDefinition : LayoutDefinition
    {
        [ConfigXMLField("orientation")]
        public string Orientation { get; set; }
    }
}
