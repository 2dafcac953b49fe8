using UIP.Configuration;

namespace UIP.Common
{
    using System;

    [Serializable]
    public  class ControlContainerDefinition : ControlDefinition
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
