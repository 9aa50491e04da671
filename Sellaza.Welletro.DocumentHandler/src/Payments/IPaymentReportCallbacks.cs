using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.Payments
{

    /// <summary>
    /// The response callbacks from the reader
    /// <inheritdoc cref="printMethodHelpText"/>
    /// </summary>
    public interface IPaymentReportCallbacks
    {
        /// <summary>
        /// Called for every new document.<inheritdoc cref="printMethodHelpText"/>
        /// </summary>
        /// <param name="d"></param>
        /// <param name="data"></param>
        void Document(PaymentReportDocument d, byte[] data);

        /// <summary>
        /// Called for every new group.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="data"></param>
        void Group(PaymentGroupReport g, byte[] data = null);

        /// <summary>
        /// Called for every new payment.
        /// </summary>
        /// <param name="p"></param>
        /// <param name="data"></param>
        void Payment(PaymentReport p, byte[] data = null);

        /// <summary>
        /// Called with a raw record of the report as a string, next to the parsed document, group
        /// and payment callbacks.
        /// </summary>
        void Record(string record);

        /// <summary>
        /// Called when all records are extracted or error occurred.
        /// </summary>
        /// <param name="errorList"></param>
        void EndOfFile(List<Error> errorList = null);
    }
}
