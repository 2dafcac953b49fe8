/*
 * Loads a device configuration file and builds lookup tables from it for HART commands and DD
 * items. Initialize registers the Devices include directory and loads the file at
 * ConfigurationPath. It then gathers DD item definitions and reads every command definition. In
 * each command, Request children become write parameter lists and Reply children become read
 * parameter lists, keyed by command name. Two maps also record which command carries each
 * parameter name. GetCommandByName resolves a command's type through typeSection, creates it by
 * reflection from the data source, definition, this configuration and channel, and initializes it;
 * Dispose empties these tables before the base disposes.
 */
using System.Collections.Generic;
using UIP.Configuration;
using UIP.Core;
using UIP.Common;
using System;
using System.Linq;
using System.Xml;
using UIP.Util;
namespace UIP.FDI
{
    /// <summary>
    /// Represents the hart configuration and provides Apis to read and write configuration xml
    /// </summary>
    public class DDConfiguration : UIP.Configuration.Configuration
    {
        /// <summary>
        /// Handed to every command built by GetCommandByName, which also reads its Channel there;
        /// the constructor does not check it for null.
        /// </summary>
        private FDIDataSource _DataSource;
        /// <summary>
        /// Must be set before Initialize, because Load reads the file from this path.
        /// </summary>
        public string ConfigurationPath { get; set; }


        /// <summary>
        /// Store all the hart commands as Dictionary with the command name as Key and HartCommandDefinition as Value.
        /// CommandDefinition can be used while creating an instance of hart command
        /// </summary>
        Dictionary<string, HartCommandDefinition> _CommandTagCollection = new Dictionary<string, HartCommandDefinition>();
        /// <summary>
        /// Holds the ReadCommandDictionary,key is hart command name with value as parameter list
        /// </summary>
        CommandDictionary _ReadCommandDictionary = new CommandDictionary();
        /// <summary>
        /// holds the WriteCommandDictionary,key is hart command name with value as parameter list
        /// </summary>
        CommandDictionary _WriteCommandDictionary = new CommandDictionary();
        /// <summary>
        /// Holds ReadParamCommandMap, Key is parameter name with value as Hart Command name
        /// </summary>
        ParameterCollection _ReadParamCmdMap = new ParameterCollection();
        /// <summary>
        /// Holds WriteParamCommandMap, Key is parameter name with value as Hart Command name
        /// </summary>
        ParameterCollection _WriteParamCmdMap = new ParameterCollection();
        /// <summary>
        /// RealTime DD Variables
        /// </summary>
        private DDItemCollection _DDItemCollection = new DDItemCollection();
        /// <summary>
        /// Get or Set the Collection of DDItems 
        /// </summary>
        public DDItemCollection DDItemCollection
        {
            get { return _DDItemCollection; }
            // Replacing the collection drops the items gathered by InitializeDDVars; Dispose
            // clears whichever instance is set at that time.
            set { _DDItemCollection = value; }
        }
        /// <summary>
        /// Index DD Variables
        /// </summary>
        private DDIndexItemCollection _DDIndexItemCollection = new DDIndexItemCollection();
        /// <summary>
        /// Get or Set the Collection of DDIndexItems
        /// </summary>
        public DDIndexItemCollection DDIndexItemCollection
        {
            get { return _DDIndexItemCollection; }
            // IsIndexItem searches whatever instance is set here, so a replacement changes its
            // answers.
            set { _DDIndexItemCollection = value; }
        }

        /// <summary>
        /// Constructor -initializes the configuration with the data source
        /// </summary>
        public DDConfiguration(FDIDataSource dataSource)
        {
            // Only the data source is stored here; no configuration is read until Initialize runs.
            _DataSource = dataSource;
        }

        /// <summary>
        /// Initialize this hart configuration instance
        /// </summary>
        public override void Initialize()
        {
            // Both table-building steps below read elements that exist only after Load. A second
            // call to Initialize adds the directory again and re-adds every command, and
            // Dictionary.Add throws on the repeated command names.
            _IncludeDirectoryCollection.Add(FDIApplication.GetAbsoultePath("\\Devices"));
            Load(ConfigurationPath);
            InitializeDDVars();
            InitializeHartVars();
        }

        /// <summary>
        /// Initialize the hart configuration with all hart commands defined in the configuration
        /// Initialize write and read dictionaries with the list of hart parameters associated with 
        /// corresponding improtant command.
        /// </summary>
        public void InitializeHartVars()
        {
            IConfigurationElement element = GetElement("commandSection");
            // With no command section the tables stay empty, so every later GetCommandByName logs
            // and returns null.
            if (element == null || element.Children.Count == 0)
            {
                Log.Error("HartConfiguration::Initialize: Command section is not defined in HART Configiuration Xml.");
                return;
            }
            foreach (IConfigurationElement definition in element.Children)
            {
                if (definition != null)
                {
                    AddCommandTag(definition);
                }
            }
        }

        /// <summary>
        /// Init up DD variables
        /// </summary>
        public void InitializeDDVars()
        {
            // The as cast treats an element that is not a Section the same as a missing one, and
            // no DD items are added.
            Section DDItemSection = GetElement("DDItemSection") as Section;
            if (DDItemSection != null)
            {
                // The typed foreach casts each child to DDItemDefinition, so a child of any other
                // type throws InvalidCastException.
                foreach (DDItemDefinition definition in DDItemSection.Children)
                {
                    if (definition != null)
                    {
                        _DDItemCollection.Add(definition);
                    }
                    // An index definition is also a DDItemDefinition, so it ends up in both
                    // collections.
                    if (definition is DDIndexItemDefinition)
                    {
                        _DDIndexItemCollection.Add(definition as DDIndexItemDefinition);
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the given dd item is an index item
        /// </summary>
        /// <param name="item">Name of the dd item</param>
        /// <returns></returns>
        public bool IsIndexItem(string item)
        {
            Guard.StringNotNullOrEmpty(item, "item");
            // A linear scan with exact, case-sensitive name equality: "Tag" does not match an
            // index item named "TAG".
            if (DDIndexItemCollection.Where(I => I.Name == item).FirstOrDefault() != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Extracts the command definition from configuration and adds it to collection
        /// </summary>
        /// <param name="commandDefinition">Hart Command definition in configuration</param>
        /// <returns></returns>
        private void AddCommandTag(IConfigurationElement commandDefinition)
        {
            if (commandDefinition == null)
            { 
                Log.Error("HartConfiguration::AddCommandTag:HART Command Definition is null"); 
                return; 
            }
            if (!(commandDefinition is HartCommandDefinition))
            {
                Log.Error(string.Format("HartConfiguration::AddCommandTag:Definition {0} is not HartCommandDefinition type", commandDefinition.Name));
                return;            
            }
            HartCommandDefinition hcd = commandDefinition as HartCommandDefinition;

            // Each child of a command is one transaction. Children holding a Request or Reply feed
            // the write and read tables; the rest are read as lists of error definitions.
            foreach (ConfigurationElement element in hcd.Children)
            {
                if(element != null)
                {
                    if (element.ContainsElement("Request") || 
                        element.ContainsElement("Reply"))
                    {
                        // Request parameters are what the host sends, so they are recorded as
                        // write parameters, while Reply parameters below are recorded as read
                        // parameters.
                        ConfigurationElement request = element.GetElement("Request") as ConfigurationElement;
                        if (request != null)
                        {
                            AddWriteCommandToDictionary(request.Children, hcd);
                        }
                        ConfigurationElement reply = element.GetElement("Reply") as ConfigurationElement;
                        if (reply != null)
                        {
                            AddReadCommandToDictionary(reply.Children, hcd);
                        }
                    }
                    else //error elements
                    {
                        foreach (IConfigurationElement item in element.Children)
                        {
                            // A child that is not an ErrorDefinition is skipped, and a repeated
                            // error code throws from Add on the status dictionary.
                            ErrorDefinition err = item as ErrorDefinition; if (err != null) { hcd.CommandStatus.Add(err.Code, err); }
                        }                    
                    }
                }
            }
            // The command is registered only after all its transactions are processed. A second
            // definition with the same name makes Dictionary.Add throw ArgumentException, after
            // its parameters were already mapped.
            _CommandTagCollection.Add(hcd.Name, hcd);
        }

        /// <summary>
        /// Builds a fresh Parameter from each HartParamDefinition under a Reply and maps it to the
        /// command name in _ReadParamCmdMap. The parameters are mapped even when the command is
        /// ReadWrite; only the command's read dictionary entry is skipped in that case.
        /// </summary>
        private void AddReadCommandToDictionary(ConfigurationElementCollection elementCollection, HartCommandDefinition commandDefintion)
        {
            // The list is created before the null check, so a null argument simply returns without
            // touching either table.
            List<IParameter> listParameter = new List<IParameter>();
            if (elementCollection == null || commandDefintion == null)
            {
                Log.Error("HartConfiguration::AddReadCommandToDictionary:Argument elementCollection is null or commandDefintion is null, failed to add command to Dictionary");
                return;
            }
            foreach (ConfigurationElement item in elementCollection)
            {
                if (item != null)
                {
                    HartParamDefinition param = item as HartParamDefinition;
                    if (param != null)
                    {
                        // Each call builds new Parameter objects copying Name, DataType, Length,
                        // Value, Group and Position, so no two commands share a parameter
                        // instance.
                        Parameter p = new Parameter(param.Name, param.DataType, param.Length)
                        {
                            Value = param.Value,
                            Group = param.Group,
                            Position = param.Position
                        };
                        listParameter.Add(p);
                        _ReadParamCmdMap.Add(p, commandDefintion.Name);
                    }
                }
            }
            // A command whose Access is exactly "ReadWrite" stays out of the read dictionary.
            // GetReadCommandNameForItem then moves past it while searching for a command that
            // carries the same parameter.
            if (commandDefintion.Access != "ReadWrite")
            {
                if (_ReadCommandDictionary.ContainsKey(commandDefintion.Name))
                {
                    // A later transaction of the same command replaces the earlier parameter list
                    // instead of merging with it.
                    _ReadCommandDictionary[commandDefintion.Name] = listParameter;
                }
                else
                {
                    _ReadCommandDictionary.Add(commandDefintion.Name, listParameter);
                }
            }
        }

        /// <summary>
        /// Mirrors the read version for Request parameters, but with no Access filter, so every
        /// command with a Request gets a write dictionary entry.
        /// </summary>
        private void AddWriteCommandToDictionary(ConfigurationElementCollection elementCollection, HartCommandDefinition commandDefintion)
        {
            List<IParameter> listParameter = new List<IParameter>();
            if (elementCollection == null || commandDefintion == null)
            {
                Log.Error("HartConfiguration::AddWriteCommandToDictionary:Argument elementCollection is null or commandDefinition is null, failed to add command to Dictionary");
                return;
            }
            foreach (ConfigurationElement item in elementCollection)
            {
                if (item != null)
                {
                    HartParamDefinition param = item as HartParamDefinition;
                    if (param != null)
                    {
                        Parameter p = new Parameter(param.Name, param.DataType, param.Length)
                        {
                            Value = param.Value,
                            Group = param.Group,
                            Position = param.Position
                        };
                        listParameter.Add(p);
                        _WriteParamCmdMap.Add(p, commandDefintion.Name);
                    }
                }
            }
            if (_WriteCommandDictionary.ContainsKey(commandDefintion.Name))
            {
                // As on the read side, the last transaction processed for a command sets its
                // stored list.
                _WriteCommandDictionary[commandDefintion.Name] = listParameter;
            }
            else
            {
                _WriteCommandDictionary.Add(commandDefintion.Name, listParameter);
            }
        }

        /// <summary>
        /// Resolves a command type name through the typeSection element's TypeDefinition. It
        /// returns null, after logging, when the section, entry or type string is missing.
        /// </summary>
        private Type GetCommandType(string commandTypeName)
        {
            Type type = null;
            Section typeSection = GetSection("typeSection");
            if (typeSection == null) 
            { 
                Log.Error(string.Format("HartConfiguration::GetCommandType:Failed to get CommandType, unable to retain type for command {0}", commandTypeName)); 
                return type; 
            }

            if (typeSection.ContainsElement(commandTypeName))
            {
                TypeDefinition typedefinition = typeSection.GetElement(commandTypeName) as TypeDefinition;
                if (typedefinition == null || typedefinition.Type == null)
                {
                    Log.Error(string.Format("HartConfiguration::GetCommandType:Failed to get CommandType, typeDefintion is empty for command {0}", commandTypeName));
                    return type;
                }
                // TypeLoader may still yield null, and GetCommandByName checks for that.
                type = TypeLoader.LoadType(typedefinition.Type);
            }
            else {
                Log.Error(string.Format("HartConfiguration::GetCommandType:Typesections doesn't have the command type : {0} ", commandTypeName));
            }
            return type;
        }

        /// <summary>
        /// Get the hart command instance of the type defined in Configuration with the command definition
        /// </summary>
        /// <param name="commandName">Name of the Hart Command Defined in Configuration</param>
        /// <returns>New instance of hart command object</returns>
        public HartCommand GetCommandByName(string commandName)
        {
            // Each call builds and initializes a new command instance; nothing is cached, so
            // callers own what they receive.
            HartCommand command = null;
            // A null commandName makes ContainsKey throw ArgumentNullException; an unknown name
            // logs and returns null.
            if (_CommandTagCollection.ContainsKey(commandName))
            {
                HartCommandDefinition hcd = _CommandTagCollection[commandName];
                if (string.IsNullOrEmpty(hcd.Type))
                {
                    Log.Error(string.Format("HartConfiguration::GetCommandByName:Command Type Value is not defined for the command {0}",commandName));
                    return command;
                }
                Type type = GetCommandType(hcd.Type);
                if (type == null)
                {
                    Log.Error(string.Format("HartConfiguration::GetCommandByName: Command Type is null for command {0}",commandName));
                    return command;
                }

                try
                {
                    // The command type needs a public constructor taking the data source,
                    // definition, configuration and channel in this order. A missing constructor
                    // or one that throws ends in the catch below and yields null.
                    object commandObj = Activator.CreateInstance(type, _DataSource, hcd, this, _DataSource.Channel);
                    if (commandObj != null && commandObj is HartCommand)
                    {
                        command = commandObj as HartCommand;
                        // A command whose Initialize fails, for example on an unparsable number,
                        // is discarded and null is returned.
                        if (!command.Initialize())
                        {
                            Log.Error(string.Format("HartConfiguration::GetCommandByName:Failed to initialize the command {0}",commandName));
                            return null;
                        }
                    }
                    else { Log.Error(string.Format("HartConfiguration::GetCommandByName:Created command instance of command {0} is not a HartCommmand", commandName)); }
                }
                catch (Exception ex)
                {
                    Log.Fatal(string.Format("HartConfiguration::GetCommandByName:Failed to create instance for Command {0}",commandName), ex);
                    command = null;
                }
            }
            else { Log.Error(string.Format("HartConfiguration::GetCommandByName:Command {0} is not defined or not available in CommanDictionary",commandName)); }
            return command;
        }

        /// <summary>
        /// Get the read command name for the given parameter item
        /// </summary>
        /// <param name="itemName">Process variable name</param>
        /// <returns>Hart Command name</returns>
        public string GetReadCommandNameForItem(string itemName)
        {
            // Scans every mapped read parameter with that name and stops at the first one whose
            // command is in the read dictionary. For example, if "PV" maps first to ReadWrite
            // command A and then to read command B, A is skipped and B is returned. If only
            // ReadWrite commands match, the last such name is returned; with no match the result
            // is empty.
            string commandName = string.Empty;
            foreach (IParameter param in _ReadParamCmdMap.Keys)
            {
                if (param !=null && param.Name.Equals(itemName))
                {
                    commandName = _ReadParamCmdMap[param];
                    if (_ReadCommandDictionary.ContainsKey(commandName))
                        break;
                }
            }
            return commandName;
        }

        /// <summary>
        /// Get the Write Command name for the given parameter item
        /// </summary>
        /// <param name="itemName">Process variable name</param>
        /// <returns>Hart Command name</returns>
        public string GetWriteCommandNameForItem(string itemName)
        {
            // Every write command is in the write dictionary, so the first command that maps this
            // parameter name is returned; with no match the result is empty.
            string commandName = string.Empty;
            foreach (IParameter param in _WriteParamCmdMap.Keys)
            {
                if (param != null && param.Name.Equals(itemName))
                {
                    commandName = _WriteParamCmdMap[param];
                    if (_WriteCommandDictionary.ContainsKey(commandName))
                        break;
                }
            }
            return commandName;
        }


        /// <summary>
        /// After this every table is null, so later calls such as GetCommandByName or
        /// GetReadCommandNameForItem throw NullReferenceException.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The DD item collections are cleared and nulled only when they hold items; empty ones
            // are left in place.
            if (_DDIndexItemCollection != null && _DDIndexItemCollection.Count > 0)
            {
                _DDIndexItemCollection.Clear();
                _DDIndexItemCollection = null;
            }
            if (_DDItemCollection != null && _DDItemCollection.Count > 0)
            {
                _DDItemCollection.Clear();
                _DDItemCollection = null;
            }
            if(_CommandTagCollection !=null)
            {
                _CommandTagCollection.Clear();
                _CommandTagCollection = null;
            }
            if(_ReadParamCmdMap !=null)
            {
                _ReadParamCmdMap.Dispose();
                _ReadParamCmdMap = null;
            }
            if(_WriteParamCmdMap !=null)
            {
                _WriteParamCmdMap.Dispose();
                _WriteParamCmdMap = null;
            }
            if(_ReadCommandDictionary !=null)
            {
                _ReadCommandDictionary.Dispose();
                _ReadCommandDictionary = null;
            }
            if(_WriteCommandDictionary !=null)
            {
                _WriteCommandDictionary.Dispose();
                _WriteCommandDictionary = null;
            }
            base.Dispose(disposing);
        }
    }
}
