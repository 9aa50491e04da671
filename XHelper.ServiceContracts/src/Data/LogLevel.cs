/*
 * Severity levels for log entries, numbered from Debug = 1 up to Fatal = 5.
 */
namespace XHelper.ServiceContracts.Data
{
    public enum LogLevel
    {
        Debug = 1,

        Info = 2,

        Warn = 3,

        Error = 4,

        Fatal = 5
    }
}
