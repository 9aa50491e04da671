/*
 * Turns DTAUS record callbacks into direct-debit callbacks. A record A yields a document with its
 * initiating party and seeds the current batch. Each record C becomes a direct debit in a batch
 * that is replaced whenever its creditor data changes. Record E and the end of file are passed
 * straight through. Any exception from the callbacks object is rethrown as a CallbackException,
 * and once earlyExit is set the A, C and E handlers do nothing.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
  internal class DtAusLReader : DtAusReader
  {
    private readonly IDirectDebitCallbacks callbacks;
    /// <summary>
    /// Stays false until the first record C after a record A, so that record always starts a new
    /// batch even when it matches the one seeded by record A.
    /// </summary>
    private Boolean batchExecuted = false;
    private DirectDebitBatchInformation curBatch;

    public DtAusLReader(IDirectDebitCallbacks cb)
    {
      callbacks = cb;
    }

    protected override void CallbackRecordA(Document d, InitiatingParty p, RecordA r, string rec)
    {
      if (earlyExit) return;

      DirectDebitDocument doc = new DirectDebitDocument();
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

      // The seeded batch mainly supplies the collection date: record A's execution date, or the
      // document's creation date when that is null. Record C takes only this date from it, so a
      // record A has to come first.
      curBatch = new DirectDebitBatchInformation { CreditorAccount = r.AccountNumber, CreditorAgent = r.Agent, RequestedCollectionDate = r.ExecutionDate ?? d.CreatedAt };
      batchExecuted = false;
    }

    protected override void CallbackRecordC(RecordC r, string rec)
    {
      if (earlyExit) return;

      // see if a new batch should be started
      DirectDebitBatchInformation b = new DirectDebitBatchInformation { CreditorAgent = r.AgentB, CreditorAccount = r.AccountNumberB, Creditor = r.PartyB, RequestedCollectionDate = curBatch.RequestedCollectionDate };
      
      // if there is no batch yet or the new one is different - take the new one
      if (!batchExecuted || !curBatch.IsBinaryEqualTo(b))
      {
        batchExecuted = true;
        curBatch = b;
      }

      var t = curBatch.CreateDirectDebit();

      t.DebitorAccount = r.AccountNumberC;
      t.DebitorAgent = r.AgentC;
      t.Debitor = r.PartyC;
      t.Amount = r.Amount;
      // Currency is fixed here rather than read from the record.
      t.Currency = "EUR";
      t.PaymentMethod = r.TextKeyValue;

      if (r.PaymentReason != null && r.PaymentReason.Any())
      {
          // Several reason lines are joined with " / " into one unstructured reason; a null or
          // empty list leaves PaymentReason unset.
          PaymentInformationUnstructured pius = new PaymentInformationUnstructured { Value = r.PaymentReason.ToStringExt(" / ") };
          t.PaymentReason = pius;
      }

      try
      {
        callbacks.Invoice(t, rec.ToArray());
      }
      catch (Exception e)
      {
        throw new CallbackException(e);
      }
    }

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

    protected override void EarlyExit(Error err)
    {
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
