using System;
using UIP.Network;
using UIP.Data;
using UIP.Common;

namespace UIP.Localization
{
    /// <summary>
    /// Represents a formatter used to format values to display to the user
    /// <remarks>
    /// Formatter should provide an override for each formatter type defined in the FormatterDefinition.
    /// </remarks>
    /// </summary>
    public class FormatterBase
    {
        /// <summary>
        /// Defines the device for the formatter
        /// </summary>
        public IDevice Device { get; set; }

        /// <summary>
        /// Defines the formatter 
        /// </summary>
        public FormatterDefinition Definition { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        protected FormatterBase()
        {
        }

        /// <summary>
        /// Initializes the formatter
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Releases all resource used by the object,
        /// </summary>
        public void Dispose()
        {
            // Derived formatters that own more resources override Dispose(bool) and call the base
            // so the Definition is still released.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged, managed resources for the control
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The formatter disposes the Definition assigned to it from outside. A definition
                // handed to this formatter should not be used elsewhere after Dispose.
                if (Definition != null)
                    Definition.Dispose();
            }
        }
    }

}
