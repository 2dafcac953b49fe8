/*
 * Holds one alert action from configuration. ConfigXMLField maps Action, ButtonType and Visible to
 * the action, buttonType and visible fields. Text and Visibility have no such mapping.
 */
using UIP.Configuration;

namespace UIP.Common
{
    [System.Serializable]
    public class AlertActionDefinition : ElementDefinition
    {
        private string _buttonType;
        private string _text;
        private string _visibility;
        /// <summary>
        /// Starts true, so an action stays visible unless the configuration sets visible to false.
        /// </summary>
        bool _Visible = true;

        [ConfigXMLField("action")]
        public string Action
        {
            get; set;
        }

        [ConfigXMLField("buttonType")]
        public string ButtonType
        {
            get { return _buttonType; }
            set { _buttonType = value; }
        }


        [ConfigXMLField("visible")]
        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Visibility
        {
            get { return _visibility; }
            set { _visibility = value; }
        }
    }
}
