using System.IO;
using System.Text;

namespace Sellaza.Welletro.DocumentHandler
{
    /// <summary>
    /// This streamreader does not release its stream on Dispose. Users should remember to explicity call Dispose on the stream itself
    /// </summary>
    public class NoCloseStreamReader : StreamReader
    {
        public NoCloseStreamReader(Stream stream, Encoding encoding) : base(stream, encoding) { }

        public NoCloseStreamReader(Stream stream) : base(stream) { }

        /// <summary>
        /// Passing false keeps the base class from closing the stream, so the caller still owns it
        /// and must dispose it.
        /// </summary>
        protected override void Dispose(bool disposeManaged)
        {
            base.Dispose(false); //Call the default implementation with false, so that the stream is NOT released
        }

        /// <summary>
        /// Returns the text before the delimiter, without the delimiter. At end of stream it
        /// returns whatever was read, which may be an empty string rather than null. A null or
        /// empty delimiter falls back to the standard ReadLine.
        /// </summary>
        public string ReadLine(string delim)
        {
            if (string.IsNullOrEmpty(delim))
            {
                return ReadLine();
            }

            StringBuilder stringBuilder = new StringBuilder();
            bool delimWasFound = false;

            // Stops once the whole delimiter has matched or the stream is exhausted.
            while (!delimWasFound && !EndOfStream)
            {
                //for each char in the delim
                for (int i = 0; i < delim.Length; i++)
                {
                    int read = Read();
                    if (read < 0)
                    {
                        break;
                    }

                    char charActuallyInThis = (char)read;
                    stringBuilder.Append(charActuallyInThis);

                    //if the char doesn't match the current char in the delim, restart from the begining
                    if (charActuallyInThis != delim[i])
                    {
                        //if the text read so far ends with a start of the delim, the match continues from there
                        int matchedLength = MatchedPrefixLength(stringBuilder, delim, i);
                        if (matchedLength > 0)
                        {
                            // After the continue, i becomes matchedLength, so the next char is compared with
                            // delim[matchedLength]. With delim "ab" and input "aab", the second 'a' restarts
                            // the match and 'b' completes it.
                            i = matchedLength - 1; //reset inner loop to the length of the partial match
                            //but, we do NOT modify the outer loop, as we want to keep reading from the stream
                            continue;
                        }
                        else
                        {
                            break; //to the outerloop, i.e. stop matching the delim, and continue reading any remaining chars on the line
                        }
                    }

                    //if the entire delim has been matched, remove it from the result and stop
                    if (i == delim.Length - 1)
                    {
                        // The delimiter's chars were appended while matching, so the last
                        // delim.Length chars are trimmed off.
                        stringBuilder.Remove(stringBuilder.Length - delim.Length, delim.Length);
                        delimWasFound = true;
                    }
                }
            }

            return stringBuilder.ToString();
        }

        private static int MatchedPrefixLength(StringBuilder stringBuilder, string delim, int maxLength)
        {
            for (int length = maxLength; length > 0; length--)
            {
                bool matches = true;
                for (int j = 0; j < length; j++)
                {
                    if (stringBuilder[stringBuilder.Length - length + j] != delim[j])
                    {
                        matches = false;
                        break;
                    }
                }
                if (matches)
                {
                    return length;
                }
            }
            return 0;
        }
    }
}
