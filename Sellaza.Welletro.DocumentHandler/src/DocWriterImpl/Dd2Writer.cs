/*
 * Turns parsed account-statement data into fixed-width 700-character direct-debit records.
 * Statement callbacks arrive in order: Document sets the creation date, Statement, AccountReport
 * or CreditDebitNotification stores the account statement, Movement opens an entry and
 * MovementDetails attaches details to it. EndOfFile then builds one record per transaction detail
 * and one total record per qualifying movement, and writes all records to the output stream.
 * Running totals and the customer number are shared fields: the detail records fill them and the
 * movement's total record reads them.
 */
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Converter;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl 
{
    public class Dd2Writer : IWriter, IStatementCallbacks 
    {
        #region Variables
        /// <summary>
        /// Target stream. It is written only when at least one record exists and is then rewound to
        /// position 0, so it must support seeking.
        /// </summary>
        private readonly Stream output;
        private IStatementInfo cbStatementInfo;
        private IConverterCallbacks cbConverter;
        /// <summary>
        /// Holds one entry per Movement callback, in arrival order.
        /// </summary>
        private List<MovementAndMovementDetails> movDetailsList;
        /// <summary>
        /// The entry most recently opened by Movement. MovementDetails appends to it, so a Movement
        /// call must come first.
        /// </summary>
        private MovementAndMovementDetails importLastMovDetails;
        private List<string> records;
        /// <summary>
        /// Defaults to the current time and is replaced by Document. Only the total record's date
        /// field uses it.
        /// </summary>
        private DateTime creationDate;
        private Movement curMov;
        /// <summary>
        /// Set by the last statement, report or notification callback. WriteRecord reads the owner
        /// from it, so one of these must run before EndOfFile.
        /// </summary>
        private AccountStatement accSta;
        /// <summary>
        /// Per-type running counts and sums for the current movement. WriteTotalRecord empties it,
        /// so totals never carry over to the next movement.
        /// </summary>
        private List<Totals> totalList;
        /// <summary>
        /// Set by each WriteRecord call and reused unchanged in the following total record header.
        /// </summary>
        private string customerNr = string.Empty;
        /// <summary>
        /// Detail records come to exactly 700 characters when every currency code has three
        /// letters. Total records are shorter and are padded with blanks.
        /// </summary>
        private const int RECLENGTH = 700;
        #endregion

        #region Enumeration type
        /// <summary>
        /// Chosen per record from the movement: a positive amount gives Credits, zero or negative
        /// gives Rejects, and Reverse when the movement is also flagged as a reversal.
        /// </summary>
        private enum RecordType { Credits, Rejects, Reverse }

        /// <summary>
        /// Adds Fee to the record types so that charges get their own total.
        /// </summary>
        public enum TotalType { Credits, Rejects, Reverse, Fee }
        #endregion

        #region Inner classes
        /// <summary>
        /// Pairs a movement with every detail received after it and before the next movement.
        /// </summary>
        private class MovementAndMovementDetails
        {
            public Movement Movement { get; set; }
            public List<MovementDetails> MovementDetails { get; set; }
        }

        /// <summary>
        /// Count and sum for one total type. One currency is allowed per type.
        /// </summary>
        private class Totals
        {
            public TotalType Type { get; set; }
            public string Currency { get; set; }
            public int Count { get; set; }
            public decimal Total { get; set; }

            public Totals(TotalType type, string currency, decimal total)
            {
                Type = type;
                Currency = currency;
                Total = total;
                // Starts at 1 because an instance is created only when its first amount arrives.
                Count = 1;
            }
        }
        #endregion

        #region Constructor
        public Dd2Writer(Stream output, IStatementInfo cb, IConverterCallbacks cbConverter)
        {
            this.output = output;
            cbStatementInfo = cb;
            this.cbConverter = cbConverter;
            movDetailsList = new List<MovementAndMovementDetails>();
            records = new List<string>();
            creationDate = DateTime.Now;
            totalList = new List<Totals>();
        }
        #endregion

        /// <summary>
        /// Gives up without writing when there is no converter or no movement. For each movement
        /// whose combined transaction details pass the HasG11Data check, it writes a record per
        /// transaction and then a total record. Movements that fail the check are left out.
        /// </summary>
        private void WriteFile()
        {
            if (null == cbConverter)
                return;

            if (!movDetailsList.Any())
                return;

            foreach (var mvm in movDetailsList)
            {
                curMov = mvm.Movement;
                // All details' transactions are merged so the check sees the whole movement at
                // once.
                var trxDetList = new List<TransactionDetails>();
                foreach (var movDet in mvm.MovementDetails)
                {
                    if (movDet.TrxDetails != null)
                    {
                        movDet.TrxDetails.ForEach(x => trxDetList.Add(x));
                    }
                }

                int trxCount = 0;
                if (FileChecker.HasG11Data(trxDetList, cbConverter.GetPrefixPmntInf()))
                {
                    foreach (var movDet in mvm.MovementDetails)
                    {
                        // Each detail adds its batch count when one is given, otherwise its own
                        // transaction count. Example: one detail with NumberOfTrx 5 plus one
                        // without batch info but with 3 transactions gives 8.
                        if (movDet.BatchInfo != null && movDet.BatchInfo.NumberOfTrx.HasValue)
                            trxCount += movDet.BatchInfo.NumberOfTrx.Value;
                        else if (movDet.TrxDetails != null)
                            trxCount += movDet.TrxDetails.Count();
                        if (movDet.TrxDetails != null)
                            movDet.TrxDetails.ForEach(x => WriteRecord(x, mvm.Movement));
                    }

                    WriteTotalRecord(mvm.Movement, trxCount);
                }
            }
            
            if (records.Any())
            {
                // The writer is flushed but not disposed, and each record ends with CR LF.
                StreamWriter sw = new NoCloseStreamWriter(output, System.Text.Encoding.Default);
                foreach (var rec in records)
                {
                    sw.Write(string.Format("{0}\r\n", rec));
                }
                sw.Flush();
                // Rewinds so a caller can read the file from the start. This happens only when
                // records were written.
                output.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Builds one fixed-width record by appending fields in a strict order. The Append(string,
        /// start, count) calls take the first count characters of a padded value, so text fields
        /// are cut to their width. Missing dates, references, debtor data or customer number throw,
        /// and a throw stops the whole file. After the fields are built, the amount and any charges
        /// go into the per-type totals.
        /// </summary>
        private void WriteRecord(TransactionDetails trxDet, Movement mov)
        {
            var sb = new System.Text.StringBuilder();

            string typeCode = string.Empty;
            string coID = string.Empty;
            string coNr = string.Empty;
            string endToEndId = string.Empty;
            string account = string.Empty;
            RecordType os = RecordType.Credits;
            decimal amount;
            string currency = string.Empty;

            if (!mov.ValueDate.HasValue)
                throw new Exception("Valuta date can not be null");

            DateTime valueDate = mov.ValueDate.Value;

            if (!mov.BookingDate.HasValue)
                throw new Exception("Booking date can not be null");

            DateTime issueDate = mov.BookingDate.Value;

            // The reconciliation date is the transaction's acceptance date, or the value date when
            // none is given.
            DateTime reconDate;
            if (trxDet.RelDates != null && trxDet.RelDates.AcceptedAt != null)
                reconDate = trxDet.RelDates.AcceptedAt.Value;
            else
                reconDate = valueDate;

            // Determine record type
            os = RecordType.Credits;
            if (mov.Amount <= 0)
            {
                os = RecordType.Rejects;
                if (mov.IsReversal != null && mov.IsReversal.Value)
                    os = RecordType.Reverse;
            }

            if (trxDet.References == null)
                throw new Exception("References cannot be empty!");
            if (trxDet.References.EndToEndId == null || trxDet.References.EndToEndId.IsNullOrWhiteSpace())
                throw new Exception("EndToEndId cannot be empty!");
            // A non-numeric EndToEndId is accepted but written as blanks.
            if (trxDet.References.EndToEndId.IsNumeric())
                endToEndId = trxDet.References.EndToEndId;

            if (trxDet.References.InstructionId != null &&
                !trxDet.References.InstructionId.IsNullOrWhiteSpace() &&
                trxDet.References.InstructionId.Length >= 8 &&
                trxDet.References.InstructionId.Substring(0, 8).IsNumeric())
            {
                // When the first eight characters are digits, they split 2 and 6. Example:
                // "12345678AB" gives coNr "12" and coID "345678". Otherwise both fields are
                // written as zeros.
                coNr = trxDet.References.InstructionId.Substring(0, 2);
                coID = trxDet.References.InstructionId.Substring(2, 6);
            }

            sb.Append("036");
            sb.Append(reconDate.ToString("yyMMdd"));
            
            //We need the customer number
            // We have to resolve it using the Account reference
            customerNr = cbConverter.GetCustomerNumberByRsPid(mov.Reference);
            // The customer number is resolved again for every record from the movement reference
            // and must be exactly six characters.
            if (string.IsNullOrEmpty(customerNr))
                throw new Exception(string.Format("Configure the DD customer number for the reference '{0}'!", mov.Reference));
            if (customerNr.Length != 6)
                throw new Exception(string.Format("The given DD customer number is not valid! Value: '{0}'", customerNr));

            sb.Append(customerNr);
            
            //18 positions zero-filled
            sb.Append('0', 18);
            sb.Append(coNr.PadLeft(2, '0'), 0, 2);
            // Transaction code 81 marks credits. Rejects and reversals both get 84.
            if (os == RecordType.Credits)
                sb.Append("81");
            else
                sb.Append("84");
            sb.Append(coID.PadLeft(6, '0'), 0, 6);
            sb.Append('0', 7);

            //Take currency from trxDet first, if it is not supported or not defined use from movement.
            if (trxDet.Currency == "CHF" || trxDet.Currency == "EUR")
                currency = trxDet.Currency;
            else
                currency = mov.Currency;

            sb.Append(currency);
            amount = Math.Abs(trxDet.Amount.Value);
            // The absolute amount in cents is zero-padded on the left. PadLeft never truncates,
            // and the Append then takes the first 13 characters.
            sb.Append(amount.ToStringInCents().PadLeft(13, '0'), 0, 13);

            sb.Append(' ', 6);

            if (trxDet.RelatedParties == null || trxDet.RelatedParties.Debitor == null)
                throw new Exception("Debitor cannot be empty!");
            if (trxDet.RelatedParties.DebitorAccount == null)
                throw new Exception("Debitor account cannot be empty!");

            // A postal account number goes into the 9-character field. Clearing account then
            // leaves the later 21-character IBAN field blank. Otherwise the IBAN must be a Swiss
            // postal IBAN; it leaves the 9-character field blank and fills the 21-character one.
            if (trxDet.RelatedParties.DebitorAccount.Other != null && !trxDet.RelatedParties.DebitorAccount.Other.Id.IsNullOrWhiteSpace())
            {
                account = trxDet.RelatedParties.DebitorAccount.Other.Id;
                if (!Account.IsValidPostalAccount(account))
                    throw new Exception(string.Format("Debitor account is not a valid postal account! Value: '{0}'", account));
                sb.Append(account.PadRight(9), 0, 9);
                account = string.Empty;
            }
            else
            {
                if (trxDet.RelatedParties.DebitorAccount.IBAN.IsNullOrWhiteSpace())
                    throw new Exception("Debitor account cannot be empty!");

                account = trxDet.RelatedParties.DebitorAccount.IBAN;
                if (!Account.IsIBANSwissPostalAccount(account))
                    throw new Exception(string.Format("Debitor account is not a valid postal account! Value: '{0}'", account));
                sb.Append(' ', 9);
            }
            sb.Append(' ', 6);
            sb.Append(endToEndId.PadRight(27), 0, 27);
            sb.Append(valueDate.ToString("yyyyMMdd"));
            sb.Append(issueDate.ToString("yyyyMMdd"));
            if (trxDet.RelatedParties.Debitor.Name.IsNullOrWhiteSpace())
                throw new Exception("Debitor name cannot be empty!");

            //Write name
            sb.Append(trxDet.RelatedParties.Debitor.Name.PadRight(35), 0, 35);
            // Names longer than 35 characters continue into a second 35-character field. The
            // remainder is trimmed and cut to 35 characters.
            if (trxDet.RelatedParties.Debitor.Name.Length > 35)
                sb.Append(trxDet.RelatedParties.Debitor.Name.Substring(35).Trim().PadRight(35), 0, 35);
            else
                sb.Append(' ', 35);
            //Write Address
            if (trxDet.RelatedParties.Debitor.Address == null)
            {
                sb.Append(' ', 70);
            }
            else
            {
                // A missing Street, Zip or City is written as blanks.
                sb.Append((trxDet.RelatedParties.Debitor.Address.Street ?? string.Empty).PadRight(35), 0, 35);
                sb.Append((trxDet.RelatedParties.Debitor.Address.Zip ?? string.Empty).PadRight(10), 0, 10);
                sb.Append((trxDet.RelatedParties.Debitor.Address.City ?? string.Empty).PadRight(25), 0, 25);
            }

            if (account.IsNullOrWhiteSpace())
                sb.Append(' ', 21);
            else
                sb.Append(account.PadRight(21), 0, 21);
            
            //76 positions blank
            sb.Append(' ', 76);

            //Optional fields
            if (!trxDet.References.ServicerReference.IsNullOrWhiteSpace())
            {
                // Hyphens and spaces are removed before the value is padded or cut to 35
                // characters.
                typeCode = trxDet.References.ServicerReference;   // if Servicer Reference is empty we leave it empty
                typeCode = typeCode.Replace("-", "");
                typeCode = typeCode.Replace(" ", "");

                sb.Append(typeCode.PadRight(35), 0, 35);
            }
            else
            {
                sb.Append(' ', 35);
            }

            // Only unstructured payment information is written. The exact type comparison also
            // blanks subclasses and structured references.
            if (trxDet.PaymentReason == null)
                sb.Append(' ', 140);
            else if (trxDet.PaymentReason.GetType() == typeof(PaymentInformationUnstructured))
                sb.Append(((PaymentInformationUnstructured)trxDet.PaymentReason).Value.PadRight(140), 0, 140);
            else
                sb.Append(' ', 140);

            // Status code: 00 for credits, 03 for rejects, 02 for reversals.
            if (os == RecordType.Credits)
                sb.Append("00");
            if (os == RecordType.Rejects)
                sb.Append("03");
            if (os == RecordType.Reverse)
                sb.Append("02");

            sb.Append(' ', 2);
            // The owner block is always 140 characters: name, 35 blanks, then street, zip and
            // city. It is all blanks when there is no account or owner.
            if (accSta.Acc == null || accSta.Acc.Owner == null)
            {
                sb.Append(' ', 140);
            }
            else
            {
                sb.Append(accSta.Acc.Owner.Name.PadRight(35), 0, 35);
                sb.Append(' ', 35);
                if (accSta.Acc.Owner.Address == null)
                {
                    sb.Append(' ', 70);
                }
                else
                {
                    sb.Append((accSta.Acc.Owner.Address.Street ?? string.Empty).PadRight(35), 0, 35);
                    sb.Append((accSta.Acc.Owner.Address.Zip ?? string.Empty).PadRight(10), 0, 10);
                    sb.Append((accSta.Acc.Owner.Address.City ?? string.Empty).PadRight(25), 0, 25);
                }
            }

            // Repeats the record currency chosen above for the charges field.
            sb.Append(currency);

            decimal charges = GetCharges(trxDet.Charges);
            // Zero charges give six zeros. Other charges are written in cents and added to the Fee
            // total in the record currency.
            if (charges == 0)
            {
                sb.Append('0', 6);
            }
            else
            {
                sb.Append(charges.ToStringInCents().PadLeft(6, '0'), 0, 6);

                AddToTotal(TotalType.Fee, currency, charges);
            }

            sb.Append(' ', 5);

            // Added last, so a currency conflict in AddToTotal throws before this record is
            // stored.
            switch (os)
            {
                case RecordType.Credits: AddToTotal(TotalType.Credits, currency, amount); break;
                case RecordType.Rejects: AddToTotal(TotalType.Rejects, currency, amount); break;
                case RecordType.Reverse: AddToTotal(TotalType.Reverse, currency, amount); break;
            }

            records.Add(sb.ToString().PadRight(RECLENGTH));
        }

        /// <summary>
        /// Writes the summary record after a movement's detail records. It uses the creation date
        /// instead of a reconciliation date, the customer number from the last detail record, type
        /// 97 and the fixed value 999999. Four currency units follow in the order credits, rejects,
        /// reversals, fees.
        /// </summary>
        private void WriteTotalRecord(Movement mov, int trxCount)
        {
            var sb = new System.Text.StringBuilder();

            sb.Append("036");
            sb.Append(creationDate.ToString("yyMMdd"));
            sb.Append(customerNr);
            sb.Append('0', 18);
            sb.Append("00");
            sb.Append("97");
            sb.Append("999999");
            sb.Append('0', 7);
            WriteTotalCurrencyUnit(sb, mov, TotalType.Credits);
            WriteTotalCurrencyUnit(sb, mov, TotalType.Rejects);
            WriteTotalCurrencyUnit(sb, mov, TotalType.Reverse);
            WriteTotalCurrencyUnit(sb, mov, TotalType.Fee);

            // Clearing the totals here means the next movement starts from zero.
            totalList = new List<Totals>();

            records.Add(sb.ToString().PadRight(RECLENGTH));

            totalList = new List<Totals>();
        }

        /// <summary>
        /// Appends currency, count and sum for one total type. A type with no entry gets the
        /// movement currency and zero values. Fees carry no count and an 11-digit sum; other types
        /// get a 6-digit count and a 13-digit sum. Example: two credits in CHF give "CHF" and
        /// "000002" followed by the summed amount in cents, padded to 13. PadLeft never cuts, so
        /// larger values widen the record.
        /// </summary>
        private void WriteTotalCurrencyUnit(System.Text.StringBuilder sb, Movement mov, TotalType type)
        {
            var currency = mov.Currency;
            var count = string.Empty;
            string sum = "";

            Totals t = null;

            t = totalList.Where(x => x.Type == type).FirstOrDefault();

            if (type == TotalType.Fee)
            {
                sum = "".PadLeft(11, '0');
                count = string.Empty;
                if (t != null)
                {
                    currency = t.Currency;
                    sum = t.Total.ToStringInCents().PadLeft(11, '0');
                }
            }
            else
            {
                sum = "".PadLeft(13, '0');
                count = "".PadLeft(6, '0');
                if (t != null)
                {
                    currency = t.Currency;
                    sum = t.Total.ToStringInCents().PadLeft(13, '0');
                    count = t.Count.ToString().PadLeft(6, '0');
                }
            }

            sb.Append(currency);
            sb.Append(count);
            sb.Append(sum);
        }

        public void Document(StatementDocument d, byte[] header, byte[] trailer)
        {
            // A CreatedAt left at DateTime.MinValue means none was given, so the current time is
            // used.
            if (!d.CreatedAt.Equals(DateTime.MinValue))
                creationDate = d.CreatedAt;
            else
                creationDate = DateTime.Now;
        }

        /// <summary>
        /// Each statement-type callback replaces accSta, so only the last one received supplies the
        /// owner data for every record.
        /// </summary>
        public void Statement(AccountStatement sta, byte[] data)
        {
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

        public void Movement(Movement mov, byte[] data)
        {
            // Each movement starts a new entry, and details received afterwards attach to it.
            importLastMovDetails = new MovementAndMovementDetails { MovementDetails = new List<MovementDetails>(), Movement = mov };
            movDetailsList.Add(importLastMovDetails);
        }

        public void MovementDetails(MovementDetails det, byte[] data)
        {
            // Throws if no Movement came before, because importLastMovDetails is still null.
            importLastMovDetails.MovementDetails.Add(det);
        }

        public void EndOfFile(List<Error> errorList = null)
        {
            // All records are built and written here, once all callbacks are done. The error list
            // is not used.
            WriteFile();
        }

        public int BcNrFromSwift(string swift)
        {
            // Not needed.
            return 0;
        }
        
        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            // Not needed.
            return null;
        }

        /// <summary>
        /// This Method adds up the total for all the currencies
        /// If the currency is other than provided it throws an exception
        /// This happens if there is a DD return in CHF the whole file will be dropped and exception will be created.
        /// It is not possible to handle DD returns in different currencies
        /// </summary>
        private void AddToTotal(TotalType type, string currency, decimal amount)
        {
            // WriteTotalRecord replaces the list instead of setting it to null, so this guard only
            // matters if the field is nulled elsewhere.
            if (totalList == null)
                totalList = new List<Totals>();

            Totals t = null;
            t = totalList.Where(x => x.Type == type).FirstOrDefault();
            // The first amount of a type fixes that type's currency with count 1. Later amounts
            // must match it. Example: a CHF credit followed by a EUR credit throws, while a EUR
            // reject would still be accepted.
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
        /// Adds up every record amount across all charge entries and returns the magnitude. A null
        /// or empty list gives 0. Example: records of -1.20 and -0.30 give 1.50.
        /// </summary>
        private decimal GetCharges(List<ChargesInformation> chrgs)
        {
            if (chrgs == null || !chrgs.Any())
                return 0;

            decimal retVal = default(decimal);
            foreach (var c in chrgs)
            {
                foreach (var r in c.Records)
                {
                    retVal += r.Amount;
                }
            }

            // Sign of the charges is managed by field [Credit/Debit indicator] 
            return Math.Abs(retVal);
        }
    }
}
