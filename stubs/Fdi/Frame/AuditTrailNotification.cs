// Stand-in for the FDI host API (namespace Fdi.Frame.AuditTrail), written from the project's callers.
namespace Fdi.Frame.AuditTrail
{
    /// <summary>
    /// One audit-trail entry as free text.
    /// </summary>
    public class AuditTrailNotification
    {
        public AuditTrailNotification(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
