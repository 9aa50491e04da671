namespace ZalroRix.Shared.Core
{
    public class ParseError
    {
        public enum ErrorLevel
        {
            Error = 1,
            Warning = 2,
            Hint = 3,
            // The names the callers use.
            ERROR = Error,
            WARNING = Warning
        }

        /// <summary>
        /// These defaults matter: CreateErrorNode writes only fields that differ from a new
        /// instance. A value of -1 marks caller info not yet filled in.
        /// </summary>
        public ErrorLevel errorLevel = ErrorLevel.Error;
        public string errorContext;
        public string errorText;
        public int? lineNumber;
        public int? columnNumber;

        public string callerInfo_Method;
        public string callerInfo_SourceFileName;
        public int callerInfo_SourceFileLineNumber = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParseError"/> class.
        /// </summary>
        public ParseError()
        {
        }
    }
}
