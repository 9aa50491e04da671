/*
 * Returns an ILogger for a given logger name.
 */
namespace XHelper.ServiceContracts
{
    public interface ILogManager
    {
        ILogger GetLogger(string loggerName);
    }
}
