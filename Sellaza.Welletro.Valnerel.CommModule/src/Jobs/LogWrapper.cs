/*
 * Adapts a ValnerelLogManager to the XHelper ILogger contract so XHelper code can log through it.
 * Every call is forwarded as a task under the LogByBatchLogId log type. The three exception
 * methods all map to FatalExceptionTask, and Debug logs the value's ToString() text.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs
{
    public partial class LogWrapper : XHelper.ServiceContracts.ILogger
    {
        /// <summary>
        /// Set once by the constructor; every interface method delegates to this instance.
        /// </summary>
        private readonly ValnerelLogManager _innerLogger;

        public LogWrapper(ValnerelLogManager valnerelLogger)
        {
            _innerLogger = valnerelLogger;
        }

        public Task Debug<T>(T value)
        {
            return _innerLogger.DebugTask(Contracts.Common.IO.LogType.LogByBatchLogId, value.ToString());
        }

        public Task DebugException(string message, Exception exception)
        {
            return _innerLogger.FatalExceptionTask(Contracts.Common.IO.LogType.LogByBatchLogId, exception, message);
        }

        public Task ErrorException(string message, Exception exception)
        {
            return _innerLogger.FatalExceptionTask(Contracts.Common.IO.LogType.LogByBatchLogId, exception, message);
        }

        public Task FatalException(string message, Exception exception)
        {
            return _innerLogger.FatalExceptionTask(Contracts.Common.IO.LogType.LogByBatchLogId, exception, message);
        }

        public Task Info(string message, string objectDescription)
        {
            return _innerLogger.InfoTask(Contracts.Common.IO.LogType.LogByBatchLogId, message);
        }
    }
}
