/*
 * Base for named configuration sections: it holds the owning IConfiguration, kept out of
 * serialization, and requires each subclass to parse its XML in Process.
 */
using System;

namespace UIP.Configuration
{
    public abstract class Section : ConfigurationElement, ISection
    {
        [field: NonSerialized]
        protected IConfiguration _Configuration;
        public abstract void Process(ConfigXmlReader reader);

        public Section(string name, IConfiguration configuration) :
             base(name)
        {
            _Configuration = configuration;
        }
    }
}
