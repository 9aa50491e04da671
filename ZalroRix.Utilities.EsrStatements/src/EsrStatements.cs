/*
 * Converts a list of raw payment statement inputs into one XML data document and logs each stage.
 * The public ExecuteDataConversion logs the start and delegates to the private overload with
 * ErrorHandling.IgnoreDataOfWholeFile, then logs the outcome. The private overload handles one
 * entry at a time. It detects the entry's format with GetDataFormat, parses it with the matching
 * V11 type 3, V11 type 4 or IPI XML parser, and passes the same xmlDocumentData by ref to that
 * entry's DataToXml and FileToXml calls. It also counts failing entries and builds the error
 * message. ExecuteDataConversionWithDocumentHandler skips that path and hands its items to a DAL
 * routine, while Resource1 supplies every log text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Xml;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Utilities.EsrStatements.Data;
using ZalroRix.Utilities.EsrStatements.Input.IPI_XML;
using ZalroRix.Utilities.EsrStatements.Input.V11;
using ZalroRix.Utilities.SharedUtilities;

namespace ZalroRix.Utilities.EsrStatements
{
    /// <summary>
    /// Holds no instance state, so one instance can run several conversions; the only shared state
    /// is the static EncodingInputFile.
    /// </summary>
    public class EsrStatements
    {
        /// <summary>
        /// Values start at 1, so default(CheckOutputFiles), which is 0, matches neither member.
        /// </summary>
        public enum CheckOutputFiles
        {
            /// <summary>
            /// Prüfung der Ausgabedateien im Log Server
            /// </summary>
            CheckFiles = 1,
            /// <summary>
            /// keine Prüfung der Ausgabedateien. Nur für Modellierung
            /// </summary>
            DontCheckFiles = 2
        }

        private const string DefaultCharset = "ISO-8859-1";
        /// <summary>
        /// Declared above EncodingInputFile on purpose: static fields initialize in textual order,
        /// so EncodingInputFile reads an already built encoding rather than null.
        /// </summary>
        private static Encoding DefaultEncodingFile = Encoding.GetEncoding(DefaultCharset);
        /// <summary>
        /// Public and mutable, so any caller can replace the input encoding for the whole process;
        /// it starts as ISO-8859-1.
        /// </summary>
        public static Encoding EncodingInputFile = DefaultEncodingFile;
        /// <summary>
        /// Placeholder written into log details in place of a null document or message.
        /// </summary>
        private const string NullString = "[NULL]";

        /// <summary>
        /// One statement to convert, together with the BESR ids that the format parsers receive
        /// unchanged as their filter list.
        /// </summary>
        public class InputData
        {
            /// <summary>
            /// Rohdaten, z.B. ESR statement
            /// </summary>
            public Byte[] Data;

            /// <summary>
            /// Liste der Kunden Nummern. Kunden, die einbe Teilnehmernummer nicht in der Liste haben, werden ignoriert.
            /// (Kann angegeben werden. Wird für Windows Client und Web Client benötigt.)
            /// </summary>
            public List<string> ListBesrIds;
        }

        /// <summary>
        /// Only changes whether DataToXml is told to drop an entry's data when that entry has parse
        /// errors. The public overload always passes IgnoreDataOfWholeFile.
        /// </summary>
        public enum ErrorHandling
        {
            /// <summary>
            /// Die gesamte Datei wird ignoriert, wenn ein Parsingfehler auftritt.
            /// </summary>
            IgnoreDataOfWholeFile = 1,

            /// <summary>
            /// Nur das Datum einer einzelnen Zahlung wird ignoiert, wenn ein Parsingfehler auftritt.
            /// </summary>
            OnlyIgnoreDataOfFailedPart = 2,
        }

        /// <summary>
        /// Returns false without parsing when listInputData is null; in that case errorMessage
        /// stays null and the warning is logged with empty details. The CSV text and the error
        /// document produced by the private overload are discarded here.
        /// </summary>
        public bool ExecuteDataConversion(List<InputData>listInputData, out XmlDocument xmlDocumentData, out string errorMessage)
        {
            xmlDocumentData = null;
            errorMessage = null;

            {
                string text = Resource1.DataConversionStart;
                // Logs only the entry count, never the content, so the start message stays short
                // even for large statements.
                string details = (listInputData == null) ? "listInputData = null" : string.Format("listInputData.Count = {0}", listInputData.Count);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Trace, LogManager.LogType.ServerConsole, text, details);
            }

            bool success = false;
            if (listInputData != null)
            {
                XmlDocument xmlDocumentError;
                string csvDocumentData;

                // The private overload dereferences listInputData without a null check, which is
                // why it is only called inside this guard.
                success = this.ExecuteDataConversion(listInputData,
                   ErrorHandling.IgnoreDataOfWholeFile,
                   out xmlDocumentData,
                   out xmlDocumentError,
                   out csvDocumentData,
                   out errorMessage);
            }

            {
                string text;
                string details;
                if (success)
                {
                    text = Resource1.DataConversionOk;
                    // Both values are logged in full; a null document or message is shown as
                    // NullString.
                    details = string.Format("xmlDocumentData = \"{0}\", errorMessage = \"{1}\"",
                        xmlDocumentData!=null ? xmlDocumentData.InnerXml : NullString,
                        errorMessage != null ? errorMessage : NullString);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Trace, LogManager.LogType.ServerConsole, text, details);
                }
                else
                {
                    text = string.Format(Resource1.DataConversionError);
                    details = errorMessage != null ? errorMessage : "";
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.ServerConsole, text, details);
                }
            }

            return success;
        }

        /// <summary>
        /// Each entry adds at most one to iNbrErrors, whether it is null, of unknown format, fails
        /// to parse, or parses with errors. Because of that, comparing iNbrErrors with
        /// listInputData.Count tells whether every entry failed. An empty list leaves the count at
        /// 0, so the method returns true with a null errorMessage and a null data document.
        /// </summary>
        private bool ExecuteDataConversion(List<InputData> listInputData, ErrorHandling errorHandling,
            out XmlDocument xmlDocumentData, out XmlDocument xmlDocumentError,
            out string csvDocumentData,
            out string errorMessage
            )
        {
            csvDocumentData = null;
            errorMessage = null;
            xmlDocumentData = null;
            xmlDocumentError = null;

            // iNbrErrors_last stores the count from before the current entry, so the two can be
            // compared to see whether this entry failed.
            int iNbrErrors = 0;
            int iNbrErrors_last = 0;
            int iIndexListEntry = 0;
            foreach (InputData inputData in listInputData)
            {
                if (inputData != null)
                {
                    bool bError = false;
                    // Builds a quoted, comma-separated list for the log; for ids 12 and 34 it
                    // gives "12", "34". A null or empty list is shown as "".
                    string sListBesrIds = string.Empty;
                    {
                        if (inputData.ListBesrIds != null)
                        {
                            foreach (string besrId in inputData.ListBesrIds)
                            {
                                if (sListBesrIds.Length > 0)
                                    sListBesrIds += ", ";
                                sListBesrIds += "\"" + besrId + "\"";
                            }
                        }
                        if (string.IsNullOrEmpty(sListBesrIds))
                            sListBesrIds = "\"\"";

                        string details = string.Format(Resource1.DataConversionStartDetails, sListBesrIds, (inputData.Data != null) ? ("Length: " + inputData.Data.Length.ToString()) : "null!");
                        string text = string.Format(Resource1.DataConversionStartListEntry, iIndexListEntry);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Trace, LogManager.LogType.DatabaseData, text, details);
                    }

                    // Start time for the TraceUsedTime call made after XML generation.
                    DateTime timeStart = DateTime.Now;

                    // Null or empty data comes back as Unknown and falls into the default branch
                    // below.
                    Data.ListOfListEsrTransactions.DataFormat dataFormat = GetDataFormat(inputData.Data, iIndexListEntry);

                    Data.ListOfListEsrTransactions listOfListEsrTransactions = null;

                    switch (dataFormat)
                    {
                        case Data.ListOfListEsrTransactions.DataFormat.EsrV11Type3:
                            EsrRecordType3 esrRecordType3 = new EsrRecordType3();
                            listOfListEsrTransactions = esrRecordType3.GetListOfListEsrTransactions(inputData.Data, inputData.ListBesrIds);
                            break;
                        case Data.ListOfListEsrTransactions.DataFormat.EsrV11Type4:
                            EsrRecordType4 esrRecordType4 = new EsrRecordType4();
                            listOfListEsrTransactions = esrRecordType4.GetListOfListEsrTransactions(inputData.Data, inputData.ListBesrIds);
                            break;
                        case Data.ListOfListEsrTransactions.DataFormat.IpiXml:
                            XmlIpi ipiXml = new XmlIpi();
                            listOfListEsrTransactions = ipiXml.GetListOfListEsrTransactions(inputData.Data, inputData.ListBesrIds);
                            break;
                        default:
                            // Unknown format leaves listOfListEsrTransactions null, so the else
                            // branch further down counts this entry as one error.
                            bError = true;
                            break;
                    }

                    if (listOfListEsrTransactions != null)
                    {
                        // True only in whole-file mode when the parsed result has errors. In
                        // OnlyIgnoreDataOfFailedPart mode the data is written even when errors
                        // exist.
                        bool bIgnoreData1 = (listOfListEsrTransactions.HasErrors() && (errorHandling == ErrorHandling.IgnoreDataOfWholeFile));
                        listOfListEsrTransactions.DataToXml(ref xmlDocumentData, bIgnoreData1);
                        ParseErrors.ErrorDetails errorDetails = ParseErrors.ErrorDetails.IncludeUnexpectedValue;
                        // Because the error document is an out argument, each entry replaces the
                        // previous one. It is only read by the per-entry log just below.
                        listOfListEsrTransactions.ErrorsToXml(out xmlDocumentError, iIndexListEntry, errorDetails);

                        TraceUsedTime(timeStart, "XML (Daten, Errors)");

                        if (listOfListEsrTransactions.HasErrors())
                        {
                            bError = true;
                            iNbrErrors++;
                        }

                        // TraceUsedTime writes without a line break, so this newline ends the
                        // timing line.
                        Trace.Write("\n", "");

                        // Example: entering with a count of 2 saves iNbrErrors_last as 2; if this
                        // entry has errors the count becomes 3, so the flag is false.
                        bool bNoErrorInCurrentList = (iNbrErrors_last == iNbrErrors);
                        string sDetailsHeader = string.Format(Resource1.DataConversionEndListEntry, iIndexListEntry);
                        string sDetailsText = string.Format(Resource1.DataConversionEndDetails, bNoErrorInCurrentList, (xmlDocumentData != null) ? xmlDocumentData.InnerXml : "", (xmlDocumentError != null) ? xmlDocumentError.InnerXml : "");
                        LogManager.LogLevel logLevel = LogManager.LogLevel.Trace;
                        // Entries with parse errors are logged as Warning, clean ones as Trace.
                        if (listOfListEsrTransactions.HasErrors())
                            logLevel = LogManager.LogLevel.Warning;
                        LogManager.Instance.WriteLogMsg(logLevel, LogManager.LogType.DatabaseData, sDetailsHeader, sDetailsText);
                    }
                    else
                    {
                        bError = true;
                        iNbrErrors++;
                    }

                    // Logs the raw input, formatted by FileFormat.GetFileContentForLogging, so a
                    // failed statement can be inspected later.
                    if (bError)
                    {
                        // Die Eingabedaten als error in Server Console ausgeben
                        string sText = string.Format(Resource1.DataConversionError);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Trace, LogManager.LogType.DatabaseData, sText, FileFormat.GetFileContentForLogging(inputData.Data));
                    }
                }
                else
                {
                    // A null entry counts as a failure, yet it is still passed to FileToXml below.
                    iNbrErrors++;
                }

                ListOfListEsrTransactions.FileToXml(ref xmlDocumentData, inputData);

                iNbrErrors_last = iNbrErrors;
                // The index identifies the entry in the log messages and in ErrorsToXml; it
                // advances for null entries too.
                iIndexListEntry++;
            }


            // Example: with 3 entries, 3 failures use the DataConversionFailed_All prefix and 1
            // failure uses DataConversionFailed_Some. DataConversionFailed is appended in both
            // cases.
            bool success = true;
            if (iNbrErrors > 0)
            {
                success = false;
                if (iNbrErrors == listInputData.Count)
                    errorMessage = Resource1.DataConversionFailed_All;
                else
                    errorMessage = Resource1.DataConversionFailed_Some;

                errorMessage += Resource1.DataConversionFailed;
            }

            return success;
        }

        /// <summary>
        /// The checks run in a fixed order: IPI XML first, then V11 type 3, then V11 type 4, and
        /// the first match wins. Moving type 4 ahead of type 3 could change the result for data
        /// that both tests accept. Null or empty data returns Unknown without logging; unrecognized
        /// non-empty data logs a warning that includes only its length.
        /// </summary>
        private Data.ListOfListEsrTransactions.DataFormat GetDataFormat(byte[] inputFile, int indexListEntry)
        {
            Data.ListOfListEsrTransactions.DataFormat dataFormat = Data.ListOfListEsrTransactions.DataFormat.Unknown;

            if (inputFile != null && inputFile.Length > 0)
            {
                bool bDataFormatIdentified = false;
                // A null result skips the IPI check and moves on to the V11 tests.
                XmlDocument xmlDocument = XmlFunctions.TryLoadXml(inputFile, false);
                if (xmlDocument != null)
                {
                    XmlIpi ipiXml = new XmlIpi();
                    if (ipiXml.IsEsrStatement(xmlDocument))
                    {
                        dataFormat = Data.ListOfListEsrTransactions.DataFormat.IpiXml;
                        bDataFormatIdentified = true;
                    }
                }

                if (!bDataFormatIdentified)
                {
                    if (ZalroRix.Utilities.EsrStatements.Input.V11.EsrRecordType3.IsEsrFileType3(inputFile))
                    {
                        dataFormat = Data.ListOfListEsrTransactions.DataFormat.EsrV11Type3;
                        bDataFormatIdentified = true;
                    }
                }

                if (!bDataFormatIdentified)
                {
                    if (ZalroRix.Utilities.EsrStatements.Input.V11.EsrRecordType4.IsEsrFileType4(inputFile))
                    {
                        dataFormat = Data.ListOfListEsrTransactions.DataFormat.EsrV11Type4;
                        bDataFormatIdentified = true;
                    }
                }

                if (!bDataFormatIdentified)
                {
                    string text = Resource1.DataConversionError;
                    string details = string.Format(Resource1.ErrorUnknownDataFormat, "Length: " + inputFile.Length.ToString());
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.DatabaseData, text, details);
                }
            }

            return dataFormat;
        }

        /// <summary>
        /// Writes the elapsed wall-clock time without a line break, for example "    XML (Daten,
        /// Errors): 12.5 milliseconds".
        /// </summary>
        private void TraceUsedTime(DateTime startTime, string text)
        {
            TimeSpan timeSpan = DateTime.Now - startTime;
            double msUsed = timeSpan.TotalMilliseconds;
            System.Diagnostics.Trace.Write(string.Format("    {0}: {1} milliseconds", text, msUsed), "");
        }

        /// <summary>
        /// listInputData is used only in the start log message. The conversion itself is done by
        /// the DAL call, which receives items, originalData and bc and returns fileId. When items
        /// is null the method returns false, fileId stays null, and errorMessage is never set, so
        /// the failure log has empty details.
        /// </summary>
        public bool ExecuteDataConversionWithDocumentHandler(List<object> items, byte[] originalData, string bc, List<InputData> listInputData, out XmlDocument xmlDocumentData, out string errorMessage, out Guid? fileId)
        {
            xmlDocumentData = null;
            errorMessage = null;
            fileId = default(Guid?);

            {
                string text = Resource1.DataConversionStart;
                string details = (listInputData == null) ? "listInputData = null" : string.Format("listInputData.Count = {0}", listInputData.Count);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Trace, LogManager.LogType.ServerConsole, text, details);
            }

            bool success = false;
            if (items != null)
            {
                success = Shared.DAL.DalUserData.EsrStatement.ExecuteDataConversionWithDocumentHandler(items, originalData, bc, out fileId);
            }

            {
                string text;
                string details;
                if (success)
                {
                    text = Resource1.DataConversionOk;
                    details = string.Format("data conversion ok: \"{0}\"", originalData);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Trace, LogManager.LogType.ServerConsole, text, details);
                }
                else
                {
                    text = string.Format(Resource1.DataConversionError);
                    details = errorMessage != null ? errorMessage : "";
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.ServerConsole, text, details);
                }
            }

            return success;
        }
    }

    /// <summary>
    /// Strongly typed accessor for the string resources named
    /// ZalroRix.Utilities.EsrStatements.Resource1 in this assembly.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Stays null unless Culture is set; in that case ResourceManager looks up strings with the
        /// current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource1() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created on first access and reused for every later lookup.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalroRix.Utilities.EsrStatements.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property looks up the resource named after itself, using resourceCulture;
        /// ResourceManager.GetString returns null for a missing name.
        /// </summary>
        internal static string DataConversionEndDetails {
            get {
                return ResourceManager.GetString("DataConversionEndDetails", resourceCulture);
            }
        }
        
        internal static string DataConversionEndListEntry {
            get {
                return ResourceManager.GetString("DataConversionEndListEntry", resourceCulture);
            }
        }
        
        internal static string DataConversionError {
            get {
                return ResourceManager.GetString("DataConversionError", resourceCulture);
            }
        }
        
        internal static string DataConversionFailed {
            get {
                return ResourceManager.GetString("DataConversionFailed", resourceCulture);
            }
        }
        
        internal static string DataConversionFailed_All {
            get {
                return ResourceManager.GetString("DataConversionFailed_All", resourceCulture);
            }
        }
        
        internal static string DataConversionFailed_Some {
            get {
                return ResourceManager.GetString("DataConversionFailed_Some", resourceCulture);
            }
        }
        
        internal static string DataConversionOk {
            get {
                return ResourceManager.GetString("DataConversionOk", resourceCulture);
            }
        }
        
        internal static string DataConversionStart {
            get {
                return ResourceManager.GetString("DataConversionStart", resourceCulture);
            }
        }
        
        internal static string DataConversionStart1 {
            get {
                return ResourceManager.GetString("DataConversionStart1", resourceCulture);
            }
        }
        
        internal static string DataConversionStartDetails {
            get {
                return ResourceManager.GetString("DataConversionStartDetails", resourceCulture);
            }
        }
        
        internal static string DataConversionStartListEntry {
            get {
                return ResourceManager.GetString("DataConversionStartListEntry", resourceCulture);
            }
        }
        
        internal static string ErrorUnexpectedValue {
            get {
                return ResourceManager.GetString("ErrorUnexpectedValue", resourceCulture);
            }
        }
        
        internal static string ErrorUnknownDataFormat {
            get {
                return ResourceManager.GetString("ErrorUnknownDataFormat", resourceCulture);
            }
        }
        
        internal static string EsrRecordType_EsrCorrection {
            get {
                return ResourceManager.GetString("EsrRecordType_EsrCorrection", resourceCulture);
            }
        }
        
        internal static string EsrRecordType_EsrCredit {
            get {
                return ResourceManager.GetString("EsrRecordType_EsrCredit", resourceCulture);
            }
        }
        
        internal static string EsrRecordType_EsrStorno {
            get {
                return ResourceManager.GetString("EsrRecordType_EsrStorno", resourceCulture);
            }
        }
        
        internal static string EsrRecordType_LsvCorrection {
            get {
                return ResourceManager.GetString("EsrRecordType_LsvCorrection", resourceCulture);
            }
        }
        
        internal static string EsrRecordType_LsvCredit {
            get {
                return ResourceManager.GetString("EsrRecordType_LsvCredit", resourceCulture);
            }
        }
        
        internal static string EsrRecordType_LsvStorno {
            get {
                return ResourceManager.GetString("EsrRecordType_LsvStorno", resourceCulture);
            }
        }
        
        internal static string EsrRecordType_TotalAmountNegative {
            get {
                return ResourceManager.GetString("EsrRecordType_TotalAmountNegative", resourceCulture);
            }
        }
        
        internal static string EsrRecordType_TotalAmountPositive {
            get {
                return ResourceManager.GetString("EsrRecordType_TotalAmountPositive", resourceCulture);
            }
        }
        
        internal static string XmlError {
            get {
                return ResourceManager.GetString("XmlError", resourceCulture);
            }
        }
        
        internal static string XmlErrorMissingAttribute {
            get {
                return ResourceManager.GetString("XmlErrorMissingAttribute", resourceCulture);
            }
        }
        
        internal static string XmlErrorMissingNode {
            get {
                return ResourceManager.GetString("XmlErrorMissingNode", resourceCulture);
            }
        }
    }
}
