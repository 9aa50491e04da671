using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.Payments
{

    /// <summary>
    /// Response data for the caller
    /// </summary>
    public interface IPaymentCallbacks
    {
        /// <summary>
        /// Returns the 'Document' part from the 'Container' messages
        /// </summary>
        /// <param name="d"></param>
        /// <param name="data"></param>
        void Document(PaymentDocument d, byte[] data = null);

        /// <summary>
        /// Returns the 'Batch' part from the 'Container' messages
        /// </summary>
        /// <param name="b"></param>
        /// <param name="data"></param>
        void Batch(PaymentBatchInformation b, byte[] data = null);

        /// <summary>
        /// Returns the 'Payment' part with ESR information from the 'Container' messages
        /// </summary>
        /// <param name="t"></param>
        /// <param name="data"></param>
        void EsrPayment(Transaction t, byte[] data = null);

        /// <summary>
        /// Returns the 'Payment' part from the 'Container' messages with information about internal postfinance account
        /// </summary>
        /// <param name="t"></param>
        /// <param name="data"></param>
        void PcPayment(Transaction t, byte[] data = null);

        /// <summary>
        /// Returns the 'Payment' part from the 'Container' messages with information about internal bank account
        /// </summary>
        /// <param name="t"></param>
        /// <param name="c"></param>
        /// <param name="data"></param>
        void ChIntPayment(Transaction t, PaymentCountry c, byte[] data = null);

        /// <summary>
        /// Returns the 'Payment' part from the 'Container' messages with information about Euro payments
        /// </summary>
        /// <param name="t"></param>
        /// <param name="data"></param>
        void IntPaymentSepa(Transaction t, byte[] data);

        /// <summary>
        /// Returns the 'Payment' part from the 'Container' messages with information about money orders
        /// </summary>
        /// <param name="t"></param>
        /// <param name="data"></param>
        void MoneyOrder(Transaction t, byte[] data = null);

        /// <summary>
        /// Returns the 'Payment' part from the 'Container' messages with information about cheques
        /// </summary>
        /// <param name="t"></param>
        /// <param name="data"></param>
        void ChequeOrder(Transaction t, byte[] data);

        /// <summary>
        /// Returns the 'Payment' part from the 'Container' messages
        /// </summary>
        /// <param name="t"></param>
        /// <param name="data"></param>
        /// <param name="isSepa"></param>
        void Payment(Transaction t, byte[] data, bool? isSepa = null);

        /// <summary>
        /// Returns the 'Total' part from the 'Container' messages
        /// </summary>
        /// <param name="t"></param>
        /// <param name="data"></param>
        void Total(Total t, byte[] data = null);

        /// <summary>
        /// Called when all messages are extracted from the 'Container' message or an error occurred
        /// </summary>
        void EndOfFile(List<Error> errorList = null);
    }
}
