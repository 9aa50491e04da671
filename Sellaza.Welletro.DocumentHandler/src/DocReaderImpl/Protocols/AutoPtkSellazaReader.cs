/*
 * Turns an XML submission status protocol into payment status report callbacks. ReadStream loads
 * the XML, reads the error code, file status, reject code and DTA count values into fields and
 * keeps a query over the record elements. ReadDocumentHeader sends a Document callback;
 * ReadGroupInformation then picks the group status from the error code first, then the file
 * status, then the reject code. Only a rejected file that has record elements goes on to
 * ReadPaymentInformation, which sends one Payment callback holding one rejected transaction per
 * record. Callback failures are rethrown; other failures end the file with an E9999 error, and
 * earlyExit keeps EndOfFile(null) from following an error path.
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

    using Account = DataContracts.Iso20022.Account;
    using AmountAndCurrencyXchangeDetails = DataContracts.Iso20022.AmountAndCurrencyXchangeDetails;

    internal class AutoPtkSellazaReader : IReader
    {
        private readonly IPaymentReportCallbacks callbacks;

        /// <summary>
        /// Top-level error code: 1 and -1 reject the whole file before the file status is looked
        /// at.
        /// </summary>
        private string errorCode;

        private string errorDescription;

        private string fileId;

        /// <summary>
        /// File status code: 0 accepted, 1 or 2 rejected, 3 pending.
        /// </summary>
        private string fileStatus;

        /// <summary>
        /// Reject code that picks the fixed reason text for a rejected file.
        /// </summary>
        private string rejectCode;

        private string dtaPaymentsCount;

        private string dtaPaymentsCountValid;

        private string dtaPaymentsCountSign;

        private string dtaPaymentsCountError;

        /// <summary>
        /// Deferred Descendants query over record elements; it is evaluated again each time it is
        /// enumerated, by Any() in ReadGroupInformation and by the loop in ReadPaymentInformation.
        /// </summary>
        private IEnumerable<XElement> errorList;

        /// <summary>
        /// Set once an error path has already ended the file, so the finally block in ReadStream
        /// must not send EndOfFile(null) after it.
        /// </summary>
        private bool earlyExit;

        public AutoPtkSellazaReader(IPaymentReportCallbacks cb)
        {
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
                    XDocument xDoc = XDocument.Load(reader);
                    xDoc = XmlTextHelper.RemoveNamespace(xDoc);
                    
                    // The values are kept in fields because ReadGroupInformation and
                    // ReadPaymentInformation read them from there.
                    this.errorCode = XmlTextHelper.GetXmlValue(xDoc.ToString(), "ErrorCode", string.Empty, string.Empty);
                    this.errorDescription = XmlTextHelper.GetXmlValue(xDoc.ToString(), "ErrorDescription", string.Empty, string.Empty);
                    this.fileId = XmlTextHelper.GetXmlValue(xDoc.ToString(), "FileID", string.Empty, string.Empty);
                    this.fileStatus = XmlTextHelper.GetXmlValue(xDoc.ToString(), "FileStatus", string.Empty, string.Empty);
                    this.rejectCode = XmlTextHelper.GetXmlValue(xDoc.ToString(), "RejectCode", string.Empty, string.Empty);
                    this.dtaPaymentsCount = XmlTextHelper.GetXmlValue(xDoc.ToString(), "DTA_STATUS/DTA_PAYMENTS_COUNT", string.Empty, string.Empty);
                    this.dtaPaymentsCountValid = XmlTextHelper.GetXmlValue(xDoc.ToString(), "DTA_STATUS/DTA_VALID_PAYMENTS_COUNT", string.Empty, string.Empty);
                    this.dtaPaymentsCountSign = XmlTextHelper.GetXmlValue(xDoc.ToString(), "DTA_STATUS/DTA_SIGN_MTAN_PAYMENTS_COUNT", string.Empty, string.Empty);
                    this.dtaPaymentsCountError = XmlTextHelper.GetXmlValue(xDoc.ToString(), "DTA_STATUS/DTA_ERROR_PAYMENTS_COUNT", string.Empty, string.Empty);
                    this.errorList = xDoc.Descendants("record");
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
                // Any other failure, such as malformed XML, is reported as an E9999 error through
                // EndOfFile instead of being thrown; only a failure of that callback escapes.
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
            // The header is always typed Text, stamped with the local time of reading, and has no
            // initiator.
            var tDoc = new PaymentReportDocument
                {
                    Type = FileFormat.Text.ToString(),
                    CreatedAt = DateTime.Now
                };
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
            var tGrp = new PaymentGroupReport();
            // Holds the fixed reason text chosen by one of the switches below; it feeds the group
            // reason or, for files with records, each transaction's reason.
            string tmpErrorMsg = string.Empty;
            // Error code 0 and any unlisted code leave the group status unset and go on to the
            // file status check; 1 and -1 reject the whole file with a fixed text.
            switch (this.errorCode)
            {
                case "0":
                    break;
                case "1":
                    tGrp.GroupStatus = TransactionGroupStatusCode.Rejected;
                    tmpErrorMsg = "Wrong file format / file rejected";
                    break;
                case "-1":
                    tGrp.GroupStatus = TransactionGroupStatusCode.Rejected;
                    tmpErrorMsg = "System currently not available";
                    break;
            }

            // A file rejected by its error code is reported as a group only, with one narrative
            // reason holding the fixed text and then the error description; no payment report
            // follows.
            if (tGrp.GroupStatus == TransactionGroupStatusCode.Rejected)
            {
                var tStatus = new ReturnInformation { ReturnReason = StatusReasonCode.Narrative, AdditionalInfo = new List<string>() };

                if (!string.IsNullOrEmpty(tmpErrorMsg))
                {
                    tStatus.AdditionalInfo.Add(tmpErrorMsg);
                }

                if (!string.IsNullOrEmpty(this.errorDescription))
                {
                    tStatus.AdditionalInfo.Add(this.errorDescription);
                }

                tGrp.StatusReasonInformations = new List<ReturnInformation> { tStatus };

                try
                {
                    this.callbacks.Group(tGrp, null);
                }
                catch (Exception ex)
                {
                    throw new CallbackException(ex);
                }

                return;
            }

            // For example, file status 3 gives Pending and 2 gives Rejected; an unlisted value
            // leaves the status unset.
            switch (this.fileStatus)
            {
                case "0":
                    tGrp.GroupStatus = TransactionGroupStatusCode.AcceptedCustomerProfile;
                    break;
                case "1":
                    tGrp.GroupStatus = TransactionGroupStatusCode.Rejected;
                    break;
                case "2":
                    tGrp.GroupStatus = TransactionGroupStatusCode.Rejected;
                    break;
                case "3":
                    tGrp.GroupStatus = TransactionGroupStatusCode.Pending;
                    break;
            }

            // Any status other than Rejected is sent as a bare group without reasons; only a
            // rejection goes on to the reject code.
            if (tGrp.GroupStatus != TransactionGroupStatusCode.Rejected)
            {
                try
                {
                    this.callbacks.Group(tGrp, null);
                }
                catch (Exception ex)
                {
                    throw new CallbackException(ex);
                }

                return;
            }

            // Each text ends with the code in brackets, so reject code 7 gives "Unknown error.
            // (7)", while an empty reject code leaves no text.
            switch (this.rejectCode)
            {
                case "":
                    break;
                case "0":
                    tmpErrorMsg = $"No valid file. File contains a format error and can’t be decoded. ({this.rejectCode})";
                    break;
                case "1":
                    tmpErrorMsg = $"Transaction is destined to another bank. ({this.rejectCode})";
                    break;
                case "2":
                    tmpErrorMsg = $"Debit account in the file is incorrect. ({this.rejectCode})";
                    break;
                case "3":
                    tmpErrorMsg = $"Too many errors found. ({this.rejectCode})";
                    break;
                default:
                    tmpErrorMsg = $"Unknown error. ({this.rejectCode})";
                    break;
            }

            // Without record elements the reason goes on the group; with them the group is sent
            // bare and each transaction carries the reject text instead.
            if (!this.errorList.Any())
            {
                var tStatus = new ReturnInformation { ReturnReason = StatusReasonCode.Narrative, AdditionalInfo = new List<string>() };

                if (!string.IsNullOrEmpty(tmpErrorMsg))
                {
                    tStatus.AdditionalInfo.Add(tmpErrorMsg);
                }

                if (!string.IsNullOrEmpty(this.errorDescription))
                {
                    tStatus.AdditionalInfo.Add(this.errorDescription);
                }

                tGrp.StatusReasonInformations = new List<ReturnInformation> { tStatus };

                try
                {
                    this.callbacks.Group(tGrp, null);
                }
                catch (Exception ex)
                {
                    throw new CallbackException(ex);
                }

                return;
            }
            else
            {
                try
                {
                    this.callbacks.Group(tGrp, null);
                }
                catch (Exception ex)
                {
                    throw new CallbackException(ex);
                }
            }

            // Reached only for a rejected file that has record elements, after the group callback
            // has been made.
            this.ReadPaymentInformation(xDoc, tmpErrorMsg);
        }

        private void ReadPaymentInformation(XDocument xDoc, string tmpErrorMsg)
        {
            // Every record becomes a rejected transaction under one rejected payment report, sent
            // in a single Payment callback after the loop.
            var tPmtInf = new PaymentReport { PaymentStatus = TransactionGroupStatusCode.Rejected, TransactionInformations = new List<PaymentTransactionInformation>() };
            foreach (var element in this.errorList)
            {
                var tPmtTxInfo = new PaymentTransactionInformation { TransactionStatus = TransactionIndividualStatusCode.Rejected };

                // The record's error key is added after the file-level reject text, and a reason
                // is added only when at least one of the two is present.
                var tmpPaymErr = XmlTextHelper.GetXmlValue(element, "PAYM_ERROR_KEY_CD", string.Empty, string.Empty);

                if (!string.IsNullOrEmpty(tmpPaymErr) || !string.IsNullOrEmpty(tmpErrorMsg))
                {
                    var tStatus = new ReturnInformation { ReturnReason = StatusReasonCode.Narrative, AdditionalInfo = new List<string>() };

                    if (!string.IsNullOrEmpty(tmpErrorMsg))
                    {
                        tStatus.AdditionalInfo.Add(tmpErrorMsg);
                    }

                    if (!string.IsNullOrEmpty(tmpPaymErr))
                    {
                        tStatus.AdditionalInfo.Add(tmpPaymErr);
                    }

                    tPmtTxInfo.StatusReasonInformations = new List<ReturnInformation> { tStatus };
                }

                var tmpAccNumber = XmlTextHelper.GetXmlValue(element, "PAYM_ACCOUNT_NO", string.Empty, string.Empty);
                var tmpBeneName = XmlTextHelper.GetXmlValue(element, "PAYM_BENEFICIARY1", string.Empty, string.Empty);
                var tmpAmount = XmlTextHelper.GetXmlValue(element, "PAYM_AMOUNT", string.Empty, string.Empty);
                var tmpCurr = XmlTextHelper.GetXmlValue(element, "PAYM_CURR_MNEMONIC", string.Empty, string.Empty);
                var tmpExecDate = XmlTextHelper.GetXmlValue(element, "PAYM_EXECUTE_AT", string.Empty, string.Empty);

                // The reference block is created only when the record has at least one of account,
                // beneficiary, amount, currency or execution date.
                if (!string.IsNullOrEmpty(tmpAccNumber) || !string.IsNullOrEmpty(tmpBeneName) || !string.IsNullOrEmpty(tmpAmount) || !string.IsNullOrEmpty(tmpCurr) || !string.IsNullOrEmpty(tmpExecDate))
                {
                    tPmtTxInfo.TransactionReference = new TransactionReferenceReport();
                    if (!string.IsNullOrEmpty(tmpAccNumber))
                    {
                        tPmtTxInfo.TransactionReference.CreditorAccount = new Account();
                        // An account that passes the bank account check is stored as IBAN;
                        // anything else is kept as an other-type identification with the raw text.
                        if (Portable.FormatHandler.Account.IsValidBankAccount(tmpAccNumber))
                        {
                            tPmtTxInfo.TransactionReference.CreditorAccount.IBAN = tmpAccNumber;
                        }
                        else
                        {
                            tPmtTxInfo.TransactionReference.CreditorAccount.Other = new Identification<string> { Id = tmpAccNumber };
                        }
                    }

                    if (!string.IsNullOrEmpty(tmpBeneName))
                    {
                        tPmtTxInfo.TransactionReference.Creditor = new Party { Name = tmpBeneName };
                    }

                    // The amount is set only when both amount and currency are present;
                    // FlatTextParser parses it with '.' passed as the separator.
                    if (!string.IsNullOrEmpty(tmpAmount) && !string.IsNullOrEmpty(tmpCurr))
                    {
                        DecimalResult dr = FlatTextParser.DecTokenR("PAYM_AMOUNT", tmpAmount, '.');
                        // A bad amount ends the file through EarlyExit with the parser's error;
                        // returning here skips the Payment callback, and ReadStream then returns
                        // without a second EndOfFile.
                        if (dr.HasError)
                        {
                            this.EarlyExit(dr.Error);
                        }

                        if (this.earlyExit)
                        {
                            return;
                        }

                        tPmtTxInfo.TransactionReference.InstructedAmount = new AmountAndCurrencyXchangeDetails { Currency = tmpCurr, Amount = dr.Value };
                    }

                    // An execution date that DateTime.TryParse rejects, including an empty one, is
                    // left out without an error; parsing follows the current culture.
                    if (DateTime.TryParse(tmpExecDate, out DateTime tmpExecDt))
                    {
                        tPmtTxInfo.TransactionReference.RequestedExecutionDate = tmpExecDt;
                    }
                }

                tPmtInf.TransactionInformations.Add(tPmtTxInfo);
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
