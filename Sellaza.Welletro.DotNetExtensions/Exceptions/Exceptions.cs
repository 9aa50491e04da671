using System;
using System.Collections;
using System.Text;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.DotNetExtensions.Exceptions
{
    /// <summary>
    /// Extension methods for exceptions: extra data, user and technical texts, XML.
    /// </summary>
    public static class Exceptions
    {
        /// <summary>
        /// Adds a value to the Data of the exception under key; a key in use gets a number ("key1", "key2", ...).
        /// A value whose type is not serializable is stored as its text, so the exception stays serializable.
        /// </summary>
        public static void AddData(this Exception ex, string key, object value)
        {
            var lKey = key;
            for (var i = 1; ex.Data.Contains(lKey); i++)
            {
                lKey = key + i;
            }
            if (value == null || value.GetType().IsSerializable)
            {
                ex.Data.Add(lKey, value);
            }
            else
            {
                ex.Data.Add(lKey, Convert.ToString(value) + " [not serializable]");
            }
        }

        /// <summary>
        /// The message of the exception and, each on its own indented line, those of its inner exceptions
        /// (the type name where a message is blank). Stops after a VistaDB exception, whose inner ones are technical.
        /// </summary>
        public static string ToUserText(this Exception exception)
        {
            var current = exception;
            var text = new StringBuilder(exception.Message);
            while (current.InnerException != null)
            {
                if (current.GetType().FullName == "VistaDB.Diagnostic.VistaDBException") break;
                current = current.InnerException;
                text.AppendLine();
                text.Append("  " + (current.Message.IsVisible() ? current.Message : current.GetType().ToString()));
            }
            return text.ToString();
        }

        /// <summary>
        /// The exception and its inner exceptions as text: type, properties and (if showData) Data of each,
        /// then (if showStackTrace) the stack traces, innermost first. The formatter splits the stack traces;
        /// without one the exceptions' own StackTrace texts are used.
        /// </summary>
        public static string ToText(this Exception exception, IExceptionFormatter formatter = null, bool showStackTrace = true, bool showData = true)
        {
            var messages = new StringBuilder();
            var stackTrace = new StringBuilder();
            var excluded = new StringList("Data", "InnerException", "StackTrace", "TargetSite");
            for (var ex = exception; ex != null; ex = ex.InnerException)
            {
                if (messages.Length > 0)
                {
                    messages.AppendLine("-------------------------------------------------------------------------------------------------");
                }
                messages.AppendLine("Type: " + ex.GetType().Name);
                messages.AppendLine(Objects.DumpObject(ex, excluded));
                if (showData && ex.Data.Count > 0)
                {
                    messages.AppendLine("Exception Data:");
                    foreach (DictionaryEntry entry in ex.Data)
                    {
                        messages.AppendLine(string.Format("  {0} = {1}", entry.Key, entry.Value));
                    }
                }
                if (showStackTrace)
                {
                    stackTrace.Insert(0, "---> " + ex.GetType().Name + Environment.NewLine + StackTraceText(ex, formatter) + Environment.NewLine);
                }
            }
            if (showStackTrace)
            {
                messages.AppendLine();
                messages.AppendLine("=========================================================");
                messages.AppendLine();
                messages.Append(stackTrace);
            }
            return messages.ToString();
        }

        /// <summary>
        /// The exception as XML (see <see cref="ExceptionXElement"/>).
        /// </summary>
        public static string ToXml(this Exception exception, ICryptographer crypt, IExceptionFormatter formatter = null)
        {
            if (exception == null) return string.Empty;
            return new ExceptionXElement(exception, false, crypt, formatter).ToString();
        }

        internal static string StackTraceText(Exception ex, IExceptionFormatter formatter)
        {
            if (formatter == null) return ex.StackTrace;
            var lines = formatter.BuildStackTrace(ex);
            if (lines == null) return null;
            return string.Join(Environment.NewLine, Array.ConvertAll(lines, l => "   at " + l));
        }
    }
}
