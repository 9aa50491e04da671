namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    using Sellaza.Welletro.DocumentHandler.DataContracts;
    using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
    using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
    using Sellaza.Welletro.DocumentHandler.Helper;
    using Sellaza.Welletro.DocumentHandler.Payments;
    using Sellaza.Welletro.DotNetExtensions.Exceptions;
    using Sellaza.Welletro.Portable.FormatHandler;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Implementation to parse data in the DtAzv format
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "It is too much trouble to refactor this class")]
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The reader is only a wrapper around the stream and need not be disposed of")]
    internal class DtAzvReader : IReader
    {
        /// <summary>
        /// Lenth of header
        /// </summary>
        private const int RecordQLength = 256;

        /// <summary>
        /// The length of each Transaction record
        /// </summary>
        private const int RecordTLength = 768;

        /// <summary>
        /// The length of the total record
        /// </summary>
        private const int RecordZLength = 256;

        /// <summary>
        /// The format of the dates in the records
        /// </summary>
        private const string DateFormat = "yyMMdd";

        /// <summary>
        /// The debtor
        /// </summary>
        private readonly Party debtor;

        /// <summary>
        /// The debtor agent
        /// </summary>
        private readonly Agent debtorAgent;

        /// <summary>
        /// Valuta date, this is parsed from the Q record, and injected in each transaction, if there is no date in the [VaDat] field of the transaction.
        /// </summary>
        private DateTime valutaDate;

        /// <summary>
        /// Wherer or not we have encountered some errors that should case the import to exit
        /// </summary>
        private bool earlyExit;

        /// <summary>
        /// The callback implementation, used when the stream is parsed. 
        /// </summary>
        private readonly IPaymentCallbacks callbacks;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtAzvReader" /> class.
        /// </summary>
        /// <param name="cb">The callback instance to use</param>
        public DtAzvReader(IPaymentCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
            this.debtor = new Party();
            this.debtorAgent = new Agent();
        }

        /// <summary>Read the stream.</summary>
        /// <param name="input">The input.</param>
        /// <param name="rewind">if set to <c>true</c> rewind.</param>
        /// <param name="fileName">The fileName to associate with the input stream</param><param name="culture">The culture to use when parsing the file itself</param>
        /// <param name="defaultClearingNumber">The default valuie to insert in missing clearing number positions</param>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            // This method is just a wrapper around the actual parsing of the file. The main reason is that we have
            // to be able to return at some points in the logic, but we still need to dispose of the reader, add
            // the end of file callback
            try
            {
                string what;
                int recordCounter = 0;
                int lineCounter = 0;

                // The stream is only wrapped here, so disposing the reader at the end of the using
                // block must leave it open for the seek in the finally block.
                using (StreamReader reader = new NoCloseStreamReader(input, Encoding.Default))
                {
                    // Read the whole input stream
                    string data = reader.ReadToEnd();

                    // Run some basic checks to see if there is a chance this file is valid in the DtAzv format
                    if (data.Length < RecordQLength + RecordTLength + RecordZLength)
                    {
                        // The data is not long enough to contain the three record types
                        what = string.Format("Length of the file ({0}) is too short! Minimum length: '{1}'", data.Length, (RecordQLength + RecordTLength + RecordZLength));
                        this.EarlyExit(new Error("E1315", what, null, string.Format("{0}/{1}", data.Length, (RecordQLength + RecordTLength + RecordZLength))));
                        return;
                    }

                    // Every record starts with a four digit record length followed by the one
                    // letter record code, so a header record begins with "0256Q".
                    if (!data.StartsWith("0256Q"))
                    {
                        // The first record is not the Q record
                        what = string.Format("Record Q is missing! [0]", data);
                        this.EarlyExit(new Error("E1331", what, null, data));
                        return;
                    }

                    // Read the Q record process it
                    ParseRecordQ(FlatTextParser.StrToken(data, RecordQLength, ref lineCounter), ref recordCounter);
                    // The parse methods report format errors through EarlyExit instead of
                    // throwing, so the flag has to be checked after every record.
                    if (this.earlyExit)
                    {
                        return;
                    }

                    // Check if the line is a transaction record
                    while (data.Substring(lineCounter).StartsWith("0768T"))
                    {
                        // Get the record, and parse it
                        ParseRecordT(FlatTextParser.StrToken(data, RecordTLength, ref lineCounter), ref recordCounter);
                        if (this.earlyExit)
                        {
                            return;
                        }
                    }

                    // Read then Z record
                    if (!data.Substring(lineCounter).StartsWith("0256Z"))
                    {
                        // The last record is not the Z record
                        what = string.Format("Record Z is missing! [0]", data);
                        this.EarlyExit(new Error("E1332", what, null, data));
                        return;
                    }

                    ParseRecordZ(FlatTextParser.StrToken(data, RecordZLength, ref lineCounter), ref recordCounter);
                    if (this.earlyExit)
                    {
                        return;
                    }

                    // Check the total length of the file, no data after the last ZTRL record is allowed
                    if (data.Length > lineCounter)
                    {
                        what = string.Format("At the end of the file are not allowed text! [{0}]", data.Substring(lineCounter));
                        this.EarlyExit(new Error("E1329", what, null, data.Substring(lineCounter)));
                        return;
                    }
                }
            }
            catch (CallbackException cex)
            {
                // The flag is set so the finally block does not call EndOfFile after a callback
                // has already failed; the callback's own exception is passed on as the inner
                // exception.
                this.earlyExit = true;
                throw new Exception("Error processing data", cex.Inner);
            }
            catch (Exception ex)
            {
                // Generic handling of unexpected exceptions
                try
                {
                    // Any other exception is reported to the callback as a generic error instead
                    // of being rethrown; only a failure of that callback itself escapes.
                    this.EarlyExit(new Error("E9999", ex.ToText()));
                }
                catch (CallbackException cex)
                {
                    this.earlyExit = true;
                    throw new Exception("Error processing data", cex.Inner);
                }
            }
            finally
            {
                // The stream is rewound whatever the outcome, including early exits and rethrown
                // exceptions.
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }

                // EndOfFile is delivered exactly once: with the error list from EarlyExit when the
                // import stopped, otherwise with null here.
                if (!this.earlyExit)
                {
                    this.callbacks.EndOfFile(null);
                }
            }
        }

        /// <summary>Parse record Q.</summary>
        /// <param name="record">The record content.</param>
        /// <param name="recordCounter">The record counter.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed, not an issue")]
        private void ParseRecordQ(string record, ref int recordCounter)
        {
            DateTimeResult res;
            PaymentDocument qRecord = new PaymentDocument();

            recordCounter++;

            int lineCounter = 0;

            // Array and record length (4), Record code (1)
            lineCounter += 4 + 1;

            // Leading zeros are trimmed, so an all-zero field gives an empty CSI.
            this.debtorAgent.Csi = FlatTextParser.StrToken(record, 8, ref lineCounter).TrimStart(new char[] { '0' });
            // Run number
            FlatTextParser.StrToken(record, 10, ref lineCounter).TrimStart(new char[] { '0' });
            var temp = FlatTextParser.StrToken(record, 70, ref lineCounter);
            // Blank name, street and city fields leave the debtor values untouched.
            if (!temp.IsNullOrWhiteSpace())
            {
                this.debtor.Name = temp;
            }

            temp = FlatTextParser.StrToken(record, 35, ref lineCounter);
            if (!temp.IsNullOrWhiteSpace())
            {
                this.debtor.Address = new PostalAddress { Street = temp };
            }

            temp = FlatTextParser.StrToken(record, 35, ref lineCounter);
            if (!temp.IsNullOrWhiteSpace())
            {
                if (this.debtor.Address == null)
                {
                    this.debtor.Address = new PostalAddress();
                }

                this.debtor.Address.City = temp;
            }

            // The creation date starts at offset 5 + 8 + 10 + 70 + 35 + 35 = 163 and is six
            // characters long, for example "240131".
            res = FlatTextParser.DateTimeTokenR("CreationDate", FlatTextParser.StrToken(record, 6, ref lineCounter), DateFormat);
            if (res.HasError)
            {
                this.EarlyExit(res.Error);
            }
            else
            {
                qRecord.CreatedAt = res.Value;
            }

            // The document callback must not run when the creation date failed, because the
            // identifier is built from it.
            if (this.earlyExit)
            {
                return;
            }

            // NOTE: We have no "From" id, so we missuse the sequence number
            temp = FlatTextParser.StrToken(record, 2, ref lineCounter);

            IdentifierDtAzvDocument id = new IdentifierDtAzvDocument
                                             {
                                                 CreatedAt = qRecord.CreatedAt,
                                                 SequenceNumber = temp
                                             };

            qRecord.Identifier = id.Serialize();

            // The document is delivered before the valuta date is read, so an invalid valuta date
            // ends the import after the document callback has already run.
            try
            {
                // Call the callback
                this.callbacks.Document(qRecord, record.ToArray());
            }
            catch (Exception cex)
            {
                throw new CallbackException(cex);
            }

            // The valuta date at offset 171 is kept as the fallback for transactions whose own
            // value date field is empty.
            res = FlatTextParser.DateTimeTokenR("ValutaDate", FlatTextParser.StrToken(record, 6, ref lineCounter), DateFormat);
            if (res.HasError)
            {
                this.EarlyExit(res.Error);
            }
            else
            {
                this.valutaDate = res.Value;
            }
        }

        /// <summary>Parse record T.</summary>
        /// <param name="record">The record content.</param>
        /// <param name="recordCounter">The record counter.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed, not an issue")]
        private void ParseRecordT(string record, ref int recordCounter)
        {
            Transaction tRecord = new Transaction();

            recordCounter++;

            // Setup the transaction with the debtor and autogenerated debit agent
            int lineCounter = 0;
            // Every transaction references the same debtor and debtor agent instances, so the CSI
            // change below is visible through all transactions that share them.
            tRecord.Debitor = this.debtor;
            tRecord.DebitorAgent = this.debtorAgent;
            tRecord.Creditor = new Party();

            // Array and record length (4), Record code (1)
            lineCounter += 4 + 1;

            // Make sure our debit agent record is updated with the data from the T record.
            // Obtain the Debit agent CSI, and insert it into the debit agent
            var csi = FlatTextParser.StrToken(record, 8, ref lineCounter).TrimStart(new char[] { '0' });
            if (csi != this.debtorAgent.Csi)
            {
                this.debtorAgent.Csi = csi;
            }

            // Obtain the Debit account currency
            tRecord.DebitorAccountCurrency = FlatTextParser.StrToken(record, 3, ref lineCounter);
            tRecord.DebitorAccount = FlatTextParser.StrToken(record, 10, ref lineCounter).TrimStart(new char[] { '0' });
            // Leading zeros are trimmed, so both a blank and an all-zero field use the valuta date
            // from the header record.
            var sv = FlatTextParser.StrToken(record, 6, ref lineCounter).TrimStart(new char[] { '0' });

            // Check if Value date is present in the record, if not, insert the value in the Q record.
            if (sv.IsNullOrWhiteSpace())
            {
                tRecord.ValueDate = this.valutaDate;
            }
            else
            {
                // Parse the Value date
                DateTimeResult res = FlatTextParser.DateTimeTokenR("ValutaDate", sv, DateFormat);
                if (res.HasError)
                {
                    this.EarlyExit(res.Error);
                }
                else
                {
                    tRecord.ValueDate = res.Value;
                }

                // The transaction is dropped without a payment callback when its value date is
                // invalid.
                if (this.earlyExit)
                {
                    return;
                }
            }

            // Check the charges account, if available
            sv = FlatTextParser.StrToken(record, 8, ref lineCounter).TrimStart(new char[] { '0' });
            // When the charges account number is empty, its currency and account fields are
            // skipped unread, keeping the following offsets aligned.
            if (!sv.IsNullOrWhiteSpace())
            {
                // Get the Charge account currency
                sv = FlatTextParser.StrToken(record, 3, ref lineCounter);
                if (!sv.IsNullOrWhiteSpace())
                {
                    tRecord.ChargesAccountCurrency = sv;
                }

                // Obtain the charge account
                tRecord.ChargesAccount = FlatTextParser.StrToken(record, 10, ref lineCounter).TrimStart(new char[] { '0' });
            }
            else
            {
                // Ignore the remaining fields (3+10), currence (3) and account (10)
                lineCounter += 13;
            }

            // Parse the Creditor's agent
            sv = FlatTextParser.StrToken(record, 11, ref lineCounter);
            if (!sv.IsNullOrWhiteSpace())
            {
                if (tRecord.CreditorAgent == null)
                {
                    tRecord.CreditorAgent = new Agent();
                }

                // NOTE: The field can contain a Clearing number with a ///, the rest of the field (ignoring the ///) can contain a BIC or a Clearingnumber
                if (sv.StartsWith("///"))
                {
                    tRecord.CreditorAgent.Csi = sv.Substring(3);
                }
                else if (FinancialInstitution.IsBICValid(sv))
                {
                    tRecord.CreditorAgent.Bic = sv;
                }
                else
                {
                    // Any value that is neither prefixed nor a valid BIC is treated as a clearing
                    // number.
                    tRecord.CreditorAgent.Csi = sv;
                }
            }

            // Get the creditor agent address Country
            sv = FlatTextParser.StrToken(record, 3, ref lineCounter);
            // The creditor agent is created only when at least one of its fields holds data, so it
            // stays null for an all-blank agent block.
            if (!sv.IsNullOrWhiteSpace())
            {
                if (tRecord.CreditorAgent == null)
                {
                    tRecord.CreditorAgent = new Agent();
                }

                if (tRecord.CreditorAgent.Address == null)
                {
                    tRecord.CreditorAgent.Address = new PostalAddress();
                }

                // NOTE: We do not check if the country code is valid, we just insert what is received
                tRecord.CreditorAgent.Address.Country = sv;
            }

            // Get the Creditor agent name
            sv = FlatTextParser.StrToken(record, 70, ref lineCounter);
            if (!sv.IsNullOrWhiteSpace())
            {
                if (tRecord.CreditorAgent == null)
                {
                    tRecord.CreditorAgent = new Agent();
                }

                tRecord.CreditorAgent.Name = sv;
            }

            // Get the creditor agent street name
            sv = FlatTextParser.StrToken(record, 35, ref lineCounter);
            if (!sv.IsNullOrWhiteSpace())
            {
                if (tRecord.CreditorAgent == null)
                {
                    tRecord.CreditorAgent = new Agent();
                }

                if (tRecord.CreditorAgent.Address == null)
                {
                    tRecord.CreditorAgent.Address = new PostalAddress();
                }

                tRecord.CreditorAgent.Address.Street = sv;
            }

            // Get the city of the creditor agents
            sv = FlatTextParser.StrToken(record, 35, ref lineCounter);
            if (!sv.IsNullOrWhiteSpace())
            {
                if (tRecord.CreditorAgent == null)
                {
                    tRecord.CreditorAgent = new Agent();
                }

                if (tRecord.CreditorAgent.Address == null)
                {
                    tRecord.CreditorAgent.Address = new PostalAddress();
                }

                tRecord.CreditorAgent.Address.City = sv;
            }

            // NOTE: We do not check the input data, instead the data is just inserted into the creditor.
            // Obtain the creditors address information
            tRecord.Creditor.Address = new PostalAddress() { Country = FlatTextParser.StrToken(record, 3, ref lineCounter), };
            tRecord.Creditor.Name = FlatTextParser.StrToken(record, 70, ref lineCounter);
            tRecord.Creditor.Address.Street = FlatTextParser.StrToken(record, 35, ref lineCounter);
            tRecord.Creditor.Address.City = FlatTextParser.StrToken(record, 35, ref lineCounter);

            // Check for ChequeInstructions, there are two fields, both is or is not empty
            sv = FlatTextParser.StrToken(record, 35, ref lineCounter);
            if (!sv.IsNullOrWhiteSpace())
            {
                tRecord.ChequeInstructions = new ChequeInstructions { DeliveryMethodCode = sv };
            }

            sv = FlatTextParser.StrToken(record, 35, ref lineCounter);
            if (!sv.IsNullOrWhiteSpace())
            {
                if (tRecord.ChequeInstructions == null)
                {
                    tRecord.ChequeInstructions = new ChequeInstructions();
                }

                tRecord.ChequeInstructions.DeliveryMethodProp = sv;
            }

            // Get the beneficiary account
            sv = FlatTextParser.StrToken(record, 35, ref lineCounter).TrimStart(new char[] { '/' });
            if (!sv.IsNullOrWhiteSpace())
            {
                tRecord.CreditorAccount = sv;
            }

            // Get the paymemnt currency
            tRecord.Currency = FlatTextParser.StrToken(record, 3, ref lineCounter);

            // Get the Payment amount, integral part, for greater amounts than possible, some extra data is present in the first part of it
            sv = FlatTextParser.StrToken(record, 14, ref lineCounter).TrimStart(new char[] { '0' });
            // An all-zero integral part is skipped, leaving the amount as the fraction alone.
            if (!sv.IsNullOrWhiteSpace())
            {
                DecimalResult res = FlatTextParser.DecTokenR("Amount integral", sv);
                if (res.HasError)
                {
                    this.EarlyExit(res.Error);
                }
                else
                {
                    tRecord.Amount = res.Value;
                }

                if (this.earlyExit)
                {
                    return;
                }
            }

            // Get the Payment amount, fraction
            sv = FlatTextParser.StrToken(record, 3, ref lineCounter);
            {
                // The fraction field is always parsed, so a blank fraction field ends the import
                // if DecTokenR rejects it.
                DecimalResult res = FlatTextParser.DecTokenR("Amount fraction", sv);
                if (res.HasError)
                {
                    this.EarlyExit(res.Error);
                }
                else
                {
                    tRecord.Amount = tRecord.Amount + (res.Value / 1000);
                }

                if (this.earlyExit)
                {
                    return;
                }
            }

            // Parse the structured data
            sv = FlatTextParser.StrToken(record, 140, ref lineCounter);
            if (!sv.IsNullOrWhiteSpace())
            {
                tRecord.PaymentReason = new PaymentInformationUnstructured() { Value = sv };
            }

            // Parse messages
            StringBuilder stuff = new StringBuilder();
            
            // Extract Message component 1 (that must not be included in the payment description)
            sv = FlatTextParser.StrToken(record, 2, ref lineCounter);
            // "00" means an unused message code; used codes are joined with commas.
            if (sv != "00")
            {
                stuff.Append(sv);
            }

            // Extract Message component 2 (that must not be included in the payment description)
            sv = FlatTextParser.StrToken(record, 2, ref lineCounter);
            if (sv != "00")
            {
                if (stuff.Length > 0)
                {
                    stuff.Append(",");
                }

                stuff.Append(sv);
            }

            // Extract Message component 3 (that must not be included in the payment description)
            sv = FlatTextParser.StrToken(record, 2, ref lineCounter);
            if (sv != "00")
            {
                if (stuff.Length > 0)
                {
                    stuff.Append(",");
                }

                stuff.Append(sv);
            }

            // Extract Message component 4 (that must not be included in the payment description)
            sv = FlatTextParser.StrToken(record, 2, ref lineCounter);
            if (sv != "00")
            {
                if (stuff.Length > 0)
                {
                    stuff.Append(",");
                }

                stuff.Append(sv);
            }

            // Extract Message component 5 (that must be included in the payment description)
            stuff.Append("#");
            sv = FlatTextParser.StrToken(record, 25, ref lineCounter);
            if (!sv.IsNullOrWhiteSpace())
            {
                stuff.Append(sv);
            }

            if (stuff.Length > 0)
            {
                tRecord.DebitorPaymentInstruction = new PaymentInstruction() { IsStructured = true, Value = stuff.ToString() };
            }
            
            // Obtain the expenses code
            sv = FlatTextParser.StrToken(record, 2, ref lineCounter);
            // Any code other than "01" or "02" falls back to shared charges instead of stopping
            // the import.
            switch (sv)
            {
                case "00": // Shared
                    tRecord.ChargeBearer = Expenses.Shared;
                    break;

                case "01": // Debtor
                    tRecord.ChargeBearer = Expenses.Our;
                    break;

                case "02": // Creditor
                    tRecord.ChargeBearer = Expenses.Benificiare;
                    break;

                // This covers blanks and unknown codes alike.
                default: // Unknown code, we set the default (Shared)
                    tRecord.ChargeBearer = Expenses.Shared;
                    break;
            }

            // Get the payment method
            tRecord.PaymentMethod = FlatTextParser.StrToken(record, 2, ref lineCounter);

            // Get the "End To End Id" (explanation 2)
            sv = FlatTextParser.StrToken(record, 27, ref lineCounter);
            if (!sv.IsNullOrWhiteSpace())
            {
                tRecord.EndToEndId = sv;
            }

            // Exceptions from the callback are wrapped so ReadStream can tell them apart from
            // format problems and rethrow them.
            try
            {
                // Call the callback
                this.callbacks.Payment(tRecord, record.ToArray());
            }
            catch (Exception cex)
            {
                throw new CallbackException(cex);
            }
        }

        /// <summary>Parse record Z.</summary>
        /// <param name="record">The record content.</param>
        /// <param name="recordCounter">The record counter.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed, not an issue")]
        private void ParseRecordZ(string record, ref int recordCounter)
        {
            Total zRecord = new Total();
            recordCounter++;

            int lineCounter = 0;

            // Array and record length (4), Record code (1)
            lineCounter += 4 + 1;

            // Get the control sum
            string temp = FlatTextParser.StrToken(record, 15, ref lineCounter).TrimStart(new char[] { '0' });
            if (!temp.IsNullOrWhiteSpace())
            {
                DecimalResult res = FlatTextParser.DecTokenR("CtrlSum", temp);
                if (res.HasError)
                {
                    this.EarlyExit(res.Error);
                }
                else
                {
                    zRecord.TotalAmount = res.Value;
                }

                if (this.earlyExit)
                {
                    return;
                }
            }

            // The number of transactions is read as given and is not compared against the
            // transaction records counted during the import.
            temp = FlatTextParser.StrToken(record, 15, ref lineCounter).TrimStart(new char[] { '0' });
            if (!temp.IsNullOrWhiteSpace())
            {
                IntResult res = FlatTextParser.Int32TokenR("NbOfTxs", temp);
                if (res.HasError)
                {
                    this.EarlyExit(res.Error);
                }
                else
                {
                    zRecord.NumberOfTransactions = res.Value;
                }

                if (this.earlyExit)
                {
                    return;
                }
            }

            try
            {
                // Call the callback
                this.callbacks.Total(zRecord, record.ToArray());
            }
            catch (Exception cex)
            {
                throw new CallbackException(cex);
            }
        }

        /// <summary>Handle and early exit</summary>
        /// <param name="err">The error occured</param>
        private void EarlyExit(Error err)
        {
            // The flag is set before the callback runs, so the final EndOfFile in ReadStream is
            // skipped even if this callback throws.
            this.earlyExit = true;
            // Only one error is reported because the import stops at the first format error.
            List<Error> result = new List<Error>() { err };
            try
            {
                this.callbacks.EndOfFile(result);
            }
            catch (Exception cex)
            {
                throw new CallbackException(cex);
            }
        }
    }
}
