using System;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs
{
    /// <summary>
    /// The remaining ILogger levels, written like the ones above into the batch-log file logger;
    /// warnings go to the error level, which is the nearest one the logger has.
    /// </summary>
    public partial class LogWrapper
    {
        public Task Debug<T>(IFormatProvider formatProvider, T value)
        {
            return _innerLogger.DebugTask(Contracts.Common.IO.LogType.LogByBatchLogId, Convert.ToString(value, formatProvider));
        }

        public Task Info<T>(T value)
        {
            return _innerLogger.InfoTask(Contracts.Common.IO.LogType.LogByBatchLogId, value.ToString());
        }

        public Task Info<T>(IFormatProvider formatProvider, T value)
        {
            return _innerLogger.InfoTask(Contracts.Common.IO.LogType.LogByBatchLogId, Convert.ToString(value, formatProvider));
        }

        public Task InfoException(string message, Exception exception)
        {
            return _innerLogger.FatalExceptionTask(Contracts.Common.IO.LogType.LogByBatchLogId, exception, message);
        }

        public Task Warn<T>(T value)
        {
            return _innerLogger.ErrorTask(Contracts.Common.IO.LogType.LogByBatchLogId, value.ToString());
        }

        public Task Warn<T>(IFormatProvider formatProvider, T value)
        {
            return _innerLogger.ErrorTask(Contracts.Common.IO.LogType.LogByBatchLogId, Convert.ToString(value, formatProvider));
        }

        public Task WarnException(string message, Exception exception)
        {
            return _innerLogger.FatalExceptionTask(Contracts.Common.IO.LogType.LogByBatchLogId, exception, message);
        }

        public Task Error<T>(T value)
        {
            return _innerLogger.ErrorTask(Contracts.Common.IO.LogType.LogByBatchLogId, value.ToString());
        }

        public Task Error<T>(IFormatProvider formatProvider, T value)
        {
            return _innerLogger.ErrorTask(Contracts.Common.IO.LogType.LogByBatchLogId, Convert.ToString(value, formatProvider));
        }

        public Task Fatal<T>(T value)
        {
            return _innerLogger.FatalTask(Contracts.Common.IO.LogType.LogByBatchLogId, value.ToString());
        }

        public Task Fatal<T>(IFormatProvider formatProvider, T value)
        {
            return _innerLogger.FatalTask(Contracts.Common.IO.LogType.LogByBatchLogId, Convert.ToString(value, formatProvider));
        }

        public Task Exception(Exception exception)
        {
            return _innerLogger.FatalExceptionTask(Contracts.Common.IO.LogType.LogByBatchLogId, exception, exception.Message);
        }
    }
}
