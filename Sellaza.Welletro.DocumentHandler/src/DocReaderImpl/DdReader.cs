/*
 * Reads a fixed-width direct debit file of 700-character records and reports it through
 * IDirectDebitCallbacks. ReadStream reads the whole stream as text, cuts it into records and
 * dispatches each one on the two-character transaction code at offset 35: 00 records are only
 * length-checked, 47 and 48 records become TransactionDirectDebit objects, and 97 and 98 records
 * add to running totals. The first 47 or 48 record also sends a DirectDebitDocument header once;
 * after all records the accumulated totals go to Total, and EndOfFile closes the run with errors
 * or with null. Errors set earlyExit, which each step checks before going on, and callback
 * failures are wrapped in CallbackException so that they are rethrown rather than reported.
 */
namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    using System;
    using System.IO;
    using System.Text;

    using DataContracts;
    using DataContracts.Iso20022;
    using static DataContracts.Iso20022.Enums;
    using Helper;
    using DotNetExtensions.Exceptions;
    using Payments;
    using DirectDebits;

    internal class DdReader : IReader
    {
        #region Private fields
        /// <summary>
        /// Width of every record; the text is split at this size and each parse method reads fixed
        /// offsets inside one record.
        /// </summary>
        private const int RecordSize = 700;
        private readonly IDirectDebitCallbacks callbacks = null;
        /// <summary>
        /// Set after the first Document callback so the header is sent only once per reader, built
        /// from the first 47 or 48 record.
        /// </summary>
        private bool headerExecuted;
        /// <summary>
        /// Sums of the counts and amounts read from the total records (97/98), not a count of
        /// parsed transactions; both are reported through Total at the end.
        /// </summary>
        private decimal totalAmount;
        private int numberOfTransactions;
        /// <summary>
        /// Set by EarlyExit; checked after each parse step, and in the finally block to avoid
        /// sending EndOfFile(null) after errors.
        /// </summary>
        private bool earlyExit;
        #endregion

        #region Constructor
        public DdReader(IDirectDebitCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;

            headerExecuted = false;
            totalAmount = 0;
            numberOfTransactions = 0;
        }
        #endregion

        #region Public methods
        public void ReadStream(Stream input, bool rewind, string fileName = null, 
            string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                int iPos;
                int recCounter = 0;
                string record;

                // Encoding.Default is the system code page; the whole file is read into memory
                // before any record is parsed.
                using (StreamReader sr = new NoCloseStreamReader(input, Encoding.Default))
                {
                    var recordStrings = sr.ReadToEnd().RemoveCrLf(RecordSize).Split(RecordSize);
                    bool totalFlag = false;

                    foreach (var rec in recordStrings)
                    {
                        // Offsets are relative to each record, so the position restarts at 0 for
                        // every record.
                        iPos = 0;

                        // The code sits at offsets 35-36; a record shorter than 37 characters
                        // makes Substring throw, which the general catch reports as E9999.
                        string transactionCode = rec.Substring(35, 2);
                        switch (transactionCode)
                        {
                            // Header records are only checked for length; none of their fields are
                            // read or reported.
                            case "00":
                                record = rec;
                                ParseRecord00(record, ref iPos, recCounter);
                                if (earlyExit)
                                {
                                    return;
                                }
                                break;
                            case "47":
                                record = rec;
                                ParseRecord47(record, ref iPos, recCounter);
                                if (earlyExit)
                                {
                                    return;
                                }
                                break;
                            case "48":
                                record = rec;
                                ParseRecord48(record, ref iPos, recCounter);
                                if (earlyExit)
                                {
                                    return;
                                }
                                break;
                            // These codes are rejected with the same error code E1700 as unknown
                            // codes, and reading stops at the first one.
                            case "81":
                            case "82":
                            case "84":
                            case "85":
                                string errTxtUnsupported = string.Format("Incorrect DD Format. Record {0} does not have transaction number '00', '47/48' or '97/98'. (Data: '{1}')",
                                    recCounter, rec);
                                EarlyExit(new Error("E1700", errTxtUnsupported, recCounter));
                                return;

                            // Total records only add to the running totals; totalFlag is set only
                            // after one has parsed without error.
                            case "97":
                                record = rec;
                                ParseRecord97(record, ref iPos, recCounter);
                                if (earlyExit)
                                {
                                    return;
                                }
                                totalFlag = true;
                                break;
                            case "98":
                                record = rec;
                                ParseRecord98(record, ref iPos, recCounter);
                                if (earlyExit)
                                { 
                                    return; 
                                }
                                totalFlag = true;
                                break;

                            default:
                                string errTxt = string.Format("Incorrect DD Format. record {0} does not have transaction number '00', '47/48' or '97/98'. (Data: '{1}')", 
                                    recCounter, rec);
                                EarlyExit(new Error("E1700", errTxt, recCounter));
                                return;
                        }
                    }
                    // A file without any 97 or 98 record fails with E1701 even when transactions
                    // have already been reported.
                    if (!totalFlag)
                    {
                        string errTxt = string.Format("Incorrect DD Format. Totalrecord (97/98) does not exist!");
                        EarlyExit(new Error("E1701", errTxt, recCounter));
                        return;
                    }

                    // Example: a 97 record with count 3 and a 98 record with count 5 give
                    // NumberOfTransactions 8; the amounts add up the same way.
                    var total = new DataContracts.Iso20022.Total
                    {
                        NumberOfTransactions = numberOfTransactions,
                        TotalAmount = totalAmount
                    };
                    // Sent only when the loop finished without an error and a total record exists.
                    try { callbacks.Total(total, null); }
                    catch (System.Exception exc)
                    {
                        throw new CallbackException(exc);
                    }
                }
            }
            catch (CallbackException ce)
            {
                // A callback failed: it is rethrown with the callback's exception as inner
                // exception, and the flag keeps the finally block from sending EndOfFile(null).
                earlyExit = true;
                throw new System.Exception("Error processing data", ce.Inner);
            }
            catch (System.Exception exc)
            {
                // Other exceptions, for example from Substring or the parsing helpers, are
                // reported as E9999 instead of being thrown.
                try { EarlyExit(new Error("E9999", exc.ToText())); }
                catch (CallbackException ce)
                {
                    earlyExit = true;
                    throw new System.Exception("Error processing data", ce.Inner);
                }
            }
            finally
            {
                if (rewind)
                {
                    // Runs on every path, including errors, so the caller can read the stream
                    // again.
                    input.Seek(0, SeekOrigin.Begin);
                }
                if (!earlyExit)
                {
                    // Not wrapped: an exception from this call propagates as is.
                    callbacks.EndOfFile(null);
                }
            }
        }

        // ****************************************************************************************************
        /// <summary>
        /// Parses the record00.
        /// </summary>
        /// <param name="rec">The rec.</param>
        /// <param name="iPos">The i position.</param>
        /// <param name="recCounter">The record counter.</param>
        private void ParseRecord00(string rec, ref int iPos, int recCounter)
        {
            // Only the length check; a short header record ends reading with E1703.
            ParseRecordControl(rec, ref iPos, recCounter);
        }


        // ****************************************************************************************************
        /// <summary>
        /// Parses the record47.
        /// </summary>
        /// <param name="rec">The rec.</param>
        /// <param name="iPos">The i position.</param>
        /// <param name="recCounter">The record counter.</param>
        private void ParseRecord47(string rec, ref int iPos, int recCounter)
        {
            ParseRecordControl(rec, ref iPos, recCounter);

            // Service level and local instrument get fixed values for every 47 record, independent
            // of the record's content.
            TransactionDirectDebit ddInfo = new TransactionDirectDebit
            {
                ServiceLevel = new CodeProprietary<ServiceLevelCode>()
            };
            ddInfo.ServiceLevel.Proprietary = "CHDD";

            ddInfo.LocalInstrument = new CodeProprietary<LocalInstrumentCode>
            {
                Proprietary = "DDCOR1"
            };

            // 3 space
            iPos += 3;

            //***************************************************************************
            DateTimeResult dtRes = null;

            // Collection date at offsets 3-8 as yyMMdd; a parse failure ends reading with the
            // parser's error.
            dtRes = FlatTextParser.DateTimeTokenR("Requested collection date", rec, "yyMMdd", 6, ref iPos);
            if (dtRes.HasError)
            {
                EarlyExit(dtRes.Error);
            }

            if (earlyExit)
            {
                return;
            }

            ddInfo.RequestedCollectionDate = dtRes.Value;
            //***************************************************************************

            string creditorId = FlatTextParser.StrToken(rec, 6, ref iPos, true);

            // Creditor id from offsets 9-14; the same value becomes the initiator id when this
            // record builds the header.
            ddInfo.CreditorSchemeIdentification = new Identification<string>
            {
                Id = creditorId
            };


            // 1 space
            iPos++;

            // filler 5, nr. 2-6
            iPos += 17; // nr. 2: 5 filler, nr. 3: 7 transactionkey, nr. 4: 5 forfaitcode
            
            // The transaction key is built from two parts around the transaction code: 2
            // characters at offsets 33-34, then, after skipping the code at 35-36, 6 characters at
            // 37-42.
            string transKey = FlatTextParser.StrToken(rec, 2, ref iPos, true);
            // 2 space
            iPos += 2;

            // Example: 'AB' at 33-34 and '123456' at 37-42 give 'AB123456', which is later stored
            // as InstrIdPrefix.
            transKey += FlatTextParser.StrToken(rec, 6, ref iPos, true);

            // filler nr. 7
            iPos += 7;

            //***************************************************************************
            string currency = FlatTextParser.StrToken(rec, 3, ref iPos, true);

            // Currency at offsets 50-52; any value other than CHF or EUR ends reading with E1702.
            if (currency != "CHF" && currency != "EUR")
            {
                string errTxt = string.Format("Incorrect DD Format. Only currency 'CHF' and 'EUR' allowed! (Record '{0}' / Data: '{1}')", recCounter, rec);
                EarlyExit(new Error("E1702", errTxt, recCounter));
                return;
            }

            ddInfo.Currency = currency;

            // amount.00
            ddInfo.Amount = FlatTextParser.DecTokenWithCents("Amount", rec, 13, ref iPos);
            // The amount takes 13 characters at offsets 53-65, then 6 characters are skipped.
            iPos+=6;

            currency = FlatTextParser.StrToken(rec, 9, ref iPos, true);
            // The variable currency is reused for later text fields; this 9-character value at
            // offsets 72-80 is a first debtor account that can be replaced further down.
            ddInfo.DebitorAccount = currency;

            // filler 6, nr. 12
            iPos += 6;
            currency = FlatTextParser.StrToken(rec, 27, ref iPos, true);

            // End-to-end id: 27 characters at offsets 87-113.
            ddInfo.EndToEndId = currency;

            var idf = new IdentifierPainTransaction { InstrIdPrefix = transKey };
            // Identifier holds the serialized form of the transaction key prefix.
            ddInfo.Identifier = idf.Serialize();

            // 8 space
            iPos += 8;

            // -------------------------
            ddInfo.Debitor = GetPartyType2(ddInfo.Debitor, rec, ref iPos);

            // The debtor block starts at offset 122; GetPartyType2 returns null when the passed
            // party is null and the name field is blank, so a missing and a blank debtor both end
            // with E1215.
            if (ddInfo.Debitor == null || ddInfo.Debitor.Name.IsNullOrWhiteSpace())
            {
                string errTxt = string.Format("Incorrect DD Format. Debitor cannot be empty! (Record '{0}' / Data: '{1}')", recCounter, rec);
                EarlyExit(new Error("E1215", errTxt, recCounter));
                return;
            }
            //---------------------------

            currency = FlatTextParser.StrToken(rec, 21, ref iPos, true);

            // A non-blank 21-character account at offsets 262-282 replaces the 9-character account
            // read earlier; a blank one keeps it.
            if(!currency.IsNullOrWhiteSpace())
            {
                ddInfo.DebitorAccount = currency;
            }

            // 14 filler nr. 15
            iPos += 14;

            // reference person nr. 16
            iPos += 35;

            // bank nr. 17
            iPos += 35;

            // manr nr. 18
            iPos += 10;

            // convention nr. 19
            iPos += 25;

            //--------------------------
            ddInfo.PaymentReason = GetMessage(ddInfo.PaymentReason, rec, ref iPos);
            //--------------------------

            // 4 filler nr. 21
            iPos += 4;

            //-------------------------
            ddInfo.UltimateCreditor = GetPartyType2(ddInfo.UltimateCreditor, rec, ref iPos);
            //-------------------------

            if (!headerExecuted)
            {
                // Built only for the first transaction record: creation time is the current local
                // time, not a value from the file, and the initiator id is this record's creditor
                // id.
                DirectDebitDocument doc = new DirectDebitDocument()
                {
                    CreatedAt = DateTime.Now,
                    Initiator = new InitiatingParty()
                };

                doc.Initiator.Id = new OrganizationIdentification()
                {
                    Other = new System.Collections.Generic.List<Identification<string>>() {
                        new Identification<string>() {
                            Id = creditorId
                        }
                    }
                };

                // Wrapped so that a failing receiver is rethrown by ReadStream rather than
                // reported as E9999.
                try { callbacks.Document(doc, null); }
                catch (System.Exception exc)
                {
                    throw new CallbackException(exc);
                }
                headerExecuted = true;
            }

            // One Invoice callback per transaction record, always after the header.
            try { callbacks.Invoice(ddInfo, null); }
            catch (System.Exception exc)
            {
                throw new CallbackException(exc);
            }
        }


        // ****************************************************************************************************
        /// <summary>
        /// Parses the record48.
        /// </summary>
        /// <param name="rec">The rec.</param>
        /// <param name="iPos">The i position.</param>
        /// <param name="recCounter">The record counter.</param>
        private void ParseRecord48(string rec, ref int iPos, int recCounter)
        {
            ParseRecordControl(rec, ref iPos, recCounter);

            // Same fixed service level and instrument as 47 records, but a different layout: no
            // currency field, a 10-character amount and the narrower party blocks of
            // GetPartyType1.
            TransactionDirectDebit ddInfo = new TransactionDirectDebit
            {
                ServiceLevel = new CodeProprietary<ServiceLevelCode>
                {
                    Proprietary = "CHDD"
                },

                LocalInstrument = new CodeProprietary<LocalInstrumentCode>
                {
                    Proprietary = "DDCOR1"
                }
            };

            // 3 space
            iPos += 3;

            //-----------------------------------------------------
            DateTimeResult dtRes = null;

            // Collection date at offsets 3-8 as yyMMdd, as in 47 records.
            dtRes = FlatTextParser.DateTimeTokenR("Requested collection date", rec, "yyMMdd", 6, ref iPos);
            if (dtRes.HasError)
            {
                EarlyExit(dtRes.Error);
            }

            if (earlyExit)
            {
                return;
            }

            ddInfo.RequestedCollectionDate = dtRes.Value;
            //-----------------------------------------------------

            // Creditor Identification Nr.
            string creditorId = FlatTextParser.StrToken(rec, 6, ref iPos, true);

            ddInfo.CreditorSchemeIdentification = new Identification<string>
            {
                Id = creditorId
            };


            // filler Nr. 3
            iPos += 18;

            // The transaction key again surrounds the code at 35-36: 2 characters at offsets 33-34
            // and 6 at 37-42, concatenated.
            string transKey = FlatTextParser.StrToken(rec, 2, ref iPos, true);
            // 2 space
            iPos += 2;

            transKey += FlatTextParser.StrToken(rec, 6, ref iPos, true);

            iPos += 8;

            // No currency is read from the record; every 48 transaction is CHF.
            ddInfo.Currency = "CHF";

            // Amount at offsets 51-60 after 8 skipped characters; the debtor account follows
            // directly at 61-69.
            ddInfo.Amount = FlatTextParser.DecTokenWithCents("Amount", rec, 10, ref iPos);

            // 9 debitor account
            ddInfo.DebitorAccount = FlatTextParser.StrToken(rec, 9, ref iPos, true);

            // 27 filler Nr. 7
            iPos += 27;

            // End-to-end id: 27 characters at offsets 97-123.
            string endToEndId = FlatTextParser.StrToken(rec, 27, ref iPos, true);

            ddInfo.EndToEndId = endToEndId;

            var idf = new IdentifierPainTransaction {InstrIdPrefix = transKey};
            ddInfo.Identifier = idf.Serialize();

            // 1 filler Nr. 8
            iPos += 1;
            //--------------------------------
            ddInfo.Debitor = GetPartyType1(ddInfo.Debitor, rec, ref iPos);

            // The debtor block starts at offset 125; a null or blank-named debtor ends reading
            // with E1215.
            if (ddInfo.Debitor == null || ddInfo.Debitor.Name.IsNullOrWhiteSpace())
            {
                string errTxt = string.Format("Incorrect DD Format. Debitor cannot be empty! (Record '{0}' / Data: '{1}')", recCounter, rec);
                EarlyExit(new Error("E1215", errTxt, recCounter));
                return;
            }
            //---------------------------------

            // 30 personal reference
            iPos += 30;

            // 30 financial information
            iPos += 30;

            // 30 filler Nr. 11
            iPos += 30;

            // 6 filler Nr. 12
            iPos += 6;

            // 24 filler Nr. 13
            iPos += 24;

            // 8 filler Nr. 14
            iPos += 8;

            //-------------------------------
            ddInfo.PaymentReason = GetMessage(ddInfo.PaymentReason, rec, ref iPos);
            //-------------------------------

            // 67 filler Nr. 17
            iPos += 67;

            //----------------------------------
            ddInfo.UltimateCreditor = GetPartyType1(ddInfo.UltimateCreditor, rec, ref iPos);
            //----------------------------------

            if (!headerExecuted)
            {
                // Header built only once, from whichever 47 or 48 record comes first, with the
                // same current-time and creditor-id rule as for 47 records.
                DirectDebitDocument doc = new DirectDebitDocument()
                {
                    CreatedAt = DateTime.Now,
                    Initiator = new InitiatingParty()
                };

                doc.Initiator.Id = new OrganizationIdentification()
                {
                    Other = new System.Collections.Generic.List<Identification<string>>() {
                        new Identification<string>() {
                            Id = creditorId
                        }
                    }
                };

                try { callbacks.Document(doc, null); }
                catch (System.Exception exc)
                {
                    throw new CallbackException(exc);
                }
                headerExecuted = true;
            }

            // One Invoice callback per 48 record.
            try { callbacks.Invoice(ddInfo, null); }
            catch (System.Exception exc)
            {
                throw new CallbackException(exc);
            }
        }


        // ****************************************************************************************************
        /// <summary>
        /// Parses the record81.
        /// </summary>
        /// <param name="rec">The rec.</param>
        /// <param name="iPos">The i position.</param>
        /// <param name="recCounter">The record counter.</param>
        private void ParseRecord81(string rec, ref int iPos, int recCounter)
        {
            // Only the length check; nothing is reported for this record.
            ParseRecordControlTyp2(rec, ref iPos, recCounter);
        }


        // ****************************************************************************************************
        /// <summary>
        /// Parses the record84.
        /// </summary>
        /// <param name="rec">The rec.</param>
        /// <param name="iPos">The i position.</param>
        /// <param name="recCounter">The record counter.</param>
        private void ParseRecord84(string rec, ref int iPos, int recCounter)
        {
            // Only the length check, as in ParseRecord81.
            ParseRecordControlTyp2(rec, ref iPos, recCounter);
        }


        // ****************************************************************************************************
        /// <summary>
        /// Parses the record97.
        /// </summary>
        /// <param name="rec">The rec.</param>
        /// <param name="iPos">The i position.</param>
        /// <param name="recCounter">The record counter.</param>
        private void ParseRecord97(string rec, ref int iPos, int recCounter)
        {
            // Padding to RecordSize lets a short total record still be read at fixed offsets;
            // fields beyond its end read as spaces.
            rec = rec.PadRight(RecordSize);

            // Nr. 1
            iPos += 50; // 9 creditor Id, 5 filler, 4 BC Nr.E250, 32 filler

            // The count starts at offset 53 here, one position later than in 98 records.
            iPos += 3; // 1 filler Nr. 2

            // Six-character count at offsets 53-58; a value that does not parse ends reading with
            // the parser's error.
            IntResult res = FlatTextParser.Int32TokenR("Number of transactions", rec, 6, ref iPos);
            if (res.HasError)
            {
                EarlyExit(res.Error);
            }
            if (earlyExit)
            {
                return;
            }

            // Counts and amounts add up across all total records in the file; the amount takes 13
            // characters at offsets 59-71.
            numberOfTransactions += res.Value;
            totalAmount += FlatTextParser.DecTokenWithCents("Total", rec, 13, ref iPos);
        }


        // ****************************************************************************************************
        /// <summary>
        /// Parses the record98.
        /// </summary>
        /// <param name="rec">The rec.</param>
        /// <param name="iPos">The i position.</param>
        /// <param name="recCounter">The record counter.</param>
        private void ParseRecord98(string rec, ref int iPos, int recCounter)
        {
            // Padded like 97 records so that short total records can still be read.
            rec = rec.PadRight(RecordSize);

            // Nr. 1
            iPos += 50; // 9 CSA Nr. 61, 5 filler, 36 filler

            iPos += 2; // 1 filler Nr. 2 

            // Count at offsets 52-57 and amount at 58-70, one position earlier than in 97 records.
            IntResult res = FlatTextParser.Int32TokenR("Number of transactions", rec, 6, ref iPos);
            if (res.HasError)
            {
                EarlyExit(res.Error);
            }
            if (earlyExit)
            {
                return;
            }

            numberOfTransactions += res.Value;
            totalAmount += FlatTextParser.DecTokenWithCents("Total", rec, 13, ref iPos);
        }

        #endregion


        #region Private methods
        // ****************************************************************************************************
        private void ParseRecordControl(string rec, ref int iPos, int recCounter)
        {
            // Short records end reading with E1703; the detail field carries read and expected
            // length, for example '650/700'.
            if (rec.Length < RecordSize)
            {
                string errTxt = string.Format("Incorrect DD Format. Cannot read payment record. Expected bytes: {0}, Read bytes: {1}", RecordSize, rec.Length);
                EarlyExit(new Error("E1703", errTxt, null, string.Format("{0}/{1}", rec.Length.ToString(), RecordSize), recCounter));
                return;
            }
        }

        // ****************************************************************************************************
        private void ParseRecordControlTyp2(string rec, ref int iPos, int recCounter)
        {
            // Same check and error as ParseRecordControl; used by the 81 and 84 parsers.
            if (rec.Length < RecordSize)
            {
                string errTxt = string.Format("Incorrect DD Format. Cannot read payment record. Expected bytes: {0}, Read bytes: {1}", RecordSize, rec.Length);
                EarlyExit(new Error("E1703", errTxt, null, string.Format("{0}/{1}", rec.Length.ToString(), RecordSize), recCounter));
                return;
            }
        }

        // ****************************************************************************************************
        /// <summary>
        /// Exits early.
        /// </summary>
        /// <param name="err">The error.</param>
        private void EarlyExit(Error err)
        {
            // The flag is set before the callback, so ReadStream's finally block does not add an
            // EndOfFile(null).
            earlyExit = true;

            try { callbacks.EndOfFile(new System.Collections.Generic.List<Error> { err }); }
            catch (System.Exception exc)
            {
                throw new CallbackException(exc);
            }
        }


        // ****************************************************************************************************
        /// <summary>
        /// Gets the party type2.
        /// </summary>
        /// <param name="party">The party.</param>
        /// <param name="rec">The rec.</param>
        /// <param name="iPos">The i position.</param>
        /// <returns></returns>
        private Party GetPartyType2(Party party, string rec, ref int iPos)
        {
            var token = FlatTextParser.StrToken(rec, 35, ref iPos, true);

            if (token.Length > 0)
            {
                if (party == null)
                {
                    party = new Party();
                }

                party.Name = token;

                if (party.Address == null)
                {
                    party.Address = new PostalAddress();
                }

                token = FlatTextParser.StrToken(rec, 35, ref iPos, true);

                if (!token.IsNullOrWhiteSpace())
                {
                    // The first line is padded to 35 characters before the second line is
                    // appended, so both keep their positions; for example 'AB' becomes 'AB' plus
                    // 33 spaces, then the second line.
                    party.Name = party.Name.PadRight(35) + token;
                }

                party.Address.Street = FlatTextParser.StrToken(rec, 35, ref iPos, true);
                party.Address.Zip = FlatTextParser.StrToken(rec, 10, ref iPos, true);
                party.Address.City = FlatTextParser.StrToken(rec, 25, ref iPos, true);
            }
            else
            {
                iPos += 105;
            }

            return party;
        }


        // ****************************************************************************************************
        /// <summary>
        /// Gets the party type1.
        /// </summary>
        /// <param name="party">The party.</param>
        /// <param name="rec">The rec.</param>
        /// <param name="iPos">The i position.</param>
        /// <returns></returns>
        private Party GetPartyType1(Party party, string rec, ref int iPos)
        {
            var token = FlatTextParser.StrToken(rec, 30, ref iPos, true);

            if (token.Length > 0)
            {
                if (party == null)
                {
                    party = new Party();
                }

                party.Name = token;

                if (party.Address == null)
                {
                    party.Address = new PostalAddress();
                }

                token = FlatTextParser.StrToken(rec, 30, ref iPos, true);

                if (!token.IsNullOrWhiteSpace())
                {
                    party.Name = party.Name.PadRight(35) + token;
                }

                party.Address.Street = FlatTextParser.StrToken(rec, 30, ref iPos, true);
                party.Address.Zip = FlatTextParser.StrToken(rec, 6, ref iPos, true);
                party.Address.City = FlatTextParser.StrToken(rec, 24, ref iPos, true);
            }
            else
            {
                iPos += 105;
            }

            return party;
        }



        // ****************************************************************************************************
        private PaymentInformation GetMessage(PaymentInformation paymentReason, string rec, ref int iPos)
        {
            // Reads a 140-character free-text reason; a blank field keeps the passed value,
            // otherwise the text passed through RemoveDoubleWhiteSpaces is stored as unstructured
            // payment information.
            var token = FlatTextParser.StrToken(rec, 140, ref iPos, true);

            if (token.Length > 0)
            {
                paymentReason = new PaymentInformationUnstructured()
                {
                    Value = token.RemoveDoubleWhiteSpaces()
                };
            }

            return paymentReason;
        }
        #endregion
    }
}
