/*
 * Appends timestamped lines to a text log. WriteLog opens the given file for appending, writes one
 * line, closes it and swallows any I/O error. DebugLog takes the path from the DebugLog app
 * setting and writes nothing when that setting is missing or blank.
 */
using System;
using System.IO;
using System.Configuration;

namespace XHelper.Ebics
{
	internal static class Logger
	{
		public static void WriteLog(string logLine, string filename)
		{
			if (string.IsNullOrEmpty(filename))
				return;

			StreamWriter fswl = null;
			Boolean isopen = false;

			try
			{
				fswl = new StreamWriter(filename, true);
				isopen = true;
				fswl.WriteLine("{0} - {1}", DateTime.Now.ToString("yyyy.MM.dd HH.mm.ss"), logLine);
				fswl.Close();
				fswl.Dispose();
			}
			catch (Exception)
			{
				try { if (isopen) fswl.Close(); if (fswl != null) fswl.Dispose(); }
				catch (Exception)
				{
					// ignored
				}
			}
		}

		public static void DebugLog(string logLine)
		{
			object fileName = ConfigurationManager.AppSettings["DebugLog"];
			if (fileName == null)
				return;
			string filename = fileName.ToString();
			if (string.IsNullOrWhiteSpace(filename))
				return;

			WriteLog(logLine, filename);
		}
	}

}
