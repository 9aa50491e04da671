/*
 * Reads an ISO 20022 pain.002 customer payment status report from a stream and passes it to a
 * callback interface in a fixed order: the document header, then the original group status, then
 * each original payment information block, and finally an end-of-file notification. Schema
 * validation runs first. Any error reported along the way sets a shared earlyExit flag; every
 * later step checks that flag and stops, and the end-of-file callback receives the errors instead
 * of a success signal. Exceptions thrown by the callbacks themselves are wrapped so they reach the
 * caller rather than being reported as file errors. The class also matches serialized identifiers
 * from a report against stored ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Schemas;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Protocols
{
    class Pain002Reader : Iso20022Reader, IReader, IPaymentIdentifier
    {

        /// <summary>
        /// Receives the Document, Group, Payment and EndOfFile notifications, always in that order.
        /// </summary>
        private readonly IPaymentReportCallbacks callbacks;
        /// <summary>
        /// Set once errors have gone to EndOfFile; only the constructor clears it. It is checked
        /// after each step so no further callbacks fire, and the finally block reads it so
        /// EndOfFile is not sent a second time.
        /// </summary>
        private bool earlyExit;

        public Pain002Reader(IPaymentReportCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
        }

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                // Validation runs before any parsing, and the returned info also supplies the
                // schema version for the header's Schema field.
                SchemaHelper.NamespaceAndVersion schemaInfo = SchemaHelper.Validate(input, FileFormat.Pain002, false);
                
                if (schemaInfo.HasError)
                {
                    // Sends the validation errors to EndOfFile and sets the flag, so the check
                    // below returns before the XML is loaded.
                    EarlyExit(schemaInfo.ErrorList);
                }

                if (earlyExit)
                {
                    return;
                }

                using (XmlReader reader = XmlReader.Create(input))
                {
                    // The lookups below use unqualified names, which LINQ to XML matches only on
                    // elements without a namespace, so they depend on this step.
                    XDocument xDoc = XmlTextHelper.RemoveNamespace(XDocument.Load(reader));

                    // Header
                    ReadDocumentHeader(xDoc, schemaInfo);
                    if (earlyExit)
                    {
                        return;
                    }

                    // Group
                    ReadGroupInformation(xDoc);
                    if (earlyExit)
                    {
                        return;
                    }

                    // Payment Information
                    List<XElement> paymentInformationElements = xDoc.Descendants("OrgnlPmtInfAndSts").ToList();
                    foreach (XElement xElem in paymentInformationElements)
                    {
                        ReadPaymentInformation(xElem);
                        if (earlyExit)
                        {
                            return;
                        }
                    }
                }
            }
            catch (CallbackException e)
            {
                earlyExit = true;
                throw new Exception("Error processing data", e.Inner);
            }
            catch (Exception e)
            {
                try
                {
                    EarlyExit(new Error("E9999", e.ToText()));
                }
                catch (CallbackException ce)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", ce.Inner);
                }
            }
            finally
            {
                // EndOfFile(null) marks a successful read. After an early exit, EndOfFile has
                // already received the error list.
                if (!earlyExit)
                    callbacks.EndOfFile(null);

                // Seeking back to the start requires a seekable stream.
                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }
        
        /// <summary>
        /// Reads pain.002 message header and invokes the callback
        /// </summary>
        private void ReadDocumentHeader(XDocument xDoc, SchemaHelper.NamespaceAndVersion info)
        {
            // The root report element is checked before the group header, so a file missing both
            // reports only CstmrPmtStsRpt.
            if (xDoc.Descendants("CstmrPmtStsRpt").FirstOrDefault() == null)
            {
                EarlyExit(new Error("E1500", String.Format("Incorrect pain.002 Format. Tag <{0}> not found!",
                                                         "CstmrPmtStsRpt"), null, "CstmrPmtStsRpt"));
                return;
            }

            XElement grpHdr = xDoc.Descendants("GrpHdr").FirstOrDefault();
            if (grpHdr == null)
            {
                EarlyExit(new Error("E1500", String.Format("Incorrect pain.002 Format. Tag <{0}> not found!",
                                                         "GrpHdr"),null, "GrpHdr"));
                return;
            }

            // Only MsgId goes into the identifier, and FindGroupByIdentifier later matches stored
            // documents on that value alone.
            IdentifierPainDocument id = new IdentifierPainDocument { MsgId = grpHdr.GetXmlValue("MsgId") };

            PaymentReportDocument document = new PaymentReportDocument {
                Type = FileFormat.Pain002.ToString(),
                Identifier = id.Serialize(),
                CreatedAt = Convert.ToDateTime(grpHdr.GetXmlValue("CreDtTm")),
                Initiator = GetInitParty(grpHdr.GetXElement("InitgPty")), 
                ForwardingAgent = GetAgent(grpHdr.GetXElement("FwdgAgt")),
                DebtorAgent = GetAgent(grpHdr.GetXElement("DbtrAgt")),
                CreditorAgent = GetAgent(grpHdr.GetXElement("CdtrAgt")),
                InstructingAgent = GetAgent(grpHdr.GetXElement("InstgAgt")),
                InstructedAgent = GetAgent(grpHdr.GetXElement("InstdAgt")),
                Schema = (SchemaPaymentReport?)SchemaHelper.GetPaymentReportSchemaEnum(info)
            };

            // Save the original message, except for the group information and payment information.
            XElement originalDocument = new XElement(xDoc.Descendants("Document").FirstOrDefault());
            originalDocument.Descendants("OrgnlGrpInfAndSts").Remove();
            originalDocument.Descendants("OrgnlPmtInfAndSts").Remove();

            try
            {
                // The header snapshot is encoded with Encoding.Default, the same as the group and
                // payment snapshots.
                callbacks.Document(document, System.Text.Encoding.Default.GetBytes(originalDocument.ToString()));
            }
            catch (Exception e)
            {
                // Wrapping marks the failure as the callback's, so ReadStream rethrows it instead
                // of reporting E9999.
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Reads group information and invokes the callbacks
        /// </summary>
        private void ReadGroupInformation(XDocument xDoc)
        {
            // Only the first OrgnlGrpInfAndSts element is read.
            XElement xElem = xDoc.Descendants("OrgnlGrpInfAndSts").FirstOrDefault();
            if (xElem == null)
            {
                EarlyExit(new Error("E1500", String.Format("Incorrect pain.002 Format. Tag <{0}> not found!",
                                                         "OrgnlGrpInfAndSts"), null, "OrgnlGrpInfAndSts"));
                return;
            }

            PaymentGroupReport pgr = new PaymentGroupReport
            {
                MessageIdentification = xElem.GetXmlValue("OrgnlMsgId"),
                MessageNameIdentification = xElem.GetXmlValue("OrgnlMsgNmId"),
                FileOrginator = xElem.GetXmlValue("FileOrgtr"),
                GroupStatus = GetTransactionGroupStatusCode(xElem, "GrpSts")
            };

            // A null result leaves CreatedAt null, while an error result is sent to EndOfFile and
            // stops the read.
            DateTimeResult createDt = FlatTextParser.OptDateTimeTokenR("Creation Date and Time", xElem.GetXmlValue("OrgnlCreDtTm"));
            if (createDt != null && createDt.HasError)
            {
                EarlyExit(createDt.Error);
            }
            if (earlyExit)
            {
                return;
            }
            pgr.CreatedAt = createDt?.Value;
            
            IntResult trxCount = FlatTextParser.OptInt32TokenR("Number of transactions", xElem.GetXmlValue("OrgnlNbOfTxs"));
            if (trxCount != null && trxCount.HasError)
            {
                EarlyExit(trxCount.Error);
            }
            if (earlyExit)
            {
                return;
            }
            pgr.NumberOfTrx = trxCount?.Value;
            
            // The decimal separator is fixed to '.', matching XML decimal notation.
            DecimalResult trxSum = FlatTextParser.OptDecTokenR("Total amount", xElem.GetXmlValue("OrgnlCtrlSum"), '.');
            if (trxSum != null && trxSum.HasError)
            {
                EarlyExit(trxSum.Error);
            }
            if (earlyExit)
            {
                return;
            }
            pgr.TotalAmount = trxSum?.Value;

            // Reason codes if rejected
            if (pgr.GroupStatus == TransactionGroupStatusCode.Rejected)
            {
                pgr.StatusReasonInformations = GetReturnInformations(xElem, "StsRsnInf");
            }

            NumberOfTransactionsPerStatusListResult numberOfTransactionsStatesResult = GetNumberOfTransactionsStates(xElem);

            if (numberOfTransactionsStatesResult != null && numberOfTransactionsStatesResult.HasError)
            {
                // Unlike the other fields, a bad per-status count throws. ReadStream's general
                // catch then reports it as E9999 with the exception text rather than as the
                // parser's own Error.
                throw new Exception(numberOfTransactionsStatesResult.Error.ErrorText);
            }

            pgr.NumberOfTransactionsStates = numberOfTransactionsStatesResult?.Value;

            // Tells the consumer whether Payment callbacks will follow this group.
            pgr.HasPaymentInformation = xDoc.Descendants("OrgnlPmtInfAndSts").ToList().Count > 0;

            try
            {
                callbacks.Group(pgr, System.Text.Encoding.Default.GetBytes(xElem.ToString()));
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Reads pain.002 one payment information and invokes the callback
        /// </summary>
        private void ReadPaymentInformation(XElement xElem)
        {
            // The copy has its transaction entries removed, so lookups on xElemPain002 that search
            // descendants cannot pick up counts, sums or reason codes belonging to individual
            // transactions.
            XElement xElemPain002 = new XElement(xElem);
            xElemPain002.Descendants("TxInfAndSts").Remove();

            PaymentReport payment = new PaymentReport
            {
                PaymentInformationId = xElemPain002.GetXmlValue("OrgnlPmtInfId"),
                PaymentStatus = GetTransactionGroupStatusCode(xElemPain002, "PmtInfSts"),
                StatusReasonInformations = GetReturnInformations(xElemPain002, "StsRsnInf")
            };

            IntResult trxCount = FlatTextParser.OptInt32TokenR("Number of transactions", xElemPain002.GetXmlValue("OrgnlNbOfTxs"));
            if (trxCount != null && trxCount.HasError)
            {
                EarlyExit(trxCount.Error);
            }
            if (earlyExit)
            {
                return;
            }
            payment.NumberOfTrx = trxCount?.Value;

            DecimalResult trxSum = FlatTextParser.OptDecTokenR("Total amount", xElemPain002.GetXmlValue("OrgnlCtrlSum"), '.');
            if (trxSum != null && trxSum.HasError)
            {
                EarlyExit(trxSum.Error);
            }
            if (earlyExit)
            {
                return;
            }
            payment.TotalAmount = trxSum?.Value;
            
            // Transactions are read from the untouched xElem, because the copy no longer contains
            // them.
            PaymentTransactionInformationListResult transactionInformationResult = GetPaymentTransactionInformations(xElem);
            if (transactionInformationResult != null && transactionInformationResult.HasError)
            {
                EarlyExit(transactionInformationResult.Error);
            }
            if (earlyExit)
            {
                return;
            }
            payment.TransactionInformations = transactionInformationResult?.Value;

            NumberOfTransactionsPerStatusListResult numberOfTransactionsStatesResult = GetNumberOfTransactionsStates(xElemPain002);
            if (numberOfTransactionsStatesResult != null && numberOfTransactionsStatesResult.HasError)
            {
                EarlyExit(numberOfTransactionsStatesResult.Error);
            }
            if (earlyExit)
            {
                return;
            }
            payment.NumberOfTransactionsStates = numberOfTransactionsStatesResult?.Value;

            try
            {
                // The callback receives the full block, including its transactions.
                callbacks.Payment(payment, System.Text.Encoding.Default.GetBytes(xElem.ToString()));
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Early exit on error
        /// </summary>
        private void EarlyExit(Error err)
        {
            // The flag is set before the callback runs, so it stays set even when EndOfFile
            // throws.
            earlyExit = true;
            try
            {
                callbacks.EndOfFile(new List<Error>() { err });
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }
        
        /// <summary>
        /// Early exit on errors
        /// </summary>
        private void EarlyExit(List<Error> errorList)
        {
            // Used for the list of schema validation errors. Like the single-error form, it sets
            // the flag and wraps callback failures.
            earlyExit = true;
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
        /// Search value message id
        /// </summary>
        public Guid? FindGroupByIdentifier(string identifier, Dictionary<Guid, string> values)
        {
            IdentifierPainDocument painGroup = new IdentifierPainDocument();
            // An identifier that does not deserialize gives null. Stored values that fail to
            // deserialize are skipped, and the first match in the dictionary's enumeration order
            // wins.
            if (painGroup.Deserialize(identifier))
            {
                foreach (KeyValuePair<Guid, string> pair in values)
                {
                    IdentifierPainDocument painGroupDb = new IdentifierPainDocument();
                    if (painGroupDb.Deserialize(pair.Value) && painGroup.MsgId == painGroupDb.MsgId)
                    {
                        return pair.Key;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Search batches or a batch of transactions for an identifier that matches an identifier in a Pain.002
        /// </summary>
        public List<Guid> FindTransactionsByIdentifier(string identifier, Dictionary<Guid, string> values)
        {
            // When the report carries an InstrId, a stored entry must match both InstrId and
            // PmtInfId. Without one, every stored entry with the same PmtInfId matches. For
            // example, a report with PmtInfId "P1" and no InstrId returns all three stored
            // transactions of batch P1.
            IdentifierPainTransaction painTransaction = new IdentifierPainTransaction();
            List<Guid> result = new List<Guid>();
            if (painTransaction.Deserialize(identifier))
            {
                foreach (KeyValuePair<Guid, string> pair in values)
                {
                    IdentifierPainTransaction painTransactionDb = new IdentifierPainTransaction();
                    if (painTransactionDb.Deserialize(pair.Value))
                    {
                        if (!painTransaction.InstrId.IsNullOrWhiteSpace())
                        {
                            if (painTransaction.InstrId == painTransactionDb.InstrId && 
                                painTransaction.PmtInfId == painTransactionDb.PmtInfId)
                            {
                                result.Add(pair.Key);
                            }
                        }
                        else if (painTransaction.PmtInfId == painTransactionDb.PmtInfId)
                        {
                            result.Add(pair.Key);
                        }
                    }
                }
            }

            // No match gives null, never an empty list.
            return result.Count == 0 ? null : result;
        }
    }


}
