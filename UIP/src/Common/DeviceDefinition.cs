/*
 * Device definition combining descriptive fields (type, versions, vendor, bus category and image
 * paths) with typed access to child elements. DataSources and the server, client and UI device
 * accessors each call ContainsElement with a fixed child name before GetElement, then cast with
 * as. A missing child and a child of another type therefore both give null. GetDataSource goes one
 * level deeper, first through DataSources and then by the requested name.
 */
using System;
using UIP.Configuration;
using UIP.Util;

namespace UIP.Common
{
    [Serializable]

    public class DeviceDefinition : ElementDefinition
    {
        public DeviceDefinition()
        {
            // Simulation is on by default, so a definition never given a simulation value stays
            // simulated.
            IsSimulation = true;
        }

        [ConfigXMLField("deviceType")]
        public String DeviceType
        {
            get;
            set;
        }

        [ConfigXMLField("simulation")]
        public Boolean IsSimulation
        {
            get;
            set;
        }

        /// <summary>
        /// MinVersion and MaxVersion are integers that default to 0, while Version is a free
        /// string; nothing here checks that Version lies between them or that min is not above max.
        /// </summary>
        [ConfigXMLField("minVersion")]
        public int MinVersion
        {
            get;
            set;
        }

        [ConfigXMLField("maxVersion")]
        public int MaxVersion
        {
            get;
            set;
        }

        [ConfigXMLField("version")]
        public String Version
        {
            get;
            set;
        }

        [ConfigXMLField("vendorCode")]
        public String VendorCode
        {
            get;
            set;
        }

        [ConfigXMLField("deviceTypeCode")]
        public String DeviceTypeCode
        {
            get;
            set;
        }

        [ConfigXMLField("iconPath")]
        public String IconPath
        {
            get;
            set;
        }

        [ConfigXMLField("smallImagePath")]
        public String SmallImagePath
        {
            get;
            set;
        }

        [ConfigXMLField("mediumImagePath")]
        public String MediumImagePath
        {
            get;
            set;
        }

        [ConfigXMLField("imagePath")]
        public String ImagePath
        {
            get;
            set;
        }

        [ConfigXMLField("vendor")]
        public String Vendor
        {
            get;
            set;
        }


        [ConfigXMLField("busCategory")]
        public String BusCategory
        {
            get;
            set;
        }

        [ConfigXMLField("busCategoryName")]
        public String BusCategoryName
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only and untagged; it resolves the child named "DataSources" on every read.
        /// </summary>
        public DataSourcesDefinition DataSources
        {
            get
            {
                // The presence check keeps GetElement from being called for an absent name, and
                // the as cast turns a child of another type into null.
                if (ContainsElement("DataSources"))
                {
                    return GetElement("DataSources") as DataSourcesDefinition;
                }
                else
                {
                    return null;
                }
            }
        }

        public DataSourceDefinition GetDataSource(String name)
        {
            // The name goes to Guard before any lookup, so argument validation comes first.
            Guard.ArgumentNotNullOrEmptyString(name, "name");
            // Read once into a local so the property's lookup runs a single time.
            DataSourcesDefinition dataSources = DataSources;
            // Returns null when the device has no DataSources child, when that child lacks the
            // name, or when the named child is not a DataSourceDefinition.
            if (dataSources != null && dataSources.ContainsElement(name))
            {
                return dataSources.GetElement(name) as DataSourceDefinition;
            }
            return null;
        }

        /// <summary>
        /// Same pattern for the child named "ServerDevice"; callers must use the property name
        /// exactly as it is spelled.
        /// </summary>
        public ServerDeviceDefinition SeverDeviceDefinition
        {
            get
            {
                if (ContainsElement("ServerDevice"))
                {
                    return GetElement("ServerDevice") as ServerDeviceDefinition;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same pattern for the child named "ClientDevice".
        /// </summary>
        public ClientDeviceDefinition ClientDeviceDefinition
        {
            get
            {
                if (ContainsElement("ClientDevice"))
                {
                    return GetElement("ClientDevice") as ClientDeviceDefinition;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same pattern for the child named "UIDevice".
        /// </summary>
        public UIDeviceDefinition UIDeviceDefinition
        {
            get
            {
                if (ContainsElement("UIDevice"))
                {
                    return GetElement("UIDevice") as UIDeviceDefinition;
                }
                else
                {
                    return null;
                }
            }
        }
        
    }
}
