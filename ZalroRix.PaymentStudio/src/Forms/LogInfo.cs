/*
 * Immutable record of one log entry's level, type and message, set once in the constructor and
 * exposed through read-only properties that use the LogManager level and type enums.
 */
using ZalroRix.Shared.Core.Log;
namespace ZalroRix.PaymentStudio.Forms
{
    class LogInfo
    {
        private LogManager.LogLevel logLevel;
        private LogManager.LogType logType;
        private string msg;

        public LogInfo(LogManager.LogLevel logLevel, LogManager.LogType logType, string msg)
        {
            this.logLevel = logLevel;
            this.logType = logType;
            this.msg = msg;
        }

        public LogManager.LogLevel LogLevel
        {
            get { return logLevel; }
        }

        public LogManager.LogType LogType
        {
            get { return logType; }
        }

        public string Msg
        {
            get { return msg; }
        }
    }
}
