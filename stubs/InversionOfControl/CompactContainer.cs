// Stand-in for the InversionOfControl library (InversionOfControl.dll, CompactContainer). Written
// from the way UIP calls it (ClientFDADevice, ConfigurationSection, FeatureManager,
// ObjectRegistry, SmartParserSection, WidgetController); it holds only the members those callers use.

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace InversionOfControl
{
    /// <summary>
    /// Small constructor-injection container. Keys are unique. A class registration is built on
    /// first use with the public constructor that has the most parameters the container can
    /// fill, and the built instance is kept. A string, primitive or enum parameter is filled only
    /// from an instance whose key equals the parameter name. Any other parameter is filled, in
    /// this order, by a registration whose service type is the parameter type, then by one whose
    /// value can be assigned to it, then by one whose key equals the parameter name ignoring case;
    /// when several match, the one whose key equals the parameter name wins, else the first added.
    /// Every member takes one internal lock.
    /// </summary>
    public class CompactContainer
    {
        private readonly object _Lock = new object();
        private readonly ComponentList _Components;

        public CompactContainer()
        {
            _Components = new ComponentList(_Lock);
        }

        public ComponentList Components
        {
            get { return _Components; }
        }

        /// <summary>
        /// Registers classType under its own type as service type.
        /// </summary>
        public void AddComponent(string key, Type classType)
        {
            AddComponent(key, classType, classType);
        }

        public void AddComponent(string key, Type serviceType, Type classType)
        {
            if (classType == null)
            {
                throw new ArgumentNullException("classType", "No class type given for component '" + key + "'.");
            }
            if (serviceType == null)
            {
                serviceType = classType;
            }
            if (classType.IsAbstract || classType.IsInterface)
            {
                throw new ArgumentException("Component '" + key + "': " + classType + " cannot be instantiated.", "classType");
            }
            if (!serviceType.IsAssignableFrom(classType))
            {
                throw new ArgumentException("Component '" + key + "': " + classType + " does not implement " + serviceType + ".", "classType");
            }
            Add(new ComponentEntry(key, serviceType, classType));
        }

        /// <summary>
        /// Registers a ready instance under its own type; a null instance is registered as object.
        /// </summary>
        public void AddComponentInstance(string key, object instance)
        {
            AddComponentInstance(key, instance != null ? instance.GetType() : typeof(object), instance);
        }

        /// <summary>
        /// Registers a ready instance; it may be null, and then fills a parameter of serviceType
        /// with null.
        /// </summary>
        public void AddComponentInstance(string key, Type serviceType, object instance)
        {
            if (serviceType == null)
            {
                serviceType = instance != null ? instance.GetType() : typeof(object);
            }
            if (instance != null && !serviceType.IsInstanceOfType(instance))
            {
                throw new ArgumentException("Component '" + key + "': the instance is not a " + serviceType + ".", "instance");
            }
            ComponentEntry entry = new ComponentEntry(key, serviceType, instance != null ? instance.GetType() : serviceType);
            entry.Instance = instance;
            entry.HasInstance = true;
            Add(entry);
        }

        /// <summary>
        /// Removes the registration with this key and service type; does nothing when there is none.
        /// </summary>
        public void RemoveComponent(string key, Type serviceType)
        {
            lock (_Lock)
            {
                _Components.Entries.RemoveAll(entry => entry.Key == key && (serviceType == null || entry.ServiceType == serviceType));
            }
        }

        /// <summary>
        /// The registration whose service type is T, else the first whose value can be a T.
        /// </summary>
        public T Resolve<T>()
        {
            lock (_Lock)
            {
                ComponentEntry entry = FindByServiceType(typeof(T));
                if (entry == null)
                {
                    throw new InvalidOperationException("No component registered for " + typeof(T) + ".");
                }
                return (T)GetInstance(entry, new List<ComponentEntry>());
            }
        }

        public T Resolve<T>(string key)
        {
            return (T)Resolve(key, typeof(T));
        }

        /// <summary>
        /// The registration with this key; throws when there is none or it is not a serviceType.
        /// </summary>
        public object Resolve(string key, Type serviceType)
        {
            lock (_Lock)
            {
                ComponentEntry entry = FindByKey(key);
                if (entry == null)
                {
                    throw new InvalidOperationException("No component registered with key '" + key + "'.");
                }
                if (serviceType != null && !entry.Fits(serviceType))
                {
                    throw new InvalidOperationException("Component '" + key + "' is not a " + serviceType + ".");
                }
                return GetInstance(entry, new List<ComponentEntry>());
            }
        }

        private void Add(ComponentEntry entry)
        {
            lock (_Lock)
            {
                if (FindByKey(entry.Key) != null)
                {
                    throw new ArgumentException("A component with key '" + entry.Key + "' is already registered.", "key");
                }
                _Components.Entries.Add(entry);
            }
        }

        private ComponentEntry FindByKey(string key)
        {
            foreach (ComponentEntry entry in _Components.Entries)
            {
                if (entry.Key == key)
                {
                    return entry;
                }
            }
            return null;
        }

        private ComponentEntry FindByServiceType(Type serviceType)
        {
            foreach (ComponentEntry entry in _Components.Entries)
            {
                if (entry.ServiceType == serviceType)
                {
                    return entry;
                }
            }
            foreach (ComponentEntry entry in _Components.Entries)
            {
                if (entry.Fits(serviceType))
                {
                    return entry;
                }
            }
            return null;
        }

        // building holds the entries under construction, so a dependency cycle is never followed.
        private object GetInstance(ComponentEntry entry, List<ComponentEntry> building)
        {
            if (entry.HasInstance)
            {
                return entry.Instance;
            }
            building.Add(entry);
            try
            {
                entry.Instance = Build(entry, building);
                entry.HasInstance = true;
                return entry.Instance;
            }
            finally
            {
                building.Remove(entry);
            }
        }

        private object Build(ComponentEntry entry, List<ComponentEntry> building)
        {
            ConstructorInfo[] constructors = entry.ClassType.GetConstructors(BindingFlags.Public | BindingFlags.Instance);
            Array.Sort(constructors, (a, b) => b.GetParameters().Length.CompareTo(a.GetParameters().Length));
            foreach (ConstructorInfo constructor in constructors)
            {
                ParameterInfo[] parameters = constructor.GetParameters();
                ComponentEntry[] sources = new ComponentEntry[parameters.Length];
                bool satisfied = true;
                for (int i = 0; i < parameters.Length && satisfied; i++)
                {
                    sources[i] = FindArgument(parameters[i], building);
                    satisfied = sources[i] != null;
                }
                if (!satisfied)
                {
                    continue;
                }
                object[] arguments = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    arguments[i] = GetInstance(sources[i], building);
                }
                try
                {
                    return constructor.Invoke(arguments);
                }
                catch (TargetInvocationException exception)
                {
                    ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                    throw;
                }
            }
            throw new InvalidOperationException("Component '" + entry.Key + "': no public constructor of " + entry.ClassType + " can be satisfied from the registered components.");
        }

        private ComponentEntry FindArgument(ParameterInfo parameter, List<ComponentEntry> building)
        {
            Type type = parameter.ParameterType;
            string name = parameter.Name;
            List<ComponentEntry> candidates = new List<ComponentEntry>();
            foreach (ComponentEntry entry in _Components.Entries)
            {
                if (!building.Contains(entry))
                {
                    candidates.Add(entry);
                }
            }

            if (type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(decimal))
            {
                ComponentEntry byKey = candidates.Find(entry => entry.Key == name && entry.HasInstance && CanPass(entry, type));
                if (byKey == null)
                {
                    byKey = candidates.Find(entry => SameName(entry.Key, name) && entry.HasInstance && CanPass(entry, type));
                }
                return byKey;
            }

            ComponentEntry match = Prefer(candidates.FindAll(entry => entry.ServiceType == type), name);
            if (match == null)
            {
                match = Prefer(candidates.FindAll(entry => entry.Fits(type)), name);
            }
            if (match == null)
            {
                match = candidates.Find(entry => SameName(entry.Key, name) && CanPass(entry, type));
            }
            return match;
        }

        // Among several matches the one named like the parameter wins, else the first added.
        private static ComponentEntry Prefer(List<ComponentEntry> matches, string name)
        {
            if (matches.Count == 0)
            {
                return null;
            }
            ComponentEntry named = matches.Find(entry => SameName(entry.Key, name));
            return named ?? matches[0];
        }

        private static bool SameName(string key, string name)
        {
            return string.Equals(key, name, StringComparison.OrdinalIgnoreCase);
        }

        // A registered null can fill any reference-type parameter.
        private static bool CanPass(ComponentEntry entry, Type type)
        {
            if (entry.HasInstance && entry.Instance == null)
            {
                return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            }
            return entry.Fits(type);
        }
    }
}
