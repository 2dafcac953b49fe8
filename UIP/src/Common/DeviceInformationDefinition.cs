/*
 * Descriptive record for a device: small image and icon paths, version, device type code, vendor
 * code and name, and device type. All of them are plain tagged strings that stay null until set.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class DeviceInformationDefinition : ElementDefinition
    {
        [ConfigXMLField("smallImagePath")]
        public string SmallImagePath
        {
            get;
            set;
        }

        [ConfigXMLField("smallIconPath")]
        public string SmallIconPath
        {
            get;
            set;
        }

        /// <summary>
        /// Version is a free string here, with none of the integer min and max bounds that
        /// DeviceDefinition carries.
        /// </summary>
        [ConfigXMLField("version")]
        public string Version
        {
            get;
            set;
        }

        [ConfigXMLField("deviceTypeCode")]
        public string DeviceTypeCode
        {
            get;
            set;
        }

        [ConfigXMLField("vendorCode")]
        public string VendorCode
        {
            get;
            set;
        }
        [ConfigXMLField("vendorName")]
        public string VendorName
        {
            get;
            set;
        }
        [ConfigXMLField("deviceType")]
        public string DeviceType
        {
            get;
            set;
        }
    }
}
