using System;
using System.IO;
using System.Xml;

namespace UIP.Configuration
{
    /// <summary>
    /// A custom XmlReader specifically designed with UIP Configurations in mind.
    /// It keeps track of the file name and the line offset within the file even
    /// for inner XML configurations.
    /// </summary>
    public class ConfigXmlReader : XmlTextReader, IDisposable
    {
        #region Member variables

        /// <summary>
        /// Keeps the source file name and line offset so errors inside an inner XML fragment can
        /// still be traced to the original file.
        /// </summary>
        private string _Filename = string.Empty;
        private string _RawXml = string.Empty;
        private bool _LineNumberIsConstant;
        private int _LineOffset;

        #endregion

        #region Properties
        public string Filename
        {
            get { return _Filename; }
        }

        public int LineNumber
        {
            get
            {
                // A constant reader always reports the offset itself, whatever line it is on
                // inside the fragment.
                if (_LineNumberIsConstant)
                    return _LineOffset;
                else
                    if (_LineOffset > 0)
                        return base.LineNumber + (_LineOffset - 1);
                    else
                        return base.LineNumber;
            }
        }

        internal string RawXml { get { return _RawXml; } }

        #endregion

        #region c'tors

        /// <summary>
        /// This c'tor provides the line offset of the supplied raw xml
        /// </summary>
        /// <param name="rawXml">the raw xml representing the configuration section or element</param>
        /// <param name="filename">the config file name associated with this xml</param>
        /// <param name="lineOffset">the line number offset within the config file where this raw xml is written</param>
        public ConfigXmlReader(string rawXml, string filename, int lineOffset)
            : this(rawXml, filename, lineOffset, false)
        {
        }

        /// <param name="rawXml">the raw xml representing the configuration section or element</param>
        /// <param name="filename">the config file name associated with this xml</param>
        /// <param name="lineOffset">the line number offset within the config file where this raw xml is written</param>
        /// <param name="lineNumberIsConstant">determines whether the line number is fixed or not</param>
        public ConfigXmlReader(string rawXml, string filename, int lineOffset, bool lineNumberIsConstant) :
            base(new StringReader(rawXml))
        {
            // No resolver, so external entities and DTDs are not fetched while parsing.
            XmlResolver = null;
            _RawXml = rawXml;
            _Filename = filename;
            _LineOffset = lineOffset;
            _LineNumberIsConstant = lineNumberIsConstant;
        }

        #endregion

        #region Public Methods

        internal ConfigXmlReader Clone()
        {
            return new ConfigXmlReader(_RawXml, _Filename, _LineOffset, _LineNumberIsConstant);
        }

        /// <summary>
        /// Constructs a new ConfigXmlReader for the inner xml
        /// represented by the element that the reader is currently
        /// parsed on
        /// </summary>
        public ConfigXmlReader GetInnerXmlConfigReader()
        {
            // The current line is passed on, so inner readers count from the element's position
            // in the file.
            int lineOffset = LineNumber;
            // ReadOuterXml moves this reader past the element, so the caller's Read loop continues
            // after it.
            string innerXml = ReadOuterXml();
            return new ConfigXmlReader(innerXml, _Filename, lineOffset);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases the unmanaged resources used by the XmlTextReader and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"> true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The raw text is dropped on dispose, so Clone after Dispose yields an empty
                // reader.
                _RawXml = string.Empty;
                // Close the xml reader/
                this.Close();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
