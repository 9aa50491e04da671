/*
 * Reads an ISO 20022 pain.008 direct-debit XML stream and reports its content through
 * IDirectDebitCallbacks. The stream is schema-checked, loaded with namespaces stripped, and walked
 * in a fixed order: the group header produces one Document callback, then each PmtInf block
 * produces a Batch callback followed by one Invoice callback per transaction, and finally a Total
 * callback. Every check that fails calls EarlyExit, which sets earlyExit and reports the error
 * through EndOfFile. Each step tests earlyExit and returns, so processing stops after the first
 * error. The transaction count and the running amount are shared between steps in fields and are
 * checked against the group header at the start and at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Schemas;
using Sellaza.Welletro.DotNetExtensions.Exceptions;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    internal class Pain008Reader : Iso20022Reader, IReader
    {
        private readonly IDirectDebitCallbacks callbacks;
        /// <summary>
        /// Declared NbOfTxs from the group header, later copied into the Total.
        /// </summary>
        private int               numberOfTransactions;
        /// <summary>
        /// Running sum of the InstdAmt of every invoice that is reported, across all batches;
        /// ReadTotal compares it with the header CtrlSum.
        /// </summary>
        private decimal           totalAmount;
        /// <summary>
        /// Once true, every step returns early, and the finally block in ReadStream skips its own
        /// EndOfFile call so the consumer gets that callback only once.
        /// </summary>
        private bool              earlyExit;

        public Pain008Reader(IDirectDebitCallbacks cb)
        {
            earlyExit = false;
            callbacks = cb;
            totalAmount = 0;
        }

        /// <summary>
        /// Read Pain.008
        /// </summary>
        /// <param name="input">Stream in</param>
        /// <param name="rewind">true: rewind the stream at end of processing</param>
        /// <param name="fileName">file name</param>
        /// <param name="culture">culture</param>
        /// <param name="defaultClearingNumber">Default Clearing Number for PostGiro Accounts</param>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                // Schema errors are reported together as a list through the list overload of
                // EarlyExit.
                var nv = SchemaHelper.Validate(input, FileFormat.Iso20022Pain008, false);

                if (nv.HasError)
                {
                    EarlyExit(nv.ErrorList);
                }

                if (earlyExit)
                {
                    return;
                }

                using (var reader = XmlReader.Create(input))
                {
                    // Namespaces are removed so the rest of the reader can look up elements by
                    // local name, such as "GrpHdr" or "PmtInf".
                    var xDoc = XmlTextHelper.RemoveNamespace(XDocument.Load(reader));

                    ReadDocumentHeader(xDoc, nv);

                    if (earlyExit)
                    {
                        return;
                    }

                    var xElements = xDoc.Descendants("PmtInf").ToList();

                    if (xElements.Count == 0)
                    {
                        EarlyExit(new Error("E1500", string.Format("Incorrect pain.008 Format. Tag <{0}> not found!", "PmtInf"), null, "PmtInf"));
                    }

                    if (earlyExit)
                    {
                        return;
                    }

                    // PmtInf blocks are handled in document order, and each one finishes all of
                    // its invoice callbacks before the next batch starts.
                    foreach (var xePmtInf in xElements)
                    {
                        ReadPaymentInformation(xePmtInf);

                        if (earlyExit)
                        {
                            return;
                        }
                    }

                    ReadTotal(xDoc);
                }
            }
            catch (CallbackException cex)
            {
                earlyExit = true;
                throw new Exception("Error processing data", cex.Inner);
            }
            catch (Exception e)
            {
                // Any other exception becomes error E9999 reported through EndOfFile. If that
                // callback also throws, its exception is rethrown instead.
                try
                {
                    EarlyExit(new Error("E9999", e.ToText()));
                }
                catch (CallbackException cex)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", cex.Inner);
                }
            }
            finally
            {
                // EndOfFile without errors is sent only when no path has already reported the end
                // through EarlyExit or a failed callback.
                if (!earlyExit)
                {
                    callbacks.EndOfFile();
                }

                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Read document header & callback document data
        /// </summary>
        /// <param name="xDoc">XML document</param>
        /// <param name="info">Namespace and version info of ISO20022 document</param>
        private void ReadDocumentHeader(XDocument xDoc, SchemaHelper.NamespaceAndVersion info)
        {
            var xeGrpHdr = xDoc.Descendants("GrpHdr").FirstOrDefault();

            if (xeGrpHdr == null)
            {
                EarlyExit(new Error("E1500", string.Format("Incorrect pain.008 Format. Tag <{0}> not found!", "GrpHdr"), null, "GrpHdr"));
            }

            if (earlyExit)
            {
                return;
            }

            // NbOfTxs in the header is required and must parse as an integer, unlike the optional
            // per-batch NbOfTxs.
            var xeNumTxs = XmlTextHelper.GetXElement(xeGrpHdr, "NbOfTxs");

            if (xeNumTxs == null)
            {
                EarlyExit(new Error("E1500", string.Format("Incorrect pain.008 Format. Tag <{0}> not found!", "NbOfTxs"), null, "NbOfTxs"));
            }

            if (earlyExit)
            {
                return;
            }

            var r1 = FlatTextParser.Int32TokenR("NbOfTxs", xeNumTxs.Value);

            if (r1.HasError)
            {
                EarlyExit(r1.Error);
            }

            if (earlyExit)
            {
                return;
            }

            numberOfTransactions = r1.Value;

            // The count covers DrctDbtTxInf elements in the whole document, not per batch. For
            // example, NbOfTxs 3 with only 2 such elements fails with E1007 and the value "2/3".
            var drctDbtTxList = xDoc.Descendants("DrctDbtTxInf").ToList();
            var num = drctDbtTxList.Count;

            if (numberOfTransactions != num)
            {
                EarlyExit(new Error("E1007", string.Format("Incorrect pain.008 Format. Number of transaction ({0}) is different to checksum ({1})!", num, numberOfTransactions), null, string.Format("{0}/{1}", num, numberOfTransactions)));
            }

            if (earlyExit)
            {
                return;
            }

            // The document identifier is the serialized MsgId wrapper, not the raw MsgId text.
            var painDoc = new IdentifierPainDocument {
                                                         MsgId = XmlTextHelper.GetXmlValue(xeGrpHdr, "MsgId")
                                                     };

            var r2 = FlatTextParser.DateTimeTokenR("Creation Date", XmlTextHelper.GetXmlValue(xeGrpHdr, "CreDtTm"));

            if (r2.HasError)
            {
                EarlyExit(r2.Error);
            }

            if (earlyExit)
            {
                return;
            }

            var doc = new DirectDebitDocument
                          {
                              Identifier = painDoc.Serialize(),
                              Type = "Pain008",
                              CreatedAt = r2.Value,
                              Initiator = GetInitParty(XmlTextHelper.GetXElement(xeGrpHdr, "InitgPty")),
                              Schema = SchemaHelper.GetDirectDebitSchemaEnum(info)
                          };

            // Callback Document
            var xeClone = new XElement(xDoc.Descendants("Document").FirstOrDefault());
            var xePmtInf = xeClone.Descendants("PmtInf");

            xePmtInf.Remove();

            try
            {
                // The raw bytes are encoded with Encoding.Default, so their encoding depends on
                // the runtime and the platform.
                callbacks.Document(doc, System.Text.Encoding.Default.GetBytes(xeClone.ToString()));
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Read BATCH header & callback batch
        /// </summary>
        /// <param name="xElem">XMLElement</param>
        private void ReadPaymentInformation(XElement xElem)
        {
            // Each PmtInf needs at least one DrctDbtTxInf; an empty batch fails with E1500.
            var drctDbtTxList = xElem.Descendants("DrctDbtTxInf").ToList();

            if (drctDbtTxList.Count == 0)
            {
                EarlyExit(new Error("E1500", string.Format("Incorrect pain.008 Format. Tag <{0}> not found!", "DrctDbtTxInf"), null, "DrctDbtTxInf"));
            }

            if (earlyExit)
            {
                return;
            }

            // The optional parsers return null when nothing is parsed. A null result leaves the
            // field null, and only a non-null result with an error stops processing.
            var r1 = FlatTextParser.OptBoolTokenR("BtchBookg", XmlTextHelper.GetXmlValue(xElem, "BtchBookg"));

            if (r1 != null && r1.HasError)
            {
                EarlyExit(r1.Error);
            }

            if (earlyExit)
            {
                return;
            }

            bool? batchBooking = null;

            if (r1 != null)
            {
                batchBooking = r1.Value;
            }

            var r2 = FlatTextParser.OptInt32TokenR("NbOfTxs", XmlTextHelper.GetXmlValue(xElem, "NbOfTxs"));

            if (r2 != null && r2.HasError)
            {
                EarlyExit(r2.Error);
            }

            if (earlyExit)
            {
                return;
            }

            var numberOfTrx = (int?)null;

            if (r2 != null) numberOfTrx = r2.Value;

            // Amounts are parsed with '.' as the decimal separator.
            var r3 = FlatTextParser.OptDecTokenR("CtrlSum", XmlTextHelper.GetXmlValue(xElem, "CtrlSum"), '.');

            if (r3 != null && r3.HasError)
            {
                EarlyExit(r3.Error);
            }

            if (earlyExit)
            {
                return;
            }

            var totalAmnt = (decimal?)null;

            if (r3 != null) totalAmnt = r3.Value;

            DirectDebitBatchInformation batch = new DirectDebitBatchInformation();
            
            batch.PaymentInformationId = XmlTextHelper.GetXmlValue(xElem, "PmtInfId");
            batch.PaymentMethod		   = XmlTextHelper.GetXmlValue(xElem, "PmtMtd");
            batch.BatchBooking		   = batchBooking;
            batch.NumberOfTrx		   = numberOfTrx;
            batch.TotalAmount		   = totalAmnt;

            // Only the payment method "DD" is accepted; any other value, including a missing one,
            // fails with E1400.
            if (batch.PaymentMethod != "DD")
            {
                EarlyExit(new Error("E1400", string.Format("Incorrect pain.008 Format. Tag <{0}> is not 'DD'!", "PmtMtd")));
            }

            if (earlyExit)
            {
                return;
            }

            var xePmtTp = XmlTextHelper.GetXElement(xElem, "PmtTpInf");

            // Without PmtTpInf, the four payment-type fields are all left null.
            if (xePmtTp != null)
            {
                batch.ServiceLevel  = GetServiceLevel(XmlTextHelper.GetXElement(xePmtTp, "SvcLvl"));
                batch.LocalInstrument = GetLocalInstrument(XmlTextHelper.GetXElement(xePmtTp, "LclInstrm"));
                batch.SequenceType  = GetSequenceTypeCode(xePmtTp);
                batch.CategoryPurpose = GetCategoryPurpose(XmlTextHelper.GetXElement(xePmtTp, "CtgyPurp"));
            }
            else
            {
                batch.ServiceLevel    = null;
                batch.LocalInstrument = null;
                batch.SequenceType    = null;
                batch.CategoryPurpose = null;
            }

            // ReqdColltnDt is required; a missing or unparsable date stops processing.
            var r5 = FlatTextParser.DateTimeTokenR("Requested Collection Date", XmlTextHelper.GetXmlValue(xElem, "ReqdColltnDt"));

            if (r5.HasError)
            {
                EarlyExit(r5.Error);
            }

            if (earlyExit)
            {
                return;
            }

            batch.RequestedCollectionDate = r5.Value;
            batch.Creditor = GetParty(XmlTextHelper.GetXElement(xElem, "Cdtr"));

            xePmtTp = XmlTextHelper.GetXElement(xElem, "CdtrAcct");

            if (xePmtTp != null)
            {
                batch.CreditorAccount = GetAccountNumber(xePmtTp);
                batch.CreditorAccountCurrency = XmlTextHelper.GetXmlValue(xePmtTp, "Ccy");
            }

            batch.CreditorAgent = GetAgent(XmlTextHelper.GetXElement(xElem, "CdtrAgt"));
            batch.UltimateCreditor = GetParty(XmlTextHelper.GetXElement(xElem, "UltmtCdtr"));
            // The creditor scheme ID is read from the private-identification "Othr" path only.
            batch.CreditorSchemeIdentification = GetIdentification(XmlTextHelper.GetXElement(xElem, "CdtrSchmeId/Id/PrvtId/Othr"));
            
            // In this first pass every amount is parsed and counted before any Batch or Invoice
            // callback runs, so a batch whose totals fail CheckTotals is rejected before the
            // consumer sees any of its transactions.
            batch.CalcNumberOfTrx  = 0;
            batch.CalcTotalAmount  = 0.0M;

            foreach (var xe in drctDbtTxList)
            {
                var r7 = FlatTextParser.DecTokenR("InstdAmt", XmlTextHelper.GetXmlValue(xe, "InstdAmt"), '.');

                if (r7.HasError)
                {
                    EarlyExit(r7.Error);
                }

                if (earlyExit)
                {
                    return;
                }

                batch.CalcTotalAmount += r7.Value;

                batch.CalcNumberOfTrx++;
            }

            // A non-null result is the error to report, and it stops processing before the Batch
            // callback.
            var totalsError = batch.CheckTotals("pain.008");

            if (totalsError != null)
            {
                EarlyExit(totalsError);
            }

            if (earlyExit)
            {
                return;
            }

            try
            {
                callbacks.Batch(batch);
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }

            // Second pass: the amounts are parsed again here and added to the document-wide
            // totalAmount.
            foreach (var xe in drctDbtTxList)
            {
                ReadPaymentTransaction(xe, batch);

                if (earlyExit)
                {
                    return;
                }
            }
        }

        /// <summary>
        ///  Read INVOICE data & callback invoice
        /// </summary>
        /// <param name="xElem">XElement</param>
        /// <param name="batch">Batch</param>
        private void ReadPaymentTransaction(XElement xElem, DirectDebitBatchInformation batch)
        {
            // The invoice is created from the batch, so the transaction fields are filled in on
            // top of whatever CreateDirectDebit provides.
            var invoice = batch.CreateDirectDebit();
            var xeTemp  = XmlTextHelper.GetXElement(xElem, "PmtId");

            // The transaction identifier combines the batch's PmtInfId with the optional InstrId.
            // Without PmtId, InstrId stays unset but the identifier is still serialized.
            IdentifierPainTransaction ident = new IdentifierPainTransaction {
                                                                                PmtInfId = batch.PaymentInformationId
                                                                            };

            if (xeTemp != null)
            {
                ident.InstrId = XmlTextHelper.GetXmlValue(xeTemp, "InstrId");
            }

            invoice.Identifier = ident.Serialize();

            if (xeTemp != null)
            {
                invoice.EndToEndId = XmlTextHelper.GetXmlValue(xeTemp, "EndToEndId");
            }

            // Currency comes from the Ccy attribute of InstdAmt, not from the batch's creditor
            // account currency.
            invoice.Currency = XmlTextHelper.GetXmlValue(xElem, "InstdAmt", "Ccy");

            var r1 = FlatTextParser.DecTokenR("InstdAmt", XmlTextHelper.GetXmlValue(xElem, "InstdAmt"), '.');

            if (r1.HasError)
            {
                EarlyExit(r1.Error);
            }

            if (earlyExit)
            {
                return;
            }

            invoice.Amount  = r1.Value;
            // Only amounts of invoices that are actually processed are added, so totalAmount
            // covers exactly what reached the Invoice callbacks.
            totalAmount    += invoice.Amount;

            var r2 = GetMandateReleatedInformation(XmlTextHelper.GetXElement(xElem, "DrctDbtTx/MndtRltdInf"));

            // The mandate information is optional: a null result leaves the invoice's mandate data
            // null, and only a result carrying an error stops processing.
            if (r2 != null && r2.HasError)
            {
                EarlyExit(r2.Error);
            }

            if (earlyExit)
            {
                return;
            }

            invoice.MandateReleatedInformation = r2?.Value;

            // The scheme ID and the ultimate creditor from the transaction are used only when the
            // invoice has none yet, so a value already on the invoice takes precedence.
            if (invoice.CreditorSchemeIdentification == null)
            {
                invoice.CreditorSchemeIdentification = GetIdentification(XmlTextHelper.GetXElement(xElem, "DrctDbtTx/CdtrSchmeId/Id/PrvtId/Othr"));
            }

            if (invoice.UltimateCreditor == null)
            {
                invoice.UltimateCreditor = GetParty(XmlTextHelper.GetXElement(xElem, "UltmtCdtr"));
            }

            invoice.DebitorAgent = GetAgent(XmlTextHelper.GetXElement(xElem, "DbtrAgt"));
            invoice.Debitor = GetParty(XmlTextHelper.GetXElement(xElem, "Dbtr"));
            invoice.DebitorAccount = GetAccountNumber(XmlTextHelper.GetXElement(xElem, "DbtrAcct"));
            invoice.UltimateDebitor = GetParty(XmlTextHelper.GetXElement(xElem, "UltmtDbtr"));
            invoice.Purpose = GetPurpose(XmlTextHelper.GetXmlValue(xElem, "Purp/Cd"));

            xeTemp = XmlTextHelper.GetXElement(xElem, "RmtInf");

            // Without RmtInf, both the payment reason and the remittance information stay unset.
            if (xeTemp != null)
            {
                invoice.PaymentReason       = GetRemittanceInformation(xeTemp);
                invoice.RemittanceInformation = GetRemittanceInformations(xeTemp);
            }

            try
            {
                // The raw bytes are the XML of this single DrctDbtTxInf element.
                callbacks.Invoice(invoice, System.Text.Encoding.Default.GetBytes(xElem.ToString()));
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        ///  Read total data and callback total
        /// </summary>
        /// <param name="xDoc">XML document</param>
        private void ReadTotal(XDocument xDoc)
        {
            // GrpHdr is known to exist here, because ReadDocumentHeader stopped processing when it
            // was missing.
            var xeGrpHdr = xDoc.Descendants("GrpHdr").FirstOrDefault();

            var total = new Total { NumberOfTransactions = numberOfTransactions };

            var xeCtrlSum = XmlTextHelper.GetXElement(xeGrpHdr, "CtrlSum");

            // When the header CtrlSum is present it must equal the summed invoice amounts. For
            // example, CtrlSum 100.00 against a computed 99.50 fails with E1008 and carries both
            // values. Without CtrlSum, the computed sum is used as the total.
            if (xeCtrlSum != null)
            {
                var r1 = FlatTextParser.DecTokenR("CtrlSum", xeCtrlSum.Value, '.');

                if (r1.HasError)
                {
                    EarlyExit(r1.Error);
                }
                if (earlyExit)
                {
                    return;
                }

                total.TotalAmount = r1.Value;

                if (total.TotalAmount != totalAmount)
                {
                    var text = string.Format("Incorrect pain.008 Format. Control sum ({0}) is different to the calculated total ({1})!", total.TotalAmount.ToStringWithPoint(), totalAmount.ToStringWithPoint());

                    EarlyExit(new Error("E1008", text, null, string.Format("{0}/{1}", total.TotalAmount.ToStringWithPoint(), totalAmount.ToStringWithPoint())));

                    if (earlyExit)
                    {
                        return;
                    }
                }
            }
            else
            {
                total.TotalAmount = totalAmount;
            }

            try
            {
                callbacks.Total(total);
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        private void EarlyExit(Error err)
        {
            // The flag is set before the callback, so even if EndOfFile throws, later steps and
            // the finally block in ReadStream treat processing as already ended.
            earlyExit = true;

            try
            {
                callbacks.EndOfFile(new List<Error> {err});
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }

        /// <summary>
        /// Same as the single-error overload, but passes a whole list, as produced by schema
        /// validation.
        /// </summary>
        private void EarlyExit(List<Error> errList)
        {
            earlyExit = true;

            try
            {
                callbacks.EndOfFile(errList);
            }
            catch (Exception e)
            {
                throw new CallbackException(e);
            }
        }
    }
}
