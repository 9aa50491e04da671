/*
 * Lets XHelper components log through the Valnerel log manager by implementing their ILogger over
 * a ValnerelLogManager passed in at construction. Calls go straight through, with no buffering and
 * no state beyond that one reference.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq
{
    /// <summary>
    /// Adapts the XHelper ILogger to ValnerelLogManager, always logging by batch log id; only
    /// Debug&lt;T&gt;(T) and DebugException are forwarded, and every other member throws
    /// NotImplementedException.
    /// </summary>
    public class AvaloqLogWrapper : XHelper.ServiceContracts.ILogger
    {
        /// <summary>
        /// The only state; every call that is forwarded goes to this manager.
        /// </summary>
        private ValnerelLogManager _innerLogger;

        /// <summary>
        /// The manager is stored as given with no null check, so a null here only shows up on the
        /// first forwarded call.
        /// </summary>
        public AvaloqLogWrapper(ValnerelLogManager valnerelLogger)
        {
            _innerLogger = valnerelLogger;
        }

        public Task Debug<T>(T value)
        {
            // Logs the value's ToString text at debug level; for a reference type, a null value
            // makes ToString throw before anything is logged.
            return _innerLogger.DebugTask(LogType.LogByBatchLogId, value.ToString());
        }

        public Task Debug<T>(IFormatProvider formatProvider, T value)
        {
            throw new NotImplementedException();
        }

        public Task DebugException(string message, Exception exception)
        {
            // Debug-level exceptions are written at fatal level, with the exception passed before
            // the message, in the order FatalExceptionTask takes them.
            return _innerLogger.FatalExceptionTask(LogType.LogByBatchLogId, exception, message);
        }

        public Task Error<T>(T value)
        {
            throw new NotImplementedException();
        }

        public Task Error<T>(IFormatProvider formatProvider, T value)
        {
            throw new NotImplementedException();
        }

        public Task ErrorException(string message, Exception exception)
        {
            throw new NotImplementedException();
        }

        public Task Exception(Exception exception)
        {
            throw new NotImplementedException();
        }

        public Task Fatal<T>(T value)
        {
            throw new NotImplementedException();
        }

        public Task Fatal<T>(IFormatProvider formatProvider, T value)
        {
            throw new NotImplementedException();
        }

        public Task FatalException(string message, Exception exception)
        {
            throw new NotImplementedException();
        }

        public Task Info(string message, string objectDescription)
        {
            throw new NotImplementedException();
        }

        public Task Info<T>(T value)
        {
            throw new NotImplementedException();
        }

        public Task Info<T>(IFormatProvider formatProvider, T value)
        {
            throw new NotImplementedException();
        }

        public Task InfoException(string message, Exception exception)
        {
            throw new NotImplementedException();
        }

        public Task Warn<T>(T value)
        {
            throw new NotImplementedException();
        }

        public Task Warn<T>(IFormatProvider formatProvider, T value)
        {
            throw new NotImplementedException();
        }

        public Task WarnException(string message, Exception exception)
        {
            throw new NotImplementedException();
        }        
    }
}
