/*
 * Turns a stream of statement callbacks into a text file of fixed-width 200-character records.
 * Movement and MovementDetails calls group transaction details by movement. EndOfFile then runs
 * WriteFile. For each movement whose details pass FileChecker.HasG11Data, WriteFile writes one
 * detail record per transaction through WriteRecord, followed by one total record through
 * WriteTotalRecord. WriteRecord adds per-type sums to totalList through AddToTotal and sets
 * customerNr; WriteTotalRecord reads both and then empties totalList, so each total covers one
 * movement. Records stay in memory and are written to the output stream in one pass, after which
 * the stream is rewound to its start.
 */
using Sellaza.Welletro.DocumentHandler.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.Converter;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;
using Sellaza.Welletro.DocumentHandler.Statements;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// Callers must deliver Movement before any MovementDetails, because MovementDetails adds to
    /// the group that the last Movement call created. Nothing reaches the output stream until
    /// EndOfFile.
    /// </summary>
    public class Dd2WriterIsr : IWriter, IStatementCallbacks
    {
        /// <summary>
        /// Keys of the running totals. Each value has at most one Totals entry in totalList at a
        /// time, and WriteTotalRecord writes them in the order Credits, Rejects, Reverse, Fee.
        /// </summary>
        public enum TotalType
        {
            Credits,
            Rejects,
            Reverse,
            Fee
        }

        /// <summary>
        /// Kind of detail record, chosen in WriteRecord from the movement. A positive Amount gives
        /// Credits; a zero or negative Amount gives Reverse when IsReversal is true and Rejects
        /// otherwise.
        /// </summary>
        enum RecordType
        {
            Credits,
            Rejects,
            Reverse
        }

        private const int RECLENGTH = 200; // Record Length for Isr-R
        private readonly Stream output;
        private IStatementInfo cbStatementInfo;
        private IConverterCallbacks cbConverter;
        /// <summary>
        /// One entry per Movement callback, in arrival order. WriteFile walks this list to build
        /// the records.
        /// </summary>
        private List<MovementAndMovementDetails> movDetailsList;
        /// <summary>
        /// The group that MovementDetails adds to. It stays null until the first Movement call.
        /// </summary>
        private MovementAndMovementDetails importLastMovDetails;
        /// <summary>
        /// Finished lines, each padded to RECLENGTH, held until WriteFile writes them all at once.
        /// </summary>
        private List<string> records;
        /// <summary>
        /// Printed in every total record. It starts as the current time and is replaced in Document
        /// by the document's creation time when that is set.
        /// </summary>
        private DateTime creationDate;
        private Movement curMov;
        private AccountStatement accSta;
        /// <summary>
        /// Sums for the movement being written. AddToTotal fills it, and WriteTotalRecord replaces
        /// it with an empty list.
        /// </summary>
        private List<Totals> totalList;
        /// <summary>
        /// Set by every WriteRecord call and reused by WriteTotalRecord, so a total record carries
        /// the customer number of the last detail record written before it.
        /// </summary>
        private string customerNr = string.Empty;

        // Private class
        private class MovementAndMovementDetails
        {
            public Movement Movement { get; set; }
            public List<MovementDetails> MovementDetails { get; set; }

            public MovementAndMovementDetails() { }
        }

        /// <summary>
        /// Running count and sum for one TotalType. The currency of the first amount is kept, and
        /// AddToTotal rejects any other currency.
        /// </summary>
        private class Totals
        {
            public TotalType Type { get; set; }
            public string Currency { get; set; }
            public int Count { get; set; }
            public decimal Total { get; set; }

            /// <summary>
            /// Count starts at 1 because an entry is only created when the first amount of its type
            /// arrives.
            /// </summary>
            public Totals(TotalType type, string currency, decimal total)
            {
                this.Type = type;
                this.Currency = currency;
                this.Total = total;
                Count = 1;
            }
        }

        /// <summary>
        /// Write Writer Class for DD2 ISR (DD-For Giro)
        /// </summary>
        /// <param name="output"></param>
        /// <param name="cb"></param>
        /// <param name="cbConverter"></param>
        public Dd2WriterIsr(Stream output, IStatementInfo cb, IConverterCallbacks cbConverter)
        {
            this.output = output;
            cbStatementInfo = cb;
            this.cbConverter = cbConverter;
            movDetailsList = new List<MovementAndMovementDetails>();
            records = new List<string>();
            creationDate = DateTime.Now;
            totalList = new List<Totals>();
        }

        /// <summary>
        /// Does nothing when there is no converter or no movement. A movement that fails the G11
        /// check produces neither detail records nor a total record.
        /// </summary>
        private void WriteFile()
        {
            if (cbConverter == null)
                return;

            if (!movDetailsList.Any())
                return;

            foreach (var list in movDetailsList)
            {
                curMov = list.Movement;
                // All transaction details of the movement are gathered first because HasG11Data
                // judges the whole set, together with the converter's payment-information prefix.
                // Details whose TrxDetails is null add nothing.
                List<TransactionDetails> trxDetList = new List<TransactionDetails>();
                int trxCount;

                foreach (var details in list.MovementDetails)
                {
                    if (details.TrxDetails != null)
                        details.TrxDetails.ForEach(x => trxDetList.Add(x));
                }

                trxCount = 0;

                // Messages nur verarbeiten wenn sie für den PeltaraG11 sind
                if (FileChecker.HasG11Data(trxDetList, cbConverter.GetPrefixPmntInf()))
                {
                    foreach (var sndMmbId in list.MovementDetails)
                    {
                        if (sndMmbId.BatchInfo != null && sndMmbId.BatchInfo.NumberOfTrx.HasValue)
                            trxCount += sndMmbId.BatchInfo.NumberOfTrx.Value;
                        else
                            trxCount += sndMmbId.TrxDetails?.Count() ?? 0;

                        // Detail records follow the order of the details and their transactions,
                        // so the total record written next sums exactly these lines.
                        sndMmbId.TrxDetails?.ForEach(x => WriteRecord(x, list.Movement));
                    }

                    // The total is written right after its detail lines and clears totalList,
                    // which keeps amounts from one movement out of the next total.
                    WriteTotalRecord(list.Movement, trxCount);
                }
            }

            // Write Records into output stream
            if (records.Any())
            {
                // Lines end with CR LF and use the platform default encoding. When no record was
                // produced, the stream is left untouched.
                StreamWriter sw = new NoCloseStreamWriter(output, Encoding.Default);
                foreach (var line in records)
                {
                    sw.Write(string.Format("{0}\r\n", line));
                }
                sw.Flush();
                // Rewinding leaves the stream at the first record for the caller to read, so the
                // output stream must support seeking.
                output.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Builds one detail line for a transaction within its movement. It throws when the value
        /// date, booking date, references, EndToEndId, debtor, debtor account or customer number is
        /// missing or invalid. Records are written only after every movement is processed, so one
        /// such exception leaves the stream unwritten. With three-letter currencies the fields fill
        /// 168 characters before the line is padded to 200.
        /// </summary>
        private void WriteRecord(TransactionDetails trxDet, Movement mov)
        {
            StringBuilder sb = new StringBuilder();
            string postalCustomerNumber = string.Empty;
            string postalCheckDigit = string.Empty;
            string isrRef = string.Empty;
            string postalAccount = string.Empty;
            string creditCurrency = string.Empty;
            RecordType rt = RecordType.Credits;
            decimal amount = 0;
            string is_currency = string.Empty;

            if (!mov.ValueDate.HasValue)
                throw new Exception("Valuta date can not be null");
            DateTime a_Wertst = mov.ValueDate.Value;

            if (!mov.BookingDate.HasValue)
                throw new Exception("Booking date can not be null");
            DateTime a_Valuedate = mov.BookingDate.Value;

            // The first date field uses the transaction's accepted-at time when it is present and
            // falls back to the movement's value date.
            DateTime a_Created = (trxDet.RelDates != null && trxDet.RelDates.AcceptedAt.HasValue) ? trxDet.RelDates.AcceptedAt.Value : a_Wertst;

            // Dectect type of movement
            rt = RecordType.Credits;
            if (mov.Amount <= 0)
            {
                if (mov.IsReversal.HasValue && mov.IsReversal.Value == true)
                {
                    rt = RecordType.Reverse;
                }
                else
                {
                    rt = RecordType.Rejects;
                }
            }

            if (trxDet.References == null)
                throw new Exception("References cannot be empty!");

            // A non-numeric EndToEndId is accepted but leaves isrRef empty, so the reference field
            // becomes 27 spaces.
            if (trxDet.References.EndToEndId.IsNullOrWhiteSpace())
                throw new Exception("EndToEndId cannot be empty!");
            else if (trxDet.References.EndToEndId.IsNumeric())
                isrRef = trxDet.References.EndToEndId;

            if (!trxDet.References.InstructionId.IsNullOrWhiteSpace())
            {
                // Only an InstructionId whose first eight characters pass IsNumeric is split. For
                // "12345678AB" the fields get "12" and "345678". Otherwise both stay empty and are
                // later written as "00" and "000000".
                if (trxDet.References.InstructionId.Length >= 8 && trxDet.References.InstructionId.Substring(0, 8).IsNumeric())
                {
                    postalCustomerNumber = trxDet.References.InstructionId.Substring(0, 2);
                    postalCheckDigit = trxDet.References.InstructionId.Substring(2, 6);
                }
            }

            if (rt == RecordType.Credits)
            {    // 0 = Credits
                // The record starts with a three-character type: "081" for credits, and "084" for
                // both rejects and reversals.
                sb.Append("081");
            }
            else
            {
                sb.Append("084");
            }
            sb.Append(' ', 2);

            sb.Append("1");
            // The customer number is looked up by the movement reference. It must be exactly six
            // characters, which keeps every later column in place.
            customerNr = cbConverter.GetCustomerNumberByRsPid(mov.Reference);

            if (string.IsNullOrEmpty(customerNr))
            {
                throw new Exception(string.Format("Configure the DD customer number for the reference '{0}'!", mov.Reference));
            }
            else if (customerNr.Length != 6)
            {
                throw new Exception(string.Format("The given DD customer number is not valid! Value: '{0}'", customerNr));
            }

            sb.Append(customerNr);
            sb.Append(' ', 3);

            // Padding and then taking 27 characters makes the field exactly 27 wide and cuts off
            // anything longer.
            sb.Append(isrRef.PadRight(27), 0, 27);

            // A transaction currency is used only if it is CHF or EUR. Any other value is replaced
            // by the movement's currency.
            if ((trxDet.Currency == "CHF") || (trxDet.Currency == "EUR"))
            {
                is_currency = trxDet.Currency;
            }
            else
            {
                is_currency = mov.Currency;
            }

            sb.Append(is_currency);
            // The sign is dropped, and the record type codes carry the direction instead. Amount
            // must have a value, because reading Value on an empty nullable throws.
            amount = Math.Abs(trxDet.Amount.Value);

            // The cents text is zero-padded to 12 characters. A longer value keeps only its first
            // 12 characters.
            sb.Append(amount.ToStringInCents().PadLeft(12, '0'), 0, 12);
            if (!trxDet.References.ServicerReference.IsNullOrWhiteSpace())
            {
                // Hyphens and spaces are removed before the reference is fitted into 35
                // characters. For example, "AB-12 34" becomes "AB1234" followed by 29 spaces.
                string pfsRef = trxDet.References.ServicerReference;
                pfsRef = pfsRef.Replace("-", "");
                pfsRef = pfsRef.Replace(" ", "");
                sb.Append(pfsRef.PadRight(35), 0, 35);
            }
            else
            {
                sb.Append(' ', 35);
            }

            // Dates are written as yyyyMMdd in this order: accepted-at date, value date, booking
            // date.
            sb.Append(a_Created.ToString("yyyyMMdd"));
            sb.Append(a_Wertst.ToString("yyyyMMdd"));
            sb.Append(a_Valuedate.ToString("yyyyMMdd"));
            sb.Append(' ', 3);

            // Read Payer Account-Nr and Post-Bank-Identification-Nr.        
            if (trxDet.RelatedParties?.Debitor == null)
                throw new Exception("Debitor cannot be empty!");

            if (trxDet.RelatedParties.DebitorAccount == null)
                throw new Exception("Debitor account cannot be empty!");

            // An account from Other.Id goes into the 9-character field and is then cleared, so the
            // trailing 21-character field stays blank. An IBAN leaves the 9-character field blank
            // and is written in the trailing field instead.
            if (trxDet.RelatedParties.DebitorAccount.Other != null && !trxDet.RelatedParties.DebitorAccount.Other.Id.IsNullOrWhiteSpace())
            {
                postalAccount = trxDet.RelatedParties.DebitorAccount.Other.Id;
                if (!Account.IsValidPostalAccount(postalAccount))
                {
                    throw new Exception(string.Format("Debitor account is not a valid postal account! Value: '{0}'", postalAccount));
                }

                sb.Append(postalAccount.PadRight(9), 0, 9);
                postalAccount = string.Empty;
            }
            else
            {
                if (trxDet.RelatedParties.DebitorAccount.IBAN.IsNullOrWhiteSpace())
                    throw new Exception("Debitor account cannot be empty!");

                // Convert IBAN to post account
                postalAccount = trxDet.RelatedParties.DebitorAccount.IBAN;
                if (!Account.IsIBANSwissPostalAccount(postalAccount))
                {
                    throw new Exception(string.Format("Debitor account is not a valid postal account! Value: '{0}'", postalAccount));
                }

                sb.Append(' ', 9);
            }

            // Second type code: "00" for credits, "03" for rejects, "02" for reversals. Exactly
            // one applies, because rt holds one of the three values.
            if (rt == RecordType.Credits)
                sb.Append("00");

            if (rt == RecordType.Rejects)
                sb.Append("03");

            if (rt == RecordType.Reverse)
                sb.Append("02");

            sb.Append(postalCustomerNumber.PadLeft(2, '0'), 0, 2);
            sb.Append(postalCheckDigit.PadLeft(6, '0'), 0, 6);

            sb.Append(is_currency);

            // Zero charges are written as "000000" and are not added to the Fee total, so the Fee
            // count covers only transactions that carry charges.
            decimal charges = GetCharges(trxDet.Charges);

            if (charges == 0)
            {
                sb.Append('0', 6);
            }
            else
            {
                sb.Append(charges.ToStringInCents().PadLeft(6, '0'), 0, 6);
                AddToTotal(TotalType.Fee, is_currency, charges);
            }

            if (postalAccount.IsNullOrWhiteSpace())
                sb.Append(' ', 21);
            else
                sb.Append(postalAccount.PadRight(21), 0, 21);

            // add to total
            switch (rt)
            {
                case RecordType.Credits:
                    AddToTotal(TotalType.Credits, is_currency, amount);
                    break;

                case RecordType.Rejects:
                    AddToTotal(TotalType.Rejects, is_currency, amount);
                    break;

                case RecordType.Reverse:
                    AddToTotal(TotalType.Reverse, is_currency, amount);
                    break;
            }

            records.Add(sb.ToString().PadRight(RECLENGTH));
        }

        /// <summary>
        /// Create total record
        /// </summary>
        /// <param name="mov"></param>
        /// <param name="trxCount"></param>
        private void WriteTotalRecord(Movement mov, int trxCount)
        {
            // Builds the "097" total line. It uses the detail prefix with the current customerNr
            // and 27 nines in place of a reference. Then come the Credits unit, the creation date,
            // the Rejects and Reverse units, three spaces and the Fee unit, and the line is padded
            // to RECLENGTH.
            StringBuilder sb = new StringBuilder();
            sb.Append("097");
            sb.Append(' ', 2);

            sb.Append("1");
            sb.Append(customerNr);
            sb.Append(' ', 3);
            sb.Append('9', 27);

            WriteTotalCurrencyUnit(sb, mov, TotalType.Credits);
            sb.Append(creationDate.ToString("yyyyMMdd"));
            WriteTotalCurrencyUnit(sb, mov, TotalType.Rejects);
            WriteTotalCurrencyUnit(sb, mov, TotalType.Reverse);
            sb.Append(' ', 3);
            WriteTotalCurrencyUnit(sb, mov, TotalType.Fee);
            records.Add(sb.ToString().PadRight(RECLENGTH));

            // Reset Total - needed for file generation
            totalList = new List<Totals>();
        }

        /// <summary>
        /// Appends one currency, amount and count unit for a type. Without a total, the amount and
        /// count are zeros and the movement's currency is used. Rejects and Reverse units always
        /// get an empty currency. A Fee unit has an 11-character amount and no count; for example,
        /// fees of 1.50 and 2.00 give the currency and then the cents text of 3.50, zero-padded to
        /// 11.
        /// </summary>
        private void WriteTotalCurrencyUnit(StringBuilder sb, Movement mov, TotalType type)
        {
            string currency = mov.Currency;
            string count = string.Empty;
            string amount = "";
            Totals total = null;

            // The lookup is by type only. AddToTotal keeps at most one entry per type, so
            // FirstOrDefault finds the single match.
            total = totalList.Where(x => x.Type == type).FirstOrDefault();
            if (type == TotalType.Fee)
            {
                amount = "".PadLeft(11, '0');
                count = string.Empty;
                if (total != null)
                {
                    currency = total.Currency;
                    amount = total.Total.ToStringInCents().PadLeft(11, '0');
                }
            }
            else
            {
                amount = "".PadLeft(12, '0');
                count = "".PadLeft(12, '0');
                if (total != null)
                {
                    currency = total.Currency;
                    amount = total.Total.ToStringInCents().PadLeft(12, '0');
                    count = total.Count.ToString().PadLeft(12, '0');
                }
                if (type != TotalType.Credits)
                    currency = string.Empty;
            }

            sb.Append(currency);
            sb.Append(amount);
            sb.Append(count);
        }

        #region IWriter Members

        /// <summary>
        /// Called when a new camt.054.x Document is available.
        /// </summary>
        /// <param name="d">The statement document</param>
        /// <param name="header">The header of the original raw message</param>
        /// <param name="trailer">The trailer of the original raw message</param>
        public void Document(StatementDocument d, byte[] header, byte[] trailer)
        {
            // hier den Erstellzeitpunkt behandeln
            if (d.CreatedAt != DateTime.MinValue)
                creationDate = d.CreatedAt;
            else
                creationDate = DateTime.Now;
        }

        /// <summary>
        /// Called when a new camt.053.x Statement is available.
        /// </summary>
        /// <param name="sta">The camt.053.x statement</param>
        /// <param name="data">The orignal raw message from the SWIFT server</param>
        public void Statement(AccountStatement sta, byte[] data)
        {
            accSta = sta;
        }

        /// <summary>
        /// Called when a new camt.052.x Account Report is available.
        /// </summary>
        /// <param name="rpt">The camt.052.x Account Report</param>
        /// <param name="data">The orignal raw message from the SWIFT server</param>
        public void AccountReport(AccountStatement rpt, byte[] data)
        {
            accSta = rpt;
        }

        /// <summary>
        /// Called when a new camt.054.x CreditDebitNotification is available.
        /// </summary>
        /// <param name="n">The camt.054.x Creditdebit notification</param>
        /// <param name="data">The orignal raw message from the SWIFT server</param>
        public void CreditDebitNotification(AccountStatement n, byte[] data)
        {
            accSta = n;
        }

        /// <summary>
        /// Called when a bookkeeping entry is delivered
        /// </summary>
        /// <param name="mov">The details about the bookkeeping entry</param>
        /// <param name="data">The orignal raw message from the SWIFT server</param>
        public void Movement(Movement mov, byte[] data)
        {
            // Neue Movement Liste
            importLastMovDetails = new MovementAndMovementDetails()
            {
                MovementDetails = new List<MovementDetails>(),
                Movement = mov
            };
            // Each Movement opens a new group, and MovementDetails calls attach to it until the
            // next Movement arrives.
            movDetailsList.Add(importLastMovDetails);
        }

        /// <summary>
        /// Called when a camt053-Entry Details are delivered
        /// </summary>
        /// <param name="det"></param>
        /// <param name="data"></param>
        public void MovementDetails(MovementDetails det, byte[] data)
        {
            // If no Movement has been received yet, importLastMovDetails is null and this line
            // throws a NullReferenceException.
            importLastMovDetails.MovementDetails.Add(det);
        }

        public void EndOfFile(List<Error> errorList = null)
        {
            // The whole output is produced here, in the only call that writes to the stream.
            WriteFile();
        }

        /// <summary>
        /// Returns the BcNr for a Swift Address.
        /// </summary>
        /// <param name="swift"></param>
        /// <returns></returns>
        public int BcNrFromSwift(string swift)
        {
            return 0; // not needed
        }

        /// <summary>
        /// Search for Image
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="extensions"></param>
        /// <returns></returns>
        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            return null; // not needed
        }

        #endregion

        /// <summary>
        /// Keeps one Totals entry per type. The first amount creates the entry with Count 1. Later
        /// amounts must have the same currency and raise Count and Total; for example, credits of
        /// 10 and 5 in CHF give Count 2 and Total 15.
        /// </summary>
        private void AddToTotal(TotalType type, string currency, decimal amount)
        {
            if (totalList == null)
                totalList = new List<Totals>();

            var total = totalList.Where(x => x.Type == type).FirstOrDefault();

            if (total == null)
            {
                total = new Totals(type, currency, amount);
                totalList.Add(total);
            }
            else
            {
                // Within one movement, all amounts of a type must share the currency of the first
                // one. The entry is created again after each total record.
                if (total.Currency != currency)
                    throw new Exception("Different currencies are not allowed!");

                total.Count++;
                total.Total += amount;
            }
        }

        /// <summary>
        /// Sums every record amount across all charge entries and returns the absolute value of
        /// that sum. For example, records of 1.50 and -2.00 give 0.50. Null or empty input gives 0.
        /// </summary>
        private decimal GetCharges(List<ChargesInformation> chrgs)
        {
            if (chrgs == null) return 0;
            if (!chrgs.Any()) return 0;

            decimal amount = 0;
            foreach (var c in chrgs)
            {
                foreach (var r in c.Records)
                {
                    amount += r.Amount;
                }
            }
            return Math.Abs(amount);
        }
    }
}
