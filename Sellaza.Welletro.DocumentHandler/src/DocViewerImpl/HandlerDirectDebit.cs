/*
 * Collects the callbacks of a direct-debit reader and turns them into one WriteDirectDebit call on
 * the writer. The reader is expected to report the document first, then each transaction, then the
 * total. Nothing is written until Total arrives, and the batch and end-of-file callbacks add
 * nothing.
 */
namespace Sellaza.Welletro.DocumentHandler.DocViewerImpl
{
    #region Using Directives

    using System.Collections.Generic;
    using Sellaza.Welletro.DocumentHandler.DataContracts;
    using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
    using Sellaza.Welletro.DocumentHandler.DirectDebits;
    using Sellaza.Welletro.Common.Constants;
    using Sellaza.Welletro.DocumentHandler.Resources;

    #endregion
    internal class HandlerDirectDebit : IDirectDebitCallbacks
    {
        #region Members

        private readonly IWriter writer;
        private DirectDebitDocument docInfo;
        private List<TransactionDirectDebit> trxList;
        #endregion

        #region Constructors

        public HandlerDirectDebit(IWriter writer, FileFormat format)
        {
            this.trxList = new List<TransactionDirectDebit>();
            this.writer = writer;
        }

        #endregion

        #region IDirectDebitCallbacks

        public void Document(DirectDebitDocument d, byte[] data)
        {
            this.docInfo  = d;
        }

        public void Batch(DirectDebitBatchInformation b, byte[] data)
        {
        }

        public void Invoice(TransactionDirectDebit t, byte[] data)
        {
            this.trxList.Add(t);
        }

        public void Total(Total t, byte[] data)
        {
            // The list is never cleared, so a second Total would write every transaction seen
            // since the handler was created, together with whatever document was reported last.
            this.writer.WriteDirectDebit(this.docInfo,this.trxList ,t);
        }

        public void EndOfFile(List<Error> errorList = null)
        {
        }

        #endregion
    }
}
