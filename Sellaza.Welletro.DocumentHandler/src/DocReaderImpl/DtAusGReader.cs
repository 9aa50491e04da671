/*
 * Turns parsed DTAUS records into payment callbacks. Record A yields a PaymentDocument and a
 * starting batch, each record C yields one transaction, record E yields the totals, and the end of
 * the file or an early exit yields EndOfFile. curBatch and batchExecuted carry batch state from
 * one record to the next, so the base reader must deliver A before any C. Any exception thrown by
 * a callback is wrapped in CallbackException, which ReadStream unwraps and rethrows to its own
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// Processes an DTAUS files
    /// </summary>
    internal class DtAusGReader : DtAusReader
    {
        private readonly IPaymentCallbacks callbacks;

        /// <summary>
        /// Batch that new transactions are created from; record A sets it and record C replaces it
        /// whenever the ordering side changes.
        /// </summary>
        private PaymentBatchInformation curBatch;
        /// <summary>
        /// False right after record A, so the first C record always replaces the A-record batch;
        /// true once a C record has set curBatch.
        /// </summary>
        private bool batchExecuted;

        /// <summary>
        /// Ctor
        /// </summary>
        public DtAusGReader(IPaymentCallbacks cb) 
        {
            callbacks = cb;
        }

        /// <summary>
        /// Callback for record A
        /// </summary>
        protected override void CallbackRecordA(Document d, InitiatingParty p, RecordA r,string rec)
        {
            if (earlyExit) return;

            var doc = new PaymentDocument();
            doc.Clone(d, doc);
            doc.Initiator = p;
            try
            {
                callbacks.Document(doc, rec.ToArray());
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }

            // The execution date falls back to the file creation date when record A leaves the
            // date field blank; later C batches copy this date.
            curBatch = new PaymentBatchInformation
            {
                DebitorAccount = r.AccountNumber,
                DebitorAgent = r.Agent,
                ExecutionDate = r.ExecutionDate ?? d.CreatedAt
            };

            batchExecuted = false;
        }

        /// <summary>
        /// Callback for record C
        /// </summary>
        protected override void CallbackRecordC(RecordC r, string rec)
        {
            if (earlyExit) return;

            var pmtInf = new PaymentBatchInformation
            {
                DebitorAgent = r.AgentB,
                DebitorAccount = r.AccountNumberB,
                Debitor = r.PartyB,
                ExecutionDate = curBatch.ExecutionDate
            };

            // Consecutive C records whose B side compares equal through IsBinaryEqualTo share one
            // batch object, and a change starts a new batch: C records for accounts X, X, Y give
            // two batches.
            if (!batchExecuted || !curBatch.IsBinaryEqualTo(pmtInf))
            {
                batchExecuted = true;
                curBatch = pmtInf;
            }

            var debitItem = curBatch.CreateTrx();
            debitItem.CreditorAccount = r.AccountNumberC;
            debitItem.CreditorAgent = r.AgentC;
            debitItem.Creditor = r.PartyC;
            debitItem.Amount = r.Amount;
            // The currency can be fixed here because ParseRecordA rejects any file whose currency
            // flag is not the euro value.
            debitItem.Currency = "EUR";
            debitItem.PaymentMethod = r.TextKeyValue; // Textschlüssel bzw. Buchungsschlüssel
            if (r.PaymentReason != null && r.PaymentReason.Any())
            {
                // Every reason line (the first C field plus each non-blank '02' extension) is
                // joined with ' / '.
                var reason = new PaymentInformationUnstructured {Value = r.PaymentReason.ToStringExt(" / ")};
                debitItem.PaymentReason = reason;
            }
            
            try
            {
                callbacks.Payment(debitItem, rec.ToArray());
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Callback for record E
        /// </summary>
        protected override void CallbackRecordE(Total t, string rec)
        {
            if (earlyExit) return;
            try
            {
                callbacks.Total(t, rec.ToArray());
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Callback of the file end
        /// </summary>
        protected override void CallbackEndOfFile(List<Error> errorList = null)
        {
            try
            {
                callbacks.EndOfFile(errorList);
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// early exit
        /// </summary>
        protected override void EarlyExit(Error err)
        {
            // Setting the flag first makes every parse step return early, and it stops
            // ReadStream's finally block from sending EndOfFile a second time.
            earlyExit = true;

            try
            {
                callbacks.EndOfFile(new List<Error> { err });
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }
    }
}
