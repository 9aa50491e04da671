/*
 * Creates loggers by wrapping the NLog logger of the given name in XLogger, behind the service's
 * ILogger contract.
 */
using XHelper.ServiceContracts;
using NLog;
using ILogger = XHelper.ServiceContracts.ILogger;

namespace XHelper
{
    public class XLogManager : ILogManager
    {
        public ILogger GetLogger(string loggerName)
        {
            var logger = LogManager.GetLogger(loggerName);
            return new XLogger(logger);
        }
    }
}
