/*
 * Reads a fixed-width EZAG payment file from a stream, checks its structure record by record and
 * reports the header, each payment and the closing totals to an IPaymentCallbacks sink. ReadStream
 * cuts the text into 700-character records and hands each one to ParseRecord, which checks the
 * transaction type and sequence number and passes the record to a type-specific parser. Those
 * parsers share ParseControlPanel for the common prefix, and ParseParty, ParseAgent and
 * ParseMessage for the fixed 140-character name, address and text blocks. Per-currency counts and
 * amounts build up in a dictionary across records and are checked against the type 97 record,
 * which must come last. Every format error goes through EarlyExit, which sets the shared earlyExit
 * flag and ends the run with an error list; each step tests that flag and stops when it is set.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    using Sellaza.Welletro.DocumentHandler.DataContracts;
    using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
    using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
    using Sellaza.Welletro.DocumentHandler.Helper;
    using Sellaza.Welletro.DocumentHandler.Payments;
    using Sellaza.Welletro.Portable.FormatHandler;
    using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

    using DotNetExtensions.Exceptions;

    /// <summary>
    /// Holds per-run state in earlyExit, which the first error sets and every parsing step reads,
    /// so the records of a stream are handled strictly in order.
    /// </summary>
    internal class EzagReader : IReader
    {
        #region Consts

        /// <summary>
        /// Every record must have exactly this many characters; shorter pieces are rejected with
        /// E1315. All field offsets below, up to the debitor block ending at 685, lie inside this
        /// length.
        /// </summary>
        private const int RecordSize = 700;

        #endregion

        #region Fields

        /// <summary>
        /// Receives the header document, each payment, the total and the end-of-file signal. Any
        /// exception a callback throws is wrapped in CallbackException at the point of the call.
        /// </summary>
        private readonly IPaymentCallbacks callbacks;

        /// <summary>
        /// Set by EarlyExit and by the CallbackException handlers. Once it is true, parsing stops
        /// and the finally block in ReadStream no longer sends its own EndOfFile.
        /// </summary>
        private bool earlyExit;

        #endregion

        #region Constructors and Destructors

        public EzagReader(IPaymentCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }
        #endregion
        #region Public Methods and Operators

        /// <summary>
        /// Checks and parses the whole stream; fileName, culture and defaultClearingNumber are not
        /// read here. The outcome is reported through the callbacks. A complete run ends with
        /// EndOfFile(null). A format or parsing problem ends with EndOfFile carrying one error. A
        /// failing callback makes this method throw an Exception whose inner exception is the
        /// callback's own exception. When rewind is true, the stream is set back to position 0 on
        /// every path.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                var recordCounter = 0;
                // Type of the last parsed record, which must be 97 after the loop. It stays null
                // for a stream with no non-blank records, so such a stream fails with E1319.
                string tnrType = null;
                // Transaction number of the previous record, passed by reference so ParseRecord
                // can require increasing numbers.
                var lastTnrNo = 0;
                string errText;
                // Count and amount per currency over all payment records, filled by AddToTotals
                // and compared with the type 97 record at the end.
                var totals = new Dictionary<string, CurrencyTotal>();

                // The same Encoding.Default is used later to turn each record back into bytes for
                // the callbacks.
                using (var sr = new NoCloseStreamReader(input, Encoding.Default))
                {
                    // The whole stream is read at once and passed to the RemoveCrLf and Split
                    // extensions with RecordSize; each resulting string is treated as one record.
                    var records = sr.ReadToEnd().RemoveCrLf(RecordSize).Split(RecordSize);
                    foreach (string record in records)
                    {
                        // Whitespace-only pieces are skipped without being counted, so record
                        // numbers in error messages count only real records.
                        if (record.Trim().Length == 0)
                        {
                            continue;
                        }

                        // recordCounter is 1 for the first real record, and ParseRecord relies on
                        // this to apply the header rules.
                        recordCounter++;
                        // A short piece, for example a 650-character tail, ends the run with E1315
                        // and the value 650/700.
                        if (record.Length < RecordSize)
                        {
                            errText = string.Format("Incorrect EZAG format. Record line size must be {1} bytes. Real record line size is {2} bytes. [Record {0}]", recordCounter, RecordSize, record.Length);
                            this.EarlyExit(new Error("E1315", errText, null, $"{record.Length}/{RecordSize}", recordCounter));
                            return;
                        }

                        // IndexOf must return exactly 0, so 036 has to be the first three
                        // characters. Substring(0, 3) in the message cannot fail here because the
                        // length check above has already passed.
                        if (record.IndexOf("036") != 0)
                        {
                            errText = $"Incorrect EZAG format. Record must start with 036. Real record starts with {record.Substring(0, 3)}. [Record {recordCounter}]";
                            this.EarlyExit(new Error("E1318", errText, null, record.Substring(0, 3), recordCounter));
                            return;
                        }

                        // ParseRecord returns null when it stopped on an error, so the flag, not
                        // the return value, decides whether to leave.
                        tnrType = this.ParseRecord(record, recordCounter, ref lastTnrNo, totals);
                        if (this.earlyExit)
                        {
                            return;
                        }
                    }

                    // Last record has to be the total record
                    if (tnrType != "97")
                    {
                        // Only the last record is checked here. A type 97 in the middle of the
                        // file is still parsed by ParseTotalRecord97, including its Total
                        // callback, and does not end the loop.
                        errText = $"Incorrect EZAG format. Last record must be transaction type 97. Real transaction type is {tnrType}. [Record {(recordCounter - 1).ToString()}]";
                        this.EarlyExit(new Error("E1319", errText, null, tnrType, recordCounter - 1));
                        return;
                    }
                }
                return;
            }
            catch (CallbackException ex)
            {
                // Callback failures are not reported back through the callbacks. The flag blocks
                // the EndOfFile call in finally, and the callback's own exception is rethrown as
                // the inner exception.
                this.earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a failed substring or parse inside a helper, is
                // reported as E9999 with the exception text, and the method then returns normally.
                try
                {
                    this.EarlyExit(new Error("E9999", ex.ToText(null, true, true)));
                }
                catch (CallbackException cbex)
                {
                    // Reached when EndOfFile itself throws while reporting E9999. EarlyExit has
                    // already set the flag, which is set again here before rethrowing.
                    this.earlyExit = true;
                    throw new Exception("Error processing data", cbex.Inner);
                }

                return;
            }
            finally
            {
                // Runs after success, errors and exceptions alike, so a caller asking for rewind
                // always gets the stream back at position 0.
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }

                // EndOfFile(null) marks a complete run without errors. When EarlyExit ran, it has
                // already called EndOfFile with the error list.
                if (!this.earlyExit)
                {
                    this.callbacks.EndOfFile(null);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the record's sequence rules, dispatches on the transaction type and adds payment
        /// records to the totals. It returns the two-character type, or null when an error stopped
        /// it. The type sits at offsets 35-36 and the number at 37-42; a record whose characters
        /// 35-42 read 22000005 is type 22, number 5.
        /// </summary>
        private string ParseRecord(string record, int recordCounter, ref int lastTransactionNumber, Dictionary<string, CurrencyTotal> totals)
        {
            var tnrType = record.Substring(35, 2);
            // A non-numeric number is reported through the Int32TokenR result; tnrNo then stays 0
            // and the flag check below stops processing.
            var tnrNoRes = FlatTextParser.Int32TokenR("TA", record.Substring(37, 6));
            var tnrNo = 0;
            if (tnrNoRes.HasError)
            {
                this.EarlyExit(tnrNoRes.Error);
            }
            else
            {
                tnrNo = tnrNoRes.Value;
            }

            if (this.earlyExit)
            {
                return null;
            }

            string errText;

            // The first counted record must be the header: type 00 with number 000000.
            if (recordCounter == 1)
            {
                if (tnrType != "00")
                {
                    errText = $"Incorrect EZAG format. First record must be transaction type 00. Real transaction type is {tnrType}. [Record {recordCounter}]";
                    this.EarlyExit(new Error("E1320", errText, null, tnrType, recordCounter));
                    return null;
                }

                if (tnrNo != 0)
                {
                    errText = $"Incorrect EZAG format. First record must have transaction number 000000. Real transaction number is {tnrNo.ToString("D6")}. [Record {recordCounter}]";
                    this.EarlyExit(new Error("E1321", errText, null, tnrNo.ToString("D6"), recordCounter));
                    return null;
                }
            }
            else
            {
                // Later numbers only have to grow. After 000003, both 000004 and 000009 pass,
                // while 000003 again or 000002 fail with E1322.
                if (tnrNo - lastTransactionNumber <= 0)
                {
                    errText = $"Incorrect EZAG format. Transaction number must be continuously. Last transaction number was {lastTransactionNumber.ToString("D6")}. Current transaction number is {tnrNo.ToString("D6")}. [Record {recordCounter}]";
                    this.EarlyExit(new Error("E1322", errText, recordCounter));
                    return null;
                }
            }

            // Written back through ref before dispatch, so ReadStream's variable holds this
            // record's number for the next comparison.
            lastTransactionNumber = tnrNo;

            switch (tnrType)
            {
                case "00":
                    this.ParseHeadRecord00(record);
                    break;
                case "22":
                    this.ParseTransactionType22(record);
                    break;
                case "24":
                    this.ParseTransactionType24(record);
                    break;
                case "27":
                    this.ParseTransactionType27(record);
                    break;
                case "28":
                    this.ParseTransactionType28(record);
                    break;
                case "34":
                    this.ParseTransactionType34(record);
                    break;
                case "37":
                // Types 37 and 38 are read with the same layout and handler.
                case "38":
                    this.ParseTransactionType37(record);
                    break;
                case "97":
                    this.ParseTotalRecord97(record, totals);
                    break;
                // Any other type ends the run with E1323, even when its sequence number is valid.
                default:
                    errText = $"Incorrect EZAG format. Record must be one of the following transaction types: 00, 22, 24, 27, 28, 34, 37, 38, 97. Real transaction type is {tnrType}. [Record {recordCounter}]";
                    this.EarlyExit(new Error("E1323", errText, null, tnrType, recordCounter));
                    return null;
            }

            // A handler may have stopped on a field error, and such a record must not reach the
            // totals.
            if (this.earlyExit)
            {
                return null;
            }

            // Header and total records carry no payment amount, so every other accepted type is
            // added to the per-currency totals.
            if ((tnrType != "00") & (tnrType != "97"))
            {
                this.AddToTotals(record, totals);
            }

            return tnrType;
        }

        /// <summary>
        /// Reports the header as a new PaymentDocument stamped with the local time. No field of the
        /// header record is read; only its raw bytes are passed along.
        /// </summary>
        private void ParseHeadRecord00(string record)
        {
            var data = new PaymentDocument { CreatedAt = DateTime.Now, Type = "EZAG" };
            try
            {
                this.callbacks.Document(data, Encoding.Default.GetBytes(record));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Reads the prefix that every payment type shares, positions 0 to 42: the due date at 3-8
        /// as yyMMdd, the debitor postal account at 15-23 and the transaction number at 37-42.
        /// Fields in between are skipped by advancing iPos, and type-specific parsing later starts
        /// at 50. Errors go through EarlyExit and leave trx partly filled.
        /// </summary>
        private void ParseControlPanel(string record, Transaction trx)
        {
            var iPos = 0;

            //  Debitor account bank number
            iPos += 3;

            //  PaymentDate
            var paymentDateRes = FlatTextParser.DateTimeTokenR("Fälligkeitsdatum", record, "yyMMdd", 6, ref iPos);
            if (paymentDateRes.HasError)
            {
                this.EarlyExit(paymentDateRes.Error);
            }
            else
            {
                trx.ValueDate = paymentDateRes.Value;
            }

            // A bad date stops parsing before the account check, so only the first error is
            // reported.
            if (this.earlyExit)
            {
                return;
            }

            // Null (5), Separator (1)
            iPos += 5;
            iPos++;

            // Debitor account ESR
            trx.DebitorAccount = FlatTextParser.StrToken(record, 9, ref iPos, true);
            // The debitor must be a valid postal account; otherwise E1214 ends the run.
            if (!Account.IsValidPostalAccount(trx.DebitorAccount))
            {
                this.EarlyExit(new Error("E1214", $"Incorrect EZAG Format. Debitor has not a valid postal account ('{trx.DebitorAccount}').", null, trx.DebitorAccount));
                return;
            }

            // The debitor's agent is set to clearing 9000 with scheme CHBCC regardless of the
            // record's content.
            trx.DebitorAgent = new Agent { Csi = "9000", CsiCode = "CHBCC" };

            // Generated (9)
            iPos += 9;

            // Status execution flag
            iPos += 2;

            // Null (2)
            iPos += 2;

            // --> TransNo start
            var transNoRes = FlatTextParser.Int32TokenR("Transaktionslaufnummer", record, 6, ref iPos);
            // iPos reaches 37 after the skip over 35-36, where ParseRecord already read the type.
            // The number at 37-42 is read a second time to fill EndToEndId.
            if (transNoRes.HasError)
            {
                this.EarlyExit(transNoRes.Error);
                return;
            }

            // The parsed integer is stored, so leading zeros are dropped: 000012 becomes 12.
            trx.EndToEndId = transNoRes.Value.ToString();

            // --> TransNo end
        }

        /// <summary>
        /// Reads a type 22 payment. After the prefix come currency 50-52, amount 53-65 with two
        /// decimals, transfer currency 67-69, country 70-71, a nine-character account at 72-80 and
        /// a 35-character account at 87-121. Two 140-character blocks, the message and the debitor
        /// at 546-685 follow. The result goes to ChIntPayment for the home country when the final
        /// creditor account is a valid bank account, and to PcPayment otherwise.
        /// </summary>
        private void ParseTransactionType22(string record)
        {
            var trx = new Transaction();
            this.ParseControlPanel(record, trx);

            // ParseControlPanel reports its own errors; a set flag means the payment must not be
            // sent.
            if (this.earlyExit)
            {
                return;
            }

            var pos = 50;

            // Transaction currency IsoCode
            trx.Currency = FlatTextParser.StrToken(record, 3, ref pos, true);

            // Transaction amount
            var amountRes = FlatTextParser.DecTokenWithCentsR("Aufgabebetrag", record, 13, ref pos, 2);
            if (amountRes.HasError)
            {
                this.EarlyExit(amountRes.Error);
            }
            else
            {
                trx.Amount = amountRes.Value;
            }

            if (this.earlyExit)
            {
                return;
            }

            // Seperator (1)
            pos += 1;

            // Transfer currency IsoCode    
            trx.TransferCurrency = FlatTextParser.StrToken(record, 3, ref pos, true);
            // A transfer currency equal to the currency adds nothing and is cleared: CHF/CHF
            // leaves TransferCurrency null, while CHF/EUR keeps EUR. The other handlers apply the
            // same rule.
            if (trx.Currency == trx.TransferCurrency)
            {
                trx.TransferCurrency = null;
            }

            // The country code from 70-71 is first kept on the agent; the else branch below copies
            // it to the creditor.
            trx.CreditorAgent = new Agent
                                    {
                                        Address =
                                            new PostalAddress
                                                {
                                                    Country = FlatTextParser.StrToken(record, 2, ref pos, true)
                                                }
                                    };
            trx.CreditorAccount = FlatTextParser.StrToken(record, 9, ref pos, true);

            // Isr-Reference Number
            pos += 6;

            var creditorAccount = FlatTextParser.StrToken(record, 35, ref pos, true);
            // A filled 35-character account that is not a Swiss postal IBAN means the first
            // 140-character block describes the creditor's agent. The nine-character account
            // becomes the agent's Other id, and the 35-character value replaces it as creditor
            // account.
            if (!creditorAccount.IsNullOrWhiteSpace() && !Account.IsIBANSwissPostalAccount(creditorAccount))
            {
                trx.CreditorAgent.Other = new Identification<string> { Id = trx.CreditorAccount };
                trx.CreditorAgent = this.ParseAgent(trx.CreditorAgent, record, ref pos);

                trx.CreditorAccount = creditorAccount;

                trx.Creditor = this.ParseParty(trx.Creditor, record, ref pos);
            }
            else
            {
                // Here the first 140-character block is read as the creditor, which starts out
                // holding the country from 70-71. If the name is blank, the creditor keeps only
                // that country.
                trx.Creditor = new Party { Address = new PostalAddress { Country = trx.CreditorAgent.Address.Country } };
                trx.Creditor = this.ParseParty(trx.Creditor, record, ref pos);

                // A filled 35-character value here is a Swiss postal IBAN; it replaces the
                // nine-character account and the agent becomes clearing 9000. With no such value
                // the agent is dropped and the nine-character account stays.
                if (!creditorAccount.IsNullOrWhiteSpace())
                {
                    trx.CreditorAccount = creditorAccount;
                    trx.CreditorAgent = new Agent { Csi = "9000" };
                }
                else
                {
                    trx.CreditorAgent = null;
                }

                // Nulls (35, 35, 10, 25, 35)
                pos += 140;
            }

            // Both branches consume 280 characters (agent plus party, or party plus the 140
            // skipped), so the message starts at 402 either way.
            trx.PaymentReason = this.ParseMessage(trx.PaymentReason, record, ref pos);

            // VESR-Code (optional)  (3)
            pos += 3;

            // Separator (1)
            pos++;

            // Debitor block at 546-685, after the three-character code at 542-544 and the
            // separator at 545.
            trx.Debitor = this.ParseParty(trx.Debitor, record, ref pos);

            try
            {
                // Routing uses the account left by the branch above. A valid bank account goes to
                // the domestic interbank callback; anything else, such as a postal account, goes
                // to PcPayment.
                if (Account.IsValidBankAccount(trx.CreditorAccount))
                {
                    this.callbacks.ChIntPayment(trx, PaymentCountry.HomeCountry, Encoding.Default.GetBytes(record));
                }
                else
                {
                    this.callbacks.PcPayment(trx, Encoding.Default.GetBytes(record));
                }
            }
            catch (Exception ex)
            {
                // Wrapping marks the failure as the callback's, so ReadStream rethrows it instead
                // of reporting E9999.
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Reads a type 24 money order. After currency, amount, transfer currency and country
        /// (50-71) it skips 50 characters to 122. It then reads the creditor, the ultimate creditor
        /// and the message, and, after the code and separator, the debitor, before sending the
        /// result to MoneyOrder.
        /// </summary>
        private void ParseTransactionType24(string record)
        {
            var trx = new Transaction();
            this.ParseControlPanel(record, trx);

            if (this.earlyExit)
            {
                return;
            }

            var pos = 50;
            trx.Currency = FlatTextParser.StrToken(record, 3, ref pos, true);

            var amountRes = FlatTextParser.DecTokenWithCentsR("Aufgabebetrag", record, 13, ref pos, 2);
            if (amountRes.HasError)
            {
                this.EarlyExit(amountRes.Error);
            }
            else
            {
                trx.Amount = amountRes.Value;
            }

            if (this.earlyExit)
            {
                return;
            }

            // Seperator (1)
            pos += 1;

            // Transfer currency IsoCode    
            trx.TransferCurrency = FlatTextParser.StrToken(record, 3, ref pos, true);
            if (trx.Currency == trx.TransferCurrency)
            {
                trx.TransferCurrency = null;
            }

            // The creditor starts with only the country; ParseParty below fills name and address
            // into this same object when the name is present.
            trx.Creditor = new Party { Address = new PostalAddress { Country = FlatTextParser.StrToken(record, 2, ref pos, true) } };

            // Clearingnumber (9), PostalNumber (6)
            pos += 15;

            // HouseNumber works
            pos += 34;

            // Separator (1)
            pos++;

            trx.Creditor = this.ParseParty(trx.Creditor, record, ref pos);
            // UltimateCreditor starts null and stays null when its name field at 262-296 is blank.
            trx.UltimateCreditor = this.ParseParty(trx.UltimateCreditor, record, ref pos);

            trx.PaymentReason = this.ParseMessage(trx.PaymentReason, record, ref pos);

            // VESR-Code (optional)  (3)
            pos += 3;

            // Separator (1)
            pos++;

            trx.Debitor = this.ParseParty(trx.Debitor, record, ref pos);

            try
            {
                this.callbacks.MoneyOrder(trx, Encoding.Default.GetBytes(record));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Reads a type 27 domestic bank payment: a 15-character BIC or clearing number at 72-86
        /// and the creditor account at 87-121, followed by the agent, creditor, message and debitor
        /// blocks. It is always sent to ChIntPayment for the home country.
        /// </summary>
        private void ParseTransactionType27(string record)
        {
            var trx = new Transaction();
            this.ParseControlPanel(record, trx);

            if (this.earlyExit)
            {
                return;
            }

            var pos = 50;
            trx.Currency = FlatTextParser.StrToken(record, 3, ref pos, true);

            var amountRes = FlatTextParser.DecTokenWithCentsR("Aufgabebetrag", record, 13, ref pos, 2);
            if (amountRes.HasError)
            {
                this.EarlyExit(amountRes.Error);
            }
            else
            {
                trx.Amount = amountRes.Value;
            }

            if (this.earlyExit)
            {
                return;
            }

            // Seperator (1)
            pos += 1;

            // Transfer currency IsoCode    
            trx.TransferCurrency = FlatTextParser.StrToken(record, 3, ref pos, true);
            if (trx.Currency == trx.TransferCurrency)
            {
                trx.TransferCurrency = null;
            }

            trx.CreditorAgent = new Agent { Address = new PostalAddress { Country = FlatTextParser.StrToken(record, 2, ref pos, true) } };

            // Spaces are removed before the BIC test, so a BIC written with spaces between its
            // groups can still match.
            string str = FlatTextParser.StrToken(record, 15, ref pos, true).Replace(" ", string.Empty);
            if (FinancialInstitution.IsBICValid(str))
            {
                trx.CreditorAgent.Bic = str;
            }
            else if (!string.IsNullOrEmpty(str))
            {
                // A non-BIC value is taken as a clearing number, normalized by ParseClearingNumber
                // and given scheme CHBCC.
                trx.CreditorAgent.Csi = FinancialInstitution.ParseClearingNumber(str);
                trx.CreditorAgent.CsiCode = "CHBCC";
            }

            trx.CreditorAccount = FlatTextParser.StrToken(record, 35, ref pos, true);
            // When the field gave neither a BIC nor a clearing number, the clearing is taken from
            // the account's IBAN data with leading zeros removed; a BCNumber of 00230 gives 230.
            if (trx.CreditorAgent.Bic.IsNullOrWhiteSpace() && trx.CreditorAgent.Csi.IsNullOrWhiteSpace() && Account.IsValidBankAccount(trx.CreditorAccount))
            {
                IBANData ibandata = Account.GetIBANData(trx.CreditorAccount, false);
                if (ibandata != null)
                {
                    if (trx.CreditorAgent.Csi.IsNullOrWhiteSpace())
                    {
                        trx.CreditorAgent.Csi = ibandata.BCNumber.TrimStart(new[] { '0' });
                    }

                    trx.CreditorAgent.CsiCode = "CHBCC";
                }
            }

            // The agent keeps the BIC or clearing set above; ParseAgent adds name and address only
            // if the agent name at 122-156 is filled.
            trx.CreditorAgent = this.ParseAgent(trx.CreditorAgent, record, ref pos);
            trx.Creditor = this.ParseParty(trx.Creditor, record, ref pos);

            // The creditor's address exists only when its name was filled. Its country is then
            // taken from the agent's country field at 70-71.
            if (trx.Creditor != null && trx.Creditor.Address != null)
            {
                trx.Creditor.Address.Country = trx.CreditorAgent.Address.Country;
            }
            trx.PaymentReason = this.ParseMessage(trx.PaymentReason, record, ref pos);

            // VESR-Code (optional)  (3)
            pos += 3;

            // Separator (1)
            pos++;

            trx.Debitor = this.ParseParty(trx.Debitor, record, ref pos);

            try
            {
                this.callbacks.ChIntPayment(trx, PaymentCountry.HomeCountry, Encoding.Default.GetBytes(record));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Reads a type 28 ESR payment. After the country at 70-71 and two skipped characters come
        /// a nine-character ESR account at 74-82 and a 27-character reference at 83-109, which must
        /// pass validation (E1304, E1305). No party, message or debitor block is read; the
        /// reference becomes the structured payment reason sent to EsrPayment.
        /// </summary>
        private void ParseTransactionType28(string record)
        {
            var trx = new Transaction();
            this.ParseControlPanel(record, trx);

            if (this.earlyExit)
            {
                return;
            }

            var pos = 50;
            trx.Currency = FlatTextParser.StrToken(record, 3, ref pos, true);

            var amountRes = FlatTextParser.DecTokenWithCentsR("Aufgabebetrag", record, 13, ref pos, 2);
            if (amountRes.HasError)
            {
                this.EarlyExit(amountRes.Error);
            }
            else
            {
                trx.Amount = amountRes.Value;
            }

            if (this.earlyExit)
            {
                return;
            }

            // Seperator (1)
            pos += 1;

            // Transfer currency IsoCode    
            trx.TransferCurrency = FlatTextParser.StrToken(record, 3, ref pos, true);
            if (trx.Currency == trx.TransferCurrency)
            {
                trx.TransferCurrency = null;
            }

            trx.Creditor = new Party { Address = new PostalAddress { Country = FlatTextParser.StrToken(record, 2, ref pos, true) } };

            // Nulls (2)
            pos += 2;
            var creditorAccount = FlatTextParser.StrToken(record, 9, ref pos, true);
            if (!Account.IsValidEsrAccount(creditorAccount))
            {
                this.EarlyExit(new Error("E1304", $"Incorrect EZAG format. Isr Account ('{creditorAccount}') is not valid.", null, creditorAccount));
            }

            if (this.earlyExit)
            {
                return;
            }

            // The account is stored in the form returned by GetTechnicalFormatEsrAccount, not as
            // written in the record.
            trx.CreditorAccount = Account.GetTechnicalFormatEsrAccount(creditorAccount);

            var refNumber = FlatTextParser.StrToken(record, 27, ref pos, true);
            if (!ESRNumber.IsValid(refNumber))
            {
                this.EarlyExit(new Error("E1305", $"Incorrect EZAG format. Isr reference ('{refNumber}') is not valid.", null, refNumber));
            }

            if (this.earlyExit)
            {
                return;
            }

            trx.PaymentReason = new PaymentInformationStructured { CreditorRefInfo = new CreditorReferenceInfo { Reference = refNumber } };

            try
            {
                this.callbacks.EsrPayment(trx, Encoding.Default.GetBytes(record));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Reads a type 34 money order. After the country it skips clearing, postal number and bank
        /// name to reach the creditor at 122, then skips the next 140 characters. It reads the
        /// message, a three-character charge code at 542-544 and the debitor at 546-685, and sends
        /// the result to MoneyOrder.
        /// </summary>
        private void ParseTransactionType34(string record)
        {
            var trx = new Transaction();
            this.ParseControlPanel(record, trx);

            if (this.earlyExit)
            {
                return;
            }

            var pos = 50;
            trx.Currency = FlatTextParser.StrToken(record, 3, ref pos, true);

            var amountRes = FlatTextParser.DecTokenWithCentsR("Aufgabebetrag", record, 13, ref pos, 2);
            if (amountRes.HasError)
            {
                this.EarlyExit(amountRes.Error);
            }
            else
            {
                trx.Amount = amountRes.Value;
            }

            if (this.earlyExit)
            {
                return;
            }

            // Seperator (1)
            pos += 1;

            // Transfer currency IsoCode    
            trx.TransferCurrency = FlatTextParser.StrToken(record, 3, ref pos, true);
            if (trx.Currency == trx.TransferCurrency)
            {
                trx.TransferCurrency = null;
            }

            trx.Creditor = new Party { Address = new PostalAddress { Country = FlatTextParser.StrToken(record, 2, ref pos, true) } };

            // ClearingNumber (9), PostalNumber ( 6)
            pos += 15;

            // bank name
            pos += 35;
            trx.Creditor = this.ParseParty(trx.Creditor, record, ref pos);

            // skip redundant fields
            pos += 35;
            pos += 35;
            pos += 35;
            pos += 10;
            pos += 25;

            trx.PaymentReason = this.ParseMessage(trx.PaymentReason, record, ref pos);
            // Only the exact code OUR gives Our; any other content, blanks included, gives Shared.
            trx.ChargeBearer = FlatTextParser.StrToken(record, 3, ref pos, true) == "OUR" ? Expenses.Our : Expenses.Shared;

            // Seperator (1)
            pos++;

            trx.Debitor = this.ParseParty(trx.Debitor, record, ref pos);

            try
            {
                this.callbacks.MoneyOrder(trx, Encoding.Default.GetBytes(record));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Reads types 37 and 38, foreign payments. The layout matches type 27 up to the message,
        /// followed by the charge code at 542-544 and a priority flag at 545 in place of a
        /// separator. EUR payments with a valid BIC and a valid bank account go to IntPaymentSepa;
        /// all others go to ChIntPayment for foreign countries.
        /// </summary>
        private void ParseTransactionType37(string record)
        {
            var trx = new Transaction();
            this.ParseControlPanel(record, trx);

            if (this.earlyExit)
            {
                return;
            }

            var pos = 50;
            trx.Currency = FlatTextParser.StrToken(record, 3, ref pos, true);

            var amountRes = FlatTextParser.DecTokenWithCentsR("Aufgabebetrag", record, 13, ref pos, 2);
            if (amountRes.HasError)
            {
                this.EarlyExit(amountRes.Error);
            }
            else
            {
                trx.Amount = amountRes.Value;
            }

            if (this.earlyExit)
            {
                return;
            }

            // Seperator (1)
            pos += 1;

            // Transfer currency IsoCode    
            trx.TransferCurrency = FlatTextParser.StrToken(record, 3, ref pos, true);
            if (trx.Currency == trx.TransferCurrency)
            {
                trx.TransferCurrency = null;
            }

            trx.CreditorAgent = new Agent { Address = new PostalAddress { Country = FlatTextParser.StrToken(record, 2, ref pos, true) } };

            var isBic = false;
            var bicOrClNo = FlatTextParser.StrToken(record, 15, ref pos, true).Replace(" ", string.Empty);
            if (FinancialInstitution.IsBICValid(bicOrClNo))
            {
                trx.CreditorAgent.Bic = bicOrClNo;
                isBic = true;
            }
            else
            {
                // Unlike type 27, the clearing value is kept as written, and it gets scheme CHBCC
                // only when the agent's country is CH.
                if (!string.IsNullOrEmpty(bicOrClNo))
                {
                    trx.CreditorAgent.Csi = bicOrClNo;
                }

                if (trx.CreditorAgent.Address.Country == "CH")
                {
                    trx.CreditorAgent.CsiCode = "CHBCC";
                }
            }

            var isValidBankAccount = false;
            var account = FlatTextParser.StrToken(record, 35, ref pos, true);
            if (Account.IsValidBankAccount(account))
            {
                isValidBankAccount = true;
            }

            // The account is stored even when it is not a valid bank account; its validity only
            // affects the routing below.
            trx.CreditorAccount = account;
            trx.CreditorAgent = this.ParseAgent(trx.CreditorAgent, record, ref pos);
            trx.Creditor = this.ParseParty(trx.Creditor, record, ref pos);

            if (trx.Creditor != null && trx.Creditor.Address != null)
            {
                trx.Creditor.Address.Country = trx.CreditorAgent.Address.Country;
            }

            trx.PaymentReason = this.ParseMessage(trx.PaymentReason, record, ref pos);

            trx.ChargeBearer = FlatTextParser.StrToken(record, 3, ref pos, true) == "OUR"
                                   ? Expenses.Our
                                   : Expenses.Shared;

            // U marks an express payment, and any other character gives normal priority. This flag
            // takes the place of the separator read in the other types, so the debitor still
            // starts at 546.
            trx.Priority = FlatTextParser.CharToken(record, ref pos) == 'U' ? PaymentPriority.Express : PaymentPriority.Normal;
            trx.Debitor = this.ParseParty(trx.Debitor, record, ref pos);

            // All three conditions are required; a EUR payment carrying a clearing number instead
            // of a BIC goes to ChIntPayment.
            if (trx.Currency == "EUR" & isBic & isValidBankAccount)
            {
                try
                {
                    this.callbacks.IntPaymentSepa(trx, Encoding.Default.GetBytes(record));
                }
                catch (Exception ex)
                {
                    throw new CallbackException(ex);
                }
            }
            else
            {
                try
                {
                    this.callbacks.ChIntPayment(trx, PaymentCountry.ForeignCountries, Encoding.Default.GetBytes(record));
                }
                catch (Exception ex)
                {
                    throw new CallbackException(ex);
                }
            }
        }

        /// <summary>
        /// Checks the type 97 record against the totals gathered from the payment records and
        /// reports their grand total. From offset 50 it holds 15 slots of 22 characters: currency
        /// (3), transaction count (6) and amount (13, two decimals), and a slot starting with 000
        /// is empty. Each filled slot must name a currency seen in the file with the same count and
        /// amount, and the filled slots must cover every such currency.
        /// </summary>
        private void ParseTotalRecord97(string record, Dictionary<string, CurrencyTotal> totals)
        {
            var pos = 50;
            var currCount = 0;
            if (this.earlyExit)
            {
                return;
            }

            for (var i = 0; i < 15; i++)
            {
                string totalToken = FlatTextParser.StrToken(record, 22, ref pos, true);
                // Empty slots are skipped without being counted, so they may sit anywhere among
                // the 15.
                if (totalToken.StartsWith("000"))
                {
                    continue;
                }

                // Counts filled slots. A currency listed twice passes its own checks twice but
                // makes this count exceed totals.Count, which fails with E1326.
                currCount++;
                var tokenPos = 0;
                var currency = FlatTextParser.StrToken(totalToken, 3, ref tokenPos, true);

                if (totals.ContainsKey(currency))
                {
                    var transCountRes = FlatTextParser.Int32TokenR("Anzahl Transaktionen", totalToken, 6, ref tokenPos);
                    if (transCountRes.HasError)
                    {
                        this.EarlyExit(transCountRes.Error);
                    }

                    if (this.earlyExit)
                    {
                        return;
                    }

                    // Two CHF payments give Count 2, so the CHF slot must hold 000002 at its
                    // positions 3-8.
                    if (totals[currency].Count != transCountRes.Value)
                    {
                        var errText = $"Incorrect EZAG format. Transaction count for currency {currency} is wrong. Transaction count in total record: {totalToken.Substring(3, 6)}. Real transactions counted: {totals[currency].Count}.";
                        this.EarlyExit(new Error("E1324", errText, null, $"{totalToken.Substring(3, 6)}/{totals[currency].Count}"));
                        return;
                    }

                    var amountRes = FlatTextParser.DecTokenWithCentsR("Aufgabebetrag", totalToken, 13, ref tokenPos, 2);
                    if (amountRes.HasError)
                    {
                        this.EarlyExit(amountRes.Error);
                    }

                    if (this.earlyExit)
                    {
                        return;
                    }

                    if (totals[currency].Amount != amountRes.Value)
                    {
                        // The message shows the record's amount by placing a point before the last
                        // two digits: 0000000015050 becomes 00000000150.50, that is 150.50.
                        var errText = $"Incorrect EZAG format. Transaction total amount for currency {currency} is wrong. Transaction total amount in total record: {decimal.Parse(totalToken.Substring(9, 13).Insert(11, "."), CultureInfo.InvariantCulture).ToString()}. Real transactions total amount: {totals[currency].Amount}.";
                        this.EarlyExit(new Error("E1325", errText, null, $"{decimal.Parse(totalToken.Substring(9, 13).Insert(11, "."), CultureInfo.InvariantCulture).ToString()}/{totals[currency].Amount}"));
                        return;
                    }
                }
                else
                {
                    // A currency in the total record with no payment record in that currency ends
                    // the run with E1011.
                    var errText = $"Incorrect EZAG format. No record with currency {currency} found.";
                    this.EarlyExit(new Error("E1011", errText, null, currency));
                    return;
                }
            }

            if (this.earlyExit)
            {
                return;
            }

            // Catches currencies that appear in payment records but in no slot of the total
            // record.
            if (currCount != totals.Count)
            {
                var errText = $"Incorrect EZAG format. Currency count is wrong. Currency count in total record: {currCount.ToString()}. Real currencies counted: {totals.Count.ToString()}.";
                this.EarlyExit(new Error("E1326", errText, null, $"{currCount.ToString()}/{totals.Count.ToString()}"));
                return;
            }

            // The reported Total sums counts and amounts over all currencies into single figures;
            // CHF 150.50 plus EUR 20.00 gives 170.50 and the sum of both counts.
            var tot = new Total();
            foreach (var curKey in new List<string>(totals.Keys))
            {
                tot.NumberOfTransactions += totals[curKey].Count;
                tot.TotalAmount += totals[curKey].Amount;
            }

            try
            {
                this.callbacks.Total(tot, Encoding.Default.GetBytes(record));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Reads a 140-character agent block from iPos: name (35), an extra address line (35),
        /// street (35), zip (10) and city (25). A blank name returns the passed agent unchanged,
        /// possibly null, and skips the remaining 105 characters.
        /// </summary>
        private Agent ParseAgent(Agent agent, string record, ref int iPos)
        {
            string name = FlatTextParser.StrToken(record, 35, ref iPos, true);
            if (name.Length > 0)
            {
                if (agent == null)
                {
                    agent = new Agent();
                }

                agent.Name = name;

                // An existing agent, such as one already carrying a BIC or a country, is completed
                // rather than replaced.
                if (agent.Address == null)
                {
                    agent.Address = new PostalAddress();
                }

                if (agent.Address.AddressLines == null)
                {
                    agent.Address.AddressLines = new List<string>();
                }

                name = FlatTextParser.StrToken(record, 35, ref iPos, true);
                // The second line is added only when filled, so AddressLines may stay empty.
                if (!string.IsNullOrEmpty(name))
                {
                    agent.Address.AddressLines.Add(name);
                }

                agent.Address.Street = FlatTextParser.StrToken(record, 35, ref iPos, true);
                agent.Address.Zip = FlatTextParser.StrToken(record, 10, ref iPos, true);
                agent.Address.City = FlatTextParser.StrToken(record, 25, ref iPos, true);
            }
            else
            {
                iPos += 35 + 35 + 10 + 25; // Skip remaining address fields
            }

            return agent;
        }

        /// <summary>
        /// Same 140-character layout and rules as ParseAgent, filling a Party; an existing party
        /// keeps fields set earlier, such as its country.
        /// </summary>
        private Party ParseParty(Party party, string record, ref int iPos)
        {
            string name = FlatTextParser.StrToken(record, 35, ref iPos, true);
            if (name.Length > 0)
            {
                if (party == null)
                {
                    party = new Party();
                }

                party.Name = name;

                if (party.Address == null)
                {
                    party.Address = new PostalAddress();
                }

                if (party.Address.AddressLines == null)
                {
                    party.Address.AddressLines = new List<string>();
                }

                name = FlatTextParser.StrToken(record, 35, ref iPos, true);
                if (!string.IsNullOrEmpty(name))
                {
                    party.Address.AddressLines.Add(name);
                }

                party.Address.Street = FlatTextParser.StrToken(record, 35, ref iPos, true);
                party.Address.Zip = FlatTextParser.StrToken(record, 10, ref iPos, true);
                party.Address.City = FlatTextParser.StrToken(record, 25, ref iPos, true);
            }
            else
            {
                iPos += 35 + 35 + 10 + 25; // Skip remaining address fields
            }

            return party;
        }

        /// <summary>
        /// Cuts the 140-character message with Split(35), trims each piece and joins the non-blank
        /// ones with " / ", so pieces "Invoice 12" and "Order 7" give "Invoice 12 / Order 7". A
        /// blank message returns the passed reason unchanged.
        /// </summary>
        private PaymentInformation ParseMessage(PaymentInformation paymentReason, string record, ref int iPos)
        {
            string msg = FlatTextParser.StrToken(record, 140, ref iPos, true);
            if (msg.Length > 0)
            {
                var msgBuilder = new StringBuilder();
                foreach (var msgPart in msg.Split(35))
                {
                    if (msgPart.Trim().Length > 0)
                    {
                        if (msgBuilder.Length > 0)
                        {
                            msgBuilder.Append(" / ");
                        }

                        msgBuilder.Append(msgPart.Trim());
                    }
                }

                paymentReason = new PaymentInformationUnstructured { Value = msgBuilder.ToString() };
            }

            return paymentReason;
        }

        /// <summary>
        /// Adds one payment record's currency and amount to the per-currency totals, reading them
        /// again from 50-52 and 53-65.
        /// </summary>
        private void AddToTotals(string record, Dictionary<string, CurrencyTotal> totals)
        {
            var pos = 50;
            var currency = FlatTextParser.StrToken(record, 3, ref pos, true);
            var amount = FlatTextParser.DecTokenWithCentsR("Aufgabebetrag", record, 13, ref pos, 2);
            if (amount.HasError)
            {
                this.EarlyExit(amount.Error);
            }

            if (this.earlyExit)
            {
                return;
            }

            decimal amountDec = amount.Value;
            var curTotal = new CurrencyTotal();
            // CurrencyTotal is a struct, so the dictionary returns a copy; the assignment back
            // into totals is what stores the new count and amount.
            if (totals.ContainsKey(currency))
            {
                curTotal = totals[currency];
                curTotal.Count++;
                curTotal.Amount += amountDec;
                totals[currency] = curTotal;
            }
            else
            {
                curTotal.Count = 1;
                curTotal.Amount = amountDec;
                totals.Add(currency, curTotal);
            }
        }

        /// <summary>
        /// Ends the run with one error. The flag is set before EndOfFile is called, so even if the
        /// callback throws, ReadStream's finally block does not send a second EndOfFile.
        /// </summary>
        private void EarlyExit(Error err)
        {
            this.earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new List<Error> { err });
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Value type holding the running count and amount for one currency; AddToTotals shows why
        /// each update must be written back.
        /// </summary>
        private struct CurrencyTotal
        {
            public int Count;
            public decimal Amount;
        }

        #endregion
    }
}
