/*
 * Forwards every log call to TrackerHelper.SendTrackerMessage, tagging it with a level string such
 * as "Debug", "Warn" or "Duration", the module name, and the caller's member, file and line filled
 * in by the compiler attributes. The context and correlation id are fixed per instance, and the
 * module name is worked out once in the constructor from the entry assembly or, failing that, from
 * the call stack. Overloads that take an exception turn it into detail text through GetDetail,
 * while those without one send an empty detail. Only Duration passes a duration value; the other
 * level methods pass null in that slot.
 */
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using System;
using System.Reflection;
using System.Text;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Security.Principal;
using System.ServiceModel.Channels;

namespace Sellaza.Welletro.Common.Service
{
    public class Logger : ILogger
    {
        /// <summary>
        /// Context and correlation id are captured at construction and sent with every message, so
        /// one Logger instance belongs to one request or flow.
        /// </summary>
        private readonly ILoggerContext loggerContext;
        private readonly Guid correlationId;
        private readonly string moduleName;

        public Logger(ILoggerContext context, Guid corId)
        {
            this.loggerContext = context;
            this.correlationId = corId;

            // Computed once per instance, so every message from this Logger carries the same
            // module name, the assembly's simple name.
            Assembly topMostAssembly = GetTopMostSellazaAssembly();
            moduleName = topMostAssembly.GetName().Name;
        }

        private static Assembly GetTopMostSellazaAssembly()
        {
            // GetEntryAssembly returns null when the process was not started from a managed
            // executable, for example when hosted by unmanaged code; only then is the stack
            // searched.
            Assembly topMostAssembly = Assembly.GetEntryAssembly();

            if (topMostAssembly == null)
            {
                StackTrace stackTrace = new StackTrace();

                // Walks from the innermost frame outward, overwriting the result while frames
                // belong to modules whose names start with one of the three prefixes, so it ends
                // with the outermost frame of the unbroken run at the top of the stack; the first
                // frame outside those modules stops the search, and if frame 0 already fails the
                // result stays null.
                for (int i = 0; i < stackTrace.FrameCount; i++)
                {
                    MethodBase ms = stackTrace.GetFrame(i).GetMethod();

                    if (ms.Module.Name.StartsWith("Sellaza.")
                        || ms.Module.Name.StartsWith("ValnerelCppWp")
                        || ms.Module.Name.StartsWith("IsClnt32"))
                    {
                        topMostAssembly = ms.Module.Assembly;
                        continue;
                    }

                    break; // Stop Searching the Trace
                }
            }

            return topMostAssembly;
        }

        public virtual void Debug(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            // The exception becomes detail text via GetDetail; null fills the duration slot and
            // the optional args are forwarded unchanged.
            TrackerHelper.SendTrackerMessage(message, GetDetail(exception), "Debug", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Debug(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            // Same call with an empty detail; each remaining level method comes as this pair,
            // differing only in the level text.
            TrackerHelper.SendTrackerMessage(message, "", "Debug", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }


        public virtual void DebugInfo(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, GetDetail(exception), "DebugInfo", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void DebugInfo(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, "", "DebugInfo", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Error(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, GetDetail(exception), "Error", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Error(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, "", "Error", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Event(string message)
        {
            // No caller attributes here, so file, line, type and member go out blank or zero.
            TrackerHelper.SendTrackerMessage(message, "", "Event", moduleName, "", 0, null, "", loggerContext, null, correlationId);
        }


        public virtual void Exception(string message, Exception ex, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            TrackerHelper.SendTrackerMessage(message, GetDetail(ex), "Exception", moduleName, sourceFilePath, sourceLineNumber, null, memberName, loggerContext, null, correlationId);
        }

        public virtual void Exception(Exception ex, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Uses the exception's own Message as the log message, so ex must not be null here.
            TrackerHelper.SendTrackerMessage(ex.Message, GetDetail(ex), "Exception", moduleName, sourceFilePath, sourceLineNumber, null, memberName, loggerContext, null, correlationId);
        }

        public virtual void Fatal(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, GetDetail(exception), "Fatal", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Fatal(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, "", "Fatal", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Info(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, GetDetail(exception), "Info", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Info(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, "", "Info", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        /// <summary>
        /// A string second argument binds here rather than to the object overload, being the closer
        /// match, and is sent as detail unchanged.
        /// </summary>
        public virtual void Info(string message, string objectDescription,
            [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            TrackerHelper.SendTrackerMessage(message, objectDescription, "Info", moduleName, sourceFilePath, sourceLineNumber, null, memberName, loggerContext, null, correlationId);
        }

        public virtual void Info(string message, object obj, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The object's ToString text becomes the detail; a null object gives an empty string.
            TrackerHelper.SendTrackerMessage(message, obj?.ToString() ?? "", "Info", moduleName, sourceFilePath, sourceLineNumber, null, memberName, loggerContext, null, correlationId);
        }

        public virtual void Trace(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, GetDetail(exception), "Trace", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Trace(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, "", "Trace", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Warn(string message, Exception exception, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, GetDetail(exception), "Warn", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public virtual void Warn(string message, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            TrackerHelper.SendTrackerMessage(message, "", "Warn", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, null, correlationId, args);
        }

        public void Duration(string message, double duration, Type typeOfCaller = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, params object[] args)
        {
            // Splits at the first "###": "Load###rows=5" sends message "Load" with detail
            // "rows=5"; without the marker the whole text is the message and the detail is empty.
            int p = message.IndexOf("###");
            string detail = string.Empty;

            if (p != -1)
            {
                detail = message.Substring(p + 3);
                message = message.Substring(0, p);
            }
            

            TrackerHelper.SendTrackerMessage(message, detail, "Duration", moduleName, sourceFilePath, sourceLineNumber, typeOfCaller, memberName, loggerContext, duration, correlationId, args);
        }

        /// <summary>
        /// The correlationId and moduleName parameters hide the instance fields, so the values
        /// passed in are sent: an omitted correlation id is Guid.Empty and an omitted module name
        /// is null, not this Logger's own values. The detail argument travels in the source-file
        /// slot, operationName in the member slot, and the built argument list becomes the detail.
        /// </summary>
        public virtual void WcfTrace(string message, string detail, string operationName, object[] inputs, object[] outputs, object returnVale, double duration, Guid correlationId = new Guid(), string moduleName = null)
        {
            StringBuilder stringBuilder = new StringBuilder();

            try
            {
                // Lists each non-null input on its own indented line under "Arguments:"; a null or
                // empty array leaves the detail empty.
                if (inputs != null)
                    if (inputs.Length != 0)
                    {
                        stringBuilder.AppendLine("Arguments: ");
                        foreach (object input in inputs)
                            if (input != null)
                            {
                                stringBuilder.Append("  ");
                                stringBuilder.AppendLine(input.ToString());
                            }
                    }
            }
            catch { }

            // If an input's ToString threw, the catch above has swallowed it and the message still
            // goes out with the arguments listed before it.
            TrackerHelper.SendTrackerMessage(message, stringBuilder.ToString(),
                "WcfTrace", moduleName, detail, 0, null, operationName, loggerContext, null, correlationId: correlationId);
        }

        /// <summary>
        /// Does nothing in this class; a derived logger may override it.
        /// </summary>
        public virtual void Flush()
        {
        }

        /// <summary>
        /// Builds the detail text: the message and a blank line, then the Data entries, the stack
        /// trace and, recursively, each inner exception under an "InnerException:" heading.
        /// </summary>
        protected string GetDetail(Exception ex)
        {
            try
            {
                if (ex != null)
                {
                    StringBuilder stb = new StringBuilder();
                    stb.AppendLine(ex.Message);
                    stb.AppendLine();

                    // The remote address and user lines sit inside this block, so they appear only
                    // for exceptions whose Data holds at least one entry.
                    if (ex.Data != null && ex.Data.Count > 0)
                    {
                        stb.AppendLine("Data:");
                        foreach (System.Collections.DictionaryEntry item in ex.Data)
                        {
                            stb.AppendFormat("{0}: {1}", item.Key, item.Value); stb.AppendLine();
                        }

                        // OperationContext.Current is null outside a WCF operation, and the
                        // address line is then left out.
                        OperationContext context = OperationContext.Current;

                        if (context != null)
                        {
                            MessageProperties messageProperties = context.IncomingMessageProperties;

                            if (messageProperties != null)
                            {
                                RemoteEndpointMessageProperty endpointProperty = messageProperties[RemoteEndpointMessageProperty.Name]
                                            as RemoteEndpointMessageProperty;

                                if (endpointProperty != null)
                                {
                                    stb.AppendFormat("IP-Address: {0}:{1}", endpointProperty.Address, endpointProperty.Port);
                                    stb.AppendLine();
                                }
                            }
                        }

                        // WindowsIdentity.GetCurrent names the account the process or thread runs
                        // under, which need not be the remote caller.
                        stb.AppendFormat("User: {0}", WindowsIdentity.GetCurrent()?.Name);
                        stb.AppendLine();

                        stb.AppendLine();
                    }

                    if (!string.IsNullOrEmpty(ex.StackTrace))
                    {
                        stb.AppendLine("StackTrace:");
                        stb.AppendLine(ex.StackTrace);
                        stb.AppendLine();
                    }

                    if (ex.InnerException != null)
                    {
                        stb.AppendLine("InnerException:");
                        // Recursion covers the whole inner-exception chain with the same layout,
                        // e.g. a wrapper with one inner exception yields two message and stack
                        // trace sections.
                        stb.Append(GetDetail(ex.InnerException));
                    }

                    return stb.ToString();
                }
            }
            catch { }
            // Reached when ex is null, returning null, or when building the text threw, in which
            // case the exception's own ToString is used instead.
            return ex?.ToString();
        }

        /// <summary>
        /// Returns the name of the method skipFrames levels up the stack; the default of 2 skips
        /// this method and its direct caller. Any failure gives an empty string.
        /// </summary>
        private string GetMethod(int skipFrames = 2)
        {
            try
            {
                StackFrame frame = new StackFrame(skipFrames);
                MethodBase method = frame.GetMethod();
                var type = method.DeclaringType; // class
                var name = method.Name;          // method
                return name;
            }
            catch { }
            return string.Empty;
        }
    }
}
