namespace UIP.Common
{
    /// <summary>
    /// Priority of a request; a lower value is served first.
    /// </summary>
    public enum DiagnosticPriority
    {
        Normal = 1
    }
}
