/*
 * Copies today's part of several text log files, found in the Log folder under
 * UserContext.Instance.ValnerelProgramPath, into the application log. LogBase holds the shared
 * extraction: it finds a date prefix in the file and logs everything from there to the end, or the
 * whole file when no prefix matches. Each subclass fixes one file name, some built from the day of
 * the month, and captures DateTime.Today when constructed so the name and the searched date agree.
 * When the program path is empty, the file path stays null and logging does nothing.
 */
using System;
using System.IO;
using System.Text;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

using ZalroRix.Shared.FinancialBusinessFunctions; 

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelLogFile
{
    class LogBase
    {
        internal const string LogSubFolder = "Log";

        /// <summary>
        /// Nothing is logged when the path is null, the file is missing, or reading fails. Both
        /// branches log with the Error type.
        /// </summary>
        internal void LogAllEntriesDDMMYY(string logPathFileName, DateTime currentDate)
        {
            if (null != logPathFileName &&
                File.Exists(logPathFileName))
            {
                string fileContent = null;

                if (FileEx.ReadDataFromFile(
                    logPathFileName,
                    System.Text.Encoding.UTF8,
                    out fileContent) &&
                    null != fileContent)
                {
                    // Two spellings of the date are tried. Day 5 and month 9 give "05.09."
                    // followed either by the last two year digits and a space, or by all four year
                    // digits and a space.
                    string currentDatePrefix = string.Format("{0:D2}.{1:D2}.{2:D2} ", currentDate.Day, currentDate.Month, currentDate.Year % 100);
                    int idxFound = fileContent.IndexOf(currentDatePrefix);
                    currentDatePrefix = string.Format("{0:D2}.{1:D2}.{2:D4} ", currentDate.Day, currentDate.Month, currentDate.Year);
                    int idxFoundAlternative = fileContent.IndexOf(currentDatePrefix);
                    // Each IndexOf finds the first occurrence of its form, and the larger index
                    // picks whichever form starts later. -1 remains only when neither form
                    // appears; for example, 120 and -1 give 120.
                    int idxFoundMax = Math.Max(idxFound, idxFoundAlternative);
                    
                    if (idxFoundMax >= 0)
                    {
                        string msgTitle = string.Format(Resource1.ValnerelLogFile, Path.GetFileName(logPathFileName));
                        string msgText = string.Format(Resource1.ValnerelLogFileExtraction, logPathFileName, fileContent.Substring(idxFoundMax));
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Error, msgTitle, msgText);
                    }
                    else
                    {
                        // Without a dated entry, the entire file content is logged.
                        string msgTitle = string.Format(Resource1.ValnerelLogFile, Path.GetFileName(logPathFileName));
                        string msgText = string.Format(Resource1.ValnerelLogFileExtraction, logPathFileName, fileContent);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Error, msgTitle, msgText);
                    }
                }
            }
        }
    }

    class SwoxDllLog : LogBase
    {
        private const string SwoxDllLogFileName = "SWOXdll.Log";
        /// <summary>
        /// Stays null when no program path is set. GetValueOrDefault then yields DateTime.MinValue,
        /// but the path is null as well, so nothing is read.
        /// </summary>
        private DateTime? currentDate = null;
        private string swoxDllLogPathFileName = null;

        internal SwoxDllLog()
        {
            if (false == string.IsNullOrEmpty(UserContext.Instance.ValnerelProgramPath))
            {
                string logFolder = Path.Combine(UserContext.Instance.ValnerelProgramPath, LogSubFolder);
                currentDate = DateTime.Today;
                swoxDllLogPathFileName = Path.Combine(logFolder, SwoxDllLogFileName);
            }
        }

        internal void LogLastEntries()
        {
            LogAllEntriesDDMMYY(swoxDllLogPathFileName, currentDate.GetValueOrDefault());
        }
    }

    class Swox_xx_LogTxt : LogBase
    {
        /// <summary>
        /// The day of the month fills {0:D2}, so day 7 gives a name ending in "_07.Log.txt". The
        /// file therefore changes daily, and each name recurs every month.
        /// </summary>
        private const string Swox_xx_LogTxtFileName = "SWOX_{0:D2}.Log.txt";
        private DateTime? currentDate = null;
        private string swox_xx_LogTxtPathFileName = null;

        internal Swox_xx_LogTxt()
        {
            if (false == string.IsNullOrEmpty(UserContext.Instance.ValnerelProgramPath))
            {
                string logFolder = Path.Combine(UserContext.Instance.ValnerelProgramPath, LogSubFolder);
                currentDate = DateTime.Today;
                // currentDate was assigned just above, so Value cannot throw here.
                swox_xx_LogTxtPathFileName = string.Format(Swox_xx_LogTxtFileName, currentDate.Value.Day);
                swox_xx_LogTxtPathFileName = Path.Combine(logFolder, swox_xx_LogTxtPathFileName);
            }
        }

        internal void LogLastEntries()
        {
            LogAllEntriesDDMMYY(swox_xx_LogTxtPathFileName, currentDate.GetValueOrDefault());
        }
    }

    class Valnerel_xx_LogTxt : LogBase
    {
        private const string Valnerel_xx_LogTxtFileName = "VALNEREL_{0:D2}.Log.txt";
        private DateTime? currentDate = null;
        private string valnerel_xx_LogTxtPathFileName = null;

        internal Valnerel_xx_LogTxt()
        {
            if (false == string.IsNullOrEmpty(UserContext.Instance.ValnerelProgramPath))
            {
                string logFolder = Path.Combine(UserContext.Instance.ValnerelProgramPath, LogSubFolder);
                currentDate = DateTime.Today;
                valnerel_xx_LogTxtPathFileName = string.Format(Valnerel_xx_LogTxtFileName, currentDate.Value.Day);
                valnerel_xx_LogTxtPathFileName = Path.Combine(logFolder, valnerel_xx_LogTxtPathFileName);
            }
        }

        internal void LogLastEntries()
        {
            LogAllEntriesDDMMYY(valnerel_xx_LogTxtPathFileName, currentDate.GetValueOrDefault());
        }
    }

    class Zvdf_xx_LogTxt : LogBase
    {
        private const string Zvdf_xx_LogTxtFileName = "ZVDF_{0:D2}.Log.txt";
        private DateTime? currentDate = null;
        private string zvdf_xx_LogTxtPathFileName = null;

        internal Zvdf_xx_LogTxt()
        {
            if (false == string.IsNullOrEmpty(UserContext.Instance.ValnerelProgramPath))
            {
                string logFolder = Path.Combine(UserContext.Instance.ValnerelProgramPath, LogSubFolder);
                currentDate = DateTime.Today;
                zvdf_xx_LogTxtPathFileName = string.Format(Zvdf_xx_LogTxtFileName, currentDate.Value.Day);
                zvdf_xx_LogTxtPathFileName = Path.Combine(logFolder, zvdf_xx_LogTxtPathFileName);
            }
        }

        /// <summary>
        /// Unlike LogAllEntriesDDMMYY, searches only the four-digit date preceded by "Start: " and
        /// uses LastIndexOf, so only the text from today's last start onward is logged. Without a
        /// match the whole file is logged. currentDate.Value cannot throw, because the path is
        /// non-null only when currentDate was set.
        /// </summary>
        internal void LogLastEntry()
        {
            if (null != zvdf_xx_LogTxtPathFileName &&
                File.Exists(zvdf_xx_LogTxtPathFileName))
            {
                string fileContent = null;

                if (FileEx.ReadDataFromFile(
                    zvdf_xx_LogTxtPathFileName,
                    System.Text.Encoding.UTF8,
                    out fileContent) &&
                    null != fileContent)
                {
                    string currentDatePrefix = string.Format("Start: {0:D2}.{1:D2}.{2:D4} ", currentDate.Value.Day, currentDate.Value.Month, currentDate.Value.Year);
                    int idxFound = fileContent.LastIndexOf(currentDatePrefix);

                    if (idxFound >= 0)
                    {
                        string msgTitle = string.Format(Resource1.ValnerelLogFile, Path.GetFileName(zvdf_xx_LogTxtPathFileName));
                        string msgText = string.Format(Resource1.ValnerelLogFileExtraction, zvdf_xx_LogTxtPathFileName, fileContent.Substring(idxFound));
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Error, msgTitle, msgText);
                    }
                    else
                    {
                        string msgTitle = string.Format(Resource1.ValnerelLogFile, Path.GetFileName(zvdf_xx_LogTxtPathFileName));
                        string msgText = string.Format(Resource1.ValnerelLogFileExtraction, zvdf_xx_LogTxtPathFileName, fileContent);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Error, msgTitle, msgText);
                    }
                }
            }
        }
    }
}
