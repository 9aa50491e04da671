/*
 * Writes log lines to three files and to an injected logger. The level methods route by LogType to
 * one of three private writers: a fixed application log, a fixed temporary log, or the batch log
 * named by ValnerelLogFileName. Each writer creates its file if missing and appends one
 * "time|LEVEL|message" line under a single shared semaphore. The WriteLog overloads write to the
 * batch file directly and mirror the line to the logger. Temp log content is copied into the batch
 * log with AppendAllTextFromTempLogTask and then removed with DeleteTempLogTask, in that order;
 * public methods swallow exceptions and report failure as false.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Common.IO
{
    public class ValnerelLogManager : IValnerelLogManager
    {
        private readonly XHelper.ServiceContracts.ILogger _logger;
        private readonly IHelperManager _helperManager;
        private readonly IFileManager _fileManager;
        /// <summary>
        /// Batch log path; while it is null or empty, WriteLogTask returns false and both WriteLog
        /// overloads return before writing anywhere, the logger included.
        /// </summary>
        private string _valnerelLogFileName;
        /// <summary>
        /// The temp log is always accessed with the file manager flag true, the application and
        /// batch logs with false.
        /// </summary>
        private const string _TEMP_LOG_FILE_NAME = "CommModuleTempLog.txt";
        private const string _APP_LOG_FILE_NAME = "CommModuleLog.txt";
        /// <summary>
        /// One permit shared by all three file writers, so writes to different files still wait on
        /// each other; the WriteLog overloads and the temp-log copy and delete do not take it.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// The logger is requested under this type's full name, as in the other constructor.
        /// </summary>
        public ValnerelLogManager(IHelperManager helperManager) 
        {
            _fileManager = helperManager.FileManager;
            _helperManager = helperManager;
            _logger = helperManager.LogManager.GetLogger(typeof(ValnerelLogManager).FullName);
        }

        /// <summary>
        /// Use this overload when the batch log file is known up front. With the other constructor,
        /// nothing is written to the batch log until ValnerelLogFileName is set.
        /// </summary>
        public ValnerelLogManager(IHelperManager helperManager, string logFileName)
        {
            _fileManager = helperManager.FileManager;
            _logger = helperManager.LogManager.GetLogger(typeof(ValnerelLogManager).FullName);
            _helperManager = helperManager;
            _valnerelLogFileName = logFileName;
        }

        /// <summary>
        /// Can change at any time; each write reads the current value, so later lines go to the new
        /// file.
        /// </summary>
        public string ValnerelLogFileName
        {
            get { return _valnerelLogFileName; }
            set { _valnerelLogFileName = value; }
        }


        /// <summary>
        /// Reads the whole temp log and appends it to the batch log. It does not clear the temp
        /// log, so calling it twice without DeleteTempLogTask in between copies the same lines
        /// twice. Any exception yields false.
        /// </summary>
        public async Task<bool> AppendAllTextFromTempLogTask()
        {
            bool isDone = false;
            try
            {
                var logLine = await _fileManager.ReadAllTextTask(_TEMP_LOG_FILE_NAME, true);
                isDone = await _fileManager.AppendAllTextTask(_valnerelLogFileName, false, logLine);
            }
            catch {}

            return isDone;
        }

        /// <summary>
        /// Run after a successful AppendAllTextFromTempLogTask, or lines not yet copied are lost;
        /// exceptions yield false.
        /// </summary>
        public async Task<bool> DeleteTempLogTask()
        {
            var isDone = false;
            try
            {
                 isDone = await _fileManager.DeleteFileTask(_TEMP_LOG_FILE_NAME, true);
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Maps LogType to a writer: Application, Temporary and LogByBatchLogId each pick one, and
        /// any other value writes nothing and returns false. The writer's result is returned, and
        /// an exception from it becomes false.
        /// </summary>
        public async Task<bool> InfoTask(LogType logType, string message)
        {
            var isDone = false;
            try 
            { 
                switch(logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Info, message);
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Info, message);
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Info, message);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }
        
        /// <summary>
        /// Same routing after string.Format: InfoTask(LogType.Application, "Got {0} files", 3)
        /// appends "&lt;time&gt;|INFO|Got 3 files" to the application log. A format error, such as
        /// "{1}" with one argument, is caught before any write, so the call returns false.
        /// </summary>
        public async Task<bool> InfoTask(LogType logType, string message, params object[] arguments)
        {
            var isDone = false;
            try
            {
                switch (logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Info, string.Format(message, arguments));
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Info, string.Format(message, arguments));
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Info, string.Format(message, arguments));
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Same routing as InfoTask, with the level written as DEBUG.
        /// </summary>
        public async Task<bool> DebugTask(LogType logType, string message)
        {
            var isDone = false;
            try
            {
                switch (logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Debug, message);
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Debug, message);
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Debug, message);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Formats first, as the Info overload does, then writes at DEBUG.
        /// </summary>
        public async Task<bool> DebugTask(LogType logType, string message, params object[] arguments)
        {
            var isDone = false;
            try
            {
                switch (logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Debug, string.Format(message, arguments));
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Debug, string.Format(message, arguments));
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Debug, string.Format(message, arguments));
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Same routing, with the level written as ERROR.
        /// </summary>
        public async Task<bool> ErrorTask(LogType logType, string message)
        {
            var isDone = false;
            try
            {
                switch (logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Error, message);
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Error, message);
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Error, message);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Formatting overload of ErrorTask; a format error returns false without writing.
        /// </summary>
        public async Task<bool> ErrorTask(LogType logType, string message, params object[] arguments)
        {
            var isDone = false;
            try
            {
                switch (logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Error, string.Format(message, arguments));
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Error, string.Format(message, arguments));
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Error, string.Format(message, arguments));
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Same routing, with the level written as FATAL.
        /// </summary>
        public async Task<bool> FatalTask(LogType logType, string message)
        {
            var isDone = false;
            try
            {
                switch (logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Fatal, message);
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Fatal, message);
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Fatal, message);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Formatting overload of FatalTask.
        /// </summary>
        public async Task<bool> FatalTask(LogType logType, string message, params object[] arguments)
        {
            var isDone = false;
            try
            {
                switch (logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Fatal, string.Format(message, arguments));
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Fatal, string.Format(message, arguments));
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Fatal, string.Format(message, arguments));
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Appends the exception's Message and, on a new line, its StackTrace to the message before
        /// routing at FATAL. A null exception throws while the text is built; that is caught, so
        /// nothing is written and false is returned.
        /// </summary>
        public async Task<bool> FatalExceptionTask(LogType logType, Exception exception, string message)
        {
            var isDone = false;
            try
            {
                var finalMessage = message +
                                   $" ExceptionMessage = \"{exception.Message}\"" +
                                   Environment.NewLine +
                                    $" StackTrace = \"{exception.StackTrace}\""; 
                switch (logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Fatal, finalMessage);
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Fatal, finalMessage);
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Fatal, finalMessage);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Unlike the overload above, this one formats the message and embeds exception.ToString(),
        /// which in .NET already carries the type, message and stack trace, followed by StackTrace
        /// on its own line.
        /// </summary>
        public async Task<bool> FatalExceptionTask(LogType logType, Exception exception, string message, params object[] arguments)
        {
            var isDone = false;
            try
            {
                var finalMessage = string.Format(message, arguments) +
                                   $" ExceptionMessage = \"{exception.ToString()}\"" +
                                   Environment.NewLine +
                                   $"StackTrace = \"{exception.StackTrace}\"";

                switch (logType)
                {
                    case LogType.Application:
                        isDone = await WriteApplicationLogTask(LogLevel.Fatal, finalMessage);
                        break;
                    case LogType.Temporary:
                        isDone = await WriteTempLogTask(LogLevel.Fatal, finalMessage);
                        break;
                    case LogType.LogByBatchLogId:
                        isDone = await WriteLogTask(LogLevel.Fatal, finalMessage);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // ignored
            }
            return isDone;
        }

        /// <summary>
        /// Always timestamps the line.
        /// </summary>
        public async Task WriteLog(string logLine)
        {
            await WriteLog(logLine, true);
        }

        /// <summary>
        /// Works in two phases. First the line goes to the batch file through Write, outside the
        /// semaphore, and the file is created when missing; a failure is kept as text rather than
        /// thrown. Then the same line, plus any failure text after a tab, goes to the logger, whose
        /// errors are ignored. An unset batch name returns from inside the first try, so the logger
        /// is skipped too.
        /// </summary>
        public async Task WriteLog(string logLine, bool withTimeStamp)
        {
            var exString = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(_valnerelLogFileName)) return;
                var logText = new StringBuilder();

                // DateTime.Now uses the current culture's default format, unlike the fixed pattern
                // in the private writers; without a timestamp the line still starts with a tab.
                if (withTimeStamp) logText.Append(DateTime.Now);
                logText.Append("\t");
                logText.Append(logLine);

                var isExists = await _fileManager.Exists(_valnerelLogFileName);

                if (!isExists)
                {
                    // The handle from CreateFile is disposed at once; only the file's existence
                    // matters before Write.
                    using (await _fileManager.CreateFile(_valnerelLogFileName, true))
                    { }
                }

                await _fileManager.Write(_valnerelLogFileName, logText.ToString());
                
            }
            catch (Exception ex)
            { 
                // Kept so the second phase can report it.
                exString = ex.ToString();
            }

            try
            {
                var logText = new StringBuilder();

                if (withTimeStamp) logText.Append(DateTime.Now);
                logText.Append("\t");
                logText.Append(logLine);

                if(!string.IsNullOrEmpty(exString))
                {
                    logText.Append("\t");
                    logText.Append(exString);
                }

                await _logger.Info(logText);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The template receives DateTime.Now as {0} and the line as {1}: template "{0:HH:mm} {1}"
        /// with line "done" writes something like "14:05 done". Same two phases and early return as
        /// the overload above.
        /// </summary>
        public async Task WriteLog(string logLine, string template)
        {
            var exString = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(_valnerelLogFileName)) return;

                var isExists = await _fileManager.Exists(_valnerelLogFileName);

                if (!isExists)
                {
                    using (await _fileManager.CreateFile(_valnerelLogFileName, true))
                    { }
                }
                await _fileManager.Write(_valnerelLogFileName, string.Format(template, DateTime.Now, logLine));
            }
            catch (Exception ex)
            {
                exString = ex.ToString();
            }

            try
            {
                // The failure text is appended to the template after a tab before formatting; when
                // there was no failure, only a trailing tab is added.
                var str = string.Format(template +"\t"+ exString, DateTime.Now, logLine);
                await _logger.Info(str);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Waits on the semaphore before the exists check, so two callers cannot both create the
        /// file or interleave lines. The finally releases it even when a file call throws; the
        /// exception then reaches the public method's catch.
        /// </summary>
        private async Task<bool> WriteApplicationLogTask(LogLevel level, string message)
        {
            if (string.IsNullOrEmpty(_APP_LOG_FILE_NAME)) return false;

            await _semaphore.WaitAsync();
            try
            {
                var exists = await _fileManager.Exists(_APP_LOG_FILE_NAME, false);
                if (!exists)
                {
                    await _fileManager.CreateFileTask(_APP_LOG_FILE_NAME, false);
                }

                // Lines look like "yyyy.MM.dd-HH:mm:ss.fff|LEVEL|message", with the level
                // upper-cased from the enum name, so Error gives ERROR.
                var timeLog = string.Format("{0:yyyy.MM.dd-HH:mm:ss.fff}", DateTime.Now);

                var logText = new StringBuilder();
                logText.Append(timeLog).Append("|").Append(level.ToString().ToUpper()).Append("|").Append(message);
                return await _fileManager.AppendLineTask(_APP_LOG_FILE_NAME, false, logText.ToString());
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Checks the batch name before waiting, so an unset name returns false without touching
        /// the semaphore.
        /// </summary>
        private async Task<bool> WriteLogTask(LogLevel level, string message)
        {
            if (string.IsNullOrEmpty(_valnerelLogFileName)) return false;

            await _semaphore.WaitAsync();
            try
            {
                var exists = await _fileManager.Exists(_valnerelLogFileName, false);
                if (!exists)
                {
                    await _fileManager.CreateFileTask(_valnerelLogFileName, false);
                }

                var timeLog = string.Format("{0:yyyy.MM.dd-HH:mm:ss.fff}", DateTime.Now);

                var logText = new StringBuilder();
                logText.Append(timeLog).Append("|").Append(level.ToString().ToUpper()).Append("|").Append(message);
                return await _fileManager.AppendLineTask(_valnerelLogFileName, false, logText.ToString());
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Same pattern for the temp log, with no name check since the name is a constant; every
        /// call passes true, matching the copy and delete methods.
        /// </summary>
        private async Task<bool> WriteTempLogTask(LogLevel level, string message)
        {
            await _semaphore.WaitAsync();
            try
            {
                var exists = await _fileManager.Exists(_TEMP_LOG_FILE_NAME, true);
                if (!exists)
                {
                    await _fileManager.CreateFileTask(_TEMP_LOG_FILE_NAME, true);
                }

                var timeLog = string.Format("{0:yyyy.MM.dd-HH:mm:ss.fff}", DateTime.Now);

                var logText = new StringBuilder();
                logText.Append(timeLog).Append("|").Append(level.ToString().ToUpper()).Append("|").Append(message);
                return await _fileManager.AppendLineTask(_TEMP_LOG_FILE_NAME, true, logText.ToString());
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
