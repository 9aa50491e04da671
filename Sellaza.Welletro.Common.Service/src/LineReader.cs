/*
 * Reads a text file one logical line at a time, stripping remarks and surrounding whitespace,
 * skipping blank lines and stopping at an end-mark line, and collects a semicolon-separated log
 * for the same file. The constructor opens the stream and calls Next once, so Line already holds
 * the first usable line. Callers then loop until End, reading Line, Indent and LineNumber and
 * calling Next. Log calls build up in LogText until WriteLog saves them beside the input. Error
 * closes the stream before throwing a ParseException that carries the path and the current line
 * number.
 */
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using System;
using System.IO;
using System.Text;

namespace Sellaza.Welletro.Common.Service
{
    public class LineReader : IDisposable
    {
        private string path;
        private StreamReader reader;
        private string line;
        /// <summary>
        /// Counts every physical line read, including dropped remark and blank lines and the final
        /// null read, so reported numbers match the file's own numbering.
        /// </summary>
        private int lineNumber;
        private bool trimStart;
        private bool trimEnd;
        private bool skipEmptyLines;
        /// <summary>
        /// Number of leading whitespace characters removed from the current Line; stays 0 when
        /// trimStart is false.
        /// </summary>
        private int indent;
        private string remarkStart;
        private string endMark;
        /// <summary>
        /// Set once the file is exhausted or the end mark is met; after that Next returns at once.
        /// </summary>
        private bool end;
        private StringBuilder logText;
        private bool isDisposed = false;

        public LineReader(string path, Encoding encoding,
            bool trimStart = true, bool trimEnd = true, bool skipEmptyLines = true, string remarkStart = "//", string endMark = "END")
        {
            this.path = Path.GetFullPath(path);
            this.trimStart = trimStart;
            this.trimEnd = trimEnd;
            this.skipEmptyLines = skipEmptyLines;
            this.remarkStart = remarkStart;
            this.endMark = endMark;
            lineNumber = 0;
            end = false;
            reader = new StreamReader(path, encoding);
            logText = new StringBuilder();
            // Primes Line with the first usable line, so callers can test End before their first
            // call to Next.
            Next();
        }

        public LineReader(string path,
            bool trimStart = true, bool trimEnd = true, bool skipEmptyLines = true, string remarkStart = "//", string endMark = "END")
            : this(path, Encoding.UTF8, trimStart, trimEnd, skipEmptyLines, remarkStart, endMark)
        {
        }


        public string PathName => path;
        public bool TrimStart { get => trimStart; set => trimStart = value; }
        public bool TrimEnd { get => trimEnd; set => trimEnd = value; }
        public bool SkipEmptyLines { get => skipEmptyLines; set => skipEmptyLines = value; }
        public string RemarkStart { get => remarkStart; set => remarkStart = value; }
        public string EndMark { get => endMark; set => endMark = value; }
        public bool End => end;
        public string Line => line;
        public int LineNumber => lineNumber;
        public int Indent => indent;

        public virtual void Next()
        {
            if (end)
                return;

            // Repeats only for lines that are empty after cleanup while skipEmptyLines is set; any
            // other line, or end of file, leaves the loop with Line set.
            while (true)
            {
                line = reader.ReadLine();
                lineNumber++;
                indent = 0;

                if (line == null)
                {
                    end = true;
                    break;
                }

                if (remarkStart.IsVisible())
                {
                    // The line is cut at the first occurrence of the remark marker before any
                    // trimming, so a line holding only a remark becomes empty and can be skipped.
                    int p = line.IndexOf(remarkStart);
                    if (p != -1)
                        line = line.Left(p);
                }

                if (trimStart)
                {
                    int n = line.Length;
                    line = line.TrimStart();
                    // Indent is the length TrimStart removed, e.g. "\t  abc" has length 6 and
                    // trims to "abc" of length 3, giving 3; a tab counts as one character.
                    indent = n - line.Length;
                }

                if (trimEnd)
                {
                    line = line.TrimEnd();
                }

                if (skipEmptyLines && line.Length == 0)
                    continue;

                // Exact comparison after trimming, so with the default trims "  END  " ends
                // reading but "end" or "END;" do not; Line becomes null just as at end of file.
                if (line == endMark)
                {
                    line = null;
                    indent = 0;
                    end = true;
                }
                break;
            }
        }

        public StringBuilder LogText => logText;

        /// <summary>
        /// Writes one row "line;column;message", with a header row before the first entry; -1
        /// leaves that field empty, e.g. Log(12, -1, "x") gives "12;;" followed by
        /// CSV.ToString("x").
        /// </summary>
        public virtual void Log(int lineNumber, int columnNumber, string message)
        {
            if (logText.Length == 0)
                logText.AppendLine("LineNumber;ColumnNumber;Message");

            if (lineNumber != -1)
                logText.Append(lineNumber);

            logText.Append(";");

            if (columnNumber != -1)
                logText.Append(columnNumber);

            logText.Append(";");

            logText.AppendLine(CSV.ToString(message));
        }

        public virtual void LogNewLine() => Log(-1, -1, string.Empty);
        public void Log(string message) => Log(-1, -1, message);
        public void LogLine(string message) => Log(lineNumber, -1, message);
        public void LogLineColumn(int columnNumber, string message) => Log(lineNumber, columnNumber, message);

        public void WriteLog()
        {
            // Swaps the input's extension, so data.txt produces data.log in the same folder,
            // overwriting any earlier log.
            string fileName = Path.ChangeExtension(path, "log");
            File.WriteAllText(fileName, logText.ToString());
        }

        public void Error(string message)
        {
            // Closes the stream before throwing; Next must not be called afterwards because reader
            // is null, while Dispose still works since it checks for null.
            reader.Dispose();
            reader = null;
            throw new ParseException(path, lineNumber, 0, message);
        }

        public void Error(int columnNumber, string message)
        {
            reader.Dispose();
            reader = null;
            throw new ParseException(path, lineNumber, columnNumber, message);
        }

        public override string ToString()
        {
            return $"File '{PathName.Quote()} Ln {LineNumber}: {Line}";
        }

        #region IDisposable

        /// <summary>
        /// The finalizer only marks the object disposed; the StreamReader is released only through
        /// Dispose.
        /// </summary>
        ~LineReader()
        {
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    if (reader != null)
                    {
                        reader.Dispose();
                        reader = null;
                    }
                }
                isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
