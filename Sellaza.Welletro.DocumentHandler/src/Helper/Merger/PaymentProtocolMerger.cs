/*
 * Matches the transactions of a payment status report against the transactions recorded in a
 * PaymentProtocol, so that the report carries the identifiers of the original pain message. The
 * constructor indexes the protocol's transactions once. Group then copies the message ID and
 * message name from the protocol's original document. Payment splits each incoming payment report
 * into one report per payment information ID found through that index.
 */
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Payments;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.Helper.Merger
{
    public class PaymentProtocolMerger
    {
        PaymentProtocol protocol;
        List<TransactionAndIdentifier> listTransactions;

        /// <summary>
        /// Each protocol transaction must have non-null Original and Added parts. For sequence
        /// number and end-to-end ID, a value in Added overrides one in Original. For the pain
        /// identifier the reverse holds, since Added is read only when Original yields nothing.
        /// </summary>
        public PaymentProtocolMerger(PaymentProtocol protocol)
        {
            this.protocol = protocol;
            listTransactions = new List<TransactionAndIdentifier>();
            if (this.protocol.Transactions != null)
            {
                foreach (PaymentProtocolTransaction t in this.protocol.Transactions)
                {
                    TransactionAndIdentifier transacAndIdent = new TransactionAndIdentifier();
                    transacAndIdent.Transaction = t;
                    if (t.Original.SequenceNumber != null)
                    {
                        transacAndIdent.SequenceNumber = t.Original.SequenceNumber;
                    }
                    if (t.Added.SequenceNumber != null)
                    {
                        transacAndIdent.SequenceNumber = t.Added.SequenceNumber;
                    }
                    IdentifierPainTransaction ipd = new IdentifierPainTransaction();
                    ipd.Deserialize(t.Original.Identifier);
                    if (!ipd.HasValue()) { ipd.Deserialize(t.Added.Identifier); }
                    if (ipd.HasValue())
                    {
                        transacAndIdent.PmtInfId = ipd.PmtInfId;
                        transacAndIdent.InstrId = ipd.InstrId;
                    }

                    if (!t.Original.EndToEndId.IsNullOrWhiteSpace()) transacAndIdent.EndToEndId = t.Original.EndToEndId;
                    if (!t.Added.EndToEndId.IsNullOrWhiteSpace()) transacAndIdent.EndToEndId = t.Added.EndToEndId;

                    listTransactions.Add(transacAndIdent);
                }
            }
        }

        public void Document(PaymentReportDocument d)
        {
        }

        public void Group(PaymentGroupReport g)
        {
            IdentifierPainDocument ipd = new IdentifierPainDocument();

            ipd.Deserialize(protocol.Document.Original.Identifier);
            if (ipd.HasValue()) g.MessageIdentification = ipd.MsgId;

            // Only the pain.001 and pain.008 formats set a message name; any other type leaves the
            // group's existing value.
            if (protocol.Document.Original.Type == (FileFormat.pain001).ToString())
            { g.MessageNameIdentification = "pain.001"; }
            if (protocol.Document.Original.Type == (FileFormat.pain008).ToString())
            { g.MessageNameIdentification = "pain.008"; }
        }

        /// <summary>
        /// Each transaction takes the instruction and end-to-end IDs of its match and is moved into
        /// a clone of p keyed by the match's PmtInfId. Unmatched transactions share one clone keyed
        /// "NOTPROVIDED". For example, transactions with sequence numbers 1, 2 and 3 matching
        /// PmtInfIds A, A and B, plus one with 9 and no match, give three reports in first-seen
        /// order: A with two transactions, B with one and NOTPROVIDED with one. A null transaction
        /// list yields an empty list.
        /// </summary>
        public List<PaymentReport> Payment(PaymentReport p)
        {
            List<PaymentReport> l = new List<PaymentReport>();
            if (p.TransactionInformations != null)
            {
                PaymentReport pv = null;
                TransactionAndIdentifier trxIdentifier = null;
                foreach (PaymentTransactionInformation pt in p.TransactionInformations)
                {
                    trxIdentifier = FindTransaction(pt);
                    if (trxIdentifier != null)
                    {
                        // These overwrite the report's values even when the matched protocol entry
                        // has none.
                        pt.InstructionId = trxIdentifier.InstrId;
                        pt.EndToEndId = trxIdentifier.EndToEndId;

                        pv = l.FirstOrDefault(x => x.PaymentInformationId == trxIdentifier.PmtInfId);
                        if (pv == null)
                        {
                            pv = (PaymentReport)p.Clone();
                            pv.PaymentInformationId = trxIdentifier.PmtInfId;
                            pv.TransactionInformations = new List<PaymentTransactionInformation>();
                            l.Add(pv);
                        }
                        pv.TransactionInformations.Add(pt);
                    }
                    else
                    {
                        pv = l.FirstOrDefault(x => x.PaymentInformationId == "NOTPROVIDED");
                        if (pv == null)
                        {
                            pv = (PaymentReport)p.Clone();
                            pv.PaymentInformationId = "NOTPROVIDED";
                            pv.TransactionInformations = new List<PaymentTransactionInformation>();
                            l.Add(pv);
                        }
                        pv.TransactionInformations.Add(pt);
                    }
                }
            }   
            return l;
        }

        /// <summary>
        /// Matches by sequence number first. Failing that, a protocol with exactly one transaction
        /// matches every report transaction; otherwise the result is null.
        /// </summary>
        private TransactionAndIdentifier FindTransaction(PaymentTransactionInformation p)
        {
            TransactionAndIdentifier transacAndIdent = null;
            if (p.SequenceNumber != null)
            {
                transacAndIdent = listTransactions.Where(x => x.SequenceNumber == p.SequenceNumber).FirstOrDefault();
                if (transacAndIdent != null) return transacAndIdent;
            }

            if (listTransactions.Count == 1)
            { return listTransactions.First(); }

            return transacAndIdent;
        }
    }

    /// <summary>
    /// Flat lookup record built for each protocol transaction in the constructor and searched by
    /// FindTransaction.
    /// </summary>
    class TransactionAndIdentifier
    {
        public string PmtInfId { get; set; }
        public string InstrId { get; set; }
        public string EndToEndId { get; set; }
        public int? SequenceNumber { get; set; }
        public PaymentProtocolTransaction Transaction { get; set; }
    }
}
