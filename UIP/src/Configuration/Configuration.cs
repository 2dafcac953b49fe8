/*
 * Builds an application configuration by loading XML files into named sections that were
 * registered beforehand. Load resolves a file name against a list of include directories and reads
 * the whole file into a ConfigXmlReader. It then walks the file's elements and passes each one
 * whose name matches a registered section to that section's Process method, through an inner
 * reader that keeps the file name and line offset. The include directories and the list of loaded
 * file paths persist across calls, so Load can run several times and a path already recorded is
 * not processed again. A section must be added with AddSection before Load for its XML to be read.
 */
#region using directives

using System;
using System.Collections.Specialized;

using System.IO;
using UIP.Util;

#endregion

namespace UIP.Configuration
{
    public class Configuration : ConfigurationElement, IConfiguration, IDisposable
    {
        #region Protected Fields

        /// <summary>
        /// Directories searched for configuration files, in order; Load puts each requested file's
        /// directory at the front.
        /// </summary>
        protected StringCollection _IncludeDirectoryCollection;
        /// <summary>
        /// Resolved paths of files that Load has processed, used to refuse the same path a second
        /// time.
        /// </summary>
        protected StringCollection _LoadedConfigFilesCollection;

        #endregion Protected Fields

        #region Public Constructors

        public Configuration()
        {
            _IncludeDirectoryCollection = new StringCollection();
            _LoadedConfigFilesCollection = new StringCollection();
        }

        #endregion Public Constructors

        #region Public Methods

        public bool HasSection(string sectionName)
        {
            return ContainsElement(sectionName);
        }

        public Section GetSection(string sectionName)
        {
            return GetElement(sectionName) as Section;
        }

        public void AddSection(Section section)
        {
            Guard.ArgumentNotNull(section, "section");
            AddElement(section);
        }

        public void RemoveSection(Section section)
        {
            Guard.ArgumentNotNull(section, "section");
            RemoveElement(section);
        }

        public void RemoveSection(string sectionName)
        {
            Guard.StringNotNullOrEmpty(sectionName, "sectionName");
            RemoveElement(sectionName);
        }

        #endregion Public Methods

        #region Public Virtual Methods

        /// <summary>
        /// Returns false when no candidate file exists, the file can't be read, or its resolved
        /// path was already loaded; otherwise it returns true, even when a section threw while
        /// processing, since that error is only logged.
        /// </summary>
        public virtual bool Load(string configurationFilePath)
        {
            Log.Debug(" Configuration Load : " + configurationFilePath);

            Guard.StringNotNullOrEmpty(configurationFilePath, "configurationFilePath");

            var cfgFile = new FileInfo(configurationFilePath);
            var searchDirectory = new StringCollection();

            // The directory of the given path, resolved against the current directory when the
            // path is relative, goes first so later relative names are searched there before older
            // include directories.
            if (_IncludeDirectoryCollection.Contains(cfgFile.DirectoryName) == false)
            {
                _IncludeDirectoryCollection.Insert(0, cfgFile.DirectoryName);
            }

            cfgFile = null;

            // A path containing a separator is tried as given before any include directory; for
            // example "conf/main.xml" is tried first as is, then as each include folder +
            // "\\conf/main.xml".
            if (configurationFilePath.Contains("\\") || configurationFilePath.Contains("/"))
            {
                searchDirectory.Add(configurationFilePath);
                // Absolute Path, it means directly there is a full path to configure.
            }

            // Check whether the required configuration file exists.
            foreach (string folder in _IncludeDirectoryCollection)
                searchDirectory.Add(folder + "\\" + configurationFilePath);

            ConfigXmlReader reader = null;
            string filePath = string.Empty;
            // The first candidate that exists wins, so the order of searchDirectory decides which
            // copy is loaded.
            foreach (string folder in searchDirectory)
            {
                if (File.Exists(folder))
                {
                    filePath = folder;
                    break;
                }
            }
            if (string.IsNullOrEmpty(filePath))
            {
                Log.Error("Could not find configuration file " + configurationFilePath);

                return false;
            }

            // We have found the configuration file and now load it.
            try
            {
                // The whole file is read into a string, so the reader works on that text and line
                // numbers count from the file's top (offset 0).
                using (var sr = new StreamReader(filePath))
                {
                    string configContent = sr.ReadToEnd();

                    reader = new ConfigXmlReader(configContent, filePath, 0);

                    sr.Close();
                    Log.Debug(" Configuration Load : Loaded the file : " + filePath);
                }
            }
            catch (FileNotFoundException e)
            {
                Log.Error("Could not find configuration file " + filePath, e);
            }
            catch (Exception e)
            {
                Log.Error("Error while loading configuration file " + filePath, e);
            }

            // reader stays null only if reading the file threw, and that exception has already
            // been logged above.
            if (reader == null)
            {
                Log.Error("Could not find configuration file " + configurationFilePath);

                return false;
            }
            // Check whether there is a ConfigSection.
            if (HasSection("configSections") == false)
            {
                // Add this to configSection. Because followign code are based on configSection.
                var sec = new ConfigurationSection("configSections", this);
                // Ensures a section named configSections exists before parsing; it is added once
                // and kept for later loads.
                AddSection(sec);
            }

            // The check compares against the resolved path string found by the search above.
            if (_LoadedConfigFilesCollection.Contains(reader.Filename))
            {
                Log.Debug("The configuration file " + reader.Filename + " is already loaded ");

                return false;
            }

            try
            {
                while (reader.Read()) // Go over all defined Sections of the configuration file.
                {
                    // Only start elements whose name is a registered section are processed; Read
                    // moves past all other nodes.
                    if (reader.IsStartElement() && HasSection(reader.Name))
                    {
                        Section curSection = GetSection(reader.Name);
                        // GetInnerXmlConfigReader consumes the whole element with ReadOuterXml, so
                        // this loop never sees its descendants, and the inner reader's line
                        // numbers are offset to the element's line in the file.
                        using (ConfigXmlReader r = reader.GetInnerXmlConfigReader())
                        {
                            if (r != null)
                            {
                                curSection.Process(r);
                                r.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the scan of the remaining elements, but the file is still
                // recorded as loaded below and Load returns true.
                Log.Error("Failed to load device application configuration file" + reader.Filename, ex);
            }
            _LoadedConfigFilesCollection.Add(reader.Filename);
            reader.Dispose();
            reader = null;

            Log.Debug(" Exiting Configuration Load for " + configurationFilePath);

            return true;
        }

        /// <summary>
        /// Looks up elementName in the section named typeSection and returns its ObjectType; it
        /// returns null when that section or that element is absent.
        /// </summary>
        public System.Type GetConfigElementType(string elementName)
        {
            Guard.StringNotNullOrEmpty(elementName, "elementName");
            System.Type tp = null;
            Section sec = GetSection("typeSection");

            if (sec == null)
                return tp;

            if (sec.ContainsElement(elementName))
            {
                var tpDef = sec.GetElement(elementName) as TypeDefinition;
                tp = tpDef.ObjectType;
            }
            return tp;
        }

        #endregion Public Virtual Methods

        #region Protected Methods

        /// <summary>
        /// Empties and releases both path lists, then lets the base class dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_IncludeDirectoryCollection != null)
                {
                    _IncludeDirectoryCollection.Clear();
                    _IncludeDirectoryCollection = null;
                }

                if (_LoadedConfigFilesCollection != null)
                {
                    _LoadedConfigFilesCollection.Clear();
                    _LoadedConfigFilesCollection = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion Protected Methods
    }
}
