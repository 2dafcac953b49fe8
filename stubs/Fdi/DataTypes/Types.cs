// Stand-in for the FDI host API (namespace Fdi.DataTypes), written from the project's callers.
using System;

namespace Fdi.DataTypes
{
    /// <summary>
    /// Access rights of a node. The project only casts a value to this type; the members are this
    /// stand-in's own.
    /// </summary>
    [Flags]
    public enum AccessRight
    {
        None = 0,
        Read = 1,
        Write = 2,
        ReadWrite = Read | Write
    }

    /// <summary>
    /// A text with its locale, for example ("Pressure", "en-US").
    /// </summary>
    public class LocalizedText
    {
        public LocalizedText(string text, string locale)
        {
            Text = text;
            Locale = locale;
        }

        public string Text { get; private set; }

        public string Locale { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// Engineering unit information: a unit code and its display name.
    /// </summary>
    public class EUInfo
    {
        public EUInfo(int unitId, LocalizedText displayName)
        {
            UnitId = unitId;
            DisplayName = displayName;
        }

        public int UnitId { get; private set; }

        public LocalizedText DisplayName { get; private set; }
    }
}
