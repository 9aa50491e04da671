using System;
using Sellaza.Welletro.DocumentHandler.Helper;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Batch Summary
    /// Will be used for the division to the batch levels:
    /// Payment /Direct Debit
    /// Payment instruction
    /// Credit/Debit
    /// 
    /// Chequelodgement
    /// </summary>
    [Serializable]
    public class BatchInformation
    {
        /// <summary>
        /// Document message reference : Can identify the file even the batches
        /// There are two levels in the Iso20022 XML, the CstmrPmtStsRpt/GrpHdr and CstmrPmtStsRpt/OrgnlPmtInfAndSts
        /// Related to the CstmrPmtStsRpt/GrpHdr, the size is different in the two versions of the SEPA SCT (both in SCT and Rejectfile)
        /// </summary>
        public string MsgId { get; set; }
        /// <summary>
        /// (If the GrpHdr related to OrgnlPmtInf)
        /// 
        /// Payment information (instruction has a mandatory Id field, can identify batches)
        /// </summary>
        public string PaymentInformationId { get; set; }
        //
        //We need more values to be returned then the standard has. These fields are Nullable because there wasn't any old value meaning.
        //

        /// <summary>
        /// Standard values must be filled from the input file, we are checking the calculated ones against this information.
        /// Only exception is the origin "BTCH" (CIT, IAR) where we don't have these information.
        /// </summary>
        public int? NumberOfTrx { get; set; }
        /// <summary>
        /// Standard values must be filled from the input file, we are checking the calculated ones against this information.
        /// Only exception is the origin "BTCH" (CIT, IAR) where we don't have these information.
        /// </summary>
        public decimal? TotalAmount { get; set; }

        /// <summary>
        /// Number of Transactions (Iso20022 - Signed Short Text, Pain) Number of individual transactions contained in the batch. Value: "BtchDtls/NbOfTxs" tag
        /// </summary>
        public int CalcNumberOfTrx { get; set; }

        /// <summary>
        /// Total Amount (Iso20022 - String/Decimal) in the batch. Value: "BtchDtls/TtlAmt/Amt" tag.
        /// </summary>
        public decimal CalcTotalAmount { get; set; }

        /// <summary>
        /// Clone current class. This will be used for SctRejectFile and SctStatusReport
        /// </summary>
        /// <returns>New instance of the class.</returns>
        public BatchInformation Clone()
        {
            // All six members are value types or strings, so a member-wise copy is independent of
            // the source; a new reference-type member would need its own Clone call here.
            return new BatchInformation
            {
                MsgId = MsgId,
                PaymentInformationId = PaymentInformationId,
                NumberOfTrx = NumberOfTrx,
                TotalAmount = TotalAmount,
                CalcNumberOfTrx = CalcNumberOfTrx,
                CalcTotalAmount = CalcTotalAmount
            };

        }

        /// <summary>
        /// Check unsigned number of transactions
        /// Check unsigned total amount
        /// </summary>
        /// <param name="format">Filename to use in Error message.</param>
        /// <returns>Error if errors were recognized. Otherwise null.</returns>
        internal DataContracts.Error CheckTotals(string format)
        {
            // Only the first mismatch is reported; when both count and sum differ, the count error
            // wins and the sum is not checked.
            string s;

            //Check unsigned number of transactions.
            if (NumberOfTrx.HasValue)
            {
                // A null declared count skips the check entirely, so batches without header totals
                // pass regardless of what was counted.
                if (CalcNumberOfTrx != NumberOfTrx.Value)
                {
                    s = $"Incorrect {format} Format. Number of transaction ({NumberOfTrx.Value}) is different to counted transactions ({CalcNumberOfTrx}) in batch ({PaymentInformationId})!";
                    // The last argument puts calculated before declared, e.g. 12 counted against
                    // 10 declared gives "12/10".
                    return new DataContracts.Error("E1007", s, null, $"{CalcNumberOfTrx}/{NumberOfTrx.Value}");
                }
            }

            //Check unsigned total amount.
            if (TotalAmount.HasValue)
            {
                // Decimal equality is exact, so 100.50 declared and 100.5 calculated match, while
                // any rounding difference in the calculated sum fails.
                if (CalcTotalAmount != TotalAmount.Value)
                {
                    s = $"Incorrect {format} Format. Control sum ({TotalAmount.Value.ToStringWithPoint()}) is different to the calculated total ({CalcTotalAmount.ToStringWithPoint()}) in batch ({PaymentInformationId})!";
                    // Same calculated/declared order as the count error, with point-formatted
                    // amounts such as "250.00/249.99".
                    return new DataContracts.Error("E1008", s, null, $"{CalcTotalAmount.ToStringWithPoint()}/{TotalAmount.Value.ToStringWithPoint()}");
                }
            }

            // Null means both present totals matched or neither was declared.
            return null;
        }

    }
}
