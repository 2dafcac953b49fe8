// Stand-in for the InversionOfControl library (InversionOfControl.dll, CompactContainer). Written
// from the way UIP calls it (ClientFDADevice, ConfigurationSection, FeatureManager,
// ObjectRegistry, SmartParserSection, WidgetController); it holds only the members those callers use.

using System;
using System.Collections.Generic;

namespace InversionOfControl
{
    /// <summary>
    /// The registrations of a CompactContainer, in the order they were added.
    /// </summary>
    public class ComponentList
    {
        private readonly object _Lock;

        internal ComponentList(object containerLock)
        {
            _Lock = containerLock;
            Entries = new List<ComponentEntry>();
        }

        internal List<ComponentEntry> Entries { get; private set; }

        /// <summary>
        /// Every registration whose service or class type can be used as serviceType. Class
        /// registrations not built yet are listed with a null Instance.
        /// </summary>
        public IList<ComponentEntry> GetAllImplementorsFor(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            List<ComponentEntry> result = new List<ComponentEntry>();
            lock (_Lock)
            {
                foreach (ComponentEntry entry in Entries)
                {
                    if (entry.Fits(serviceType))
                    {
                        result.Add(entry);
                    }
                }
            }
            return result;
        }
    }
}
