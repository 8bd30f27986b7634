/*
 * Byte-sized log severities, rising from Trace to Fatal; zero is Undefined.
 */
namespace MELDEMEX.Logging.Contracts
{
    public enum LogLevel : byte
    {
        Undefined = 0,
        Trace = 1,
        Debug = 2,
        Info = 3,
        Warn = 4,
        Error = 5,
        Fatal = 6
    }
}
