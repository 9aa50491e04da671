namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Finds parts of a text by the markers around them.
    /// </summary>
    public class StringParser
    {
        private readonly string text;

        public StringParser(string text)
        {
            this.text = text ?? string.Empty;
        }

        /// <summary>
        /// The text between the first startMarker and the endMarker after it; null when one of them is missing.
        /// </summary>
        public string Substring(string startMarker, string endMarker)
        {
            int start = text.IndexOf(startMarker);
            if (start < 0)
                return null;
            start += startMarker.Length;
            int end = text.IndexOf(endMarker, start);
            return end < 0 ? null : text.Substring(start, end - start);
        }
    }
}
