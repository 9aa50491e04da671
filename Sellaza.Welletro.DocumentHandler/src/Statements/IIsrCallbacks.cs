using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.Statements
{

    /// <summary>
    /// The response callbacks from the ISR reader
    /// <inheritdoc cref="printMethodHelpText"/>
    /// </summary>
    public interface IIsrCallbacks
    {
        /// <summary>
        /// Called for every new document.<inheritdoc cref="printMethodHelpText"/>
        /// </summary>
        /// <param name="d"></param>
        /// <param name="data"></param>
        void Document(Document d, byte[] data);

        /// <summary>
        /// Called for every new record.
        /// </summary>
        /// <param name="r"></param>
        /// <param name="data"></param>
        void Record(IsrRecord r, byte[] data);

        /// <summary>
        /// Called for the total record, with its raw bytes.
        /// </summary>
        void TotalRecord(IsrTotalRecord rTot, byte[] data);

        /// <summary>
        /// Called when all records are extracted or error occurred.
        /// </summary>
        /// <param name="errorList"></param>
        void EndOfFile(List<Error> errorList = null);
    }
}
