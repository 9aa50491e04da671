/*
 * Appends log entries to an XML fragment file. Each entry is first built by an XmlWriter in an
 * in-memory stream; its bytes are then copied to the file through a BinaryWriter opened for
 * append, and the memory stream is rewound for the next entry. A new or empty file first gets a
 * Header element. The LogEntry count is read from the existing file at construction and then kept
 * up to date; when LogSize is positive and the count passes it by more than 20, the file is
 * rewritten keeping only the newest entries. ReorgLogPath deletes old .xml files in the directory
 * by age and by count.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using ZalroRix.Shared.Core.Extensions;


namespace ZalroRix.Shared.Core.Log
{
    public class XmlLogWriter : IDisposable
    {
        #region properties

        private readonly string logPath;

        /// <summary>
        /// This is the number of entries the current file is cut back to. The default of 0 turns
        /// truncation off.
        /// </summary>
        private int logSize = 0;
        /// <summary>
        /// ReorgLogPath deletes .xml files created more than this many days before today. A value
        /// of 0 or less skips that step.
        /// </summary>
        private int nbDaysToKeep = 7;
        /// <summary>
        /// ReorgLogPath keeps at most this many .xml files, deleting the least recently written
        /// first. A value of 0 or less skips that step.
        /// </summary>
        private int nbMaxLogFiles = 20;

        private readonly string startFileName;
        private string log = string.Empty;

        private bool logDetails = true;

        /// <summary>
        /// Stack-frame lines containing either of these strings are skipped when GetCallingMethod
        /// picks the caller for non-error entries.
        /// </summary>
        private const string XMLWRITER = "ZalroRix.Shared.Core.Log.XmlLogWriter";
        private const string WRITELOGMSG = "ZalroRix.Shared.Core.Log.LogManager.WriteLogMsg";
      
        /// <summary>
        /// This counts the LogEntry elements in the current file. It starts from the existing
        /// file's count and grows by one per written entry.
        /// </summary>
        private int currLogSize = 0;
        /// <summary>
        /// This writer targets logEntryStore, not the file, so a failed entry can be discarded
        /// before any of its bytes reach disk.
        /// </summary>
        private XmlWriter xmlLog;

        private BinaryWriter fileWriter;
        private readonly object LockObject = "XmlWriterObject";

        private MemoryStream logEntryStore;
        #endregion

        /// <summary>
        /// The file name is the app domain's friendly name, an underscore, the start time as
        /// yyyyMMdd_HHmmss and ".xml". This constructor does not call ReorgLogPath.
        /// </summary>
        public XmlLogWriter(string logPath)
        {
            this.logPath = logPath;

            startFileName = AppDomain.CurrentDomain.FriendlyName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml";
            //Nicht erlaubte Zeichen mit Ausnamhe des letzen Punktes(letztes Zeichen muss das Extension-zeichen sein
            startFileName = startFileName.Replace(':', '.'); 
            log = Path.Combine(this.logPath, startFileName);

            // Counting the entries already in the file lets appending to an existing file keep an
            // accurate size for truncation.
            InitCurrentLogSize();

            initLogFile();
        }


        public XmlLogWriter(string logPath, string logName)
        {
            this.logPath = logPath;

            // The directory is cleaned before the file is opened, using the default limits, since
            // the properties cannot be set yet.
            ReorgLogPath(logPath);

            startFileName = logName;
            //Nicht erlaubte Zeichen mit Ausnamhe des letzen Punktes(letztes Zeichen muss das Extension-zeichen sein
            startFileName = startFileName.Replace(':', '.');
            log = Path.Combine(logPath, startFileName);

            InitCurrentLogSize();

            initLogFile();
        }


        void initLogFile()
        {
            // The Header is only written when the file is missing or empty, so reopening an
            // existing log does not add a second one.
            bool isNewFile = !File.Exists(log) || new FileInfo(log).Length == 0;

            // FileShare.Read lets CreateLogStream read the file while this writer holds it open.
            fileWriter = new BinaryWriter(File.Open(log, FileMode.Append, FileAccess.Write, FileShare.Read));

            logEntryStore = new MemoryStream();
            ReopenXmlFragmentWriter();

            if (isNewFile)
            {
                WriteXMLStartHeader();
            }
        }


        void ReopenXmlFragmentWriter()
        {
            var xmlLogSettings = new XmlWriterSettings();
            xmlLogSettings.OmitXmlDeclaration = true;
            // Fragment conformance allows several top-level elements (the Header, then many
            // LogEntry elements) without a root.
            xmlLogSettings.ConformanceLevel = ConformanceLevel.Fragment;
            xmlLogSettings.Encoding = Encoding.UTF8;
            xmlLogSettings.Indent = false;
            // With CloseOutput false, closing or replacing xmlLog leaves logEntryStore open for
            // reuse.
            xmlLogSettings.CloseOutput = false;


            xmlLog = XmlWriter.Create(logEntryStore, xmlLogSettings);
        }


        //---------------------------------------------------------

        public string Log {
            get { return log; }
        }

        public int LogSize {
            get { return logSize; }
            set { logSize = value; }
        }

        public bool LogDetails
        {
            get {return logDetails; }
            set {logDetails = value; }
        }

        public int NbDaysToKeep {
            get { return nbDaysToKeep; }
            set { nbDaysToKeep = value; }
        }

        public int NbMaxLogFiles {
            get { return nbMaxLogFiles; }
            set { nbMaxLogFiles = value; }
        }

        public string SettingsAsCmdArguments
        {
            get 
            {
                // With the default values and LogSize 0 this yields " 20 7 0", including the
                // leading space.
                return string.Format(" {0} {1} {2}", NbMaxLogFiles, NbDaysToKeep, LogSize);
            }
        }

        /// <summary>
        /// Writes Log-Messages to XML-File
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="logLevel"></param>
        /// <param name="logType"></param>
        /// <param name="msg"></param>
        /// <param name="detail"></param>
        public void WriteLog(DateTime dateTime, LogManager.LogLevel logLevel, LogManager.LogType logType, string msg, string detail)
        {
            lock (LockObject)
            {
                // An empty detail is omitted by AddLogEntry and converts cleanly if the base64
                // retry is needed.
                if (detail == null) detail = string.Empty; //add Bugzilla 6645:add]

                //The Detail-message should contains string-messages only which are compatible with UTF8-Encode
                //In case of certain characters are not it does not add the message
                //This retry error handling ensures that the error-message is writen instead of lossing it 
                //---> Bugzilla 3827 :: [log: wird erst durch in Try Catch Block sichtbar]
                string logDetailMessage = detail;
                String logDisplayMessage = msg;

                
                bool retryLog;
              
                // Starting at -1 makes the first pass 0. An ArgumentException on pass 0 retries
                // with the detail base64-encoded, on pass 1 with the message encoded as well, and
                // on pass 2 the entry is dropped.
                int retryCount = -1;

                do
                {
                    retryLog = false;
                    retryCount++;
                    
                    try
                    {
                        AddLogEntry(dateTime, logLevel, logType, logDisplayMessage, logDetailMessage);
                    }

                    catch (ArgumentException ex)
                    {
                        // Only bytes up to Position are copied to the file, so rewinding discards
                        // the partly written entry. A fresh writer replaces the one left
                        // mid-element.
                        logEntryStore.Position = 0;
                        ReopenXmlFragmentWriter();

                        if (retryCount == 0)
                        {
                            logDetailMessage = Convert.ToBase64String(Encoding.UTF8.GetBytes(logDetailMessage));
                            retryLog = true;
                        }
                        
                        else if (retryCount == 1)
                        {
                            logDisplayMessage = Convert.ToBase64String(Encoding.UTF8.GetBytes(logDisplayMessage));
                            retryLog = true;
                        }
                        
                        else
                        {
                            Trace.Write("Ignore Log-Entry. Cause:" + ex);
                        }

                    }
                    catch(Exception ex)
                    {
                        // Any other failure drops the entry at once, without a retry.
                        logEntryStore.Position = 0;
                        ReopenXmlFragmentWriter();

                        Trace.Write("Ignore Log-Entry. Cause:" + ex);
                    }

                } while (retryLog == true);

            
                // die aktuell geschriebene Datei verkleinern, falls zu viele Einträge enthalten sind
                if (logSize > 0 && currLogSize > logSize + 20)
                {
                    TruncateLogFile();
                }
            }
        }
        #region Remove Files
    
        public void ReorgLogPath()
        {
             ReorgLogPath(logPath);
        }

        #endregion Remove Files

        public void Dispose()
        {
            CloseLog();
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Closing xmlLog leaves logEntryStore open because CloseOutput is false. Closing
        /// fileWriter closes the file. Failures are traced, not thrown.
        /// </summary>
        private void CloseLog()
        {
            try
            {
                if (xmlLog != null) xmlLog.Close();
                if (fileWriter != null) fileWriter.Close();
            }
            catch (Exception ex)
            {
                Trace.Write("Close Log failed:" + ex);
            }
        }

        internal static StreamReader CreateLogStream(string filePath)
        {
            // FileShare.ReadWrite lets this reader open a file that the writer still holds open
            // for append.
            System.IO.FileStream file = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);           
          

            return new StreamReader(file, Encoding.UTF8);
        }

        internal static XmlReader CreateLogReader(StreamReader logStream)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.ValidationType = ValidationType.None;

            return XmlReader.Create(logStream, settings);
        }

        #region Internal methods

        //Warped in occuring registration Problems in case of no permissions for application directory
        //Proceeds in method ReorgLogPath
        private void ReorgLogPath(string currLogPath)
        {
            // This applies to every .xml file in the directory, not only this writer's files. Any
            // exception is traced, so a directory that cannot be read does not stop the writer
            // from being built.
            try
            {
                // alle Dateien aus dem aktuellen Pfad rausholen
                // und gegebenfalls welche wegwerfen (anhand Größe,Datum, Anzahl)
                if (nbDaysToKeep > 0)
                {
                    string[] files = Directory.GetFiles(currLogPath);
                    DateTime dateLimit;
                    // For example, with 7 days, files created before midnight seven days ago are
                    // deleted.
                    dateLimit = DateTime.Today.AddDays(nbDaysToKeep * -1);

                    for (int i = 0; i <= files.GetUpperBound(0); i++)
                    {
                        string currFile = files[i];
                        if (currFile.EndsWith(".xml"))
                        {
                            if (File.GetCreationTime(currFile).CompareTo(dateLimit) < 0)
                            {
                                try
                                {
                                    File.Delete(currFile);
                                }
                                catch (IOException ex)
                                {
                                    Trace.Write("Delete old log file failed. File:" + currFile + " Grund:" + ex); //Bugzilla 3912
                                }
                            }
                        }
                    }
                }
                if (nbMaxLogFiles > 0)
                {
                    // anzahl der Dateien im pfad feststellen
                    string[] files = Directory.GetFiles(currLogPath);
                    int nbOfFiles = 0;

                    for (int i = 0; i <= files.GetUpperBound(0); i++)
                    {
                        string currFile = files[i];
                        if (currFile.EndsWith(".xml"))
                        {
                            nbOfFiles++;
                        }
                    }


                    if (nbOfFiles > nbMaxLogFiles)
                    {
                        files = Directory.GetFiles(currLogPath);

                        SortedList<DateTime, string> currLogFiles = new SortedList<DateTime, string>();

                        for (int i = 0; i <= files.GetUpperBound(0); i++)
                        {
                            string currFile = files[i];
                            if (currFile.EndsWith(".xml"))
                            {
                                DateTime key = File.GetLastWriteTime(currFile);
                                // SortedList keys must be unique, so equal write times are shifted
                                // by 1 ms each (T, T+1ms, T+2ms) to keep every file in the list.
                                while (currLogFiles.ContainsKey(key))
                                {
                                    key = key.AddMilliseconds(1);
                                }
                                currLogFiles.Add(key, currFile);
                            }
                        }
                        // The oldest entry is removed from the list even when its delete fails, so
                        // the loop always ends, but more files than the limit may then remain.
                        while (currLogFiles.Count > 0 && currLogFiles.Count > nbMaxLogFiles)
                        {
                            try
                            {
                                File.Delete(currLogFiles.Values[0]);
                            }
                            catch (Exception ex)
                            {
                                Trace.Write("Delete old log file failed. File:" + currLogFiles.Values[0] + " Grund:" + ex); //Bugzilla 3912
                            }

                            currLogFiles.RemoveAt(0);
                        }
                    }
                }
            }
            catch (Exception ex)
            { //Warped in occuring Registration Proble: see bugzilla 1238

                
                Trace.Write(ex.ToString());
            }

        }

        private void InitCurrentLogSize()
        {
            // If the file is missing, the count stays 0. The Header element is not counted.
            if (File.Exists(log))
            {
                using (StreamReader logStream = CreateLogStream(log))
                {
                    XmlReader reader = CreateLogReader(logStream);

                    while (reader.Read())
                    {
                        if (reader.IsStartElement() && reader.Name == "LogEntry")
                        {
                            currLogSize++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The current file is moved to a temp path and a fresh file with a new Header is opened at
        /// the same path. Only the entries after the first numEntriesToRemove are copied back. For
        /// example, at count 121 with logSize 100, entries 22 to 121 are kept.
        /// </summary>
        private void TruncateLogFile()
        {
            int numEntriesToRemove = currLogSize - logSize;


            if (numEntriesToRemove > 0 && logSize > 0)
            {
                CloseLog();

                string tempLog = Path.GetTempFileName();
                // GetTempFileName creates an empty file; it is deleted so that File.Move has a
                // free target name.
                File.Delete(tempLog);
                try
                {
                    File.Move(log, tempLog);
                }
                catch (IOException ex)
                {
                    Trace.Write("Truncate Log failed:" + ex);
                    // When the move fails, the original file is reopened unchanged and currLogSize
                    // stays high, so truncation is tried again on the next write.
                    initLogFile();
                    return;
                }

                initLogFile();

                //aktuell gespeicherte Datei (ohne "Header"-Teil) öffnen und nur
                //die letzten "dataSize" Einträge in die neue (verkürzt) schreiben
                int num = 0;

                using (StreamReader logStream = CreateLogStream(tempLog))
                {
                    XmlReader reader = CreateLogReader(logStream);

                    // ReadOuterXml already advances the reader past the element. The next pass
                    // must examine that node without calling Read again, or an adjacent LogEntry
                    // would be skipped.
                    bool dontRead = false;

                    while (dontRead || reader.Read())
                    {
                        dontRead = false;


                        if (reader.IsStartElement() && reader.Name == "LogEntry")
                        {

                            num++;

                            if (num > numEntriesToRemove)
                            {
                                // The newline before each copied entry keeps the
                                // one-entry-per-line layout that AddLogEntry produces.
                                xmlLog.WriteRaw(Environment.NewLine);

                                xmlLog.WriteRaw(reader.ReadOuterXml());
                                dontRead = true;
                            }
                        }
                    }

                    reader.Close();
                }

                // All copied entries are collected in logEntryStore and written to the file in one
                // step.
                xmlLog.Flush();
                WriteXmlLogToFile();

                currLogSize = logSize;

                File.Delete(tempLog);
            }
        }


        private void WriteXMLStartHeader()
        {         
            xmlLog.WriteStartElement("Header");         
            xmlLog.WriteAttributeString("LogManagerVersion", LogManager.Instance.Version);
            xmlLog.WriteAttributeString("UserName", Environment.UserName);
            xmlLog.WriteAttributeString("Application", AppDomain.CurrentDomain.FriendlyName);
            xmlLog.WriteEndElement();

            xmlLog.Flush();
            WriteXmlLogToFile();
        }

        void WriteXmlLogToFile()
        {
            // GetBuffer returns the underlying array, which may hold stale bytes past Position
            // from earlier, longer entries. Only the bytes up to Position are written.
            byte[] buffer = logEntryStore.GetBuffer();
            
            if (logEntryStore.Position > Int32.MaxValue)
            {
                Trace.Write("Ignored huge Log-data. Size:" + logEntryStore.Length);
            }
            else
            {
                int writeCount = (int)logEntryStore.Position;
                fileWriter.Write(buffer, 0, writeCount);
                fileWriter.Flush();
            }

            logEntryStore.Position = 0;

            // If the underlying buffer has grown beyond 8024 bytes, the stream length is cut back
            // to 8024.
            if (buffer.Length > 8024)
            {
                // free space
                logEntryStore.SetLength(8024);
            }
        }

        private void AddLogEntry(DateTime dateTime, LogManager.LogLevel logLevel, LogManager.LogType logType, string msg, string detail)
        {
            xmlLog.WriteRaw(Environment.NewLine);
            xmlLog.WriteStartElement("LogEntry");

            // FFF drops trailing zeros, so 100 ms is written as ".1".
            xmlLog.WriteAttributeString("DateTime", string.Format("{0} {1}", dateTime.ToShortDateString(), dateTime.ToString("HH:mm:ss.FFF")));
            xmlLog.WriteAttributeString("LogLevel", logLevel.DeclaredName());
            xmlLog.WriteAttributeString("LogType", logType.DeclaredName());
            xmlLog.WriteAttributeString("LogMessage", msg );

            if (logDetails && !string.IsNullOrEmpty(detail))
            {
                xmlLog.WriteElementString("Detail", detail);
            }

            // Bugzilla 1238
            string callstack = new StackTrace().ToString();

            if (logLevel == LogManager.LogLevel.Error || logLevel == LogManager.LogLevel.FatalError )
            {
                xmlLog.WriteElementString("CallStack",callstack);
            }
            else
            {
                xmlLog.WriteElementString("CallStack", GetCallingMethod(callstack));
            }

            xmlLog.WriteEndElement();

            xmlLog.Flush();

            // The count grows only after the entry has been completed and flushed, so entries that
            // fail are not counted.
            currLogSize++;

            // the log should beginwritten to file instantly
            WriteXmlLogToFile();
        }


        private string GetCallingMethod(string stackTrace)
        {
           // This returns the first frame line that names neither this writer nor WriteLogMsg, or
           // an empty string if every line does.
           string[] lines = stackTrace.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries );

           foreach (string line in lines)
            {
                if ( !line.Contains(XMLWRITER) && !line.Contains(WRITELOGMSG))
                {
                   return line;
                }
            }
            return string.Empty;
        }
        #endregion Internal methods
    }//class

}
