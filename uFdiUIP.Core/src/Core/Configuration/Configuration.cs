using System;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Log;
using UIP.Configuration;

namespace uFdiUIP.Core.Configuration
{
    /// <summary>
    /// An element of a uFdiUIP configuration: UIP's ElementDefinition (name, type, value, data
    /// type, children), created by UIP's parser for the element types the file registers.
    /// </summary>
    [Serializable]
    public class ConfigurationElement : ElementDefinition
    {
    }

    /// <summary>
    /// A configuration file read by UIP's parser (UIP.Configuration.Configuration.Load), with the
    /// logger and type loader of the data source that owns it.
    /// </summary>
    public abstract class Configuration : global::UIP.Configuration.Configuration
    {
        protected ILogger _Log;
        protected ITypeLoader _TypeLoader;

        protected Configuration(ITypeLoader typeLoader, ILogger logger)
        {
            _TypeLoader = typeLoader;
            _Log = logger;
        }
    }

    /// <summary>
    /// A device variable: its data type name (a UIP.Common.DataType name such as "Float"), its
    /// length in bytes, and an optional scaling applied to values read from the device: the
    /// operation Addition, Subtraction, Multiplication or Division with scalingFactor.
    /// </summary>
    [Serializable]
    public class VariableDefinition : ConfigurationElement
    {
        [ConfigXMLField("length")]
        public int Length { get; set; }

        [ConfigXMLField("scalingFactor")]
        public string ScalingFactor { get; set; }

        [ConfigXMLField("operation")]
        public string Operation { get; set; }
    }

    /// <summary>
    /// The device's variables, from the "variableSection" of a configuration file.
    /// </summary>
    public class FDADeviceConfiguration : Configuration
    {
        private const string VariableSection = "variableSection";

        public FDADeviceConfiguration(ITypeLoader typeLoader, ILogger logger)
            : base(typeLoader, logger)
        {
        }

        /// <summary>
        /// The variable of that name, or null when there is none.
        /// </summary>
        public VariableDefinition GetVariableDefinition(string name)
        {
            Section section = GetSection(VariableSection);
            if (section == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            return section.GetElement(name) as VariableDefinition;
        }
    }
}
