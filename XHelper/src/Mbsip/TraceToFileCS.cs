/*
 * Appends millisecond-timestamped lines to a daily trace file named by putting the date before
 * NameOfTraceFile, which defaults to TraceLog.txt. The file lives in C:\Tmp\, or beside the
 * executing assembly when defExecPath is non-zero. Folder creation and writing happen under a
 * static lock, so concurrent calls within the process do not interleave.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows;

namespace XHelper.Mbsip
{
	public static class TraceToFileCS
	{
		static private object lockOnObject_TraceExceptions = new object();
		public static string NameOfTraceFile = null;

		public static void TraceLog(string logText)
		{
			if (TraceToFileCS.NameOfTraceFile == null)
			{
				TraceToFileCS.NameOfTraceFile = "TraceLog.txt";
			}

			StreamWriter w;

			DateTime dtu = DateTime.Now;
			string sdtu = System.String.Format("{0:yyyy.MM.dd-HH:mm:ss.fff}", dtu);
			string sdtu2 = System.String.Format("{0:yyyy.MM.dd_}", dtu);

			// For example, TraceLog.txt becomes yyyy.MM.dd_TraceLog.txt, so a new file starts each
			// day.
			string logName = sdtu2 + TraceToFileCS.NameOfTraceFile;

			int defExecPath = 0; //0=Custom, 1=Local


			string FullLogParentDirectory = null;

			if (defExecPath != 0)
			{
				FullLogParentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			}
			else
			{
				FullLogParentDirectory = "C:\\Tmp\\";
			}

			string FullLogFilePath = Path.Combine(FullLogParentDirectory, logName);

			lock (lockOnObject_TraceExceptions)
			{
				if (!Directory.Exists(FullLogParentDirectory))
				{
					Directory.CreateDirectory(FullLogParentDirectory);
				}
				if (File.Exists(FullLogFilePath))
				{
					w = File.AppendText(FullLogFilePath);
				}
				else
				{
					w = File.CreateText(FullLogFilePath);
				}

				w.WriteLine("[" + sdtu + "]" + logText);


				w.Close();
			}
		}
	}
}
