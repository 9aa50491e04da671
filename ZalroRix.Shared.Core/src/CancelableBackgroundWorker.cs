using System;
using System.ComponentModel;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Wraps a <see cref="BackgroundWorker"/>, allowing all code to use all implementations, e.g. same workflow code is used by sever and client. This workflow code should throw a cancel exception, instead of using a boolean cancel flag.
    /// </summary>
	public class CancelableBackgroundWorker : ICancelableWorker
	{
		private readonly BackgroundWorker backgroundWorker;
		public CancelableBackgroundWorker(BackgroundWorker backgroundWorker)
		{
			this.backgroundWorker = backgroundWorker;
		}

		public bool CancellationPending
		{
			get { return this.backgroundWorker.CancellationPending; }
		}

		public void CheckCancellationPending(string message = null)
		{
			if (this.backgroundWorker.CancellationPending)
			{
				if (message == null)
				{
					// Workflow code stops by exception rather than by polling a flag, so shared
					// code behaves the same on server and client.
					throw new OperationCanceledException();

				}
				else
				{
					throw new OperationCanceledException(message);
				}

			}
		}
	}
}
