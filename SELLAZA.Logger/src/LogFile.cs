/*
 * Writes timestamped, module-tagged lines to a text file. The constructor fixes the file and
 * module. The format overload builds a message through GetFormatedString and passes it to the
 * plain overload, which opens, appends and closes the file on every call. Failures are swallowed,
 * so logging never reaches the caller.
 */
using System;
using System.IO;

namespace SELLAZA.Logger
{
    public class LogFile
    {
        public LogFile(string logFileName, string moduleName)
        {
            // An empty string is rejected here as well as null, and both cases raise
            // ArgumentNullException.
            if (string.IsNullOrEmpty(logFileName))
            {
                throw new ArgumentNullException(nameof(logFileName));
            }
            if (string.IsNullOrEmpty(moduleName))
            {
                throw new ArgumentNullException(nameof(moduleName));
            }
            LogFileName = logFileName;
            ModuleName = moduleName;
        }

        public void Append(string formatString, params object[] parameters)
        {
            // A format string with no parameters is dropped here, not logged verbatim.
            if (!string.IsNullOrEmpty(formatString) && parameters.Length > 0)
            {
                try
                {
                    var strMsg = GetFormatedString(formatString, parameters);
                    Append(strMsg);
                }
                catch (Exception e)
                {
                    // If formatting fails, a notice giving the parameter count and the exception
                    // text are logged instead.
                    try
                    {
                        var strMsg = string.Format("Logging the format string '{0}' with {1} parameters caused an exception", formatString, parameters.Length);
                        Append(strMsg);
                        Append(e.Message);
                    }
                    catch
                    {
                    }
                }
            }
        }

        public void Append(string logMsg)
        {
            if (!string.IsNullOrEmpty(logMsg))
            {
                // Each line is timestamp, tab, module, tab, message.
                var strToLog = string.Format("{0}\t{1}\t{2}", Now, ModuleName, logMsg);
                try
                {
                    // File.AppendText creates the file if it is missing.
                    using (var w = File.AppendText(LogFileName))
                    {
                        w.WriteLine(strToLog);
                        w.Flush();
                        w.Close();
                    }
                }
                catch
                {
                }
            }
        }

        private string LogFileName { get; set; }

        private string ModuleName { get; set; }

        /// <summary>
        /// Local time, day first, 24-hour clock.
        /// </summary>
        private static string Now => DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");

        private string GetFormatedString(string strFormat, params object[] parameters)
        {
            try
            {
                return string.Format(strFormat, parameters);
            }
            catch
            {
                // Null entries are replaced in the caller's own array before the single retry. A
                // second failure propagates to Append's catch.
                for (int i = 0; i < parameters.Length; i++)
                {
                    if (parameters[i] == null)
                    {
                        parameters[i] = string.Empty;
                    }
                }
                return string.Format(strFormat, parameters);
            }
        }
    }
}
