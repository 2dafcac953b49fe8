// Stand-in for the FDI host API (namespace Fdi), written from the project's callers.
namespace Fdi
{
    /// <summary>
    /// Progress of a long operation, reported through Fdi.Dtm.Ui.ProgressCallback.
    /// </summary>
    public class ProgressInfo
    {
        public ProgressInfo(int percentComplete)
        {
            PercentComplete = percentComplete;
        }

        public int PercentComplete { get; private set; }
    }
}
