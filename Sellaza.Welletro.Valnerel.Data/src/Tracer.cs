/*
 * Appends a start line and an end line with elapsed milliseconds to a text log. The constructor
 * writes the start line and records the tick count, and Dispose writes the end line, so a using
 * block logs both ends. File errors are caught and ignored.
 */
using System;
using System.IO;

namespace Sellaza.Welletro.Valnerel.Data {
    class Tracer : IDisposable
    {
        readonly int startedAt;
        readonly string methodName;

        public Tracer (string methodName)
        {
            try {
                this.methodName = methodName;
                using (StreamWriter w = new StreamWriter(@"c:\temp\Valnerel.Log", true)) {
                    w.WriteLine(String.Format("{0}   Started {1}",
                                              DateTime.Now.ToString("o"), methodName));
                }
                // Read after the write so that opening the file is not counted; if the write
                // throws, this field keeps its default of 0.
                startedAt = Environment.TickCount;
            }
            catch{
            }
        }

        /// <summary>
        /// Passes false, which does nothing, so only an explicit Dispose writes the end line.
        /// </summary>
        ~Tracer() {
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
        }

        void Dispose(bool flag) {
            if (flag) {
                try {
                    int end = Environment.TickCount;
                    // For example, startedAt 86,399,000 and end 1,000 make end 86,401,000, which
                    // gives a duration of 2,000 ms.
                    if (end < startedAt) {
                        end += 24 * 60 * 60 * 1000;     // Add 24 hours
                    }
                    using (StreamWriter w =
                        new StreamWriter(@"c:\temp\Valnerel.Log", true)) {
                        w.WriteLine(String.Format(
                                "{0}   Ended   {1}: Duration {2} ms",
                                DateTime.Now.ToString("o"),
                                methodName,
                                end - startedAt));
                    }
                }
                catch {
                }
            }
        }
    }
}
