using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.Statements
{
    /// <summary>
    /// The response callbacks from the camt.053 reader
    /// </summary>
    public interface IStatementCallbacks
    {
        /// <summary>
        /// Called for every new document
        /// </summary>
        /// <param name="d"></param>
        /// <param name="header"></param>
        /// <param name="trailer"></param>
        void Document(StatementDocument d, byte[] header = null, byte[] trailer = null);

        /// <summary>
        /// Called for every new statement
        /// </summary>
        /// <param name="sta"></param>
        /// <param name="data"></param>
        void Statement(AccountStatement sta, byte[] data);

        /// <summary>
        /// Called for every new report
        /// </summary>
        /// <param name="rpt"></param>
        /// <param name="data"></param>
        void AccountReport(AccountStatement rpt, byte[] data);

        /// <summary>
        /// Called for every new notification
        /// </summary>
        /// <param name="n"></param>
        /// <param name="data"></param>
        void CreditDebitNotification(AccountStatement n, byte[] data);

        /// <summary>
        /// Called for every new entry
        /// </summary>
        /// <param name="mov"></param>
        /// <param name="data"></param>
        void Movement(Movement mov, byte[] data);

        /// <summary>
        /// Called for every new entry detail
        /// </summary>
        /// <param name="det"></param>
        /// <param name="data"></param>
        void MovementDetails(MovementDetails det, byte[] data = null);

        /// <summary>
        /// Called when all messages are extracted or on error
        /// </summary>
        /// <param name="errorList"></param>
        void EndOfFile(List<Error> errorList = null);

        /// <summary>
        /// Returns the bank number obtained with the swift
        /// </summary>
        /// <param name="swift"></param>
        /// <returns></returns>
        int BcNrFromSwift(string swift);

        /// <summary>
        /// Looks up an attachment for a movement by reference, trying the given file extensions.
        /// </summary>
        Attachment FindPictureByReference(string reference, string[] extensions);
    }
}
