/*
 * Describes one device as a string-keyed property bag inherited from NamedProperties, with typed
 * properties that read and write fixed keys such as "PORT", "HOST" and "VENDOR". Numbers are
 * stored as strings and converted again on every read, so bad or missing numeric text fails when
 * it is read, not when it is written. Split builds an instance from "key=value;" text, and the
 * static ToString writes one back in the same shape. Both constructors stamp the local host name
 * and a fresh UID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UIP.Util;
using System.Net;
namespace UIP.Common
{
    [Serializable]
    public class DeviceIdentity: NamedProperties
    {
        #region Constructors
        /// <summary>
        /// Each ';'-separated segment is split on '='. Segments without '=' are skipped, and only
        /// the text between the first and second '=' is kept, so "A=b=c" stores A as "b". A
        /// repeated key keeps its last value. Example: "PORT=COM3;;ADDRESS=5" gives PORT "COM3" and
        /// ADDRESS "5". Because the new instance is initialized first, HOST or UID pairs in the
        /// string replace the generated ones.
        /// </summary>
        public static DeviceIdentity Split(string connectionString)
        {
            Guard.ArgumentNotNullOrEmptyString(connectionString, "connectionString");
            var pairs = connectionString.Split(';');
            DeviceIdentity namedProperties = new DeviceIdentity();
            foreach (string pair in pairs)
            {
                var pairdata = pair.Split('=');
                if (pairdata != null && pairdata.Length > 1)
                {
                    namedProperties[pairdata[0]] = pairdata[1];
                }
            }

            return namedProperties;
        }

        public DeviceIdentity()
        {
            Initialize();
        }

        /// <summary>
        /// Dns.GetHostName gives the local machine name, so every new identity starts out tied to
        /// this host, and Guid.NewGuid gives it a distinct UID.
        /// </summary>
        private void Initialize() 
        {
            HostName = Dns.GetHostName();
            UID=  Guid.NewGuid();
        
        }


        /// <summary>
        /// Initialize runs after the base constructor, so its HOST and UID values replace any the
        /// dictionary supplied for those keys.
        /// </summary>
        public DeviceIdentity(IDictionary<string, string> dictionary)
            : base(dictionary)
        {
            Initialize();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Stored as text, so a value that does not parse comes back as Guid.Empty.
        /// </summary>
        public Guid UID
        {
            get { return GetValueAsGuid("UID"); }
            set { this["UID"] = value.ToString(); }
        }

        public string DeviceID
        {
            get { return GetFailSafeString("DeviceID"); }
            set { this["DeviceID"] = value; }
        }

        public string Port
        {
            get { return GetFailSafeString("PORT"); }
            set { this["PORT"] = value; }
        }

        public string HostName
        {
            get { return GetValueAsString("HOST"); }
            set { this["HOST"] = value; }
        }

        /// <summary>
        /// Convert.ToInt32 turns a null string into 0 and throws FormatException on non-numeric
        /// text; the other integer properties behave the same way.
        /// </summary>
        public int VendorCode
        {
            get { return GetValueAsInteger("VENDOR"); }
            set { this["VENDOR"] = Convert.ToString(value); }
        }

        public string DisplayName
        {
            get { return GetValueAsString("DisplayName"); }
            set { this["DisplayName"] = value; }
        }

        public string DeviceName
        {
            get { return GetFailSafeString("DEVICE_NAME"); }
            set { this["DEVICE_NAME"] = value; }
        }
        public string VendorName
        {
            get { return GetValueAsString("VENDOR_NAME"); }
            set { this["VENDOR_NAME"] = value; }
        }

        public int DeviceTypeCode
        {
            get { return GetValueAsInteger("DEVICE_TYPE_CODE"); }
            set { this["DEVICE_TYPE_CODE"] = Convert.ToString(value); }
        }

        public string DeviceTag
        {
            get { return GetFailSafeString("DEVICE_TAG"); }
            set { this["DEVICE_TAG"] = value; }
        }

        public int SoftwareRevision
        {
            get { return GetValueAsInteger("VERSION"); }
            set { this["VERSION"] = Convert.ToString(value); }
        }

        public string VersionText
        {
            get { return GetFailSafeString("VERSION_TEXT"); }
            set { this["VERSION_TEXT"] = value; }
        }

        public int BoardType
        {
            get { return GetValueAsInteger("BoardType"); }
            set { this["BoardType"] = Convert.ToString(value); }
        }

        public int Address
        {
            get { return GetValueAsInteger("ADDRESS"); }
            set { this["ADDRESS"] = Convert.ToString(value); }
        }

        public string ConnectionType
        {
            get { return GetFailSafeString("CONNECTION_TYPE"); }
            set { this["CONNECTION_TYPE"] = value; }
        }

        public string DeviceModel
        {
            get { return GetFailSafeString("DeviceModel"); }
            set { this["DeviceModel"] = value; }
        }
        public string DeviceType
        {
            get { return GetFailSafeString("DeviceType"); }
            set { this["DeviceType"] = value; }
        }

        /// <summary>
        /// Address and DeviceTypeCode are left out when they equal -1. Example: Address 5,
        /// DeviceTag "TT101", DeviceTypeCode 12 and DeviceModel "X" give "005: TT101, 12 (X)"; with
        /// Address -1 and an empty model the result is "TT101, 12".
        /// </summary>
        public string Text
        {
            get
            {
                string text = string.Empty;
                text = text + ((Address == -1) ? string.Empty : Address.ToString("000"));
                text = text + ((Address == -1) ? string.Empty : ": ");
                text = text + DeviceTag.ToString();
                text = text + ((DeviceTypeCode == -1) ? string.Empty : ", ");
                text = text + ((DeviceTypeCode == -1) ? string.Empty : DeviceTypeCode.ToString());

                if (!string.IsNullOrWhiteSpace(DeviceModel))
                {
                    text = text + " (" + DeviceModel.ToString() + ")";
                }

                return text;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Writes every entry as key=value followed by ';', including the last one. Split can read
        /// the result back as long as no key or value contains ';' or '='.
        /// </summary>
        public static string ToString(DeviceIdentity namedProperties)
        {
            Guard.CollectionNotNullOrEmpty(namedProperties, "namedProperties");
            StringBuilder buf = new StringBuilder();
            var dictionaryEnumerator = namedProperties.GetEnumerator();
            while (dictionaryEnumerator.MoveNext())
            {
                buf.Append(dictionaryEnumerator.Current.Key);
                buf.Append("=");
                buf.Append(dictionaryEnumerator.Current.Value);
                buf.Append(";");
            }
            return buf.ToString();
        }

        public int GetValueAsInteger(string key) { return Convert.ToInt32(this[key]); }

        public bool GetValueAsBoolean(string key) { return Convert.ToBoolean(this[key]); }

        public string GetValueAsString(string key) { return Convert.ToString(this[key]); }

        /// <summary>
        /// When TryParse fails, gid is left at Guid.Empty, and that value is returned.
        /// </summary>
        public Guid GetValueAsGuid(string key)
        {
            bool r;
            Guid gid;
            r = Guid.TryParse(this[key], out gid);
            return gid;
        }
        #endregion
    }
}
