// Stand-in for the FDI host API (namespace Fdi), written from the project's callers.
using System.Collections.Generic;

namespace Fdi
{
    /// <summary>
    /// The list type the host API uses for requests and results. Callers use new(), Add, Count,
    /// the indexer, ForEach and IndexOf, which List already gives.
    /// </summary>
    public class FdiList<T> : List<T>
    {
    }
}
