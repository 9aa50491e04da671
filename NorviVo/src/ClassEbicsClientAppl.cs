/*
 * Loads a native library from the startup folder, asks it how many jobs are queued, reads each job
 * once the native side reports it ready, and then executes them in order. All jobs are read before
 * any runs, and each one is told whether it is first or last and its index. Any exception ends the
 * whole run and is written to a log file in the startup folder's log subfolder.
 */
using System;
using System.Text;

namespace NorviVo
{
	// Main class of project (comparable to main() function).
	internal class ClassEbicsClientAppl
	{
		/// <summary>
		/// Built at the start of run() so that failures caught there can be logged to it.
		/// </summary>
		private string logFileFullPath = string.Empty;
		private string valnerelInstallPath = string.Empty;

		internal void run()
		{
			try
			{
				valnerelInstallPath = System.Windows.Forms.Application.StartupPath;
				logFileFullPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "log");
				logFileFullPath = System.IO.Path.Combine(logFileFullPath, GetLogFilenameOnly());

				LoadSwoxDll();

				// Initialize()
				int numOfJobs = ClassNativeMethods.GetEbicsJobNumber();

				// A zero or negative count aborts the run through the catch below, which logs this
				// message.
				if (numOfJobs < 1)
				{
					throw new System.Exception("No jobs found.");
				}

				ClassEClientJob1[] jobs = new ClassEClientJob1[numOfJobs];

				// Read jobs
				for (int i = 0; i < numOfJobs; i++)
				{
					jobs[i] = ReadJob();
					// No pause follows the last read; e.g. three jobs give two 50 ms pauses.
					if ((i + 1) < numOfJobs)
					{
						System.Threading.Thread.Sleep(50); // milliseconds
					}
				}

				// Execute jobs
				for (int i = 0; i < numOfJobs; i++)
				{
					bool isFirst = (i == 0);
					bool isLast = ((i + 1) == numOfJobs);

					jobs[i].Execute(isFirst, isLast, i);
				}

				UnloadSwoxDll();
			}
			catch (Exception ex)
			{
				ClassLogger.WriteLog("Cannot 'run()' EbicsClientAppl. Exception: " + ex.ToString(), logFileFullPath);
				UnloadSwoxDll();
			}
		}

		// This LoadLibary() must be called first and once.
		private void LoadSwoxDll()
		{
			ClassNativeMethods.LoadLibrary(System.IO.Path.Combine(valnerelInstallPath, "swox.dll"));
		}

		private void UnloadSwoxDll()
		{
		}

		// the only definition of the path used in this assembly!!!
		private string GetLogFilenameOnly()
		{
			// The day of month is padded to two digits, e.g. the 5th gives ZVDF_05.Log.Txt, so the
			// same name recurs every month.
			return string.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00"));
		}

		private ClassEClientJob1 ReadJob()
		{
			// wait for job to be ready (job state 1)
			while (ClassNativeMethods.GetEbicsJobState() != 1)
			{
				System.Threading.Thread.Sleep(100); // milliseconds
			}

			// GetEbicsJob()

			int deviceContextId = 0;
			int jobId = 0;

			// Each buffer's capacity is passed right after it; the order parameter buffer gets
			// 4096 instead of 512.
			const int cMaxNumOfWords = 512; // UInt32
			StringBuilder transferType = new StringBuilder(cMaxNumOfWords);
			StringBuilder uploadFilename = new StringBuilder(cMaxNumOfWords);
			StringBuilder hostAddress = new StringBuilder(cMaxNumOfWords);
			const int cMaxNumOfWordsXmlParams = 4096; // UInt32
			StringBuilder orderParams = new StringBuilder(cMaxNumOfWordsXmlParams);
			int iWasHistoric = 0;
			StringBuilder historicDateRangeStart = new StringBuilder(cMaxNumOfWords);
			StringBuilder historicDateRangeEnd = new StringBuilder(cMaxNumOfWords);

			ClassNativeMethods.GetEbicsJob(ref deviceContextId, ref jobId,
				transferType, cMaxNumOfWords,
				uploadFilename, cMaxNumOfWords,
				hostAddress, cMaxNumOfWords,
				orderParams, cMaxNumOfWordsXmlParams,
				ref iWasHistoric, historicDateRangeStart, cMaxNumOfWords,
				historicDateRangeEnd, cMaxNumOfWords);

			return new ClassEClientJob1(deviceContextId, jobId, null, transferType.ToString(), uploadFilename.ToString(), hostAddress.ToString(), orderParams.ToString(),
										iWasHistoric, historicDateRangeStart.ToString(), historicDateRangeEnd.ToString(), logFileFullPath, valnerelInstallPath);
		}

		private DateTime GetDateFromValnerelDateString(string datum)
		{
			// Reads the first eight characters as a 4-digit year, 2-digit month and 2-digit day;
			// shorter or non-numeric input throws.
			return new DateTime(Convert.ToInt32(datum.Substring(0, 4)), Convert.ToInt32(datum.Substring(4, 2)), Convert.ToInt32(datum.Substring(6, 2)));
		}
	}
}
