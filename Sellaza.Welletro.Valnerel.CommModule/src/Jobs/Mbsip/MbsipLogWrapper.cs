/*
 * Bridges an ILogger caller onto a ValnerelLogManager that is handed in at construction. Every
 * call that writes something goes to the same inner logger and is tagged with
 * LogType.LogByBatchLogId. The Task the inner logger returns is passed straight back, so callers
 * await the real write.
 */
using System;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Mbsip
{
	/// <summary>
	/// Adapts ValnerelLogManager to ILogger; only Debug&lt;T&gt;(T) and DebugException write to the log,
	/// and every other member throws NotImplementedException.
	/// </summary>
	public class MbsipLogWrapper : ILogger
	{
		/// <summary>
		/// Set once in the constructor; both writing members depend on it.
		/// </summary>
		private ValnerelLogManager _innerLogger;

		public MbsipLogWrapper(ValnerelLogManager valnerelLogger)
		{
			_innerLogger = valnerelLogger;
		}


		public System.Threading.Tasks.Task Debug<T>(T value)
		{
			// The value is turned into text with ToString before logging, so a null value throws
			// NullReferenceException and nothing is logged.
			return _innerLogger.DebugTask(LogType.LogByBatchLogId, value.ToString());
		}

		public System.Threading.Tasks.Task Debug<T>(IFormatProvider formatProvider, T value)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task DebugException(string message, Exception exception)
		{
			// Routes to the inner logger's FatalExceptionTask, so entries from here are written
			// through its fatal-exception path and not a debug-level one.
			return _innerLogger.FatalExceptionTask(LogType.LogByBatchLogId, exception, message);
		}


		public System.Threading.Tasks.Task Error<T>(T value)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task Error<T>(IFormatProvider formatProvider, T value)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task ErrorException(string message, Exception exception)
		{
			throw new NotImplementedException();
		}


		public System.Threading.Tasks.Task Exception(Exception exception)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task Fatal<T>(T value)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task Fatal<T>(IFormatProvider formatProvider, T value)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task FatalException(string message, Exception exception)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task Info(string message, string objectDescription)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task Info<T>(T value)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task Info<T>(IFormatProvider formatProvider, T value)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task InfoException(string message, Exception exception)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task Warn<T>(T value)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task Warn<T>(IFormatProvider formatProvider, T value)
		{
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task WarnException(string message, Exception exception)
		{
			throw new NotImplementedException();
		}
	}

}
