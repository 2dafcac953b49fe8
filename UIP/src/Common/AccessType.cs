/*
 * Enumerates whether an item may be read, written, or both.
 */
namespace UIP.Common
{
    public enum AccessType
    {
        Read = 0,
        Write = 1,
        ReadWrite = 2
    }
}
