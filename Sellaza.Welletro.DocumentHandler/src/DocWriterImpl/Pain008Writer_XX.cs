/*
 * Builds a pain.008 direct-debit initiation from a sequence of callbacks. Document starts the
 * group header, each Invoice builds a PmtInf block and one DrctDbtTxInf entry, and Total fills in
 * the counts and sums, checks the total and writes the output. The base class merges PmtInf blocks
 * whose content matches, so transactions with identical header data end up in one block. State
 * shared across calls: the running totals, the header placeholder elements, the first
 * transaction's local instrument and the optional block-level sums. Document must run before any
 * Invoice, and Total must run last because it fills the placeholders and writes the stream.
 */
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using static Sellaza.Welletro.DocumentHandler.Schemas.SchemaHelper;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    internal abstract class Pain008Writer_XX : Pain00xWriter, IWriter, IDirectDebitCallbacks
    {
        protected IDirectDebitInfo callback;
        /// <summary>
        /// Used for both the creditor and the debtor account; a false result aborts the transaction
        /// with an exception.
        /// </summary>
        public abstract bool IsValidIban(string value);
        public abstract bool IsValidBic(string value);
        /// <summary>
        /// Empty until the first transaction is built; after that it holds that transaction's local
        /// instrument code, which every later transaction must match.
        /// </summary>
        protected string lastLocalInstrument = string.Empty;

        public Pain008Writer_XX(Stream output, SchemaInfo schemaInfo) : base(output, schemaInfo, "CstmrDrctDbtInitn")
        {
        }

        public virtual void Document(DirectDebitDocument d, byte[] data)
        {
            // Clears the block lookup so a new document never merges into PmtInf blocks of an
            // earlier one.
            pmntInfos.Clear();
            var ipd = new IdentifierPainDocument();

            // Both branches do the same thing: a missing MsgId gets a new 32-character hex GUID,
            // and the identifier is written back so the caller can see the MsgId used.
            if (!ipd.Deserialize(d.Identifier))
            {
                if (ipd.MsgId.IsNullOrWhiteSpace())
                    ipd.MsgId = Guid.NewGuid().ToString("N");
                d.Identifier = ipd.Serialize(d.Identifier);
            }
            else
            {
                if (ipd.MsgId.IsNullOrWhiteSpace())
                    ipd.MsgId = Guid.NewGuid().ToString("N");
                d.Identifier = ipd.Serialize(d.Identifier);
            }

            // MsgId is capped at 35 characters.
            grpHdr.Add(new XElement("MsgId", ipd.MsgId.Cut(35)));

            // MinValue counts as unset; it is replaced by local time, written back into d, and
            // emitted in sortable form without a time zone.
            if (d.CreatedAt == DateTime.MinValue)
                d.CreatedAt = DateTime.Now;
            grpHdr.Add(new XElement("CreDtTm", d.CreatedAt.ToString("s")));

            // NbOfTxs and CtrlSum stay empty here; Total adds their text once all transactions are
            // counted.
            nbOfTxs = new XElement("NbOfTxs");
            grpHdr.Add(nbOfTxs);

            ctrlSum = new XElement("CtrlSum");
            grpHdr.Add(ctrlSum);

            // A missing initiator name throws before the counters below are reset.
            if (d.Initiator == null || d.Initiator.Name.IsNullOrWhiteSpace())
                throw new Exception("Initiating Party Identifier can not be empty.");

            var initgPty = new XElement("InitgPty");
            initgPty.Add(new XElement("Nm", d.Initiator.Name.ConvertToIso20022().Cut(70)));
            grpHdr.Add(initgPty);

            // These counters are incremented per transaction in BuildTransactionInformation and
            // checked in Total.
            numberOfTransactions = 0;
            totalAmount = 0;
        }

        /// <summary>
        /// No-op; grouping into PmtInf blocks comes from transaction content, not from batch
        /// callbacks.
        /// </summary>
        public virtual void Batch(DirectDebitBatchInformation b, byte[] data)
        {
        }
        /// <summary>
        /// The call order matters: BuildPaymentInformation writes PmtInfId and InstrId into
        /// t.Identifier and sets curBLvlSum, and BuildTransactionInformation relies on both. The
        /// returned block may already hold earlier transactions; txInf is appended to it.
        /// </summary>
        public virtual void Invoice(TransactionDirectDebit t, byte[] data)
        {
            XElement pmtInf = BuildPaymentInformation(t);
            XElement txInf = BuildTransactionInformation(t);
            pmtInf.Add(txInf);
        }

        public virtual void Total(Total t, byte[] data)
        {
            // Each block's NbOfTxs and CtrlSum text is filled only now, after every transaction
            // has added to its running values.
            if (this.writeBLvlSum)
            {
                foreach (var bLvlSum in this.bLvlSumList)
                {
                    bLvlSum.NbOfTrx.Add(bLvlSum.NbOfTrxCalc.ToString());
                    bLvlSum.CtrlSum.Add(bLvlSum.CtrlSumCalc.ToStringWithPoint(2));
                }
            }

            decimal value = t.TotalAmount;
            // Decimal equality ignores scale. For example, transactions 10.00 and 5.50 give 15.50,
            // and a passed total of 15.5 is accepted. A mismatch throws before any header value or
            // output is written.
            if (totalAmount != value)
                throw new Exception(string.Format("Total amount has a wrong value. Expected[{0}], Passes[{1}]", totalAmount, value));

            nbOfTxs.Add(numberOfTransactions.ToString());
            ctrlSum.Add(totalAmount.ToStringWithPoint(2));

            // Every descendant element of root goes through FixNameSpace with xmlns, because the
            // elements were created with plain names.
            foreach (var elem in root.Descendants())
                this.FixNameSpace(elem, xmlns);

            // Written only after all placeholders are filled.
            WriteOutputStream();
        }

        public virtual void EndOfFile(System.Collections.Generic.List<DataContracts.Error> errorList = null)
        {
        }

        /// <summary>
        /// The whole PmtInf content is built before the lookup because its XML text plus the
        /// currency is the merge key. Two transactions share a block only if every field written
        /// here is equal. Block-sum placeholders are still empty, so they do not change the key.
        /// </summary>
        public virtual XElement BuildPaymentInformation(TransactionDirectDebit t)
        {
            var localInstrumentText = string.Empty;

            XElement pmtInf = new XElement("PmtInf");

            pmtInf.Add(new XElement("PmtMtd", "DD"));

            // BtchBookg is emitted only when the flag is set.
            if (t.BatchBooking.HasValue)
                pmtInf.Add(new XElement("BtchBookg", (t.BatchBooking.Value ? "true" : "false")));

            // Always created, but registered and filled only when writeBLvlSum is true.
            BLvlCtrlSumNbrOfTrx bLvlSum = new BLvlCtrlSumNbrOfTrx();
            if (this.writeBLvlSum)
            {
                bLvlSum.NbOfTrx = new XElement("NbOfTxs");
                pmtInf.Add(bLvlSum.NbOfTrx);

                bLvlSum.CtrlSum = new XElement("CtrlSum");
                pmtInf.Add(bLvlSum.CtrlSum);
            }

            XElement pmtTpInf = new XElement("PmtTpInf");
            pmtInf.Add(pmtTpInf);

            pmtTpInf.Add(new XElement("SvcLvl",
                      new XElement("Cd", "SEPA")));

            if (t.LocalInstrument == null)
                throw new Exception("Local Instrument cannot be empty.");

            localInstrumentText = t.LocalInstrument.Code.GetEnumDescription();
            // For example, a first transaction with CORE and a second with B2B throws, naming both
            // codes.
            if (!string.IsNullOrEmpty(lastLocalInstrument) && lastLocalInstrument != localInstrumentText)
                throw new Exception(string.Format("Different values for the 'Local Instrument' are in a message not allowed! [{0}] / [{1}]", localInstrumentText, lastLocalInstrument));
            lastLocalInstrument = localInstrumentText;

            // Only CORE and B2B are accepted.
            if (lastLocalInstrument != "CORE" && lastLocalInstrument != "B2B")
                throw new Exception(string.Format("Local Instrument allowed only the values 'CORE' and 'B2B'. [{0}]", lastLocalInstrument));

            pmtTpInf.Add(new XElement("LclInstrm",
                      new XElement("Cd", lastLocalInstrument)));
            pmtTpInf.Add(new XElement("SeqTp",
                    t.SequenceType.GetEnumDescription()));

            // Date only, with no time part.
            pmtInf.Add(new XElement("ReqdColltnDt", t.RequestedCollectionDate.ToString("yyyy-MM-dd")));
            if (t.Creditor == null || t.Creditor.Name.IsNullOrWhiteSpace())
                throw new Exception("Creditor cannot be empty.");
            Iso20022Writer.WriteParty("Cdtr", t.Creditor, pmtInf, null, true);

            if (t.CreditorAccount.IsNullOrWhiteSpace())
                throw new Exception("Creditor account cannot be empty.");
            // Validation runs on the raw value; the IBAN is written with spaces removed and in
            // upper case.
            if (!this.IsValidIban(t.CreditorAccount))
                throw new Exception(string.Format("Creditor account must be a valid iban! [{0}]", t.CreditorAccount));
            XElement cdtrAcct = new XElement("CdtrAcct", new XElement("Id", new XElement("IBAN", this.GetTechnicalFormatIban(t.CreditorAccount))));
            if (!string.IsNullOrEmpty(t.CreditorAccountCurrency))
                cdtrAcct.Add(new XElement("Ccy", t.CreditorAccountCurrency));
            pmtInf.Add(cdtrAcct);

            XElement cdtrAgt = new XElement("CdtrAgt");
            XElement finInstnId = new XElement("FinInstnId");
            // Without a BIC, the creditor agent is written as Othr/Id NOTPROVIDED; with a BIC, the
            // BIC must validate and is upper-cased.
            if (t.CreditorAgent != null && (!t.CreditorAgent.Bic.IsNullOrWhiteSpace()))
            {
                if (!IsValidBic(t.CreditorAgent.Bic))
                    throw new Exception(string.Format("BIC of creditor agent is not valid [{0}].", t.CreditorAgent.Bic));
                finInstnId.Add(new XElement("BIC", t.CreditorAgent.Bic.ConvertToIso20022().ToUpper()));
            }
            else
            {
                finInstnId.Add(new XElement("Othr", new XElement("Id", "NOTPROVIDED")));
            }
            cdtrAgt.Add(finInstnId);
            pmtInf.Add(cdtrAgt);

            // The charge bearer is always SLEV.
            pmtInf.Add(new XElement("ChrgBr", "SLEV"));
            if (t.CreditorSchemeIdentification == null || t.CreditorSchemeIdentification.Id.IsNullOrWhiteSpace())
                throw new Exception("Creditor Identifier (CI) cannot be empty!");
            XElement othr = new XElement("Othr");
            othr.Add(new XElement("Id", t.CreditorSchemeIdentification.Id));
            othr.Add(new XElement("SchmeNm", new XElement("Prtry", "SEPA")));
            pmtInf.Add(new XElement("CdtrSchmeId", new XElement("Id", new XElement("PrvtId", othr))));

            // Returns either pmtInf, now prefixed with a PmtInfId and appended to the frame, or an
            // earlier block with the same key; in the second case the pmtInf built here is
            // discarded.
            XElement existingOrNewPmtInf = base.GetOrCreatePmntInf(pmtInf, t);

            // GetOrCreatePmntInf has already written PmtInfId back into t.Identifier, so it is
            // read again here. A block-sum entry is registered only for a PmtInfId not seen
            // before; otherwise the existing entry becomes current and the new placeholders in pmtInf
            // are unused.
            if (this.writeBLvlSum)
            {
                IdentifierPainTransaction ipt = new IdentifierPainTransaction();
                ipt.Deserialize(t.Identifier);

                var chk = this.bLvlSumList.Where(x => x.PmntInfId == ipt.PmtInfId).FirstOrDefault();
                if (chk == null)
                {
                    bLvlSum.PmntInfId = ipt.PmtInfId;
                    this.bLvlSumList.Add(bLvlSum);
                    this.curBLvlSum = bLvlSum;
                }
                else
                    this.curBLvlSum = chk;
            }

            return existingOrNewPmtInf;
        }

        /// <summary>
        /// Reads the InstrId that GetOrCreatePmntInf wrote into t.Identifier, so it must run after
        /// BuildPaymentInformation.
        /// </summary>
        public virtual XElement BuildTransactionInformation(TransactionDirectDebit t)
        {
            XElement dbtrElement = null;

            XElement drctDbtTxInf = new XElement("DrctDbtTxInf");

            XElement pmtId = new XElement("PmtId");
            drctDbtTxInf.Add(pmtId);

            var painTrx = new IdentifierPainTransaction();
            painTrx.Deserialize(t.Identifier);

            // InstrId is emitted only when the identifier carries one.
            if (!painTrx.InstrId.IsNullOrWhiteSpace())
                pmtId.Add(new XElement("InstrId", painTrx.InstrId.Cut(35)));
            // A missing EndToEndId is replaced by NOTPROVIDED and written back into t.
            if (t.EndToEndId.IsNullOrWhiteSpace())
                t.EndToEndId = "NOTPROVIDED";
            pmtId.Add(new XElement("EndToEndId", t.EndToEndId.Cut(35)));

            string amountText;
            // The amount text has zero or two decimal places depending on the currency; the totals
            // below use the unformatted t.Amount.
            if (Currencies.IsCurrencyWithoutDecimal(t.Currency))
                amountText = t.Amount.ToStringWithPoint(0);
            else
                amountText = t.Amount.ToStringWithPoint(2);

            XElement instdAmt = new XElement("InstdAmt", amountText);
            instdAmt.Add(new XAttribute("Ccy", t.Currency.Trim().ToUpper()));
            drctDbtTxInf.Add(instdAmt);

            this.totalAmount += t.Amount;
            numberOfTransactions++;

            if (this.writeBLvlSum)
            {
                // curBLvlSum is the block this transaction was placed in, as chosen by
                // BuildPaymentInformation.
                this.curBLvlSum.NbOfTrxCalc++;
                this.curBLvlSum.CtrlSumCalc += t.Amount;
            }

            // A mandate identification is required before any mandate data is written.
            if (t.MandateReleatedInformation == null || t.MandateReleatedInformation.MandateIdentification.IsNullOrWhiteSpace())
                throw new Exception("Mandate identification cannot be empty!");
            Iso20022Writer.WriteMandateReleatedInformation(t.MandateReleatedInformation, drctDbtTxInf, null, null);
            Iso20022Writer.WriteParty("UltmtCdtr", t.UltimateCreditor, drctDbtTxInf, null, true);

            dbtrElement = new XElement("DbtrAgt");
            string debitorAgentCountryId = string.Empty;
            XElement finInstnId = new XElement("FinInstnId");
            if (t.DebitorAgent != null && (!t.DebitorAgent.Bic.IsNullOrWhiteSpace()))
            {
                if (!this.IsValidBic(t.DebitorAgent.Bic))
                    throw new Exception(string.Format("BIC of debtor agent is not valid [{0}].", t.DebitorAgent.Bic));

                finInstnId.Add(new XElement("BIC", t.DebitorAgent.Bic.ConvertToIso20022().ToUpper()));
                // Characters 5 and 6 of a BIC are its country code.
                debitorAgentCountryId = t.DebitorAgent.Bic.Substring(4, 2).ToUpper();
            }
            else
            {
                finInstnId.Add(new XElement("Othr", new XElement("Id", "NOTPROVIDED")));
            }
            dbtrElement.Add(finInstnId);
            drctDbtTxInf.Add(dbtrElement);

            if (t.Debitor == null || t.Debitor.Name.IsNullOrWhiteSpace())
                throw new Exception("Debtor cannot be empty!");
            var additionalCountries = new String[] { "GG", "IM", "JE", "MC", "SM", "CH", "AD", "VA" };
            // For debtor agents in the listed countries, a debtor address is required, and an
            // empty address country is filled from the BIC country.
            if (!debitorAgentCountryId.IsNullOrWhiteSpace() && additionalCountries.Contains(debitorAgentCountryId))
            {
                // An address whose ToString("") is blank counts as missing.
                if (t.Debitor.Address == null || t.Debitor.Address.ToString("").IsNullOrWhiteSpace())
                    throw new Exception("Debtor address for not EU countries cannot be empty.");
                if (t.Debitor.Address.Country.IsNullOrWhiteSpace())
                    t.Debitor.Address.Country = debitorAgentCountryId;
            }
            Iso20022Writer.WriteParty("Dbtr", t.Debitor, drctDbtTxInf, null, true);
            // The check also runs for a null or blank account; the message then shows "null".
            if (!IsValidIban(t.DebitorAccount))
                throw new Exception(string.Format("Debtor account must be a valid IBAN [{0}].", (t.DebitorAccount.IsNullOrWhiteSpace() ? "null" : t.DebitorAccount)));
            dbtrElement = new XElement("DbtrAcct", new XElement("Id", new XElement("IBAN", this.GetTechnicalFormatIban(t.DebitorAccount))));
            drctDbtTxInf.Add(dbtrElement);

            Iso20022Writer.WriteParty("UltmtDbtr", t.UltimateDebitor, drctDbtTxInf, null, true);

            // Remittance information is written only when the reason's exact type is
            // PaymentInformationUnstructured; any other reason is left out.
            if (t.PaymentReason != null &&
                t.PaymentReason.GetType() == typeof(PaymentInformationUnstructured))
            {
                var sXml = t.PaymentReason.Accept<XElement, int>(new Iso20022Writer(), 140);
                drctDbtTxInf.Add(new XElement("RmtInf", sXml));
            }

            return drctDbtTxInf;
        }

        /// <summary>
        /// For example, "de12 3456" becomes "DE123456".
        /// </summary>
        public virtual string GetTechnicalFormatIban(string value)
        {
            return value.RemoveSpaces().ToUpper();
        }
    }
}
