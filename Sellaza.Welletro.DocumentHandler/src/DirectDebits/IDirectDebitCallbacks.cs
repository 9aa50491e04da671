using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.DirectDebits
{

    /// <summary>
    /// The response callbacks from the direct debit reader
    /// </summary>
    public interface IDirectDebitCallbacks
    {
        /// <summary>
        /// Called for every new document.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="data"></param>
        void Document(DirectDebitDocument d, byte[] data = null);

        /// <summary>
        /// Called for every new batch.
        /// </summary>
        /// <param name="b"></param>
        /// <param name="data"></param>
        void Batch(DirectDebitBatchInformation b, byte[] data = null);

        /// <summary>
        /// Called for every new invoice.
        /// </summary>
        /// <param name="t"></param>
        /// <param name="data"></param>
        void Invoice(TransactionDirectDebit t, byte[] data);

        /// <summary>
        /// Called for the total.
        /// </summary>
        /// <param name="t"></param>
        /// <param name="data"></param>
        void Total(Total t, byte[] data = null);

        /// <summary>
        /// Called when all records are extracted or error occurred.
        /// </summary>
        /// <param name="errorList"></param>
        void EndOfFile(List<Error> errorList = null);
    }
}
