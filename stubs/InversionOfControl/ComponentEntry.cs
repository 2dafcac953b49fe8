// Stand-in for the InversionOfControl library (InversionOfControl.dll, CompactContainer). Written
// from the way UIP calls it (ClientFDADevice, ConfigurationSection, FeatureManager,
// ObjectRegistry, SmartParserSection, WidgetController); it holds only the members those callers use.

using System;

namespace InversionOfControl
{
    /// <summary>
    /// One registration in a CompactContainer: either a ready instance, or a class type that the
    /// container builds on first use and then keeps.
    /// </summary>
    public class ComponentEntry
    {
        internal ComponentEntry(string key, Type serviceType, Type classType)
        {
            Key = key;
            ServiceType = serviceType;
            ClassType = classType;
        }

        public string Key { get; private set; }

        public Type ServiceType { get; private set; }

        public Type ClassType { get; private set; }

        /// <summary>
        /// The registered or built instance; null while a class registration has not been built.
        /// </summary>
        public object Instance { get; internal set; }

        internal bool HasInstance { get; set; }

        /// <summary>
        /// True when this entry's value can be passed where type is expected.
        /// </summary>
        internal bool Fits(Type type)
        {
            if (type.IsAssignableFrom(ServiceType))
            {
                return true;
            }
            if (HasInstance)
            {
                return Instance != null && type.IsInstanceOfType(Instance);
            }
            return type.IsAssignableFrom(ClassType);
        }
    }
}
