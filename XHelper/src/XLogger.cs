/*
 * Adapts an NLog Logger to the project's ILogger contract by making each level method
 * asynchronous. Every call queues the write on the thread pool with Task.Run and completes once
 * NLog has handled it, so awaiting callers are not blocked. Calls that are not awaited may be
 * written in a different order from the one they were made in. Instances can only be created
 * inside the assembly, because the constructor is internal.
 */
using System;
using System.Threading.Tasks;
using NLog;

namespace XHelper
{
    public class XLogger : XHelper.ServiceContracts.ILogger
    {
        /// <summary>
        /// Set once by the constructor with no null check, so a null logger fails only on the first
        /// call, inside the queued task.
        /// </summary>
        private readonly Logger _logger;

        internal XLogger(Logger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// value is captured by the closure and formatted by NLog on the pool thread, so a mutable
        /// object logged here shows its state at write time, not at call time.
        /// </summary>
        public async Task Debug<T>(T value)
        {
            await Task.Run(() => { _logger.Debug(value); });
        }

        public async Task Debug<T>(IFormatProvider formatProvider, T value)
        {
            await Task.Run(() => { _logger.Debug(formatProvider, value); });
        }

        public async Task DebugException(string message, Exception exception)
        {
            await Task.Run(() => { _logger.DebugException(message, exception); });
        }

        public async Task Info<T>(T value)
        {
            await Task.Run(() => { _logger.Info(value); });
        }

        public async Task Info(string message, string objectDescription)
        {
            // Both strings are combined into one entry, e.g. ("Saved", "Order 7") logs "Message:
            // Saved" and "Description: Order 7" as two lines joined by CRLF.
            await Task.Run(() => { _logger.Info( string.Format("Message: {0}\r\nDescription: {1}", message,objectDescription)); });
        }

        public async Task Info<T>(IFormatProvider formatProvider, T value)
        {
            await Task.Run(() => { _logger.Info(formatProvider, value); });
        }

        public async Task InfoException(string message, Exception exception)
        {
            await Task.Run(() => { _logger.InfoException(message, exception); });
        }
        public async Task Warn<T>(T value)
        {
            await Task.Run(() => { _logger.Warn(value); });
        }

        public async Task Warn<T>(IFormatProvider formatProvider, T value)
        {
            await Task.Run(() => { _logger.Warn(formatProvider, value); });
        }

        public async Task WarnException(string message, Exception exception)
        {
            await Task.Run(() => { _logger.WarnException(message, exception); });
        }

        public async Task Error<T>(T value)
        {
            await Task.Run(() => { _logger.Error(value); });
        }

        public async Task Error<T>(IFormatProvider formatProvider, T value)
        {
            await Task.Run(() => { _logger.Error(formatProvider, value); });
        }

        public async Task ErrorException(string message, Exception exception)
        {
            await Task.Run(() => { _logger.ErrorException(message, exception); });
        }

        public async Task Fatal<T>(T value)
        {
            await Task.Run(() => { _logger.Fatal(value); });
        }

        public async Task Fatal<T>(IFormatProvider formatProvider, T value)
        {
            await Task.Run(() => { _logger.Fatal(formatProvider, value); });
        }

        public async Task FatalException(string message, Exception exception)
        {
            await Task.Run(() => { _logger.FatalException(message, exception); });
        }

        public async Task Exception(Exception exception)
        {
            // Logs at Error level with an empty message, so only the exception's own details are
            // recorded.
            await Task.Run(() => { _logger.ErrorException(string.Empty, exception); });
        }
    }
}
