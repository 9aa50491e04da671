/*
 * Turns a DirectNet XML response into one document and one group, plus one payment when the group
 * is rejected, all delivered through the report callbacks. ReadStream loads the XML, then
 * ReadResponseContent stores response values in instance fields that ReadDocumentHeader and
 * ReadGroupInformation read afterwards, so the three steps must run in this order. The earlyExit
 * flag is checked after each step. EarlyExit sets it and reports one error through EndOfFile, and
 * a clean run ends with EndOfFile(null) in the finally block. Callback failures are wrapped in
 * CallbackException and rethrown to the caller rather than reported as reader errors.
 */
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Globalization;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Protocols
{
    internal class DirectNetReader : IReader
    {
        private readonly IPaymentReportCallbacks callbacks;

        /// <summary>
        /// Null when ResponseContent is missing or its timestamp does not parse; the header then
        /// falls back to the current time.
        /// </summary>
        private DateTime? responseServerTimestamp = null;
        private string responseTransactionId = string.Empty;
        private string responseTransaction = string.Empty;
        private string responseFilename = string.Empty;
        private string responseProtocolUrl = string.Empty;

        private bool earlyExit;

        public DirectNetReader(IPaymentReportCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null,
            string defaultClearingNumber = null)
        {
            // Reset on each call so that a failed earlier read on the same instance does not
            // suppress this call's closing EndOfFile(null).
            earlyExit = false;
            try
            {
                using (TextReader rd = new NoCloseStreamReader(input, Encoding.Default))
                {
                    // The lookups below use bare element names, which match only elements outside
                    // any namespace.
                    XDocument xDoc = XDocument.Load(rd).RemoveNamespace();
                    this.ReadResponseContent(xDoc);
                    if (earlyExit == true)
                        return;
                    this.ReadDocumentHeader(xDoc);
                    if (earlyExit == true)
                        return;
                    this.ReadGroupInformation(xDoc);
                    if (earlyExit == true)
                        return;
                }
            }
            catch (CallbackException cex)
            {
                earlyExit = true;
                // The callback's own exception becomes the inner exception, and earlyExit keeps
                // the finally block from sending EndOfFile.
                throw new Exception("Error processing data", cex.Inner);
            }
            catch (System.Exception ex)
            {
                try
                {
                    this.EarlyExit(new DataContracts.Error("E9999", ex.ToText()));		// Generic error in reader code
                }
                catch (CallbackException cex)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", cex.Inner);
                }
            }
            finally
            {
                if (earlyExit == false)
                    this.callbacks.EndOfFile(null);

                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        private void ReadResponseContent(XDocument xDoc)
        {
            // Cleared first so that a document without ResponseContent does not reuse values from
            // an earlier read.
            responseServerTimestamp = null;
            responseTransactionId = string.Empty;
            responseTransaction = string.Empty;
            responseFilename = string.Empty;
            responseProtocolUrl = string.Empty;

            XElement xResponseContent = xDoc.Descendants("ResponseContent").FirstOrDefault();
            if (xResponseContent != null)
            {
                // The format needs dots between the date parts and a 24-hour clock. On any
                // mismatch, TryParseExact leaves the out value at DateTime.MinValue, which the
                // next check treats as no timestamp.
                DateTime.TryParseExact(xResponseContent.GetXmlValue("ServerTimestamp"), "yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime svrDateVal);
                if (svrDateVal != DateTime.MinValue)
                {
                    responseServerTimestamp = svrDateVal;
                }
                responseTransactionId = xResponseContent.GetXmlValue("TransactionID");
                responseTransaction = xResponseContent.GetXmlValue("Transaction");
                responseFilename = XmlTextHelper.GetXmlValueByDesc(xResponseContent.ToString(), "Filename", "");
                responseProtocolUrl = XmlTextHelper.GetXmlValueByDesc(xResponseContent.ToString(), "ProtocolURL", "");
                // The literal text "NULL" is treated as no URL.
                if (responseProtocolUrl == "NULL")
                {
                    responseProtocolUrl = string.Empty;
                }
            }
        }

        private void ReadDocumentHeader(XDocument xDoc)
        {
            PaymentReportDocument hd = new PaymentReportDocument()
            {
                Type = FileFormat.DirectNet.ToString(),
                CreatedAt = responseServerTimestamp ?? DateTime.Now,
            };
            try
            {
                // The Document callback gets the whole XML as reserialized after namespace
                // removal, encoded with Encoding.Default.
                this.callbacks.Document(hd, Encoding.Default.GetBytes(xDoc.ToString()));
            }
            catch(System.Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        private void ReadGroupInformation(XDocument xDoc)
        {
            PaymentGroupReport gr = new PaymentGroupReport();

            // A blank TransactionID leaves MessageIdentification at its default.
            if (!responseTransactionId.IsNullOrWhiteSpace())
            {
                gr.MessageIdentification = responseTransactionId;
            }

            XElement xResult = xDoc.Descendants("TransactionResult").FirstOrDefault();
            // The document has already been delivered when this error is reported.
            if (xResult == null)
            {
                this.EarlyExit(new DataContracts.Error("E1500", $"Incorrect DirectNet format. Tag <{"TransactionResult"}> not found!", null, "TransactionResult"));
                return;
            }

            // Only the exact text "0" counts as accepted; any other ResultCode marks the group as
            // rejected.
            if (xResult.GetXmlValue("ResultCode") == "0")
            {
                gr.GroupStatus = Enums.TransactionGroupStatusCode.AcceptedCustomerProfile;
            }
            else
            {
                gr.GroupStatus = Enums.TransactionGroupStatusCode.Rejected;
                // Set only here, because a payment entry follows only for a rejected group.
                gr.HasPaymentInformation = true;        // There is only one transaction.
            }

            try
            {
                this.callbacks.Group(gr, null);
            }
            catch(System.Exception ex)
            {
                throw new CallbackException(ex);    // We don't need to catch this - just let it bubble to the real starting-point.
            }
                
            if (gr.GroupStatus == Enums.TransactionGroupStatusCode.Rejected)
            {
                PaymentReport pmt = new PaymentReport()
                {
                    PaymentStatus = Enums.TransactionGroupStatusCode.Rejected
                };

                // The description becomes a single narrative reason; when it is blank, the payment
                // carries no reason list.
                string foundReason = xResult.GetXmlValue("ResultDescription") ?? string.Empty;
                if (!foundReason.IsNullOrWhiteSpace())
                {
                    ReturnInformation ri = new ReturnInformation()
                    {
                        ReturnReason = Enums.StatusReasonCode.Narrative,
                        AdditionalInfo = new List<string>() { foundReason }
                    };
                
                    pmt.StatusReasonInformations = new List<ReturnInformation> { ri };
                }

                try
                {
                    // No raw bytes accompany this payment, since it is built from the result
                    // element rather than read from its own XML section.
                    this.callbacks.Payment(pmt, null);
                }
                catch(System.Exception ex)
                {
                    throw new CallbackException(ex);    // We don't need to catch this - just let it bubble to the real starting-point.
                }
            }
        }

        private void EarlyExit(DataContracts.Error err)
        {
            // Set before the callback so that, if EndOfFile throws, the finally block does not
            // call it again; ReadStream then rethrows the wrapped exception.
            earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new List<DataContracts.Error>() { err });
            }
            catch(System.Exception ex)
            {
                throw new CallbackException(ex);
            }
        }
    }
}
