/*
 * Turns ISO 20022 statement callbacks into a fixed-width text file of 100-character records.
 * Movement and MovementDetails calls collect each movement with its details in arrival order.
 * EndOfFile runs WriteFile, which, for each movement that passes the G11 check, emits one detail
 * record per transaction and then one total record. WriteRecord fills totalList and customerNr;
 * WriteTotalRecord reads both and then clears totalList, so totals are per movement and the two
 * must run in that order. The finished lines are written to the output stream with CRLF endings,
 * and the stream is rewound to its start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.Converter;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Iso20022 = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    public class Dd1WriterIsr : IWriter, IStatementCallbacks
    {
        /// <summary>
        /// Every detail and total record is right-padded to this width. The detail fields add up to
        /// exactly 100 characters and the total fields to 99, so total records end with one space.
        /// </summary>
        private const int RECLENGTH = 100;
        /// <summary>
        /// This class never closes the stream. WriteFile rewinds it after writing, so it must
        /// support seeking.
        /// </summary>
        private readonly System.IO.Stream output;
        /// <summary>
        /// Holds one entry per Movement callback, in arrival order. WriteFile walks it at end of
        /// file.
        /// </summary>
        private List<MovementAndMovementDetails> movDetailsList;
        /// <summary>
        /// The group that MovementDetails appends to; it is null until the first Movement call.
        /// </summary>
        private MovementAndMovementDetails importLastMovDetails;
        private List<string> records;
        /// <summary>
        /// Starts as the construction time; Document replaces it, and it fills the date field of
        /// each total record.
        /// </summary>
        private DateTime creationDate;
        private AccountStatement accSta;
        private IStatementInfo cbStatementInfo;
        private IConverterCallbacks cbConverter;
        private Iso20022.Movement curMov;
        /// <summary>
        /// Set by each WriteRecord call from the movement reference and reused by the next
        /// WriteTotalRecord.
        /// </summary>
        private string customerNr = string.Empty;
        /// <summary>
        /// Running totals for the current movement, with at most one entry per TotalType. It is
        /// replaced by a new list after each total record.
        /// </summary>
        private List<Totals> totalList;

        private class MovementAndMovementDetails
        {
            public Iso20022.Movement Movement { get; set; }

            public List<Iso20022.MovementDetails> MovementDetails { get; set; }
        }

        private class Totals
        {
            public TotalType Type { get; set; }

            public string Currency { get; set; }
            /// <summary>
            /// Starts at 1 because a Totals is only created for the first amount added.
            /// </summary>
            public int Count { get; set; }

            public decimal Total { get; set; }

            public Totals(TotalType type, string currency, decimal total)
            {
                this.Type = type;
                this.Currency = currency;
                this.Total = total;
                this.Count = 1;
            }
        }

        public Dd1WriterIsr(System.IO.Stream output, IStatementInfo cb , IConverterCallbacks cbConverter)
        {
            this.output = output;
            this.cbStatementInfo = cb;
            this.cbConverter = cbConverter;
            movDetailsList = new List<MovementAndMovementDetails>();
            records = new List<string>();
            creationDate = DateTime.Now;
            this.totalList = new List<Totals>();
        }

        private void WriteFile()
        {
            // Without the converter, no customer number or G11 prefix can be looked up, so nothing
            // is written and the stream is left untouched.
            if (cbConverter == null)
            {
                return;
            }
            if (!movDetailsList.Any())
            {
                return;
            }
            foreach (MovementAndMovementDetails t in movDetailsList)
            {
                curMov = t.Movement;
                // Gathers the transactions of all details of this movement for the G11 check,
                // skipping details without transactions.
                var trxDetList = new List<Iso20022.TransactionDetails>();

                foreach (Iso20022.MovementDetails det in t.MovementDetails)
                {
                    if (det.TrxDetails != null)
                    {
                        det.TrxDetails.ForEach(x => trxDetList.Add(x));
                    }
                }

                var count = 0;
                //G11 prüfen: falls nicht vorhanden keine Daten dieses Movements schreiben
                if (FileChecker.HasG11Data(trxDetList, cbConverter.GetPrefixPmntInf()))
                {
                    foreach (Iso20022.MovementDetails det in t.MovementDetails)
                    {
                        // A batch's declared NumberOfTrx takes precedence over counting its listed
                        // transactions; e.g. a batch declaring 5 with 3 listed adds 5.
                        if (det.BatchInfo != null && det.BatchInfo.NumberOfTrx.HasValue)
                        {
                            count += det.BatchInfo.NumberOfTrx.Value;
                        }
                        else if (det.TrxDetails != null)
                        {
                            count += det.TrxDetails.Count();
                        }
                        if (det.TrxDetails != null)
                        {
                            // Each transaction becomes one detail record and adds its amount and
                            // fee to totalList.
                            det.TrxDetails.ForEach(x => WriteRecord(x, t.Movement));
                        }
                    }
                    //write total record
                    WriteTotalRecord(t.Movement, count);
                }
            }

            // If no movement passed the G11 check, the stream receives nothing and is not rewound.
            if (!records.Any())
            {
                return;
            }

            // Encoding.Default is the platform default encoding, so the bytes written for
            // non-ASCII characters depend on the runtime.
            var writer = new NoCloseStreamWriter(output, Encoding.Default);
            foreach (string line in records)
            {
                writer.Write(string.Format("{0}\r\n", line));
            }
            writer.Flush();
            // A stream that cannot seek makes this call throw NotSupportedException after the data
            // has already been written.
            output.Seek(0, System.IO.SeekOrigin.Begin);
        }

        /// <summary>
        /// Classifies a detail record. Rejects and Reverse both use record type 085 and both feed
        /// the Rejects total.
        /// </summary>
        enum RecordType
        {
            Credits,
            Rejects,
            Reverse
        }

        /// <summary>
        /// Keys of totalList. Fee collects charges from records of every type.
        /// </summary>
        public enum TotalType
        {
            Credits,
            Rejects,
            Reverse,
            Fee
        }

        /// <summary>
        /// Builds one detail record: record type, customer number, segment, reference, amount,
        /// debtor postal account, three dates, status code, storno, BC number and fee. Missing
        /// dates, references, EndToEndId, debtor or debtor account, or a customer number that is
        /// not configured or not 6 characters, all throw. The throw aborts the whole file, because
        /// lines reach the stream only after every movement is processed.
        /// </summary>
        private void WriteRecord(Iso20022.TransactionDetails trxDet, Iso20022.Movement mov)
        {

            string oldIban = string.Empty;
            var sb = new StringBuilder();
            string valuedate;
            var bcNr = string.Empty;
            string belegNr = string.Empty;
            string postalAccount= string.Empty;
            string storno = string.Empty;
            var type = RecordType.Credits;
            decimal amount = 0.0M;
            string remittanceInformation = string.Empty;

            if (!mov.ValueDate.HasValue)
            {
                throw new Exception("Valuta date can not be null");
            }
            valuedate = mov.ValueDate.Value.ToString("yyMMdd");
            if (!mov.BookingDate.HasValue)
            {
                throw new Exception("Booking date can not be null");
            }
            string bookingDate = mov.BookingDate.Value.ToString("yyMMdd");

            string accepteddate;
            // The accepted date falls back to the movement's value date when the transaction
            // carries none.
            if (trxDet.RelDates == null || !trxDet.RelDates.AcceptedAt.HasValue)
            {
                accepteddate = valuedate;
            }
            else
            {
                accepteddate = trxDet.RelDates.AcceptedAt.Value.ToString("yyMMdd");
            }

            type = RecordType.Credits;
            // A movement amount of zero or less is a reject unless IsReversal is true; zero
            // therefore counts as a reject.
            if (mov.Amount <= 0)
            {
                if (mov.IsReversal.HasValue && mov.IsReversal.Value)
                {
                    type = RecordType.Reverse;
                }
                else
                {
                    type = RecordType.Rejects;
                }
            }

            if (trxDet.References == null)
            {
                throw new Exception("References cannot be empty!");
            }

            if (trxDet.References.EndToEndId.IsNullOrWhiteSpace())
            {
                throw new Exception("EndToEndId cannot be empty!");
            }

            string belegnummer = string.Empty;
            // Only an EndToEndId that IsNumeric accepts is written as the reference; otherwise the
            // 27-character field stays blank.
            if (trxDet.References.EndToEndId.IsNumeric())
            {
                belegnummer = trxDet.References.EndToEndId;
            }

            // Process InstructionId (StructuredTransactionRefere)
            if (!trxDet.References.InstructionId.IsNullOrWhiteSpace() && trxDet.References.InstructionId.Length >= 8 && trxDet.References.InstructionId.Substring(0, 8).IsNumeric())
            {
                bcNr = trxDet.References.InstructionId.Substring(0, 2);
                storno = trxDet.References.InstructionId.Substring(2, 6);
            }

            if (type == RecordType.Credits)
            {
                sb.Append("082");
            }
            else
            {
                sb.Append("085");
            }

            // Looked up per transaction; the value stays in customerNr for the following total
            // record.
            customerNr = cbConverter.GetCustomerNumberByRsPid(mov.Reference);

            if (string.IsNullOrEmpty(customerNr))
            {
                throw new Exception(string.Format("Configure the DD customer number for the reference '{0}'!", mov.Reference));
            }

            if (customerNr.Length != 6)
            {
                throw new Exception(string.Format("The given DD customer number is not valid! Value: '{0}'", customerNr));
            }

            sb.Append(customerNr);

            // Segmentnummer
            sb.Append('0', 3);

            // Files-Reference
            sb.Append(belegnummer.PadRight(27), 0, 27);

            // Amount.Value throws if the transaction has no amount. The absolute value goes to
            // both the record and the totals, while the direction is carried by the record type
            // and status code.
            amount = Math.Abs(trxDet.Amount.Value);
            remittanceInformation = Math.Abs(trxDet.Amount.Value).ToStringInCents();
            // Right-aligned and zero-padded to 10 characters; e.g. an amount formatted as 12550
            // becomes 0000012550.
            sb.Append(remittanceInformation.PadLeft(10, '0'), 0, 10);

            //debitor IBAN/PK-accountnr
            if (trxDet.RelatedParties == null || trxDet.RelatedParties.Debitor == null)
            {
                throw new Exception("Debitor cannot be empty!");
            }

            if (trxDet.RelatedParties.DebitorAccount == null)
            {
                throw new Exception("Debitor account cannot be empty!");
            }

            // A non-empty Other.Id is validated and used directly as the postal account. Otherwise
            // the IBAN must be a Swiss postal IBAN, and its account number is used instead.
            if (trxDet.RelatedParties.DebitorAccount.Other != null && !trxDet.RelatedParties.DebitorAccount.Other.Id.IsNullOrWhiteSpace())
            {
                postalAccount = trxDet.RelatedParties.DebitorAccount.Other.Id;
                if (!Account.IsValidPostalAccount(postalAccount))
                {
                    throw new Exception(string.Format("Debitor account is not a valid postal account! Value: '{0}'", postalAccount));
                }

                sb.Append(postalAccount.PadRight(9), 0, 9);
            }
            else
            {
                if (trxDet.RelatedParties.DebitorAccount.IBAN.IsNullOrWhiteSpace())
                {
                    throw new Exception("Debitor account cannot be empty!");
                }
                oldIban = trxDet.RelatedParties.DebitorAccount.IBAN;
                if (!Account.IsIBANSwissPostalAccount(oldIban))
                {
                    throw new Exception(string.Format("Debitor account is not a valid postal account! Value: '{0}'", oldIban));
                }
                // Leading zeros are stripped before validation; e.g. an account number part
                // 000012345678 becomes 12345678, then padded to 9.
                var transformedPostalAccount = Account.GetIBANData(oldIban, false).AccountNumber.TrimStart( new char[] { '0' });
                if (!Account.IsValidPostalAccount(transformedPostalAccount))
                {
                    throw new Exception(string.Format("Debitor account is not a valid postal account! Value: '{0}'", transformedPostalAccount));
                }

                sb.Append(transformedPostalAccount.PadRight(9), 0, 9);
            }

            sb.Append('0');

            // The accepted, value and booking dates follow in that order, as six-character yyMMdd
            // each.
            sb.Append(accepteddate);
            sb.Append(valuedate); // value date debit
            sb.Append(bookingDate); //settlementday bank == manual credit
            sb.Append('0', 9);//SWIFT BIC Debitor optional

            // Status code: 00 for a credit, 03 for a reject, 02 for a reversal.
            if (type == RecordType.Credits)
            {
                sb.Append("00");
            }
            if (type == RecordType.Rejects)
            {
                sb.Append("03");
            }
            if (type == RecordType.Reverse)
            {
                sb.Append("02");
            }

            // Storno is written before the BC number, the reverse of their order inside
            // InstructionId.
            sb.Append(storno.PadLeft(6, '0'), 0, 6);
            sb.Append(bcNr.PadLeft(2, '0'), 0, 2);

            // A zero fee writes 0000 and is left out of the Fee total, so that total only counts
            // transactions that carried charges.
            decimal fee = GetCharges(trxDet.Charges);
            if (fee == 0)
            {
                sb.Append('0', 4);
            }
            else
            {
                string remittanceInfo = fee.ToStringInCents();
                sb.Append(remittanceInfo.PadLeft(4, '0'), 0, 4);

                AddToTotal(TotalType.Fee, belegNr, fee);
            }

            if (type == RecordType.Credits)
            {
                AddToTotal(TotalType.Credits, belegNr, amount);
            }
            else if (type == RecordType.Rejects || type == RecordType.Reverse)
            {
                // Reversals are accumulated with rejects, so the total record reports them
                // together.
                AddToTotal(TotalType.Rejects, belegNr, amount);
            }

            // The fields add up to 3+6+3+27+10+9+1+18+9+2+6+2+4 = 100 characters, so this padding
            // adds nothing to a detail record.
            records.Add(sb.ToString().PadRight(RECLENGTH));
        }

        void WriteTotalRecord(Iso20022.Movement mov, int trxCount)
        {
            // Uses totalList and the customerNr left by this movement's detail records, so it must
            // run right after them.
            var sb = new StringBuilder();
            sb.Append("098");
            sb.Append(customerNr);
            sb.Append('0', 3); // segment nr
            // Twenty-seven nines fill the field that detail records use for the EndToEndId
            // reference.
            sb.Append('9', 27);

            //write currency block
            WriteTotalCurrencyUnit(sb, mov, TotalType.Credits);
            // After the 39-character prefix come credits (24), creation date (6), fees (6) and
            // rejects (24), which gives 99 characters.
            sb.Append(this.creationDate.ToString("yyMMdd"));
            WriteTotalCurrencyUnit(sb, mov, TotalType.Fee);
            WriteTotalCurrencyUnit(sb, mov, TotalType.Rejects);

            // Padded with one trailing space to 100. The list reset that follows keeps this
            // movement's totals out of the next one.
            records.Add(sb.ToString().PadRight(RECLENGTH));
            //reset list
            this.totalList = new List<Totals>();
        }

        /// <summary>
        /// Appends one totals unit. For Fee, this is a 6-digit amount with no count; for other
        /// types, a 12-digit amount followed by a 12-digit count. For example, a credits total
        /// formatted as 150000 with count 3 gives 000000150000000000000003. Missing totals give all
        /// zeros. PadLeft never truncates, so a wider value lengthens the record beyond RECLENGTH.
        /// </summary>
        void WriteTotalCurrencyUnit(StringBuilder sb, Iso20022.Movement mov, TotalType type)
        {
            string countStr = string.Empty;
            string amountStr = string.Empty;

            var totals = this.totalList
                .Where(x => x.Type == type)
                .FirstOrDefault();

            if (type == TotalType.Fee)
            {
                amountStr = "".PadLeft(6, '0');
                countStr = string.Empty;

                if (totals != null)
                    amountStr = totals.Total.ToStringInCents().PadLeft(6, '0');
            }
            else
            {
                amountStr = "".PadLeft(12, '0');
                countStr = "".PadLeft(12, '0');

                if (totals != null)
                {
                    amountStr = totals.Total.ToStringInCents().PadLeft(12, '0');
                    countStr = totals.Count.ToString().PadLeft(12, '0');
                }
            }

            sb.Append(amountStr);
            sb.Append(countStr);
        }



        public void Document(Iso20022.StatementDocument d, byte[] header, byte[] trailer)
        {
            // A CreatedAt equal to DateTime.MinValue is replaced by the current time.
            if (DateTime.MinValue != d.CreatedAt)
            {
                this.creationDate = d.CreatedAt;
            }
            else
            {
                this.creationDate = DateTime.Now;
            }
        }

        public void Statement(AccountStatement sta, byte[] data)
        {
            // Statement, AccountReport and CreditDebitNotification all overwrite accSta, so the
            // last one received is kept.
            this.accSta = sta;
        }

        public void AccountReport(Iso20022.AccountStatement rpt, byte[] data)
        {
            this.accSta = rpt;
        }

        public void CreditDebitNotification(Iso20022.AccountStatement n, byte[] data)
        {
            this.accSta = (Iso20022.AccountStatement)n;
        }

        public void Movement(Iso20022.Movement mov, byte[] data)
        {
            // Each movement opens a new group that later MovementDetails calls append to.
            importLastMovDetails = new MovementAndMovementDetails()
            {
                MovementDetails = new List<Iso20022.MovementDetails>(),
                Movement = mov
            };
            this.movDetailsList.Add(importLastMovDetails);
        }

        public void MovementDetails(Iso20022.MovementDetails det, byte[] data)
        {
            // Movement must have been called first; otherwise importLastMovDetails is null and
            // this throws NullReferenceException.
            this.importLastMovDetails.MovementDetails.Add(det);
        }

        public void EndOfFile(List<Error> errorList = null)
        {
            // All output is produced here; nothing is written to the stream before EndOfFile.
            this.WriteFile();
        }

        public int BcNrFromSwift(string swift)
        {
            return 0;
        }

        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            return null;
        }

        /// <summary>
        /// Keeps one running Totals per type. The first amount creates it with Count 1, and later
        /// amounts increment Count and add to Total; e.g. credits of 10 and 5 give Count 2 and
        /// Total 15. A later amount of the same type with a different currency string throws.
        /// </summary>
        private void AddToTotal(TotalType type, string currency, decimal amount)
        {
            if (totalList == null)
                totalList = new List<Totals>();

            var cur = this.totalList.Where(x => x.Type == type)
                .FirstOrDefault();

            if (cur == null)
            {
                cur = new Totals(type, currency, amount);
                this.totalList.Add(cur);
            }
            else
            {
                if (cur.Currency != currency)
                {
                    throw new Exception("Different currencies are not allowed!");
                }

                cur.Count++;
                cur.Total = cur.Total + amount;
            }
        }

        /// <summary>
        /// Sums every charge record across all ChargesInformation entries and returns the absolute
        /// value of the sum; e.g. records of -2.50 and -1.00 give 3.50. Null or empty input gives
        /// 0.
        /// </summary>
        private decimal GetCharges(List<ChargesInformation> chrgs)
        {
            if (chrgs == null || !chrgs.Any())
            {
                return 0.0m;
            }

            decimal result = 0.0M;

            foreach (ChargesInformation chrg in chrgs)
            {
                foreach (ChargesRecord sub in chrg.Records)
                {
                    result += sub.Amount;
                }
            }

            return Math.Abs(result);
        }
    }
}
