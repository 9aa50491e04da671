/*
 * Reads an ISO 20022 pain.001 credit-transfer XML stream and pushes its content to an
 * IPaymentCallbacks receiver in a fixed order. The order is one Document call for the group
 * header, then for each PmtInf block a Batch call followed by one payment call per CdtTrfTxInf,
 * then Total, then EndOfFile. Parsing and consistency failures go through EarlyExit, which sets
 * the shared earlyExit flag and reports the errors via EndOfFile. After that, each step returns at
 * its next flag check. Exceptions thrown by callbacks are wrapped in CallbackException so
 * ReadStream can tell them apart from parse failures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Schemas;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// The fields hold the state of one ReadStream run, so concurrent calls on one instance would
    /// mix their counters and flag.
    /// </summary>
    internal class Pain001Reader : Iso20022Reader, IReader
    {
        private readonly IPaymentCallbacks callbacks;
        private string defaultClearingNumber;
        /// <summary>
        /// Transaction count declared in GrpHdr/NbOfTxs, set by ReadDocumentHeader and reused by
        /// ReadTotal for the Total record.
        /// </summary>
        private int numberOfTransactions;
        /// <summary>
        /// Running sum of transaction amounts, added in ReadPaymentTransaction, so it covers only
        /// the transactions actually reached; ReadTotal compares it with the header CtrlSum.
        /// </summary>
        private decimal totalAmount;
        /// <summary>
        /// Transaction sequence number across all batches of the file, passed to the payment
        /// validators.
        /// </summary>
        private int recCounter;

        /// <summary>
        /// Set by EarlyExit once errors have been sent through EndOfFile; each step checks it and
        /// returns, and ReadStream's finally block uses it to skip the error-free EndOfFile.
        /// </summary>
        private bool earlyExit;

        #region Constructor

        public Pain001Reader(IPaymentCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
            totalAmount = 0;
        }

        #endregion Constructor


        #region IReader Implementation

        /// <summary>
        /// Drives the whole read: schema validation, header, each payment-information block in
        /// document order, then the total. Non-callback exceptions become an E9999 error reported
        /// through EndOfFile and are not rethrown; callback failures are rethrown as a plain
        /// Exception carrying the callback's exception as inner exception. With rewind set, the
        /// stream is seeked to the start even after a failure, which needs a seekable stream.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                // Per-run counters and the flag are reset so the instance can read another file.
                recCounter = 0;
                earlyExit = false;
                totalAmount = 0;

                // Schema errors end the run before any XML is loaded or any Document callback is
                // made.
                SchemaHelper.NamespaceAndVersion info = SchemaHelper.Validate(input, FileFormat.Pain001, false);
                if (info.HasError)
                    EarlyExit(info.ErrorList);
                if (earlyExit) return;

                // Kept for the payment validators called per transaction.
                this.defaultClearingNumber = defaultClearingNumber;

                using (XmlReader reader = XmlReader.Create(input))
                {
                    var xDoc = XDocument.Load(reader);
                    // Namespaces are stripped so that the later lookups by plain names such as
                    // "PmtInf" and "GrpHdr" match.
                    xDoc = XmlTextHelper.RemoveNamespace(xDoc);
                    ReadDocumentHeader(xDoc, info);
                    if (earlyExit) return;

                    // Materialised to a list so a file without any PmtInf is detected before any
                    // batch is reported.
                    List<XElement> paymentInformation = xDoc.Descendants("PmtInf").ToList();
                    if (paymentInformation.Count == 0)
                        EarlyExit(new Error("E1500", $"Incorrect pain.001 Format. Tag <{"PmtInf"}> not found!", elementNames: "PmtInf"));
                    if (earlyExit) return;

                    // A failure in one batch stops all later batches, but Batch and payment
                    // callbacks already made for earlier batches stay made.
                    foreach (var pmtInf in paymentInformation)
                    {
                        ReadPaymentInformation(pmtInf);
                        if (earlyExit) return;
                    }

                    // ReadTotal only runs when every batch and transaction was read without an
                    // early exit.
                    ReadTotal(xDoc); // send end of file after total
                }
            }
            catch (CallbackException cex)
            {
                // Setting the flag stops the finally block from sending EndOfFile after a failed
                // callback.
                earlyExit = true;
                throw new Exception("Error processing data", cex.Inner);
            }
            catch (Exception ex)
            {
                // Other failures, such as malformed XML, are reported as E9999 with the exception
                // text; the nested catch handles the case where that EndOfFile callback itself
                // throws.
                try
                {
                    EarlyExit(new Error("E9999", ex.ToText(null, true, true)));
                }
                catch (CallbackException cex)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", cex.Inner);
                }
            }
            finally
            {
                // On normal completion EndOfFile goes out with no errors; after an early exit it
                // was already sent with the error list.
                if (!earlyExit)
                    callbacks.EndOfFile();

                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        #endregion IReader Implementation


        #region Private Methods

        /// <summary>
        /// Checks the group header and reports the document before any batch. NbOfTxs must equal
        /// the count of CdtTrfTxInf elements across the whole document; for example NbOfTxs 3 with
        /// two transactions gives E1007 with element values "2/3".
        /// </summary>
        private void ReadDocumentHeader(XDocument xDoc, SchemaHelper.NamespaceAndVersion info)
        {
            XElement groupHeaderElem = xDoc.Descendants("GrpHdr").FirstOrDefault();
            if (groupHeaderElem == null)
                EarlyExit(new Error("E1500", $"Incorrect pain.001 Format. Tag <{"GrpHdr"}> not found!", elementNames: "GrpHdr"));
            if (earlyExit) return;

            XElement numberOfTxsElem = groupHeaderElem.GetXElement("NbOfTxs");
            if (numberOfTxsElem == null)
                EarlyExit(new Error("E1500", $"Incorrect pain.001 Format. Tag <{"NbOfTxs"}> not found!", elementNames: "NbOfTxs"));
            if (earlyExit) return;

            IntResult intRes = FlatTextParser.Int32TokenR("NbOfTxs", numberOfTxsElem.Value);
            if (intRes.HasError)
                EarlyExit(intRes.Error);
            else
                numberOfTransactions = intRes.Value;
            if (earlyExit) return;

            int numberOfTrx = xDoc.Descendants("CdtTrfTxInf").ToList().Count;
            if (numberOfTransactions != numberOfTrx)
                EarlyExit(new Error("E1007", $"Incorrect pain.001 Format. Number of transaction ({numberOfTrx}) is different to checksum ({numberOfTransactions})!", elementValues: $"{numberOfTrx}/{numberOfTransactions}"));
            if (earlyExit) return;


            // The document identifier carries only MsgId and is stored serialized in
            // PaymentDocument.Identifier.
            IdentifierPainDocument identifierObject = new IdentifierPainDocument
            {
                MsgId = groupHeaderElem.GetXmlValue("MsgId")
            };

            // An unparseable CreDtTm stops the run before the Document callback.
            var creDt = FlatTextParser.DateTimeTokenR("Creation Date", groupHeaderElem.GetXmlValue("CreDtTm"));
            if (creDt.HasError)
                EarlyExit(creDt.Error);
            if (earlyExit) return;

            PaymentDocument doc = new PaymentDocument
            {
                Identifier = identifierObject.Serialize(),
                Type = "Pain001",
                CreatedAt = creDt.Value,
                Initiator = GetInitParty(groupHeaderElem.GetXElement("InitgPty")),
                Schema = SchemaHelper.GetPaymentSchemaEnum(info)
            };

            // The Document element is copied before its PmtInf blocks are removed, so the raw
            // bytes hold the header without payments while xDoc keeps its PmtInf elements for
            // ReadStream's loop.
            XElement docElem = new XElement(xDoc.Descendants("Document").FirstOrDefault());
            docElem.Descendants("PmtInf").Remove();
            try
            {
                // The raw bytes use Encoding.Default, so their encoding follows the platform
                // default rather than the XML declaration.
                callbacks.Document(doc, Encoding.Default.GetBytes(docElem.ToString()));
            }
            catch (Exception ex)
            {
                // The wrapper marks the failure as coming from the callback, so ReadStream
                // rethrows it instead of turning it into E9999.
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Builds the batch record for one PmtInf, checks its declared count and sum against values
        /// computed from its transactions, reports the batch, then reads each transaction. Amounts
        /// are parsed twice, once here for the totals check and again per transaction, so no
        /// transaction callback happens for a batch whose totals fail.
        /// </summary>
        private void ReadPaymentInformation(XElement xElem)
        {
            BoolResult boolRes;
            IntResult intRes;
            DecimalResult decRes;
            DateTimeResult dateTimeRes;


            bool? batchBooking = null;
            int? numberOfTrx = null;
            // This local shadows the field of the same name and holds this batch's declared
            // CtrlSum, not the file's running total.
            decimal? totalAmount = null;

            // Only descendants of this PmtInf are taken; a block without any CdtTrfTxInf stops the
            // run.
            List<XElement> transactions = xElem.Descendants("CdtTrfTxInf").ToList();
            if (transactions.Count == 0)
                EarlyExit(new Error("E1500", $"Incorrect pain.001 Format. Tag <{"CdtTrfTxInf"}> not found!", elementNames: "CdtTrfTxInf"));
            if (earlyExit) return;

            // Optional values: a null result leaves the nullable field unset, while an error
            // result stops the run.
            boolRes = FlatTextParser.OptBoolTokenR("BtchBookg", xElem.GetXmlValue("BtchBookg"));
            if (boolRes != null)
            {
                if (boolRes.HasError)
                    EarlyExit(boolRes.Error);
                else
                    batchBooking = boolRes.Value;
            }
            if (earlyExit) return;

            intRes = FlatTextParser.OptInt32TokenR("NbOfTxs", xElem.GetXmlValue("NbOfTxs"));
            if (intRes != null)
            {
                if (intRes.HasError)
                    EarlyExit(intRes.Error);
                else
                    numberOfTrx = intRes.Value;
            }
            if (earlyExit) return;

            decRes = FlatTextParser.OptDecTokenR("CtrlSum", xElem.GetXmlValue("CtrlSum"));
            if (decRes != null)
            {
                if (decRes.HasError)
                    EarlyExit(decRes.Error);
                else
                    totalAmount = decRes.Value;
            }
            if (earlyExit) return;


            PaymentBatchInformation paymentInformation = new PaymentBatchInformation()
            {
                PaymentInformationId = xElem.GetXmlValue("PmtInfId"),
                PaymentMethod = xElem.GetXmlValue("PmtMtd"),
                BatchBooking = batchBooking,
                NumberOfTrx = numberOfTrx,
                TotalAmount = totalAmount
            };

            XElement pmtTpInfElem = xElem.GetXElement("PmtTpInf");
            if (pmtTpInfElem != null)
            {
                // Only the exact text HIGH gives Express; any other or missing value gives Normal.
                paymentInformation.Priority = pmtTpInfElem.GetXmlValue("InstrPrty") == "HIGH" ? PaymentPriority.Express : PaymentPriority.Normal;
                // The code under CtgyPurp/Cd is tried first; when it yields no value, the text of
                // CtgyPurp itself is tried.
                paymentInformation.CategoryPurpose = GetCategoryPurpose(pmtTpInfElem.GetXmlValue("CtgyPurp/Cd"));
                if (!paymentInformation.CategoryPurpose.HasValue)
                    paymentInformation.CategoryPurpose = GetCategoryPurpose(pmtTpInfElem.GetXmlValue("CtgyPurp"));
                paymentInformation.LocalInstrument = GetLocalInstrument(pmtTpInfElem.GetXElement("LclInstrm"));
                // Upper-cased because ReadPaymentTransaction compares it with "SEPA" when a
                // transaction has no service level of its own.
                paymentInformation.ServiceLevel = pmtTpInfElem.GetXmlValue("SvcLvl/Cd").ToUpper();
            }
            else
            {
                // Without PmtTpInf the batch gets Normal priority, no local instrument and an
                // empty service level, and CategoryPurpose stays unset.
                paymentInformation.Priority = PaymentPriority.Normal;
                paymentInformation.LocalInstrument = null;
                paymentInformation.ServiceLevel = string.Empty;
            }
            
            // Parsed with the non-optional parser, so a parse error stops the run before any
            // debtor data is read.
            dateTimeRes = FlatTextParser.DateTimeTokenR("Execution Date", xElem.GetXmlValue("ReqdExctnDt"));
            if (dateTimeRes.HasError)
                EarlyExit(dateTimeRes.Error);
            if (earlyExit) return;
            paymentInformation.ExecutionDate = dateTimeRes.Value;

            paymentInformation.Debitor = GetParty(xElem.GetXElement("Dbtr"));
            // The variable is reused for the debtor account; without DbtrAcct the three account
            // fields keep their defaults.
            pmtTpInfElem = xElem.GetXElement("DbtrAcct");
            if (pmtTpInfElem != null)
            {
                paymentInformation.DebitorAccount = GetAccountNumber(pmtTpInfElem);
                paymentInformation.DebitorAccountType = GetAccountType(pmtTpInfElem.GetXElement("Tp"));
                paymentInformation.DebitorAccountCurrency = pmtTpInfElem.GetXmlValue("Ccy");
            }
            paymentInformation.DebitorAgent = GetAgent(xElem.GetXElement("DbtrAgt"));
            paymentInformation.UltimateDebitor = GetParty(xElem.GetXElement("UltmtDbtr"));
            paymentInformation.ChargesAccount = GetAccountNumber(xElem.GetXElement("ChrgsAcct"));
            string chrgBr = xElem.GetXmlValue("ChrgBr");
            // A blank ChrgBr maps to Expenses.Undefined; transactions without their own ChrgBr
            // inherit whatever is set here.
            if (chrgBr.IsNullOrWhiteSpace())
                paymentInformation.ChargeBearer = Expenses.Undefined;
            else
                paymentInformation.ChargeBearer = GetExpenses(chrgBr);

            // The calculated count and sum start at zero; for example amounts 100.00 and 50.50
            // give CalcNumberOfTrx 2 and CalcTotalAmount 150.50, which CheckTotals receives along
            // with the declared NbOfTxs and CtrlSum.
            paymentInformation.CalcNumberOfTrx = 0;
            paymentInformation.CalcTotalAmount = 0.0M;
            foreach (XElement tex in transactions)
            {
                pmtTpInfElem = tex.GetXElement("Amt");
                if (pmtTpInfElem == null)
                    EarlyExit(new Error("E1500", $"Incorrect pain.001 Format. Tag <{"Amt"}> not found!", elementNames: "Amt"));
                if (earlyExit) return;

                // The variable chrgBr is reused for the amount text; InstdAmt is preferred and
                // EqvtAmt/Amt is used when it is blank.
                chrgBr = pmtTpInfElem.GetXmlValue("InstdAmt");
                if (chrgBr.IsNullOrWhiteSpace())
                    chrgBr = pmtTpInfElem.GetXmlValue("EqvtAmt/Amt", string.Empty, "0");
                
                decRes = FlatTextParser.DecTokenR("InstdAmt", chrgBr);
                if (decRes.HasError)
                    EarlyExit(decRes.Error);
                if (earlyExit) return;
               
                paymentInformation.CalcTotalAmount += decRes.Value;
                paymentInformation.CalcNumberOfTrx++;
            }

            // A non-null error from CheckTotals stops the run before the Batch callback.
            Error earlyExitError = paymentInformation.CheckTotals("pain.001");
            if (earlyExitError != null)
                EarlyExit(earlyExitError);
            if (earlyExit) return;


            try
            {
                // The batch is reported before its transactions, so receivers see Batch first and
                // then the payment calls that belong to it.
                callbacks.Batch(paymentInformation);
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }

            foreach (XElement tex in transactions)
            {
                // Incremented before the call, so the first transaction of the file gets 1 and
                // numbering continues across batches.
                recCounter++;
                ReadPaymentTransaction(tex, paymentInformation, recCounter);
                if (earlyExit) return;
            }
        }

        /// <summary>
        /// Fills a Transaction from one CdtTrfTxInf, falling back to batch values where the
        /// transaction omits them, and adds its amount to the file total. It then validates the
        /// transaction and hands it to one payment callback chosen by payment method, local
        /// instrument and service level.
        /// </summary>
        private void ReadPaymentTransaction(XElement xElem, PaymentBatchInformation batch, int recCounter)
        {
            DecimalResult decRes;
            Transaction paymentTx = batch.CreateTrx();

            XElement pmtTpInfElem = xElem.GetXElement("PmtId");
            if (pmtTpInfElem == null)
                EarlyExit(new Error("E1500", $"Incorrect pain.001 Format. Tag <{"PmtId"}> not found!", elementNames: "PmtId"));
            if (earlyExit) return;
            // The transaction identifier combines the batch PmtInfId with this transaction's
            // InstrId.
            IdentifierPainTransaction identifierObject = new IdentifierPainTransaction
            {
                PmtInfId = batch.PaymentInformationId
            };
            if (pmtTpInfElem != null)
                identifierObject.InstrId = pmtTpInfElem.GetXmlValue("InstrId");
            paymentTx.Identifier = identifierObject.Serialize();
            if (pmtTpInfElem != null)
                paymentTx.EndToEndId = pmtTpInfElem.GetXmlValue("EndToEndId");

            pmtTpInfElem = xElem.GetXElement("Amt");
            if (pmtTpInfElem == null)
                EarlyExit(new Error("E1500", $"Incorrect pain.001 Format. Tag <{"Amt"}> not found!", elementNames: "Amt"));
            if (earlyExit) return;
            // Currency comes from the Ccy attribute of InstdAmt; when that is blank and an EqvtAmt
            // transfer currency is present, the Ccy of EqvtAmt/Amt is used instead.
            paymentTx.Currency = pmtTpInfElem.GetXmlValue("InstdAmt", "Ccy");
            paymentTx.TransferCurrency = pmtTpInfElem.GetXmlValue("EqvtAmt/CcyOfTrf");
            if (paymentTx.Currency.IsNullOrWhiteSpace() && !paymentTx.TransferCurrency.IsNullOrWhiteSpace())
                paymentTx.Currency = pmtTpInfElem.GetXmlValue("EqvtAmt/Amt", "Ccy");

            string strAmt = pmtTpInfElem.GetXmlValue("InstdAmt");
            if (strAmt.IsNullOrWhiteSpace())
                strAmt = pmtTpInfElem.GetXmlValue("EqvtAmt/Amt", string.Empty, "0");

            // Same amount source as the totals pass in ReadPaymentInformation, so the file total
            // built here matches the batch sums checked there.
            decRes = FlatTextParser.DecTokenR("InstdAmt", strAmt);
            if (decRes.HasError)
                EarlyExit(decRes.Error);
            if (earlyExit) return;
            paymentTx.Amount = decRes.Value;
            // Accumulated only for transactions reached; ReadTotal compares the final value with
            // the header CtrlSum.
            totalAmount += paymentTx.Amount;

            // A value under XchgRateInf/XchgRate that fails to parse as a decimal stops the run.
            decRes = FlatTextParser.DecTokenR("XchgRateInf", xElem.GetXmlValue("XchgRateInf/XchgRate", "", "0"));
            if (decRes.HasError)
                EarlyExit(decRes.Error);
            if (earlyExit) return;
            paymentTx.ExchangeRate = decRes.Value;

            // A transaction-level LclInstrm takes precedence; otherwise the batch instrument is
            // used, and the result drives the routing below.
            paymentTx.LocalInstrument = null;
            pmtTpInfElem = xElem.GetXElement("PmtTpInf");
            if (pmtTpInfElem != null)
            {
                // Upper-cased for the "SEPA" comparison in the routing below.
                paymentTx.ServiceLevel = pmtTpInfElem.GetXmlValue("SvcLvl/Cd").ToUpper();
                paymentTx.LocalInstrument = GetLocalInstrument(pmtTpInfElem.GetXElement("LclInstrm"));
            }
            if (paymentTx.LocalInstrument == null)
                paymentTx.LocalInstrument = batch.LocalInstrument;

            paymentTx.Creditor = GetParty(xElem.GetXElement("Cdtr"));
            paymentTx.CreditorAccount = GetAccountNumber(xElem.GetXElement("CdtrAcct"));
            paymentTx.CreditorAgent = GetAgent(xElem.GetXElement("CdtrAgt"));
            paymentTx.UltimateCreditor = GetParty(xElem.GetXElement("UltmtCdtr"));
            // A transaction-level UltmtDbtr overrides the batch value; when absent, the batch one
            // is used.
            paymentTx.UltimateDebitor = GetParty(xElem.GetXElement("UltmtDbtr"));
            if (paymentTx.UltimateDebitor == null)
                paymentTx.UltimateDebitor = batch.UltimateDebitor;

            // strAmt is reused for the ChrgBr text; a blank value keeps the batch charge bearer.
            strAmt = xElem.GetXmlValue("ChrgBr");
            if (strAmt.IsNullOrWhiteSpace())
                paymentTx.ChargeBearer = batch.ChargeBearer;
            else
                paymentTx.ChargeBearer = GetExpenses(strAmt);

            paymentTx.PaymentReason = GetRemittanceInformation(xElem.GetXElement("RmtInf"));

            // InstrForDbtrAgt is stored as unstructured free text only when it is non-blank.
            strAmt = xElem.GetXmlValue("InstrForDbtrAgt");
            if (!strAmt.IsNullOrWhiteSpace())
                paymentTx.DebitorPaymentInstruction = new PaymentInstruction { IsStructured = false, Value = strAmt };

            // ChequeInstructions is created only when ChqInstr exists; the delivery method code
            // and proprietary value are read only when DlvryMtd is present.
            pmtTpInfElem = xElem.GetXElement("ChqInstr");
            if (pmtTpInfElem != null)
            {
                paymentTx.ChequeInstructions = new ChequeInstructions 
                { 
                    ChequeType = pmtTpInfElem.GetXmlValue("ChqTp")
                };
                pmtTpInfElem = pmtTpInfElem.GetXElement("DlvryMtd");
                if (pmtTpInfElem != null)
                {
                    paymentTx.ChequeInstructions.DeliveryMethodCode = pmtTpInfElem.GetXmlValue("Cd");
                    paymentTx.ChequeInstructions.DeliveryMethodProp = pmtTpInfElem.GetXmlValue("Prtry");
                }
            }

            // The raw XML of this CdtTrfTxInf, encoded with Encoding.Default, goes with the
            // transaction to whichever callback handles it.
            byte[] rawData = Encoding.Default.GetBytes(xElem.ToString());

            Boolean transactionProcessed = false;


            // Payment method CHK means a cheque: it becomes a money order when the proprietary
            // local instrument is CPP in any case, and a cheque order otherwise. Other methods
            // route on the proprietary instrument code, and a missing instrument or code yields
            // null and falls to the default branch.
            if (paymentTx.PaymentMethod.ToUpper() == "CHK")
            {
                if (paymentTx.LocalInstrument!=null &&
                    paymentTx.LocalInstrument.Proprietary!= null &&
                    paymentTx.LocalInstrument.Proprietary.ToUpper() == "CPP")
                {
                    //Money Order
                    PaymentValidator.ValidateMoneyOrder(paymentTx, defaultClearingNumber, recCounter);
                    try
                    {
                        callbacks.MoneyOrder(paymentTx, rawData);
                    }
                    catch (Exception ex)
                    {
                        throw new CallbackException(ex);
                    }
                    transactionProcessed = true;
                }
                else
                {
                    //Cheque Order
                    PaymentValidator.ValidateChequeOrder(paymentTx, defaultClearingNumber, recCounter);
                    try
                    {
                        callbacks.ChequeOrder(paymentTx, rawData);
                    }
                    catch (Exception ex)
                    {
                        throw new CallbackException(ex);
                    }
                    transactionProcessed = true;
                }
            }
            else
            {
                // No Cheque!
                switch (paymentTx.LocalInstrument?.Proprietary?.ToUpper())
                {
                    case "CH01":
                        PaymentValidator.ValidateEsrPayment(paymentTx, defaultClearingNumber, recCounter);
                        try
                        {
                            callbacks.EsrPayment(paymentTx, rawData);
                        }
                        catch (Exception ex)
                        {
                            throw new CallbackException(ex);
                        }
                        transactionProcessed = true;
                        break;
                    case "CH02":
                    case "CH03":
                        PaymentValidator.ValidatePcPayment(paymentTx, defaultClearingNumber, recCounter);
                        try
                        {
                            callbacks.PcPayment(paymentTx, rawData);
                        }
                        catch (Exception ex)
                        {
                            throw new CallbackException(ex);
                        }
                        transactionProcessed = true;
                        break;
                    default:
                        // No Post
                        if (paymentTx.ServiceLevel.IsNullOrWhiteSpace())
                            paymentTx.ServiceLevel = batch.ServiceLevel;

                        // An empty transaction service level was replaced by the batch one, which
                        // is already upper-cased; for example a batch SvcLvl "sepa" becomes "SEPA"
                        // and routes here, while any other code or none goes to ChIntPayment.
                        if (paymentTx.ServiceLevel == "SEPA")
                        {
                            PaymentValidator.ValidateIntPaymentSepa(paymentTx, defaultClearingNumber, recCounter);
                            try
                            {
                                callbacks.IntPaymentSepa(paymentTx, rawData);
                            }
                            catch (Exception ex)
                            {
                                throw new CallbackException(ex);
                            }
                            transactionProcessed = true;
                        }
                        else
                        {
                            // Swiss International Payment
                            PaymentValidator.ValidateChIntPayment(paymentTx, defaultClearingNumber, recCounter);
                            try
                            {
                                // The country is always passed as PaymentCountry.Undefined.
                                callbacks.ChIntPayment(paymentTx, PaymentCountry.Undefined, rawData);
                            }
                            catch (Exception ex)
                            {
                                throw new CallbackException(ex);
                            }
                            transactionProcessed = true;
                        }
                        break;
                }
            }
            // Check
            if (!transactionProcessed)
                EarlyExit(new Error("E1009", "Incorrect pain.001 Format. Can't find reader for this payment!"));
        }

        /// <summary>
        /// Builds the file-level Total from the header count and either the header CtrlSum or, when
        /// that is absent, the calculated sum, and reports it as the last record before EndOfFile.
        /// </summary>
        private void ReadTotal(XDocument xDoc)
        {
            // Looked up again in xDoc; ReadDocumentHeader already stopped the run when GrpHdr was
            // missing.
            XElement groupHeaderElem = xDoc.Descendants("GrpHdr").FirstOrDefault();
            Total total = new Total { NumberOfTransactions = numberOfTransactions };

            XElement sumElem = groupHeaderElem.GetXElement("CtrlSum");
            if (sumElem != null)
            {
                DecimalResult decRes = FlatTextParser.DecTokenR("CtrlSum", sumElem.Value);
                if (decRes.HasError)
                    EarlyExit(decRes.Error);
                if (earlyExit) return;
                total.TotalAmount = decRes.Value;
                // For example a header CtrlSum of 150.00 with transactions summing to 149.50 gives
                // E1008, with the two sums joined by "/" as element values.
                if (total.TotalAmount != totalAmount)
                {
                    string tmpErrText = $"Incorrect pain.001 Format. Control sum ({total.TotalAmount.ToStringWithPoint()}) is different to the calculated total ({totalAmount.ToStringWithPoint()})!";
                    EarlyExit(new Error("E1008", tmpErrText, elementValues: $"{total.TotalAmount.ToStringWithPoint()}/{totalAmount.ToStringWithPoint()}"));
                    if (earlyExit) return;
                }
            }
            else
                total.TotalAmount = totalAmount;

            PaymentValidator.ValidateTotal(total);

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
        /// The flag is set before EndOfFile is called, so that even if that callback throws,
        /// ReadStream's finally block does not send a second, error-free EndOfFile.
        /// </summary>
        private void EarlyExit(Error err)
        {
            earlyExit = true;
            try
            {
                callbacks.EndOfFile(new List<Error>() { err });
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// List overload used for the schema validation errors, with the same order of flag and
        /// callback.
        /// </summary>
        private void EarlyExit(List<Error> errList)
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

        #endregion Private Methods
    }
}
