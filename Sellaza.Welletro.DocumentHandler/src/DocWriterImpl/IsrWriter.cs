/*
 * Builds fixed-width ISR payment records from statement data pushed in through writer callbacks,
 * and writes them to the given stream. Statement, Movement and MovementDetails collect each
 * movement together with its details. EndOfFile then calls WriteIsrFile. That method picks the V3
 * or V4 layout for the whole file, writes one detail record per transaction and one total record
 * per movement with ISR data, and can fold those totals into one merged record. The shared fields
 * curMov, fileType, isPostFinance and mergedTotal are set during that pass and read by the record
 * helpers, so those helpers depend on being called from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// Receives the parsed statement through the IWriter and IStatementCallbacks methods near the
    /// end of the class. It serves as its own visitor over payment information to read reject
    /// codes.
    /// </summary>
    public class IsrWriter : IWriter, IStatementCallbacks, IPaymentInformationVisitor<int, int>
    {
        /// <summary>
        /// Applied in WriteIsrFile. Type100CrLf, Type100Lf and Type100 give 100-character lines
        /// ending in CRLF, LF or nothing. Type128CrLf falls to the default of 126 characters plus
        /// CRLF, which is 128 bytes per line.
        /// </summary>
        public enum RecTypeV3 { Type128CrLf, Type100CrLf, Type100Lf, Type100 } // The record lenght is fixed at 128 bytes but we receive Type100 to be able to create V3 with 100 bytes.

        /// <summary>
        /// Copied from MergeTotal at the start of WriteIsrFile. A null MergeTotal counts as false.
        /// </summary>
        private bool mergeTotal = false;
        private readonly Stream output;
        private IStatementInfo callback;
        /// <summary>
        /// One entry per Movement callback, in arrival order. Each entry collects the
        /// MovementDetails that follow it.
        /// </summary>
        private List<MovementAndMovementDetails> movDetailsList;
        /// <summary>
        /// The entry that MovementDetails appends to. It stays null until the first Movement
        /// callback.
        /// </summary>
        private MovementAndMovementDetails importLastMovDetails;
        /// <summary>
        /// Finished record lines, held in memory until WriteIsrFile writes them all at once.
        /// </summary>
        private List<string> records;
        private FileType fileType;
        private DateTime creationDate;
        private Movement curMov;
        /// <summary>
        /// The last statement, report or notification received. It is read only for its account
        /// IBAN, to decide isPostFinance.
        /// </summary>
        private AccountStatement accSta;
        private bool isPostFinance = false;
        /// <summary>
        /// Running sum of the total records when merging is on. It stays null until the first total
        /// record arrives.
        /// </summary>
        private MergedTotalRecord mergedTotal = null;

        /// <summary>
        /// Default V3 line length before padding. WriteIsrFile may change it to 100 if RecordTypeV3
        /// is set.
        /// </summary>
        private int recLengthIsrV3 = 126;
        private int recLengthIsrV4 = 200;
        private string recDelemiter = "\r\n";

        public RecTypeV3? RecordTypeV3 { get; set; }

        /// <summary>
        /// If we save records with the same currency or type we cant merge total records.
        /// If true then we will merge the totals records with the same currency and type.
        /// </summary>
        public bool? MergeTotal { get; set; }

        public IsrWriter(Stream output, IStatementInfo cb)
        {
            this.output = output;
            this.callback = cb;
            this.movDetailsList = new List<MovementAndMovementDetails>();
            this.records = new List<string>();
            // Placeholder value. Document replaces it with the statement's creation time when that
            // time is set.
            this.creationDate = DateTime.Now;
            this.isPostFinance = false;
            this.mergedTotal = null;
        }

        /// <summary>
        /// Does the whole output pass. Every later helper reads the fields it sets: fileType,
        /// curMov, isPostFinance and the record length and delimiter.
        /// </summary>
        private void WriteIsrFile()
        {
            if (RecordTypeV3.HasValue)
            {
                switch (RecordTypeV3.Value)
                {
                    case RecTypeV3.Type100CrLf: recLengthIsrV3 = 100; recDelemiter = "\r\n"; break;
                    case RecTypeV3.Type100Lf: recLengthIsrV3 = 100; recDelemiter = "\n"; break;
                    case RecTypeV3.Type100: recLengthIsrV3 = 100; recDelemiter = ""; break;
                    default: recLengthIsrV3 = 126; recDelemiter = "\r\n"; break;
                }
            }

            // Must run before any total record is built, because WriteTotalRecord reads mergeTotal
            // to choose between writing and merging.
            this.mergeTotal = MergeTotal == true;

            // With no movements, nothing is written and the stream is left as it is.
            if (movDetailsList.Any())
            {
                // Set before any record is built, because GetCharges picks its PostFinance charge
                // rules from this flag.
                if (accSta?.Acc?.IBAN != null && Account.IsIBANSwissPostalAccount(accSta.Acc.IBAN))
                    isPostFinance = true;

                // A single EUR movement switches the whole file to V4, CHF movements included.
                // Movements with a null currency do not count.
                if (movDetailsList.Where(x => x.Movement.Currency != null && x.Movement.Currency == "EUR").Any())
                    this.fileType = FileType.IsrV4;
                else
                    this.fileType = FileType.IsrV3;

                foreach (var mov in movDetailsList)
                {
                    // WriteRecord and WriteReleatedDates read the dates and reversal flag of
                    // curMov, so it must be set before the records of this movement are written.
                    curMov = mov.Movement;
                    var transactionDetailList = new List<TransactionDetails>();
                    // Details whose TrxDetails is null are skipped here. The loop further down
                    // skips their transaction details as well.
                    mov.MovementDetails.ForEach(x => { if (x.TrxDetails != null) x.TrxDetails.ForEach(y => { transactionDetailList.Add(y); }); });

                    //Check if has ISR payment
                    if (FileChecker.HasIsrData(transactionDetailList))
                    {
                        // Prefers the batch count when present; otherwise counts the transaction
                        // details. Example: one detail with NumberOfTrx 5 and one without a batch
                        // but with 2 transactions give 7.
                        var numberOfIsrTransaction = 0;
                        foreach (var movDetail in mov.MovementDetails)
                        {
                            if (movDetail.BatchInfo != null && movDetail.BatchInfo.NumberOfTrx.HasValue)
                            {
                                numberOfIsrTransaction += movDetail.BatchInfo.NumberOfTrx.Value;
                            }
                            else
                            {
                                numberOfIsrTransaction += movDetail.TrxDetails?.Count() ?? 0;
                            }

                            // Detail records come before their movement's total record, so each
                            // total follows its own details in the output.
                            movDetail.TrxDetails?.ForEach(x => WriteRecord(x, mov.Movement));
                        }

                        WriteTotalRecord(mov.Movement, numberOfIsrTransaction);
                    }
                }

                // The single merged total is added after all detail records, rather than one total
                // after each movement.
                if (mergeTotal)
                {
                    WriteMergedTotalRecord();
                }

                if (records.Any())
                {
                    // A single-byte code page without a byte order mark (ISO-8859-1, as the ISR
                    // readers read it), so each character is one byte and the record lengths hold
                    // as byte counts. NoCloseStreamWriter is used so the caller's stream stays open.
                    var writer = new NoCloseStreamWriter(this.output, Encoding.GetEncoding("ISO-8859-1"));
                    foreach (var item in records)
                    {
                        // Each record line is followed by the delimiter, so the Type100 variant
                        // gives one unbroken run of 100-character records.
                        writer.Write(string.Format("{0}{1}", item, recDelemiter));
                    }

                    writer.Flush();
                    // Rewinds so the caller can read the file from the start. This requires a
                    // seekable stream.
                    output.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// A V3 line is 100 characters before padding: 3 code, 9 account, 27 reference, 10 amount,
        /// 4+2+4 fillers, 18 dates, 9 zeros, 1 reject code, 9 zeros and 4 fees.
        /// </summary>
        private void WriteRecord(TransactionDetails trxDet, Movement mov)
        {
            var sb = new StringBuilder();

            if (fileType == FileType.IsrV3)
            {
                //n1 TransType
                //n2 Origin
                //n9 BcNr
                //x27 ReferenceNr
                //n10 ISRAmount
                //n4 ISRAmountCrypted
                //x2 spaces
                //n4 Deposit
                //n6 DateIn
                //n6 DateProcess
                //n6 DateMandant
                //n9 InpaymentMumber
                //n1 RejectCode
                //n9 ISRMumber
                //n4 FeesCredit

                sb.Append(GetTransactionCode(trxDet));
                // The account is left-padded with zeros to 9 characters. A longer value keeps only
                // its first nine characters.
                sb.Append(Account.GetTechnicalFormatEsrAccount(mov.Reference).PadLeft(9, '0').Substring(0, 9));

                WriteReferenceNumber(trxDet, sb);

                // The sign is dropped here; a reversal shows up only in the transaction code.
                // Padding and cutting to 10 characters keeps the leftmost ten characters of a
                // longer value.
                sb.Append(System.Math.Abs(trxDet.Amount.Value).ToStringInCents().PadLeft(10, '0').Substring(0, 10));
                sb.Append('0', 4);
                sb.Append(' ', 2);
                sb.Append('0', 4);

                WriteReleatedDates(trxDet, sb);

                sb.Append('0', 9);
                sb.Append(GetRejectCode(trxDet.PaymentReason).ToString());
                sb.Append('0', 9);
                // Only deposit charges go into the V3 detail record. Their total is cut to 4
                // characters.
                sb.Append(GetCharges(trxDet.Charges, ChargesType.Deposit).ToStringInCents().PadLeft(4, '0').Substring(0, 4));

                records.Add(sb.ToString().PadRight(recLengthIsrV3));
            }

            // A V4 line is 118 characters before padding to 200: 3 code, 2 origin, 1 fixed, 9
            // account, 27 reference, 3 currency, 12 amount, 27 spaces, 24 dates, 1 reject code, 3
            // currency and 6 fees.
            if (fileType == FileType.IsrV4)
            {
                //n2 TransType
                //n2 Origin
                //n1 Fix 1
                //n9 BcNr
                //x27 ReferenceNr
                //c3 Currency (Clearring) (100) or Used Currency (200)
                //n12 ISRAmount
                //x27 spaces
                //n6 DateIn
                //n6 DateProcess
                //n6 DateMandant
                //n1 RejectCode (*)
                //c3 Currency (Account) (100) or Fees Currency (200)
                //n4 TotalFeesCreditShare (100) or n6 FeesCredit (200)

                sb.Append(GetTransactionCode(trxDet));

                // Only V4 writes the origin as its own field. An origin outside these four cases
                // would append nothing here.
                var origin = GetOrigin(trxDet);
                switch (origin)
                {
                    case OriginType.PostOffice:
                        sb.Append("01");
                        break;
                    case OriginType.ZagDag:
                        sb.Append("02");
                        break;
                    case OriginType.euroSIC:
                        sb.Append("03");
                        break;
                    case OriginType.eTransaction:
                        sb.Append("04");
                        break;
                }

                sb.Append("1");
                sb.Append(Account.GetTechnicalFormatEsrAccount(mov.Reference).PadLeft(9, '0').Substring(0, 9));

                WriteReferenceNumber(trxDet, sb);

                // CHF or EUR comes from the transaction; any other transaction currency is
                // replaced by the movement's currency.
                var currency = (trxDet.Currency == "CHF" || trxDet.Currency == "EUR") ? trxDet.Currency : mov.Currency;
                sb.Append(currency);
                sb.Append(System.Math.Abs(trxDet.Amount.Value).ToStringInCents().PadLeft(12, '0').Substring(0, 12));

                sb.Append(' ', 27);

                WriteReleatedDates(trxDet, sb);

                sb.Append(GetRejectCode(trxDet.PaymentReason).ToString());

                var feesCurrency = (trxDet.Currency == "CHF" || trxDet.Currency == "EUR") ? trxDet.Currency : mov.Currency;
                sb.Append(feesCurrency);
                // V4 uses the Total charge type, which sums every TotalAmount regardless of
                // PostFinance.
                sb.Append(GetCharges(trxDet.Charges, ChargesType.Total).ToStringInCents().PadLeft(6, '0').Substring(0, 6));

                records.Add(sb.ToString().PadRight(recLengthIsrV4));
            }
        }

        /// <summary>
        /// Builds the total record and fills a MergedTotalRecord alongside it. When merging is on,
        /// that record is folded into mergedTotal and the line is dropped.
        /// </summary>
        private void WriteTotalRecord(Movement mov, int trxCount)
        {
            var sb = new StringBuilder();
            var mergedtotalRec = new MergedTotalRecord();

            // V3 total: a 3-character sign code, 9 account, 27 nines, 12 amount, 12 count, 6 date
            // and 9+9 fees, 87 characters before padding.
            if (fileType == FileType.IsrV3)
            {
                //n1 TransType
                //n2 Origin
                //n9 BcNr
                //n27 filler
                //n12 ISRAmount
                //n12 ISRCounter
                //n6 DateCounter
                //n9 InpaymentFees
                //n9 ReprocessedFees

                if (mov.Amount < 0)
                    sb.Append("995");
                else
                    sb.Append("999");

                mergedtotalRec.IsrCustomerNr = Account.GetTechnicalFormatEsrAccount(mov.Reference);
                sb.Append(mergedtotalRec.IsrCustomerNr.PadLeft(9, '0').Substring(0, 9));
                sb.Append('9', 27);
                mergedtotalRec.Amount = mov.Amount;
                sb.Append(System.Math.Abs(mov.Amount).ToStringInCents().PadLeft(12, '0').Substring(0, 12));
                mergedtotalRec.TrxCount = trxCount;
                sb.Append(trxCount.ToString().PadLeft(12, '0').Substring(0, 12));
                mergedtotalRec.CreationDate = creationDate;
                // The file's creation date, not the booking date, fills the date field of the
                // total record.
                sb.Append(creationDate.ToString("yyMMdd"));
                mergedtotalRec.InpaymentFees = GetCharges(mov.Charges, ChargesType.Deposit);
                sb.Append(mergedtotalRec.InpaymentFees.ToStringInCents().PadLeft(9, '0').Substring(0, 9));
                // Reads the Processing charges. In GetCharges these are summed only for
                // PostFinance accounts; otherwise they are 0.
                mergedtotalRec.ReProcessedISR = GetCharges(mov.Charges, ChargesType.Processing);//Actually the column is reprocessfees
                sb.Append(mergedtotalRec.ReProcessedISR.ToStringInCents().PadLeft(9, '0').Substring(0, 9));

                if (!mergeTotal)
                    records.Add(sb.ToString().PadRight(recLengthIsrV3));
                else
                    UpdateMergedTotalRecord(mergedtotalRec);
            }

            // V4 total: 2+1+2+1 codes, 9 account, 27 nines, 3 currency, 12 amount, 12 count, 8
            // date, 3 currency and 11 fees, 91 characters before padding to 200.
            if (fileType == FileType.IsrV4)
            {
                //n2 RecordType
                //n1 SignCode
                //n2 RecordType
                //n9 BcNr
                //n27 filler
                //c3 Currency
                //n12 ISRAmount
                //n12 ISRCounter
                //n8 DateCounter
                //c3 Currency (or Fees Currency)
                //n11 TotalFees

                if (mov.Currency == "EUR")
                    sb.Append("98");
                else
                    sb.Append("99");

                if (mov.Amount < 0)
                    sb.Append("2");
                else
                    sb.Append("1");

                sb.Append("99");
                sb.Append("1");
                mergedtotalRec.IsrCustomerNr = Account.GetTechnicalFormatEsrAccount(mov.Reference);
                sb.Append(mergedtotalRec.IsrCustomerNr.PadLeft(9, '0').Substring(0, 9));
                sb.Append('9', 27);

                sb.Append(mov.Currency);
                mergedtotalRec.Amount = mov.Amount;
                sb.Append(System.Math.Abs(mov.Amount).ToStringInCents().PadLeft(12, '0').Substring(0, 12));
                mergedtotalRec.TrxCount = trxCount;
                sb.Append(trxCount.ToString().PadLeft(12, '0').Substring(0, 12));
                mergedtotalRec.CreationDate = creationDate;
                sb.Append(creationDate.ToString("yyyyMMdd"));
                mergedtotalRec.Currency = mov.Currency;
                sb.Append(mov.Currency);
                mergedtotalRec.Fees = GetCharges(mov.Charges, ChargesType.Total);
                sb.Append(mergedtotalRec.Fees.ToStringInCents().PadLeft(11, '0').Substring(0, 11));

                if (!mergeTotal)
                    records.Add(sb.ToString().PadRight(recLengthIsrV4));
                else
                    UpdateMergedTotalRecord(mergedtotalRec);
            }
        }

        /// <summary>
        /// Writes the single record built by UpdateMergedTotalRecord. The layout matches
        /// WriteTotalRecord, but the values are the merged ones. It writes nothing if no total was
        /// merged.
        /// </summary>
        private void WriteMergedTotalRecord()
        {
            if (mergedTotal == null)
                return;

            var sb = new StringBuilder();

            if (fileType == FileType.IsrV3)
            {
                //n1 TransType
                //n2 Origin
                //n9 BcNr
                //n27 filler
                //n12 ISRAmount
                //n12 ISRCounter
                //n6 DateCounter
                //n9 InpaymentFees
                //n9 ReprocessedFees

                if (mergedTotal.Amount < 0)
                    sb.Append("995");
                else
                    sb.Append("999");

                // IsrCustomerNr, CreationDate and Currency hold the values of the last merged
                // movement.
                sb.Append(mergedTotal.IsrCustomerNr.PadLeft(9, '0').Substring(0, 9));
                sb.Append('9', 27);
                sb.Append(System.Math.Abs(mergedTotal.Amount).ToStringInCents().PadLeft(12, '0').Substring(0, 12));
                sb.Append(mergedTotal.TrxCount.ToString().PadLeft(12, '0').Substring(0, 12));
                sb.Append(mergedTotal.CreationDate.ToString("yyMMdd"));
                sb.Append(mergedTotal.InpaymentFees.ToStringInCents().PadLeft(9, '0').Substring(0, 9));
                sb.Append(mergedTotal.ReProcessedISR.ToStringInCents().PadLeft(9, '0').Substring(0, 9));//these are actually reprocessed fees, and not isr

                records.Add(sb.ToString().PadRight(recLengthIsrV3));
            }

            if (fileType == FileType.IsrV4)
            {
                //n2 RecordType
                //n1 SignCode
                //n2 RecordType
                //n9 BcNr
                //n27 filler
                //c3 Currency
                //n12 ISRAmount
                //n12 ISRCounter
                //n8 DateCounter
                //c3 Currency (or Fees Currency)
                //n11 TotalFees

                if (mergedTotal.Currency == "EUR")
                    sb.Append("98");
                else
                    sb.Append("99");

                if (mergedTotal.Amount < 0)
                    sb.Append("2");
                else
                    sb.Append("1");

                sb.Append("99");
                sb.Append("1");
                sb.Append(mergedTotal.IsrCustomerNr.PadLeft(9, '0').Substring(0, 9));
                sb.Append('9', 27);

                sb.Append(mergedTotal.Currency);
                sb.Append(System.Math.Abs(mergedTotal.Amount).ToStringInCents().PadLeft(12, '0').Substring(0, 12));
                sb.Append(mergedTotal.TrxCount.ToString().PadLeft(12, '0').Substring(0, 12));
                sb.Append(mergedTotal.CreationDate.ToString("yyyyMMdd"));
                sb.Append(mergedTotal.Currency);
                sb.Append(mergedTotal.Fees.ToStringInCents().PadLeft(11, '0').Substring(0, 11));

                records.Add(sb.ToString().PadRight(recLengthIsrV4));
            }
        }

        /// <summary>
        /// Throws unless the payment reason is structured and carries a reference that passes
        /// ESRNumber.IsValid. An invalid transaction therefore stops the whole file.
        /// </summary>
        private static void WriteReferenceNumber(TransactionDetails trxDet, StringBuilder sb)
        {
            var paymentReason = trxDet.PaymentReason;

            if (paymentReason == null)
                throw new Exception(string.Format("Payment reason cannot be null"));

            var paymentStructured = paymentReason as PaymentInformationStructured;

            if (paymentStructured == null)
                throw new Exception(string.Format("Reference number should be in a structured payment information."));

            if (paymentStructured.CreditorRefInfo == null || !ESRNumber.IsValid(paymentStructured.CreditorRefInfo.Reference))
                throw new Exception(string.Format("ESR reference number is not valid '{0}'.", paymentStructured.CreditorRefInfo?.Reference));

            //Get the reference number it is in the PaymentInformationStructured.CreditorRefInfo.Reference
            sb.Append(paymentStructured.CreditorRefInfo.Reference.PadLeft(27, '0').Substring(0, 27));
        }

        /// <summary>
        /// A null or false IsReversal counts as a credit.
        /// </summary>
        private TransactionType GetTransactionType()
        {
            if (curMov.IsReversal.HasValue)
                if (curMov.IsReversal.Value)
                    return TransactionType.Storno;

            return TransactionType.Credit;
        }

        /// <summary>
        /// A missing or unmapped transaction code falls back to eTransaction.
        /// </summary>
        private OriginType GetOrigin(TransactionDetails trxDet)
        {
            if (trxDet.TrxCode != null)
            {
                switch (trxDet.TrxCode.GetDomainString())
                {
                    case "PMNT.RCDT.AUTT": return OriginType.eTransaction;
                    case "PMNT.CNTR.CDPT": return OriginType.PostOffice;
                    case "PMNT.RCDT.DMCT": return OriginType.ZagDag;
                    case "PMNT.RCDT.ATXN": return OriginType.euroSIC;
                    default: return OriginType.eTransaction;
                }
            }

            return OriginType.eTransaction;
        }

        /// <summary>
        /// Returns a 2-digit type taken from the reference type, followed by one transaction digit.
        /// Example: V3, credit, reference type 04 and a non-post-office origin give "102". V4,
        /// reversal and no reference type give "012".
        /// </summary>
        private string GetTransactionCode(TransactionDetails trxDet)
        {
            //n2 TransType
            string transConst = string.Empty;

            var transType = GetTransactionType();

            if (transType == TransactionType.Credit)
            {
                // The same transaction kind has different digits in V3 and V4.
                transConst = fileType == FileType.IsrV3 ? "2" : "1";
            }
            if (transType == TransactionType.Storno)
            {
                transConst = fileType == FileType.IsrV3 ? "5" : "2";
            }
            if (transType == TransactionType.Correction)
            {
                transConst = fileType == FileType.IsrV3 ? "8" : "3";
            }

            //n2 Origin
            var origin = GetOrigin(trxDet);

            var isrRefType = trxDet.References?.ReferenceType;

            // Reference types outside this list, null included, take the else branch with the
            // default type 00 for V3 or 01 for V4.
            if (new[] { "01", "03", "04", "11", "14", "21", "23", "31", "33" }.Contains(isrRefType))
            {
                switch (trxDet.References.ReferenceType)
                {
                    case "01":
                        if (fileType == FileType.IsrV4)
                            return string.Format("01{0}", transConst);
                        // For types 01 and 04, V3 keeps the higher code only for post-office
                        // origin. V4 always uses it.
                        if (origin == OriginType.PostOffice)
                            return string.Format("01{0}", transConst);
                        return string.Format("00{0}", transConst);

                    case "03":
                        var type_1 = fileType == FileType.IsrV4 ? "02" : "02";
                        return string.Format("{1}{0}", transConst, type_1);

                    case "11":
                        var type_2 = fileType == FileType.IsrV4 ? "03" : "03";
                        return string.Format("{1}{0}", transConst, type_2);

                    case "04":
                        if (fileType == FileType.IsrV4)
                            return string.Format("11{0}", transConst);
                        if (origin == OriginType.PostOffice)
                            return string.Format("11{0}", transConst);
                        return string.Format("10{0}", transConst);

                    case "14":
                        var type_3 = fileType == FileType.IsrV4 ? "13" : "13";
                        return string.Format("{1}{0}", transConst, type_3);

                    case "21":
                        if (fileType == FileType.IsrV4)
                            return string.Format("21{0}", transConst);
                        // Types 21, 23, 31 and 33 exist only in V4. In a V3 file they throw and
                        // stop the write.
                        throw new Exception(string.Format("ISR Type '{0}' is for the record type 3 not allowed!", trxDet.References.ReferenceType));

                    case "23":
                        if (fileType == FileType.IsrV4)
                            return string.Format("23{0}", transConst);
                        throw new Exception(string.Format("ISR Type '{0}' is for the record type 3 not allowed!", trxDet.References.ReferenceType));

                    case "31":
                        if (fileType == FileType.IsrV4)
                            return string.Format("31{0}", transConst);
                        throw new Exception(string.Format("ISR Type '{0}' is for the record type 3 not allowed!", trxDet.References.ReferenceType));

                    case "33":
                        if (fileType == FileType.IsrV4)
                            return string.Format("33{0}", transConst);
                        throw new Exception(string.Format("ISR Type '{0}' is for the record type 3 not allowed!", trxDet.References.ReferenceType));
                }

                throw new Exception(string.Format("ISR Type '{0}' not found!", trxDet.References.ReferenceType));
            }
            else
            {
                if (fileType == FileType.IsrV4)
                    return string.Format("01{0}", transConst);

                return string.Format("00{0}", transConst);
            }
        }

        /// <summary>
        /// Returns a non-negative amount; a null or empty list gives 0. Example: outside
        /// PostFinance, Deposit charges of a TotalAmount of -1.50 with no records plus records of
        /// 0.20 and 0.30 sum to -1.00, returned as 1.00.
        /// </summary>
        private decimal GetCharges(List<ChargesInformation> chrgs, ChargesType type)
        {
            if (chrgs == null || !chrgs.Any())
                return 0;

            if (type == ChargesType.Total)
                return System.Math.Abs(chrgs.Where(x => x.TotalAmount.HasValue).Sum(x => x.TotalAmount.Value));

            decimal amount = 0;

            // For PostFinance, only records whose TypeName is in the list count: 2 and 3 for
            // Deposit, 4 for Processing.
            if (isPostFinance)
            {
                List<string> postFinanceChrgTypes = new List<string>();

                if (type == ChargesType.Deposit)
                {
                    postFinanceChrgTypes.Add("2");
                    postFinanceChrgTypes.Add("3");
                }

                if (type == ChargesType.Processing)
                {
                    postFinanceChrgTypes.Add("4");
                }

                foreach (var chrg in chrgs)
                {
                    if (chrg.Records != null)
                    {
                        foreach (var chrgRec in chrg.Records)
                        {
                            if (postFinanceChrgTypes.Contains(chrgRec.TypeName))
                            {
                                amount += chrgRec.Amount;
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside PostFinance, only Deposit is summed, so Processing gives 0. A charge
                // with records uses the record amounts instead of its TotalAmount.
                if (type == ChargesType.Deposit)
                {
                    foreach (var chrg in chrgs)
                    {
                        if (chrg.Records == null)
                        {
                            if (chrg.TotalAmount.HasValue)
                                amount += chrg.TotalAmount.Value;
                        }
                        else
                        {
                            foreach (var chrgRec in chrg.Records)
                            {
                                amount += chrgRec.Amount;
                            }
                        }
                    }
                }
            }

            return System.Math.Abs(amount);
        }

        /// <summary>
        /// Passes this writer as the visitor. The Handle methods below return the reject digit for
        /// structured and unstructured payment information.
        /// </summary>
        private int GetRejectCode(PaymentInformation pi)
        {
            return pi.Accept(this, 0);
        }

        /// <summary>
        /// Reads the reject code from the additional info of the structured payment information.
        /// We search for the ?REJECT?n sub-string and return the code found.
        /// </summary>
        /// <param name="pi"></param>
        /// <returns></returns>
        public int HandleStructured(PaymentInformationStructured pi, int k)
        {
            //Get the additional infos, maybe there is the ?REJECT? message
            var flwAdditionalInfo = string.Empty;
            // Lines are joined without a separator, so a marker split across two lines still
            // matches.
            if (pi.AdditionalInfo != null)
                flwAdditionalInfo = string.Join("", pi.AdditionalInfo.ToArray());

            // Checked in this order, so text holding both ?REJECT?0 and ?REJECT?1 gives 0. Text
            // with no marker also gives 0.
            if (flwAdditionalInfo.IndexOf("?REJECT?0", StringComparison.InvariantCultureIgnoreCase) != -1)
                return 0;

            if (flwAdditionalInfo.IndexOf("?REJECT?1", StringComparison.InvariantCultureIgnoreCase) != -1)
                return 1;

            if (flwAdditionalInfo.IndexOf("?REJECT?5", StringComparison.InvariantCultureIgnoreCase) != -1)
                return 5;

            return 0;
        }

        public int HandleUnstructured(PaymentInformationUnstructured pi, int k)
        {
            // Trimmed and upper-cased, so " ?reject?5 " and "5" both give 5. Any other value gives
            // 0.
            string cdOrPrtry = pi.Value.Trim().ToUpper();
            switch (cdOrPrtry)
            {
                case "?REJECT?0":
                case "0":
                    return 0;

                case "?REJECT?1":
                case "1":
                    return 1;

                case "?REJECT?5":
                case "5":
                    return 5;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Appends three dates: acceptance (or value date if there is none), booking and value
        /// date. Each is 6 characters in V3 and 8 in V4. A missing booking or value date throws.
        /// </summary>
        private void WriteReleatedDates(TransactionDetails trxDet, StringBuilder sb)
        {
            var df = fileType == FileType.IsrV3 ? "yyMMdd" : "yyyyMMdd";

            if (trxDet.RelDates != null && trxDet.RelDates.AcceptedAt != null)
                sb.Append(trxDet.RelDates.AcceptedAt.Value.ToString(df));
            else
            {
                if (!this.curMov.ValueDate.HasValue)
                    throw new Exception(string.Format("Credit date can not be null"));

                sb.Append(this.curMov.ValueDate.Value.ToString(df));
            }

            if (!this.curMov.BookingDate.HasValue)
                throw new Exception(string.Format("Processing date can not be null"));

            sb.Append(this.curMov.BookingDate.Value.ToString(df));

            if (!this.curMov.ValueDate.HasValue)
                throw new Exception(string.Format("Credit date can not be null"));

            sb.Append(this.curMov.ValueDate.Value.ToString(df));
        }

        /// <summary>
        /// Pairs one movement with the details received after it and before the next movement.
        /// </summary>
        private class MovementAndMovementDetails
        {
            public Movement Movement { get; set; }
            public List<MovementDetails> MovementDetails { get; set; }
        }

        /// <summary>
        /// Holds both V3 fields (InpaymentFees, ReProcessedISR) and V4 fields (Currency, Fees).
        /// Each layout reads only its own fields.
        /// </summary>
        private class MergedTotalRecord
        {
            public string Currency { get; set; }
            public decimal Amount { get; set; }
            public string IsrCustomerNr { get; set; }
            public int TrxCount { get; set; }
            public DateTime CreationDate { get; set; }
            public decimal InpaymentFees { get; set; }
            public decimal ReProcessedISR { get; set; }
            public decimal Fees { get; set; }
        }

        #region IWriter

        /// <summary>
        /// Sets the creation date used in every total record. An unset CreatedAt (MinValue) falls
        /// back to the current time.
        /// </summary>
        public void Document(StatementDocument d, byte[] header, byte[] trailer)
        {
            if (d.CreatedAt != DateTime.MinValue)
                creationDate = d.CreatedAt;
            else
                creationDate = DateTime.Now;
        }

        /// <summary>
        /// Statement, report and notification all overwrite the same field, so the last one
        /// received is used.
        /// </summary>
        public void Statement(AccountStatement sta, byte[] data)
        {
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

        /// <summary>
        /// Starts a new entry that the following MovementDetails calls fill. It must come before
        /// them, because MovementDetails needs the entry to exist.
        /// </summary>
        public void Movement(Movement mov, byte[] data)
        {
            importLastMovDetails = new MovementAndMovementDetails() { MovementDetails = new List<MovementDetails>(), Movement = mov };
            movDetailsList.Add(importLastMovDetails);
        }

        public void MovementDetails(MovementDetails det, byte[] data)
        {
            importLastMovDetails.MovementDetails.Add(det);
        }

        /// <summary>
        /// Triggers the only output pass. The error list is not read.
        /// </summary>
        public void EndOfFile(List<Error> errorList = null)
        {
            WriteIsrFile();
        }

        /// <summary>
        /// Returns 0 for every input.
        /// </summary>
        public int BcNrFromSwift(string swift)
        {
            return 0;
        }

        /// <summary>
        /// Returns null for every input.
        /// </summary>
        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            return null;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Chosen once per file in WriteIsrFile, from whether any movement is in EUR.
        /// </summary>
        private enum FileType
        {
            IsrV3,
            IsrV4,
        }

        /// <summary>
        /// GetTransactionType returns only Credit or Storno.
        /// </summary>
        private enum TransactionType
        {
            Credit,
            Storno,
            Correction
        }

        /// <summary>
        /// Deposit and Processing feed the V3 fee fields, and Total feeds the V4 fees.
        /// </summary>
        private enum ChargesType
        {
            Deposit,
            Processing,
            Total
        }

        private enum OriginType
        {
            eTransaction,
            PostOffice,
            ZagDag,
            euroSIC,
        }

        /// <summary>
        /// The first record is stored as the merged total itself. Later records add to its amount,
        /// count and fees, and overwrite its currency, account and date with their own.
        /// </summary>
        private void UpdateMergedTotalRecord(MergedTotalRecord totRecord)
        {
            if (mergedTotal == null)
            {
                mergedTotal = totRecord;
                return;
            }

            mergedTotal.Currency = totRecord.Currency;
            mergedTotal.Amount += totRecord.Amount;
            mergedTotal.IsrCustomerNr = totRecord.IsrCustomerNr;
            mergedTotal.TrxCount += totRecord.TrxCount;
            mergedTotal.CreationDate = totRecord.CreationDate;
            mergedTotal.InpaymentFees += totRecord.InpaymentFees;
            mergedTotal.ReProcessedISR += totRecord.ReProcessedISR;
            mergedTotal.Fees += totRecord.Fees;
        }

        #endregion
    }
}
