/*
 * Collects statement data passed in through the callback methods and, on EndOfFile, writes it to
 * the output stream as fixed-width text records of 700 characters. Document sets the creation
 * date, and Statement, AccountReport or CreditDebitNotification set accSta, whose owner is written
 * into every record. Each Movement call opens a group and later MovementDetails calls attach to
 * the most recent group. WriteFile writes one record per transaction for each group that
 * FileChecker.HasG11Data accepts, then a total record built from totalList, which is reset after
 * each group. customerNr is set by each transaction record and read by the following total record;
 * output is written only when at least one record exists, and the stream is then rewound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.DocumentHandler.Converter;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

// ReSharper disable once CheckNamespace
namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// Okonorm Dd1Importfile, format 2012 version 01.06.2016h
    /// </summary>
    public class Dd1Writer : IWriter, IStatementCallbacks
    {
        /// <summary>
        /// Keys of the running totals in totalList, with at most one entry per kind at a time;
        /// WriteRecord adds reversals to Rejects together with rejects.
        /// </summary>
        public enum TotalType
        {
            /// <summary>
            /// Total credits
            /// </summary>
            Credits,
            /// <summary>
            /// Total rejects
            /// </summary>
            Rejects,
            /// <summary>
            /// Total reverse
            /// </summary>
            Reverse,
            /// <summary>
            /// Total fees
            /// </summary>
            Fee
        }

        /// <summary>
        /// One movement together with the details received after it, in arrival order; WriteFile
        /// walks these groups in the order Movement was called.
        /// </summary>
        private class MovementAndMovementDetails
        {
            /// <summary>
            /// Gets or sets the movement.
            /// </summary>
            /// <value>
            /// The movement.
            /// </value>
            public Movement Movement { get; set; }
            /// <summary>
            /// Gets or sets the movement details.
            /// </summary>
            /// <value>
            /// The movement details.
            /// </value>
            public List<MovementDetails> MovementDetails { get; set; }
        }

        /// <summary>
        /// Running count and sum for one TotalType; the constructor counts the first amount, so
        /// Count starts at 1 and AddToTotal increments it for each later amount.
        /// </summary>
        private class Totals
        {
            /// <summary>
            /// Gets or sets the type.
            /// </summary>
            /// <value>
            /// The type.
            /// </value>
            public TotalType Type { get; set; }
            /// <summary>
            /// Gets or sets the currency.
            /// </summary>
            /// <value>
            /// The currency.
            /// </value>
            public string Currency { get; set; }
            /// <summary>
            /// Gets or sets the count.
            /// </summary>
            /// <value>
            /// The count.
            /// </value>
            public int Count { get; set; }
            /// <summary>
            /// Gets or sets the total.
            /// </summary>
            /// <value>
            /// The total.
            /// </value>
            public decimal Total { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="Totals"/> class.
            /// </summary>
            /// <param name="type">The type.</param>
            /// <param name="currency">The currency.</param>
            /// <param name="total">The total.</param>
            public Totals(TotalType type, string currency, decimal total)
            {
                Type = type;
                Currency = currency;
                Total = total;
                Count = 1;
            }
        }

        /// <summary>
        /// Record type
        /// </summary> 
        private enum RecordType
        {
            /// <summary>
            /// Chosen in WriteRecord from the movement amount: a positive amount is a credit, zero
            /// or negative is a reversal when IsReversal is true and a reject otherwise.
            /// </summary>
            Credits,
            Rejects,
            Reverse
        }

        /// <summary>
        /// Width every record is padded to. The transaction record fields add up to exactly 700
        /// (3+6+6+18+2+2+6+7+1+10+9+27+27+1+30+30+60+120+4+4+140+2+65+120); the total record is 98
        /// characters before padding. PadRight only pads, so it never shortens a longer line.
        /// </summary>
        private const int RECLENGTH = 700;
        /// <summary>
        /// The output
        /// </summary> 
        private readonly Stream output;
        /// <summary>
        /// The statement callbacks handler
        /// </summary> 
        private IStatementInfo cbStatementInfo;
        /// <summary>
        /// The converter callbacks handler
        /// </summary> 
        private IConverterCallbacks cbConverter;
        /// <summary>
        /// The movement details
        /// </summary> 
        private List<MovementAndMovementDetails> movDetailsList = null;
        /// <summary>
        /// The import last movement details
        /// </summary>  
        private MovementAndMovementDetails importLastMovDetails = null;
        /// <summary>
        /// The records to save
        /// </summary> 
        private List<string> records = null;
        /// <summary>
        /// The creation date
        /// </summary> 
        private DateTime creationDate;
        /// <summary>
        /// The movement
        /// </summary>
        private Movement curMov;
        /// <summary>
        /// The account statement
        /// </summary> 
        private AccountStatement accSta;
        /// <summary>
        /// The totals
        /// </summary> 
        private List<Totals> totalList = null;
        /// <summary>
        /// The customer number
        /// </summary>
        private string customerNr = string.Empty;

        // ##### Public
        // #############

        public Dd1Writer(Stream output, IStatementInfo cb, IConverterCallbacks cbConverter)
        {
            // Nothing is written to the stream until EndOfFile; WriteFile then rewinds it, so it
            // has to support seeking.
            this.output = output;
            cbStatementInfo = cb;
            this.cbConverter = cbConverter;

            // The lists start empty; the callbacks fill movDetailsList, and WriteRecord fills
            // records and totalList.
            movDetailsList = new List<MovementAndMovementDetails>();
            records = new List<string>();
            // Default creation date, replaced when the Document callback runs.
            creationDate = DateTime.Now;
            totalList = new List<Totals>();
        }

        // ##### Private
        // #############

        /// <summary>
        /// Writes the file.
        /// </summary>
        private void WriteFile()
        {
            // check callbacks
            if (cbConverter == null)
            {
                // Without converter callbacks no customer number or payment prefix can be read, so
                // nothing is written and the stream is left as it is.
                return;
            }

            // check if there any movement details
            if (!movDetailsList.Any())
            {
                // No Movement callback arrived, so there is nothing to write.
                return;
            }

            foreach (var tmpMovDetaillist in movDetailsList)
            {
                curMov = tmpMovDetaillist.Movement;

                // All transaction details of the group are flattened into one list so FileChecker
                // judges the whole movement at once; details with null TrxDetails add nothing.
                List<TransactionDetails> trxDetList = new List<TransactionDetails>();

                foreach (var tmpMovDet in tmpMovDetaillist.MovementDetails)
                {
                    if (tmpMovDet.TrxDetails != null)
                    {
                        tmpMovDet.TrxDetails.ForEach(x => { trxDetList.Add(x); });
                    }
                }

                int countTrx = 0;

                // A group rejected by HasG11Data produces neither transaction records nor a total
                // record.
                if (FileChecker.HasG11Data(trxDetList, this.cbConverter.GetPrefixPmntInf()))
                {
                    foreach (var movDet in tmpMovDetaillist.MovementDetails)
                    {
                        // A batch's declared NumberOfTrx takes precedence over the number of
                        // listed transactions. Example: a detail with NumberOfTrx 5 and 2 listed
                        // transactions adds 5; one with no batch count and 3 transactions adds 3.
                        if (movDet.BatchInfo != null && movDet.BatchInfo.NumberOfTrx != null)
                        {
                            countTrx += movDet.BatchInfo.NumberOfTrx.Value;
                        }
                        else if (movDet.TrxDetails != null)
                        {
                            // A detail without transactions adds nothing to the count, as it adds
                            // nothing when trxDetList is built.
                            countTrx += movDet.TrxDetails.Count();
                        }
                        // Records are written for every listed transaction whichever count was
                        // used above, so countTrx can differ from the number of records written.
                        if (movDet.TrxDetails != null)
                        {
                            movDet.TrxDetails.ForEach(x => { WriteRecord(x, tmpMovDetaillist.Movement); });
                        }
                    }
                    // Called after the group's transaction records, so the totals it reads cover
                    // exactly this group; it then clears totalList for the next group.
                    WriteTotalRecord(tmpMovDetaillist.Movement, countTrx);
                }
            }

            // When every group was skipped, the stream receives nothing and is not rewound.
            if (records.Any())
            {
                // Encoding.Default depends on the platform and decides how non-ASCII characters in
                // names, addresses and text are encoded.
                var fStream = new NoCloseStreamWriter(output, Encoding.Default); // StreamWriter
                foreach (var rec in records)
                {
                    // Each record ends with CRLF, whatever the platform's newline.
                    fStream.Write(String.Format("{0}\r\n", rec));
                }
                // Flushing pushes the buffered text into output before it is rewound; the writer
                // itself is not disposed here.
                fStream.Flush();
                // Rewinds output so a caller can read the file from its start; Seek throws
                // NotSupportedException on a stream that cannot seek.
                output.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Builds one 700-character transaction record for trxDet, appends it to records and adds
        /// its amounts to totalList. It throws on a missing value date, booking date, references,
        /// EndToEndId, debitor, debitor account, debitor name or customer number, and on a debitor
        /// account that is not a postal account. accSta must already be set, or reading its account
        /// throws. An exception stops WriteFile before anything reaches the stream.
        /// </summary>
        private void WriteRecord(TransactionDetails trxDet, Movement mov)
        {
            StringBuilder sb = new StringBuilder();

            // Fields left empty are later written as zeros or blanks. debitorCurrency is not
            // assigned in this method, so every total is added under the same currency string.
            string endToEndId = string.Empty;
            string prefixInstructionId = string.Empty;
            string instructionId = string.Empty;
            string debitorAccount = string.Empty;
            string debitorCurrency = string.Empty;
            RecordType recType = RecordType.Credits;
            decimal trxAmount = 0.0M;
            decimal chrgAmount = 0.0M;

            // get the valuta date
            if (mov.ValueDate == null)
            {
                throw new Exception("Valuta date can not be null");
            }
            var valutaDate = mov.ValueDate.Value;

            // get the booking date
            if (mov.BookingDate == null)
            {
                // The booking date only has to be present; its value is not written into the
                // record.
                throw new Exception("Booking date can not be null");
            }

            // if the given accepted date differs from booking date, use the given
            DateTime useValueDate;
            // The transaction's AcceptedAt takes precedence over the movement's value date when it
            // is present.
            if (trxDet.RelDates == null || trxDet.RelDates.AcceptedAt == null)
            {
                // none is given. Use the valuta date
                useValueDate = valutaDate;
            }
            else
            {
                useValueDate = trxDet.RelDates.AcceptedAt.Value;
            }

            recType = RecordType.Credits;
            // Zero does not count as a credit: a movement amount of 0 gives a reject, or a
            // reversal when IsReversal is true.
            if (mov.Amount <= 0)
            {
                // use instead the value due to current AR-1655
                if (mov.IsReversal != null && mov.IsReversal.Value)
                {
                    recType = RecordType.Reverse;
                }
                else
                {
                    recType = RecordType.Rejects;
                }
            }

            // get references
            if (trxDet.References == null)
            {
                throw new Exception("References cannot be empty!");
            }

            // check EndToEndId
            if (trxDet.References.EndToEndId.IsNullOrWhiteSpace())
            {
                throw new Exception("EndToEndId cannot be empty!");
            }

            // check if the given EndToEndId is numeric
            if (trxDet.References.EndToEndId.IsNumeric())
            {
                // A non-numeric EndToEndId is accepted but not written, leaving its 27-character
                // field blank.
                endToEndId = trxDet.References.EndToEndId;
            }

            // check InstructionId
            if (!(trxDet.References.InstructionId.IsNullOrWhiteSpace()) && trxDet.References.InstructionId.Length >= 8 && trxDet.References.InstructionId.Substring(0, 8).IsNumeric())
            {
                // Example: InstructionId "12345678AB" gives prefix "12" and instruction id
                // "345678". An id shorter than 8 characters or with a non-numeric start leaves
                // both empty, later written as "00" and "000000".
                prefixInstructionId = trxDet.References.InstructionId.Substring(0, 2);
                instructionId = trxDet.References.InstructionId.Substring(2, 6);
            }

            // Container ID
            sb.Append("036");
            // value date
            sb.Append(useValueDate.ToString("yyMMdd"));
            // customer number
            customerNr = cbConverter.GetCustomerNumberByRsPid(mov.Reference);
            // The customer number is looked up per movement reference and kept in customerNr,
            // where the group's total record also reads it.
            if (string.IsNullOrEmpty(customerNr))
            {
                throw new Exception(string.Format("Configure the DD customer number for the reference '{0}'!", mov.Reference));
            }
            // Exactly six characters are required because this field is appended without padding
            // or truncation.
            if (customerNr.Length != 6)
            {
                throw new Exception(string.Format("The given DD customer number is not valid! Value: '{0}'", customerNr));
            }
            sb.Append(customerNr);
            // loss date
            sb.Append('0', 18);
            // prefix instruction id
            sb.Append(prefixInstructionId.PadLeft(2, '0'), 0, 2);
            // record identifier
            if (recType == RecordType.Credits)
            {
                // 82 marks a credit record and 85 both rejects and reversals; the reason code near
                // the end of the record tells those two apart.
                sb.Append("82");
            }
            else
            {
                sb.Append("85");
            }
            // instruction id
            sb.Append(instructionId.PadLeft(6, '0'), 0, 6);
            // sequence number load
            sb.Append('0', 7);
            sb.Append(' ');
            // debit
            trxAmount = Math.Abs((decimal)trxDet.Amount); // amount of transaction
            // Math.Abs drops the sign, so the direction is carried by the record type only. Append
            // with start 0 and a count takes the first characters of the padded text; padding
            // first guarantees at least that many, so Append does not throw. Example: text "1250"
            // becomes "0000001250".
            sb.Append(trxAmount.ToStringInCents().PadLeft(10, '0'), 0, 10);

            // Debitor party and account are required; a missing one stops the whole file with an
            // exception.
            if (trxDet.RelatedParties == null || trxDet.RelatedParties.Debitor == null)
            {
                throw new Exception("Debitor cannot be empty!");
            }
            if (trxDet.RelatedParties.DebitorAccount == null)
            {
                throw new Exception("Debitor account cannot be empty!");
            }

            #region check if debitor account is a postal account and build it
            // check other
            if (trxDet.RelatedParties.DebitorAccount.Other != null && !(trxDet.RelatedParties.DebitorAccount.Other.Id.IsNullOrWhiteSpace()))
            {
                // A non-blank Other.Id takes precedence over the IBAN and is written as given,
                // once it passes the postal account check.
                debitorAccount = trxDet.RelatedParties.DebitorAccount.Other.Id;

                // check if postal account
                if (!Account.IsValidPostalAccount(debitorAccount))
                {
                    throw new Exception(String.Format("Debitor account is not a valid postal account! Value: '{0}'", debitorAccount));
                }

                // postal account
                sb.Append(debitorAccount.PadRight(9), 0, 9);
            }
            else if (trxDet.RelatedParties.DebitorAccount.IBAN.IsNullOrWhiteSpace())
            {
                // With neither a non-blank Other.Id nor an IBAN there is no account to write.
                throw new Exception("Debitor account cannot be empty!");
            }
            else
            {
                // get account from iban and check if is a valid postal account
                debitorAccount = trxDet.RelatedParties.DebitorAccount.IBAN;

                // check if postal account
                if (!Account.IsIBANSwissPostalAccount(debitorAccount))
                {
                    // The IBAN has to pass IsIBANSwissPostalAccount. Its account number, with
                    // leading zeros removed, is then checked again as a postal account and written
                    // left-aligned in 9 characters.
                    throw new Exception(String.Format("Debitor account is not a valid postal account! Value: '{0}'", debitorAccount));
                }

                // get postal account
                var tmpDebitorAccount = Account.GetIBANData(debitorAccount, false).AccountNumber.TrimStart('0');

                // check if postal account
                if (!Account.IsValidPostalAccount(tmpDebitorAccount))
                {
                    throw new Exception(String.Format("Debitor account is not a valid postal account! Value: '{0}'", tmpDebitorAccount));
                }

                // postal account
                sb.Append(tmpDebitorAccount.PadRight(9), 0, 9);
            }


            #endregion
            // payment reference
            sb.Append(' ', 27);
            // The 27 blanks before this are the payment reference field, always left empty; only a
            // numeric EndToEndId appears here, left-aligned and cut to 27 characters.
            sb.Append(endToEndId.PadRight(27), 0, 27);
            sb.Append(' ');
            // debitor
            if (trxDet.RelatedParties.Debitor.Name.IsNullOrWhiteSpace())
            {
                throw new Exception("Debitor name cannot be empty!");
            }

            // debitor name
            sb.Append(trxDet.RelatedParties.Debitor.Name.PadRight(30), 0, 30);
            // further debitor name
            if (trxDet.RelatedParties.Debitor.Name.Length > 35)
            {
                // Only the characters after position 35 go here, so a name of 31 to 35 characters
                // loses its tail: 30 fit in the first field and none reach this one. The rest is
                // cut to 30 characters.
                sb.Append(trxDet.RelatedParties.Debitor.Name.Substring(35).Trim().PadRight(30), 0, 30);
            }
            else
            {
                sb.Append(' ', 30);
            }
            // street
            if (trxDet.RelatedParties.Debitor.Address == null)
            {
                // A missing address writes 60 blanks, the combined width of street, postal code
                // and city (30+6+24).
                sb.Append(' ', 60);
            }
            else
            {
                // A missing Street, Zip or City is written as blanks.
                sb.Append((trxDet.RelatedParties.Debitor.Address.Street ?? string.Empty).PadRight(30), 0, 30);
                // postal code
                sb.Append((trxDet.RelatedParties.Debitor.Address.Zip ?? string.Empty).PadRight(6), 0, 6);
                // city
                sb.Append((trxDet.RelatedParties.Debitor.Address.City ?? string.Empty).PadRight(24), 0, 24);
            }
            sb.Append(' ', 120);

            // fee (from RsTrx = Commissions)
            chrgAmount = GetCharges(trxDet.Charges);
            // A zero charge writes "0000" and adds nothing to the Fee total, so no Fee entry
            // exists when no transaction has charges.
            if (chrgAmount == 0.0M)
            {
                sb.Append('0', 4);
            }
            else
            {
                // The charge field is 4 characters wide, left-padded with zeros; the Fee total
                // receives the same absolute amount.
                sb.Append(chrgAmount.ToStringInCents().PadLeft(4, '0'), 0, 4);
                AddToTotal(TotalType.Fee, debitorCurrency, chrgAmount);
            }

            sb.Append(' ', 4);

            // text
            if (trxDet.PaymentReason == null)
            {
                sb.Append(' ', 140);
            }
            else if (trxDet.PaymentReason.GetType() == typeof(PaymentInformationUnstructured))
            {
                // GetType is compared exactly, so a subclass of PaymentInformationUnstructured
                // takes the blank branch; the text is cut to 140 characters.
                sb.Append(((PaymentInformationUnstructured)trxDet.PaymentReason).Value.PadRight(140), 0, 140);
            }
            else
            {
                sb.Append(' ', 140);
            }

            // reason of rejects
            if (recType == RecordType.Credits)
            {
                // Reason code 00 is a credit, 03 a reject and 02 a reversal; exactly one of the
                // three branches matches.
                sb.Append("00");
            }

            if (recType == RecordType.Rejects)
            {
                sb.Append("03");
            }
            if (recType == RecordType.Reverse)
            {
                sb.Append("02");
            }

            sb.Append(' ', 65);
            // account owner
            if (accSta.Acc == null || accSta.Acc.Owner == null)
            {
                // With no account or no owner, the 120-character owner block is blank.
                sb.Append(' ', 120);
            }
            else
            {
                // owner name
                sb.Append(accSta.Acc.Owner.Name.PadRight(30), 0, 30);
                // further owner name
                sb.Append(' ', 30);

                // street
                if (accSta.Acc.Owner.Address == null)
                {
                    sb.Append(' ', 60);
                }
                else
                {
                    sb.Append((accSta.Acc.Owner.Address.Street ?? string.Empty).PadRight(30), 0, 30);
                    // postal code
                    sb.Append((accSta.Acc.Owner.Address.Zip ?? string.Empty).PadRight(6), 0, 6);
                    // city
                    sb.Append((accSta.Acc.Owner.Address.City ?? string.Empty).PadRight(24), 0, 24);
                }
            }

            // calculate totals
            switch (recType)
            {
                // Credits feed the Credits total; rejects and reversals share the Rejects total,
                // so the total record reports them together.
                case RecordType.Credits:
                    AddToTotal(TotalType.Credits, debitorCurrency, trxAmount);
                    break;
                case RecordType.Rejects:
                case RecordType.Reverse:
                    AddToTotal(TotalType.Rejects, debitorCurrency, trxAmount);
                    break;
            }

            // The record is added only after every field was built, so an exception leaves no
            // partial record in records.
            records.Add(sb.ToString().PadRight(RECLENGTH));
        }

        /// <summary>
        /// Appends the closing record of one movement group: header fields with the creation date
        /// and the customer number of the last transaction record, then the Credits, Rejects and
        /// Fee units built from totalList. It clears totalList afterwards, so the next group starts
        /// from zero.
        /// </summary>
        private void WriteTotalRecord(Movement mov, int trxCount)
        {
            StringBuilder sb = new StringBuilder();

            // Container ID
            sb.Append("036");
            // creation date
            sb.Append(creationDate.ToString("yyMMdd"));
            // customer number
            sb.Append(customerNr);
            // loss date
            sb.Append('0', 18);
            // record identifier
            sb.Append("00");
            // 00 and 98 take the positions of the prefix and record identifier in a transaction
            // record, with 999999 in place of the instruction id.
            sb.Append("98");
            // end to end id
            sb.Append("999999");
            // sequence number load
            sb.Append('0', 7);

            // The order Credits, Rejects, Fee fixes the layout: 21 + 21 + 6 characters after a
            // 50-character header, 98 in all when customerNr has six characters.
            WriteTotalCurrencyUnit(sb, mov, TotalType.Credits);
            WriteTotalCurrencyUnit(sb, mov, TotalType.Rejects);
            WriteTotalCurrencyUnit(sb, mov, TotalType.Fee);

            // Clearing the totals here keeps each total record limited to its own group's
            // transactions.
            totalList = new List<Totals>();

            records.Add(sb.ToString().PadRight(RECLENGTH));

            totalList = new List<Totals>();
        }

        /// <summary>
        /// Appends one summary unit for type from its totalList entry. Credits and Rejects write
        /// "01", a 6-digit count and a 13-digit amount; Fee writes only a 6-digit amount. Without
        /// an entry, the count and amount are zeros. Example: two credits whose total text is
        /// "45000" append "01" + "000002" + "0000000045000".
        /// </summary>
        private void WriteTotalCurrencyUnit(StringBuilder sb, Movement mov, TotalType type)
        {
            var currencyText = "01";
            var countTrx = string.Empty;
            var totalAmouunt = "".PadLeft(13, '0');

            // AddToTotal keeps at most one entry per type, so the first match is the only one.
            var t = totalList.Where(x => x.Type == type).FirstOrDefault();

            if (type == TotalType.Fee)
            {
                totalAmouunt = "".PadLeft(6, '0');
                countTrx = string.Empty;
                currencyText = string.Empty;
                if (t != null)
                {
                    totalAmouunt = t.Total.ToStringInCents().PadLeft(6, '0');
                }
            }
            else
            {
                totalAmouunt = "".PadLeft(13, '0');
                countTrx = "".PadLeft(6, '0');
                if (t != null)
                {
                    currencyText = "01"; // currency is ignored
                    totalAmouunt = t.Total.ToStringInCents().PadLeft(13, '0');
                    countTrx = t.Count.ToString().PadLeft(6, '0');
                }
            }

            //Gesamtbetrag Best.konto (Credit, Rejects, Reverse) 0201 + Anzahl Trx + Total Betrag
            sb.Append(currencyText);
            sb.Append(countTrx);
            sb.Append(totalAmouunt);
        }

        // ##### Callbacks
        // #############

        public void Document(StatementDocument d, byte[] header, byte[] trailer)
        {
            // A CreatedAt equal to DateTime.MinValue is treated as not given.
            if (d.CreatedAt != DateTime.MinValue)
            {
                creationDate = d.CreatedAt;
            }
            else
            {
                // ISO 20022 should always provide creationdatetime --> fall back to datetime.now
                creationDate = DateTime.Now;
            }
        }

        public void Statement(AccountStatement sta, byte[] data)
        {
            // Each statement-type callback replaces accSta, so every record uses the owner from
            // the last one received.
            accSta = sta;
        }

        public void AccountReport(AccountStatement rpt, byte[] data)
        {
            accSta = rpt;
        }

        public void CreditDebitNotification(AccountStatement n, byte[] data)
        {
            accSta = n;
        }

        // ##### Callbacks: Movement
        // #############

        public void Movement(Movement mov, byte[] data)
        {
            // Each movement opens a new group, which receives the MovementDetails calls that
            // follow it.
            importLastMovDetails = new MovementAndMovementDetails()
            {
                MovementDetails = new List<MovementDetails>(),
                Movement = mov
            };
            movDetailsList.Add(importLastMovDetails);
        }

        // ##### Callbacks: MovementDetails
        // #############

        public void MovementDetails(MovementDetails det, byte[] data)
        {
            // Details attach to the most recent movement; a call before any Movement finds
            // importLastMovDetails null and throws NullReferenceException.
            importLastMovDetails.MovementDetails.Add(det);
        }

        public void EndOfFile(List<Error> errorList = null)
        {
            // All output happens here; the earlier callbacks only collect data.
            WriteFile();
        }

        public int BcNrFromSwift(string swift)
        {
            // Returns 0 for any input.
            return 0;
        }

        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            // Returns null for any reference and extensions.
            return null;
        }

        // ##### Private
        // #############

        private void AddToTotal(TotalType type, string currency, decimal amount)
        {
            // Adds amount to the single entry for type, creating it with Count 1 on first use.
            // Example: credits of 10 and then 5 give Count 2 and Total 15. A later amount whose
            // currency string differs from the entry's throws. A null list is recreated first, so
            // the first amount can always be stored.
            if (totalList == null)
            {
                totalList = new List<Totals>();
            }

            var t = totalList.Where(x => x.Type == type).FirstOrDefault();
            if (t == null)
            {
                t = new Totals(type, currency, amount);
                totalList.Add(t);
            }
            else
            {
                if (t.Currency != currency)
                {
                    throw new Exception("Different currencies are not allowed!");
                }
                t.Count++;
                t.Total += amount;
            }

        }

        /// <summary>
        /// Sums the amounts of all records in all charges and returns the absolute value. Example:
        /// records of -1.20 and -0.30 give -1.50, returned as 1.50. A null or empty list returns 0.
        /// </summary>
        private decimal GetCharges(List<ChargesInformation> chrgs)
        {
            if (chrgs == null || !chrgs.Any())
            {
                return 0.0M;
            }

            var chrgsAmount = 0.0M;

            foreach (var c in chrgs)
            {
                foreach (var r in c.Records)
                {
                    chrgsAmount += r.Amount;
                }
            }

            return Math.Abs(chrgsAmount);
        }
    }
}
