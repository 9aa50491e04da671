/*
 * Builds an ISO 20022 credit transfer initiation XML document (root element "CstmrCdtTrfInitn")
 * from a stream of writer callbacks. Document must run first: it fills the group header, leaves
 * NbOfTxs and CtrlSum empty and resets the running count and sum. Each transaction then goes
 * through the public Payment dispatcher, which picks one payment-type method; each of those builds
 * a PmtInf block and a CdtTrfTxInf block from the transaction. Building a CdtTrfTxInf adds to the
 * shared count and amount. Total checks the sum, fills the header totals, sets namespaces and
 * writes the stream. Many steps change the incoming transaction objects in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Resources;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Schemas;

using DataContract = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

using Sellaza.Welletro.Portable.FormatHandler;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// Shared state across calls: the header elements nbOfTxs and ctrlSum are created empty in
    /// Document and only get text in Total, so calls must run in the order Document, payments,
    /// Total.
    /// </summary>
    internal class Pain001Writer : Pain00xWriter, IWriter, IPaymentCallbacks
    {
        #region Constructor

        /// <summary>
        /// The schema is turned into schema info for the base writer. A null protocol is replaced
        /// by a new empty one, so Protocol is never null after construction.
        /// </summary>
        public Pain001Writer(Stream output, PaymentProtocol protocol, IPaymentInfo cb, SchemaPayment schema)
            : base(output, SchemaHelper.GetSchemaInfo(schema), "CstmrCdtTrfInitn")
        {
            // The callback is used only in Document, as the second source of a message id.
            this.callback = cb;
            if (protocol != null)
                Protocol = protocol;
            else
                Protocol = new PaymentProtocol();
        }
        #endregion

        #region Callback
        /// <summary>
        /// Asked for a message id only when the document identifier does not already hold one.
        /// </summary>
        private IPaymentInfo callback;
        #endregion

        #region Protocol
        // ReSharper disable InconsistentNaming
        private readonly PaymentProtocol Protocol;
        #endregion

        #region Document
        /// <summary>
        /// The message id is resolved in order: the id stored in the parsed identifier, then the
        /// callback, then a new GUID. The header children are appended in the order MsgId, CreDtTm,
        /// NbOfTxs, CtrlSum, InitgPty, which is the order they appear in the output.
        /// </summary>
        public void Document(DataContract.PaymentDocument d, byte[] data)
        {
            // clear all payment informations
            pmntInfos.Clear();

            // get document identifier
            var identifierDocument = new IdentifierPainDocument();
            // Both branches end the same way. Only a successfully parsed identifier can keep an
            // already stored MsgId; otherwise the callback is always asked.
            if (identifierDocument.Deserialize(d.Identifier))
            {
                // check msg id
                if (identifierDocument.MsgId.IsNullOrWhiteSpace())
                    identifierDocument.MsgId = this.callback.MsgId(d);
                // GUID fallback: the "N" format gives 32 hex digits without hyphens, so the id is
                // never empty and fits under the 35-character cut below.
                if (identifierDocument.MsgId.IsNullOrWhiteSpace())
                    identifierDocument.MsgId = Guid.NewGuid().ToString("N");
                // The resolved id is stored back on the document's identifier, so the caller can
                // see which MsgId was written.
                d.Identifier = identifierDocument.Serialize(d.Identifier);
            }
            else
            {
                // save a created ID
                identifierDocument.MsgId = this.callback.MsgId(d);
                if (identifierDocument.MsgId.IsNullOrWhiteSpace())
                    identifierDocument.MsgId = Guid.NewGuid().ToString("N");
                d.Identifier = identifierDocument.Serialize(d.Identifier);
            }

            // message identification
            // Group Header 
            grpHdr.Add(new XElement("MsgId", identifierDocument.MsgId.Cut(35)));

            // Creation date
            if (d.CreatedAt == DateTime.MinValue)
                d.CreatedAt = DateTime.Now;
            // The "s" format gives the sortable pattern yyyy-MM-ddTHH:mm:ss with no offset. A
            // MinValue creation time was replaced by local now just above.
            grpHdr.Add(new XElement("CreDtTm", d.CreatedAt.ToString("s"))); // format according ISO8601

            // Number of transactions. Gets filled in when adding transactions.
            nbOfTxs = new XElement("NbOfTxs");
            // Added empty here to fix its position in the header; Total adds the count as text.
            grpHdr.Add(nbOfTxs);

            // Control Sum. Gets filled in when adding transactions.
            ctrlSum = new XElement("CtrlSum");
            // Same as NbOfTxs: Total fills it with the accumulated amount.
            grpHdr.Add(ctrlSum);

            // Initiating Party
            var initgPty = new XElement("InitgPty");
            // && binds tighter than ||, so "UNKNOWN" is written when there is no initiator, or
            // when it has a blank name and no id. This keeps InitgPty from being empty.
            if (d.Initiator == null || d.Initiator.Name.IsNullOrWhiteSpace() && d.Initiator.Id == null)
            {
                initgPty.Add(new XElement("Nm", "UNKNOWN"));
            }
            else
            {
                if (!d.Initiator.Name.IsNullOrWhiteSpace())
                    initgPty.Add(new XElement("Nm", d.Initiator.Name.ConvertToIso20022().Cut(70)));
                if (d.Initiator.Id != null)
                {
                    var myWriter = new Iso20022Writer(); 
                    // The id is written through the Iso20022Writer visitor. Its result is wrapped
                    // in an Id element only when it has content, so an id object that produces
                    // nothing adds no empty Id.
                    var res = d.Initiator.Id.Accept<XElement, XElement>(myWriter, initgPty, null);
                    if (res != null && !res.IsEmpty)
                    {
                        initgPty.Add(new XElement("Id", res));
                    }
                }
            }
            // ContactDetails
            if (d.Initiator != null && d.Initiator.ContactDetails != null)
            {
                // CtctDtls is appended only if at least one child was added. Nm is converted and
                // cut to 70 characters, but Othr is copied as given.
                var ctctDtls = new XElement("CtctDtls");
                if (!d.Initiator.ContactDetails.Name.IsNullOrWhiteSpace())
                    ctctDtls.Add(new XElement("Nm", d.Initiator.ContactDetails.Name.ConvertToIso20022().Cut(70)));
                if (!d.Initiator.ContactDetails.Other.IsNullOrWhiteSpace())
                    ctctDtls.Add(new XElement("Othr", d.Initiator.ContactDetails.Other));
                // add ContactDetails
                if (!ctctDtls.IsEmpty)
                {
                    initgPty.Add(ctctDtls);
                }
            }
            // add Initiator
            grpHdr.Add(initgPty);

            // reset values if multiple
            numberOfTransactions = 0;
            // The counters are reset so a second Document call starts from zero;
            // BuildTransactionInformation adds to them and Total compares against them.
            totalAmount = 0;
        }
        #endregion

        #region Batch
        /// <summary>
        /// Does nothing: batch records add no XML, and each transaction builds its own PmtInf
        /// through BuildPaymentInformation.
        /// </summary>
        public void Batch(DataContract.PaymentBatchInformation batch, byte[] data)
        {
        }
        #endregion

        #region ESR Payments
        /// <summary>
        /// WIR codes CHW and WIR are rewritten to CHF on the transaction itself. They are then sent
        /// with a placeholder creditor account instead of an ESR account check. The ESR reference
        /// must be present and valid, otherwise an exception is thrown after the elements above
        /// were already built.
        /// </summary>
        public void EsrPayment(DataContract.Transaction t, byte[] data)
        {
            bool isWIRCurrency = t.Currency == "CHW" || t.Currency == "WIR";
            if (isWIRCurrency)
                t.Currency = "CHF";

            XElement pmtInf;
            XElement txInf;
            // Express, salary or pension transactions carry PmtTpInf at PmtInf level through
            // variant B, which can add InstrPrty HIGH and CtgyPurp. Others get variant C at
            // transaction level, which carries only the service level and local instrument. The
            // same split appears in PcPayment and ChequeOrder.
            if (t.Priority == DataContract.Enums.PaymentPriority.Express
                || t.Purpose == DataContract.Enums.PurposeCode.PensionPayment
                || t.Purpose == DataContract.Enums.PurposeCode.SalaryPayment
                || t.CategoryPurpose == DataContract.Enums.CategoryPurposeCode.PensionPayment
                || t.CategoryPurpose == DataContract.Enums.CategoryPurposeCode.SalaryPayment)
            {
                pmtInf = BuildPaymentInformation(t, "TRF", GetPaymentTypeInformationB(t, "", "CH01"));
                txInf = BuildTransactionInformation(t);
            }
            else
            {
                pmtInf = BuildPaymentInformation(t, "TRF");
                txInf = BuildTransactionInformation(t, GetPaymentTypeInformationC(t, "", "CH01"));
            }
            pmtInf.Add(txInf);

            // Children go into txInf in call order: UltmtDbtr, Cdtr (only when the creditor has a
            // non-blank name), CdtrAcct, UltmtCdtr, InstrForDbtrAgt, RmtInf.
            Iso20022Writer.WriteParty("UltmtDbtr", t.UltimateDebitor, txInf, null, false);
            if (t.Creditor != null && !t.Creditor.Name.IsNullOrWhiteSpace())
                Iso20022Writer.WriteParty("Cdtr", t.Creditor, txInf, null, false);
            // For WIR the creditor account is replaced by the fixed Othr id "000000000", and no
            // ESR validity check is made.
            if (isWIRCurrency)
                txInf.Add(new XElement("CdtrAcct", new XElement("Id", new XElement("Othr", new XElement("Id", "000000000")))));
            else if (!Account.IsValidEsrAccount(t.CreditorAccount))
                throw new Exception($@"Creditor account is not a valid ESR number '{t.CreditorAccount}'.");
            else
                txInf.Add(new XElement("CdtrAcct", new XElement("Id", new XElement("Othr", new XElement("Id", Account.GetTechnicalFormatEsrAccount(t.CreditorAccount))))));

            Iso20022Writer.WriteParty("UltmtCdtr", t.UltimateCreditor, txInf, null, false);
            Iso20022Writer.WriteInstruction("InstrForDbtrAgt", t.DebitorPaymentInstruction, txInf);

            // Three rules apply: the payment reason must be structured, must carry creditor
            // reference info, and its reference must pass ESRNumber.IsValid. Each failure throws.
            var paymentReasonStructured = t.PaymentReason as DataContract.PaymentInformationStructured;
            if (paymentReasonStructured == null)
                throw new Exception("ESR reference number is not specified.");
            if (paymentReasonStructured.CreditorRefInfo == null)
                throw new Exception("ESR reference number is not specified.");
            if (!ESRNumber.IsValid(paymentReasonStructured.CreditorRefInfo.Reference))
                throw new Exception($@"ESR reference number is not valid '{paymentReasonStructured.CreditorRefInfo.Reference}'.");
            
            // The structured reason is written through the visitor with the same 140 limit that
            // the other RmtInf writes use.
            txInf.Add(new XElement("RmtInf", t.PaymentReason.Accept<XElement, int>(new Iso20022Writer(), 140)));
        }
        #endregion

        #region Post/Bank Payments
        /// <summary>
        /// The account checked is CreditorAccount when there is no creditor agent, otherwise the
        /// agent's Other.Id. A non-blank account must be a postal account or a Swiss postal IBAN.
        /// The creditor agent is changed in place before writing: its BIC and address are cleared,
        /// and its name is cleared when a clearing number (Csi) is set.
        /// </summary>
        public void PcPayment(DataContract.Transaction t, byte[] data)
        {
            string account = string.Empty;

            if (t.CreditorAgent == null)
                account = t.CreditorAccount;
            else if (t.CreditorAgent.Other != null && !t.CreditorAgent.Other.Id.IsNullOrWhiteSpace())
                account = t.CreditorAgent.Other.Id;

            // check for empty
            if (!account.IsNullOrWhiteSpace() && !Account.IsValidPostalAccount(account) && !Account.IsIBANSwissPostalAccount(account))
                throw new Exception($@"Creditor account is not a valid postal account '{account}'.");

            // inclBc picks the local instrument CH03 instead of CH02 and decides whether CdtrAgt
            // is written. Examples: an agent with Csi "9000" gives true; no agent gives false,
            // CH02 and no CdtrAgt.
            bool inclBc = false;

            // check creditor agent
            if (t.CreditorAgent != null)
            {
                // The BIC is cleared so the agent written below carries only clearing data and
                // name.
                t.CreditorAgent.Bic = null;
                // only if BC Number
                if (!t.CreditorAgent.Csi.IsNullOrWhiteSpace())
                    inclBc = true;
                // clearing number plus name
                if (t.CreditorAgent.Other != null
                    && !t.CreditorAgent.Other.Id.IsNullOrWhiteSpace()
                    && !t.CreditorAgent.Name.IsNullOrWhiteSpace())
                    inclBc = true;

                // short IBAN does not want an address
                t.CreditorAgent.Address = null;

                // The name is cleared only after the name-based inclBc test above has run. Moving
                // this before that test would change the outcome of that test.
                if (!t.CreditorAgent.Csi.IsNullOrWhiteSpace())
                    t.CreditorAgent.Name = string.Empty;
            }

            XElement pmtInf;
            XElement txInf;
            if (t.Priority == DataContract.Enums.PaymentPriority.Express
                || t.Purpose == DataContract.Enums.PurposeCode.PensionPayment
                || t.Purpose == DataContract.Enums.PurposeCode.SalaryPayment
                || t.CategoryPurpose == DataContract.Enums.CategoryPurposeCode.PensionPayment
                || t.CategoryPurpose == DataContract.Enums.CategoryPurposeCode.SalaryPayment)
            {
                pmtInf = BuildPaymentInformation(t, "TRF", GetPaymentTypeInformationB(t, "", inclBc ? "CH03" : "CH02"));
                txInf = BuildTransactionInformation(t);
            }
            else
            {
                pmtInf = BuildPaymentInformation(t, "TRF");
                txInf = BuildTransactionInformation(t, GetPaymentTypeInformationC(t, "", inclBc ? "CH03" : "CH02"));
            }
            pmtInf.Add(txInf);

            Iso20022Writer.WriteParty("UltmtDbtr", t.UltimateDebitor, txInf, null, false);
            Iso20022Writer.WriteParty("UltmtCdtr", t.UltimateCreditor, txInf, null, false);
            if (inclBc)
                Iso20022Writer.WriteAgent("CdtrAgt", t.CreditorAgent, txInf, null, "CH", true);
            Iso20022Writer.WriteParty("Cdtr", t.Creditor, txInf, null, false);
            // CdtrAcct always comes from CreditorAccount, even when the postal check above used
            // the agent's Other.Id. A valid bank account is written as an IBAN in technical
            // format; anything else goes to Othr/Id cut to 34 characters.
            var creditorAccount = t.CreditorAccount;
            if (creditorAccount.IsNullOrWhiteSpace())
                throw new Exception($@"Creditor account cannot be empty.");
            if (Account.IsValidBankAccount(creditorAccount))
                txInf.Add(new XElement("CdtrAcct", new XElement("Id", new XElement("IBAN", Account.GetTechnicalFormatBankAccount(creditorAccount)))));
            else
                txInf.Add(new XElement("CdtrAcct", new XElement("Id", new XElement("Othr", new XElement("Id", creditorAccount.Cut(34))))));

            Iso20022Writer.WriteInstruction("InstrForDbtrAgt", t.DebitorPaymentInstruction, txInf);

            Iso20022Writer.WriteInformation("RmtInf", t.PaymentReason, txInf, 140);
        }
        #endregion

        #region Swiss Payments
        /// <summary>
        /// A "SEPA" service level is dropped, because this route is not SEPA. WIR currency is
        /// rewritten to CHF and requires clearing number 8391, taken from the IBAN or, failing
        /// that, from the agent's Csi, with leading zeros trimmed. Example: Csi "08391" gives
        /// "8391" and passes; with no IBAN and no agent, bc stays empty and the call throws.
        /// </summary>
        public void ChIntPayment(DataContract.Transaction t, DataContract.Enums.PaymentCountry c, byte[] data)
        {
            if (t.ServiceLevel == "SEPA")
                t.ServiceLevel = null;

            var isWIRCurrency = t.Currency == "CHW" || t.Currency == "WIR";
            var bc = string.Empty;

            if (isWIRCurrency)
            {
                t.Currency = "CHF";

                // WIR == 8391
                if (Account.IsValidBankAccount(t.CreditorAccount))
                    bc = Account.GetIBANData(t.CreditorAccount).BCNumber.TrimStart('0'); // IBAN
                else if (t.CreditorAgent != null)
                    bc = t.CreditorAgent.Csi.TrimStart('0');        // BC
                // The comparison is a plain string test after TrimStart, so "8391" and "008391"
                // both pass, but " 8391" with a space does not.
                if (bc != "8391")
                    throw new Exception($@"Clearing number for WIR payments must be '8391' '({bc})'.");
            }

            // verify payment
            if (Account.IsValidQrIban(t.CreditorAccount))
            {
                // QRR Payment
                if (t?.PaymentReason?.GetType() != typeof(DataContract.PaymentInformationStructured))
                    throw new Exception("QR - reference cannot be empty");
                // The exact-type check just above makes this cast succeed; it also rejects
                // subclasses of the structured type.
                var structuredReason = (DataContract.PaymentInformationStructured)t.PaymentReason;
                // When CreditorRefInfo is missing, the ?. passes null to the QR reference check
                // instead of dereferencing it.
                if (!Account.IsValidQrReference(structuredReason.CreditorRefInfo?.Reference))
                    throw new Exception("QR - reference is missing or wrong");
                // we expect to have QRR valie here as proprietary

                if (structuredReason.CreditorRefInfo.Type == null)
                    structuredReason.CreditorRefInfo.Type = new DataContract.CodeProprietary<string> { Proprietary = "QRR" };
                // A missing type is defaulted to Proprietary "QRR", and any other proprietary
                // value throws. Code is then cleared so only the proprietary value stays set.
                // Payment later relies on Proprietary "QRR" to lift the RmtInf length limit.
                if (structuredReason.CreditorRefInfo.Type.Proprietary != "QRR")
                    throw new Exception($@"QR payment allows only the code 'QRR' '({structuredReason.CreditorRefInfo.Type.Proprietary})'.");
                structuredReason.CreditorRefInfo.Type.Code = null;
                t.PaymentReason = structuredReason;
            }
            else
            {
                // For a non-QR account with a structured reason, a reference type code must be
                // "SCOR" when one is set; a null code or missing type passes.
                if (t?.PaymentReason?.GetType() == typeof(DataContract.PaymentInformationStructured))
                {
                    // SCOR Payment
                    var structuredReason = (DataContract.PaymentInformationStructured)t.PaymentReason;
                    if (structuredReason.CreditorRefInfo?.Type?.Code != null && structuredReason.CreditorRefInfo.Type.Code != "SCOR")
                        throw new Exception($@"For sturctured reference only the code 'SCOR' allowed '({structuredReason.CreditorRefInfo.Type.Code})'.");
                }
            }

            // All checks above change or validate the transaction only; the XML is built by the
            // private Payment with the country passed in.
            Payment(t, data, c);
        }

        /// <summary>
        /// Home-country route for currencies other than CHF and EUR; any "SEPA" service level is
        /// dropped first.
        /// </summary>
        public void ChPaymentFc(DataContract.Transaction t, byte[] data)
        {
            if (t.ServiceLevel == "SEPA")
                t.ServiceLevel = null;
            Payment(t, data, DataContract.Enums.PaymentCountry.HomeCountry);
        }
        #endregion

        #region Foreign Payments
        /// <summary>
        /// Foreign route, used by the dispatcher as its last fallback; any "SEPA" service level is
        /// dropped first.
        /// </summary>
        public void IntPayment(DataContract.Transaction t, byte[] data)
        {
            if (t.ServiceLevel == "SEPA")
                t.ServiceLevel = null;
            Payment(t, data, DataContract.Enums.PaymentCountry.ForeignCountries);
        }

        /// <summary>
        /// PmtTpInf always sits at PmtInf level here, built by variant B with no local instrument.
        /// The creditor agent block depends on the country: foreign transactions write it as given,
        /// while home-country ones may first complete BIC or clearing number from the IBAN and bank
        /// master data.
        /// </summary>
        private void Payment(DataContract.Transaction t, byte[] data, DataContract.Enums.PaymentCountry c)
        {
            XElement pmtInf = BuildPaymentInformation(t, "TRF", GetPaymentTypeInformationB(t, "", ""));
            XElement txInf = BuildTransactionInformation(t);
            pmtInf.Add(txInf);

            Iso20022Writer.WriteChargeBearer(t.ChargeBearer, txInf);
            Iso20022Writer.WriteParty("UltmtDbtr", t.UltimateDebitor, txInf, null, false);
            Iso20022Writer.WriteParty("UltmtCdtr", t.UltimateCreditor, txInf, null, false);

            var country = "CH";
            // The comparison with false matters: when the agent or its address is null the chain
            // yields null, null == false is false, and the country stays "CH".
            if (t.CreditorAgent?.Address?.Country.IsNullOrWhiteSpace() == false)
                country = t.CreditorAgent.Address.Country;

            // block creditor agent if short account
            var setBc = false;
            // For foreign countries the flag is true only when an agent exists without a BIC.
            // WriteAgent is called even when the agent is null.
            if (c == DataContract.Enums.PaymentCountry.ForeignCountries)
            {
                setBc = t.CreditorAgent != null && t.CreditorAgent.Bic.IsNullOrWhiteSpace();
                Iso20022Writer.WriteAgent("CdtrAgt", t.CreditorAgent, txInf, null, country, setBc);
            }
            else
            {
                if (t.CreditorAgent != null)
                {
                    // Home country with a currency other than CHF or EUR and no BIC: the clearing
                    // number comes from Csi, or from the IBAN when Csi is blank, non-numeric or
                    // "0". In the IBAN case Csi is overwritten with the IBAN's number. A BIC is
                    // then looked up, and the flag is set when no BIC can be found.
                    if (t.Currency != "CHF" && t.Currency != "EUR")
                    {
                        if (t.CreditorAgent.Bic.IsNullOrWhiteSpace())
                        {
                            // currency != EUR or CHF
                            int bankClearingNumber = 0;
                            if (!t.CreditorAgent.Csi.IsNullOrWhiteSpace())
                                int.TryParse(t.CreditorAgent.Csi, out bankClearingNumber);
                            // widen the number of usages for missing clearing number
                            if (bankClearingNumber == 0 && Account.IsValidBankAccount(t.CreditorAccount))
                            {
                                var iban = Account.GetIBANData(t.CreditorAccount);
                                if (iban != null)
                                {
                                    t.CreditorAgent.Csi = iban.BCNumber;
                                    int.TryParse(iban.BCNumber, out bankClearingNumber);
                                }
                            }
                            // got a clrsyscd number
                            if (bankClearingNumber != 0)
                            {
                                t.CreditorAgent.Bic = BankMasterData.GetBicByClearingNumber(bankClearingNumber);
                                if (t.CreditorAgent.Bic.IsNullOrWhiteSpace())
                                    setBc = true;
                            }
                            else
                                setBc = true;
                        }
                    }
                    else
                    {
                        // searched already by csi
                        if (t.CreditorAgent.Bic.IsNullOrWhiteSpace() && t.CreditorAgent.Csi.IsNullOrWhiteSpace())
                        {
                            if (Account.IsValidBankAccount(t.CreditorAccount))
                            {
                                var iban = Account.GetIBANData(t.CreditorAccount);
                                if (iban != null)
                                {
                                    // get Bc
                                    t.CreditorAgent.Csi = iban.BCNumber;

                                    int bankClearingNumber;
                                    // get Bic
                                    if (int.TryParse(iban.BCNumber, out bankClearingNumber))
                                        t.CreditorAgent.Bic = BankMasterData.GetBicByClearingNumber(bankClearingNumber);
                                }
                                else
                                    setBc = true;
                            }
                            else
                                setBc = true;
                        }
                    }
                    // In the home-country case CdtrAgt is written only when an agent object
                    // exists.
                    Iso20022Writer.WriteAgent("CdtrAgt", t.CreditorAgent, txInf, null, country, setBc);
                }
            }

            // add SEPA instruction
            if ((!t.ServiceLevel.IsNullOrWhiteSpace() && t.ServiceLevel == "SEPA")
                || c == DataContract.Enums.PaymentCountry.ForeignCountries)
            {
                Iso20022Writer.WriteParty("Cdtr", t.Creditor, txInf, null, true);
            }
            else
            {
                // default
                Iso20022Writer.WriteParty("Cdtr", t.Creditor, txInf, null, false);
            }

            // creditor account
            var creAccount = t.CreditorAccount;
            if (creAccount.IsNullOrWhiteSpace())
                throw new Exception($@"Creditor account cannot be empty.");

            if (Account.IsValidBankAccount(creAccount))
                txInf.Add(new XElement("CdtrAcct", new XElement("Id", new XElement("IBAN", Account.GetTechnicalFormatBankAccount(creAccount)))));
            else
                txInf.Add(new XElement("CdtrAcct", new XElement("Id", new XElement("Othr", new XElement("Id", creAccount.Cut(34))))));

            Iso20022Writer.WriteInstruction("InstrForDbtrAgt", t.DebitorPaymentInstruction, txInf);

            var structReferenceSet = false;
            // A structured reason tagged Proprietary "QRR" or Code "SCOR" lifts the RmtInf limit
            // from 140 to int.MaxValue. Any other reason keeps 140.
            if (t.PaymentReason is DataContract.PaymentInformationStructured targetPaymentReasonStructured)
                structReferenceSet = targetPaymentReasonStructured.CreditorRefInfo?.Type != null && (targetPaymentReasonStructured.CreditorRefInfo.Type.Proprietary == "QRR" || targetPaymentReasonStructured.CreditorRefInfo.Type.Code == "SCOR");

            Iso20022Writer.WriteInformation("RmtInf", t.PaymentReason, txInf, structReferenceSet ? int.MaxValue : 140);
        }
        #endregion

        #region SEPA Payments
        /// <summary>
        /// The transaction is forced to service level "SEPA" and charge bearer ServiceLevel,
        /// overwriting whatever the caller set. The creditor account must be a valid bank account
        /// whose first two characters name a SEPA country. CdtrAgt is always written with country
        /// "CH".
        /// </summary>
        public void IntPaymentSepa(DataContract.Transaction t, byte[] data)
        {
            t.ServiceLevel = "SEPA";
            t.ChargeBearer = DataContract.Enums.Expenses.ServiceLevel;

            XElement pmtInf = BuildPaymentInformation(t, "TRF", GetPaymentTypeInformationB(t, "", ""));
            XElement txInf = BuildTransactionInformation(t);
            pmtInf.Add(txInf);

            // charge bearer (is overwritten internally)
            Iso20022Writer.WriteChargeBearer(t.ChargeBearer, txInf);

            Iso20022Writer.WriteParty("UltmtDbtr", t.UltimateDebitor, txInf, null, false);
            Iso20022Writer.WriteParty("UltmtCdtr", t.UltimateCreditor, txInf, null, false);
            Iso20022Writer.WriteAgent("CdtrAgt", t.CreditorAgent, txInf, null, "CH", false);

            Iso20022Writer.WriteParty("Cdtr", t.Creditor, txInf, null, true);

            // creditor account
            var creAccount = t.CreditorAccount;
            if (creAccount.IsNullOrWhiteSpace())
                throw new Exception($@"SEPA validation failed. Creditor IBAN has be to provided.");

            if (Account.IsValidBankAccount(creAccount))
                txInf.Add(new XElement("CdtrAcct", new XElement("Id", new XElement("IBAN", Account.GetTechnicalFormatBankAccount(creAccount)))));
            else
                throw new Exception($@"SEPA validation failed. Creditor account is not an valid IBAN.");

            // The country check runs after CdtrAcct was appended, and uses the raw
            // CreditorAccount, not its technical format.
            if (!SepaData.IsSepaCountry(t.CreditorAccount.Substring(0, 2)))
                throw new Exception($@"SEPA validation failed. Creditor account is not from a SEPA country. [{t.CreditorAccount}]");

            Iso20022Writer.WriteInstruction("InstrForDbtrAgt", t.DebitorPaymentInstruction, txInf);

            Iso20022Writer.WriteInformation("RmtInf", t.PaymentReason, txInf, 140);
        }
        #endregion

        #region Other Payments
        /// <summary>
        /// Builds a payment with method CHK and local instrument code "CPP" at PmtInf level. The
        /// transaction's cheque instructions are written last.
        /// </summary>
        public void MoneyOrder(DataContract.Transaction t, byte[] data)
        {
            XElement pmtInf = BuildPaymentInformation(t, "CHK", GetPaymentTypeInformationB(t, "CPP", ""));
            XElement txInf = BuildTransactionInformation(t);
            pmtInf.Add(txInf);

            Iso20022Writer.WriteChargeBearer(t.ChargeBearer, txInf);
            Iso20022Writer.WriteParty("UltmtDbtr", t.UltimateDebitor, txInf, null, false);
            Iso20022Writer.WriteParty("Cdtr", t.Creditor, txInf, null, false);
            Iso20022Writer.WriteParty("UltmtCdtr", t.UltimateCreditor, txInf, null, false);
            Iso20022Writer.WriteInstruction("InstrForDbtrAgt", t.DebitorPaymentInstruction, txInf);
            Iso20022Writer.WriteInformation("RmtInf", t.PaymentReason, txInf, 140);
            Iso20022Writer.WriteCheckInstruction(t.ChequeInstructions, txInf);
        }

        /// <summary>
        /// Uses the same priority and purpose split as EsrPayment but with no local instrument, so
        /// variant C may hold only a service level or return null.
        /// </summary>
        public void ChequeOrder(DataContract.Transaction t, byte[] data)
        {
            XElement pmtInf;
            XElement txInf;
            if (t.Priority == DataContract.Enums.PaymentPriority.Express
                || t.Purpose == DataContract.Enums.PurposeCode.PensionPayment
                || t.Purpose == DataContract.Enums.PurposeCode.SalaryPayment
                || t.CategoryPurpose == DataContract.Enums.CategoryPurposeCode.PensionPayment
                || t.CategoryPurpose == DataContract.Enums.CategoryPurposeCode.SalaryPayment)
            {
                pmtInf = BuildPaymentInformation(t, "CHK", GetPaymentTypeInformationB(t, "", ""));
                txInf = BuildTransactionInformation(t);
            }
            else
            {
                pmtInf = BuildPaymentInformation(t, "CHK");
                txInf = BuildTransactionInformation(t, GetPaymentTypeInformationC(t, "", ""));
            }

            pmtInf.Add(txInf);

            Iso20022Writer.WriteChargeBearer(t.ChargeBearer, txInf);
            Iso20022Writer.WriteParty("UltmtDbtr", t.UltimateDebitor, txInf, null, false);
            Iso20022Writer.WriteParty("Cdtr", t.Creditor, txInf, null, false);
            Iso20022Writer.WriteParty("UltmtCdtr", t.UltimateCreditor, txInf, null, false);
            Iso20022Writer.WriteInstruction("InstrForDbtrAgt", t.DebitorPaymentInstruction, txInf);
            Iso20022Writer.WriteInformation("RmtInf", t.PaymentReason, txInf, 140);
            Iso20022Writer.WriteCheckInstruction(t.ChequeInstructions, txInf);
        }
        #endregion
        #region Dispatch Payment
        /// <summary>
        /// Picks one route per transaction, and the first match wins. An explicit SEPA flag goes
        /// first, then a valid ESR reference, then a postal account in CHF or EUR, then a EUR SEPA
        /// IBAN with a suitable charge bearer. A Swiss or Liechtenstein account, or a bank known by
        /// BIC or clearing number, comes next. A blank creditor account becomes a cheque, and
        /// anything else becomes a foreign payment.
        /// </summary>
        public void Payment(DataContract.Transaction t, byte[] data, bool? isSepa = null)
        {
            var creditorAccount = t.CreditorAccount;
            int bankCodeConvert;
            // A missing agent or Csi becomes "0". A non-numeric Csi also leaves 0, which is what
            // the clearing-number lookup in step four then receives.
            int.TryParse(t.CreditorAgent?.Csi ?? "0", out bankCodeConvert);
            var creditorAgentBic = t.CreditorAgent?.Bic;
            string account;
            // With a bool? value, !x == false is true only when x is true, so this means "starts
            // with CH". A null account gives null == false, which is false. LI accounts are added
            // by the second test.
            var creIsCh = !creditorAccount?.StartsWith("CH") == false || creditorAccount?.StartsWith("LI") == true;
            // Null whenever the reason is not structured or has no reference info.
            var esrReference = (t.PaymentReason as DataContract.PaymentInformationStructured)?.CreditorRefInfo?.Reference;

            if (isSepa == true)
            {
                IntPaymentSepa(t, data);
                return;
            }

            // very first check
            if (ESRNumber.IsValid(esrReference))
            {
                EsrPayment(t, data);
                return;
            }

            // Keep privileged transaction high up

            //
            // 1st
            //
            if (t.CreditorAgent == null)
                account = t.CreditorAccount;
            else
            {
                // With an agent present, only the agent's Other.Id is checked for a postal
                // account, and CreditorAccount is ignored in step two.
                account = t.CreditorAgent?.Other?.Id;
                
            }

            //
            // 2nd
            //
            // check for empty
            if (!account.IsNullOrWhiteSpace())
            {
                // Postal routing applies only to CHF and EUR; a postal account in another currency
                // falls through to the later steps.
                if (t.Currency == "CHF" || t.Currency == "EUR")
                {
                    if (Account.IsValidPostalAccount(account) || Account.IsIBANSwissPostalAccount(account))
                    {
                        PcPayment(t, data);
                        return;
                    }
                }
            }

            //
            // 3rd
            //
            // creditor is not CH but IsValidBankAccount
            if (t.Currency == "EUR"
                && Account.IsValidBankAccount(creditorAccount)
                && SepaData.IsSepaCountry(creditorAccount.Substring(0, 2)))
            {
                // SEPA is chosen only when the charge bearer is ServiceLevel, Shared
                // or Undefined. Any other bearer falls through to the domestic or foreign routes.
                if (t.ChargeBearer == DataContract.Enums.Expenses.ServiceLevel
                    || t.ChargeBearer == DataContract.Enums.Expenses.Shared
                    || t.ChargeBearer == DataContract.Enums.Expenses.Undefined)
                {
                    IntPaymentSepa(t, data);
                    return;
                }
            }

            //
            // 4th
            //
            if (creIsCh
                || BankMasterData.GetClearingNumberByBic(creditorAgentBic) != null
                || BankMasterData.GetBicByClearingNumber(bankCodeConvert) != null)
            {
                if (t.Currency == "CHF" || t.Currency == "EUR")
                    ChIntPayment(t, DataContract.Enums.PaymentCountry.HomeCountry, data);
                else
                    ChPaymentFc(t, data);
                return;
            }

            //
            // 5th
            //
            if (creditorAccount.IsNullOrWhiteSpace())
            {
                ChequeOrder(t, data);
                return;
            }

            //
            // 6th
            //
            IntPayment(t, data);
        }
        #endregion

        #region Total
        /// <summary>
        /// Decimal equality ignores scale, so two transactions of 100.50 and 20 give 120.50, and a
        /// passed total of 120.5 matches. NbOfTxs then becomes "2". Output is written only here, so
        /// a document without a Total call is never written.
        /// </summary>
        public void Total(DataContract.Total t, byte[] data)
        {
            decimal total = t.TotalAmount;
            if (totalAmount != total)
                throw new Exception($@"Total amount has a wrong value. Expected [{totalAmount}], Passes [{total}]");

            nbOfTxs.Add(numberOfTransactions.ToString());
            ctrlSum.Add(totalAmount.ToStringWithPoint());

            // fix namespace for all descendents before writing to output
            foreach (var desc in root.Descendants())
                FixNameSpace(desc, xmlns);

            WriteOutputStream();
        }
        #endregion

        #region EndOfFile
        /// <summary>
        /// Does nothing; the stream was already written in Total.
        /// </summary>
        public void EndOfFile(List<DataContracts.Error> errorList = null)
        {
        }
        #endregion

        #region Privates
        /// <summary>
        /// A non-empty t.PaymentMethod, upper-cased, replaces the argument only when it is TRF, TRA
        /// or CHK. For example, "chk" turns an ESR transfer into CHK, while "xyz" is ignored. The
        /// debtor's address is cleared on the transaction before it is written. A debtor account
        /// and a debtor agent are required, and a charges account is optional.
        /// </summary>
        private XElement BuildPaymentInformation(DataContract.Transaction t, string paymentMethod, XElement paymentTypeInformation = null)
        {
            var paymentMethod1 = string.Empty;
            if (!string.IsNullOrEmpty(t.PaymentMethod))
            {
                paymentMethod1 = t.PaymentMethod.ToUpper();
                switch (paymentMethod1)
                {
                    case "TRF":
                    case "TRA":
                    case "CHK":
                        paymentMethod = paymentMethod1;
                        break;
                    default:
                        break;
                }
            }
            var pmtInf = new XElement("PmtInf");
            // PmtMtd is added first, followed by batch booking and payment type information, so it
            // comes first in PmtInf.
            pmtInf.Add(new XElement("PmtMtd", paymentMethod));
            // Batchbooking
            Iso20022Writer.WriteBatchBooking(t.BatchBooking, t.DebitorAccountType, pmtInf);

            if (paymentTypeInformation != null)
                pmtInf.Add(paymentTypeInformation);

            // Only the date part of ValueDate is written; the time of day is dropped.
            pmtInf.Add(new XElement("ReqdExctnDt", t.ValueDate.ToString("yyyy-MM-dd")));

            if (t.Debitor == null || t.Debitor.Name.IsNullOrWhiteSpace())
            {
                // A missing debtor or blank debtor name becomes the placeholder name "UNKNOWN"
                // rather than an error.
                var elDebtor = new XElement("Dbtr");
                elDebtor.Add(new XElement("Nm", "UNKNOWN"));
                pmtInf.Add(elDebtor);
            }
            else
            {
                t.Debitor.Address = null;
                Iso20022Writer.WriteParty("Dbtr", t.Debitor, pmtInf, null, false);
            }

            XElement debitorAccount;
            var account = t.DebitorAccount;

            if (account.IsNullOrWhiteSpace())
                throw new Exception($@"Either debitor IBAN or account no has be to provided.");

            if (Account.IsValidBankAccount(account))
                debitorAccount = new XElement("DbtrAcct", new XElement("Id", new XElement("IBAN", Account.GetTechnicalFormatBankAccount(account))));
            else
                debitorAccount = new XElement("DbtrAcct", new XElement("Id", new XElement("Othr", new XElement("Id", account.Cut(34)))));

            // The account type, and then the currency when one is set, go inside DbtrAcct after
            // its Id.
            Iso20022Writer.WriteAccountType(t.DebitorAccountType, debitorAccount);

            if (!string.IsNullOrEmpty(t.DebitorAccountCurrency))
            {
                debitorAccount.Add(new XElement("Ccy", t.DebitorAccountCurrency));
            }
            pmtInf.Add(debitorAccount);

            if (t.DebitorAgent == null)
                throw new Exception($@"Debitor agent cannot be null");
            Iso20022Writer.WriteAgent("DbtrAgt", t.DebitorAgent, pmtInf, null, "CH", true);

            account = t.ChargesAccount;
            if (!account.IsNullOrWhiteSpace())
            {
                if (Account.IsValidBankAccount(account))
                    pmtInf.Add(new XElement("ChrgsAcct", new XElement("Id", new XElement("IBAN", Account.GetTechnicalFormatBankAccount(account)))));
                else
                    pmtInf.Add(new XElement("ChrgsAcct", new XElement("Id", new XElement("Othr", new XElement("Id", account.Cut(34))))));

            }

            // Callers append the transaction to whatever element GetOrCreatePmntInf returns, not
            // to the local pmtInf.
            return GetOrCreatePmntInf(pmtInf, t);
        }

        /// <summary>
        /// Every call adds t.Amount to the running sum and one to the count, whatever the currency.
        /// A built element that is never added would still count toward the totals checked in
        /// Total.
        /// </summary>
        private XElement BuildTransactionInformation(DataContract.Transaction t, XElement paymentTypeInformation = null)
        {
            string targetCurrency = string.Empty;
            // create transaction
            var txInf = new XElement("CdtTrfTxInf");

            // let's add PmtId to the Transaction so that we can create several
            // related PmtInf within the same PmtInf
            var pmtId = new XElement("PmtId");
            txInf.Add(pmtId);
            var identifierInstruction = new IdentifierPainTransaction();
            // The result of Deserialize is not checked; InstrId is written only when a non-blank
            // value came out.
            identifierInstruction.Deserialize(t.Identifier);

            if (!identifierInstruction.InstrId.IsNullOrWhiteSpace())
            {
                pmtId.Add(new XElement("InstrId", identifierInstruction.InstrId.Cut(35)));
            }
            // do some check
            if (t.EndToEndId.IsNullOrWhiteSpace())
                t.EndToEndId = GetEndToEndId();
            // A blank EndToEndId is generated and written back to the transaction, then cut to 35
            // characters in the XML.
            pmtId.Add(new XElement("EndToEndId", t.EndToEndId.Cut(35)));

            if (paymentTypeInformation != null)
                txInf.Add(paymentTypeInformation);

            decimal amount = t.Amount;
            // arithmetic sum of all transactions amount
            totalAmount += amount;
            // count the number of transactions
            numberOfTransactions++;

            targetCurrency = t.TransferCurrency;
            string stringValue;
            // Currencies without decimals are formatted with zero decimal places; all others use
            // the default of ToStringWithPoint.
            if (Currencies.IsCurrencyWithoutDecimal(t.Currency))
                stringValue = amount.ToStringWithPoint(0);
            else
                stringValue = amount.ToStringWithPoint();
            // Without a transfer currency the amount is an InstdAmt in t.Currency. Otherwise it
            // becomes an EqvtAmt: the amount in t.Currency plus CcyOfTrf naming the transfer
            // currency.
            if (targetCurrency.IsNullOrWhiteSpace())
            {
                var amt = new XElement("InstdAmt", stringValue);
                amt.Add(new XAttribute("Ccy", t.Currency));
                txInf.Add(new XElement("Amt", amt));
            }
            else
            {
                var amt = new XElement("EqvtAmt");
                amt.Add(new XElement("Amt", new object[] { stringValue, new XAttribute("Ccy", t.Currency) }));
                amt.Add(new XElement("CcyOfTrf", targetCurrency));

                txInf.Add(new XElement("Amt", amt));
            }

            return txInf;
        }

        // Batch komplett
        private XElement GetPaymentTypeInformationB(DataContract.Transaction t, string localInstrumentCd = "", string localInstrumentPrtry = "")
        {
            // A missing CategoryPurpose is derived from Purpose when the purpose's description
            // parses as a category purpose code. CategoryPurpose is then changed on the
            // transaction. Passing both local instrument arguments produces two LclInstrm
            // elements. Example: normal priority, no service level, no codes and no salary or
            // pension category gives an empty element and returns null, so callers add nothing.
            XElement paymentTypeInformation;

            // check the correct value of CategoryPurpose
            if (t.Purpose.HasValue && t.CategoryPurpose == null && DataContract.Enums.TryParseByDescription(DataContract.Enums.GetEnumDescription(t.Purpose, null), out DataContract.Enums.CategoryPurposeCode value))
                t.CategoryPurpose = value;

            paymentTypeInformation = new XElement("PmtTpInf");

            if (t.Priority == DataContract.Enums.PaymentPriority.Express)
                paymentTypeInformation.Add(new XElement("InstrPrty", "HIGH"));

            if (!t.ServiceLevel.IsNullOrWhiteSpace())
                paymentTypeInformation.Add(new XElement("SvcLvl", new XElement("Cd", t.ServiceLevel)));

            if (!localInstrumentCd.IsNullOrWhiteSpace())
                paymentTypeInformation.Add(new XElement("LclInstrm", new XElement("Cd", localInstrumentCd)));

            if (!localInstrumentPrtry.IsNullOrWhiteSpace())
                paymentTypeInformation.Add(new XElement("LclInstrm", new XElement("Prtry", localInstrumentPrtry)));

            if (t.CategoryPurpose == DataContract.Enums.CategoryPurposeCode.SalaryPayment)
                paymentTypeInformation.Add(new XElement("CtgyPurp", new XElement("Cd", "SALA")));
            if (t.CategoryPurpose == DataContract.Enums.CategoryPurposeCode.PensionPayment)
                paymentTypeInformation.Add(new XElement("CtgyPurp", new XElement("Cd", "PENS")));

            if (paymentTypeInformation.IsEmpty)
                return null;
            else
                return paymentTypeInformation;
        }

        // Batch ausgeglast
        private XElement GetPaymentTypeInformationC(DataContract.Transaction t, string localInstrumentCd = "", string localInstrumentPrtry = "")
        {
            // Unlike variant B this never adds priority or category purpose; it returns null when
            // neither service level nor local instrument is set.
            XElement paymentTypeInformation = new XElement("PmtTpInf");

            if (!t.ServiceLevel.IsNullOrWhiteSpace())
                paymentTypeInformation.Add(new XElement("SvcLvl", new XElement("Cd", t.ServiceLevel)));

            if (!localInstrumentCd.IsNullOrWhiteSpace())
                paymentTypeInformation.Add(new XElement("LclInstrm", new XElement("Cd", localInstrumentCd)));

            if (!localInstrumentPrtry.IsNullOrWhiteSpace())
                paymentTypeInformation.Add(new XElement("LclInstrm", new XElement("Prtry", localInstrumentPrtry)));

            if (paymentTypeInformation.IsEmpty)
                return null;
            else
                return paymentTypeInformation;
        }
        #endregion
    }
}
