/*
 * Reads an ISO 20022 pain.001 credit-transfer XML stream and reports its contents, step by step,
 * to an IPaymentCallbacks consumer. ReadStream validates the stream through the subclass's
 * ValidateSchema and loads it without namespaces. It then passes the group header to
 * ReadDocumentHeader, each PmtInf block to ReadPaymentInformation (which calls
 * ReadPaymentTransaction for each CdtTrfTxInf), and the whole document to ReadTotal, giving the
 * Document, Batch, Payment, Total and EndOfFile callbacks in that order. Fatal problems go through
 * EarlyExit, which reports errors via EndOfFile and sets a shared flag that every step checks
 * before it continues. The fields numberOfTransactions and totalAmount carry the header count and
 * the running transaction sum from earlier steps to ReadTotal, and exceptions from callbacks are
 * wrapped in CallbackException so that ReadStream can tell them apart from parsing failures.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Schemas;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Schema;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// Class defines reader for Pain.001 (Credit transfer) files
    /// </summary>
    internal abstract class Pain001Reader_XX : Iso20022Reader, IReader
    {
        /// <summary>
        /// callback events
        /// </summary>
        public readonly IPaymentCallbacks callbacks;

        /// <summary>
        /// The clearing like bank code/swift code
        /// </summary>
        public string defaultClearingNumber;

        /// <summary>
        /// Total number of data sets in the document
        /// </summary>
        public int numberOfTransactions;

        /// <summary>
        /// The transaction sum of the document
        /// </summary>
        public decimal totalAmount;

        /// <summary>
        /// Set by EarlyExit or by a failing callback. Each step returns as soon as it sees it true,
        /// and ReadStream's finally block uses it to skip the closing EndOfFile(null), so errors
        /// already sent through EndOfFile are not followed by a success report.
        /// </summary>
        private bool earlyExit;

        /// <summary>
        /// Validates the schema.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        protected abstract SchemaHelper.NamespaceAndVersion ValidateSchema(Stream input);

        /// <summary>
        /// Initializes a new instance of the <see cref="Pain001Reader_XX"/> class.
        /// </summary>
        /// <param name="cb">The callback class object</param>
        public Pain001Reader_XX(IPaymentCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
            // Starts at zero because ReadPaymentTransaction adds each transaction amount to it,
            // and ReadTotal compares the result with the header control sum.
            totalAmount = 0.0m;
        }

        /// <summary>
        /// Parser of Pain.001 Document
        /// </summary>
        /// <param name="input">The Stream to read from</param>
        /// <param name="rewind">
        /// When true, the stream is set back to its beginning after reading.
        /// </param>
        /// <param name="fileName">this parameter is not evaluated for this file type</param>
        /// <param name="culture">this parameter is not evaluated for this file type</param>
        /// <param name="defaultClearingNumber">Bank specific constant for Swift-BIC</param>
        public virtual void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            // If a consumer callback fails, the CallbackException is rethrown; any other exception
            // becomes an E9999 error report. The finally block sends the success EndOfFile and
            // optionally rewinds the stream.
            try
            {
                SchemaHelper.NamespaceAndVersion info = ValidateSchema(input);
                if (info.HasError)
                {
                    // Schema errors are fatal: the whole error list goes to EndOfFile at once, and
                    // the document is never loaded.
                    EarlyExit(info.ErrorList);
                }

                if (earlyExit)
                    return;

                // Overwritten on every call from the optional parameter, so it is null when the
                // caller passes none.
                this.defaultClearingNumber = defaultClearingNumber;

                // ValidateSchema has already read the stream, so it is set back to the start
                // before loading. On a stream that cannot seek, Seek throws, and the generic catch
                // reports that as E9999.
                input.Seek(0, SeekOrigin.Begin);

                // Data is valid against the schema, so it can now be loaded
                using (XmlReader reader = XmlReader.Create(input))
                {
                    // Every later lookup, such as Descendants("PmtInf"), uses names without a
                    // namespace, which in LINQ to XML match only elements that carry none.
                    XDocument xDoc = XDocument.Load(reader).RemoveNamespace();

                    // Sends the Document callback, or ends the read through EarlyExit when GrpHdr,
                    // NbOfTxs or CreDtTm is missing or invalid.
                    ReadDocumentHeader(xDoc, info);

                    if (earlyExit)
                        return;

                    List<XElement> xElement = xDoc.Descendants("PmtInf").ToList();
                    // A document without any PmtInf block is fatal (E1500), even though the header
                    // has already been reported.
                    if (xElement.Count == 0)
                        EarlyExit(new Error("E1500", String.Format("Incorrect pain.001 Format. Tag <{0}> not found!", "PmtInf"), null, "PmtInf"));

                    if (earlyExit)
                        return;

                    // Blocks are handled in document order. Each block reports its Batch and then
                    // its Payments before the next one starts, and a fatal error in any block
                    // stops the rest.
                    foreach (var xelem in xElement)
                    {
                        ReadPaymentInformation(xelem);
                        if (earlyExit)
                            return;
                    }
                    // Reached only when no block ended the read early.
                    ReadTotal(xDoc);
                }
            }
            catch (CallbackException ex)
            {
                // The flag keeps the finally block from calling EndOfFile after a consumer
                // callback has failed; the callback's own exception becomes the inner exception.
                earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception ex)
            {
                try
                {
                    // Any other exception is reported to the consumer as E9999 through EndOfFile
                    // and is not rethrown, so ReadStream returns normally.
                    EarlyExit(new Error("E9999", ex.ToText()));
                }
                catch (CallbackException ex2)
                {
                    // Same handling as above when the EndOfFile callback itself throws while the
                    // E9999 error is being reported.
                    earlyExit = true;
                    throw new Exception("Error processing data", ex2.Inner);
                }
            }
            finally
            {
                if (!earlyExit)
                {
                    // Sent with a null error list only when nothing went through EarlyExit and no
                    // callback failed.
                    callbacks.EndOfFile(null);
                }
                if (rewind)
                {
                    // Because this runs in finally, the caller gets the stream back at position
                    // zero even after an error, whenever rewind is true.
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Read and parse the "Group header" of the ISO20022 document
        /// </summary>
        /// <param name="xDoc">The Linq/XML document descriptor</param>
        /// <param name="info">Provides selected schema version and depcreation information</param>
        public virtual void ReadDocumentHeader(XDocument xDoc, SchemaHelper.NamespaceAndVersion info)
        {
            // Collects non-fatal errors such as E1007, which travel with the Document callback
            // instead of ending the read.
            PaymentDocument paymentDoc = new PaymentDocument();

            // read document information
            XElement hdrElement = xDoc.Descendants("GrpHdr").FirstOrDefault();
            // Each missing mandatory tag is fatal: EarlyExit reports E1500 with the tag name as
            // detail, and the following flag check returns.
            if (hdrElement == null)
                EarlyExit(new Error("E1500", String.Format("Incorrect pain.001 Format. Tag <{0}> not found!", "GrpHdr"), null, "GrpHdr"));
            if (earlyExit)
                return;

            var xel = XmlTextHelper.GetXElement(hdrElement, "NbOfTxs");
            if (xel == null)
                EarlyExit(new Error("E1500", String.Format("Incorrect pain.001 Format. Tag <{0}> not found!", "NbOfTxs"), null, "NbOfTxs"));
            if (earlyExit)
                return;

            // Set the numberOfTransactions
            var tmpNr = FlatTextParser.Int32TokenR("NbOfTxs", xel.Value);
            // A NbOfTxs value that does not parse as an Int32 is fatal; otherwise it is kept in
            // numberOfTransactions for ReadTotal.
            if (tmpNr.HasError)
                EarlyExit(tmpNr.Error);
            else
                numberOfTransactions = tmpNr.Value;

            if (earlyExit)
                return;

            // Counts every CdtTrfTxInf in the whole document, across all PmtInf blocks.
            int realNumberOfTrx = xDoc.Descendants("CdtTrfTxInf").ToList().Count;
            // A mismatch is only recorded as E1007 and does not stop the read. For example,
            // NbOfTxs 3 with two CdtTrfTxInf elements gives "Number of transaction (2) is
            // different to checksum (3)" with detail "2/3".
            if (numberOfTransactions != realNumberOfTrx)
                paymentDoc.ErrorList.Add(new Error("E1007",
                    String.Format("Incorrect pain.001 Format. Number of transaction ({0}) is different to checksum ({1})!",
                    realNumberOfTrx, numberOfTransactions), null, String.Format("{0}/{1}", realNumberOfTrx, numberOfTransactions)));

            // Only MsgId goes into the serialized identifier stored on the document.
            IdentifierPainDocument identifier = new IdentifierPainDocument
            {
                MsgId = XmlTextHelper.GetXmlValue(hdrElement, "MsgId")
            };

            // Set the creation date
            var createDateR = FlatTextParser.DateTimeTokenR("Creation Date", XmlTextHelper.GetXmlValue(hdrElement, "CreDtTm"));
            // A missing or unparsable CreDtTm is fatal.
            if (createDateR.HasError)
                EarlyExit(createDateR.Error);
            if (earlyExit)
                return;

            paymentDoc.Identifier = identifier.Serialize();

            paymentDoc.Type = "Pain001";
            paymentDoc.CreatedAt = createDateR.Value;
            paymentDoc.Initiator = GetInitParty(XmlTextHelper.GetXElement(hdrElement, "InitgPty"));

            // Maps the namespace and version found during schema validation to the schema value
            // stored on the document.
            paymentDoc.Schema = SchemaHelper.GetPaymentSchemaEnum(info);

            // The XElement constructor makes a deep copy of the Document element, so removing
            // PmtInf from the copy leaves xDoc intact for the batch loop.
            var root = new XElement(xDoc.Descendants("Document").FirstOrDefault());

            // The bytes given to the Document callback therefore hold only header-level XML;
            // batches and transactions are sent through their own callbacks.
            root.Descendants("PmtInf").Remove();

            try
            {
                callbacks.Document(paymentDoc, Encoding.Default.GetBytes(root.ToString()));
            }
            catch (Exception ex)
            {
                // Wrapping lets ReadStream rethrow a consumer failure instead of reporting it as
                // E9999; the same pattern guards every callback in this class.
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Read and parse the payment batch of the ISO20022 document
        /// </summary>
        /// <param name="xElem">The Linq/XML element descriptor</param>
        public virtual void ReadPaymentInformation(XElement xElem)
        {
            BoolResult batchBookingR;
            IntResult numberOfTrxR;
            DecimalResult totalAmountR;
            DateTimeResult dateR;
            // These stay null when the optional BtchBookg, NbOfTxs or CtrlSum tag yields no
            // result. This totalAmount is the block's own CtrlSum and hides the class field of the
            // same name inside this method.
            bool? batchBooking = null;
            int? numberOfTrx = null;
            decimal? totalAmount = null;

            var xElems = xElem.Descendants("CdtTrfTxInf").ToList();
            // A PmtInf block without any CdtTrfTxInf is fatal.
            if (xElems.Count == 0)
                EarlyExit(new Error("E1500", String.Format("Incorrect pain.001 Format. Tag <{0}> not found!", "CdtTrfTxInf"), null, "CdtTrfTxInf"));
            if (earlyExit)
                return;

            batchBookingR = FlatTextParser.OptBoolTokenR("BtchBookg", XmlTextHelper.GetXmlValue(xElem, "BtchBookg"));
            // A null result leaves the optional value null; a result carrying an error is fatal.
            // The same check follows for NbOfTxs and CtrlSum.
            if (batchBookingR != null && batchBookingR.HasError)
                EarlyExit(batchBookingR.Error);
            if (earlyExit)
                return;
            if (batchBookingR != null)
                batchBooking = batchBookingR.Value;    // Optional

            numberOfTrxR = FlatTextParser.OptInt32TokenR("NbOfTxs", XmlTextHelper.GetXmlValue(xElem, "NbOfTxs"));
            if (numberOfTrxR != null && numberOfTrxR.HasError)
                EarlyExit(numberOfTrxR.Error);
            if (earlyExit)
                return;
            if (numberOfTrxR != null)
                numberOfTrx = numberOfTrxR.Value;    // Optional

            totalAmountR = FlatTextParser.OptDecTokenR("CtrlSum", XmlTextHelper.GetXmlValue(xElem, "CtrlSum"), '.');
            if (totalAmountR != null && totalAmountR.HasError)
                EarlyExit(totalAmountR.Error);
            if (earlyExit)
                return;
            if (totalAmountR != null)
                totalAmount = totalAmountR.Value;    // Optional

            // create new Batch
            PaymentBatchInformation batch = new PaymentBatchInformation()
            {
                PaymentInformationId = XmlTextHelper.GetXmlValue(xElem, "PmtInfId"),
                PaymentMethod = XmlTextHelper.GetXmlValue(xElem, "PmtMtd"),

                BatchBooking = batchBooking,
                NumberOfTrx = numberOfTrx,
                TotalAmount = totalAmount,
                // fill Charge Bearer with undefined
                ChargeBearer = Expenses.Undefined
            };

            var xElemTmp = XmlTextHelper.GetXElement(xElem, "PmtTpInf");
            if (xElemTmp != null)
            {
                // Only the exact text "HIGH" selects Express; any other InstrPrty value, including
                // an absent one, gives Normal.
                batch.Priority = (XmlTextHelper.GetXmlValue(xElemTmp, "InstrPrty") == "HIGH") ? 
                    PaymentPriority.Express : PaymentPriority.Normal;

                // Category Purpose
                batch.CategoryPurpose = GetCategoryPurpose(XmlTextHelper.GetXmlValue(xElemTmp, "CtgyPurp/Cd"));
                // The category purpose is taken first from CtgyPurp/Cd and, when that yields null,
                // from the value of CtgyPurp itself.
                if(batch.CategoryPurpose == null)
                    batch.CategoryPurpose = GetCategoryPurpose(XmlTextHelper.GetXmlValue(xElemTmp, "CtgyPurp"));

                batch.LocalInstrument = GetLocalInstrument(XmlTextHelper.GetXElement(xElemTmp, "LclInstrm"));
                // Stored upper-case, so for example "sepa" becomes "SEPA".
                batch.ServiceLevel = XmlTextHelper.GetXmlValue(xElemTmp, "SvcLvl/Cd").ToUpper();
            }
            else
            {
                // Without PmtTpInf, the block has Normal priority, no local instrument and an
                // empty service level, and CategoryPurpose is left unset.
                batch.Priority = PaymentPriority.Normal;     // default
                batch.LocalInstrument = null;
                batch.ServiceLevel = String.Empty;
            }

            var str = XmlTextHelper.GetXmlValue(xElem, "ReqdExctnDt");
            // When the value read for ReqdExctnDt is blank, GetDateOrDateTime reads the element
            // instead; otherwise the text is parsed as a date-time. Either way, an error is fatal.
            if (String.IsNullOrWhiteSpace(str))
            {
                dateR = GetDateOrDateTime(XmlTextHelper.GetXElement(xElem, "ReqdExctnDt"));
            }
            else
            {
                dateR = FlatTextParser.DateTimeTokenR("Execution Date", str);
            }
            if (dateR.HasError)
                EarlyExit(dateR.Error);
            if (earlyExit)
                return;

            batch.ExecutionDate = dateR.Value;

            batch.Debitor = GetParty(XmlTextHelper.GetXElement(xElem, "Dbtr"));

            xElemTmp = XmlTextHelper.GetXElement(xElem, "DbtrAcct");

            // Debtor account number, type and currency are set only when DbtrAcct is present.
            if (xElemTmp != null)
            {
                batch.DebitorAccount = GetAccountNumber(xElemTmp);
                batch.DebitorAccountType = GetAccountType(XmlTextHelper.GetXElement(xElemTmp, "Tp"));
                batch.DebitorAccountCurrency = XmlTextHelper.GetXmlValue(xElemTmp, "Ccy");
            }

            batch.DebitorAgent = GetAgent(XmlTextHelper.GetXElement(xElem, "DbtrAgt"));

            batch.ChargesAccount = GetAccountNumber(XmlTextHelper.GetXElement(xElem, "ChrgsAcct"));
            batch.UltimateDebitor = GetParty(XmlTextHelper.GetXElement(xElem, "UltmtDbtr"));
            str = XmlTextHelper.GetXmlValue(xElem, "ChrgBr");
            // ChargeBearer keeps Expenses.Undefined unless ChrgBr has text.
            if (!str.IsNullOrWhiteSpace())
                batch.ChargeBearer = GetExpenses(str);

            // First pass: every transaction amount is parsed and summed before the Batch callback,
            // so a bad amount anywhere in the block ends the read before the block is reported.
            batch.CalcNumberOfTrx = 0;
            batch.CalcTotalAmount = 0.0m;
            foreach (var xel in xElems)
            {
                xElemTmp = XmlTextHelper.GetXElement(xel, "Amt");
                if (xElemTmp == null)
                    EarlyExit(new Error("E1500", String.Format("Incorrect pain.001 Format. Tag <{0}> not found!", "Amt"), null, "Amt"));
                if (earlyExit)
                    return;

                // The amount comes from InstdAmt, else from EqvtAmt/Amt, else "0". A transaction
                // with only EqvtAmt/Amt 12.50 counts 12.50, and one with neither counts 0.
                str = XmlTextHelper.GetXmlValue(xElemTmp, "InstdAmt");
                if (str.IsNullOrWhiteSpace())
                    str = XmlTextHelper.GetXmlValue(xElemTmp, "EqvtAmt/Amt", defaultReturnValue: "0");

                totalAmountR = FlatTextParser.DecTokenR("InstdAmt", str, '.');
                if (totalAmountR.HasError)
                    EarlyExit(totalAmountR.Error);
                if (earlyExit)
                    return;

                // For example, amounts of 60.00 and 30.00 leave CalcTotalAmount at 90.00 and
                // CalcNumberOfTrx at 2.
                batch.CalcTotalAmount += totalAmountR.Value;
                batch.CalcNumberOfTrx++;
            }

            // CheckTotals works from these calculated values and the block's optional totals; any
            // error it returns is fatal.
            var er = batch.CheckTotals("pain.001");
            if (er != null)
                EarlyExit(er);
            if (earlyExit)
                return;

            try
            {
                callbacks.Batch(batch);
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }

            // Second pass: the same elements are read in full, and each is sent through the
            // Payment callback after the Batch callback.
            foreach (var xel in xElems)
            {
                ReadPaymentTransaction(xel, batch);
                if (earlyExit)
                    return;
            }
        }

        /// <summary>
        /// Read and parse the payment transaction of the ISO20022 document
        /// </summary>
        /// <param name="xElem">The Linq/XML element descriptor</param>
        /// <param name="batch">The batch and inherited properties</param>
        public virtual void ReadPaymentTransaction(XElement xElem, PaymentBatchInformation batch)
        {
            DecimalResult amountR;
            var trx = batch.CreateTrx();

            var xElemTmp = XmlTextHelper.GetXElement(xElem, "PmtId");
            if (xElemTmp == null)
                EarlyExit(new Error("E1500", String.Format("Incorrect pain.001 Format. Tag <{0}> not found!", "PmtId"), null, "PmtId"));
            if (earlyExit)
                return;

            // The serialized identifier pairs the batch's PmtInfId with the transaction's InstrId.
            IdentifierPainTransaction identifier = new IdentifierPainTransaction
            {
                PmtInfId = batch.PaymentInformationId,
                InstrId = XmlTextHelper.GetXmlValue(xElemTmp, "InstrId"),
            };

            trx.Identifier = identifier.Serialize();

            trx.EndToEndId = XmlTextHelper.GetXmlValue(xElemTmp, "EndToEndId");

            // ReadPaymentInformation's first pass already required Amt, so this check repeats that
            // rule.
            xElemTmp = XmlTextHelper.GetXElement(xElem, "Amt");
            if (xElemTmp == null)
                EarlyExit(new Error("E1500", String.Format("Incorrect pain.001 Format. Tag <{0}> not found!", "Amt"), null, "Amt"));
            if (earlyExit)
                return;

            trx.Currency = XmlTextHelper.GetXmlValue(xElemTmp, "InstdAmt", "Ccy");
            trx.TransferCurrency = XmlTextHelper.GetXmlValue(xElemTmp, "EqvtAmt/CcyOfTrf");

            // Uses the same InstdAmt, EqvtAmt/Amt, "0" fallback as the first pass, so the amounts
            // match the batch totals already checked.
            var str = XmlTextHelper.GetXmlValue(xElemTmp, "InstdAmt");
            if (str.IsNullOrWhiteSpace())
                str = XmlTextHelper.GetXmlValue(xElemTmp, "EqvtAmt/Amt", defaultReturnValue: "0");

            amountR = FlatTextParser.DecTokenR("InstdAmt", str, '.');
            if (amountR.HasError)
                EarlyExit(amountR.Error);
            if (earlyExit)
                return;
            trx.Amount = amountR.Value;

            // Adds to the class field, not a local, so the sum runs across all batches and is
            // checked against GrpHdr/CtrlSum in ReadTotal.
            totalAmount += trx.Amount;

            // Read exchange rate
            amountR = FlatTextParser.DecTokenR("XchgRateInf", XmlTextHelper.GetXmlValue(xElem, "XchgRateInf/XchgRate", defaultReturnValue: "0"), '.');
            // An absent XchgRateInf/XchgRate yields "0", so ExchangeRate becomes 0; unparsable
            // text is fatal.
            if (amountR.HasError)
                EarlyExit(amountR.Error);
            if (earlyExit)
                return;

            trx.ExchangeRate = amountR.Value;

            trx.LocalInstrument = null;
            xElemTmp = XmlTextHelper.GetXElement(xElem, "PmtTpInf");
            if (xElemTmp != null)
            {
                trx.ServiceLevel = XmlTextHelper.GetXmlValue(xElemTmp, "SvcLvl/Cd").ToUpper();
                trx.LocalInstrument = GetLocalInstrument(XmlTextHelper.GetXElement(xElemTmp, "LclInstrm"));
            }

            // When the transaction has no local instrument of its own, the batch's one applies.
            if (trx.LocalInstrument == null)
                trx.LocalInstrument = batch.LocalInstrument;

            trx.Creditor = GetParty(XmlTextHelper.GetXElement(xElem, "Cdtr"));
            trx.CreditorAccount = GetAccountNumber(XmlTextHelper.GetXElement(xElem, "CdtrAcct"));
            trx.CreditorAgent = GetAgent(XmlTextHelper.GetXElement(xElem, "CdtrAgt"));

            trx.UltimateCreditor = GetParty(XmlTextHelper.GetXElement(xElem, "UltmtCdtr"));
            trx.UltimateDebitor = GetParty(XmlTextHelper.GetXElement(xElem, "UltmtDbtr"));
            // Falls back to the batch's UltimateDebitor when the transaction has none.
            if (trx.UltimateDebitor == null)
                trx.UltimateDebitor = batch.UltimateDebitor;

            // Charge Bearer
            str = XmlTextHelper.GetXmlValue(xElem, "ChrgBr");
            // A blank transaction ChrgBr inherits the batch value, which may be
            // Expenses.Undefined; otherwise the transaction's own value applies.
            if (str.IsNullOrWhiteSpace())
            {
                trx.ChargeBearer = batch.ChargeBearer;
            }
            else
            {
                trx.ChargeBearer = GetExpenses(str);
            }

            trx.PaymentReason = GetRemittanceInformation(XmlTextHelper.GetXElement(xElem, "RmtInf"));

            var instrElem = XmlTextHelper.GetXmlValue(xElem, "InstrForDbtrAgt");
            // Kept only when non-blank, and always as unstructured text.
            if (!instrElem.IsNullOrWhiteSpace())
                trx.DebitorPaymentInstruction = new PaymentInstruction() { IsStructured = false, Value = instrElem };

            var chqInstElem = XmlTextHelper.GetXElement(xElem, "ChqInstr");
            if (chqInstElem != null)
            {
                trx.ChequeInstructions = new ChequeInstructions()
                {
                    ChequeType = XmlTextHelper.GetXmlValue(chqInstElem, "ChqTp")
                };

                var deliveryElem = XmlTextHelper.GetXElement(chqInstElem, "DlvryMtd");
                // The delivery method code and proprietary value are read only when DlvryMtd
                // exists.
                if (deliveryElem != null)
                {
                    trx.ChequeInstructions.DeliveryMethodCode = XmlTextHelper.GetXmlValue(deliveryElem, "Cd");
                    trx.ChequeInstructions.DeliveryMethodProp = XmlTextHelper.GetXmlValue(deliveryElem, "Prtry");
                }
            }

            // The raw transaction XML travels with the parsed transaction, encoded with
            // Encoding.Default like the header.
            byte[] element = Encoding.Default.GetBytes(xElem.ToString());
            try
            {
                callbacks.Payment(trx, element);
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// Evaluate the data in the tags "GrpHdr/NbOfTxs" and "GrpHdr/CtrlSum"
        /// </summary>
        /// <param name="xDoc">The XDocument bearing data.</param>
        public virtual void ReadTotal(XDocument xDoc)
        {
            // GrpHdr is present here, because ReadDocumentHeader ends the read without it.
            var hdrElement = xDoc.Descendants("GrpHdr").FirstOrDefault();
            // This is the count stated in the header, not the counted number of elements.
            var total = new Total()
            {
                NumberOfTransactions = numberOfTransactions,
            };

            var xel = XmlTextHelper.GetXElement(hdrElement, "CtrlSum");
            // Without CtrlSum, no comparison is made and the computed sum becomes the total.
            if (xel != null)
            {
                var amountR = FlatTextParser.DecTokenR("CtrlSum", xel.Value, '.');
                if (amountR.HasError)
                    EarlyExit(amountR.Error);
                if (earlyExit)
                    return;

                total.TotalAmount = amountR.Value;

                // A mismatch is recorded as E1008 and does not stop the read. Decimal equality
                // ignores trailing zeros, so 100.0 equals 100.00, but a CtrlSum of 100.00 against
                // transactions of 60.00 and 30.00 gives E1008 naming 100.00 and 90.00.
                if (total.TotalAmount != totalAmount)
                    total.ErrorList.Add(new Error("E1008", 
                        String.Format("Incorrect pain.001 Format. Control sum ({0}) is different to the calculated total ({1})!", 
                        total.TotalAmount.ToStringWithPoint(), totalAmount.ToStringWithPoint()), null,
                        String.Format("{0}/{1}", total.TotalAmount.ToStringWithPoint(), totalAmount.ToStringWithPoint())));
            }
            else
                total.TotalAmount = totalAmount;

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
        /// Marks the read as ended and sends a single error to EndOfFile. It does not stop its
        /// caller, so every call site checks earlyExit afterwards and returns. If EndOfFile throws,
        /// the flag is already set when the CallbackException propagates.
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
        /// Same behaviour for a whole list; ReadStream uses it for schema validation errors.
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
    }
}
