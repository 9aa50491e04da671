/*
 * Reads a DTAUS file from a stream and drives abstract callbacks for each record, leaving their
 * handling to a subclass. ReadStream loads the whole text and checks its size and the A record
 * prefix. It then parses one A record, a run of C records and one E record in that order, each
 * through ParseRecordA, ParseRecordC or ParseRecordE, which call the matching Callback method. The
 * shared earlyExit flag is set by the subclass's EarlyExit or by the CallbackException handler,
 * and every parse step checks it and stops. At the end the stream is optionally rewound, and
 * CallbackEndOfFile runs unless reading stopped early.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    internal abstract class DtAusReader : IReader
    {
        // Each record must have exactly 128 characters!
        private const int recordALength = 128;
        private const int recordCLength = 128;
        private const int recordELength = 128;

        /// <summary>
        /// Public so that a subclass's EarlyExit can set it. Once it is true, every parse method
        /// and callback returns without further work, and the final CallbackEndOfFile is skipped.
        /// </summary>
        public bool earlyExit;

        internal class RecordA
        {
            public Agent Agent { get; set; }
            public string AccountNumber { get; set; }
            public DateTime? ExecutionDate { get; set; }
        }

        /// <summary>
        /// The B fields hold the ordering side, which DtAusGReader passes on as debitor, and the C
        /// fields hold the counterparty, passed on as creditor. PaymentReason collects the first
        /// reason field and each non-blank '02' extension.
        /// </summary>
        internal class RecordC
        {
            public Agent AgentB { get; set; }
            public string AccountNumberB { get; set; }
            public Party PartyB { get; set; }
            public string TextKeyValue { get; set; }

            public Agent AgentC { get; set; }
            public string AccountNumberC { get; set; }
            public Party PartyC { get; set; }

            public decimal Amount { get; set; }
            public List<string> PaymentReason { get; set; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DtAusReader()
        {
            earlyExit = false;
        }

        /// <summary>
        /// Callback A
        /// </summary>
        protected abstract void CallbackRecordA(Document d, InitiatingParty p, RecordA r, string rec);

        /// <summary>
        /// Callback C
        /// </summary>
        protected abstract void CallbackRecordC(RecordC r, string rec);

        /// <summary>
        /// Callback E
        /// </summary>
        protected abstract void CallbackRecordE(Total t, string rec);

        /// <summary>
        /// Callback for File End
        /// </summary>
        protected abstract void CallbackEndOfFile(List<Error> errorList = null);

        /// <summary>
        /// early exit
        /// </summary>
        protected abstract void EarlyExit(Error err);

        /// <summary>
        /// Read a stream
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            string errorTxt;
            try
            {
                int recCounter = 0;
                int charCounter = 0;

                using (var inputStreamReader = new NoCloseStreamReader(input, Encoding.Default))
                {
                    // The whole input is read into memory. From then on charCounter marks where
                    // the next unread record starts.
                    var const0128 = inputStreamReader.ReadToEnd();

                    // check last record position
                    if (const0128.Length < recordALength + recordCLength + recordELength)
                    {
                        // The file must hold at least three 128-character records (A, C and E), so
                        // anything under 384 characters is rejected before parsing.
                        errorTxt = string.Format("Length of the file ({0}) is too short! Minimum length: '{1}'", const0128.Length, recordALength + recordCLength + recordELength);
                        EarlyExit(new Error("E1315", errorTxt, null, string.Format("{0}/{1}", const0128.Length, recordALength + recordCLength + recordELength)));
                        return;
                    }

                    if (!const0128.StartsWith("0128A"))
                    {
                        errorTxt = string.Format("Record A is missing! [0]", const0128);
                        EarlyExit(new Error("E1327", errorTxt, null, const0128));
                        return;
                    }

                    // StrToken takes the record at its fixed length and advances charCounter
                    // through the ref argument, and the later Substring(charCounter) checks rely
                    // on that position.
                    var rec = const0128.StrToken(recordALength, ref charCounter, false);
                    ParseRecordA(rec, ref recCounter);
                    if (earlyExit) return;

                    // Loops while the next five characters are four digits followed by C; any
                    // other prefix ends the C section. If fewer than five characters remain,
                    // Substring throws and the general catch below reports it under E9999.
                    for(;;)
                    {
                        // Parses all the C records
                        if (!(Regex.IsMatch(const0128.Substring(charCounter, 5), "[0-9]{4}[C]"))) break;

                        // The first four digits give the record's declared length. The record
                        // occupies whole 128-character blocks, so the length is rounded up: 187
                        // becomes 256, 256 stays 256, and 303 becomes 384.
                        var rlen = Int32.Parse(const0128.Substring(charCounter, 4));
                        int reclen;
                        if ((rlen % recordCLength) == 0)
                        {
                            reclen = rlen;
                        }
                        else
                        {
                            reclen = ((rlen / recordCLength)+1)*recordCLength;
                        }

                        rec = const0128.StrToken(reclen, ref charCounter, false);
                        ParseRecordC(rec, rlen, ref recCounter);
                        if (earlyExit) return;
                    }

                    // After the C loop, the E record must start exactly at charCounter.
                    if (!const0128.Substring(charCounter).StartsWith("0128E"))
                    {
                        errorTxt = string.Format("Record E is missing! [0]", const0128);
                        EarlyExit(new Error("E1328", errorTxt, null, const0128));
                        return;
                    }

                    rec = const0128.StrToken(recordELength, ref charCounter, false);
                    ParseRecordE(rec, ref recCounter);
                    if (earlyExit) return;

                    // Are there non record characters after the record E?
                    if (const0128.Length > charCounter)
                    {
                        // Anything left after the E record, even padding, is reported and ends
                        // reading early.
                        errorTxt = string.Format("At the end of the file are not allowed text! [{0}]", const0128.Substring(charCounter));
                        EarlyExit(new Error("E1329", errorTxt, null, const0128.Substring(charCounter)));
                        return;
                    }
                } 
            }
            catch (CallbackException ce)
            {
                // Callback failures are not turned into error records. The flag suppresses the
                // final EndOfFile, and the callback's own exception reaches the caller.
                earlyExit = true;
                throw ce.Inner;
            }
            catch (Exception e)
            {
                try
                {
                    // Any other failure, such as a non-numeric length prefix rejected by
                    // Int32.Parse, is reported through EarlyExit under E9999. If that callback
                    // fails in turn, its inner exception is rethrown.
                    EarlyExit(new Error("E9999", e.ToText()));
                }
                catch (CallbackException ce)
                {
                    earlyExit = true;
                    throw ce.Inner;
                }
            }
            finally
            {
                // Runs on every exit path, including the returns after an early exit. EndOfFile
                // without errors is sent only when no early exit happened; with DtAusGReader,
                // EarlyExit has already sent EndOfFile carrying its error.
                if (rewind) input.Seek(0, SeekOrigin.Begin);
                if (!earlyExit) CallbackEndOfFile();
            }
        }

        /// <summary>
        /// Walks record A by fixed offsets. Unused fields are skipped by adding their width to
        /// reccharcnt, and the rest are read with StrToken, which takes the same counter by ref.
        /// </summary>
        private void ParseRecordA(string rec, ref int recCounter)
        {
            if (earlyExit) return;

            DateTimeResult dr;
            var doc = new Document();

            var r = new RecordA();

            // recCounter is 1-based and appears in error texts: record A is 1 and the first C
            // record is 2.
            recCounter++;
            int reccharcnt = 0;

            reccharcnt += 4; // 0128
            reccharcnt += 1; // A
            reccharcnt += 2; // "00"

            r.Agent = new Agent { Csi = rec.StrToken(8, ref reccharcnt).TrimStart('0') };
            reccharcnt += 8; // Disquette-Erstellungszeitraum ("000000" = aktuell)
            var initParty = new InitiatingParty
            {
                Name = rec.StrToken(27, ref reccharcnt)
            };

            // The creation date is six characters in ddMMyy form; a parse error ends reading
            // through EarlyExit.
            dr = FlatTextParser.DateTimeTokenR("CreationDate", rec, "ddMMyy", 6, ref reccharcnt);
            if (dr.HasError) EarlyExit(dr.Error);
            else doc.CreatedAt = dr.Value;
            if (earlyExit) return;

            reccharcnt += 4; // 00.000

            // Leading zeros are stripped from numeric identifiers, so an account field of
            // 0001234567 becomes 1234567.
            r.AccountNumber = rec.StrToken(10, ref reccharcnt).TrimStart('0');

            var fileIdentifier = new IdentifierDtaDocument
            {
                SenderId = rec.StrToken(10, ref reccharcnt).TrimStart('0')
            };

            doc.Identifier = fileIdentifier.Serialize();

            reccharcnt += 15; // Bankleitzahl des Rechenzentrums

            // The eight-character execution date is optional: if it is all blanks, ExecutionDate
            // stays null.
            var sdate = rec.StrToken(8, ref reccharcnt);
            if (!String.IsNullOrWhiteSpace(sdate))
            {
                dr = FlatTextParser.DateTimeTokenR("ExecutionDate", sdate, "ddMMyyyy");
                if (dr.HasError) EarlyExit(dr.Error);
                else r.ExecutionDate = dr.Value;
                if (earlyExit) return;
            }

            reccharcnt += 24;

            const string euro = "1";
            var curr = rec.StrToken(1, ref reccharcnt);

            // Only the flag value 1 passes. Any other value stops reading before the A callback
            // runs, so no document is reported.
            if (curr != euro)
            {
                var errTxt = string.Format("Incorrect DTAUS format. Record '{0}' only currency in EUR (1) are allowed!'. (Data: '{1}')", recCounter, rec);
                EarlyExit(new Error("E1011", errTxt, null, rec, recCounter));
                return;
            }

            // The callback gets the creation date and identifier in doc, the ordering party's name
            // in initParty, and the bank fields in r.
            CallbackRecordA(doc, initParty, r, rec);
        }

        /// <summary>
        /// Reads one C record at fixed offsets, possibly spanning several 128-character blocks. The
        /// fixed part ends at offset 187 and is followed by extension parts of 29 characters each:
        /// a 2-character indicator plus 27 characters of text.
        /// </summary>
        private void ParseRecordC(string rec, int len, ref int recCounter)
        {
            if (earlyExit) return;

            var r = new RecordC
            {
                AgentC = new Agent(),
                PartyC = new Party(),
                AgentB = new Agent(),
                PartyB = new Party(),
                PaymentReason = new List<string>()
            };

            const int reasonLen = 27;
            const int totalNameLen = 27;
            recCounter++;
            int reccharcnt = 0;

            reccharcnt += 4; // 0128
            reccharcnt += 1; // C
            // blz kreditor
            rec.StrToken(8, ref reccharcnt).TrimStart('0');

            r.AgentC.Csi = rec.StrToken(8, ref reccharcnt);
            r.AccountNumberC = rec.StrToken(10, ref reccharcnt).TrimStart('0');
            // A non-blank internal reference is kept as the creditor's ContactDetails.Other.
            var inter = rec.StrToken(13, ref reccharcnt).TrimStart('0');  // Internal Acct
            if (!string.IsNullOrWhiteSpace(inter))
            {
                r.PartyC.ContactDetails = new NameOther
                {
                    Other = inter
                };
            }
            r.TextKeyValue = rec.StrToken(5, ref reccharcnt);
            reccharcnt++; // 0
            reccharcnt += 11; // Belegung intern

            r.AgentB.Csi = rec.StrToken(8, ref reccharcnt).TrimStart('0');

            r.AccountNumberB = rec.StrToken(10, ref reccharcnt).TrimStart('0');

            // An amount that fails to parse ends reading through EarlyExit before any callback
            // runs for this record.
            var tr = FlatTextParser.DecTokenWithCentsR("Amount", rec, 11, ref reccharcnt, 2);
            if (tr.HasError) EarlyExit(tr.Error);
            else r.Amount = tr.Value;
            if (earlyExit) return;

            reccharcnt += 3; // "00"
            r.PartyC.Name = rec.StrToken(totalNameLen, ref reccharcnt);
            reccharcnt += 8; // Interne Kontonr.
            r.PartyB.Name = rec.StrToken(totalNameLen, ref reccharcnt);

            // Add first purpose of use
            inter = rec.StrToken(reasonLen, ref reccharcnt);
            if (!string.IsNullOrWhiteSpace(inter))
            {
                r.PaymentReason.Add(inter);
            }
            reccharcnt++; // 0
            reccharcnt+=2; // Waehrung
            var extensionParts = 0;
            // Two-digit count of the extension parts that follow the fixed part; 0 means none.
            var tres = FlatTextParser.Int32TokenR("Erweiterungsteil", rec, 2, ref reccharcnt);
            if (tres.HasError) EarlyExit(tres.Error);
            else extensionParts = tres.Value;
            if (earlyExit) return;

            // These counters limit each record to at most one '01' part, at most thirteen '02'
            // parts and at most one '03' part.
            var indicator0201 = 0;
            var indicator0203 = 0;
            var indicator0202 = 0;

            // The skips keep parts out of block padding. Two parts end at 187 + 58 = 245, and 11
            // padding characters move the third to 256. Four more end at 372, and 12 move the
            // seventh to 384; the eleventh reaches 512 the same way.
            for (int i = 1; i <= extensionParts; i++)
            {
                if (i == 3)
                {
                   reccharcnt += 11;
                }
                if (i == 7 || i == 11)
                {
                    reccharcnt += 12;
                }
                var inid = rec.StrToken(2, ref reccharcnt);
                inter = rec.StrToken(27, ref reccharcnt);
                switch (inid)
                {
                    case "01":
                        indicator0201++;
                        if (indicator0201 > 1)
                        {
                            var errTxt = string.Format("Incorrect DTAUS format. Record '{0}' indicator '01' is allowed only once!. (Data: '{1}')", recCounter, rec);
                            EarlyExit(new Error("E1330", errTxt, null, rec, recCounter));
                            return;
                        }

                        // An '01' part extends the counterparty name by appending its 27
                        // characters.
                        r.PartyC.Name += inter;
                        break;

                    case "02":
                        indicator0202++;
                        if (indicator0202 <= 13)
                        {
                            // Purpose of use strings are generated and added, closed if the blank.
                            if (!string.IsNullOrWhiteSpace(inter))
                            {
                                r.PaymentReason.Add(inter);
                            }
                        }
                        else
                        {
                            var errTxt = string.Format("Incorrect DTAUS format. Record '{0}' too many '02' indicators!. (Data: '{1}')", recCounter, rec);
                            EarlyExit(new Error("E1330", errTxt, null, rec, recCounter));
                            return;
                        }
                        break;

                    case "03":
                        indicator0203++;
                        if (indicator0203 > 1)
                        {
                            var errTxt = string.Format("Incorrect DTAUS format. Record '{0}' indicator '03' is allowed only once!. (Data: '{1}')", recCounter, rec);
                            EarlyExit(new Error("E1330", errTxt, null, rec, recCounter));
                            return;
                        }
                        // An '03' part extends the ordering party's name in the same way.
                        r.PartyB.Name += inter;
                        break;

                    default:
                        // Any other indicator, including a blank one, ends reading for the whole
                        // file.
                        var errTxt2 = string.Format("Incorrect DTAUS format. Record '{0}' not allowed indicator ({1})! Only '01', '02' and '03' allowed. (Data: '{2}')", recCounter, inid, rec);
                        EarlyExit(new Error("E1330", errTxt2, null, rec, recCounter));
                        return;
                }
            }
            // The callback runs only after every extension part has been accepted.
            CallbackRecordC(r, rec);
        }

        /// <summary>
        /// Reads the trailer's transaction count and total amount and skips the two 17-character
        /// sums. Neither value is compared with the C records here.
        /// </summary>
        private void ParseRecordE(string rec, ref int recCounter)
        {
            if (earlyExit) return;

            var t = new Total();

            recCounter++;
            int reccharcnt = 0;

            reccharcnt += 4; // 0128
            reccharcnt += 1; // E
            reccharcnt += 5; // zeros
            var tresult = FlatTextParser.Int32TokenR("Number of transactions", rec, 7, ref reccharcnt);
            if (tresult.HasError) EarlyExit(tresult.Error);
            else t.NumberOfTransactions = tresult.Value;
            if (earlyExit) return;

            reccharcnt += 13; // zeros

            reccharcnt += 17; //CreditsSum

            reccharcnt += 17; //DebitsSum

            // A total that fails to parse ends reading, so CallbackRecordE is never reached.
            var altogether = FlatTextParser.DecTokenWithCentsR("TotalAmount", rec, 13, ref reccharcnt, 2);
            if (altogether.HasError) EarlyExit(altogether.Error);
            else t.TotalAmount = altogether.Value;
            if (earlyExit) return;

            CallbackRecordE(t, rec);
        }
    }
}
