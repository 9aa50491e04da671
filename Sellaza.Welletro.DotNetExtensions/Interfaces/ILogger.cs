using System;
using System.Runtime.CompilerServices;

namespace Sellaza.Welletro.DotNetExtensions.Interfaces
{
    /// <summary>
    /// Logging of the Welletro services; the caller's member, file and line are filled in by the compiler.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// The caller-info parameters come before params args, so extra positional arguments fill
        /// memberName, sourceFilePath and sourceLineNumber first. Pass format values as a named
        /// args array, or the compiler-filled values are overwritten.
        /// </summary>
        void Debug(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Debug(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void DebugInfo(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void DebugInfo(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Error(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Error(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Event(string message);
        /// <summary>
        /// The Exception overloads take no typeOfCaller and no args.
        /// </summary>
        void Exception(string message, Exception ex, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
        void Exception(Exception ex, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
        void Fatal(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Fatal(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Info(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Info(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        /// <summary>
        /// A second string argument picks this overload, not the object one. A Type argument picks
        /// the typeOfCaller overload, and an Exception picks the exception overload.
        /// </summary>
        void Info(string message, string objectDescription, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
        void Info(string message, object obj, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
        void Trace(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Trace(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Warn(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Warn(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        void Duration(string message, double duration, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args);
        /// <summary>
        /// Omitting correlationId passes Guid.Empty, because new Guid() is all zeros.
        /// </summary>
        void WcfTrace(string message, string detail, string operationName, object[] inputs, object[] outputs, object returnVale, double duration, Guid correlationId = new Guid(), string moduleName = null);
        void Flush();
    }
}
