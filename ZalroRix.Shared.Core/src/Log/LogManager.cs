/*
 * Process-wide logger. Callers reach the single LogManager through Instance and pass a level, a
 * type and a message, optionally with an exception, to one of the WriteLogMsg overloads. The
 * exception overloads turn the exception chain into a one-line cause plus a detail text. Every
 * path then ends in the string-detail overload, which checks the switch for the level and hands
 * the message to each registered sink delegate in turn. Until a custom sink is added, the only
 * sink writes to System.Diagnostics.Trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace ZalroRix.Shared.Core.Log
{
    public sealed class LogManager
    {
        /// <summary>
        /// Only the first five members are distinct values; every other name is an alias equal to
        /// one of them. So a message logged as Warn or WARNING is filtered and displayed exactly
        /// like Warning.
        /// </summary>
        public enum LogLevel
        {
            Debug = 0,
            Information = 1,
            Warning = 2,
            Error = 3,
            FatalError = 4,
            // The names the callers use for these levels.
            Info = Information, INFO = Information, Informational = Information, LOG_INFO = Information,
            Normal = Information, Notice = Information, Status = Information, Level2 = Information,
            Medium = Information, Log = Information, Loader = Information, ImportantDetailed = Information,
            LogFulfillment = Information, Verbose = Debug, Trace = Debug, DEBUG = Debug, V = Debug, Detail = Debug,
            Warn = Warning, WARN = Warning, WARNING = Warning, Deprecated = Warning, ERROR = Error, error = Error,
            LOG_ERROR = Error, Exception = Error, EXCEPTION = Error, CAUGHT_EXCEPTION = Error, ErrorLevel = Error,
            High = Error, System = Error, Fatal = FatalError, FATAL = FatalError, Panic = FatalError,
        }

        /// <summary>
        /// Only User (1) and Technical (2) are distinct; every other name is an alias of one of
        /// these. Code that compares against User, such as the LogViewer filter, therefore also
        /// accepts UserAction or UserMode.
        /// </summary>
        public enum LogType
        {
            User = 1,
            Technical = 2,
            // The names the callers use: entries of the user's actions are User, all others Technical.
            UserOM = User, UserAction = User, UserAct = User, UserMode = User, File = Technical, FILE = Technical,
            Database = Technical, DB = Technical, Db = Technical, RunTime = Technical, SW_RUNTIME = Technical,
            Trace = Technical, DBInsertUpdate = Technical, Error = Technical, Message = Technical, Log = Technical,
            LOG = Technical, Logfile = Technical, LogFile = Technical, FileLog = Technical, FileOperation = Technical,
            Exception = Technical, General = Technical, AccountStatementData = Technical, Full = Technical,
            Info = Technical, Text = Technical, IO = Technical, Interface = Technical, FileHandler = Technical,
            EDoc = Technical, DAL = Technical, Dal = Technical, Communication = Technical,
            CommunicationWCF = Technical, ServerConsole = Technical, FilesToDB = Technical, Application = Technical,
            app = Technical, Detail = Technical, IdcBti = Technical, PCBrowser = Technical, Client = Technical,
            Programmbetrieb = Technical, Global = Technical, Register = Technical, Generic = Technical,
            Ebill = Technical, DatabaseData = Technical, ImportEDocuments = Technical, History = Technical,
            FGMLog = Technical, BE = Technical, NAXDatabase = Technical, Partner = Technical, Eventlog = Technical,
            EventLog = Technical, Function = Technical, Banking = Technical, DebugFile = Technical,
            Payment = Technical, FileAndDB = Technical, FileAndDb = Technical, Filesystem = Technical,
            PersistenceInfrastructure = Technical, AccessToDatabase = Technical, AccountStatementList = Technical,
            Logic = Technical, FileAndConsole = Technical, ToFileOnly = Technical, Synchronisation = Technical,
            Net = Technical, ApplicationGenerated = Technical, Service = Technical, Core = Technical,
            Unknown = Technical, Configuration = Technical, Standard = Technical, ErrorLog = Technical, G = Technical,
            FileOnly = Technical, LOG_ALL_CLIENT = Technical, SHARED = Technical, AP5000 = Technical, GUI = Technical,
            Gui = Technical, Program = Technical, APPLOG = Technical, FID = Technical, Debug = Technical,
            ToFileIfEnabled = Technical, Welletro = Technical, FinancialBusinessFunctions = Technical,
            ImportHandler = Technical, DbEvent = Technical, Local = Technical, LOGTYPE_APP = Technical, SC = Technical,
            Upload = Technical, Processing = Technical, Background = Technical, BOTH = Technical,
            AllLevels = Technical,
        }
        /// <summary>
        /// Debug output is off by default, while the other four levels start enabled. WriteLogMsg
        /// reads these switches on every call, so changes take effect at once.
        /// </summary>
        private bool logDebug = false;
        public delegate void WriteLog(DateTime dateTime, LogLevel logLevel, LogType logType, string logMsg, string detail);
        public static List<Object> valnerelHistory;
        public static bool valnerelLoginFailed;
        

        public delegate void ConfigChanged(bool logDetails, int logSize);

        /// <summary>
        /// Sinks are called in the order they were added. AddLogSink uses delegate equality,
        /// meaning the same method on the same target, to reject duplicates.
        /// </summary>
        private readonly List<WriteLog> logSinks = new List<WriteLog>();

        private bool logInformation = true;
        private bool logWarning = true;
        private bool logError = true;
        private bool logFatalError = true;

        //constructor
        LogManager()
        {
            // Default sink, so messages reach Trace before anything else is registered. The first
            // AddLogSink call that adds a new sink takes it out again.
            logSinks.Add(WriteTrace);
 
            valnerelHistory = new List<Object>();
            valnerelLoginFailed = false;
        }

        /// <summary>
        /// Gives the static history list and flag the same fresh state the constructor sets,
        /// without creating a new LogManager.
        /// </summary>
        public void ResetHistory()
        {
            valnerelHistory = new List<Object>();
            valnerelLoginFailed = false;
        }


        //singleton instance
        private static volatile LogManager instance;
        private static object syncRoot = new Object();

        /// <summary>
        /// Double-checked locking. The unlocked null test keeps the common path free of the lock.
        /// The second test inside the lock stops two threads that both saw null from each creating
        /// an instance.
        /// </summary>
        public static LogManager Instance
        {
            [DebuggerStepThrough]
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new LogManager();
                    }
                }

                return instance;
            }
        }


        #region Properties

        /// <summary>
        /// Matches the LogManagerVersion text that LogFile.IsCompatible requires in a file header.
        /// </summary>
        public string Version
        {
            get { return "1.1"; }
        }

        public bool LogInformation
        {
            get { return logInformation; }
            set { logInformation = value; }
        }

        public bool LogWarning
        {
            get { return logWarning; }
            set { logWarning = value; }
        }

        public bool LogError
        {
            get { return logError; }
            set { logError = value; }
        }

        public bool LogFatalError
        {
            get { return logFatalError; }
            set { logFatalError = value; }
        }

        public bool LogDebug
        {
            get { return logDebug; }
            set { logDebug = value; }
        }

        #endregion Properties

        #region Public Functions

        /// <summary>
        /// Adding a sink that is not already present also removes the built-in Trace sink. This
        /// works because a delegate for WriteTrace on this instance compares equal to the one added
        /// in the constructor.
        /// </summary>
        public void AddLogSink(WriteLog writeLog)
        {
            if (!logSinks.Contains(writeLog))
            {
                RemoveSink(WriteTrace);
                logSinks.Add(writeLog);
            }
        }

        public void RemoveSink(WriteLog writeLog)
        {
            if (logSinks.Contains(writeLog))
            {
                logSinks.Remove(writeLog);
            }
        }

        /// <summary>
        /// Afterwards no message goes anywhere until a sink is added, since WriteLogMsg only loops
        /// over this list.
        /// </summary>
        public void RemoveAllSinks()
        {
            logSinks.Clear();
        }

        public void WriteLogMsg(LogLevel logLevel, LogType logType, string logMsg)
        {
            WriteLogMsg(logLevel, logType, logMsg, String.Empty);
        }

        public void WriteLogMsg(LogLevel logLevel, LogType logType, Process process)
        {
        }

        /// <summary>
        /// Builds a one-line cause from the exception chain. Take an InvalidOperationException
        /// "Save failed" that wraps an IOException "Disk full": the cause is "Save failed
        /// (System.InvalidOperationException) -&gt; Disk full (System.IO.IOException)". With logMsg
        /// "Writing report" the message becomes "Writing report." followed by the Strings.LogCause
        /// text and that cause.
        /// </summary>
        public void WriteLogMsg(LogLevel logLevel, LogType logType, string logMsg, Exception ex)
        {
            // An empty message together with no exception leaves nothing to log, so the call is
            // dropped.
            if (String.IsNullOrEmpty(logMsg) && ex == null)
            {
                return;
            }

            string message;

            StringBuilder cause = new StringBuilder();

            if (ex is AggregateException)
            {
                // Flatten lifts the inner exceptions of nested AggregateExceptions into one list.
                // Each leaf is then listed once, and its own InnerException chain is not followed
                // here.
                AggregateException aggregateEx = ((AggregateException)ex).Flatten();
				 
				if (aggregateEx.InnerExceptions != null && aggregateEx.InnerExceptions.Count > 0)
                {
                    foreach (Exception innerEx in aggregateEx.InnerExceptions)
                    {
                        if (cause.Length > 0)
                        {
                            cause.Append(" -> ");
                        }

                        cause.AppendFormat("{0} ({1})",innerEx.Message,innerEx.GetType());                        
                    }
                }
                else
                {
                    cause.AppendFormat("{0} ({1})", aggregateEx.Message, aggregateEx.GetType());
                }
            }
            else
            {
                // Walks the InnerException chain from the outermost exception to the innermost.
                // When ex is null the loop does not run and the cause stays empty.
                Exception innerEx = ex;
                while (innerEx != null)
                {
                    if (cause.Length > 0)
                    {
                        cause.Append(" -> ");
                    }

                    cause.AppendFormat("{0} ({1})", innerEx.Message, innerEx.GetType());
                    innerEx = innerEx.InnerException;                    
                }
            }

            if (String.IsNullOrEmpty(logMsg))
            {
                message = cause.ToString();
            }
            else
            {
                if (ex == null)
                {
                    message = logMsg;                    
                }
                else
                {
                    // A period is added only when one is missing, so "Done" and "Done." both
                    // become "Done." before the cause text.
                    if (!logMsg.EndsWith("."))
                    {
                        logMsg = logMsg + ".";
                    }

					message =  string.Format("{0} {1} {2}", logMsg, Strings.LogCause, cause.ToString());
                }
            }

            // The detail is the text from Exceptions.ToText only when an exception was given;
            // otherwise it is null.
            WriteLogMsg(logLevel, logType, message, ex != null ? Exceptions.ToText(ex, true) : null);
        }

        /// <summary>
        /// ex.Message serves as logMsg, so the message text appears twice. An IOException "Disk
        /// full" gives "Disk full.", then the Strings.LogCause text, then "Disk full
        /// (System.IO.IOException)".
        /// </summary>
        public void WriteLogMsg(LogLevel logLevel, LogType logType, Exception ex)
        {
            if (ex == null) 
                return;
            else
                WriteLogMsg(logLevel, logType, ex.Message, ex);
        }

        /// <summary>
        /// Final step of every overload: an empty message is dropped, the switch for the level
        /// decides whether to log, and each sink receives the message. An exception from the switch
        /// or from any sink is traced instead of reaching the caller.
        /// </summary>
        public void WriteLogMsg(LogLevel logLevel, LogType logType, string logMsg, string detail)
        {
            try
            {
                if (String.IsNullOrEmpty(logMsg))
                {
                    return;
                }

                bool trace;

                switch (logLevel)
                {
                    case LogLevel.Debug:
                        trace = logDebug;
                        break;
                    case LogLevel.Information:
                        trace = logInformation;
                        break;
                    case LogLevel.Warning:
                        trace = logWarning;
                        break;
                    case LogLevel.Error:
                        trace = logError;
                        break;
                    case LogLevel.FatalError:
                        trace = logFatalError;
                        break;
                    // Values outside the five defined levels, such as a cast (LogLevel)7, have no
                    // switch and are always passed on.
                    default:
                        trace = true;
                        break;
                }

                if (trace)
                {
                    // If a sink throws, control jumps to the catch below, so the sinks after it
                    // are skipped for this message.
                    foreach (WriteLog writer in logSinks)
                    {
                        // DateTime.Now is read anew for each sink, so two sinks can get slightly
                        // different timestamps for the same message.
                        writer(DateTime.Now, logLevel, logType, logMsg, detail);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Write log failed. Cause:" + ex.Message);
            }
        }

        #endregion Public Functions

        #region Private Functions

        /// <summary>
        /// Built-in sink that writes the time, message and detail as one Trace line. Level and type
        /// are not included.
        /// </summary>
        private void WriteTrace(DateTime dateTime, LogLevel logLevel, LogType logType, string logMsg, string detail)
        {
            Trace.WriteLine(string.Format("{0} {1}. Details:{2}", dateTime, logMsg, detail));
        }
        #endregion Private Functions
    }
}
