using System;
using System.IO;

namespace NorviVo
{
	internal static class ClassLogger
	{
		/// <summary>
		/// Appends one time-stamped line to the log file, creating its folder when needed. A log
		/// that cannot be written never stops the job.
		/// </summary>
		internal static void WriteLog(string logLine, string logFileFullPath)
		{
			try
			{
				string dir = Path.GetDirectoryName(logFileFullPath);
				if (!string.IsNullOrEmpty(dir))
					Directory.CreateDirectory(dir);
				File.AppendAllText(logFileFullPath, string.Format("{0:dd.MM.yyyy HH:mm:ss.fff} NorviVo: {1}\r\n", DateTime.Now, logLine));
			}
			catch (Exception)
			{
			}
		}

		internal static void DebugLog(string logLine)
		{
			System.Diagnostics.Debug.WriteLine(logLine, "NorviVo");
		}
	}
}
