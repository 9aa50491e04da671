/*
 * Reads a pain.008 direct-debit XML stream and reports its content through an
 * IDirectDebitCallbacks object, in a fixed order: the document header, then each PmtInf batch
 * followed by that batch's transactions, then the group total, then EndOfFile. ReadStream checks
 * the schema through the subclass's ValidateSchema, loads the XML with namespaces stripped, and
 * calls ReadDocumentHeader, ReadPaymentInformation for each batch (which calls
 * ReadPaymentTransaction for each transaction) and ReadTotal. The methods share the earlyExit
 * flag, the header transaction count and a running amount total. A fatal error goes through
 * EarlyExit, which sets the flag and reports the errors to EndOfFile, and callers check the flag
 * after each step and return. Exceptions thrown by callbacks are wrapped in CallbackException so
 * that ReadStream can tell them apart from parsing failures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Schemas;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Error = Sellaza.Welletro.DocumentHandler.DataContracts.Error;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// Subclasses supply only ValidateSchema for their schema version. earlyExit and totalAmount
    /// are set only in the constructor, so a second ReadStream call on the same instance starts
    /// with the values left by the first.
    /// </summary>
    internal abstract class Pain008Reader_XX : Iso20022Reader, IReader
    {
        /// <summary>
        /// Receives Document, Batch, Invoice, Total and EndOfFile calls. Any exception a callback
        /// throws is rethrown as CallbackException.
        /// </summary>
        public readonly IDirectDebitCallbacks callbacks;

        /// <summary>
        /// Transaction count declared in GrpHdr/NbOfTxs, set by ReadDocumentHeader and passed on
        /// unchanged to the Total callback.
        /// </summary>
        public int numberOfTransactions;
        /// <summary>
        /// Running sum of InstdAmt over every transaction of every batch, compared in ReadTotal
        /// with GrpHdr/CtrlSum. For example, amounts 10.50 and 4.50 give 15.00, which matches a
        /// CtrlSum of 15.00.
        /// </summary>
        public decimal totalAmount;

        /// <summary>
        /// Once true, every step returns at its next check, and the finally block in ReadStream
        /// skips the error-free EndOfFile call because EarlyExit has already sent EndOfFile with
        /// the errors.
        /// </summary>
        bool earlyExit = false;

        /// <summary>
        /// Validates the input stream against the correct schema
        /// </summary>
        protected abstract SchemaHelper.NamespaceAndVersion ValidateSchema(Stream input);

        /// <summary>
        /// PAIN-008 reader constructor
        /// </summary>
        /// <param name="cb">Callback object</param>
        public Pain008Reader_XX(IDirectDebitCallbacks cb)
        {
            earlyExit = false;

            callbacks = cb;

            totalAmount = 0;
        }

        /// <summary>
        /// Read a stream and use callbacks to return pain.008 data structures
        /// </summary>
        /// <param name="input">Input stream</param>
        /// <param name="rewind">Set to true to rewind the stream after reading</param>
        /// <param name="fileName">Name of the file (just an information for callbacks)</param>
        public virtual void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                SchemaHelper.NamespaceAndVersion info = ValidateSchema(input);
                
                // All schema errors are reported together in one EndOfFile call, before any XML is
                // parsed.
                if (info.HasError)
                {
                    EarlyExit(info.ErrorList);
                }

                if (earlyExit)
                    return;

                // XmlReader.Create with default settings leaves the stream open when the reader is
                // disposed, so the rewind in the finally block can still seek it.
                using (XmlReader reader = XmlReader.Create(input))
                {
                    // The lookups below use unqualified names such as "PmtInf", which only match
                    // elements that have no namespace.
                    XDocument xDoc = XDocument.Load(reader).RemoveNamespace();

                    ReadDocumentHeader(xDoc, info);
                    if (earlyExit)
                        return;
                    // A document with no PmtInf block is fatal (E1500), even if the header was
                    // valid and has already been sent through the Document callback.
                    List<XElement> blocks = xDoc.Descendants("PmtInf").ToList();
                    if (blocks.Count == 0)
                    {
                        EarlyExit(new Error("E1500", $"Incorrect pain.008 Format. Tag <PmtInf> not found!", null, "PmtInf"));
                    }
                    if (earlyExit)
                        return;
                    // Batches are handled in document order. A fatal error in one batch stops the
                    // rest, but earlier batches and their transactions have already been passed to
                    // the callbacks.
                    foreach (XElement xElem in blocks)
                    {
                        ReadPaymentInformation(xElem);
                        if (earlyExit)
                            return;
                    }
                    // Runs last so that totalAmount already includes every transaction.
                    ReadTotal(xDoc);
                }
            }
            catch (CallbackException ex)
            {
                // A failing callback is not reported as E9999 through the callbacks again. It is
                // rethrown to the caller with the callback's own exception as the inner exception.
                earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a parse or lookup failure, is turned into an E9999
                // error and is not rethrown, unless the EndOfFile callback itself throws while
                // reporting it.
                try
                {
                    EarlyExit(new Error("E9999", ex.ToText(null, true, true)));
                }
                catch (CallbackException ex2)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", ex2.Inner);
                }
            }
            finally
            {
                // EndOfFile without errors is sent only when no error path has already sent
                // EndOfFile.
                if (!earlyExit)
                {
                    callbacks.EndOfFile();
                }
                if (rewind)
                {
                    // The rewind also runs after a failure or an exception.
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Builds the DirectDebitDocument from GrpHdr and sends it with the XML of the Document
        /// element, with all PmtInf blocks removed. A missing GrpHdr, a missing or invalid NbOfTxs,
        /// or an invalid CreDtTm is fatal.
        /// </summary>
        public virtual void ReadDocumentHeader(XDocument xDoc, SchemaHelper.NamespaceAndVersion info)
        {
            DirectDebitDocument pain008Stream = new DirectDebitDocument();

            DateTimeResult dateTimeResult;

            XElement xElem = xDoc.Descendants("GrpHdr").FirstOrDefault();
            if (xElem == null)
            {
                EarlyExit(new Error("E1500", $"Incorrect pain.008 Format. Tag <GrpHdr> not found!", null, "GrpHdr"));
            }

            if (earlyExit)
                return;

            XElement nbOfTxsElem = xElem.GetXElement("NbOfTxs");
            if (nbOfTxsElem == null)
            {
                EarlyExit(new Error("E1500", $"Incorrect pain.008 Format. Tag <NbOfTxs> not found!", null, "NbOfTxs"));
            }
            if (earlyExit)
                return;
            IntResult res;
            res = FlatTextParser.Int32TokenR("NbOfTxs", nbOfTxsElem.Value);
            if (res.HasError)
            {
                EarlyExit(res.Error);
            }
            if (earlyExit)
                return;
            numberOfTransactions = res.Value;
            // Counts DrctDbtTxInf across the whole document, not per batch.
            int data = xDoc.Descendants("DrctDbtTxInf").ToList().Count;

            // A mismatch is not fatal: E1007 is added to the document's ErrorList and reading
            // continues. For example, NbOfTxs 3 with two transactions gives the detail "2/3".
            if (numberOfTransactions != data)
            {
                pain008Stream.ErrorList.Add(new Error("E1007", $"Incorrect pain.008 Format. Number of transaction ({data}) is different to checksum ({numberOfTransactions})!", null, $"{data}/{numberOfTransactions}"));
            }

            IdentifierPainDocument painIdentifier = new IdentifierPainDocument
            {
                MsgId = xElem.GetXmlValue("MsgId")
            };

            dateTimeResult = FlatTextParser.DateTimeTokenR("Creation Date", xElem.GetXmlValue("CreDtTm"));
            if (dateTimeResult.HasError)
            {
                EarlyExit(dateTimeResult.Error);
            }

            if (earlyExit)
                return;


            pain008Stream.Identifier = painIdentifier.Serialize();
            pain008Stream.Type = "Pain008";
            pain008Stream.CreatedAt = dateTimeResult.Value;
            pain008Stream.Initiator = GetInitParty(xElem.GetXElement("InitgPty"));
            pain008Stream.Schema = SchemaHelper.GetDirectDebitSchemaEnum(info);

            // Copying the Document element before removing PmtInf leaves xDoc intact for the batch
            // reading that follows.
            var newXml = new XElement(xDoc.Descendants("Document").FirstOrDefault());
            newXml.Descendants("PmtInf").Remove();

            try
            {
                callbacks.Document(pain008Stream, Encoding.Default.GetBytes(newXml.ToString()));
            }
            catch (Exception ex)
            {
                // Wrapping the exception makes ReadStream rethrow it instead of reporting it as
                // E9999.
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Handles one PmtInf block in two passes over its transactions. The first pass sums the
        /// amounts and checks them against the batch totals before the batch is announced. The
        /// second pass reads each transaction and sends it to the callbacks.
        /// </summary>
        public virtual void ReadPaymentInformation(XElement xElem)
        {
            BoolResult btchBookgRes;
            IntResult nbOfTxsRes;
            DecimalResult ctrlSumRes;
            DateTimeResult dtRes;
            Error error;

            bool? xBtchBookg = null;
            int? xNbOfTxs = null;
            decimal? xCtrlSum = null;

            // Searches only within this block, so the transactions of other batches are not
            // included.
            List<XElement> dbTxInf = xElem.Descendants("DrctDbtTxInf").ToList();
            if (dbTxInf.Count == 0)
            {
                EarlyExit(new Error("E1500", $"Incorrect pain.008 Format. Tag <DrctDbtTxInf> not found!", null, "DrctDbtTxInf"));
            }
            if (earlyExit)
                return;

            // The optional BtchBookg, NbOfTxs and CtrlSum values follow the same pattern: a null
            // result leaves the field null, and a result with an error is fatal.
            btchBookgRes = FlatTextParser.OptBoolTokenR("BtchBookg", xElem.GetXmlValue("BtchBookg"));

            if (btchBookgRes != null)
            {
                if (btchBookgRes.HasError)
                {
                    EarlyExit(btchBookgRes.Error);
                }
                if (earlyExit)
                    return;
                xBtchBookg = btchBookgRes.Value;
            }
            nbOfTxsRes = FlatTextParser.OptInt32TokenR("NbOfTxs", xElem.GetXmlValue("NbOfTxs"));

            if (nbOfTxsRes != null)
            {
                if (nbOfTxsRes.HasError)
                {
                    EarlyExit(nbOfTxsRes.Error);
                }
                if (earlyExit)
                    return;
                xNbOfTxs = nbOfTxsRes.Value;
            }
            ctrlSumRes = FlatTextParser.OptDecTokenR("CtrlSum", xElem.GetXmlValue("CtrlSum"), decimalPoint: '.');

            if (ctrlSumRes != null)
            {
                if (ctrlSumRes.HasError)
                {
                    EarlyExit(ctrlSumRes.Error);
                }
                if (earlyExit)
                    return;
                xCtrlSum = ctrlSumRes.Value;
            }

            DirectDebitBatchInformation pain008Information = new DirectDebitBatchInformation()
            {
                PaymentInformationId = xElem.GetXmlValue("PmtInfId"),
                PaymentMethod = xElem.GetXmlValue("PmtMtd"),
                BatchBooking = xBtchBookg,
                NumberOfTrx = xNbOfTxs,
                TotalAmount = xCtrlSum
            };

            // The comparison is exact and case-sensitive, so a value such as "dd" also fails with
            // E1400.
            if (pain008Information.PaymentMethod != "DD")
            {
                EarlyExit(new Error("E1400", $"Incorrect pain.008 Format. Tag <PmtMtd> is not 'DD'!"));
            }

            if (earlyExit)
                return;

            XElement xPmtTpInf = xElem.GetXElement("PmtTpInf");
            // Without PmtTpInf, the service level, local instrument, sequence type and category
            // purpose all stay null.
            if (xPmtTpInf != null)
            {

                pain008Information.ServiceLevel = GetServiceLevel(xPmtTpInf.GetXElement("SvcLvl"));
                pain008Information.LocalInstrument = GetLocalInstrument(xPmtTpInf.GetXElement("LclInstrm"));
                pain008Information.SequenceType = GetSequenceTypeCode(xPmtTpInf);
                pain008Information.CategoryPurpose = GetCategoryPurpose(xPmtTpInf.GetXElement("CtgyPurp"));
            }
            else
            {
                pain008Information.ServiceLevel = null;
                pain008Information.LocalInstrument = null;
                pain008Information.SequenceType = null;
                pain008Information.CategoryPurpose = null;
            }


            dtRes = FlatTextParser.DateTimeTokenR("Requested Collection Date", xElem.GetXmlValue("ReqdColltnDt"));
            if (dtRes.HasError)
            {
                EarlyExit(dtRes.Error);
            }
            if (earlyExit)
                return;
            pain008Information.RequestedCollectionDate = dtRes.Value;

            pain008Information.Creditor = GetParty(xElem.GetXElement("Cdtr"));

            XElement creditorAccount = xElem.GetXElement("CdtrAcct");

            if (creditorAccount != null)
            {
                pain008Information.CreditorAccount = GetAccountNumber(creditorAccount);
                pain008Information.CreditorAccountCurrency = creditorAccount.GetXmlValue("Ccy");
            }

            pain008Information.CreditorAgent = GetAgent(xElem.GetXElement("CdtrAgt"));
            pain008Information.UltimateCreditor = GetParty(xElem.GetXElement("UltmtCdtr"));
            pain008Information.CreditorSchemeIdentification = GetIdentification(
                xElem.GetXElement("CdtrSchmeId/Id/PrvtId/Othr"));


            // First pass: for instructed amounts 1.00, 2.50 and 3.00, CalcNumberOfTrx becomes 3
            // and CalcTotalAmount becomes 6.50. CheckTotals then compares these values with the
            // declared NumberOfTrx and TotalAmount.
            pain008Information.CalcNumberOfTrx = 0;
            pain008Information.CalcTotalAmount = 0.0M;

            foreach (XElement cUnit in dbTxInf)
            {
                // An unparsable InstdAmt stops the whole read here, before the Batch callback is
                // made for this block.
                ctrlSumRes = FlatTextParser.DecTokenR("InstdAmt", cUnit.GetXmlValue("InstdAmt"),
                    decimalPoint: '.');
                if (ctrlSumRes.HasError)
                {
                    EarlyExit(ctrlSumRes.Error);
                }
                if (earlyExit)
                    return;
                pain008Information.CalcTotalAmount += ctrlSumRes.Value;
                DirectDebitBatchInformation directDebitBatchInformation = pain008Information;
                int calcNumberOfTrx = directDebitBatchInformation.CalcNumberOfTrx + 1;
                directDebitBatchInformation.CalcNumberOfTrx = calcNumberOfTrx;
            }

            error = pain008Information.CheckTotals("pain.008");

            if (error != null)
            {
                // A totals error is fatal, so neither the batch nor any of its transactions
                // reaches the callbacks.
                EarlyExit(error);
            }

            if (earlyExit)
                return;

            try
            {
                // The batch is announced before its transactions, so the callback receives the
                // batch before any of its Invoice calls.
                callbacks.Batch(pain008Information);
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }

            foreach (XElement cUnit in dbTxInf)
            {
                // Second pass: InstdAmt is parsed again inside ReadPaymentTransaction, and that is
                // where it is added to totalAmount.
                ReadPaymentTransaction(cUnit, pain008Information);

                if (earlyExit)
                    return;
            }
        }

        /// <summary>
        /// Builds one direct debit from a DrctDbtTxInf element, fills in missing creditor data from
        /// the transaction itself, checks the debtor address rule, and sends the result with the
        /// transaction's raw XML.
        /// </summary>
        public virtual void ReadPaymentTransaction(XElement xElem, DirectDebitBatchInformation batch)
        {
            DecimalResult drmResult;

            TransactionDirectDebit debitTx = batch.CreateDirectDebit();

            XElement pmtId = xElem.GetXElement("PmtId");

            // The serialized identifier combines the batch's PmtInfId with this transaction's
            // InstrId. When PmtId is absent, only PmtInfId is set.
            IdentifierPainTransaction identifier = new IdentifierPainTransaction
            {
                PmtInfId = batch.PaymentInformationId
            };

            if (pmtId != null)
            {
                identifier.InstrId = pmtId.GetXmlValue("InstrId");
            }

            debitTx.Identifier = identifier.Serialize();

            if (pmtId != null)
            {
                debitTx.EndToEndId = pmtId.GetXmlValue("EndToEndId");
            }

            debitTx.Currency = xElem.GetXmlValue("InstdAmt", "Ccy");
            drmResult = FlatTextParser.DecTokenR("InstdAmt", xElem.GetXmlValue("InstdAmt"), decimalPoint: '.');
            if (drmResult.HasError)
            {
                EarlyExit(drmResult.Error);
            }
            if (earlyExit)
                return;

            debitTx.Amount = drmResult.Value;
            // This accumulates across all batches, for the document-level check in ReadTotal.
            totalAmount += debitTx.Amount;
            // A null result means the mandate block is absent, which is not an error. A result
            // carrying an error is fatal.
            MandateReleatedInformationResult mandateRes = GetMandateReleatedInformation(xElem.GetXElement("DrctDbtTx/MndtRltdInf"));
            if (mandateRes != null && mandateRes.HasError)
            {
                EarlyExit(mandateRes.Error);
            }
            if (earlyExit)
                return;

            debitTx.MandateReleatedInformation = mandateRes?.Value;

            // A creditor scheme identification or ultimate creditor already present on the new
            // transaction is kept. Otherwise it is read from the transaction's own elements.
            if (debitTx.CreditorSchemeIdentification == null)
                debitTx.CreditorSchemeIdentification = GetIdentification(xElem.GetXElement("DrctDbtTx/CdtrSchmeId/Id/PrvtId/Othr"));

            if (debitTx.UltimateCreditor == null)
                debitTx.UltimateCreditor = GetParty(xElem.GetXElement("UltmtCdtr"));

            debitTx.DebitorAgent = GetAgent(xElem.GetXElement("DbtrAgt"));
            debitTx.Debitor = GetParty(xElem.GetXElement("Dbtr"));
            debitTx.DebitorAccount = GetAccountNumber(xElem.GetXElement("DbtrAcct"));
            debitTx.UltimateDebitor = GetParty(xElem.GetXElement("UltmtDbtr"));
            debitTx.Purpose = GetPurpose(xElem.GetXmlValue("Purp/Cd"));

            // Validate 
            // Address required for debitor if not EU (ex: Switzerland)
            if (debitTx.DebitorAgent != null && !debitTx.DebitorAgent.Bic.IsNullOrWhiteSpace())
            {
                // In a BIC, characters five and six are the country code, so "ABCDCHZZ" gives
                // "CH". A BIC shorter than six characters makes Substring throw, and ReadStream
                // reports that as E9999.
                string countryCode = debitTx.DebitorAgent.Bic.Substring(4, 2).ToUpper();
                var euMembeerStates = new string[] {
                    "GG",
                    "IM",
                    "JE",
                    "MC",
                    "SM",
                    "CH",
                    "AD",
                    "VA"
                };

                // For a BIC country code found in the list, the debtor must have an address that
                // formats to non-blank text. Otherwise the error E1401 is fatal.
                if (!countryCode.IsNullOrWhiteSpace() && euMembeerStates.Contains(countryCode))
                {
                    if (debitTx.Debitor?.Address == null || debitTx.Debitor.Address.ToString("").IsNullOrWhiteSpace())
                    {
                        EarlyExit(new Error("E1401", $"Debtor address for not EU countries cannot be empty"));
                    }
                    if (earlyExit)
                        return;
                }
            }

            // PaymentReason and RemittanceInformation are both read from the same RmtInf element,
            // and both stay unset when RmtInf is absent.
            if (xElem.GetXElement("RmtInf") != null)
            {
                debitTx.PaymentReason = GetRemittanceInformation(xElem.GetXElement("RmtInf"));
                debitTx.RemittanceInformation = GetRemittanceInformations(xElem.GetXElement("RmtInf"));
            }

            try
            {
                // The raw XML passed along is this transaction's element only.
                callbacks.Invoice(debitTx, Encoding.Default.GetBytes(xElem.ToString()));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Sends the group Total. GrpHdr is known to exist at this point, because
        /// ReadDocumentHeader exits early when it is missing.
        /// </summary>
        public virtual void ReadTotal(XDocument xDoc)
        {
            DecimalResult err;
            XElement xGrpHdr = xDoc.Descendants("GrpHdr").FirstOrDefault();
            Total total = new Total
            {
                NumberOfTransactions = numberOfTransactions
            };

            XElement ctrlSumMessage = xGrpHdr.GetXElement("CtrlSum");

            if (ctrlSumMessage != null)
            {
                err = FlatTextParser.DecTokenR("CtrlSum", ctrlSumMessage.Value, decimalPoint: '.');
                if (err.HasError)
                {
                    EarlyExit(err.Error);
                }
                if (earlyExit)
                    return;
                total.TotalAmount = err.Value;

                // A mismatch is added to the Total's ErrorList as E1008 and is not fatal. Decimal
                // equality ignores trailing zeros, so a CtrlSum of 15.0 matches a calculated
                // 15.00.
                if (total.TotalAmount != totalAmount)
                {
                    string msg = $"Incorrect pain.008 Format. Control sum ({total.TotalAmount.ToStringWithPoint()}) is different to the calculated total ({totalAmount.ToStringWithPoint()})!";
                    total.ErrorList.Add(new Error("E1008", msg, null, $"{total.TotalAmount.ToStringWithPoint()}/{totalAmount.ToStringWithPoint()}"));
                }
            }
            else
            {
                // When there is no CtrlSum, the calculated total is reported as the document's
                // total.
                total.TotalAmount = totalAmount;
            }

            try
            {
                callbacks.Total(total);
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// The flag is set before the callback, so if EndOfFile throws here, the finally block in
        /// ReadStream still does not call EndOfFile a second time.
        /// </summary>
        void EarlyExit(Error err)
        {
            earlyExit = true;
            try
            {
                callbacks.EndOfFile(new List<Error>
                {
                    err
                });
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }
        /// <summary>
        /// List form, used for the schema validation errors that ReadStream receives together from
        /// ValidateSchema.
        /// </summary>
        void EarlyExit(List<Error> errList)
        {
            earlyExit = true;
            try
            {
                callbacks.EndOfFile(errList);
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

    }
}
