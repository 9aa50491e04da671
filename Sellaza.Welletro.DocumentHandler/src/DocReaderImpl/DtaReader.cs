/*
 * Reads a fixed-width payment file, groups its records into transactions and reports each one
 * through IPaymentCallbacks. ReadStream pulls records from NextRecord and collects each run that
 * starts with a 01 record into a dictionary keyed by record type. It hands each run to
 * ParseRecords, which reads the shared 01 header, raises Document once per stream, then picks the
 * record parsers and the callback from the transaction type. A fatal problem goes through
 * EarlyExit, which sets the earlyExit flag that every method checks before doing more work.
 * Amounts passed to callbacks are summed so the 890 total record can be checked against them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// All parsing state lives in instance fields shared by ReadStream, NextRecord and the
    /// ParseRecord methods, so one instance should drive one read at a time. Every parse step
    /// returns as soon as earlyExit is set, and each caller checks the flag again after the call
    /// before going on.
    /// </summary>
    internal class DtaReader : IReader
    {
        /// <summary>
        /// Set when the first group of a stream has raised callbacks.Document. ReadStream clears it
        /// at the start, so Document fires once per stream and later groups' header fields only
        /// feed their own transactions.
        /// </summary>
        private bool headerExecuted;
        /// <summary>
        /// Copied from the ReadStream argument and passed unchanged to every
        /// PaymentValidator.ValidateDta call.
        /// </summary>
        private string defaultClearingNumber;
        /// <summary>
        /// Set by EarlyExit and by the catch blocks in ReadStream. When set, NextRecord returns
        /// null, every parse method returns at once, and the finally block skips the plain
        /// EndOfFile() call, because EarlyExit has already reported the end of the file with its
        /// error.
        /// </summary>
        private bool earlyExit;
        /// <summary>
        /// Running sum of trx.Amount for each payment handed to a callback. The 890 branch compares
        /// it with the control sum read from the file. An amount that failed to parse contributes
        /// 0.
        /// </summary>
        private decimal totalAmount;
        /// <summary>
        /// Receives the document, each payment, the total and the end-of-file notice. Any exception
        /// a callback throws is wrapped in CallbackException so ReadStream can tell it apart from
        /// parse failures.
        /// </summary>
        private readonly IPaymentCallbacks callbacks;


        /// <summary>
        /// Constructor
        /// </summary>        
        public DtaReader(IPaymentCallbacks cb)
        {
            callbacks = cb;                       
            earlyExit = false;
        }


        /// <summary>
        /// Reads the data from a given stream and calls the callback methods of IPaymentCallbacks
        /// </summary>
        /// <param name="input">stream to read from</param>
        /// <param name="rewind">if TRUE the stream position is reset to the beginning after reading</param>        
        /// <param name="defaultClearingNumber">If set all transactions will have at least this clearing number.</param>        
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            // Two exception paths. A CallbackException, meaning a callback itself failed, is
            // rethrown as a plain Exception carrying the callback's exception as inner. Any other
            // exception is turned into an E9999 error through EarlyExit and is not rethrown.
            try

            {
                // Reset per stream so the first 01 group of this stream raises Document again.
                headerExecuted = false;
                this.defaultClearingNumber = defaultClearingNumber;

                // Counts the records NextRecord has returned, not physical lines. It is the base
                // for the line numbers in error messages.
                int recordCounter = 0;
                string nextRecord;
                // Holds one transaction's records keyed by their two-character type.
                // Dictionary.Add throws ArgumentException on a second record of the same type in
                // one group, which the general catch reports as E9999.
                Dictionary<string, string> transactionRecords = new Dictionary<string, string>();

                // Encoding.Default is also used to rebuild rawData in ParseRecords, so the bytes
                // given to callbacks come from the same encoding as the text that was read.
                using (StreamReader sr = new NoCloseStreamReader(input, Encoding.Default))
                {
                    // NextRecord returns null at the end of the stream or once earlyExit is set,
                    // which ends the loop.
                    while ((nextRecord = NextRecord(sr, ref recordCounter)) != null)
                    {
                        if (earlyExit)
                            return;

                        // NextRecord cuts each returned record so it begins with the earliest of
                        // the codes 01 to 07 it found. The first two characters are therefore the
                        // record type.
                        switch(nextRecord.Substring(0, 2))
                        {
                            // A 01 record opens a new group. The group collected so far is
                            // complete and is parsed before the new 01 replaces it.
                            case "01":
                                if (transactionRecords.Count > 0)
                                {
                                    ParseRecords(transactionRecords, recordCounter);

                                    if (earlyExit)
                                        return;

                                    // Cleared only after a successful parse, so the new 01 below
                                    // starts an empty group.
                                    transactionRecords.Clear();
                                }
                                transactionRecords.Add("01", nextRecord);
                                break;

                            case "02":
                            case "03":
                            case "04":
                            case "05":
                            case "06":
                            case "07":
                                // A continuation record with no open group means the data does not
                                // start with a 01 record. This is fatal.
                                if (transactionRecords.Count == 0)
                                {
                                    EarlyExit(new Error("E1307", string.Format("First record does not begin with '01' [{0}]", nextRecord), null, nextRecord));
                                }
                                else
                                {
                                    // Continuation records are stored under their type, whatever
                                    // order they arrive in. ParseRecords looks them up by key.
                                    transactionRecords.Add(nextRecord.Substring(0, 2), nextRecord);
                                }

                                if (earlyExit)
                                    return;

                                break;

                            default:
                                // Reports a record whose first two characters are not 01 to 07,
                                // with its record count.
                                EarlyExit(new Error("E1308", string.Format("Record does not begin with '01'...'07' [{0}]", nextRecord), null, nextRecord, recordCounter));

                                if (earlyExit)
                                    return;

                                break;
                        }
                    }

                    // The last group has no following 01 to trigger its parse, so it is flushed
                    // here after the stream is exhausted.
                    if (transactionRecords.Count > 0)
                    {
                        ParseRecords(transactionRecords, recordCounter);

                        if (earlyExit)
                            return;

                        transactionRecords.Clear();
                    }
                }
            }

            catch (CallbackException e)
            {
                earlyExit = true;
                throw new Exception("Error processing data", e.Inner);
            }

            catch (Exception e)
            {
                // EarlyExit calls a callback and can itself throw CallbackException. That case is
                // unwrapped and rethrown like the outer CallbackException path.
                try
                {
                    EarlyExit(new Error("E9999", e.ToText(null, true, true)));
                }
                catch (CallbackException ce)
                {
                    earlyExit = true;                    
                    throw new Exception("Error processing data", ce.Inner);
                }
            }

            finally
            {
                // Runs on every exit path, including errors. Stream.Seek throws
                // NotSupportedException on a stream that cannot seek.
                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);

                // Sends the normal end-of-file notice only when no EarlyExit happened. EarlyExit
                // has already delivered EndOfFile with its error list, so a failed read is not
                // reported twice.
                if (!earlyExit)
                    callbacks.EndOfFile();
            }
        }


        /// <summary>
        /// Returns the next data record of at most 128 characters, or null. A physical line ends at
        /// CR, at LF or after 128 characters. The 128-character cut lets fixed-length records
        /// without line breaks be read one by one, with the next record starting at the 129th
        /// character. Empty lines, "File-Gate-Header" lines, lines with "DTA DISKETTE" at index 5,
        /// lines starting with "ENDOFFILE" and lines containing none of the codes 01 to 07 are
        /// consumed and skipped.
        /// </summary>
        private string NextRecord(StreamReader fs, ref int recordCounter)
        {
            // Stops reading after a fatal error so the ReadStream loop ends.
            if (earlyExit)
                return null;

            // check end of stream
            if (fs.EndOfStream)
                return null;

            StringBuilder record = new StringBuilder();

            // Loops over physical lines until one qualifies as a data record or the stream ends.
            while (!fs.EndOfStream)
            {
                // The builder is reused for each physical line and must start empty.
                record.Length = 0;

                // read line from input stream                 
                while (!fs.EndOfStream)
                {
                    int c = fs.Read();
                    // The CR or LF is consumed and not kept. With CRLF the LF comes back on the
                    // next pass as an empty line and is skipped below.
                    if ((c == '\r') || (c == '\n'))
                        break;

                    record.Append((char)c);
                    // Stops at 128 characters without reading further, so the 129th character
                    // starts the next line read.
                    if (record.Length == 128)
                        break;
                }

                // An empty read means a bare CR or LF, such as the LF of a CRLF pair. It is
                // skipped and the search goes on with the next line.
                if (record.Length == 0)
                    continue;

                string line = record.ToString();
                // A header line can be longer than one 128-character read. The rest of it, up to
                // 1280 characters in total, is consumed here, and the whole line is dropped when
                // the outer loop goes on.
                if (line.StartsWith("File-Gate-Header"))
                {
                    while (!fs.EndOfStream)
                    {
                        int c = fs.Read();
                        if ((c == '\r') || (c == '\n'))
                            break;

                        record.Append((char)c);
                        if (record.Length == 1280)
                            break;
                    }
                }
                else if (line.IndexOf("DTA DISKETTE") != 5 && !line.StartsWith("ENDOFFILE"))
                {
                    // find data record
                    int index = line.IndexOf("01");

                    // find other data records
                    int idx = line.IndexOf("02");
                    // Each code found moves index to the earlier of the two positions. A value of
                    // -1 from IndexOf means "not found" and never wins.
                    if (idx != -1)
                        index = (index != -1) ? Math.Min(index, idx) : idx;

                    idx = line.IndexOf("03");
                    if (idx != -1)
                        index = (index != -1) ? Math.Min(index, idx) : idx;

                    idx = line.IndexOf("04");
                    if (idx != -1)
                        index = (index != -1) ? Math.Min(index, idx) : idx;

                    idx = line.IndexOf("05");
                    if (idx != -1)
                        index = (index != -1) ? Math.Min(index, idx) : idx;

                    idx = line.IndexOf("06");
                    if (idx != -1)
                        index = (index != -1) ? Math.Min(index, idx) : idx;

                    idx = line.IndexOf("07");
                    if (idx != -1)
                        index = (index != -1) ? Math.Min(index, idx) : idx;

                    // A line without any record code falls through and the loop reads the next
                    // line.
                    if (index != -1)
                    {
                        // When leading characters were cut off, more characters are read so the
                        // record can grow back to 128. For example, a 128-character line with data
                        // starting at index 3 is refilled by 3 characters from the stream.
                        if (index > 0)
                        {
                            // remove character when data doesn't start an pos 0
                            record = record.Remove(0, index);

                            // read more line characters
                            while (!fs.EndOfStream)
                            {
                                int c = fs.Read();
                                if ((c == '\r') || (c == '\n'))
                                    break;

                                record.Append((char)c);
                                if (record.Length == 128)
                                    break;
                            }

                            line = record.ToString();
                        }

                        // count output records
                        ++recordCounter;

                        return line;
                    }
                }
            }

            // The stream ended before any further data record was found.
            return null;
        }


        /// <summary>
        /// Parses one group of records, a 01 record plus its 02 to 07 continuations. It reads the
        /// header part of 01, raises Document for the first group of the stream, then validates the
        /// segments, runs the record parsers and calls the callback that matches the transaction
        /// type. Segment errors, bad purposes and unsupported types are fatal through EarlyExit.
        /// Field errors are only added to the ErrorList of the transaction or total and are
        /// validated downstream.
        /// </summary>
        private void ParseRecords(Dictionary<string, string> records, int recCounter)
        {
            if (earlyExit)
                return;

            // When called on a new 01, recCounter already counts that 01. A group of records 1 to
            // 3 flushed at record 4 gives 4 - 3 = 1, the count of its own 01 record. Sub-records
            // are reported as lineNumber plus their offset.
            int lineNumber = recCounter - records.Count;

            int transactionType;
            int flatPos;
            string val;

            IdentifierDtaDocument idDoc = new IdentifierDtaDocument();
            IdentifierDtaTransaction idTrx = new IdentifierDtaTransaction();
            PaymentDocument doc = new PaymentDocument();
            Transaction trx = new Transaction();
            Total trxt = new Total();
            // The raw text of all records in the group, joined without separators and encoded with
            // the same default encoding the reader used. It is passed to each payment and total
            // callback.
            byte[] rawData = Encoding.Default.GetBytes(string.Concat(records.Select(c => c.Value)));
            string rec01, rec02, rec03, rec04, rec05, rec06, rec07 ;
            // TryGetValue leaves absent record types as null. The segment checks below treat null
            // and blank alike.
            records.TryGetValue("01", out rec01);
            records.TryGetValue("02", out rec02);
            records.TryGetValue("03", out rec03);
            records.TryGetValue("04", out rec04);
            records.TryGetValue("05", out rec05);
            records.TryGetValue("06", out rec06);
            records.TryGetValue("07", out rec07);


            #region Record 01
            // Position 53 is where the header fields below end and where ParseRecord01 starts
            // reading, so 01 must reach at least that far.
            if (!CheckSubRecord("01", lineNumber, rec01, 53, true))
                return;

            if (earlyExit)
                return;

            // Header layout, with each token call moving flatPos past its length: execution date 2
            // to 7, creditor bank field 8 to 19, five skipped columns 20 to 24, creation date 25
            // to 30, debitor Csi 31 to 37, sender id 38 to 42, sequence 43 to 47, transaction type
            // 48 to 50, purpose 51, one skipped column 52.
            flatPos = 2;

            val = FlatTextParser.StrToken(rec01, 6, ref flatPos);
            // "000000" means no execution date. It is left unset without an error.
            if (val != "000000")
            {
                DateTime? dt = ValidateDateTime(val);
                if (dt == null)
                    trx.ErrorList.Add(new Error("E1000", string.Format("Invalid execution date [{0}]", val), null, val, lineNumber));
                else
                    trx.ExecutionDate = dt.Value;
            }

            val = FlatTextParser.StrToken(rec01, 12, ref flatPos);
            if (!string.IsNullOrWhiteSpace(val))
            {
                trx.CreditorAgent = new Agent();
                // From a field of at least 7 characters, the 5 characters after the first two
                // become the Csi. For example, "AB12345" gives "12345". A shorter value is kept
                // whole.
                if (val.Length >= 7)
                    trx.CreditorAgent.Csi = val.Substring(2, 5);
                else
                    trx.CreditorAgent.Csi = val;
            }

            // Skips columns 20 to 24, which are not read.
            flatPos += 5;

            val = FlatTextParser.StrToken(rec01, 6, ref flatPos);
            var dT = ValidateDateTime(val);
            // An invalid creation date does not stop the read. CreatedAt falls back to the current
            // time and E1001 is recorded on the transaction.
            if (dT == null)
            {
                doc.CreatedAt = DateTime.Now;
                trx.ErrorList.Add(new Error("E1001", string.Format("Invalid creation date [{0}]", val), null, val, lineNumber));
            }
            else
            {
                doc.CreatedAt = dT.Value;
            }

            trx.DebitorAgent = new Agent()
            {
                Csi = FlatTextParser.StrToken(rec01, 7, ref flatPos)
            };

            idDoc.SenderId = FlatTextParser.StrToken(rec01, 5, ref flatPos);
            doc.Initiator = new InitiatingParty()
            {
                Id = new PrivateIdentification()
                {
                    Other = new List<Identification<string>>()
                    {
                        new Identification<string>()
                        {
                            Id = idDoc.SenderId,
                        }
                    }
                }
            };

            // The sequence number and transaction type are also stored in idTrx, which
            // ParseRecord01 serializes into trx.Identifier.
            trx.SequenceNumber = FlatTextParser.Int32Token("input sequence", rec01, 5, ref flatPos);
            idTrx.SequenceNumber = trx.SequenceNumber.ToString();

            transactionType = FlatTextParser.Int16Token("transaction number", rec01, 3, ref flatPos);
            idTrx.TransactionType = transactionType.ToString();

            string paymentPurpose = FlatTextParser.StrToken(rec01, 1, ref flatPos);
            // Fatal if the purpose is blank or not allowed for this transaction type. The method
            // reports E1316 or E1317 itself.
            if (!ValidatwelleTroPurpose(paymentPurpose, transactionType, lineNumber, rec01, flatPos - 1))
                return;

            // Purpose "1" marks a salary payment. Only types 827 and 836 let "1" through the check
            // above.
            if (paymentPurpose == "1")
            {
                trx.CategoryPurpose = CategoryPurposeCode.SalaryPayment;
                trx.Purpose = PurposeCode.SalaryPayment;
            }

            // Skips column 52, leaving flatPos at 53. The 890 branch reads its control sum from
            // there.
            ++flatPos;

            doc.Identifier = idDoc.Serialize();
            doc.Type = "DTA";


            // The document is built from the first group of the stream only. It is validated
            // before the Document callback so the callback receives the validated object.
            if (!headerExecuted)
            {
                headerExecuted = true;

                PaymentValidator.ValidateDocument(doc);

                try
                {
                    callbacks.Document(doc);
                }
                catch (Exception e)
                {
                    // Wrapping marks the failure as a callback failure. ReadStream rethrows these
                    // instead of turning them into E9999.
                    throw new CallbackException(e);
                }
            }

            // Defaults for every transaction type. Later branches may change ChargeBearer but not
            // these two.
            trx.BatchBooking = false;
            trx.Priority = PaymentPriority.Normal;
            #endregion


            #region Payment swiss only domestic
            // Type 826 uses records 01 to 03 only. Any content in 04 to 07 is fatal.
            if (transactionType == 826)
            {
                if (!string.IsNullOrWhiteSpace(rec04) || !string.IsNullOrWhiteSpace(rec05) || !string.IsNullOrWhiteSpace(rec06) || !string.IsNullOrWhiteSpace(rec07))
                {
                    EarlyExit(new Error("E1309", "Payment has invalid segments", lineNumber + 3));
                    return;
                }

                // The last argument is the width of the amount field in 01: 12 digits for 826 and
                // 827, 15 for the other types.
                ParseRecord01(trx, rec01, transactionType, lineNumber, 12, idTrx);
                if (earlyExit)
                    return;

                ParseRecord02(trx, rec02, transactionType, lineNumber + 1);
                if (earlyExit)
                    return;

                ParseRecord03(trx, rec03, transactionType, lineNumber + 2);
                if (earlyExit)
                    return;

                trx.PaymentMethod = "TRF";
                trx.ChargeBearer = Expenses.Benificiare;

                // Validation runs before the amount is added to the total and before the callback
                // sees the transaction.
                PaymentValidator.ValidateDta(trx, transactionType, defaultClearingNumber);

                totalAmount += trx.Amount;

                try
                {
                    callbacks.EsrPayment(trx, rawData);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }
            }
            #endregion


            #region Payment swiss only IBAN domestic
            else if (transactionType == 827)
            {
                // Type 827 allows records 01 to 05. Content in 06 or 07 is fatal.
                if (!string.IsNullOrWhiteSpace(rec06) || !string.IsNullOrWhiteSpace(rec07))
                {
                    EarlyExit(new Error("E1309", "Payment has invalid segments", lineNumber + 5));
                    return;
                }

                ParseRecord01(trx, rec01, transactionType, lineNumber, 12, idTrx);
                if (earlyExit)
                    return;

                ParseRecord02(trx, rec02, transactionType, lineNumber + 1);
                if (earlyExit)
                    return;

                // When a 05 record exists, the two records swap roles. rec05 is parsed with the 03
                // layout and rec03 with the 05 layout, and both layouts need "/C/" at position 2.
                // Without 05, rec03 is parsed normally and ParseRecord05 receives the empty rec05
                // and returns at once.
                ParseRecord03(trx, !string.IsNullOrEmpty(rec05) ? rec05 : rec03, transactionType, lineNumber + 2);
                if (earlyExit)
                    return;

                ParseRecord04(trx, rec04, transactionType, lineNumber + 3);
                if (earlyExit)
                    return;

                ParseRecord05(trx, !string.IsNullOrEmpty(rec05) ? rec03 : rec05, transactionType, lineNumber + 4);
                if (earlyExit)
                    return;

                // Without a creditor bank Csi, the creditor account decides the route. A blank
                // account gives a cheque money order, a Swiss bank account gives a bank transfer
                // with the Csi taken from the account, and any other account gives PcPayment. With
                // a Csi present, the payment goes to ChIntPayment.
                if (trx.CreditorAgent == null || string.IsNullOrEmpty(trx.CreditorAgent.Csi))
                {
                    if (trx.CreditorAccount.IsNullOrWhiteSpace())
                    {
                        // The money order is delivered by cheque with delivery method "PERS", and
                        // the charge bearer follows the service level.
                        trx.ChequeInstructions = new ChequeInstructions()
                        {
                            DeliveryMethodProp = "PERS"
                        };

                        trx.PaymentMethod = "CHK";
                        trx.ChargeBearer = Expenses.ServiceLevel;
                        PaymentValidator.ValidateDta(trx, transactionType, defaultClearingNumber);
                        totalAmount += trx.Amount;

                        try
                        {
                            callbacks.MoneyOrder(trx, rawData);
                        }
                        catch (Exception e)
                        {
                            throw new CallbackException(e);
                        }
                    }
                    else if (Account.IsSwissBankAccount(trx.CreditorAccount))
                    {
                        IBANData iban = Account.GetIBANData(trx.CreditorAccount);

                        if (trx.CreditorAgent == null)
                        {
                            trx.CreditorAgent = new Agent();
                        }

                        // The bank clearing number from the account becomes the Csi without
                        // leading zeros. For example, "00230" becomes "230".
                        trx.CreditorAgent.Csi = iban.BCNumber.TrimStart('0');

                        trx.PaymentMethod = "TRF";
                        trx.ChargeBearer = Expenses.Undefined;
                        PaymentValidator.ValidateDta(trx, transactionType, defaultClearingNumber);
                        totalAmount += trx.Amount;

                        try
                        {
                            callbacks.ChIntPayment(trx, PaymentCountry.Undefined, rawData);
                        }
                        catch (Exception e)
                        {
                            throw new CallbackException(e);
                        }
                    }
                    else
                    {
                        trx.PaymentMethod = "TRF";
                        trx.ChargeBearer = Expenses.ServiceLevel;
                        PaymentValidator.ValidateDta(trx, transactionType, defaultClearingNumber);
                        totalAmount += trx.Amount;

                        try
                        {
                            callbacks.PcPayment(trx, rawData);
                        }
                        catch (Exception e)
                        {
                            throw new CallbackException(e);
                        }
                    }
                }
                else
                {
                    trx.PaymentMethod = "TRF";
                    trx.ChargeBearer = Expenses.Undefined;
                    PaymentValidator.ValidateDta(trx, transactionType, defaultClearingNumber);
                    totalAmount += trx.Amount;

                    try
                    {
                        callbacks.ChIntPayment(trx, PaymentCountry.Undefined, rawData);
                    }
                    catch (Exception e)
                    {
                        throw new CallbackException(e);
                    }
                }
            }
            #endregion


            #region Payment swiss only international
            else if (transactionType == 830)
            {
                // Type 830 allows records 01 to 06. Content in 07 is fatal.
                if (!string.IsNullOrWhiteSpace(rec07))
                {
                    EarlyExit(new Error("E1309", "Payment has invalid segments", lineNumber + 6));
                    return;
                }

                ParseRecord01(trx, rec01, transactionType, lineNumber, 15, idTrx);
                if (earlyExit)
                    return;

                ParseRecord02(trx, rec02, transactionType, lineNumber + 1);
                if (earlyExit)
                    return;

                ParseRecord03(trx, rec03, transactionType, lineNumber + 2);
                if (earlyExit)
                    return;

                ParseRecord04(trx, rec04, transactionType, lineNumber + 3);
                if (earlyExit)
                    return;

                ParseRecord05(trx, rec05, transactionType, lineNumber + 4);
                if (earlyExit)
                    return;

                ParseRecord06(trx, rec06, transactionType, lineNumber + 5);
                if (earlyExit)
                    return;

                trx.PaymentMethod = "TRF";

                // The charge bearer comes from record 06, the debitor's instruction. No record
                // gives Undefined, a blank value gives Shared, and otherwise the first 7
                // characters are matched. For example, "CHG/OUR PLEASE" is cut to "CHG/OUR", which
                // gives Our. A value shorter than 7 characters cannot match either code and gives
                // Undefined.
                if (trx.DebitorPaymentInstruction == null)
                {
                    trx.ChargeBearer = Expenses.Undefined;
                }
                else
                {
                    var instruction = trx.DebitorPaymentInstruction.Value;
                    if (string.IsNullOrWhiteSpace(instruction))
                    {
                        trx.ChargeBearer = Expenses.Shared;
                    }
                    else
                    {
                        if (instruction.Length >= 7)
                            instruction = instruction.Substring(0, 7);
                        switch (instruction)
                        {
                            case "CHG/OUR":
                                trx.ChargeBearer = Expenses.Our;
                                break;
                            case "CHG/BEN":
                                trx.ChargeBearer = Expenses.Benificiare;
                                break;
                            default:
                                trx.ChargeBearer = Expenses.Undefined;
                                break;
                        }
                    }
                }
                PaymentValidator.ValidateDta(trx, transactionType, defaultClearingNumber);
                totalAmount += trx.Amount;

                try
                {
                    callbacks.ChIntPayment(trx, PaymentCountry.Undefined, rawData);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }
            }
            #endregion           


            #region Cheque order swiss only domestic
            else if (transactionType == 832)
            {
                // Type 832 allows records 01 to 05. Content in 06 or 07 is fatal.
                if (!string.IsNullOrWhiteSpace(rec06) || !string.IsNullOrWhiteSpace(rec07))
                {
                    EarlyExit(new Error("E1309", "Payment has invalid segments", lineNumber + 5));
                    return;
                }

                ParseRecord01(trx, rec01, transactionType, lineNumber, 15, idTrx);
                if (earlyExit)
                    return;

                ParseRecord02(trx, rec02, transactionType, lineNumber + 1);
                if (earlyExit)
                    return;

                ParseRecord03(trx, rec03, transactionType, lineNumber + 2);
                if (earlyExit)
                    return;

                ParseRecord04(trx, rec04, transactionType, lineNumber + 3);
                if (earlyExit)
                    return;

                ParseRecord05(trx, rec05, transactionType, lineNumber + 4);
                if (earlyExit)
                    return;

                trx.PaymentMethod = "CHK";

                // Same charge-bearer rule as type 830, but the instruction comes from record 05
                // here.
                if (trx.DebitorPaymentInstruction == null)
                {
                    trx.ChargeBearer = Expenses.Undefined;
                }
                else
                {
                    var instruction = trx.DebitorPaymentInstruction.Value;
                    if (string.IsNullOrWhiteSpace(instruction))
                    {
                        trx.ChargeBearer = Expenses.Shared;
                    }
                    else
                    {
                        if (instruction.Length >= 7)
                            instruction = instruction.Substring(0, 7);
                        switch (instruction)
                        {
                            case "CHG/OUR":
                                trx.ChargeBearer = Expenses.Our;
                                break;
                            case "CHG/BEN":
                                trx.ChargeBearer = Expenses.Benificiare;
                                break;
                            default:
                                trx.ChargeBearer = Expenses.Undefined;
                                break;
                        }
                    }
                }
                PaymentValidator.ValidateDta(trx, transactionType, defaultClearingNumber);
                totalAmount += trx.Amount;

                try
                {
                    callbacks.ChequeOrder(trx, rawData);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }
            }
            #endregion                        


            #region Payment swiss & foreign countries
            else if (transactionType == 836)
            {
                // Type 836 allows records 01 to 05. ChargeBearer is not set here, because
                // ParseRecord05 reads it from its own field.
                if (!string.IsNullOrWhiteSpace(rec06) || !string.IsNullOrWhiteSpace(rec07))
                {
                    EarlyExit(new Error("E1309", "Payment has invalid segments", lineNumber + 5));
                    return;
                }

                ParseRecord01(trx, rec01, transactionType, lineNumber, 15, idTrx);
                if (earlyExit)
                    return;

                ParseRecord02(trx, rec02, transactionType, lineNumber + 1);
                if (earlyExit)
                    return;

                ParseRecord03(trx, rec03, transactionType, lineNumber + 2);
                if (earlyExit)
                    return;

                ParseRecord04(trx, rec04, transactionType, lineNumber + 3);
                if (earlyExit)
                    return;

                ParseRecord05(trx, rec05, transactionType, lineNumber + 4);
                if (earlyExit)
                    return;

                trx.PaymentMethod = "TRF";
                PaymentValidator.ValidateDta(trx, transactionType, defaultClearingNumber);

                try
                {
                    callbacks.ChIntPayment(trx, PaymentCountry.Undefined, rawData);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }
                // For 836 and 837 the amount is added after the callback, so a failing callback
                // leaves it out of totalAmount. The read then stops anyway.
                totalAmount += trx.Amount;
            }
            #endregion


            #region Payment swiss & foreign countries IBAN
            else if (transactionType == 837)
            {
                // Type 837 can use all seven records, so no segment check is needed.
                ParseRecord01(trx, rec01, transactionType, lineNumber, 15, idTrx);
                if (earlyExit)
                    return;

                ParseRecord02(trx, rec02, transactionType, lineNumber + 1);
                if (earlyExit)
                    return;

                ParseRecord03(trx, rec03, transactionType, lineNumber + 2);
                if (earlyExit)
                    return;

                ParseRecord04(trx, rec04, transactionType, lineNumber + 3);
                if (earlyExit)
                    return;

                ParseRecord05(trx, rec05, transactionType, lineNumber + 4);
                if (earlyExit)
                    return;

                ParseRecord06(trx, rec06, transactionType, lineNumber + 5);
                if (earlyExit)
                    return;

                // Record 07 carries the debitor's instruction. For 837 the charge bearer comes
                // from record 06 instead.
                ParseRecord07(trx, rec07, transactionType, lineNumber + 6);
                if (earlyExit)
                    return;

                trx.PaymentMethod = "TRF";

                PaymentValidator.ValidateDta(trx, transactionType, defaultClearingNumber);

                try
                {
                    callbacks.ChIntPayment(trx, PaymentCountry.Undefined, rawData);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }
                totalAmount += trx.Amount;
            }
            #endregion


            #region Total
            else if (transactionType == 890)
            {
                // check segments
                if (!string.IsNullOrWhiteSpace(rec02) || !string.IsNullOrWhiteSpace(rec03) || !string.IsNullOrWhiteSpace(rec04) || 
                    !string.IsNullOrWhiteSpace(rec05) || !string.IsNullOrWhiteSpace(rec06) || !string.IsNullOrWhiteSpace(rec07))
                {
                    EarlyExit(new Error("E1309", "Payment has invalid segments", lineNumber + 1));
                    return;
                }

                // The control sum occupies 16 columns from position 53, so the record must be at
                // least 69 characters long.
                if (!CheckSubRecord("01", lineNumber, rec01, 69, true))
                    return;

                // flatPos is still 53 from the header parse, where the control sum starts.
                val = FlatTextParser.StrToken(rec01, 16, ref flatPos);
                decimal? amount = ValidateAmount(val);
                // An invalid control sum becomes 0 with E1010. No comparison is made against the
                // running total in that case.
                if (amount == null)
                {
                    trxt.TotalAmount = 0;
                    trxt.ErrorList.Add(new Error("E1010", string.Format("Invalid amount [{0}]", val), null, val, lineNumber + 1));
                }
                else
                {
                    trxt.TotalAmount = amount.Value;

                    var controlSumMsg = string.Format("Control sum ({0}) is different to the calculated total ({1})!", trxt.TotalAmount.ToStringWithPoint(-1), totalAmount.ToStringWithPoint(-1));
                    // A mismatch is recorded as E1008 on the total and does not stop the read. The
                    // error value holds the file's sum and the computed sum separated by "/".
                    if (totalAmount != trxt.TotalAmount)
                    {
                        trxt.ErrorList.Add(new Error("E1008", controlSumMsg, null, $"{trxt.TotalAmount.ToStringWithPoint(-1)}/{totalAmount.ToStringWithPoint(-1)}", lineNumber + 1));
                    }
                }

                PaymentValidator.ValidateTotal(trxt);                
                
                try
                {
                    callbacks.Total(trxt, rawData);
                }
                catch (Exception e)
                {
                    throw new CallbackException(e);
                }
            }
            #endregion


            #region Error If not supported
            else
            {
                // Reached by any transaction type not handled above, including 828, 829 and 831,
                // which the purpose check lets through.
                EarlyExit(new Error("E1310", string.Format("Not supported transaction type [{0}]", transactionType), null, rec01, lineNumber));
                return;
            }
            #endregion
        }


        /// <summary>
        /// Reads the transaction part of record 01, starting at position 53 where the header ends.
        /// The fields are a 16-character end-to-end id, the debitor account (24 characters, or 34
        /// for 837), a 6-character date, a 3-character currency and an amount of amountDigits
        /// characters. That gives a minimum length of 102 + amountDigits, or 112 + amountDigits for
        /// 837. For example, 826 needs 114 characters and 837 needs 127.
        /// </summary>
        private void ParseRecord01(Transaction trx, string rec, int ta, int lineNumber, int amountDigits, IdentifierDtaTransaction idTrx)
        {
            if (earlyExit)
                return;

            string val;
            int pos = 53;

            if (!CheckSubRecord("01", lineNumber, rec, (ta == 837) ? 112 + amountDigits : 102 + amountDigits, true))
                return;

            // TgNr
            trx.EndToEndId = FlatTextParser.StrToken(rec, 16, ref pos);

            // BcId, DbtId
            if (trx.Debitor == null)
                trx.Debitor = new Party();
            // The first 5 characters of the end-to-end id become the debitor's id and the rest
            // becomes the transaction number. If the token has fewer than 5 characters, Substring
            // throws and ReadStream reports E9999.
            trx.Debitor.Id = new PrivateIdentification()
            {
                Other = new List<Identification<string>>()
                {
                    new Identification<string>()
                    {
                        Id = trx.EndToEndId.Substring(0, 5),
                    }
                }
            };
            idTrx.TransactionNumber = trx.EndToEndId.Substring(5);

            // DbtAcct
            trx.DebitorAccount = FlatTextParser.StrToken(rec, ta == 837 ? 34 : 24, ref pos);

            // Date
            val = FlatTextParser.StrToken(rec, 6, ref pos);
            // The date check is inverted for 826 and 827. There, a blank or unparsable value is
            // accepted and a valid date is error E1002. For the other types an invalid date is
            // E1002 and a valid one becomes ValueDate.
            DateTime? dT = ValidateDateTime(val);
            if (dT == null)
            {
                if (ta != 826 && ta != 827)
                {
                    trx.ErrorList.Add(new Error("E1002", string.Format("Invalid date [{0}]", val), null, val, lineNumber));
                }
            }
            else
            {
                if (ta == 826 || ta == 827)
                {
                    trx.ErrorList.Add(new Error("E1002", string.Format("Invalid date [{0}]", val), null, val, lineNumber));
                }
                else
                {
                    trx.ValueDate = dT.Value;
                }
            }

            // CdtCcy
            trx.Currency = FlatTextParser.StrToken(rec, 3, ref pos);

            // TgAmt
            val = FlatTextParser.StrToken(rec, amountDigits, ref pos);
            // An unparsable amount becomes 0 with error E1010, so it adds nothing to totalAmount.
            decimal? amount = ValidateAmount(val);
            if (amount == null)
            {
                trx.Amount = 0;
                trx.ErrorList.Add(new Error("E1010", string.Format("Invalid amount [{0}]", val), null, val, lineNumber));
            }
            else
            {
                trx.Amount = amount.Value;
            }

            // Serialized last, once the sequence number, the type and the transaction number are
            // all in idTrx.
            trx.Identifier = idTrx.Serialize();
        }


        /// <summary>
        /// Reads record 02, the debitor's address. Types 830, 832, 836 and 837 have a 12-character
        /// exchange rate at position 2 first, so their address starts at 14 instead of 2. The
        /// minimum length is 2, plus 12 when the rate is present, plus lines times line width. For
        /// example, 826 needs 2 + 4×20 = 82 characters and 836 needs 2 + 12 + 3×35 = 119.
        /// </summary>
        private void ParseRecord02(Transaction trx, string rec, int ta, int lineNumber)
        {
            if (earlyExit)
                return;

            int pos = 2;
            bool exc = false;
            int typeOfAddress = 0;
            int lengthOfAddress = 0;

            switch (ta)
            {
                case 826:
                    typeOfAddress = 4;
                    lengthOfAddress = 20;
                    break;
                case 827:
                    typeOfAddress = 4;
                    lengthOfAddress = 24;
                    break;
                case 830:
                case 832:
                case 837:
                    exc = true;
                    typeOfAddress = 4;
                    lengthOfAddress = 24;
                    break;
                case 836:
                    exc = true;
                    typeOfAddress = 3;
                    lengthOfAddress = 35;
                    break;

                // These types set no layout, leaving a minimum length of 2 and no address lines.
                // ParseRecords does not call this method for them.
                case 828:
                    break;
                case 829:
                    break;
                case 831:
                    break;
            }

            int minRecordLength = pos;
            minRecordLength += typeOfAddress * lengthOfAddress;
            if (exc)
                minRecordLength += 12;

            if (!CheckSubRecord("02", lineNumber, rec, minRecordLength, true))
                return;

            // exchange rate
            if (exc)
            {
                string val = FlatTextParser.StrToken(rec, 12, ref pos);
                // An empty exchange rate leaves ExchangeRate untouched. An unparsable one sets it
                // to 0 and records E1010 tagged "ExchangeRate".
                if (!string.IsNullOrEmpty(val))
                {
                    decimal? amount = ValidateAmount(val);
                    if (amount == null)
                    {
                        trx.ExchangeRate = 0;
                        trx.ErrorList.Add(new Error("E1010", string.Format("Invalid amount [{0}]", val), "ExchangeRate", val, lineNumber));
                    }
                    else
                    {
                        trx.ExchangeRate = amount.Value;
                    }
                }
            }

            if (trx.Debitor == null)
                trx.Debitor = new Party();
            GetAddress(FlatTextParser.StrList(rec, typeOfAddress, lengthOfAddress, ref pos), trx.Debitor);
        }


        /// <summary>
        /// Reads record 03, whose layout depends on the transaction type. A missing "/C/" prefix
        /// where one is required is fatal. A missing BIC or bank address is only recorded on the
        /// transaction.
        /// </summary>
        private void ParseRecord03(Transaction trx, string rec, int ta, int lineNumber)
        {
            if (earlyExit)
                return;

            int pos = 2;
            string instructionValue;

            if (ta == 826)
            {
                // Layout for 826: a 12-character "/C/" account field, a 4×20 creditor address,
                // then a 27-character reference, ending at 121. The 2 columns after it are
                // skipped.
                if (!CheckSubRecord("03", lineNumber, rec, 123, true))
                    return;

                instructionValue = FlatTextParser.StrToken(rec, 12, ref pos);
                if (!instructionValue.StartsWith("/C/"))
                {
                    EarlyExit(new Error("E1311", string.Format("ISR reference field does not start with '/C/' [{0}]", instructionValue), null, instructionValue, lineNumber));
                    return;
                }

                // The account is the field without "/C/". For example, "/C/123456789" gives
                // "123456789".
                trx.CreditorAccount = instructionValue.Substring(3);

                if (trx.Creditor == null)
                    trx.Creditor = new Party();
                GetAddress(FlatTextParser.StrList(rec, 4, 20, ref pos), trx.Creditor);

                trx.PaymentReason = new PaymentInformationStructured()
                {
                    CreditorRefInfo = new CreditorReferenceInfo()
                    {
                        Reference = FlatTextParser.StrToken(rec, 27, ref pos)
                    }
                };

                pos += 2;
            }
            else if (ta == 827)
            {
                // Layout for 827: a 30-character "/C/" account field, then a 4×24 creditor
                // address, 2 + 30 + 96 = 128 characters.
                if (!CheckSubRecord("03", lineNumber, rec, 128, true))
                    return;

                instructionValue = FlatTextParser.StrToken(rec, 30, ref pos);
                if (!instructionValue.StartsWith("/C/"))
                {
                    EarlyExit(new Error("E1312", string.Format("Recipient account number does not start with '/C/' [{0}]", instructionValue), null, instructionValue, lineNumber));
                    return;
                }

                trx.CreditorAccount = instructionValue.Substring(3);

                if (trx.Creditor == null)
                    trx.Creditor = new Party();
                GetAddress(FlatTextParser.StrList(rec, 4, 24, ref pos), trx.Creditor);
            }
            else if (ta == 830)
            {
                // Layout for 830: a one-character selector, a 24-character bank field that may be
                // empty, then either a 24-character BIC ('A') or a 4×24 bank address ('D').
                if (!CheckSubRecord("03", lineNumber, rec, 123, true))
                    return;

                char departmentIdentifier = FlatTextParser.CharToken(rec, ref pos);

                instructionValue = FlatTextParser.StrToken(rec, 24, ref pos);   // can be empty!
                if (trx.CreditorAgent == null)
                    trx.CreditorAgent = new Agent();
                if (string.IsNullOrEmpty(instructionValue))
                    trx.CreditorAgent.Csi = null;
                else
                {
                    if (!instructionValue.StartsWith("/C/"))
                    {
                        EarlyExit(new Error("E1313", string.Format("Recipient bank identification does not start with '/C/' [{0}]", instructionValue), null, instructionValue, lineNumber));
                        return;
                    }
                    
                    // A field that is just "/C/" gives a null Csi rather than an empty one.
                    if (string.IsNullOrEmpty(instructionValue.Substring(3)))
                        trx.CreditorAgent.Csi = null;
                    else
                        trx.CreditorAgent.Csi = instructionValue.Substring(3);
                }

                // 'A' means the bank is given by BIC and 'D' by name and address. Any other
                // selector reads neither and records E1202.
                switch (departmentIdentifier)
                {
                    case 'A':
                        trx.CreditorAgent.Bic = FlatTextParser.StrToken(rec, 24, ref pos);
                        if (trx.CreditorAgent.Bic.IsNullOrWhiteSpace())
                            trx.ErrorList.Add(new Error("E1200", "Creditor agent BIC is missing", lineNumber));
                        else
                            ValidateBic(trx, trx.CreditorAgent.Bic, lineNumber);
                        break;

                    case 'D':
                        GetAddress(FlatTextParser.StrList(rec, 4, 24, ref pos), trx.CreditorAgent);
                        break;

                    default:
                        trx.ErrorList.Add(new Error("E1202", "Recipient bank address is missing", lineNumber));
                        break;
                }
            }

            else if (ta == 832)
            {
                // Layout for 832: a 24-character field that must start with "/C/", then a 4×24
                // creditor address, 2 + 24 + 96 = 122 characters.
                if (!CheckSubRecord("03", lineNumber, rec, 122, true))
                    return;

                instructionValue = FlatTextParser.StrToken(rec, 24, ref pos);
                if (!instructionValue.StartsWith("/C/"))
                {
                    EarlyExit(new Error("E1312", string.Format("Recipient account number does not start with '/C/' [{0}]", instructionValue), null, instructionValue, lineNumber));
                    return;
                }
                if (trx.Creditor == null)
                    trx.Creditor = new Party();
                GetAddress(FlatTextParser.StrList(rec, 4, 24, ref pos), trx.Creditor);
            }
            else if (ta == 836)
            {
                // Layout for 836: a selector, 70 columns for the bank as either a 35-character BIC
                // with 35 unused columns or a 2×35 address, then a 34-character creditor account.
                if (!CheckSubRecord("03", lineNumber, rec, 105, true))
                    return;

                char departmentIdentifier = FlatTextParser.CharToken(rec, ref pos);

                if (trx.CreditorAgent == null)
                    trx.CreditorAgent = new Agent();
                switch (departmentIdentifier)
                {
                    case 'A':
                        trx.CreditorAgent.Bic = FlatTextParser.StrToken(rec, 35, ref pos);
                        if (trx.CreditorAgent.Bic.IsNullOrWhiteSpace())
                            trx.ErrorList.Add(new Error("E1200", "Creditor agent BIC is missing", lineNumber));
                        else
                            ValidateBic(trx, trx.CreditorAgent.Bic, lineNumber);
                        // Skips the unused half of the bank block so the account below is read
                        // from the same column as after a 'D' address.
                        pos += 35;
                        break;
                    case 'D':
                        GetAddress(FlatTextParser.StrList(rec, 2, 35, ref pos), trx.CreditorAgent);
                        break;
                    default:
                        trx.ErrorList.Add(new Error("E1202", "Recipient bank address is missing", lineNumber));
                        break;
                }

                trx.CreditorAccount = FlatTextParser.StrToken(rec, 34, ref pos);
            }
            else if (ta == 837)
            {
                // Layout for 837, as for 830. Here a blank field gives a null Csi, and "/C/" alone
                // gives an empty Csi.
                if (!CheckSubRecord("03", lineNumber, rec, 123, true))
                    return;

                char departmentIdentifier = FlatTextParser.CharToken(rec, ref pos);
                instructionValue = FlatTextParser.StrToken(rec, 24, ref pos);
                if (trx.CreditorAgent == null)
                    trx.CreditorAgent = new Agent();
                if (instructionValue.IsNullOrWhiteSpace())
                    trx.CreditorAgent.Csi = null;
                else
                {
                    if (!instructionValue.StartsWith("/C/"))
                    {
                        EarlyExit(new Error("E1313", string.Format("Recipient bank identification does not start with '/C/' [{0}]", instructionValue), null, instructionValue, lineNumber));
                        return;
                    }
                    trx.CreditorAgent.Csi = instructionValue.Substring(3);
                }

                switch (departmentIdentifier)
                {
                    case 'A':
                        trx.CreditorAgent.Bic = FlatTextParser.StrToken(rec, 24, ref pos);
                        if (trx.CreditorAgent.Bic.IsNullOrWhiteSpace())
                            trx.ErrorList.Add(new Error("E1200", "Creditor agent BIC is missing", lineNumber));
                        else
                            ValidateBic(trx, trx.CreditorAgent.Bic, lineNumber);
                        break;
                    case 'D':
                        GetAddress(FlatTextParser.StrList(rec, 4, 24, ref pos), trx.CreditorAgent);
                        break;
                    default:
                        trx.ErrorList.Add(new Error("E1202", "Recipient bank address is missing", lineNumber));
                        break;
                }
            }
        }


        /// <summary>
        /// Reads record 04. For 827 and 832 it is an optional unstructured payment reason. For 830
        /// and 837 it is a mandatory "/C/" creditor account plus a 4×24 creditor address. For 836
        /// it is a mandatory 3×35 creditor address.
        /// </summary>
        private void ParseRecord04(Transaction trx, string rec, int ta, int lineNumber)
        {
            if (earlyExit)
                return;

            int pos = 2;
            string instructionValue;

            if (ta == 827)
            {
                // Not mandatory: a blank record passes CheckSubRecord. A present record must still
                // reach 114 characters, 2 + 112.
                if (!CheckSubRecord("04", lineNumber, rec, 114, false))
                    return;

                // An empty record ends here without setting a payment reason.
                if (string.IsNullOrEmpty(rec))
                    return;

                trx.PaymentReason = new PaymentInformationUnstructured()
                {
                    Value = FlatTextParser.StrToken(rec, 112, ref pos)
                };
            }
            else if (ta == 830)
            {
                if (!CheckSubRecord("04", lineNumber, rec, 122, true))
                    return;

                instructionValue = FlatTextParser.StrToken(rec, 24, ref pos);
                if (!instructionValue.StartsWith("/C/"))
                {
                    EarlyExit(new Error("E1312", string.Format("Recipient account number does not start with '/C/' [{0}]", instructionValue), null, instructionValue, lineNumber));
                    return;
                }

                trx.CreditorAccount = instructionValue.Substring(3);

                if (trx.Creditor == null)
                    trx.Creditor = new Party();
                GetAddress(FlatTextParser.StrList(rec, 4, 24, ref pos), trx.Creditor);
            }
            else if (ta == 832)
            {
                if (!CheckSubRecord("04", lineNumber, rec, 122, false))
                    return;

                if (string.IsNullOrEmpty(rec))
                    return;

                trx.PaymentReason = new PaymentInformationUnstructured()
                {
                    Value = FlatTextParser.StrToken(rec, 120, ref pos)
                };
            }
            else if (ta == 836)
            {
                if (!CheckSubRecord("04", lineNumber, rec, 107, true))
                    return;

                if (trx.Creditor == null)
                    trx.Creditor = new Party();
                GetAddress(FlatTextParser.StrList(rec, 3, 35, ref pos), trx.Creditor);
            }
            else if (ta == 837)
            {
                if (!CheckSubRecord("04", lineNumber, rec, 122, true))
                    return;

                instructionValue = FlatTextParser.StrToken(rec, 24, ref pos);
                if (!instructionValue.StartsWith("/C/"))
                {
                    EarlyExit(new Error("E1312", string.Format("Recipient account number does not start with '/C/' [{0}]", instructionValue), null, instructionValue, lineNumber));
                    return;
                }

                trx.CreditorAccount = instructionValue.Substring(3);

                if (trx.Creditor == null)
                    trx.Creditor = new Party();
                GetAddress(FlatTextParser.StrList(rec, 4, 24, ref pos), trx.Creditor);
            }
        }


        /// <summary>
        /// Reads record 05. For 827 it is an optional "/C/" bank id with a 4×24 bank address. For
        /// 830 it is an optional reason and for 832 an optional debitor instruction. For 836 it is
        /// a mandatory reason with a charge code, and for 837 an optional 34-character creditor
        /// account.
        /// </summary>
        private void ParseRecord05(Transaction trx, string rec, int ta, int lineNumber)
        {
            if (earlyExit)
                return;

            int pos = 2;

            if (ta == 827)
            {
                if (!CheckSubRecord("05", lineNumber, rec, 128, false))
                    return;

                if (string.IsNullOrEmpty(rec))
                    return;

                if (trx.CreditorAgent == null)
                    trx.CreditorAgent = new Agent();
                string instructionValue = FlatTextParser.StrToken(rec, 30, ref pos);
                if (!instructionValue.StartsWith("/C/"))
                {
                    EarlyExit(new Error("E1313", string.Format("Recipient bank identification does not start with '/C/' [{0}]", instructionValue), null, instructionValue, lineNumber));
                    return;
                }

                trx.CreditorAgent.Other = new Identification<string>()
                {
                    Id = instructionValue.Substring(3)
                };

                // The 30-character id field ends at 32, so this repeats the position StrToken
                // already reached. The bank address fills columns 32 to 127.
                pos = 32;
                GetAddress(FlatTextParser.StrList(rec, 4, 24, ref pos), trx.CreditorAgent);
            }
            else if (ta == 830)
            {
                if (!CheckSubRecord("05", lineNumber, rec, 122, false))
                    return;

                if (string.IsNullOrEmpty(rec))
                    return;

                trx.PaymentReason = new PaymentInformationUnstructured()
                {
                    Value = FlatTextParser.StrToken(rec, 120, ref pos)
                };
            }
            else if (ta == 832)
            {
                if (!CheckSubRecord("05", lineNumber, rec, 122, false))
                    return;

                if (string.IsNullOrEmpty(rec))
                    return;

                // This instruction is what the 832 branch of ParseRecords reads for the charge
                // bearer.
                trx.DebitorPaymentInstruction = new PaymentInstruction()
                {
                    IsStructured = false,
                    Value = FlatTextParser.StrToken(rec, 120, ref pos)
                };
            }
            else if (ta == 836)
            {
                // Layout for 836: a selector at 2, then 105 columns for the reason, then a charge
                // code at 108, so at least 109 characters.
                if (!CheckSubRecord("05", lineNumber, rec, 109, true))
                    return;

                // 'I' means a 20-character structured reference and 'U' means 105 characters of
                // free text. Any other selector records E1300 and reads nothing.
                char lineIdentifier = FlatTextParser.CharToken(rec, ref pos);
                switch (lineIdentifier)
                {
                    case 'I':
                        trx.PaymentReason = new PaymentInformationStructured()
                        {
                            CreditorRefInfo = new CreditorReferenceInfo()
                            {
                                Reference = FlatTextParser.StrToken(rec, 20, ref pos)
                            }
                        };
                        // Skips the rest of the 105-column reason block so the charge code is read
                        // at the same column after 'I' and 'U'.
                        pos += 85;
                        break;
                    case 'U':
                        trx.PaymentReason = new PaymentInformationUnstructured()
                        {
                            Value = FlatTextParser.StrToken(rec, 105, ref pos)
                        };
                        break;
                    default:
                        trx.ErrorList.Add(new Error("E1300", "Invalid payment reason", lineNumber));
                        break;
                }

                // Charge code: '0' gives Our, '1' gives Benificiare and '2' gives Shared. Any
                // other character records E1301.
                switch (FlatTextParser.CharToken(rec, ref pos))
                {
                    case '0':
                        trx.ChargeBearer = Expenses.Our;
                        break;
                    case '1':
                        trx.ChargeBearer = Expenses.Benificiare;
                        break;
                    case '2':
                        trx.ChargeBearer = Expenses.Shared;
                        break;
                    default:
                        trx.ErrorList.Add(new Error("E1301", "Expenses is missing", lineNumber));
                        break;
                }
            }
            else if (ta == 837)
            {
                if (!CheckSubRecord("05", lineNumber, rec, 36, false))
                    return;

                if (string.IsNullOrEmpty(rec))
                    return;

                // When present, this account replaces the one record 04 set for 837.
                trx.CreditorAccount = FlatTextParser.StrToken(rec, 34, ref pos);
            }
        }


        /// <summary>
        /// Reads record 06. For 830 it is an optional debitor instruction, which ParseRecords uses
        /// for the charge bearer. For 837 it is an optional reason and charge code in the same
        /// layout as record 05 of type 836.
        /// </summary>
        private void ParseRecord06(Transaction trx, string rec, int ta, int lineNumber)
        {
            if (earlyExit)
                return;

            int pos = 2;

            if (ta == 830)
            {
                if (!CheckSubRecord("06", lineNumber, rec, 122, false))
                    return;

                if (string.IsNullOrEmpty(rec))
                    return;

                trx.DebitorPaymentInstruction = new PaymentInstruction()
                {
                    IsStructured = false,
                    Value = FlatTextParser.StrToken(rec, 120, ref pos)
                };
            }
            else if (ta == 837)
            {
                if (!CheckSubRecord("06", lineNumber, rec, 109, false))
                    return;

                // Without record 06, an 837 payment has no charge code, so the charge bearer stays
                // Undefined.
                if (string.IsNullOrEmpty(rec))
                    trx.ChargeBearer = Expenses.Undefined;
                
                if (string.IsNullOrEmpty(rec))
                    return;

                char lineIdentifier = FlatTextParser.CharToken(rec, ref pos);
                switch (lineIdentifier)
                {
                    case 'I':
                        trx.PaymentReason = new PaymentInformationStructured()
                        {
                            CreditorRefInfo = new CreditorReferenceInfo()
                            {
                                Reference = FlatTextParser.StrToken(rec, 20, ref pos)
                            }
                        };
                        pos += 85;
                        break;
                    case 'U':
                        trx.PaymentReason = new PaymentInformationUnstructured()
                        {
                            Value = FlatTextParser.StrToken(rec, 105, ref pos)
                        };
                        break;
                    default:
                        trx.ErrorList.Add(new Error("E1300", "Invalid payment reason", lineNumber));
                        break;
                }

                switch (FlatTextParser.CharToken(rec, ref pos))
                {
                    case '0':
                        trx.ChargeBearer = Expenses.Our;
                        break;
                    case '1':
                        trx.ChargeBearer = Expenses.Benificiare;
                        break;
                    case '2':
                        trx.ChargeBearer = Expenses.Shared;
                        break;
                    default:
                        trx.ErrorList.Add(new Error("E1301", "Expenses is missing", lineNumber));
                        break;
                }
            }
        }


        /// <summary>
        /// Reads the optional record 07 of type 837, the debitor's instruction. 'S' means 105
        /// structured characters and 'U' means 120 free-text characters. Any other selector records
        /// E1302.
        /// </summary>
        private void ParseRecord07(Transaction trx, string rec, int ta, int lineNumber)
        {
            if (earlyExit)
                return;

            int pos = 2;

            if (ta == 837)
            {
                if (!CheckSubRecord("07", lineNumber, rec, 108, false))
                    return;

                if (string.IsNullOrEmpty(rec))
                    return;

                char lineIdentifier = FlatTextParser.CharToken(rec, ref pos);
                switch (lineIdentifier)
                {
                    case 'S':
                        trx.DebitorPaymentInstruction = new PaymentInstruction()
                        {
                            IsStructured = true,
                            Value = FlatTextParser.StrToken(rec, 105, ref pos)
                        };
                        break;
                    case 'U':
                        // The free-text form is longer, so it needs 123 characters instead of the
                        // 108 checked above. A shorter 'U' record is fatal.
                        if (!CheckSubRecord("07", lineNumber, rec, 123, false))
                            return;

                        trx.DebitorPaymentInstruction = new PaymentInstruction()
                        {
                            IsStructured = false,
                            Value = FlatTextParser.StrToken(rec, 120, ref pos)
                        };
                        break;
                    default:
                        trx.ErrorList.Add(new Error("E1302", "Invalid payment instruction", lineNumber));
                        break;
                }
            }
        }


        /// <summary>
        /// The flag is set before the callback, so parsing stops even if EndOfFile throws.
        /// ReadStream's finally then skips the plain EndOfFile() call.
        /// </summary>
        private void EarlyExit(Error err)
        {
            earlyExit = true;

            try
            {
                callbacks.EndOfFile(new List<Error>() { err });
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }


        /// <summary>
        /// Returns false, after a fatal EarlyExit, when a mandatory record is blank (E1314) or a
        /// present record is shorter than minLength (E1315). A blank optional record passes. For
        /// example, a 100-character 01 record for 826, which needs 114, fails with "100/114".
        /// </summary>
        private bool CheckSubRecord(string segment, int lineNumber, string record, int minLength, bool mandatory)
        {
            if (mandatory && record.IsNullOrWhiteSpace())
            {
                EarlyExit(new Error("E1314", string.Format("Segment is missing for payment record [{0}]", segment), "Segment", segment, lineNumber));
                return false;
            }

            if (!record.IsNullOrWhiteSpace() && record.Length < minLength)
            {
                EarlyExit(new Error("E1315", string.Format("Record is to short [{0}/{1}]", record.Length, minLength), null, string.Format("{0}/{1}", record.Length, minLength), lineNumber));
                return false;
            }

            return true;
        }


        /// <summary>
        /// The first non-empty line becomes the name and the next non-empty line opens a new postal
        /// address. Every later line is appended as an address line, empty or not. Empty lines
        /// before the name or before the first address line are skipped without counting. For
        /// example, ["", "Name", "", "Street", "City"] gives the name "Name" and the address lines
        /// "Street" and "City". With a name and no non-empty line after it, p.Address is not
        /// touched.
        /// </summary>
        private void GetAddress(List<String> lines, Party p)
        {
            int cnt = 0;

            foreach (var line in lines)
            {
                if (cnt == 0)
                {
                    // Name 
                    if (string.IsNullOrEmpty(line))
                        continue;
                    p.Name = line;
                }
                else if (cnt == 1)
                {
                    // PostalAddress  first Part
                    if (string.IsNullOrEmpty(line))
                        continue;
                    p.Address = new PostalAddress();
                    p.Address.AddressLines.Add(line);
                }
                else
                {
                    // PostalAddress  other parts
                    p.Address.AddressLines.Add(line);
                }

                ++cnt;
            }
        }


        /// <summary>
        /// Same rule as the Party overload, applied to a bank agent's name and address.
        /// </summary>
        private void GetAddress(List<String> lines, Agent a)
        {
            int cnt = 0;

            foreach (var line in lines)
            {
                if (cnt == 0)
                {
                    // Name 
                    if (string.IsNullOrEmpty(line))
                        continue;
                    a.Name = line;
                }
                else if (cnt == 1)
                {
                    // PostalAddress  first Part
                    if (string.IsNullOrEmpty(line))
                        continue;
                    a.Address = new PostalAddress();
                    a.Address.AddressLines.Add(line);
                }
                else
                {
                    // PostalAddress  other parts
                    a.Address.AddressLines.Add(line);
                }

                ++cnt;
            }
        }


        /// <summary>
        /// A blank purpose is fatal E1316. Types 827 and 836 accept "0" or "1", while 826, 830, 832
        /// and 890 accept only "0". A wrong value is fatal E1317, reporting the record together
        /// with the value. Any other type passes here and is rejected later as unsupported.
        /// </summary>
        private bool ValidatwelleTroPurpose(string value, int ta, int recordCounter, string record, int pos)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                EarlyExit(new Error("E1316", "Record has no payment purpose", null, record, recordCounter));
                return false;
            }

            bool fail = false;
            switch (ta)
            {
                case 827:
                case 836:
                    fail = (value != "0" && value != "1");
                    break;
                case 826:
                case 830:
                case 832:
                case 890:
                    fail = value != "0";
                    break;

                case 828:
                    break;
                case 829:
                    break;
                case 831:
                    break;
            }
            if (fail)
            {
                EarlyExit(new Error("E1317", string.Format("Record has a false payment purpose [{0}]", value), null, string.Format("{0} [{1}]", record, value), recordCounter));
                return false;
            }

            return true;
        }


        private decimal? ValidateAmount(string value)
        {
            decimal? result;
            try
            {
                // Blank input gives null without calling the parser. Comma is the decimal
                // separator, and any exception from the parser also gives null, which callers turn
                // into E1010.
                result = !value.IsNullOrWhiteSpace() ? FlatTextParser.DecToken("amount", value, ',') : (decimal?)null;
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }


        private DateTime? ValidateDateTime(string value)
        {
            DateTime? result;
            try
            {
                // Parses the yyMMdd format. Blank input and any parse exception both give null.
                result = !value.IsNullOrWhiteSpace() ? (DateTime?)FlatTextParser.DateTimeToken("date", value, "yyMMdd") : null;
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }

        private void ValidateBic(Transaction trx, string value, int recCounter)
        {
            // The pattern has no anchors, so IsMatch succeeds when any substring matches. It
            // requires 6 letters, a letter or a digit 2 to 9, a letter other than 'O' or a digit,
            // and an optional 3-character branch.
            var regEx = new Regex("[A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}");
            string bic = value.RemoveSpaces().ConvertToIso20022();

            // An invalid BIC is recorded as E1219 on the transaction and does not stop the read.
            if (!regEx.IsMatch(bic))
            {
                trx.ErrorList.Add(new Error("E1219", $"The given BIC/SWIFT '{bic}' is not valid", null, bic, recCounter));
            }
        }
    }
}
