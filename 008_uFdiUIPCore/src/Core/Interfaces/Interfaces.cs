using System;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.DataAccess;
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
    /// A protocol's command configuration: which command carries an item, the commands
    /// themselves, and the parameters of a command's transactions.
    /// </summary>
    public interface ICommandConfiguration
    {
        /// <summary>
        /// A new, initialized instance of the named command, or null.
        /// </summary>
        ICommand GetCommand(string commandName);

        /// <summary>
        /// A new, initialized instance of the command with that number, or null.
        /// </summary>
        ICommand GetCommandByNumber(string commandNumber);

        /// <summary>
        /// The name of the command that carries the item for the operation; empty or null when
        /// none does.
        /// </summary>
        string GetCommandNameByItem(string itemName, Operations operation);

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
