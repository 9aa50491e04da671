using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Interfaces;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    /// <summary>
    /// Identifzikation der Zahlungsdaten auf Dokuemnt- bzw. Transaktionsebene
    /// </summary>
    public interface IPaymentInfo
    {

        /// <summary>
        /// Gets the sender ID for the document header
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        string SenderId(PaymentDocument d);

        /// <summary>
        /// Gets the DTAID (transaction type) for the transaction level
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        string DtaId(Transaction t);

        /// <summary>
        /// Gets the message ID for the document header
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        string MsgId(PaymentDocument d);

        /// <summary>
        /// Gets the clearing number from the passed BIC
        /// </summary>
        /// <param name="bic"></param>
        /// <param name="headQuarter"></param>
        /// <returns></returns>
        string ClearingNumber(string bic, bool headQuarter);

        /// <summary>
        /// Gets the BIC from the passed clearing number
        /// </summary>
        /// <param name="clearingnumber"></param>
        /// <param name="headQuarter"></param>
        /// <returns></returns>
        string Bic(string clearingnumber, bool headQuarter);

        /// <summary>
        /// Writes an Id for document
        /// </summary>
        /// <param name="value"></param>
        void WriteIdentifierDocument(string value);

        /// <summary>
        /// Writes an Id for transaction
        /// </summary>
        /// <param name="value"></param>
        void WriteIdentifierTransaction(string value);
    }

}
