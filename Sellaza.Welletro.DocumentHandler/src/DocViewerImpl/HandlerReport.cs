/*
 * Gathers the document header, group report and each payment report from the report callbacks,
 * then passes them with the file format to the writer at end of file.
 */
using System.Collections.Generic;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Payments;

namespace Sellaza.Welletro.DocumentHandler.DocViewerImpl
{
    internal class HandlerReport : IPaymentReportCallbacks
    {
        private PaymentReportDocument docInfo;
        private PaymentGroupReport grpReport;
        /// <summary>
        /// Grows with every Payment call and is never cleared, so one instance serves one file.
        /// </summary>
        private List<PaymentReport> trxReportList;
        private readonly IWriter writer;
        private readonly FileFormat format;

        public HandlerReport(IWriter writer, FileFormat format)
        {
            trxReportList = new List<PaymentReport>();
            this.writer = writer;
            this.format = format;
        }

        /// <summary>
        /// Keeps only the latest document; the data bytes are ignored.
        /// </summary>
        public void Document(PaymentReportDocument d, byte[] data)
        {
            docInfo = d;
        }

        public void Group(PaymentGroupReport g, byte[] data)
        {
            grpReport = g;
        }

        public void Payment(PaymentReport t, byte[] data)
        {
            trxReportList.Add(t);
        }

        public void Record(string record)
        {
        }

        /// <summary>
        /// The error list goes unused; header and group stay null if their callbacks never ran.
        /// </summary>
        public void EndOfFile(List<Error> errorList = null)
        {
            writer.WritwelleTroReport(docInfo, grpReport, trxReportList, format);
        }
    }
}
