/*
 * Writes an optional job list for a contract path, the ini content, and the Valnerel program's
 * current log files into the application log, in a fixed order after a fixed wait.
 */
using System.IO;

using ZalroRix.Shared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.SDK;

using ZalroRix.Shared.FinancialBusinessFunctions;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelLogFile
{
    class ValnerelLogFiles
    {
        /// <summary>
        /// Passing null skips the job list, so only the program's own files are logged.
        /// </summary>
        internal static void LogAllValnerelLogFiles()
        {
            LogAllValnerelLogFilesAndJobList(null);
        }

        internal static void LogAllValnerelLogFilesAndJobList(string valnerelContractPath)
        {
            // The wait comes before any file is read, using ValnerelApi's fixed timeout for
            // reading log files.
            ValnerelApi.WaitTimeout(ValnerelApi.FixTimeout_CallFunction_ReadLogFiles);

            if (null != valnerelContractPath)
            {
                string valnerelJobListPathFileName = null;
                string valnerelJobListContent = ValnerelJobList.GetJobListFileContent(valnerelContractPath, out valnerelJobListPathFileName);

                // The job list is logged only when both its file name and its content came back,
                // and with the Text type rather than Error.
                if (null != valnerelJobListPathFileName &&
                    null != valnerelJobListContent)
                {
                    string msgTitle = string.Format(Resource1.ValnerelLogFile, Path.GetFileName(valnerelJobListPathFileName));
                    string msgText = string.Format(Resource1.ValnerelLogFileContent, valnerelJobListPathFileName, valnerelJobListContent);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Text, msgTitle, msgText);
                }
            }

            // The files follow in a fixed order: ini, ZVDF, VALNEREL, SWOX, then SWOXdll. Each
            // object reads ValnerelProgramPath and today's date itself.
            SwoxIni swoxIni = new SwoxIni(UserContext.Instance.ValnerelProgramPath);
            swoxIni.LogFile();

            Zvdf_xx_LogTxt zvdf_xx_LogTxt = new Zvdf_xx_LogTxt();
            zvdf_xx_LogTxt.LogLastEntry();

            Valnerel_xx_LogTxt valnerel_xx_LogTxt = new Valnerel_xx_LogTxt();
            valnerel_xx_LogTxt.LogLastEntries();

            Swox_xx_LogTxt swox_xx_LogTxt = new Swox_xx_LogTxt();
            swox_xx_LogTxt.LogLastEntries();

            SwoxDllLog swoxDllLog = new SwoxDllLog();
            swoxDllLog.LogLastEntries();
        }
    }
}
