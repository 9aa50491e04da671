using System;

namespace Sellaza.Welletro.DotNetExtensions.Exceptions
{
    /// <summary>
    /// A syntax error at a line and column of a text file.
    /// </summary>
    [Serializable]
    public class ParseException : Exception
    {
        public ParseException(string path, int lineNumber, int columnNumber, string message)
            : base(string.Format("{0}({1},{2}): {3}", path, lineNumber, columnNumber, message))
        {
        }
    }
}
