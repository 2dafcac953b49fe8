using System;
using System.Collections.Generic;
using System.Linq;
using UIP.Core;
using System.Xml.XPath;
using System.Xml;
using System.IO;

namespace UIP.Localization
{
    /// <summary>
    /// Provides a method to retrieve resources for the application and devices
    /// </summary>
    public class ResourceProvider : IResourceProvider, IDisposable, IResourceProviderCulture
    {
        #region Member variables

        protected string _LanguageChange = string.Empty;
        protected string _ResourceFile;
        private Dictionary<string, string> _StringMap;
        private Dictionary<string, string> _ReplaceMap;
        /// <summary>
        /// The value is two spaces, so each list item becomes a bullet followed by two spaces:
        /// "&lt;li&gt;A&lt;/li&gt;" turns into "•  A".
        /// </summary>
        private const string SPACE = "  ";
        protected string _CurrentCulture = string.Empty;
        #endregion

        #region Private variables
        /// <summary>
        /// Holds package for the device
        /// </summary>
        private IUIPPackage _Package;

        /// <summary>
        /// Holds changed delegate transfer marker of the resource provider
        /// </summary>
        private LanguageChangedDelegate _LanguageChanged;
        #endregion

        #region Public properties

        /// <summary>
        /// Language change string.
        /// </summary>
        public string LanguageChange
        {
            get
            {
                return _LanguageChange;
            }
            set
            {
                _LanguageChange = value;
                OnLanguageChanged(_LanguageChange);
            }
        }

        /// <summary>
        /// Package
        /// </summary>
        public IUIPPackage Package
        {
            get
            {
                return _Package;
            }
            set
            {
                _Package = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the language of the resource provider changes
        /// </summary>
        public event LanguageChangedDelegate LanguageChanged
        {
            add
            {
                _LanguageChanged += value;
            }
            remove
            {
                _LanguageChanged -= value;
            }
        }

        /// <summary>
        /// Fires a notification for the LanguageChanged event
        /// </summary>
        /// <param name="culture">The culture.</param>
        public void OnLanguageChanged(string culture)
        {
            // The constructor subscribes ResourceProvider_LanguageChanged, so every raise clears
            // the loaded strings and loads the file for the culture passed in.
            if (_LanguageChanged != null)
            {
                _LanguageChanged(culture);
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ResourceProvider()
        {
            //create dictionary instances
            _StringMap = new Dictionary<string, string>();
            _ReplaceMap = new Dictionary<string, string>();

            //Associate an event to language changed
            this.LanguageChanged += new LanguageChangedDelegate(ResourceProvider_LanguageChanged);

            //insert standard html formatting replacement strings
            _ReplaceMap["<P>"] = string.Empty;
            // No key contains another key, so the order in which the dictionary is enumerated does
            // not change the result.
            _ReplaceMap["<p>"] = string.Empty;
            _ReplaceMap["</P>"] = string.Empty;
            _ReplaceMap["</p>"] = string.Empty;
            _ReplaceMap["<ul>"] = string.Empty;
            _ReplaceMap["<UL>"] = string.Empty;
            _ReplaceMap["</ul>"] = string.Empty;
            _ReplaceMap["</UL>"] = string.Empty;
            _ReplaceMap["<ol>"] = string.Empty;
            _ReplaceMap["<OL>"] = string.Empty;
            _ReplaceMap["</ol>"] = string.Empty;
            _ReplaceMap["</OL>"] = string.Empty;
            _ReplaceMap["<li>"] = "•" + SPACE;
            _ReplaceMap["<LI>"] = "•" + SPACE;
            _ReplaceMap["</li>"] = string.Empty;
            _ReplaceMap["</LI>"] = string.Empty;
        }

        /// <summary>
        /// Clears string dictionary and sets new resources accordingly
        /// </summary>
        /// <param name="culture">Current device culture.</param>
        private void ResourceProvider_LanguageChanged(string culture)
        {
            // The map must be cleared first because Load only adds ids that are not already
            // present. Otherwise strings from the previous culture would win.
            _StringMap.Clear();
            SetCurrentUICulture(culture);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Determines if the file contains an entry for the lookup
        /// </summary>
        /// <param name="lookupString">The lookup string</param>
        /// <returns>The localized string, if no entry is found the lookup string is returned</returns>
        public string GetString(string lookupString)
        {
            // Null or whitespace lookups give an empty string. A missing id gives the lookup back
            // unchanged, so callers always get something displayable. Only misses on ids
            // containing "res_" or "dnt_" are logged.
            if (string.IsNullOrWhiteSpace(lookupString))
                return string.Empty;

            // _StringMap is null only after Dispose. From then on every lookup is returned as is.
            if (_StringMap == null)
                return lookupString;

            if (_StringMap.ContainsKey(lookupString))
            {
                return _StringMap[lookupString];
            }
            else
            {
                if (lookupString.Contains("res_") || lookupString.Contains("dnt_")) //screen out non-localized strings
                    Log.Error("Localized string not found for label : " + lookupString);

                return lookupString;
            }
        }

        /// <summary>
        /// Sets the culture of the device. 
        /// </summary>
        /// <param name="culture"></param>
        public void SetCurrentUICulture(string culture)
        {
            LoadResourceFile(culture);
        }

        /// <summary>
        /// Loads resource file for the culture
        /// </summary>
        /// <param name="culture">The culture.</param>
        private void LoadResourceFile(string culture)
        {
            // A null or empty culture loads nothing. Reached through LanguageChanged, the map has
            // already been cleared, so every lookup then returns its key.
            if (!string.IsNullOrEmpty(culture))
            {
                _CurrentCulture = culture;

                // Package must be set before a culture is loaded. A null package throws here,
                // outside Load's try block.
                _ResourceFile = _Package.GetFileAbsoultePath(string.Format("Languages/{0}/Application.lang", culture));
                // If the culture file fails, en-US is loaded. Load does not clear the map, so ids
                // from a partly read file stay and en-US only fills the rest. If en-US also fails,
                // _CurrentCulture still reads "en-US".
                if (!Load(_ResourceFile))
                {
                    _CurrentCulture = "en-US";
                    _ResourceFile = _Package.GetFileAbsoultePath(string.Format("Languages/{0}/Application.lang", _CurrentCulture));
                    Load(_ResourceFile);
                }
            }
        }
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposable"></param>
        public virtual void Dispose(bool disposable)
        {
            // Only this provider's own handler is removed. Other LanguageChanged subscribers stay
            // attached.
            if (disposable)
            {
                //remove the language event.
                LanguageChanged -= new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
                //Clean up dictionarys if allocated.
                if (_StringMap != null)
                {
                    _StringMap.Clear();
                    _StringMap = null;
                }
                if (_ReplaceMap != null)
                {
                    _ReplaceMap.Clear();
                    _ReplaceMap = null;
                }
                if (_Package != null)
                {
                    _Package = null;
                }
            }
            GC.Collect();

        }

        /// <summary>
        /// Tidies the HTML string for formatting.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>Tidied text</returns>
        private string HtmlTidy(string text)
        {
            //NOTE - this method assumes a specific format for HTML in the resource
            //file and will likely need TLC for other formats - this method is not
            //generic for all possible HTML constructs

            text = text.Replace(@"<UL>", @"<ul>");
            // Each list tag is forced onto its own line so the pass below can trim every line and
            // drop blank ones. "Intro<ul><li>A</li></ul>" becomes the lines "Intro", "<ul>",
            // "<li>A</li>", "</ul>".
            text = text.Replace(@"</UL>", @"<ul>");
            text = text.Replace(@"<OL>", @"<ul>");
            text = text.Replace(@"</OL>", @"<ul>");
            text = text.Replace(@"<LI>", @"<li>");
            text = text.Replace(@"</LI>", @"</li>");
            text = text.Replace(@"<ul>", "\r\n<ul>");
            text = text.Replace(@"</ul>", @"</ul>" + "\r\n");
            text = text.Replace(@"<li>", "\r\n<li>");
            text = text.Replace(@"</li>", @"</li>" + "\r\n");

            List<string> lines = new List<string>();
            if (!string.IsNullOrWhiteSpace(text))
            {
                StringReader sr = new StringReader(text);
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        lines.Add(line);
                    }
                }
            }

            text = string.Join("\r\n", lines);
            // Breaks are converted after blank lines were removed, so "a<br/><br/>b" keeps its
            // empty line between a and b.
            text = text.Replace(@"<br/>", "\r\n");
            text = text.Replace(@"<BR/>", "\r\n");
            text = text.Replace(@"<br />", "\r\n");
            text = text.Replace(@"<BR />", "\r\n");
            return text;
        }

        /// <summary>
        /// Converts the incoming text into human readable format
        /// </summary>
        /// <param name="text">The text that needs to be formatted</param>
        /// <returns></returns>
        private string ToFormattedText(string text)
        {
            text = text.Trim();
            text = HtmlTidy(text);
            StringReader sr = new StringReader(text);
            string line;
            string trimmedText = string.Empty;
            while ((line = sr.ReadLine()) != null)
            {
                if (trimmedText != string.Empty)
                    trimmedText += "\r\n"; //put back carriage return and line feed
                trimmedText += line.Trim();
            }
            text = trimmedText;
            // Tags become empty text or bullets here. The lines "Intro", "<ul>", "<li>A</li>",
            // "</ul>" end up as "Intro\r\n\r\n•  A" after the final Trim.
            foreach (KeyValuePair<string, string> pair in _ReplaceMap)
            {
                if (text.Contains(pair.Key))
                {
                    text = text.Replace(pair.Key, pair.Value);
                }
            }
            text = text.Trim();
            return text;
        }

        /// <summary>
        /// Loads the resource file into the list.
        /// </summary>
        /// <param name="resourceFile">The resource file.</param>
        /// <returns></returns>
        public bool Load(string resourceFile)
        {
            // Every failure returns false instead of throwing. Only Text elements under
            // /configuration/textSection are read. For a duplicate ID, the first entry in the file
            // or already in the map is kept.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(resourceFile);
                XPathNavigator navigator = xmlDoc.CreateNavigator();
                XPathExpression exp = navigator.Compile("/configuration/textSection/Text");
                XPathNodeIterator iterator = navigator.Select(exp);
                while (iterator.MoveNext())
                {
                    string id = iterator.Current.GetAttribute("ID", string.Empty);
                    if (!_StringMap.ContainsKey(id))
                    {
                        _StringMap.Add(id, ToFormattedText(iterator.Current.Value));
                    }
                }
                xmlDoc = null;
                navigator = null;
                GC.Collect();
            }
            catch (FileNotFoundException)
            {
                string.Format("Resource file {0} Not found. Check file path and try again", resourceFile);
                return false;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to load the file : " + resourceFile, ex);
                return false;
            }
            return true;
        }
        #endregion
    }
}
