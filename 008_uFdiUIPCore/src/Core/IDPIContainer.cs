using uFdiUIP.Core.Interfaces;

namespace uFdiUIP.Core
{
    /// <summary>
    /// What the plug-in instance gives its data sources.
    /// </summary>
    public interface IDPIContainer
    {
        /// <summary>
        /// Loads the types a configuration names, such as command types.
        /// </summary>
        ITypeLoader TypeLoader { get; }
    }
}
