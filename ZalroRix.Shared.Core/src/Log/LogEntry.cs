/*
 * Holds one log record read back from a log file as six read-only strings. LogFile creates these
 * while parsing and returns them to callers. The values are fixed when the object is built.
 */
using System;

namespace ZalroRix.Shared.Core.Log
{
    public class LogEntry
    {
        private string dateTime = string.Empty;
        private string logLevel = string.Empty;
        private string logType = string.Empty;
        private string logMessage = string.Empty;
        private string detail = string.Empty;
        private string callStack = string.Empty;

        public string DateTime
        {
            get { return dateTime; }
        }

        public string LogLevel
        {
            get { return logLevel; }
        }

        public string LogType
        {
            get { return logType; }
        }

        public string LogMessage
        {
            get { return logMessage; }
        }

        public string Detail
        {
            get { return detail; }
        }

        public string CallStack
        {
            get { return callStack; }
        }

        /// <summary>
        /// Each null argument is stored as an empty string, so no property ever returns null. For
        /// example, an entry with no CallStack element arrives here as null and reads back as
        /// empty.
        /// </summary>
        public LogEntry(string dateTime, string logLevel, string logType, string logMessage, string detail, string callstack)
        {
            this.dateTime = dateTime ?? String.Empty;
            this.logLevel = logLevel ?? String.Empty;
            this.logType = logType ?? String.Empty;
            this.logMessage = logMessage ?? String.Empty;
            this.detail = detail ?? String.Empty;
            this.callStack = callstack ?? String.Empty;
        }
    }
}
