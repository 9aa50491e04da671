/*
 * Collects payment transactions from the payment-reading callbacks and passes them, with the
 * document header and totals, to an IWriter. Document stores the header, and each transaction
 * callback wraps its Transaction in a TransactionExt with a type hint and appends it to one shared
 * list. Total then writes the header, the whole list so far and the totals. Document must come
 * before Total, or a null header is written. The list is never cleared, so a second Total writes
 * every earlier transaction again.
 */
using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.DataContracts;

namespace Sellaza.Welletro.DocumentHandler.DocViewerImpl
{
    ///-----------------------------------------------------------------------------
    /// Project		: Document Handler
    /// Class		: HandlerPayment
    /// Methods	    : ChIntPayment
    /// Methods	    : Document
    /// Methods	    : Batch
    /// Methods	    : EsrPayment
    /// Methods	    : Total
    /// 
    /// <summary>
    ///  This class provides callbacks which are used 
    ///  to transform the received DataContract information to HTML format.
    /// </summary>
    ///-----------------------------------------------------------------------------
    class HandlerPayment : IPaymentCallbacks
    {
        private PaymentDocument _docInfo;
        readonly List<TransactionExt> _trxList;
        private readonly IWriter _writer;

        public HandlerPayment(
                        IWriter writer)
        {
            _trxList = new List<TransactionExt>();
            _writer = writer;
        }

        /// <summary>
        /// Only the latest header is kept; a later Document call replaces it for the next Total.
        /// </summary>
        public void Document(PaymentDocument d, byte[] data)
        {
            _docInfo = d;
        }

        public void Batch(PaymentBatchInformation batch, byte[] data)
        {
        }

        public void EsrPayment(Transaction t, byte[] data)
        {
            // The type passed here is only a hint: the TransactionExt constructor replaces it
            // whenever the creditor account or agent data lets it classify the transaction itself.
            var trxExt = new TransactionExt(t, TransactionExt.TrxTypeCode.EsrPayment);
            _trxList.Add(trxExt);
        }

        public void PcPayment(Transaction t, byte[] data)
        {
            var trxExt = new TransactionExt(t, TransactionExt.TrxTypeCode.PcPayment);
            _trxList.Add(trxExt);
        }

        public void ChIntPayment(Transaction t, PaymentCountry c, byte[] data)
        {
            var trxType = TransactionExt.TrxTypeCode.ChIntPayment;
            // HomeCountry and ForeignCountries narrow the combined type; Undefined and any other
            // value keep ChIntPayment.
            if (c == PaymentCountry.HomeCountry)
            {
                trxType = TransactionExt.TrxTypeCode.ChPayment;
            }
            if (c == PaymentCountry.ForeignCountries)
            {
                trxType = TransactionExt.TrxTypeCode.IntPayment;
            }
            if (c == PaymentCountry.Undefined)
            {
                trxType = TransactionExt.TrxTypeCode.ChIntPayment;
            }
            var trxExt = new TransactionExt(t, trxType);
            _trxList.Add(trxExt);
        }

        public void IntPaymentSepa(Transaction t, byte[] data)
        {
            var trxExt = new TransactionExt(t, TransactionExt.TrxTypeCode.IntPaymentSepa);
            _trxList.Add(trxExt);
        }

        public void MoneyOrder(Transaction t, byte[] data)
        {
            var trxExt = new TransactionExt(t, TransactionExt.TrxTypeCode.MoneyOrder);
            _trxList.Add(trxExt);
        }

        public void ChequeOrder(Transaction t, byte[] data)
        {
            var trxExt = new TransactionExt(t, TransactionExt.TrxTypeCode.ChequeOrder);
            _trxList.Add(trxExt);
        }

        public void Payment(Transaction t, byte[] data, bool? isSepa = null)
        {
            // No type hint is given, so the transaction stays Unknown unless the constructor
            // classifies it from its account or agent data.
            var trxExt = new TransactionExt(t);
            _trxList.Add(trxExt);
        }

        public void Total(Total t, byte[] data)
        {
            // Writes everything collected up to this call; transactions arriving after Total are
            // not written unless another Total follows.
            _writer.WritwelleTroDocument(_docInfo, _trxList, t);
        }

        public void EndOfFile(List<Error> errorList = null)
        {
        }
    }
}
