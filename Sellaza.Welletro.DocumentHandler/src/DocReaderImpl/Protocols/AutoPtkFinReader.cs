/*
 * Turns a bank protocol of loose XML fragments into payment status report callbacks. ReadStream
 * wraps the text in one root element and reads the bank, status, message and error-list values
 * into fields. ReadDocumentHeader and ReadGroupInformation then build a Document callback, a Group
 * callback and, when there is any message or error content, one Payment callback from those
 * fields. A failing consumer callback is wrapped as CallbackException so ReadStream can tell it
 * apart from a parse failure, which is reported through EndOfFile as a single E9999 error. The
 * earlyExit flag keeps the closing EndOfFile(null) from following an error path.
 */
namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.Protocols
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;

    using Common.Constants;
    using DataContracts;
    using DataContracts.Iso20022;
    using static DataContracts.Iso20022.Enums;
    using DotNetExtensions.Exceptions;
    using Helper;
    using Payments;
    using Portable.FormatHandler;

    internal class AutoPtkFinReader : IReader
    {
        private readonly IPaymentReportCallbacks callbacks;

        private string bank;

        private string function;

        private string state;

        private string errorMsg;

        private string infoMsg;

        /// <summary>
        /// Each entry becomes one rejected transaction, optionally led by a sequence number and a
        /// semicolon.
        /// </summary>
        private List<string> errorList;

        /// <summary>
        /// Set once an error path has already ended the file, so the finally block in ReadStream
        /// must not send EndOfFile(null) after it.
        /// </summary>
        private bool earlyExit;

        public AutoPtkFinReader(IPaymentReportCallbacks cb)
        {
            this.earlyExit = false;
            this.callbacks = cb;
        }

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                // The finally block seeks input after this reader is disposed, so disposing the
                // reader must leave input open.
                using (TextReader reader = new NoCloseStreamReader(input, Encoding.Default))
                {
                    XDocument xDoc = new XDocument();
                    // XDocument.Parse accepts only one root element, so the text is wrapped in a
                    // Protokoll element; <br> tags are removed because an unclosed one is not
                    // valid XML.
                    xDoc = XDocument.Parse($"<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><Protokoll>{reader.ReadToEnd()}</Protokoll>".Replace("<br>", string.Empty));
                    // The values are kept in fields because ReadDocumentHeader and
                    // ReadGroupInformation read them from there rather than from xDoc.
                    this.bank = XmlTextHelper.GetXmlValue(xDoc.ToString(), "BANK", string.Empty, string.Empty);
                    this.function = XmlTextHelper.GetXmlValue(xDoc.ToString(), "FUNCTION", string.Empty, string.Empty);
                    this.state = XmlTextHelper.GetXmlValue(xDoc.ToString(), "STATUS", string.Empty, string.Empty);
                    this.errorMsg = XmlTextHelper.GetXmlValue(xDoc.ToString(), "ERR_MSG", string.Empty, string.Empty);
                    this.infoMsg = XmlTextHelper.GetXmlValue(xDoc.ToString(), "INFO_MSG", string.Empty, string.Empty);
                    this.errorList = XmlTextHelper.GetXmlValues(xDoc.ToString(), "ERRZLGLIST");
                    this.ReadDocumentHeader(xDoc);
                    if (this.earlyExit)
                    {
                        return;
                    }

                    this.ReadGroupInformation(xDoc);
                    if (this.earlyExit)
                    {
                        return;
                    }
                }
            }
            catch (CallbackException callbackException)
            {
                // A consumer callback failed; setting the flag stops the finally block from
                // calling EndOfFile, and the consumer's own exception becomes the inner exception.
                this.earlyExit = true;
                throw new Exception("Error processing data", callbackException.Inner);
            }
            catch (Exception ex)
            {
                // Any other failure, such as malformed XML, is reported to the consumer as an
                // E9999 error through EndOfFile instead of being thrown; only a failure of that
                // callback escapes.
                try
                {
                    this.EarlyExit(new Error("E9999", ex.ToText()));
                }
                catch (CallbackException callbackException)
                {
                    this.earlyExit = true;
                    throw new Exception("Error processing data", callbackException.Inner);
                }
            }
            finally
            {
                if (!this.earlyExit)
                {
                    this.callbacks.EndOfFile(null);
                }

                // This runs on every path, including after a rethrown callback failure, so the
                // stream is back at position 0 for the caller.
                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        private void ReadDocumentHeader(XDocument xDoc)
        {
            // The header is always typed Fin and stamped with the local time of reading, not a
            // time taken from the protocol.
            var tDoc = new PaymentReportDocument
                {
                    Type = FileFormat.Fin.ToString(),
                    CreatedAt = DateTime.Now
                };
            if (!string.IsNullOrEmpty(this.bank))
            {
                tDoc.Initiator = new InitiatingParty { Name = this.bank };
            }

            try
            {
                this.callbacks.Document(tDoc, Encoding.Default.GetBytes(xDoc.ToString()));
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        private void ReadGroupInformation(XDocument xDoc)
        {
            TransactionGroupStatusCode tGrpStatus = TransactionGroupStatusCode.Undefined;
            if (this.state.StartsWith("E"))
            {
                tGrpStatus = TransactionGroupStatusCode.Rejected;
            }

            if (this.state.StartsWith("I"))
            {
                tGrpStatus = TransactionGroupStatusCode.AcceptedCustomerProfile;
                if (this.state == "I1002")
                {
                    tGrpStatus = TransactionGroupStatusCode.PartiallyAccepted;
                }
            }

            // When the status is unknown, the file is treated as rejected if it has an error
            // message or if it has error-list entries.
            if (tGrpStatus == TransactionGroupStatusCode.Undefined && (!string.IsNullOrEmpty(this.errorMsg) || this.errorList.Any()))
            {
                tGrpStatus = TransactionGroupStatusCode.Rejected;
            }

            // HasPaymentInformation is true when there is an info message, an error message or an
            // error-list entry; it also decides whether a Payment callback follows.
            var tGrp = new PaymentGroupReport { HasPaymentInformation = !string.IsNullOrEmpty(this.infoMsg) || !string.IsNullOrEmpty(this.errorMsg) || this.errorList.Any() };
            // An accepted group that carries messages gets no group status, so its accepted status
            // is reported only on the payment report; in every other case the group carries the
            // derived status.
            if (!tGrp.HasPaymentInformation || tGrpStatus != TransactionGroupStatusCode.AcceptedCustomerProfile)
            {
                tGrp.GroupStatus = tGrpStatus;
            }

            try
            {
                this.callbacks.Group(tGrp, null);
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }

            // Without any messages or entries there is nothing to report per payment, so only the
            // group is sent.
            if (!tGrp.HasPaymentInformation)
            {
                return;
            }

            var tPmtInf = new PaymentReport { PaymentStatus = tGrpStatus };
            var tmpReturnInfos = new List<ReturnInformation>();
            // Error and info messages are combined into one narrative reason, error message first.
            if (!string.IsNullOrEmpty(this.errorMsg) || !string.IsNullOrEmpty(this.infoMsg))
            {
                var result = new ReturnInformation { ReturnReason = StatusReasonCode.Narrative, AdditionalInfo = new List<string>() };
                if (!string.IsNullOrEmpty(this.errorMsg))
                {
                    result.AdditionalInfo.Add(this.errorMsg);
                }

                if (!string.IsNullOrEmpty(this.infoMsg))
                {
                    result.AdditionalInfo.Add(this.infoMsg);
                }

                tmpReturnInfos.Add(result);
            }

            if (this.errorList.Any())
            {
                tPmtInf.TransactionInformations = new List<PaymentTransactionInformation>();
                foreach (var element in this.errorList)
                {
                    string tRetInfoString = element;
                    var tPmtTxInfo = new PaymentTransactionInformation { TransactionStatus = TransactionIndividualStatusCode.Rejected };
                    int semicolonIndex = element.IndexOf(';');
                    ReturnInformation result;
                    // An entry such as "12;Account unknown" gives sequence number 12 and reason
                    // "Account unknown"; with no semicolon or a non-numeric prefix the whole entry
                    // becomes the reason and no sequence number is set.
                    if (semicolonIndex != -1 && int.TryParse(element.Substring(0, semicolonIndex), out int outInt))
                    {
                        tPmtTxInfo.SequenceNumber = outInt;
                        tRetInfoString = element.Substring(semicolonIndex + 1);
                    }

                    result = new ReturnInformation { ReturnReason = StatusReasonCode.Narrative, AdditionalInfo = new List<string> { tRetInfoString } };
                    if (tmpReturnInfos.Any())
                    {
                        // Each transaction gets its own list copy, so adding its entry reason does
                        // not change the shared file-level reasons; the ReturnInformation objects
                        // in it are shared.
                        tPmtTxInfo.StatusReasonInformations = new List<ReturnInformation>(tmpReturnInfos);
                    }
                    else
                    {
                        tPmtTxInfo.StatusReasonInformations = new List<ReturnInformation>();
                    }

                    tPmtTxInfo.StatusReasonInformations.Add(result);
                    tPmtInf.TransactionInformations.Add(tPmtTxInfo);
                }
            }
            else if (tmpReturnInfos.Any())
            {
                // With no error-list entries the combined narrative goes on the payment report
                // itself rather than on transactions.
                tPmtInf.StatusReasonInformations = tmpReturnInfos;
            }

            try
            {
                this.callbacks.Payment(tPmtInf, null);
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        private void EarlyExit(Error err)
        {
            // Set before the callback, so ReadStream's finally block skips EndOfFile(null) whether
            // this callback succeeds or throws.
            this.earlyExit = true;
            try
            {
                this.callbacks.EndOfFile(new List<Error> { err });
            }
            catch (Exception ex)
            {
                throw new CallbackException(ex);
            }
        }
    }
}
