/*
 * Splits a text stream into records and passes each record's inner lines to the Record callback as
 * one string. A record opens with a line starting with SOH and closes with a line of "-" followed
 * by ETX. ReadStream walks the lines with a flag that says whether the next line must open a
 * record; the opening line and any line starting with "-" are left out of the body. Any format
 * problem ends the read through EarlyExit, which reports one E1800 error via EndOfFile. Records
 * delivered before a failure stay delivered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Protocols
{
    /// <summary>
    /// Reads plain-text BRIRITOR.ACK files made of records. Each record starts with a line beginning
    /// with SOH (0x01) and ends with a line "-" followed by ETX (0x03). Each record body is passed
    /// to Record on its own.
    /// </summary>
    internal class BriritorAckReader : IReader
    {
        private readonly IPaymentReportCallbacks callbacks;
        /// <summary>
        /// Set by EarlyExit and by the callback-failure handlers; when true, the finally block
        /// skips the closing EndOfFile(null).
        /// </summary>
        private bool earlyExit;

        public BriritorAckReader(IPaymentReportCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null,
            string defaultClearingNumber = null)
        {
            try
            {
                using (StreamReader rd = new NoCloseStreamReader(input, Encoding.Default))
                {
                    // This is the full file we are parsing
                    string line = null;
                    // Seeded as a closing marker so that the ETX check for the very first record
                    // passes.
                    string prevLine = Encoding.ASCII.GetString(new byte[] { 0x2D, 0x03 });       // - + ETX

                    // This is the record being parsed
                    StringBuilder sb = new StringBuilder();
                    // True while the next line must open a new record; it starts true because the
                    // file must begin with one.
                    bool foundCard = true;

                    while (!rd.EndOfStream)
                    {
                        line = rd.ReadLine();
                        // A blank line anywhere, inside or between records, aborts the whole read.
                        if (line.IsNullOrWhiteSpace())
                        {
                            this.EarlyExit(new DataContracts.Error("E1800", "BRIRITOR.ACK record line must not be empty."));
                            return;
                        }

                        if (foundCard)
                        {
                            if (line.ToCharArray()[0] != 0x01)
                            {
                                this.EarlyExit(new DataContracts.Error("E1800", "BRIRITOR.ACK record must start with SOH."));
                                return;
                            }

                            if (prevLine.ToCharArray()[1] != 0x03)
                            {
                                this.EarlyExit(new DataContracts.Error("E1800", "BRIRITOR.ACK record must end with ETX."));
                                return;
                            }
                            foundCard = false;
                        }
                        else if (!line.StartsWith("-"))
                        {
                            // Body lines keep their order and each gets a newline; for example,
                            // lines "A" and "B" between the frame lines become "A", newline, "B",
                            // newline.
                            sb.AppendLine(line);
                        }

                        prevLine = line;
                        // The length guard keeps index 1 in range for a bare "-" line. Such a
                        // line, or any "-" line without ETX, is left out of the body and does not
                        // close the record.
                        if (line.StartsWith("-") && line.Length > 1 && line.ToCharArray()[1] == 0x03)
                        {
                            try
                            {
                                this.callbacks.Record(sb.ToString());
                            }
                            catch(System.Exception ex)
                            {
                                // Wrapping marks the failure as the callback's, so the outer
                                // handler rethrows it instead of reporting it as a reader error.
                                throw new CallbackException(ex);
                            }
                            sb.Length = 0;
                            foundCard = true;
                        }
                    }
                    // The last line read must close a record, or else the file stopped mid-record.
                    // With an empty stream, line is still null here, so the check throws and the
                    // general handler reports E9999 instead.
                    if (!line.StartsWith("-") || line.Length < 2 || line.ToCharArray()[1] != 0x03)
                    {
                        this.EarlyExit(new DataContracts.Error("E1800", "BRIRITOR.ACK record must end with ETX."));
                        return;
                    }
                }
            }
            catch(CallbackException cex)
            {
                earlyExit = true;
                throw new Exception("Error processing data", cex.Inner);
            }
            catch (System.Exception ex)
            {
                try
                {
                    this.EarlyExit(new DataContracts.Error("E9999", ex.ToText()));		// Generic error in reader code
                }
                catch (CallbackException cex)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", cex.Inner);
                }
            }
            finally
            {
                // Only a run without early exit ends with EndOfFile(null), and this call is not
                // wrapped.
                if (earlyExit == false)
                    this.callbacks.EndOfFile(null);

                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        private void EarlyExit(DataContracts.Error err)
        {
            // Set before the callback so that, even if EndOfFile throws, the finally block does
            // not call it a second time.
            earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new List<DataContracts.Error>() { err });
            }
            catch(System.Exception ex)
            {
                throw new CallbackException(ex);
            }
        }
    }
}
