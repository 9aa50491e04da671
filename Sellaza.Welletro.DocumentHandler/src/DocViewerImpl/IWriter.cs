using System.Collections.Generic;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.DocViewerImpl
{
    /// <summary>
    /// The document writer.
    /// </summary>
    internal interface IWriter
    {
        /// <summary>
        /// Writes the payment document.
        /// </summary>
        /// <param name="docInfo"></param>
        /// <param name="trxList"></param>
        /// <param name="total"></param>
        void WritwelleTroDocument(PaymentDocument docInfo, List<TransactionExt> trxList, Total total);

        /// <summary>
        /// Writes the payment report.
        /// </summary>
        /// <param name="docInfo"></param>
        /// <param name="grpReport"></param>
        /// <param name="trxReportList"></param>
        /// <param name="format">File format used to create documents.</param>
        void WritwelleTroReport(PaymentReportDocument docInfo, PaymentGroupReport grpReport, List<PaymentReport> trxReportList, FileFormat format);

        /// <summary>
        /// Writes the directdebit list.
        /// </summary>
        /// <param name="docInfo"></param>
        /// <param name="trxDirectDebitList"></param>
        /// <param name="total"></param>
        void WriteDirectDebit(DirectDebitDocument docInfo, List<TransactionDirectDebit> trxDirectDebitList, Total total);
    }
}
