/*
 * Declares an asynchronous logger in which every method returns a Task of bool, and each write
 * method is tagged with a LogType. Info, debug, error and fatal each come as a plain message and
 * as a format-style message with params arguments. Fatal also has overloads that carry an
 * exception. ValnerelLogFileName holds a log file name. Two further methods act on the temporary
 * log: one appends its text and the other deletes it.
 */
using System;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO
{
    public interface IValnerelLogManager
    {
        string ValnerelLogFileName { get; set; }

        Task<bool> AppendAllTextFromTempLogTask();

        Task<bool> DeleteTempLogTask();

        Task<bool> InfoTask(LogType logType, string message);

        Task<bool> InfoTask(LogType logType, string message, params object[] arguments);

        Task<bool> DebugTask(LogType logType, string message);

        Task<bool> DebugTask(LogType logType, string message, params object[] arguments);

        Task<bool> ErrorTask(LogType logType, string message);

        Task<bool> ErrorTask(LogType logType, string message, params object[] arguments);

        Task<bool> FatalTask(LogType logType, string message);

        Task<bool> FatalTask(LogType logType, string message, params object[] arguments);

        Task<bool> FatalExceptionTask(LogType logType, Exception exception, string message);

        Task<bool> FatalExceptionTask(LogType logType, Exception exception, string message, params object[] arguments);
    }
}
