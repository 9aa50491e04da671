/*
 * Collects what a payment status report reader passes to its callbacks. Each document, group and
 * payment report is appended in arrival order to its own public list, which the caller reads after
 * parsing. Document also sets OutputTest to a one-line summary: the creation time, or the creditor
 * agent name when one is present. Record and both EndOfFile overloads do nothing, so raw records
 * and end-of-file errors are not kept.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Payments;

namespace ZalroRix.Shared.FinancialBusinessFunctions.ImportExport
{
    class ImportPain002Handler: IPaymentReportCallbacks
    {
        public string OutputTest;
        public List<PaymentReportDocument> PaymentDocumentReports;
        public List<PaymentGroupReport> PaymentGroupReports;
        public List<PaymentReport> PaymentReports;
        
        #region Constructor
        /// <summary>
        /// The lists start empty and this class never clears them, so one instance accumulates
        /// everything it is fed.
        /// </summary>
        public ImportPain002Handler()
        {
            PaymentDocumentReports = new List<PaymentReportDocument>();
            PaymentGroupReports = new List<PaymentGroupReport>();
            PaymentReports = new List<PaymentReport>();
            OutputTest = "";
        }
        #endregion
        #region IPaymentReportCallbacks members
        /// <summary>
        /// OutputTest is replaced here rather than appended to, so after several documents it
        /// reflects only the last one; the data bytes are ignored.
        /// </summary>
        public void Document(PaymentReportDocument d, byte[] data)
        {
            PaymentDocumentReports.Add(d);
            DateTime testDate = d.CreatedAt;
            OutputTest = "CreatedAt: " + d.CreatedAt.ToString();
            if (d.CreditorAgent != null
                && d.CreditorAgent.Name != null)
            {
                OutputTest = "CreditorAgent: " + d.CreditorAgent.Name.ToString();
            }
        }

       public void Group(PaymentGroupReport g, byte[] data)
        {
            PaymentGroupReports.Add(g);
        }

        public void Payment(PaymentReport p, byte[] data)
        {
            PaymentReports.Add(p);
        }

        public void Record(string record)
        {
        }

        public void EndOfFile()
        {
        }

        public void EndOfFile(List<Error> errorList = null)
        {
        }

        #endregion
    }
}
