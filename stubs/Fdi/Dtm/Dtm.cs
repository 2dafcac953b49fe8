// Stand-in for the FDI host API (namespace Fdi.Dtm), written from the project's callers.
using System;

namespace Fdi.Dtm
{
    /// <summary>
    /// Marks the class the host creates as the UIP.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class UIPActivationClassAttribute : Attribute
    {
    }

    /// <summary>
    /// Trace levels. The project only stores one; the members are this stand-in's own.
    /// </summary>
    [Flags]
    public enum TraceEventTypes
    {
        None = 0,
        Critical = 1,
        Error = 2,
        Warning = 4,
        Information = 8,
        Verbose = 16
    }
}
