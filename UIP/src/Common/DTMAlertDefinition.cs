/*
 * Configuration record for a DTM alert, holding its alert code, resolution text, image source and
 * additional-info widget name. ConfigXMLField maps each of these to a configuration field of the
 * given name.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// DTMAlertDefinition
    /// </summary>
    /// <remarks>
    /// <para>Definition for DTMAlert</para>
    /// </remarks>
    /// <seealso cref="DTMAlertGroupDefinition"/>
    [Serializable]
    public class DTMAlertDefinition : ElementDefinition
    {
        /// <summary>
        /// All four fields start as string.Empty, so a value the configuration omits reads as an
        /// empty string, not null.
        /// </summary>
        string _alertCode = string.Empty;
        string _resolution = string.Empty;
        string _imageSource = string.Empty;
        string _additionalInfoWidget = string.Empty;

        [ConfigXMLField("resolution")]
        public string Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        [ConfigXMLField("alertCode")]
        public string AlertCode
        {
            get
            {
                return _alertCode;
            }

            set
            {
                _alertCode = value;
            }
        }

        [ConfigXMLField("additionalInfoWidget")]
        public string AdditionalInfoWidget
        {
            get { return _additionalInfoWidget; }
            set { _additionalInfoWidget = value; }
        }

        /// <summary>
        /// The property is named ImageSource, but its configuration field is imgSource, so
        /// configuration entries must use the shorter name.
        /// </summary>
        [ConfigXMLField("imgSource")]
        public string ImageSource
        {
            get { return _imageSource; }
            set { _imageSource = value; }
        }

    }
}
