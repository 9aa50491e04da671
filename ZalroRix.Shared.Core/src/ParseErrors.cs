/*
 * Collects ParseError records in one list and stamps each with the method, source file and line of
 * the code that called Add. Errors enter through either Add overload, or by borrowing another
 * collection's entries with AddRange. GetErrorText and AddErrorsToXml both read that same list in
 * insertion order, one producing a joined string and the other producing Error elements.
 * GetListParseErrors hands out the live list rather than a copy, so any change made through it
 * shows up in both outputs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;

namespace ZalroRix.Shared.Core
{
    public class ParseErrors
    {
        #region Errors des Errorhandlers

        /// <summary>
        /// Replaces a null or empty errorText in both the text output and the XML output.
        /// </summary>
        private const string MissingErrorText = "ERROR MESSAGE NOT DEFINED!";

        /// <summary>
        /// Protected, so subclasses share it; AddRange puts the same ParseError references here,
        /// not copies.
        /// </summary>
        protected List<ParseError> listParseErrors = new List<ParseError>();

        #endregion

        /// <summary>
        /// Only WithCallerInfo changes the XML; IncludeUnexpectedValue and Parse are aliases with
        /// the same values as the first two members.
        /// </summary>
        public enum ErrorDetails
        {
            WithCallerInfo = 1,
            WithoutCallerInfo = 2,
            // The names the statement readers use:
            IncludeUnexpectedValue = WithCallerInfo, Parse = WithoutCallerInfo,
        }

        #region Contructors and Destructors

        public ParseErrors()
        {
        }

        #endregion

        #region IParseErrorHandlerV2 Members

        /// <summary>
        /// Wraps the arguments in a new ParseError; because the other overload reads its immediate
        /// caller's frame, errors routed through here record this overload as their caller.
        /// </summary>
        public void Add(ParseError.ErrorLevel errorLevel, int? lineNumber, int? columnNumber, string contextName,
                        string errorText)
        {
            ParseError parseError = new ParseError();
            parseError.errorContext = contextName;
            parseError.errorText = errorText;
            parseError.errorLevel = errorLevel;
            parseError.lineNumber = lineNumber;
            parseError.columnNumber = columnNumber;

            Add(parseError);
        }

        public void Add(ParseError parseError)
        {
            // Frame 1 skips Add itself, and true requests file data; without symbols GetFileName
            // gives null and GetFileLineNumber gives 0.
            StackTrace stackTrace = new StackTrace(new StackFrame(1, true));

            StackFrame callerStackFrame = stackTrace.GetFrame(0);
            parseError.callerInfo_Method = callerStackFrame.GetMethod().Name;
            parseError.callerInfo_SourceFileName = callerStackFrame.GetFileName();
            parseError.callerInfo_SourceFileLineNumber = callerStackFrame.GetFileLineNumber();

            // Any caller info already on the object is overwritten; adding the same instance twice
            // lists it twice.
            listParseErrors.Add(parseError);
        }

        public void AddRange(ParseErrors parseErrors)
        {
            // A null collection or null list is ignored; borrowed entries keep their own caller
            // info and are not re-stamped.
            if (parseErrors != null)
            {
                List<ParseError> parseErrorList = parseErrors.GetListParseErrors();
                if (parseErrorList != null)
                {
                    listParseErrors.AddRange(parseErrorList);
                }
            }
        }

        public List<ParseError> GetListParseErrors()
        {
            return listParseErrors;
        }

        public string GetErrorText(string errorSeparator)
        {
            string errorText = string.Empty;

            foreach (ParseError parseError in listParseErrors)
            {
                string errorLineNumber = string.Empty;
                if (parseError.lineNumber.HasValue)
                {
                    errorLineNumber = string.Format("Line {0} ", parseError.lineNumber);
                }

                string errorColumnNumber = string.Empty;
                if (parseError.columnNumber.HasValue)
                {
                    errorColumnNumber = string.Format("Column {0} ", parseError.columnNumber);
                }

                string errorContext = string.Empty;
                if (!string.IsNullOrEmpty(parseError.errorContext))
                {
                    errorContext = string.Format("{0} ", parseError.errorContext);
                }

                string localErrorText = parseError.errorText;
                if (localErrorText == null || localErrorText.Length == 0)
                {
                    localErrorText = MissingErrorText;
                }

                // The colon is added only when a line, column or context prefix exists; otherwise
                // the bare text is used.
                if (errorLineNumber.Length > 0 || errorColumnNumber.Length > 0 || errorContext.Length > 0)
                {
                    localErrorText = string.Format(": {0}", localErrorText);
                }

                localErrorText = errorLineNumber + errorColumnNumber + errorContext + localErrorText;
                localErrorText = localErrorText.Trim();

                if (errorText.Length > 0)
                {
                    errorText += errorSeparator;
                }

                errorText += localErrorText;
            }

            return errorText;
        }

        /// <summary>
        /// Appends one Error element per entry and returns the count. xmlNodeListEntry must belong
        /// to xmlDocument, since the new nodes are created by that document and AppendChild rejects
        /// nodes from another document.
        /// </summary>
        public int AddErrorsToXml(ref XmlDocument xmlDocument, ref XmlElement xmlNodeListEntry, ErrorDetails errorDetails)
        {
            foreach (ParseError parseError in listParseErrors)
            {
                XmlElement xmlErrorNode = CreateErrorNode(parseError, ref xmlDocument, errorDetails);

                xmlNodeListEntry.AppendChild(xmlErrorNode);
            }

            return listParseErrors.Count;
        }

        #endregion

        private static XmlElement CreateErrorNode(ParseError parseError, ref XmlDocument xmlDocument, ErrorDetails errorDetails)
        {
            XmlElement xmlErrorNode = xmlDocument.CreateElement("Error");
            XmlFunctions.AddAttribute(ref xmlDocument, ref xmlErrorNode, "Type", parseError.errorLevel.ToString());

            if (xmlErrorNode != null)
            {
                // A fresh ParseError supplies the defaults (null context, null line and column).
                // Optional elements are written only when they differ, so an empty-string context
                // is still written.
                ParseError defaultErrorInstance = new ParseError();

                if (parseError.errorContext != defaultErrorInstance.errorContext)
                {
                    XmlFunctions.AddElement(ref xmlDocument, ref xmlErrorNode, "ErrorContext", parseError.errorContext);
                }

                string localErrorText = parseError.errorText;
                if (localErrorText == null || localErrorText.Length == 0)
                {
                    localErrorText = MissingErrorText;
                }

                XmlFunctions.AddElement(ref xmlDocument, ref xmlErrorNode, "ErrorText", localErrorText);

                // OriginalData is appended even when it holds neither LineNumber nor ColumnNumber.
                XmlElement xmlOriginalData = xmlDocument.CreateElement("OriginalData");

                if (xmlOriginalData != null)
                {
                    if (parseError.lineNumber != defaultErrorInstance.lineNumber)
                    {
                        XmlFunctions.AddElement(ref xmlDocument, ref xmlOriginalData, "LineNumber",
                                                Convert.ToString(parseError.lineNumber));
                    }

                    if (parseError.columnNumber != defaultErrorInstance.columnNumber)
                    {
                        XmlFunctions.AddElement(ref xmlDocument, ref xmlOriginalData, "ColumnNumber",
                                                Convert.ToString(parseError.columnNumber));
                    }

                    xmlErrorNode.AppendChild(xmlOriginalData);
                }

                // SourceFileLineNumber is written as -1 for errors that only arrived through
                // AddRange from an unstamped source or were put into the list directly.
                if (errorDetails == ErrorDetails.WithCallerInfo)
                {
                    XmlElement xmlCallerInfo = xmlDocument.CreateElement("Caller");

                    if (xmlOriginalData != null)
                    {
                        XmlFunctions.AddElement(ref xmlDocument, ref xmlCallerInfo, "Method", parseError.callerInfo_Method);
                        XmlFunctions.AddElement(ref xmlDocument, ref xmlCallerInfo, "SourceFile", parseError.callerInfo_SourceFileName);
                        XmlFunctions.AddElement(ref xmlDocument, ref xmlCallerInfo, "SourceFileLineNumber", Convert.ToString(parseError.callerInfo_SourceFileLineNumber));

                        xmlErrorNode.AppendChild(xmlCallerInfo);
                    }
                }
            }

            return xmlErrorNode;
        }
    }
}
