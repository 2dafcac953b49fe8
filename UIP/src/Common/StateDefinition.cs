using System;
using System.Xml.Serialization;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// Base State class, can be extended
    /// </summary>
     [Serializable]
    public class StateDefinition:ElementDefinition
    {
         /// <summary>
         /// Both start false. The Mentioned flags tell an absent attribute apart from an explicit
         /// false.
         /// </summary>
         bool _Enabled =false;
         private bool _Visible = false;
         /// <summary>
         /// Empty, not null, when enableIf or visibleIf is absent.
         /// </summary>
         private string _enableIf = string.Empty;
         private string _visibleIf = string.Empty;

        ///<summary>
        /// Default constructor - marks visible and enabled as not mentioned
        ///</summary>
        public StateDefinition()
        {
            IsVisibleMentioned = false;
            IsEnableMentioned = false;
        }

        /// <summary>
        /// enabled property
        /// </summary>
        [ConfigXMLField("enabled")]
        public bool Enabled
        {
            get
            { return _Enabled; }
            // Every set marks the value as mentioned, including one made from code with false.
            set
            {
                this.IsEnableMentioned = true;
                _Enabled = value;
            }
        }

        /// <summary>
        /// returns true if enabled property is mentioned in configuration file
        /// </summary>
        public bool IsEnableMentioned { get; set; }

        /// <summary>
        /// Visible property
        /// </summary>
        [ConfigXMLField("visible")]
        public bool Visible
        {
            get
            { return _Visible; }
            // As with Enabled, any set marks Visible as mentioned, whatever the value.
            set
            { _Visible = value;
              IsVisibleMentioned = true;
            }
        }
        /// <summary>
        /// returns true if visible property is mentioned in configuration file
        /// </summary>
        public bool IsVisibleMentioned { get; set; }
        
        /// <summary>
        /// Control type to be created for this state.
        /// </summary>
        [ConfigXMLField("controlType")]
        public string ControlType { get; set; }

         /// <summary>
         ///  Property which specifies the data item value based on which the enabled state will be set.
         /// </summary>
        [ConfigXMLField("enableIf")]
        public string EnableIf
        {
            get { return _enableIf; }
            set { _enableIf = value; }
        }

        /// <summary>
        ///  Property which specifies the data item value based on which the visible state will be set
        /// </summary>
        [ConfigXMLField("visibleIf")]
        public string VisibleIf
        {
            get { return _visibleIf; }
            set { _visibleIf = value; }
        }
    }

     /// <summary>
     /// Control states
     /// </summary>
     [Serializable]
    public class ControlStateDefinition:StateDefinition
    {
    }
}
