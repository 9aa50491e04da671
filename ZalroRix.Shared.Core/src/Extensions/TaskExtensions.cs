/*
 * Runs delegates on thread-pool tasks. It can block for the result with the caller's
 * SynchronizationContext cleared, hand the result to a UI continuation, or wait at most a timeout
 * before returning a default. Optional wait cursors are disposed once the work ends or fails, and
 * failures are logged through LogManager.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.Core.Extensions
{
	public static class TaskExtensions
	{
		/// <summary>
		/// Blocks the calling thread on Result. A failure in func arrives as an AggregateException,
		/// which is logged and rethrown.
		/// </summary>
		public static T ExecuteWithoutSynchronizationContext<T>(this Func<T> func, bool showWaitCursor = false, Form parent = null)
		{
			ShowWaitCursor waitCursor = showWaitCursor ? new ShowWaitCursor(parent) : null;
			SynchronizationContext synchronizationContext = SynchronizationContext.Current;
			try
			{
				// The context is cleared only for this call and put back in finally when the
				// caller had one.
				SynchronizationContext.SetSynchronizationContext(null);
				return Task.Factory.StartNew(() => func()).Result;
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "ExecuteWithoutSynchronizationContext failed", ex);
				throw;
			}
			finally
			{
				if (waitCursor != null)
				{
					waitCursor.Dispose();
				}
				if (synchronizationContext != null)
				{
					SynchronizationContext.SetSynchronizationContext(synchronizationContext);
				}
			}
		}

		/// <summary>
		/// The inner timeout returns defaultValue when func fails or runs too long, so this call
		/// yields defaultValue instead of throwing for those cases.
		/// </summary>
		public static T ExecuteWithoutSynchronizationContextWithTimeout<T>(this Func<T> func, int timeoutMs, T defaultValue)
		{
			Func<T> timedFunc = () => func.ExecuteWithTimeout(timeoutMs, defaultValue).Result;
			return timedFunc.ExecuteWithoutSynchronizationContext(showWaitCursor: false, parent: null);
		}

		/// <summary>
		/// This must be called on a thread that has a SynchronizationContext, such as a WinForms UI
		/// thread, because FromCurrentSynchronizationContext throws otherwise. The continuation
		/// then runs back on that thread.
		/// </summary>
		public static void ExecuteFollowedByUIAction<T>(this Func<T> backgroundFunc, Action<T> uiAction, bool showWaitCursor = false, Form parent = null)
		{
			ShowWaitCursor waitCursor = (showWaitCursor ? new ShowWaitCursor(parent) : null);
			Task.Factory.StartNew(delegate
			{
				// Background threads do not inherit the user's UI culture, so it is set here
				// before resource texts are read.
				UserContext.Instance.SetCurrentThreadUICulture();
				return backgroundFunc();
			}).ContinueWith(delegate(Task<T> t)
			{
				try
				{
					if (t.Exception != null)
					{
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "ExecuteFollowedByUIAction failed", t.Exception);
					}
					// After a failure, t.Result rethrows, so uiAction is skipped, but the wait
					// cursor is still disposed.
					uiAction(t.Result);
				}
				finally
				{
					if (waitCursor != null)
					{
						waitCursor.Dispose();
					}
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		/// <summary>
		/// Unlike the generic overload, uiAction still runs after a failed backgroundAction,
		/// because the failure is only logged.
		/// </summary>
		public static void ExecuteFollowedByUIAction(this Action backgroundAction, Action uiAction, bool showWaitCursor = false, Form parent = null)
		{
			ShowWaitCursor waitCursor = (showWaitCursor ? new ShowWaitCursor(parent) : null);
			Task.Factory.StartNew(delegate
			{
				UserContext.Instance.SetCurrentThreadUICulture();
				backgroundAction();
			}).ContinueWith(delegate(Task t)
			{
				try
				{
					if (t.Exception != null)
					{
						LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "ExecuteFollowedByUIAction failed", t.Exception);
					}
					uiAction();
				}
				finally
				{
					if (waitCursor != null)
					{
						waitCursor.Dispose();
					}
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		/// <summary>
		/// Races func against Task.Delay. Only a completion of func without an exception returns
		/// its value; a timeout, a failure or any exception caught below ends in defaultValue.
		/// </summary>
		public static async Task<T> ExecuteWithTimeout<T>(this Func<T> func, int timeoutInMs, T defaultValue)
		{
			try
			{
				using (Task<T> backgroundTask = Task.Factory.StartNew(() => func()))
				{
					using (Task task = await Task.WhenAny(backgroundTask, Task.Delay(timeoutInMs)).ConfigureAwait(continueOnCapturedContext: false))
					{
						if (task == backgroundTask)
						{
							if (backgroundTask.Exception != null)
							{
								LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "ExecuteWithTimeout failed", backgroundTask.Exception);
							}
							if (backgroundTask.Exception == null)
							{
								return backgroundTask.Result;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "ExecuteWithTimeout failed", ex);
			}
			return defaultValue;
		}
	}
}
