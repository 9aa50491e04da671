/*
 * Writes a Swiss direct-debit initiation message (root element "CstmrDrctDbtInitn") to the output
 * stream from a sequence of parser callbacks. The calls must come in this order: Document once,
 * then Invoice for each transaction, then Total. The first Invoice builds the group header from
 * the stored document. Every Invoice validates the transaction, adds a payment information block
 * through GetOrCreatePmntInf and appends a transaction element to the block it returns. Fields
 * hold the service level, local instrument and currency of the first transaction, and later
 * transactions must match them. Total checks the accumulated sum, fills the header counters and
 * writes the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Schemas;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// Acts as the direct-debit callback sink and the pain.008 builder at once. It relies on
    /// base-class state (grpHdr, pmntInfos, nbOfTxs, ctrlSum, totalAmount, numberOfTransactions,
    /// root, xmlns) shared across all calls.
    /// </summary>
    internal class Pain008Writer : Pain00xWriter, IWriter, IDirectDebitCallbacks
    {
        /// <summary>
        /// May be null. It is asked through LsvId for an LSV identifier when the initiator or
        /// creditor scheme id is not usable as given.
        /// </summary>
        private IDirectDebitInfo callback;
        /// <summary>
        /// Starts as the initiator id chosen in BuildGroupHeader. BuildPaymentInformation may
        /// replace it through the callback for CHDD, and it is then checked as an RS-PID and used
        /// as the creditor scheme id.
        /// </summary>
        string senderId = string.Empty;

        /// <summary>
        /// An empty string means no transaction has been seen yet. The first transaction sets each
        /// of these fields, and any later differing value throws, so one message carries a single
        /// service level, local instrument and currency.
        /// </summary>
        string lastServiceLevel = string.Empty;
        string lastLocalInstrument = string.Empty;
        string lastCurrency = string.Empty;
        /// <summary>
        /// Stays null until Document is called. Invoice refuses to build a header without it, and
        /// Document refuses a second call once it is set.
        /// </summary>
        DirectDebitDocument curDoc = null;
        /// <summary>
        /// Set by BuildGroupHeader, so the header is built only on the first Invoice after
        /// Document.
        /// </summary>
        bool headerCreated;


        /// <summary>
        /// The schema enum is turned into schema info by SchemaHelper and passed to the base
        /// together with the message root name.
        /// </summary>
        public Pain008Writer(Stream output, IDirectDebitInfo cb, SchemaDirectDebit schema)
            : base(output, SchemaHelper.GetSchemaInfo(schema), "CstmrDrctDbtInitn")
        {
            this.callback = cb;
            senderId = string.Empty;
            lastServiceLevel = string.Empty;
            lastLocalInstrument = string.Empty;
            curDoc = null;
            headerCreated = false;
        }


        /// <summary>
        /// Only stores the header data. The group header is built later, because it needs the first
        /// transaction's service level.
        /// </summary>
        public void Document(DirectDebitDocument d, byte[] data)
        {
            // A second call throws instead of replacing the document, since header fields written
            // from the first one would then no longer match.
            if (curDoc != null)
            {
                throw new Exception("Call 'Document' can be called only once!");
            }
            this.curDoc = d;
            headerCreated = false;
        }

        /// <summary>
        /// Batch records are ignored. Payment information blocks are formed per transaction in
        /// BuildPaymentInformation instead.
        /// </summary>
        public void Batch(DirectDebitBatchInformation b, byte[] data)
        { }


        /// <summary>
        /// Handles one transaction. On the first call it also builds the group header, which resets
        /// the transaction count and sum before anything is accumulated.
        /// </summary>
        public void Invoice(TransactionDirectDebit t, byte[] data)
        {
            if (!headerCreated)
            {
                if (curDoc == null)
                {
                    throw new Exception("Payment document (header information) cannot be empty!");
                }

                this.BuildGroupHeader(t);
            }

            // Payment information must be built before the transaction, because it validates and
            // records lastServiceLevel, and BuildTransactionInformation branches on that field for
            // the EndToEndId, agents, accounts and remittance rules.
            var infElement = this.BuildPaymentInformation(t);
            var transElement = this.BuildTransactionInformation(t);
            // The transaction is added to the element returned by GetOrCreatePmntInf, which is not
            // necessarily the new block built for this transaction.
            infElement.Add(transElement);
        }


        /// <summary>
        /// Finishes the message and writes it out, so it has to come after every Invoice call.
        /// </summary>
        public void Total(Total t, byte[] data)
        {
            decimal amount = t.TotalAmount;
            // Decimal equality ignores scale, so a declared 100.50 matches an accumulated 100.5,
            // but any difference of even 0.01 throws and nothing is written.
            if (totalAmount != amount)
            {
                throw new Exception(string.Format("Total amount has a wrong value. Expected[{0}], Passes[{1}]", totalAmount, amount));
            }

            // Fills the NbOfTxs and CtrlSum placeholders that BuildGroupHeader added empty, now
            // that every transaction has been counted.
            nbOfTxs.Add(numberOfTransactions.ToString());
            ctrlSum.Add(totalAmount.ToStringWithPoint(2));

            // Every element is created with a plain name and no namespace, so each descendant of
            // root is passed to FixNameSpace with xmlns before serialization.
            foreach (var element in root.Descendants())
            {
                FixNameSpace(element, xmlns);
            }
            WriteOutputStream();
        }


        /// <summary>
        /// Does nothing, because the output is already written in Total.
        /// </summary>
        public void EndOfFile(List<Error> errorList = null)
        { }


        /// <summary>
        /// Validates the service level, makes sure a message id exists, and writes MsgId, CreDtTm,
        /// the empty counters and InitgPty into grpHdr. It also resets the running totals.
        /// </summary>
        private void BuildGroupHeader(TransactionDirectDebit t)
        {
            string tmp = string.Empty;
            // Defaults to CHTA. It switches to CHDD only when the trimmed, upper-cased service
            // level is exactly "CHDD", so " chdd " is accepted as CHDD.
            LsvType lsvType = LsvType.CHTA;

            // Validate Service Level
            if ((t.ServiceLevel == null) || (t.ServiceLevel.Proprietary.IsNullOrWhiteSpace()))
            {
                throw new Exception("Service Level cannot be empty. Allowed values 'CHDD' or 'CHTA'.");
            }

            tmp = t.ServiceLevel.Proprietary.Trim().ToUpper();
            if ((tmp != "CHDD") && (tmp != "CHTA"))
            {
                throw new Exception(string.Format("Service Level allowed only the values 'CHDD' or 'CHTA'. [{0}]", tmp));
            }
            if (tmp == "CHDD")
            {
                lsvType = LsvType.CHDD;
            }


            // Clears the base list of payment information blocks, so grouping starts fresh for
            // this message.
            pmntInfos.Clear();

            IdentifierPainDocument idd = new IdentifierPainDocument();
            // Both branches do the same thing whatever Deserialize returns. A blank MsgId is
            // replaced by a GUID in "N" form (32 hex digits, no hyphens), and the identifier is
            // serialized back onto the document so the generated id stays with it.
            if (!idd.Deserialize(curDoc.Identifier))
            {
                if (idd.MsgId.IsNullOrWhiteSpace())
                {
                    idd.MsgId = Guid.NewGuid().ToString("N");
                }
                curDoc.Identifier = idd.Serialize(curDoc.Identifier);
            }
            else
            {
                if (idd.MsgId.IsNullOrWhiteSpace())
                {
                    idd.MsgId = Guid.NewGuid().ToString("N");
                }
                curDoc.Identifier = idd.Serialize(curDoc.Identifier);
            }

            // Truncated to 35 characters. A 32-character generated GUID always fits.
            grpHdr.Add(new XElement("MsgId", idd.MsgId.Cut(35)));

            // DateTime.MinValue is treated as "not set". The document is then stamped with the
            // local time, and the "s" format writes it without an offset, for example
            // 2000-01-31T14:05:09.
            if (curDoc.CreatedAt == DateTime.MinValue)
            {
                curDoc.CreatedAt = DateTime.Now;
            }
            grpHdr.Add(new XElement("CreDtTm", curDoc.CreatedAt.ToString("s")));

            // The empty elements are kept in fields so Total can fill them after the last
            // transaction.
            nbOfTxs = new XElement("NbOfTxs");
            grpHdr.Add(nbOfTxs);

            ctrlSum = new XElement("CtrlSum");
            grpHdr.Add(ctrlSum);

            // Initating Party
            Identification<string> initgId = null;
            string initiatorId = string.Empty;
            // Only the first "Other" identification of the initiator is considered.
            if (curDoc.Initiator?.Id?.Other != null)
            {
                initgId = curDoc.Initiator.Id.Other.FirstOrDefault();
            }
            if (initgId != null && !initgId.Id.IsNullOrWhiteSpace())
            {
                initiatorId = initgId.Id.ConvertToIso20022().Trim();
            }
            // For CHTA a usable id has exactly 5 characters. For example "1234" or an empty id is
            // handed to the callback together with the original value. With no callback, the
            // null-conditional call yields null.
            if (lsvType == LsvType.CHTA)
            {
                // If Service Level == 'CHTA' then Initating Party Identifier needs a 5-digit IID (from the Establishment IID file)
                if ((initiatorId.IsNullOrWhiteSpace()) || (initiatorId.Length != 5))
                {
                    initiatorId = callback?.LsvId(lsvType, initiatorId);
                }
            }

            // For CHDD the id must pass Account.IsValidRsPid, otherwise the callback is asked for
            // a replacement.
            if (lsvType == LsvType.CHDD)
            {
                // If Service Level == 'CHDD' then Initating Party Identifier needs a Robocash Postal Identifier
                if ((initiatorId.IsNullOrWhiteSpace()) || (!Account.IsValidRsPid(initiatorId)))
                {
                    initiatorId = callback?.LsvId(lsvType, initiatorId);
                }
            }

            // Whatever came from the document or the callback, a blank result aborts the header.
            if (initiatorId.IsNullOrWhiteSpace())
            {
                throw new Exception("Initiating Party Identifier can not be empty.");
            }

            var initgPty = new XElement("InitgPty");
            // A document without an initiator gets no name here, since the identifier may have
            // come from the callback.
            if (!(curDoc.Initiator?.Name).IsNullOrWhiteSpace())
            {
                initgPty.Add(new XElement("Nm", curDoc.Initiator.Name.ConvertToIso20022().Cut(70)));
            }
            // Kept in senderId so BuildPaymentInformation can validate it for CHDD and reuse it as
            // the creditor scheme identification.
            senderId = initiatorId.ConvertToIso20022().Trim();
            initgPty.Add(
                new XElement("Id",
                    new XElement("OrgId",
                        new XElement("Othr",
                            new XElement("Id", senderId)
                        )
                    )
                )
            );

            // Contact details are added only when they carry a name or an "other" value, because
            // XElement.IsEmpty is true while ctcDtls has no content.
            if (curDoc.Initiator?.ContactDetails != null)
            {
                var ctcDtls = new XElement("CtctDtls");
                if (!curDoc.Initiator.ContactDetails.Name.IsNullOrWhiteSpace())
                {
                    ctcDtls.Add(new XElement("Nm", curDoc.Initiator.ContactDetails.Name.Cut(70)));
                }
                if (!curDoc.Initiator.ContactDetails.Other.IsNullOrWhiteSpace())
                {
                    ctcDtls.Add(new XElement("Othr", curDoc.Initiator.ContactDetails.Other));
                }

                if (!ctcDtls.IsEmpty)
                {
                    initgPty.Add(ctcDtls);
                }
            }

            grpHdr.Add(initgPty);

            // Zeroed here so the sums checked in Total cover only transactions added after this
            // header.
            numberOfTransactions = 0;
            totalAmount = 0;

            headerCreated = true;
        }


        /// <summary>
        /// Builds a candidate PmtInf block with payment type, collection date, creditor, creditor
        /// account, agent and scheme id, validating each against the message's service level. It
        /// returns whatever GetOrCreatePmntInf gives back for the block.
        /// </summary>
        private XElement BuildPaymentInformation(TransactionDirectDebit t)
        {
            string tmp = string.Empty;
            XElement res = new XElement("PmtInf");
            res.Add(new XElement("PmtMtd", "DD"));

            #region Service Level

            // Validate Service Level
            if ((t.ServiceLevel == null) || (t.ServiceLevel.Proprietary.IsNullOrWhiteSpace()))
            {
                throw new Exception("Service Level cannot be empty. Allowed values 'CHDD' or 'CHTA'.");
            }

            tmp = t.ServiceLevel.Proprietary.Trim().ToUpper();
            if ((tmp != "CHDD") && (tmp != "CHTA"))
            {
                throw new Exception(string.Format("Service Level allowed only the values 'CHDD' or 'CHTA'. [{0}]", tmp));
            }

            // For example, a first transaction with CHDD and a second with CHTA throws here.
            if (!string.IsNullOrEmpty(lastServiceLevel) && (lastServiceLevel != tmp))
            {
                throw new Exception(string.Format("Different Service Level in a message are not allowed! [{0}] / [{1}]", tmp, lastServiceLevel));
            }
            lastServiceLevel = tmp;

            var pmtTpInf = new XElement("PmtTpInf");
            res.Add(pmtTpInf);
            pmtTpInf.Add(new XElement("SvcLvl", new XElement("Prtry", lastServiceLevel)));

            // If Service Level == 'CHDD' then Creditor Scheme Identification needs to be sent within the file
            if ((t.CreditorSchemeIdentification != null)
                && (!t.CreditorSchemeIdentification.Id.IsNullOrWhiteSpace())
                && (lastServiceLevel == "CHDD")
                && (t.CreditorSchemeIdentification.Id.Length == 6)
                && (callback != null))
            {
                senderId = callback.LsvId(LsvType.CHDD, t.CreditorSchemeIdentification.Id);
            }
            #endregion

            #region Local Instrument

            // Validate Local Instrument
            if ((t.LocalInstrument == null) || (t.LocalInstrument.Proprietary.IsNullOrWhiteSpace()))
            {
                throw new Exception("Local Instrument cannot be empty.");
            }

            tmp = t.LocalInstrument.Proprietary.Trim().ToUpper();
            // Compared after Trim and ToUpper, so "ddcor1" and "DDCOR1" count as the same
            // instrument.
            if (!string.IsNullOrEmpty(lastLocalInstrument) && (lastLocalInstrument != tmp))
            {
                throw new Exception(string.Format("Different values for the 'Local Instrument' are in a message not allowed! [{0}] / [{1}]", tmp, lastLocalInstrument));
            }
            lastLocalInstrument = tmp;

            // CHDD requires a valid RS-PID as sender and the instruments DDCOR1 or DDB2B. CHTA
            // accepts only LSV+ or BDD.
            if (lastServiceLevel == "CHDD")
            {
                if (!Account.IsValidRsPid(senderId))
                {
                    throw new Exception(string.Format("CHDD: The given RS-PID is not valid. [{0}]", senderId));
                }

                if ((lastLocalInstrument != "DDCOR1") && (lastLocalInstrument != "DDB2B"))
                {
                    throw new Exception(string.Format("CHDD: Local Instrument allowed only the values 'DDCOR1' and 'DDB2B'. [{0}]", lastLocalInstrument));
                }
            }

            if ((lastServiceLevel == "CHTA") && (lastLocalInstrument != "LSV+") && (lastLocalInstrument != "BDD"))
            {
                throw new Exception(string.Format("CHTA: Local Instrument allowed only the values 'LSV+' and 'BDD'. [{0}]", lastLocalInstrument));
            }

            pmtTpInf.Add(new XElement("LclInstrm", new XElement("Prtry", lastLocalInstrument)));

            // Written as a date only, with the time of day dropped.
            res.Add(new XElement("ReqdColltnDt", t.RequestedCollectionDate.ToString("yyyy-MM-dd")));

            // Only the creditor's name is required here. Other party details are left to
            // WriteParty.
            if (t.Creditor == null || t.Creditor.Name.IsNullOrWhiteSpace())
            {
                throw new Exception("Creditor cannot be empty.");
            }

            #endregion

            #region Creditor

            Iso20022Writer.WriteParty("Cdtr", t.Creditor, res, null, false);

            if (t.CreditorAccount.IsNullOrWhiteSpace())
            {
                throw new Exception("Creditor account cannot be empty.");
            }

            // Create Creditor Account
            if (Account.IsValidBankAccount(t.CreditorAccount))
            {
                if ((lastServiceLevel == "CHTA") && !t.CreditorAccount.StartsWith("CH") && !t.CreditorAccount.StartsWith("LI"))
                {
                    throw new Exception(string.Format("CHTA: The given IBAN for the creditor account is not from Switzerland or Liechtenstein. [{0}]", t.CreditorAccount));
                }

                if ((lastServiceLevel == "CHDD") && !t.CreditorAccount.IsIBANSwissPostalAccount())
                {
                    throw new Exception(string.Format("CHDD: The given IBAN for the creditor account is not a postal account. [{0}]", t.CreditorAccount));
                }

                res.Add(
                    new XElement("CdtrAcct",
                        new XElement("Id",
                            new XElement("IBAN", t.CreditorAccount.GetTechnicalFormatBankAccount(false))
                        )
                    )
                );
            }
            else
            {
                // Values that are not IBANs are rejected for CHTA. Because the service level is
                // already limited to CHDD or CHTA, any value reaching the postal check is CHDD and
                // must be a postal account. It is then written under Othr, cut to 34 characters.
                if (lastServiceLevel == "CHTA")
                {
                    throw new Exception(string.Format("CHTA: Only IBAN for the creditor account is allowed. [{0}]", t.CreditorAccount));
                }

                if ((lastServiceLevel == "CHDD") && !t.CreditorAccount.IsValidPostalAccount())
                {
                    throw new Exception(string.Format("CHDD: The given creditor account is not a postal account. [{0}]", t.CreditorAccount));
                }

                res.Add(
                        new XElement("CdtrAcct",
                        new XElement("Id",
                        new XElement("Othr",
                        new XElement("Id", t.CreditorAccount.Cut(34)))))
                );
            }

            #endregion

            #region Creditor Agent

            // For CHDD the creditor agent is written with a fixed clearing member id, and
            // t.CreditorAgent is not read.
            if (lastServiceLevel == "CHDD")
            {
                // Validate Creditor Agent for Service Level = 'CHDD'
                // RC BC
                res.Add(
                    new XElement("CdtrAgt",
                    new XElement("FinInstnId",
                    new XElement("ClrSysMmbId",
                    new XElement("MmbId", "09000")))));
            }
            else
            {
                // Validate Creditor Agent
                if (t.CreditorAgent == null)
                {
                    throw new Exception("Creditor agent cannot be empty.");
                }

                // For CHTA the creditor agent needs its Csi (IID). An optional "Other" id is
                // appended after ClrSysMmbId.
                if (lastServiceLevel == "CHTA")
                {
                    if (t.CreditorAgent.Csi.IsNullOrWhiteSpace())
                    {
                        throw new Exception("Creditor agent IID cannot be empty");
                    }

                    // always create the `FinInstnId` element manually, to fit into the format ('ClrSysMmbId' first...)
                    var xFinInstnId = new XElement("FinInstnId");
                    // add IID
                    xFinInstnId.Add(new XElement("ClrSysMmbId", new XElement("MmbId", t.CreditorAgent.Csi)));

                    if ((t.CreditorAgent.Other != null) && !t.CreditorAgent.Other.Id.IsNullOrWhiteSpace())
                    {
                        xFinInstnId.Add(new XElement("Othr", new XElement("Id", t.CreditorAgent.Other.Id)));
                    }

                    res.Add(new XElement("CdtrAgt", new XElement(xFinInstnId)));
                }
                else
                {
                    Iso20022Writer.WriteAgent("CdtrAgt", t.CreditorAgent, res, null, "CH", true);
                }
            }
            #endregion

            #region Creditor Identifier
            // The scheme name depends on the service level. CHDD is written as "CHDD" with
            // senderId. CHTA is written as "CHLS" with the transaction's creditor scheme id,
            // falling back to senderId when that id is blank.
            tmp = string.Empty;
            string strIdentification = string.Empty;

            switch (lastServiceLevel)
            {
                case "CHDD":
                    tmp = "CHDD";
                    strIdentification = senderId;
                    break;
                case "CHTA":
                    tmp = "CHLS";
                    strIdentification = senderId;
                    if ((t.CreditorSchemeIdentification != null) && (!t.CreditorSchemeIdentification.Id.IsNullOrWhiteSpace()))
                    {
                        strIdentification = t.CreditorSchemeIdentification.Id;
                    }
                    break;
                default:
                    // Should not be handled here
                    break;
            }

            // CdtrSchmeId is written only when both the scheme name and the id are non-blank.
            if (!tmp.IsNullOrWhiteSpace() && !strIdentification.IsNullOrWhiteSpace())
            {
                var idElement = new XElement("Othr");
                idElement.Add(new XElement("Id", strIdentification));
                idElement.Add(new XElement("SchmeNm", new XElement("Prtry", tmp)));
                res.Add(new XElement("CdtrSchmeId", new XElement("Id", new XElement("PrvtId", idElement))));
            }

            #endregion

            return GetOrCreatePmntInf(res, t);
        }


        /// <summary>
        /// Builds one DrctDbtTxInf element from a transaction and adds its amount to the running
        /// totals. It reads lastServiceLevel, so it must run after BuildPaymentInformation for the
        /// same transaction.
        /// </summary>
        private XElement BuildTransactionInformation(TransactionDirectDebit t)
        {
            XElement res;
            string tmp = string.Empty;

            res = new XElement("DrctDbtTxInf");

            #region PmtID

            var pmntId = new XElement("PmtId");
            res.Add(pmntId);

            // Validate InstrId and EndToEndId
            IdentifierPainTransaction idt = new IdentifierPainTransaction();
            // InstrId is optional and is read from the transaction's serialized identifier. It is
            // written only when present, cut to 35 characters.
            idt.Deserialize(t.Identifier);
            if (!idt.InstrId.IsNullOrWhiteSpace())
            {
                pmntId.Add(new XElement("InstrId", idt.InstrId.Cut(35)));
            }

            // A missing EndToEndId becomes "NOTPROVIDED" for CHTA or a value from GetEndToEndId
            // for CHDD. The value is stored back on the transaction.
            if (t.EndToEndId.IsNullOrWhiteSpace())
            {
                if (lastServiceLevel == "CHTA")
                {
                    t.EndToEndId = "NOTPROVIDED";
                }
                else
                {
                    t.EndToEndId = GetEndToEndId();
                }
            }

            pmntId.Add(new XElement("EndToEndId", t.EndToEndId.Cut(35)));
            #endregion

            #region Currency

            // Validate Currency
            tmp = t.Currency.Trim().ToUpper();
            if ((lastServiceLevel == "CHDD") || (lastServiceLevel == "CHTA"))
            {
                if ((tmp != "CHF") && (tmp != "EUR"))
                {
                    throw new Exception(string.Format("For the currency are only 'CHF' or 'EUR' allowed! [{0}]", tmp));
                }
            }

            // The first transaction fixes lastCurrency, and later ones with a different currency
            // throw.
            if (!lastCurrency.IsNullOrWhiteSpace() && (lastCurrency != tmp))
            {
                throw new Exception(string.Format("Different currencies in a message are not allowed! [{0}] / [{1}]", tmp, lastCurrency));
            }
            lastCurrency = tmp;

            // Currencies flagged by IsCurrencyWithoutDecimal are written with 0 decimal places,
            // and all others with 2.
            var amountStr = Currencies.IsCurrencyWithoutDecimal(tmp) ? t.Amount.ToStringWithPoint(0) : t.Amount.ToStringWithPoint(2);
            XElement amount = new XElement("InstdAmt", amountStr);
            amount.Add(new XAttribute("Ccy", tmp));
            res.Add(amount);

            // Accumulates the amount and count that Total later compares with the declared total.
            this.totalAmount += t.Amount;
            this.numberOfTransactions++;

            #endregion


            Iso20022Writer.WriteParty("UltmtCdtr", t.UltimateCreditor, res, null, false);

            #region Debtor Agent
            // Mirrors the creditor agent: CHDD uses the fixed clearing member id, and CHTA
            // requires an IID and writes only ClrSysMmbId, with no BIC.
            if (lastServiceLevel == "CHDD")
            {
                // Validate Debtor Agent for Service Level = 'CHDD'
                // RC BC
                res.Add(
                    new XElement("DbtrAgt",
                    new XElement("FinInstnId",
                    new XElement("ClrSysMmbId",
                    new XElement("MmbId", "09000")))));
            }
            else
            {
                // Validate Debtor Agent
                if (t.DebitorAgent == null)
                {
                    throw new Exception("Debtor agent cannot be empty");
                }

                if (lastServiceLevel == "CHTA")
                {
                    if (t.DebitorAgent.Csi.IsNullOrWhiteSpace())
                    {
                        throw new Exception("Debitor agent IID cannot be empty");
                    }

                    // CHTA supports IID only (no BIC)
                    // Add IID
                    res.Add(new XElement("DbtrAgt",
                        new XElement("FinInstnId",
                            new XElement("ClrSysMmbId", new XElement("MmbId", t.DebitorAgent.Csi)))));
                }
                else
                {
                    Iso20022Writer.WriteAgent("DbtrAgt", t.DebitorAgent, res, null, "CH", true);
                }
            }
            #endregion

            #region Debtor

            if (t.Debitor == null)
            {
                throw new Exception("Debtor cannot be empty");
            }

            Iso20022Writer.WriteParty("Dbtr", t.Debitor, res, null, false);
            #endregion

            #region Debtor Account

            // Debtor account: values accepted as bank accounts follow the same CHTA country and
            // CHDD postal IBAN rules as the creditor. Values that are not IBANs are rejected for
            // CHTA and otherwise written under Othr, cut to 34 characters.
            if (t.DebitorAccount.IsNullOrWhiteSpace())
            {
                throw new Exception("Debtor account cannot be empty");
            }

            if (Account.IsValidBankAccount(t.DebitorAccount))
            {
                if ((lastServiceLevel == "CHTA") && !t.DebitorAccount.StartsWith("CH") && !t.DebitorAccount.StartsWith("LI"))
                {
                    throw new Exception(string.Format("CHTA: The given IBAN for the debtor account is not from Switzerland or Liechtenstein. [{0}]", t.DebitorAccount));
                }

                if ((lastServiceLevel == "CHDD") && !t.DebitorAccount.IsIBANSwissPostalAccount())
                {
                    throw new Exception(string.Format("CHDD: The given IBAN for the debtor account is not a postal account. [{0}]", t.DebitorAccount));
                }

                res.Add(
                    new XElement("DbtrAcct",
                        new XElement("Id",
                            new XElement("IBAN", t.DebitorAccount.GetTechnicalFormatBankAccount(false))
                        )
                    )
                );
            }
            else
            {
                if (lastServiceLevel == "CHTA")
                {
                    throw new Exception(string.Format("CHTA: Only IBAN for the debtor account is allowed. [{0}]", t.DebitorAccount));
                }

                res.Add(
                        new XElement("DbtrAcct",
                        new XElement("Id",
                        new XElement("Othr",
                        new XElement("Id", t.DebitorAccount.Cut(34)))))
                );
            }
            #endregion

            Iso20022Writer.WriteParty("UltmtDbtr", t.UltimateDebitor, res, null, false);

            #region Structured / Unstructured

            // For CHTA, structured remittance with a creditor reference type of ESR or IPI is
            // mandatory, and ESR also needs a reference number. For CHDD the structured part is
            // removed from the transaction, so only the unstructured part is written, limited to
            // 140.
            if (t.RemittanceInformation != null)
            {
                if (lastServiceLevel == "CHTA")
                {
                    if (t.RemittanceInformation?.Strd?.CreditorRefInfo?.Type == null)
                    {
                        throw new Exception(string.Format("CHTA: Structured remittance information cannot be empty."));
                    }
                    tmp = t.RemittanceInformation.Strd.CreditorRefInfo.Type.Proprietary;
                    if ((tmp != "ESR") && (tmp != "IPI"))
                    {
                        throw new Exception(string.Format("CHTA: For reference type are only 'ESR' or 'IPI' allowed. [{0}]", tmp));
                    }

                    if (tmp == "ESR" && t.RemittanceInformation.Strd.CreditorRefInfo.Reference.IsNullOrWhiteSpace())
                    {
                        throw new Exception(string.Format("CHTA: Reference number for ESR transaction cannot be empty."));
                    }
                }

                if (lastServiceLevel == "CHDD")
                {
                    t.RemittanceInformation.Strd = null;
                }

                Iso20022Writer.WriteRemittanceInformation(t.RemittanceInformation, res, 140);
            }
            else if (t.PaymentReason != null)
            {
                if ((lastServiceLevel == "CHDD") && (t.PaymentReason.GetType() == typeof(PaymentInformationUnstructured)))
                {
                    res.Add(new XElement("RmtInf", t.PaymentReason.Accept(new Iso20022Writer(), 140)));
                }

                if ((lastServiceLevel == "CHTA") && (t.PaymentReason.GetType() == typeof(PaymentInformationStructured)))
                {
                    res.Add(new XElement("RmtInf", t.PaymentReason.Accept(new Iso20022Writer(), 140)));
                }
            }
            #endregion

            return res;
        }
    }
}
