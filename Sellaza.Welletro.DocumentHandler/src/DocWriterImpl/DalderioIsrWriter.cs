/*
 * Collects a statement's movements and their details through the statement callbacks, then at end
 * of file turns qualifying movements into fixed-width text records and writes them to the output
 * stream. Movement opens a new group and MovementDetails appends to the most recent group, so each
 * details callback must come after its movement. Document sets the treatment date, and the
 * Statement, AccountReport and CreditDebitNotification callbacks set the account that decides the
 * PostFinance charge rules. For each movement, one detail record is written per transaction, then
 * a total record that reuses the customer number from the last detail record. Records are padded
 * to 126 characters, ended with CRLF, and the stream is rewound afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Sellaza.Welletro.DocumentHandler.Helper;

using Iso20022 = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// Writing DD statements the DALDERIO way
    /// </summary>
    public class DalderioIsrWriter : IWriter, IStatementCallbacks
    {
        /// <summary>
        /// Target width for every record. PadRight only adds spaces and never truncates; the detail
        /// record is 100 characters before padding and the total record is 87.
        /// </summary>
        const int recLengthIsrV3 = 126;

        /// <summary>
        /// After writing, the stream is sought back to position 0, so it must support seeking.
        /// </summary>
        private readonly Stream output;
        private IStatementInfo callback;

        /// <summary>
        /// One group per Movement callback, kept in arrival order; WriteIsrFile processes the
        /// groups in this order.
        /// </summary>
        private List<MovementAndMovementDetails> movDetailsList;
        /// <summary>
        /// The group that MovementDetails appends to. It is null until the first Movement call, so
        /// a details callback before any movement throws a NullReferenceException.
        /// </summary>
        private MovementAndMovementDetails importLastMovDetails;

        private List<string> records;
        /// <summary>
        /// Printed as yyMMdd in each total record. It defaults to construction time and is replaced
        /// by Document.
        /// </summary>
        private DateTime creationDate;
        /// <summary>
        /// The last statement, report or notification received. Only its account IBAN is read, to
        /// set isPostFinance.
        /// </summary>
        private AccountStatement accSta;
        /// <summary>
        /// The movement being written. WriteReleatedDates reads its dates, so WriteIsrFile must set
        /// it before calling WriteRecord.
        /// </summary>
        private Movement curMov;
        /// <summary>
        /// Set to true in WriteIsrFile before any record is built, because GetCharges reads it for
        /// both detail and total records.
        /// </summary>
        private bool isPostFinance;
        /// <summary>
        /// Each WriteRecord call overwrites this from the EndToEndId, and WriteTotalRecord reads
        /// it. A total record therefore carries the customer number of the last detail record
        /// written before it.
        /// </summary>
        private string customerNr = string.Empty;

        public DalderioIsrWriter(Stream output, IStatementInfo cb)
        {
            // Nothing is written at construction; all output happens when EndOfFile calls
            // WriteIsrFile.
            this.output = output;
            this.callback = cb;

            this.movDetailsList = new List<MovementAndMovementDetails>();
            this.records = new List<string>();
            this.creationDate = DateTime.Now;

            this.isPostFinance = false;
            this.customerNr = string.Empty;
        }

        /// <summary>
        /// Runs once, at end of file. Movements whose transactions fail HasDalderioIsrData are skipped
        /// as a whole, so they produce no detail and no total record. If none pass, nothing is
        /// written and the stream is left untouched.
        /// </summary>
        void WriteIsrFile()
        {
            if (!this.movDetailsList.Any())
                return; // nothing to do

            // The PostFinance decision depends on the account of the last statement callback and
            // applies to every movement in the file.
            if (this.accSta != null && this.accSta.Acc != null
                && this.accSta.Acc.IBAN != null && Account.IsIBANSwissPostalAccount(this.accSta.Acc.IBAN))
                this.isPostFinance = true;


            //schreibe alle payments in records Liste
            foreach (var movDetList in this.movDetailsList)
            {
                curMov = movDetList.Movement;

                // All transactions of all details of this movement are gathered so that the
                // qualification check covers the whole movement at once.
                List<TransactionDetails> trxDetList = new List<TransactionDetails>();
                foreach (MovementDetails movDet in movDetList.MovementDetails)
                {
                    if (movDet.TrxDetails != null)
                    {
                        movDet.TrxDetails.ForEach(x => trxDetList.Add(x));
                    }
                }

                int NumberOfTrx = 0;

                if (HasDalderioIsrData(trxDetList))
                {
                    foreach (MovementDetails movDet in movDetList.MovementDetails)
                    {
                        // A batch count takes precedence over counting transaction details.
                        // Example: one detail with BatchInfo.NumberOfTrx 5 and one with no batch
                        // count but 3 transaction details give 8.
                        if (movDet.BatchInfo != null && movDet.BatchInfo.NumberOfTrx.HasValue)
                            NumberOfTrx += movDet.BatchInfo.NumberOfTrx.Value;
                        else if (movDet.TrxDetails != null)
                            NumberOfTrx += movDet.TrxDetails.Count();

                        // Only details that pass the check are written here; details without
                        // transaction details write no detail record.
                        if (movDet.TrxDetails != null)
                            movDet.TrxDetails.ForEach(x => WriteRecord(x, movDetList.Movement));
                    }

                    // The total record comes right after the detail records of its movement. It
                    // picks up customerNr from the last WriteRecord call above.
                    WriteTotalRecord(movDetList.Movement, NumberOfTrx);
                }
            }

            // schreibe records in stream / file
            if (this.records.Any())
            {
                // Encoding.Default determines the byte encoding, and its code page depends on the
                // platform.
                var sw = new NoCloseStreamWriter(this.output, Encoding.Default);

                foreach (var rec in this.records)
                {
                    // Every record, including the last one, ends with CRLF.
                    sw.Write(string.Format("{0}\r\n", rec));
                }
                sw.Flush();
                // Rewinds so the caller can read the written records from the start. Writing
                // itself began at the stream's current position.
                output.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Builds one detail record. Any exception thrown here propagates out of WriteIsrFile
        /// before the writing loop, so the stream receives nothing for the whole file.
        /// </summary>
        private void WriteRecord(TransactionDetails trxDet, Movement mov)
        {
            // Layout: "00", transaction type (5 when IsReversal is true, 2 when it is false or
            // null), 9-character customer number, 27-digit reference, 10-character amount, 10
            // spaces, three 6-character dates, 9 zeros, 1-digit reject code, 9 zeros, 4-character
            // charges, for 100 characters in total.
            StringBuilder sb = new StringBuilder();

            // 'Id code recordtyp'
            sb.Append("00");

            // 'Transaction type'
            // Utilization type (2=Debit, 5=Credit)
            if (mov.IsReversal != null && mov.IsReversal == true)
                sb.Append("5");
            else
                sb.Append("2");

            if (trxDet.References == null)
                throw new Exception("References cannot be empty!");

            if (string.IsNullOrWhiteSpace(trxDet.References.EndToEndId))
                throw new Exception("EndToEndId cannot be empty!");

            // The first nine characters are taken as the customer number. HasDalderioIsrData has
            // already required more than nine characters there, all numeric.
            this.customerNr = trxDet.References.EndToEndId.Substring(0, 9);

            // 'Customer number'
            sb.Append(this.customerNr);

            // HasDalderioIsrData does not check InstructionId, so a movement that qualified can
            // still fail here and abort the file.
            if (string.IsNullOrWhiteSpace(trxDet.References.InstructionId))
                throw new Exception("Instruction identification (reference no.) cannot be empty!");


            // The id must be numeric and exactly 27 characters long.
            if (!trxDet.References.InstructionId.IsNumeric() || trxDet.References.InstructionId.Length != 27)
            {
                throw new Exception(String.Format("Reference no. is not valid! '{0}'", trxDet.References.InstructionId));
            }

            // The amount that follows is absolute, so its sign shows only through the transaction
            // type. PadLeft and then Append(…, 0, 10) keep the first ten characters: a 5-character
            // cents string becomes 0000012345, and an 11-character one loses its last character.
            sb.Append(trxDet.References.InstructionId);

            // 'Amoumt for this order
            sb.Append(Math.Abs(trxDet.Amount.Value).ToStringInCents().PadLeft(10, '0'),0,10);

            // 'Reference for booking'
            sb.Append(' ', 10);

            // DueDate/AcceptDate/Value for payment
            WriteReleatedDates(trxDet, sb);

            // 'Reference for transaction'
            sb.Append('0', 9);

            // 'Rejection code' (0=pending,1=refused,5=not ok)
            sb.Append(this.GetRejectCode(trxDet.PaymentReason).ToString());

            // 'Reference number recording number'
            sb.Append('0', 9);

            // 'Charges'
            sb.Append(GetCharges(trxDet.Charges, ChargesType.Deposit).ToStringInCents().PadLeft(4, '0'), 0, 4);

            // FILL UP the END !!
            var line = sb.ToString();
            // Pads with spaces from 100 to 126 characters.
            this.records.Add(line.PadRight(recLengthIsrV3));
        }

        private void WriteTotalRecord(Movement mov, int trxCount)
        {
            // Layout: 995 for a negative movement amount, otherwise 999; customer number; 27
            // nines; 12-character absolute total; 12-character count (8 becomes 000000000008);
            // treatment date; 9-character deposit charges; 9-character processing charges.
            // Processing charges are 0 unless the account is PostFinance.
            StringBuilder sb = new StringBuilder();

            // 'Kontrolleeintrag Last record'
            if (mov.Amount < 0)
                sb.Append("995");
            else
                sb.Append("999");

            // 'Customer number'
            sb.Append(this.customerNr);

            // 'Reference number' (not used)
            sb.Append('9', 27);

            // 'Total amount'
            sb.Append(Math.Abs(mov.Amount).ToStringInCents().PadLeft(12, '0'),0,12);

            // 'Total number of operations'
            sb.Append(trxCount.ToString().PadLeft(12, '0'), 0, 12);

            // 'Treatment date'
            sb.Append(this.creationDate.ToString("yyMMdd"));

            // 'Total charges of department (Total déposants) "Routingdienst-Aufpreis"
            sb.Append(GetCharges(mov.Charges, ChargesType.Deposit).ToStringInCents().PadLeft(9, '0'), 0, 9);

            // 'Total charges du cantralisateur (Total centralisateur) "Verarbeitungs-Aufpreis"
            sb.Append(GetCharges(mov.Charges, ChargesType.Processing).ToStringInCents().PadLeft(9, '0'), 0, 9);

            var line = sb.ToString();
            this.records.Add(line.PadRight(recLengthIsrV3));
        }

        /// <summary>
        /// Appends three yyMMdd dates: the accepted date or, if it is missing, the movement value
        /// date; the booking date; and the value date. A missing value date throws even when
        /// AcceptedAt is present, because the third field always needs it.
        /// </summary>
        private void WriteReleatedDates(TransactionDetails trxDet, StringBuilder sb)
        {
            var dtStr = "yyMMdd";

            //'Purchasing date'
            if (trxDet.RelDates == null || trxDet.RelDates.AcceptedAt == null)
            {
                if (curMov.ValueDate == null)
                    throw new Exception("Date of crediting cannot be null"); // Date of credit

                sb.Append(curMov.ValueDate.Value.ToString(dtStr));
            }
            else
            {
                sb.Append(trxDet.RelDates.AcceptedAt.Value.ToString(dtStr));
            }

            // 'Processing date'
            if (curMov.BookingDate == null)
                throw new Exception("Date of processing cannot be null"); // Date of processing

            sb.Append(curMov.BookingDate.Value.ToString(dtStr));

            // 'Date paid'
            if (curMov.ValueDate == null)
                throw new Exception("Date of crediting cannot be null"); // Date of credit

            sb.Append(curMov.ValueDate.Value.ToString(dtStr));
        }

        /// <summary>
        /// Total sums TotalAmount values. Otherwise, for PostFinance, Deposit sums records of type
        /// "2" and "3" and Processing sums type "4"; for other accounts, Deposit sums all records
        /// and Processing is 0. The sign is dropped only after summing. Example: records 2:-1.20,
        /// 3:-0.30, 4:-0.50 give PostFinance Deposit 1.50 and Processing 0.50, and give 2.00 and 0
        /// for other accounts.
        /// </summary>
        private decimal GetCharges(List<Iso20022.ChargesInformation> chrgs, ChargesType type)
        {
            if (chrgs == null || !chrgs.Any())
                return 0;

            if (type == ChargesType.Total)
                return Math.Abs(chrgs.Where(x => { return x.TotalAmount.HasValue; }).Sum(x => { return x.TotalAmount.Value; }));

            decimal charges = 0;

            if (isPostFinance)
            {
                List<string> chrgsKeysPf = new List<string>();

                if (type == ChargesType.Deposit)
                {
                    chrgsKeysPf.Add("2");
                    chrgsKeysPf.Add("3");
                }

                if (type == ChargesType.Processing)
                    chrgsKeysPf.Add("4");

                foreach (ChargesInformation chrgInfoList in chrgs)
                {
                    foreach (ChargesRecord chrgInfo in chrgInfoList.Records)
                    {
                        if (chrgsKeysPf.Contains(chrgInfo.TypeName))
                        {
                            charges += chrgInfo.Amount;
                        }
                    }
                }
            }
            else
            {
                if (type == ChargesType.Deposit)
                {
                    foreach (ChargesInformation chrgInfoList in chrgs)
                    {
                        foreach (ChargesRecord chrgInfo in chrgInfoList.Records)
                        {
                            charges += chrgInfo.Amount;
                        }
                    }
                }
            }

            return Math.Abs(charges);
        }

        /// <summary>
        /// Structured info joins all AdditionalInfo lines without a separator, so a marker split
        /// across lines is still found. The markers are searched case-insensitively in the order 0,
        /// 1, 5, so text holding both ?REJECT?0 and ?REJECT?1 gives 0. Unstructured info must equal
        /// a marker or a bare digit after trimming. Anything else gives 0.
        /// </summary>
        private int GetRejectCode(PaymentInformation pi)
        {
            var pis = pi as PaymentInformationStructured;
            if (pis != null)
            {
                string additionalInfo = string.Empty;

                if (pis.AdditionalInfo != null)
                {
                    additionalInfo = string.Join("", pis.AdditionalInfo.ToArray());
                }

                if (additionalInfo.IndexOf("?REJECT?0", StringComparison.InvariantCultureIgnoreCase) != -1)
                    return 0;

                if (additionalInfo.IndexOf("?REJECT?1", StringComparison.InvariantCultureIgnoreCase) != -1)
                    return 1;

                if (additionalInfo.IndexOf("?REJECT?5", StringComparison.InvariantCultureIgnoreCase) != -1)
                    return 5;

                return 0;
            }

            var piu = pi as PaymentInformationUnstructured;
            if (piu != null)
            {
                string us = piu.Value.Trim().ToUpper();

                if (us == "?REJECT?0" || us == "0")
                    return 0;

                if (us == "?REJECT?1" || us == "1")
                    return 1;

                if (us == "?REJECT?5" || us == "5")
                    return 5;
            }

            return 0;
        }

        /// <summary>
        /// Every transaction in the movement must qualify: CHF or EUR, domain PMNT.IDDT.PMDD or
        /// PRDD, a PaymentInfId starting with DALDERIO, and an EndToEndId longer than nine characters
        /// whose first nine are numeric. Any exception counts as not qualifying.
        /// </summary>
        private bool HasDalderioIsrData(List<TransactionDetails> trxDetList)
        {
            try
            {
                // An empty list disqualifies the movement, so a movement whose details carry only
                // batch counts writes nothing.
                if (trxDetList == null || !trxDetList.Any())
                    return false;

                foreach (var trxDet in trxDetList)
                {
                    if (trxDet.Currency != "CHF" && trxDet.Currency != "EUR")
                        return false;

                    if (trxDet.TrxCodeParent == null)
                        return false;

                    // Only these two domain strings qualify.
                    if (trxDet.TrxCodeParent.GetDomainString() != "PMNT.IDDT.PMDD"
                        && trxDet.TrxCodeParent.GetDomainString() != "PMNT.IDDT.PRDD")
                        return false;

                    if (trxDet.References == null)
                        return false;

                    if (trxDet.References.PaymentInfId.IsNullOrWhiteSpace())
                        return false;

                    if (!trxDet.References.PaymentInfId.StartsWith("DALDERIO"))
                        return false;

                    if (trxDet.References.EndToEndId.IsNullOrWhiteSpace())
                        return false;

                    // Requiring more than nine characters means Substring(0, 9), both here and in
                    // WriteRecord, always has enough input.
                    if (trxDet.References.EndToEndId.Length <= 9)
                        return false;

                    if (!trxDet.References.EndToEndId.Substring(0, 9).IsNumeric())
                        return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region IWriter
        /// <summary>
        /// DateTime.MinValue is treated as "no creation date" and replaced by the current time.
        /// Header and trailer are ignored.
        /// </summary>
        public void Document(StatementDocument d, Byte[] header, Byte[] trailer)
        {          
            if (d.CreatedAt != DateTime.MinValue)
                this.creationDate = d.CreatedAt;
            else
                this.creationDate = DateTime.Now;
        }
        #endregion

        #region IStatementCallbacks
        public void Statement(AccountStatement sta, byte[] data)
        {
            // Each statement-type callback overwrites accSta, so the last one received before
            // EndOfFile decides the PostFinance rules.
            this.accSta = sta;
        }

        public void AccountReport(AccountStatement rpt, byte[] data)
        {
            this.accSta = rpt;
        }

        public void CreditDebitNotification(AccountStatement n, byte[] data)
        {
            this.accSta = n;
        }

        public void Movement(Movement mov, byte[] data)
        {
            // Every later MovementDetails call is attached to this group until the next movement
            // arrives.
            this.importLastMovDetails = new MovementAndMovementDetails()
            {
                MovementDetails = new List<DataContracts.Iso20022.MovementDetails>(),
                Movement = mov
            };
            this.movDetailsList.Add(this.importLastMovDetails);
        }

        public void MovementDetails(DataContracts.Iso20022.MovementDetails det, byte[] data)
        {
            this.importLastMovDetails.MovementDetails.Add(det);
        }

        // Write is done by 'EndOfFile'
        public void EndOfFile(List<Error> errorList = null)
        {
            // The error list is ignored; this is the only place where records are built and
            // written.
            this.WriteIsrFile();
        }

        // not used for ISR
        public int BcNrFromSwift(string swift)
        {
            // Always returns 0.
            return 0;
        }

        // not implenented for other writer
        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            // Always returns null.
            return null;
        }
        #endregion

        #region helper classes
        /// <summary>
        /// Pairs one movement with its details in the order they were received.
        /// </summary>
        class MovementAndMovementDetails
        {
            public Movement Movement { get; set; }
            public List<DataContracts.Iso20022.MovementDetails> MovementDetails { get; set; }
        }

        private enum ChargesType
        {
            Deposit,
            Processing,
            Total
        }
        #endregion
    }
}
