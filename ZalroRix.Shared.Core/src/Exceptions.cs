using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Collections;
////////////////////////////////////////////////////////////////////////////////
namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Provides exception-handling routines for .NET framework exceptions.
    /// </summary>
    /// <seealso cref="T:global::System.Exception"/>
    public static class Exceptions
    {
        #region AddData (Extension Method)
        /// <summary>
        /// Adds a Key-Value pair to the Data property of the exception.
        /// If the value is not serializable, then it converts the value to string.
        /// This extension method makes sure, that the exception data are serializable.
        /// </summary>
        /// <param name="ex">The exception where the Key-Value pair should be added.</param>
        /// <param name="key">The key of the Key-Value pair.</param>
        /// <param name="value">The value of the Key-Value pair.</param>
        public static void AddData(this Exception ex, String key, Object value)
        {
            // Looks for a free key: "key", then "key1", "key2", … so repeated names never
            // overwrite. Example: with "id" and "id1" present, the new value goes under "id2".
            Int32 lIdx = 0;
            IDictionary lDict = ex.Data;
            String lKey;
            do
            {
                String lIndex = (lIdx == 0) ? String.Empty : lIdx.ToString();
                lKey = key + lIndex;
                lIdx++;
            } while (lDict.Contains(lKey));

            // Null counts as storable; anything whose type is not marked serializable is stored as
            // its string plus a marker so the Data dictionary stays serializable.
            if (value == null || value.GetType().IsSerializable)
            {
                ex.Data.Add(lKey, value);
            }
            else
            {
                ex.Data.Add(lKey, Convert.ToString(value) + " [not serializable]");
            }
        }
        #endregion

        #region ToText (method)
        /// <summary>
        /// Returns the exception as a text. 
        /// </summary>
        /// <param name="exception">The exception, which should be returned as text.</param>
        /// <param name="showStackTrace">Shows or hides the stack trace in the returned result.</param>
        /// <returns></returns>
        public static String ToText(this Exception exception, Boolean showStackTrace = true)
        {
            // sGeneral collects properties of each exception from outermost to innermost;
            // sbStackTrace is built by prepending, so its traces come out innermost first.
            StringBuilder sGeneral = new StringBuilder();

            Exception ex = exception;
            StringBuilder sbStackTrace = new StringBuilder();
            while (ex != null)
            {
                if (sGeneral.Length > 0)
                    sGeneral.AppendLine("-------------------------------------------------------------------------------------------------");
                sGeneral.AppendLine("Type: " + ex.GetType().Name);
                // These properties are printed separately (Data, stack traces) or walked by the
                // loop (InnerException), so listing them here would duplicate output.
                StringList lIgnoreList = new StringList(new String[] { "Data", "InnerException", "StackTrace" });
                foreach (System.Reflection.PropertyInfo pi in ex.GetType().GetProperties())
                {
                    if (!lIgnoreList.Contains(pi.Name))
                    {
                        String lValueAsText = null;
                        // A property getter may throw; the failure text replaces the value so one
                        // bad property does not abort the whole report.
                        try
                        {
                            Object lValue = pi.GetValue(ex, null);
                            if (lValue != null)
                                lValueAsText = lValue.ToSymbolString();
                        }
                        catch(Exception ex_)
                        {
                            lValueAsText = String.Format("*** Exception \"{0}\" getting the value ***", ex_.Message);
                        }
                        if (lValueAsText != null)
                        {
                            sGeneral.AppendLine(pi.Name + ": " + lValueAsText);
                        }
                    }
                }
                // ToSymbolString is called even for null values, and a missing type suffix marks a
                // null entry.
                if (ex.Data.Count > 0)
                {
                    sGeneral.AppendLine("Exception Data:");
                    foreach (DictionaryEntry de in ex.Data)
                    {
                        String lValue;
                        String lType = null;
                        try
                        {
                            lValue = de.Value.ToSymbolString();
                            if (de.Value != null)
                                lType = " [" + de.Value.GetType().Name + "]";
                        }
                        catch (Exception ex_)
                        {
                            lValue = String.Format("*** Exception \"{0}\" getting the value ***", ex_.Message);
                        }
                        String lLine = String.Format("  {0} = {1}{2}", de.Key, lValue, lType);
                        sGeneral.AppendLine(lLine);
                    }
                }

                // Lists each SQL error's message, number and server, which the SqlException's own
                // message does not always show in full.
                if (ex is SqlException && ((SqlException)ex).Errors.Count > 0)
                {
                    SqlException lSql = (SqlException)ex;
                    sGeneral.AppendLine();
                    sGeneral.AppendLine("SqlException Data:");
                    foreach (SqlError lErr in lSql.Errors)
                    {
                        if (!String.IsNullOrEmpty(lErr.Message))
                        {
                            sGeneral.Append("  Message = ");
                            sGeneral.AppendLine(lErr.Message);
                        }
                        sGeneral.Append("  Number = ");
                        sGeneral.AppendLine(Convert.ToString(lErr.Number));
                        if (!String.IsNullOrEmpty(lErr.Server))
                        {
                            sGeneral.Append("  Server = ");
                            sGeneral.AppendLine(lErr.Server);
                        }
                    }
                }

                if (showStackTrace)
                {
                    // Inserts at position 0 in reverse order so each block reads "---> Type",
                    // newline, trace, newline, and sits in front of the outer exceptions' blocks.
                    sbStackTrace.Insert(0, Environment.NewLine);
                    sbStackTrace.Insert(0, ex.BuildStackTraceWithOffsets());
                    sbStackTrace.Insert(0, Environment.NewLine);
                    sbStackTrace.Insert(0, ex.GetType().Name);
                    sbStackTrace.Insert(0, "---> ");
                }

                ex = ex.InnerException;
            }
            if (showStackTrace)
            {
                sGeneral.AppendLine();
                sGeneral.AppendLine("=========================================================");
                sGeneral.AppendLine();
                sGeneral.Append(sbStackTrace.ToString());
            }
            return sGeneral.ToString();
        }
        #endregion

        #region BuildStackTraceWithOffsets (extension method)
        /// <summary>
        /// Builds a stack trace with possible offsets. This works well if the build is a RELEASE build and the
        /// EXE hasn't debugging symbols - so we cannot build the stack trace text using
        /// the System.Exception.StackTrace-Property. As an replacement we parse the string of 
        /// the property StackTrace and add offsets from a created instance of class System.Diagnostics.StackTrace.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static string BuildStackTraceWithOffsets(this Exception exception)
        {
            // Exceptions that were never thrown have no StackTrace and yield an empty string.
            if (exception == null || exception.StackTrace == null)
                return String.Empty;

            // Pairs the i-th text line with the i-th frame and appends its native offset in hex,
            // e.g. " +1A". Extra frames are skipped once the text lines run out.
            String[] lStackTraceElements = exception.StackTrace.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
            StackTrace lStackTrace = new StackTrace(exception); // get the stack-info of the current exception object
            Int32 lStackFrameIndex = 0;
            foreach (StackFrame sf in lStackTrace.GetFrames()) 
            {
                if (lStackFrameIndex >= lStackTraceElements.Length)
                    break;
                lStackTraceElements[lStackFrameIndex] += " +" + sf.GetNativeOffset().ToString("X");
                lStackFrameIndex++;
            }
            return String.Join(Environment.NewLine, lStackTraceElements);
        }
        #endregion

        #region ToUserText (extension method)
        /// <summary>
        /// Builds an user-friendly text of the exception. It is the message
        /// of the exception followed by the messages of the inner exceptions.
        /// If an inner exception is a VistaDBExceptio, then this is the last exception
        /// that information is added, because this message is a internal technical message
        /// that is not useful for the user.
        /// </summary>
        /// <param name="exception">The exception from which all messages should be
        /// returned.</param>
        /// <returns></returns>
        public static String ToUserText(this Exception exception)
        {
            // exception must not be null. The first message is added as is; each inner one follows
            // on its own indented line.
            Exception lcurrExc = exception;
            StringBuilder lSB = new StringBuilder(exception.Message); 

            while (lcurrExc.InnerException != null)
            {
                // Stops at a VistaDB exception: its own message is included but its inner
                // exceptions are not, being technical detail not meant for users.
                if (lcurrExc.GetType().FullName == "VistaDB.Diagnostic.VistaDBException")
                    break;

                lcurrExc = lcurrExc.InnerException;

                lSB.AppendLine();
                // Inner exceptions whose message IsVisible rejects are shown by their type name so
                // the line is never blank.
                if (lcurrExc.Message.IsVisible())
                    lSB.Append("  " + lcurrExc.Message);
                else
                    lSB.Append("  " + lcurrExc.GetType().ToString());
            }
            return lSB.ToString();
        }
        #endregion
    }
}
