/*
 * Reads XML log files that hold an optional Header element followed by LogEntry elements, each of
 * which may contain Detail and CallStack children. The constructor scans only up to the first
 * Header or LogEntry, to pick up the header attributes. LogEntries parses the whole file on first
 * access and caches the LogEntry objects it builds. The static IsCompatible checks that a file's
 * header carries the version text LogManager.Version reports and is followed by at least one
 * entry. Each of these opens its own stream through XmlLogWriter, so no reader stays open between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ZalroRix.Shared.Core.Log
{
    public class LogFile
    {
        private string fileName = string.Empty;
        private string logManagerVersion = string.Empty;
        private string userName = string.Empty;
        private string application = string.Empty;
        /// <summary>
        /// Cache that the LogEntries getter fills. An empty list is what triggers a read, so the
        /// list starts empty rather than null.
        /// </summary>
        private List<LogEntry> logEntries = new List<LogEntry>();

        /// <summary>
        /// Reads only the header. The loop stops at the first Header or LogEntry start element, so
        /// when a LogEntry comes first the version, user and application stay empty strings.
        /// </summary>
        public LogFile(string fileName)
        {
            this.fileName = fileName;
            using (StreamReader reader = XmlLogWriter.CreateLogStream(fileName))
            {
				XmlReader xmlReader = XmlLogWriter.CreateLogReader(reader);
                while (xmlReader.Read())
                {
                    if (xmlReader.IsStartElement())
                    {
                        if (xmlReader.Name == "Header")
                        {
                            // GetAttribute returns null for an absent attribute, so a Header that
                            // lacks any of these replaces the empty-string default with null.
                            userName = xmlReader.GetAttribute("UserName");
                            logManagerVersion = xmlReader.GetAttribute("LogManagerVersion");
                            application = xmlReader.GetAttribute("Application");
                            break;
                        }
                        else if (xmlReader.Name == "LogEntry")
                        {
                            break; // no header found: older log file version
                        }
                    }
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Asked of the file system on each access rather than stored when the object is built.
        /// </summary>
        public DateTime CreationTime
        {
            get { return File.GetCreationTime(fileName); }
        }

        public string LogFileName
        {
            get { return fileName; }
        }

        public string LogManagerVersion
        {
            get { return logManagerVersion; }
        }

        public string UserName
        {
            get { return userName; }
        }

        public string Application
        {
            get { return application; }
        }

        public List<LogEntry> LogEntries
        {
            get
            {
                // An empty cache means the file is parsed again. A file with no entries, or one
                // whose read failed before any entry was added, is reread on every access. A
                // partial list left by a failed read is kept and returned as it is.
                if (logEntries.Count == 0)
                {
                    try
                    {
                        using (StreamReader reader = XmlLogWriter.CreateLogStream(fileName))
                        {
							XmlReader xmlReader = XmlLogWriter.CreateLogReader(reader);
                            String dateTime = null;
                            String logLevel = null;
                            String logType = null;
                            String logMessage = null;
                            String detail = null;
                            String callStack = null;
                            // Set after ReadElementContentAsString, which already leaves the
                            // reader on the node after the end tag. Without it the next Read would
                            // step over that node, so in
                            // <Detail>a</Detail><CallStack>b</CallStack> the CallStack start
                            // element would be missed.
                            bool skipRead = false;

                            while (skipRead || xmlReader.Read())
                            {
                                skipRead = false;
                                if (xmlReader.IsStartElement())
                                {
                                    if (xmlReader.Name == "LogEntry")
                                    {
                                        // Entries are built one step late: each LogEntry start
                                        // element first flushes the values still pending from the
                                        // previous one. dateTime doubles as the marker that an
                                        // entry is pending, so an entry with no DateTime attribute
                                        // is never added.
                                        if (dateTime != null)
                                        {
                                            logEntries.Add(new LogEntry(dateTime, logLevel, logType, logMessage, detail, callStack));
                                        }
                                        dateTime = xmlReader.GetAttribute("DateTime");
                                        logLevel = xmlReader.GetAttribute("LogLevel");
                                        logType = xmlReader.GetAttribute("LogType");
                                        logMessage = xmlReader.GetAttribute("LogMessage");
                                        // Cleared so that Detail or CallStack text from the
                                        // previous entry is not carried into an entry that lacks
                                        // those children.
                                        detail = null;
                                        callStack = null;
                                    }
                                    else if (xmlReader.Name == "Detail")
                                    {
                                        detail = xmlReader.ReadElementContentAsString();
                                        skipRead = true;
                                        if (detail != null)
                                        {
                                            // XML parsing turns line breaks into a single line
                                            // feed. This puts back the platform's newline
                                            // sequence, so on Windows a\nb becomes a\r\nb.
                                            detail = detail.Replace("\n", Environment.NewLine);
                                        }
                                    }
                                    else if (xmlReader.Name == "CallStack")
                                    {
                                        callStack = xmlReader.ReadElementContentAsString();
                                        skipRead = true;
                                        if (callStack != null)
                                        {
                                            callStack = callStack.Replace("\n", Environment.NewLine);
                                        }
                                    }
                                }
                            }
                            // Flushes the last pending entry, since no later LogEntry element
                            // exists to trigger it.
                            if (dateTime != null)
                            {
                                logEntries.Add(new LogEntry(dateTime, logLevel, logType, logMessage, detail, callStack));
                            }
                            reader.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                         // Any parse or IO failure is traced and swallowed. Entries added before
                         // the failure stay in the list that is returned.
                         System.Diagnostics.Trace.Write("Failed to read some log-entries. Cause:" + ex);
                    }
                }
                return logEntries;
            }
        }

        /// <summary>
        /// Returns true only when a Header with LogManagerVersion "1.1" comes before the first
        /// LogEntry and at least one LogEntry exists. A Header with any other version returns false
        /// at once. Entries with no header, or a header with no entries, also return false, as does
        /// any exception while opening or reading the file.
        /// </summary>
        public static bool IsCompatible(string fileName)
        {
            try
            {
                using (StreamReader reader = XmlLogWriter.CreateLogStream(fileName))
                {
					XmlReader xmlReader = XmlLogWriter.CreateLogReader(reader);
                    bool headerFound = false;
                    bool firstEntryFound = false;
                    while (xmlReader.Read())
                    {
                        if (xmlReader.IsStartElement())
                        {
                            if (xmlReader.Name == "Header")
                            {
                                headerFound = true;
                                if (string.Equals(xmlReader.GetAttribute("LogManagerVersion"), "1.1"))
                                {
                                    continue;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else if (xmlReader.Name == "LogEntry")
                            {
                                firstEntryFound = true;
                                break;
                            }
                        }
                    }
                    if (!headerFound || !firstEntryFound)
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
