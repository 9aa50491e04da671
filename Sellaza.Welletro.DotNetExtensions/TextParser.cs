using System.Text;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DotNetExtensions
{
    /// <summary>
    /// Reads a line of text token by token; setting Text starts again at its beginning.
    /// </summary>
    public class TextParser
    {
        private string text = string.Empty;
        private int position;

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                position = 0;
            }
        }

        public int LineNumber { get; set; }

        public bool IsAtEndIgnoringWhitespace
        {
            get
            {
                SkipWhitespace();
                return position >= text.Length;
            }
        }

        /// <summary>
        /// If the next characters (after white space) are symbol, steps over them and returns true.
        /// </summary>
        public bool CheckSymbol(string symbol)
        {
            SkipWhitespace();
            if (string.CompareOrdinal(text, position, symbol, 0, symbol.Length) != 0) return false;
            position += symbol.Length;
            return true;
        }

        /// <summary>
        /// One CSV field up to (not including) the separator: either in double quotes, with "" for a quote,
        /// or plain text, trimmed.
        /// </summary>
        public string CsvString(char separator)
        {
            SkipWhitespace();
            if (position < text.Length && text[position] == '"')
            {
                var start = position;
                var value = new StringBuilder();
                position++;
                while (true)
                {
                    if (position >= text.Length)
                    {
                        throw new ParseException(null, LineNumber, start + 1, "Missing closing quote");
                    }
                    var c = text[position++];
                    if (c == '"')
                    {
                        if (position < text.Length && text[position] == '"')
                        {
                            value.Append('"');
                            position++;
                            continue;
                        }
                        break;
                    }
                    value.Append(c);
                }
                SkipWhitespace();
                return value.ToString();
            }
            var end = text.IndexOf(separator, position);
            if (end == -1) end = text.Length;
            var plain = text.Substring(position, end - position).Trim();
            position = end;
            return plain;
        }

        private void SkipWhitespace()
        {
            while (position < text.Length && char.IsWhiteSpace(text[position])) position++;
        }
    }
}
