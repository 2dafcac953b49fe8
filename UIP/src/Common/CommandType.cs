/*
 * Enumerates the two command kinds: read and write.
 */
namespace UIP.Common
{
    public enum CommandType
    {
        Read = 0,
        Write = 1
    }
}
