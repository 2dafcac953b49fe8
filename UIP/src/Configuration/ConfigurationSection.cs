/*
 * Reads the list of section declarations, where each "section" entry names a section and the type
 * that handles it. For each name not already registered, the handler type is loaded and built
 * through a small inversion-of-control container that is given the configuration and the name. The
 * result is then registered with the configuration. If one entry fails, the error is logged with
 * the file and line, and reading continues with the next entry.
 */
using System;
using InversionOfControl;
using UIP.Util;

namespace UIP.Configuration
{
    public class ConfigurationSection : Section
    {
        public ConfigurationSection(string name, IConfiguration configuration)
            : base(name, configuration)
        {
        }

        public override void Process(ConfigXmlReader configXmlReader)
        {
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
            while (configXmlReader.Read())
            {
                if (configXmlReader.IsStartElement() && (configXmlReader.Name == "section"))
                {
                    string sectionName = configXmlReader.GetAttribute("name");
                    string sectionTypeName = configXmlReader.GetAttribute("type");
                    try
                    {
                        Section section = null;
                        // Ensures this declaring section is itself registered; the check repeats
                        // for every entry but adds the section only on the first.
                        if (_Configuration.HasSection(this.Name))
                        {
                            section = _Configuration.GetSection(this.Name);
                        }
                        else
                        {
                            section = this;
                            _Configuration.AddSection(section);
                        }

                        // The first declaration of a name wins; later declarations with the same
                        // name are skipped without a message.
                        if (!_Configuration.HasSection(sectionName))
                        {
                            CompactContainer sectionContainer = new CompactContainer();
                            // The loaded type is registered under the Section service type and
                            // resolved as a Section.
                            sectionContainer.AddComponent("sectionHandler", typeof(Section), TypeLoader.LoadType(sectionTypeName));
                            sectionContainer.AddComponentInstance("configuration", typeof(IConfiguration), _Configuration);
                            sectionContainer.AddComponentInstance("name", sectionName);
                            Section newSection = sectionContainer.Resolve<Section>();
                            _Configuration.AddSection(newSection);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Error while loading configuration section " + sectionName + " on file " + configXmlReader.Filename + " on line " +configXmlReader.LineNumber, ex);
                    }
                }
            }
        }
    }
}
