using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Util;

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

    /// <summary>
    /// The container a plug-in starts its data sources with: types load through UIP's loader.
    /// </summary>
    public class DPIContainer : IDPIContainer
    {
        public ITypeLoader TypeLoader
        {
            get { return new TypeLoader(); }
        }
    }
}
