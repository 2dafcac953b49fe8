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
}
