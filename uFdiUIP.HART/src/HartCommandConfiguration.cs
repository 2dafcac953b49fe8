/*
 * Turns a HART configuration, read through the base Configuration class, into runnable command
 * objects and their parameter lists. Initialize must run first. It indexes every
 * HartCommandDefinition under "commandSection" by name and attaches its ErrorDefinition status
 * entries, and every later lookup reads that index. GetCommand and GetCommandByNumber resolve a
 * definition's Type through "typeSection" and the type loader. They then build and initialize a
 * new HartCommand on each call, handing it the data source, the definition, this configuration and
 * the logger. GetCommandNameByItem searches transactions for an item name and uses a priority map
 * kept on the instance to choose between commands, while GetRequestParameters and
 * GetReplyParameters turn a transaction's Request or Reply children into HartParameter lists typed
 * and sized from the device's variable definitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uFdiUIP.Core;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Configuration;
using uFdiUIP.Core.DataAccess;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.Util;
using uFdiUIP.DataTypes;

namespace uFdiUIP.HART
{
    /// <summary>
    /// Logging goes through _Log and type loading through _TypeLoader, both inherited from the base
    /// class, which receives them from the constructor arguments.
    /// </summary>
    public class HartCommandConfiguration : Configuration, ICommandConfiguration
    {
        /// <summary>
        /// Handed unchanged to the constructor of every command created here; this class does not
        /// read it itself.
        /// </summary>
        private IDataSource _DataSource = null;
        /// <summary>
        /// Supplies the DataType and Length of each request or reply parameter, looked up by the
        /// parameter's name.
        /// </summary>
        private FDADeviceConfiguration _FdaDeviceConfiguration;
        /// <summary>
        /// Command definitions keyed by their element name. Only Initialize fills it, and when two
        /// definitions share a name the first one is kept.
        /// </summary>
        private Dictionary<string, HartCommandDefinition> _CommandTagCollection;
        /// <summary>
        /// Maps a command name to the priority-bearing parameter definition found for the item
        /// being searched. It is cleared at the start of each GetCommandNameByItem call, so its
        /// content only has meaning during that call.
        /// </summary>
        private Dictionary<string, IConfigurationElement> _PriorityMap ;

        /// <summary>
        /// Both maps start empty, so lookups made before Initialize find no command and log an
        /// error.
        /// </summary>
        public HartCommandConfiguration(IDataSource dataSource, FDADeviceConfiguration fdaConfiguration, ITypeLoader typeLoader, ILogger logger)
            : base(typeLoader, logger)
        {
            _DataSource = dataSource;
            _FdaDeviceConfiguration = fdaConfiguration;
            _CommandTagCollection = new Dictionary<string, HartCommandDefinition>();
            _PriorityMap = new Dictionary<string, IConfigurationElement>();
        }

        public override void Initialize()
        {
             //Loading the command sections
             IConfigurationElement cmdSection = GetElement("commandSection");
            // Without a command section nothing is indexed, and every later lookup fails with a
            // logged error rather than an exception.
            if (cmdSection == null || cmdSection.Children.Count == 0)
            {
                _Log.Error("HartConfiguration::Initialize: Command section is not defined in HART Configiuration Xml.", LogType.FILE);
                return;
            }

            // Loop to enumerate commands
            foreach (IConfigurationElement childElement in cmdSection.Children)
            {
                if (childElement == null)
                {
                    continue;
                }

                if (!(childElement is HartCommandDefinition))
                {
                    _Log.Error(string.Format("HartCommandConfiguration::Initialize:Definition {0} is not HartCommandDefinition type", childElement.Name), LogType.FILE);
                    continue;
                }

                HartCommandDefinition cmdDefinition = childElement as HartCommandDefinition;
                // A command's children are either transactions, which carry a Request or Reply, or
                // status groups; only the groups add to CommandStatus.
                foreach (ConfigurationElement commandStatus in cmdDefinition.Children)
                {
                    if (commandStatus == null)
                    {
                        continue;
                    }

                    // Transactions stay in the tree untouched; GetCommandNameByItem and the
                    // parameter readers walk them later.
                    if (commandStatus.ContainsElement("Request") || commandStatus.ContainsElement("Reply"))
                    {
                        continue;
                    }

                    foreach (IConfigurationElement status in commandStatus.Children)
                    {
                        // A child that is not an ErrorDefinition is skipped.
                        ErrorDefinition errDefinition = status as ErrorDefinition;
                        if (errDefinition == null)
                        {
                            continue;
                        }

                        // Status entries are appended in configuration order, gathered across all
                        // status groups of the command.
                        cmdDefinition.CommandStatus.Add(errDefinition);
                    }
                }

                // With a duplicate name the first definition stays indexed; the later one still
                // gets its statuses added to its own CommandStatus but cannot be reached by name.
                if (!_CommandTagCollection.ContainsKey(childElement.Name))
                {
                    _CommandTagCollection?.Add(childElement.Name, cmdDefinition);
                }
            }
        }

        /// <summary>
        /// Builds a fresh command for the named definition on every call; nothing is cached, so two
        /// calls return two separate instances.
        /// </summary>
        public ICommand GetCommand(string commandName)
        {
            if (string.IsNullOrEmpty(commandName))
            {
                _Log.Error("HartCommandConfiguration::GetCommand:Failed to get Command instance, Argument is invalid or null", LogType.FILE);
                return null;
            }

            // Names are matched with the dictionary's default comparison, which is exact and
            // case-sensitive.
            if (!_CommandTagCollection.ContainsKey(commandName))
            {
                _Log.Error("HartCommandConfiguration::GetCommand:Failed to get Command instance, Command is not defined", LogType.FILE);
                return null;
            }

            HartCommandDefinition cmdDefinition = _CommandTagCollection[commandName];
            if (string.IsNullOrEmpty(cmdDefinition.Type))
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Command Type Value is not defined for the command {0}", commandName), LogType.FILE);
                return null;
            }

            //To find the command type
            Type cmdType = GetCommandType(cmdDefinition.Type);
            if (cmdType == null)
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommand: Command Type is null for command {0}", commandName), LogType.FILE);
                return null;
            }

            HartCommand cmdInstance = null;
            //Creating the command instance with the arguments data source object, hartcmd defintion, this configuration and the logger
            try
            {
                // The command class needs a public constructor whose parameters accept these four
                // arguments in this order; if none matches, CreateInstance throws and the catch
                // below turns that into a null result.
                object instance = Activator.CreateInstance(cmdType, new object[] { _DataSource, cmdDefinition, this, _Log });
                if (instance == null || !(instance is HartCommand))
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Created command instance of command {0} is not a HartCommmand", commandName), LogType.FILE);
                    return null;
                }

                cmdInstance = instance as HartCommand;
                // A command that fails its own Initialize is discarded, so this method only
                // returns initialized commands or null.
                bool isSuccess = cmdInstance.Initialize();
                if (!isSuccess)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Failed to initialize the command {0}", commandName), LogType.FILE);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from construction or from the command's Initialize are logged with
                // the command name and produce null instead of propagating.
                _Log.Exception(string.Format("HartCommandConfiguration::GetCommand:Failed to create instance for Command {0}", commandName), ex, LogType.FILE);
                cmdInstance = null;
            }

            return cmdInstance;

        }

        /// <summary>
        /// Follows the same creation path as GetCommand, but finds the definition by its Number
        /// text instead of by its name.
        /// </summary>
        public ICommand GetCommandByNumber(string commandNumber)
        {
            if (string.IsNullOrEmpty(commandNumber))
            {
                _Log.Error("HartCommandConfiguration::GetCommandByNumber:Failed to get Command instance, Argument is invalid or null", LogType.FILE);
                return null;
            }

            // The number is matched by its text. For example, "3" finds command 3 but
            // "03" does not. When several definitions share a number, the first one enumerated is
            // used.
            HartCommandDefinition cmdDefinition = _CommandTagCollection?.Values?.Where(D => D.Number.Equals(commandNumber)).FirstOrDefault();
            if (cmdDefinition == null)
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandByNumber:Failed to get Command instance, Command Number {0} is not defined", commandNumber), LogType.FILE);
                return null;
            }

            if (string.IsNullOrEmpty(cmdDefinition.Type))
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandByNumber:Command Type Value is not defined for the command {0}", commandNumber), LogType.FILE);
                return null;
            }

            //To find the command type
            Type cmdType = GetCommandType(cmdDefinition.Type);
            if (cmdType == null)
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandByNumber: Command Type is null for command {0}", commandNumber), LogType.FILE);
                return null;
            }


            HartCommand cmdInstance = null;
            //Creating the command instance with the arguments data source object, hartcmd defintion, this configuration and the logger
            try
            {
                // Needs the same four-argument constructor as GetCommand; a mismatch ends in the
                // catch below and a null result.
                object instance = Activator.CreateInstance(cmdType, new object[] { _DataSource, cmdDefinition, this, _Log });
                if (instance == null || !(instance is HartCommand))
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Created command instance of command {0} is not a HartCommmand", commandNumber), LogType.FILE);
                    return null;
                }

                cmdInstance = instance as HartCommand;
                bool isSuccess = cmdInstance.Initialize();
                if (!isSuccess)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Failed to initialize the command {0}", commandNumber), LogType.FILE);
                    return null;
                }
            }
            catch (Exception ex)
            {
                _Log.Exception(string.Format("HartCommandConfiguration::GetCommand:Failed to create instance for Command {0}", commandNumber), ex, LogType.FILE);
                cmdInstance = null;
            }

            return cmdInstance;

        }

        /// <summary>
        /// Finds the command of the given operation that covers an item. It returns null for an
        /// empty item name and an empty string when no command matches.
        /// </summary>
        public string GetCommandNameByItem(string itemName, Operations operation)
        {
            if (string.IsNullOrEmpty(itemName))
            {
                _Log.Error("HartCommandConfiguration::GetCommandNameByItem:Failed to get the CommandName, Input Argument is null or invalid", LogType.FILE);
                return null;
            }

            if (_CommandTagCollection == null)
            {
                _Log.Error("HartCommandConfiguration::GetCommandNameByItem:Failed to get the CommandName, Command Tag Collection is null", LogType.FILE);
                return null;
            }
            string cmdNameByItem = string.Empty;
            // The map is rebuilt from nothing on each call, so priorities recorded for an earlier
            // item cannot leak into this result.
            _PriorityMap.Clear();
            foreach (string key in _CommandTagCollection.Keys.ToList())
            {
                if (string.IsNullOrEmpty(key))
                {
                    continue;

                }
                HartCommandDefinition cmdDefinition = _CommandTagCollection[key];
                if (cmdDefinition == null || cmdDefinition.Children == null)
                {
                    continue;
                }

                // The enum value is compared through its description text against the definition's
                // Operation string, so only an exact text match is considered.
                if (!cmdDefinition.Operation.Equals(operation.GetEnumDescription()))
                {
                    continue;
                }

                foreach (IConfigurationElement transaction in cmdDefinition.Children)
                {
                    if (transaction == null)
                    {
                        continue;
                    }
                    //If Valid transaction then break the loop and assign the cmdname
                    if (IsValidTransaction(itemName, cmdDefinition.Name, transaction))
                    {
                        // Once any command has recorded a priority entry, plain matches found
                        // afterwards are ignored and the choice is made by priority. Example:
                        // command A lists "PV" in its Request with priority "2", and command B,
                        // enumerated after A, lists "PV" without one. A goes into the map, B's
                        // match is skipped here, and A is returned. If B is enumerated first, B
                        // matches while the map is still empty and is returned at once.
                        if (_PriorityMap.Count > 0)
                        {
                            continue;
                        }
                        cmdNameByItem = key;
                        break;
                    }
                }

                // An accepted plain match ends the outer loop as well, so no further commands are
                // scanned.
                if(!string.IsNullOrEmpty(cmdNameByItem))
                {
                    break;
                }


            }

            // The map can only be non-empty when no plain match was accepted, because accepting
            // one needs an empty map and stops both loops; the priority choice is then the only
            // result.
            if(_PriorityMap.Count > 0)
            {
                cmdNameByItem = GetCommandNameBasedOnPriority();
            }
            return cmdNameByItem;
        }

        /// <summary>
        /// Builds one transaction's request parameters in configured order. It returns an empty
        /// list when the transaction or its Request is absent, but null when any Request child is
        /// not a HartParamDefinition, so callers must handle both outcomes.
        /// </summary>
        public DpiList<Parameter> GetRequestParameters(IConfigurationElement transaction)
        {
            DpiList<Parameter> reqParameters = new DpiList<Parameter>();
            if (transaction == null)
            {
                _Log.Error("HartCommandConfiguration::GetRequestParameters: Failed to get request parameters , Transaction is Null", LogType.FILE);
                return reqParameters;
            }

            // Get Request Configuration Element
            IConfigurationElement request = transaction.GetElement("Request");
            if (request == null || !(request is ConfigurationElement))
            {
                _Log.Debug("HartCommandConfiguration::GetRequestParameters:Failed to get request parameters, request tag is not part of transaction.", LogType.FILE);
                return reqParameters;
            }

            ConfigurationElement reqElement = request as ConfigurationElement;
            // For each configuration element in request instance create HartParameter object and populate all the data.
            // HartParameter should have Key, Value (which is needed from editor) Type, Position, MaxLength, Bitmask, ShiftLeft, ShiftRight

            foreach (ConfigurationElement element in reqElement.Children)
            {
                if (element == null)
                {
                    continue;
                }
                HartParamDefinition paramDefinition = element as HartParamDefinition;
                if (paramDefinition == null)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetRequestParameters:Parameter definition {0} is not hart parameter definition.", element.Name), LogType.FILE);
                    // One foreign child discards every parameter already collected, not just
                    // itself.
                    reqParameters.Clear();
                    reqParameters = null;
                    break;
                }
                // A parameter whose name has no variable definition in the device configuration is
                // left out without a log entry, so the list can be shorter than the Request.
                VariableDefinition vDefinition = _FdaDeviceConfiguration.GetVariableDefinition(paramDefinition.Name);
                if (vDefinition == null)
                {
                    continue;
                }
                // Data type and length come from the device variable; bit mask, shifts, position,
                // value, bit position and process item name come from the parameter definition.
                HartParameter reqParameter = new HartParameter(paramDefinition.Name, vDefinition.DataType, vDefinition.Length, _Log)
                {
                    Bitmask = paramDefinition.Bitmask,
                    ShiftLeft = paramDefinition.ShiftLeft,
                    ShiftRight = paramDefinition.ShiftRight,
                    Value = paramDefinition.Value,
                    Position = paramDefinition.Position,
                    ProcessItemName = paramDefinition.ProcessItemName,
                    BitPosition = paramDefinition.BitPosition
                };

                // A priority that does not parse as an integer, such as "high", leaves Priority as
                // HartParameter sets it.
                if (!string.IsNullOrEmpty(paramDefinition.Priority))
                {
                    int prio = 0;
                    if (int.TryParse(paramDefinition.Priority, out prio))
                        reqParameter.Priority = prio;
                }

                reqParameters.Add(reqParameter);
            }

            return reqParameters;
        }

        /// <summary>
        /// Mirrors GetRequestParameters for the Reply element: empty list when the transaction or
        /// Reply is missing, null when a child is not a HartParamDefinition.
        /// </summary>
        public DpiList<Parameter> GetReplyParameters(IConfigurationElement transaction)
        {
            DpiList<Parameter> replyParameter = new DpiList<Parameter>();
            if (transaction == null)
            {
                _Log.Error("HartCommandConfiguration::GetReplyParameters:Failed to get reply parameters , Transaction Element is Null", LogType.FILE);
                return replyParameter;
            }

            // Get reply Configuration Element
            IConfigurationElement reply = transaction.GetElement("Reply");
            // Unlike a missing Request, which is logged at debug level, a missing Reply is logged
            // as an error.
            if (reply == null || !(reply is ConfigurationElement))
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetRequestParameters:Failed to get Reply parameters, reply tag is not part of transaction {0}.", transaction.Name), LogType.FILE);
                return replyParameter;
            }

            ConfigurationElement replyElement = reply as ConfigurationElement;
            // For each configuration element in reply instance create HartParameter object and populate all the data.
            // HartParameter should have Key, Value (which is needed from editor) Type, Position, MaxLength, Bitmask, ShiftLeft, ShiftRight
            foreach (ConfigurationElement element in replyElement.Children)
            {
                if (element == null)
                {
                    continue;
                }

                HartParamDefinition paramDefinition = element as HartParamDefinition;
                if (paramDefinition == null)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetReplyParameters:Parameter definition {0} is not hart parameter definition.", element.Name), LogType.FILE);
                    // As on the request side, the whole list is dropped and null is returned.
                    replyParameter.Clear();
                    replyParameter = null;
                    break;
                }
                // Reply parameters without a matching device variable are skipped in the same way.
                VariableDefinition vDefinition = _FdaDeviceConfiguration.GetVariableDefinition(paramDefinition.Name);
                if (vDefinition == null)
                {
                    continue;
                }
                HartParameter parameter = new HartParameter(paramDefinition.Name, vDefinition.DataType, vDefinition.Length, _Log)
                {
                    Bitmask = paramDefinition.Bitmask,
                    ShiftLeft = paramDefinition.ShiftLeft,
                    ShiftRight = paramDefinition.ShiftRight,
                    Value = paramDefinition.Value,
                    Position = paramDefinition.Position,
                    ProcessItemName = paramDefinition.ProcessItemName,
                    BitPosition = paramDefinition.BitPosition
                };

                // An unparsable priority leaves Priority as HartParameter sets it, as on the
                // request side.
                if (!string.IsNullOrEmpty(paramDefinition.Priority))
                {
                    int prio = 0;
                    if (int.TryParse(paramDefinition.Priority, out prio))
                        parameter.Priority = prio;
                }

                replyParameter.Add(parameter);
            }

            return replyParameter;
        }

        /// <summary>
        /// Resolves a command's Type key in two steps: the key names an element in "typeSection",
        /// and that element's Type string goes to the type loader. It returns null, with a log
        /// entry, when the section or element is missing or the element has no Type.
        /// </summary>
        private Type GetCommandType(string commandTypeName)
        {
            Type commandInstanceType = null;
            Section section = GetSection("typeSection");
            if (section == null)
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandType:Failed to get CommandType, unable to retain type for command {0}", commandTypeName), LogType.FILE);
                return commandInstanceType;
            }

            if (section.ContainsElement(commandTypeName))
            {
                ConfigurationElement typeDefiniton = section.GetElement(commandTypeName) as ConfigurationElement;
                if (typeDefiniton == null || typeDefiniton.Type == null)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommandType:Failed to get CommandType, typeDefintion is empty for command {0}", commandTypeName), LogType.FILE);
                    return commandInstanceType;
                }
                // Whatever LoadType returns, null included, is passed back; both creation methods
                // check it for null.
                commandInstanceType = _TypeLoader.LoadType(typeDefiniton.Type);
            }
            else
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandType:Typesections doesn't have the command type : {0} ", commandTypeName), LogType.FILE);
            }

            return commandInstanceType;
        }

        /// <summary>
        /// Reports whether a transaction mentions itemName in its Request or Reply. A mention
        /// without a Priority returns true at once. A mention with a Priority is stored in
        /// _PriorityMap under cmdName and the search continues, so the method then returns false
        /// unless the Reply holds a plain mention.
        /// </summary>
        private bool IsValidTransaction(string itemName, string cmdName, IConfigurationElement transaction)
        {
            // Status groups, which have neither element, always give false here.
            if (transaction.ContainsElement("Request") || transaction.ContainsElement("Reply"))
            {
                ConfigurationElement request = transaction.GetElement("Request") as ConfigurationElement;
                if (request != null)
                {
                    // Only the first Request child with exactly that name is examined.
                    IConfigurationElement reqElement = request?.Children?.Where(I => I.Name.Equals(itemName)).FirstOrDefault();
                    if(reqElement != null && reqElement is HartParamDefinition)
                    {
                        HartParamDefinition reqPDef = reqElement as HartParamDefinition;
                        if(reqPDef != null && !string.IsNullOrEmpty(reqPDef.Priority))
                        {
                            // A later transaction or the Reply of the same command replaces the
                            // entry, so each command keeps at most one priority entry, the last
                            // one found.
                            if (_PriorityMap.ContainsKey(cmdName))
                            {
                                _PriorityMap[cmdName] = reqPDef;
                            }
                            else {
                                _PriorityMap.Add(cmdName, reqPDef);
                            }
                            
                        }
                        else
                        {
                            return true;
                        }

                    }
                }

                ConfigurationElement reply = transaction.GetElement("Reply") as ConfigurationElement;
                if (reply != null)
                {
                    // Only the first Reply child with exactly that name is examined.
                    IConfigurationElement replElement = reply?.Children?.Where(I => I.Name.Equals(itemName)).FirstOrDefault();
                    if (replElement != null && replElement is HartParamDefinition)
                    {
                        HartParamDefinition repPDef = replElement as HartParamDefinition;
                        if (repPDef != null && !string.IsNullOrEmpty(repPDef.Priority))
                        {
                            if (_PriorityMap.ContainsKey(cmdName))
                            {
                                _PriorityMap[cmdName] = repPDef;
                            }
                            else
                            {
                                _PriorityMap.Add(cmdName, repPDef);
                            }

                        }
                        else
                        {
                            // A plain Reply mention returns true even when this transaction's
                            // Request has just recorded a priority; the caller then sees a
                            // non-empty map and skips the match.
                            return true;
                        }

                    }
                }

            }

            return false;
        }


        /// <summary>
        /// Returns the first child of "deviceConfigurationSection" as a ConfigChangeParameter. The
        /// result is null when the section is missing or empty, or when that first child is of
        /// another type; later children are not examined.
        /// </summary>
        public ConfigChangeParameter GetDeviceConfigurationChangeParameter()
        {
            Section sec = GetSection("deviceConfigurationSection");
            if (sec == null || sec.Children == null || sec.Children.Count <= 0)
            {
                _Log.Error("HartCommandConfiguration::GetDeviceConfigurationChangeParameter:Failed to get the parameters, deviceConfigurationSection is not defined", LogType.FILE);
                return null;
            }

            return sec?.Children?.FirstOrDefault() as ConfigChangeParameter;
        }

        /// <summary>
        /// Picks the command whose recorded parameter has the smallest numeric priority. Example:
        /// with A at "10" and B at "2", the ordering puts B first and "B" is returned.
        /// </summary>
        private string GetCommandNameBasedOnPriority()
        {
            if(_PriorityMap == null || _PriorityMap.Count == 0)
            {
                return string.Empty;
            }

            // Priorities are compared as numbers, as the parameters read them: "2" comes before
            // "10", and a text that is no number counts as 0. The lowest number wins.
            IOrderedEnumerable<IConfigurationElement> valueList = _PriorityMap.Values.OrderBy(P => int.TryParse((P as HartParamDefinition).Priority, out int prio) ? prio : 0);
            if(valueList == null || valueList.ToList().Count() == 0)
            {
                return string.Empty;
            }

            IConfigurationElement element = valueList.FirstOrDefault();
            if(element == null && !(element is HartParamDefinition))
            {
                return string.Empty;
            }

            HartParamDefinition paramDef = element as HartParamDefinition;
            if(paramDef == null)
            {
                return string.Empty;
            }

           // The winner is mapped back to its command by comparing priority text, so when several
           // commands share the lowest priority, the first such entry in the map's enumeration is
           // returned.
           return _PriorityMap?.Where(P=> (P.Value as HartParamDefinition).Priority.Equals(paramDef.Priority)).FirstOrDefault().Key;
        }

        /// <summary>
        /// Disposes each command definition and each stored priority definition, empties and drops
        /// both maps, then calls the base Dispose.
        /// </summary>
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                _DataSource = null;
                _FdaDeviceConfiguration = null;

                if (_CommandTagCollection != null)
                {
                    foreach (var keyValue in _CommandTagCollection)
                    {
                        HartCommandDefinition hartCmdDef = keyValue.Value;
                        if(hartCmdDef == null)
                        {
                            continue;
                        }

                        hartCmdDef.Dispose();
                        hartCmdDef = null;
                    }

                    _CommandTagCollection.Clear();
                    _CommandTagCollection = null;
                }

                if (_PriorityMap != null)
                {
                    foreach (var keyValue in _PriorityMap)
                    {
                        IConfigurationElement paramDefinition = keyValue.Value;
                        if (paramDefinition == null)
                        {
                            continue;
                        }

                        paramDefinition.Dispose();
                        paramDefinition = null;
                    }

                    _PriorityMap.Clear();
                    _PriorityMap = null;
                }
            }

            base.Dispose(isDisposable);
        }

        DpiList<ReadSpecifier> ICommandConfiguration.GetDeviceConfigurationParameters()
        {
            return null;
        }
    }
}
