using System;
using uFdiUIP.DataTypes;
using UIP.Configuration;

namespace uFdiUIP.Core.Interfaces
{
    /// <summary>
    /// Loads a type by its "TypeName, AssemblyName" text; null when it cannot be found.
    /// </summary>
    public interface ITypeLoader
    {
        Type LoadType(string typeName);
    }

    /// <summary>
    /// A protocol's command configuration: the parameters of a command's transactions.
    /// </summary>
    public interface ICommandConfiguration
    {
        /// <summary>
        /// The parameters of the transaction's request; null when the definition is broken.
        /// </summary>
        DpiList<Parameter> GetRequestParameters(IConfigurationElement transaction);

        /// <summary>
        /// The parameters of the transaction's reply; null when the definition is broken.
        /// </summary>
        DpiList<Parameter> GetReplyParameters(IConfigurationElement transaction);

        /// <summary>
        /// The items that describe the device's configuration, or null.
        /// </summary>
        DpiList<ReadSpecifier> GetDeviceConfigurationParameters();
    }
}
