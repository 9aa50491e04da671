/*
 * Reads an ISO 20022 pain.002 payment status report and turns it into per-transaction feedback for
 * the original pain.001 credit-transfer file or pain.008 direct-debit file. GetPain002 detects the
 * format and reads the bytes through a document-handler reader. The nested callback handler fills
 * the group header, the original group status and the list of payment blocks on a fresh instance.
 * GetPain002Infos pulls only the two message identifications via XPath. GetListPain0018Feedback
 * deserializes the original file and applies statuses at group, payment-block and transaction
 * level, in that order, to one shared list, so each later level overwrites earlier ones for the
 * same transaction. It then defaults unmentioned transactions to Accepted and writes a debug log.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using static Sellaza.Welletro.DocumentHandler.FileChecker;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.Common.Constants;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.DocumentHandler.Interfaces;
using ZalroRix.PaymentComponents.PCPayments.Classes.Pain008;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    //------------------------------------------------------------
    /// <summary>
    /// Feedback from the bank after the file has been sent and been processed by the bank
    /// </summary>
    //============================================================
    internal class Pain002
    {
        #region public fields ............................................
        /// <summary>
        /// Raw report bytes as passed in. Apart from the constructors they are used again only to
        /// write the debug log in LogPain0018Feedback.
        /// </summary>
        public readonly byte[] Pain002FileContent;
        /// <summary>
        /// Filled by ImportPain002Handler while GetPain002 reads the stream, or passed in by the
        /// second constructor. Each may stay null when the report lacks that block.
        /// </summary>
        public Pain002GroupHeader GroupHeader;
        public Pain002OriginalGroupInformationAndStatus OriginalGroupInformationAndStatus;
        /// <summary>
        /// Grows by one entry per Payment callback, so blocks keep the order in which the reader
        /// delivers them.
        /// </summary>
        public List<Pain002OriginalPaymentInformationAndStatus> ListOriginalPaymentInformationAndStatus;
        #endregion public fields .........................................

        #region constants ................................................
        // global properties
        private const string NamespacePrefixXsi = "xsi";
        private const string NodeDocument = "Document";


        // private properties
        private const string XPathGrpHdr = "/sellaza:Document/sellaza:CstmrPmtStsRpt/sellaza:GrpHdr";
        /// <summary>
        /// These expressions use the "sellaza" prefix, so they resolve only against the
        /// XmlNamespaceManager built in GetPain002Infos, which binds that prefix.
        /// </summary>
        private const string XPathOrgnlGrpInfAndSts = "/sellaza:Document/sellaza:CstmrPmtStsRpt/sellaza:OrgnlGrpInfAndSts";
        private const string XPathOrgnlPmtInfAndSts = "/sellaza:Document/sellaza:CstmrPmtStsRpt/sellaza:OrgnlPmtInfAndSts";
        #endregion constants .............................................


        #region constructor ..............................................
        /// <summary>
        /// Used by GetPain002, which creates an empty instance that the callback handler fills
        /// afterwards.
        /// </summary>
        internal Pain002(byte[] pain002FileContent)
        {
            Pain002FileContent = pain002FileContent;
        }

        /// <summary>
        /// Builds an already parsed report directly, with no reading step.
        /// </summary>
        internal Pain002(byte[] pain002FileContent, Pain002GroupHeader groupHeader,
            Pain002OriginalGroupInformationAndStatus originalGroupInformationAndStatus,
            List<Pain002OriginalPaymentInformationAndStatus> listOriginalPaymentInformationAndStatus)
        {
            Pain002FileContent = pain002FileContent;
            GroupHeader = groupHeader;
            OriginalGroupInformationAndStatus = originalGroupInformationAndStatus;
            ListOriginalPaymentInformationAndStatus = listOriginalPaymentInformationAndStatus;
        }
        #endregion constructor ...........................................

        /// <summary>
        /// Returns a filled Pain002, or null in three cases: the bytes are not detected as
        /// pain.002, no reader exists for the detected type, or reading throws (logged to the debug
        /// file). The handler holds a reference to the same instance, so the fields are populated
        /// as a side effect of ReadStream, not through a return value.
        /// </summary>
        internal static Pain002 GetPain002(byte[] pain002FileContent)
        {
            Pain002 pain002 = new Pain002(pain002FileContent);
            ImportPain002Handler callback = new ImportPain002Handler(pain002);
            // The same MemoryStream serves both format detection and the later read.
            MemoryStream memoryStream = new MemoryStream(pain002FileContent);

            Sellaza.Welletro.DocumentHandler.FileChecker.FileType fileType = new Sellaza.Welletro.DocumentHandler.FileChecker.FileType();
            fileType = ReaderFactory.GetFileType(memoryStream, null);
            // Any other detected format, pain.001 and pain.008 included, yields null here without
            // a log entry.
            if (fileType.Format != Sellaza.Welletro.Common.Constants.FileFormat.Pain002)
            {
                return null;
            }

            IReader reader = ReaderFactory.GetReader(fileType, callback);
            if (reader == null)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DebugFile, "Import Pain002 with DocumentHandler: Format not found ");
                return null;
            }

            try
            {
                // During this call the reader invokes the handler's Document, Group and Payment
                // callbacks, which write into pain002 before it is returned.
                reader.ReadStream(memoryStream, true, null, null, null);
                return pain002;
            }
            catch (System.Exception exception)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DebugFile, exception);
            }
            return null;
        }

        /// <summary>
        /// Quick lookup of the report's own MsgId and the original message id via XPath, without
        /// the full reader. Both out values start null. The result is true only when the XML loads,
        /// both GrpHdr and OrgnlGrpInfAndSts exist, and both helper lookups succeed. One out value
        /// may still be set while the result is false.
        /// </summary>
        internal static bool GetPain002Infos(byte[] pain002FileContent, out string messageIdentification, out string originalMessageIdentification)
        {
            messageIdentification = null;
            originalMessageIdentification = null;
            bool infosOk = false;

            // A null result here (bytes not loadable as XML) skips everything and returns false
            // without a log entry.
            XmlDocument xDocument = ZalroRix.Shared.Core.XmlFunctions.TryLoadXml(pain002FileContent, true);
            if (xDocument != null)
            {
                XmlNamespaceManager xnManager = new XmlNamespaceManager(xDocument.NameTable);
                // The XPath constants use the sellaza prefix, so they match only documents in this
                // namespace. Any other namespace finds no nodes, and the method returns false.
                xnManager.AddNamespace("sellaza", "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd");
                xnManager.AddNamespace(Pain002.NamespacePrefixXsi, "http://www.w3.org/2001/XMLSchema-instance");


                XmlNode nodeGrpHdr = xDocument.SelectSingleNode(XPathGrpHdr, xnManager);
                XmlNode nodeOriginalGroupInformationAndStatus = xDocument.SelectSingleNode(XPathOrgnlGrpInfAndSts, xnManager);

                // Both nodes are required; when either is missing the method logs and returns
                // false.
                if (nodeGrpHdr != null && nodeOriginalGroupInformationAndStatus != null)
                {
                    infosOk = true;
                    // Both lookups run even if the first fails, so each out value receives
                    // whatever its own helper found.
                    if (!Pain002GroupHeader.GetGroupHeaderInfos(xnManager, nodeGrpHdr, out messageIdentification))
                    {
                        infosOk = false;
                    }
                    if (!Pain002OriginalGroupInformationAndStatus.GetOriginalGroupInformationAndStatusInfos(xnManager, nodeOriginalGroupInformationAndStatus, out originalMessageIdentification))
                    {
                        infosOk = false;
                    }
                }
                else
                {
                    // The log entry carries the report content as formatted by
                    // GetFileContentForLogging, so the rejected file can be inspected.
                    string filename = string.Format("Pain002:\r\n\"{0}\"", ZalroRix.Shared.Core.FileFormat.GetFileContentForLogging(pain002FileContent));
                    LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Error, ZalroRix.Shared.Core.Log.LogManager.LogType.LogFile, "Not correct Pain002 file, missing node GrpHdr or OrgnlGrpInfAndSts", filename);
                }
            }
            return infosOk;
        }

        /// <summary>
        /// Returns original message identification from pain002
        /// </summary>
        /// <returns></returns>
        internal string GetOriginalMessageIdentification()
        {
            // Stays null when no OrgnlGrpInfAndSts block was read.
            string originalMessageIdentification = null;
            if (this.OriginalGroupInformationAndStatus != null)
            {
                originalMessageIdentification = this.OriginalGroupInformationAndStatus.OriginalMessageIdentification;
            }
            return originalMessageIdentification;
        }

        /// <summary>
        /// Returns one Pain002Feedback per affected transaction, keyed by instruction id plus
        /// end-to-end id, or null when nothing matched. More specific statuses overwrite broader
        /// ones. Example: group Accepted sets T1, T2 and T3 to Accepted. A Rejected payment block
        /// holding T2 and T3 overwrites those two. A transaction entry Accepted for T3 then leaves
        /// T1 Accepted, T2 Rejected and T3 Accepted.
        /// </summary>
        internal List<Pain002Feedback> GetListPain0018Feedback(byte[] pain001FileContent, bool isTypePain001)
        {
            List<Pain002Feedback> listPain0018Feedback = null;

            // The flag selects credit-transfer or direct-debit deserialization. The resulting
            // object type decides which branch SetStatusToPayments and UpdatwelleTroWithNoState
            // take; any other type matches neither branch.
            object pain001;
            if (isTypePain001)
                pain001 = Iso20022Function.DeserializeObject(pain001FileContent);
            else
                pain001 = Iso20022Function.DeserializeObjectPain008(pain001FileContent);


            // The list is passed by ref because SetStatusToPayment creates it on the first insert.
            CheckGroupInformationAndStatus(ref listPain0018Feedback, pain001);
            CheckPaymentInformationAndStatus(ref listPain0018Feedback, pain001);
            // Transactions the report did not mention are defaulted to Accepted only when at least
            // one status was recorded. UpdatwelleTroWithNoState takes its creation time from
            // listPain0018Feedback[0], so it must not run on an empty list.
            if (listPain0018Feedback != null && listPain0018Feedback.Count > 0)
            {
                UpdatwelleTroWithNoState(ref listPain0018Feedback, pain001);
            }

            // Runs even when no feedback was produced and the list is still null.
            LogPain0018Feedback(pain001FileContent, listPain0018Feedback);

            return listPain0018Feedback;
        }


        /// <summary>
        /// Writes one debug entry with both file contents, the feedback count and each feedback
        /// formatted with a four-space indent. A null list is logged as such.
        /// </summary>
        private void LogPain0018Feedback(byte[] pain001FileContent, List<Pain002Feedback> listPain002Feedback)
        {
            string pain001 = Iso20022Function.EncodingPain001.GetString(pain001FileContent);
            char[] pain001Char = new char[Iso20022Function.EncodingPain001.GetCharCount(pain001FileContent, 0, pain001FileContent.Length)];
            Iso20022Function.EncodingPain001.GetChars(pain001FileContent, 0, pain001FileContent.Length, pain001Char, 0);
            string sPain001 = new string(pain001Char);


            string title = "GetListPain0018Feedback";
            StringBuilder infoBuilder = new StringBuilder();
            infoBuilder.Append(string.Format("Pain001FileContent =\r\n\"{0}\"\r\n\r\n\r\n", pain001Char));
            infoBuilder.Append(string.Format("Pain002FileContent =\r\n\"{0}\"\r\n\r\n\r\n", Pain002FileContent));
            if (listPain002Feedback != null)
            {
                infoBuilder.Append(string.Format("listPain002Feedback.Count = {0}\r\n", listPain002Feedback.Count));
                int i = 0;
                foreach (Pain002Feedback pain002Feedback in listPain002Feedback)
                {
                    infoBuilder.Append(string.Format("listPain002Feedback[{0}] =\r\n{1}\r\n", i, pain002Feedback.ToString("    ")));
                    i++;
                }
            }
            else
            {
                infoBuilder.Append("listPain002Feedback = null\r\n");
            }
            string msg = infoBuilder.ToString();
            ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(ZalroRix.Shared.Core.Log.LogManager.LogLevel.Debug, ZalroRix.Shared.Core.Log.LogManager.LogType.DebugFile, title, msg);
        }

        /// <summary>
        /// Check Group Information And Status
        /// </summary>
        /// <param name="listPain0018Feedback"></param>
        /// <returns>Return false if the payment is rejected</returns>
        private bool CheckGroupInformationAndStatus(ref List<Pain002Feedback> listPain0018Feedback, object pain001)
        {
            // Applies the group status to every transaction of the matching original file.
            // Undefined and AcceptedOnlyPartially are skipped, which leaves the result to payment
            // and transaction entries. Returns true when a status other than Rejected was applied.
            // It returns false for Rejected, for a skipped status, or when no group status exists.
            bool retVal = false;
            if (this.OriginalGroupInformationAndStatus != null && this.OriginalGroupInformationAndStatus.GroupStatus != null)
            {
                if (this.OriginalGroupInformationAndStatus.GroupStatus != Pain002Feedback.StatusCode.Undefined &&
                    this.OriginalGroupInformationAndStatus.GroupStatus != Pain002Feedback.StatusCode.AcceptedOnlyPartially)
                {
                    Pain002Feedback.StatusCode? status = this.OriginalGroupInformationAndStatus.GroupStatus;
                    // Merges the texts of all group-level reason entries into one string.
                    string allStatusText = Pain002StatusReasonInformation.GetAllStatusText(this.OriginalGroupInformationAndStatus.ListStatusReasonInformation);

                    DateTime? messageCreationDateTime = null;
                    if (GroupHeader != null)
                    {
                        // Without a group header the feedback gets a null creation time.
                        messageCreationDateTime = GroupHeader.CreationDateTime;
                    }

                    // pain.001
                    SetStatusToPayments(this.OriginalGroupInformationAndStatus.OriginalMessageIdentification, null, status, allStatusText, null, messageCreationDateTime, ref listPain0018Feedback, pain001);

                    retVal = true;

                    if (this.OriginalGroupInformationAndStatus.GroupStatus == Pain002Feedback.StatusCode.Rejected)
                    {
                        retVal = false;
                    }
                }
            }
            return retVal;
        }


        private void CheckPaymentInformationAndStatus(ref List<Pain002Feedback> listPain0018Feedback, object pain001)
        {
            // All payment and transaction feedback from this report shares the report's creation
            // time taken from the group header.
            DateTime? messageCreationDateTime = null;
            if (GroupHeader != null)
            {
                messageCreationDateTime = GroupHeader.CreationDateTime;
            }

            if (this.ListOriginalPaymentInformationAndStatus != null && this.ListOriginalPaymentInformationAndStatus.Count > 0)
            {
                foreach (Pain002OriginalPaymentInformationAndStatus pain002OriginalPaymentInformationAndStatus in this.ListOriginalPaymentInformationAndStatus)
                {
                    // A block without a status still has its transactions checked below.
                    if (pain002OriginalPaymentInformationAndStatus.PaymentInformationStatus != null)
                    {
                        // Only AcceptedOnlyPartially is skipped here. Unlike the group level,
                        // Undefined is passed on.
                        if (pain002OriginalPaymentInformationAndStatus.PaymentInformationStatus != Pain002Feedback.StatusCode.AcceptedOnlyPartially)
                        {
                            string allStatusText = Pain002StatusReasonInformation.GetAllStatusText(pain002OriginalPaymentInformationAndStatus.ListStatusReasonInformation);

                            // pain.001
                            SetStatusToPayments(this.OriginalGroupInformationAndStatus.OriginalMessageIdentification,
                                pain002OriginalPaymentInformationAndStatus.OriginalPaymentInformationIdentification,
                                pain002OriginalPaymentInformationAndStatus.PaymentInformationStatus, allStatusText, null, messageCreationDateTime, ref listPain0018Feedback, pain001);
                        }
                    }
                    // Runs after the block status, so a transaction status overwrites the block
                    // status for the same transaction.
                    CheckTransactionInformationAndStatus(messageCreationDateTime, pain002OriginalPaymentInformationAndStatus.ListTransactionInformationAndStatus, ref listPain0018Feedback, pain001);
                }
            }
        }

        /// <summary>
        /// Transaction entries are applied directly by their ids without looking them up in the
        /// original file, so an id absent from that file still gets a feedback entry.
        /// </summary>
        private void CheckTransactionInformationAndStatus(DateTime? messageCreationDateTime,
            List<Pain002TransactionInformationAndStatus> listTransactionInformationAndStatus, ref List<Pain002Feedback> listPain0018Feedback, object pain001)
        {
            if (listTransactionInformationAndStatus != null && listTransactionInformationAndStatus.Count > 0)
            {
                foreach (var pain002TransactionInformationAndStatus in listTransactionInformationAndStatus)
                {
                    if (pain002TransactionInformationAndStatus.TransactionStatus != null)
                    {
                        if (pain002TransactionInformationAndStatus.TransactionStatus != Pain002Feedback.StatusCode.AcceptedOnlyPartially)
                        {
                            string allStatusText = Pain002StatusReasonInformation.GetAllStatusText(pain002TransactionInformationAndStatus.ListStatusReasonInformation);

                            // Both ids are required because feedback entries are matched on the
                            // pair. Entries with only one id are kept by
                            // GetPaymentTransactionInformation but produce no feedback here.
                            if (!string.IsNullOrEmpty(pain002TransactionInformationAndStatus.OriginalInstructionIdentification) && !string.IsNullOrEmpty(pain002TransactionInformationAndStatus.OriginalEndToEndIdentification))
                            {
                                SetStatusToPayment(pain002TransactionInformationAndStatus.OriginalInstructionIdentification,
                                    pain002TransactionInformationAndStatus.OriginalEndToEndIdentification,
                                    pain002TransactionInformationAndStatus.TransactionStatus, allStatusText,
                                    pain002TransactionInformationAndStatus.OriginalTransactionReference != null ? pain002TransactionInformationAndStatus.OriginalTransactionReference.ToString() : null, messageCreationDateTime, ref listPain0018Feedback);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets status to pain.001 payment element
        /// </summary>
        private void SetStatusToPayments(string originalMessageIdentification, string originalPaymentInformationIdentification,
            Pain002Feedback.StatusCode? status, string statusReasonText, string originalTransactionReference, DateTime? messageCreationDateTime, ref List<Pain002Feedback> listPain0018Feedback, object pain001)
        {
            // Nothing happens unless the original file has the expected type and its GrpHdr MsgId
            // exactly equals the report's original message id. A report for a different file
            // therefore leaves the list untouched.
            if (pain001 is Document && ((Document)pain001).CstmrCdtTrfInitn != null &&
                ((Document)pain001).CstmrCdtTrfInitn.GrpHdr != null &&
                ((Document)pain001).CstmrCdtTrfInitn.GrpHdr.MsgId == originalMessageIdentification)
            {
                if (((Document)pain001).CstmrCdtTrfInitn.PmtInf != null)
                {
                    foreach (PaymentInstructionInformation3CH item in ((Document)pain001).CstmrCdtTrfInitn.PmtInf)
                    {
                        // A null block id, as passed from the group level, selects every block;
                        // otherwise only the block with that exact PmtInfId is used.
                        if (item.PmtInfId == originalPaymentInformationIdentification || originalPaymentInformationIdentification == null)
                        {
                            if (item.CdtTrfTxInf != null)
                            {
                                foreach (CreditTransferTransactionInformation10CH creditTransactionInformation in item.CdtTrfTxInf)
                                {
                                    // Transactions without PmtId are skipped because they have no
                                    // ids to key the feedback.
                                    if (creditTransactionInformation.PmtId != null)
                                    {
                                        SetStatusToPayment(creditTransactionInformation.PmtId.InstrId, creditTransactionInformation.PmtId.EndToEndId, status, statusReasonText, originalTransactionReference, messageCreationDateTime, ref listPain0018Feedback);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (pain001 is ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008 && ((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn != null &&
                ((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn.GrpHdr != null &&
                ((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn.GrpHdr.MsgId == originalMessageIdentification)
            {
                // The direct-debit branch mirrors the credit-transfer branch, walking
                // CstmrDrctDbtInitn and DrctDbtTxInf instead.
                if (((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn.PmtInf != null)
                {
                    foreach (PaymentInstructionInformation4 item in ((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn.PmtInf)
                    {
                        if (item.PmtInfId == originalPaymentInformationIdentification || originalPaymentInformationIdentification == null)
                        {
                            if (item.DrctDbtTxInf != null)
                            {
                                foreach (DirectDebitTransactionInformation9 creditTransactionInformation in item.DrctDbtTxInf)
                                {
                                    if (creditTransactionInformation.PmtId != null)
                                    {
                                        SetStatusToPayment(creditTransactionInformation.PmtId.InstrId, creditTransactionInformation.PmtId.EndToEndId, status, statusReasonText, originalTransactionReference, messageCreationDateTime, ref listPain0018Feedback);
                                        // Each matched direct debit is also reported to an
                                        // external status call with the current mandator path, the
                                        // four ids, the status as text, the creation time and the
                                        // reason text. Credit transfers get no such call.
                                        ZalroRix.Shared.PayMaker32Interface.WinFaktura.WinFakturaSetPain008Status(ZalroRix.Shared.Core.UserContext.Instance.CurrentMandatorPath, originalMessageIdentification, item.PmtInfId, creditTransactionInformation.PmtId.InstrId, creditTransactionInformation.PmtId.EndToEndId, status.ToString(), messageCreationDateTime, statusReasonText);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set state accepted to all payment with no state of payment ok for XFin etc.!
        /// </summary>
        /// <param name="listPain0018Feedback"></param>
        private void UpdatwelleTroWithNoState(ref List<Pain002Feedback> listPain0018Feedback, object pain001)
        {
            // Gives every transaction of the matching original file that has no feedback yet the
            // status Accepted, with no reason text and the creation time of the first list entry.
            // Presence is tested by end-to-end id alone, so a transaction is skipped if its
            // end-to-end id is already listed, even with a different instruction id.
            if (pain001 is Document && ((Document)pain001).CstmrCdtTrfInitn != null &&
                ((Document)pain001).CstmrCdtTrfInitn.GrpHdr != null &&
                ((Document)pain001).CstmrCdtTrfInitn.GrpHdr.MsgId == this.OriginalGroupInformationAndStatus.OriginalMessageIdentification)
            {
                if (((Document)pain001).CstmrCdtTrfInitn.PmtInf != null)
                {
                    foreach (PaymentInstructionInformation3CH paymentInstructionInformation in ((Document)pain001).CstmrCdtTrfInitn.PmtInf)
                    {
                        if (paymentInstructionInformation.CdtTrfTxInf != null)
                        {
                            foreach (var creditTransferTransactionInformation in paymentInstructionInformation.CdtTrfTxInf)
                            {
                                if (creditTransferTransactionInformation.PmtId != null && !listPain0018Feedback.Exists(x => x.OriginalEndToEndIdentification == creditTransferTransactionInformation.PmtId.EndToEndId))
                                {
                                    SetStatusToPayment(creditTransferTransactionInformation.PmtId.InstrId, creditTransferTransactionInformation.PmtId.EndToEndId,
                                        Pain002Feedback.StatusCode.Accepted, null, null, listPain0018Feedback[0].MessageCreationDateTime, ref listPain0018Feedback);
                                }
                            }
                        }
                    }
                }
            }
            else if (pain001 is ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008 && ((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn != null &&
                ((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn.GrpHdr != null &&
                ((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn.GrpHdr.MsgId == this.OriginalGroupInformationAndStatus.OriginalMessageIdentification)
            {
                if (((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn.PmtInf != null)
                {
                    foreach (PaymentInstructionInformation4 paymentInstructionInformation in ((ZalroRix.PaymentComponents.PCPayments.Classes.Pain008.Document_CH_pain008)pain001).CstmrDrctDbtInitn.PmtInf)
                    {
                        if (paymentInstructionInformation.DrctDbtTxInf != null)
                        {
                            foreach (var directDebitTransactionInformation in paymentInstructionInformation.DrctDbtTxInf)
                            {
                                if (directDebitTransactionInformation.PmtId != null && !listPain0018Feedback.Exists(x => x.OriginalEndToEndIdentification == directDebitTransactionInformation.PmtId.EndToEndId))
                                {
                                    SetStatusToPayment(directDebitTransactionInformation.PmtId.InstrId, directDebitTransactionInformation.PmtId.EndToEndId,
                                        Pain002Feedback.StatusCode.Accepted, null, null, listPain0018Feedback[0].MessageCreationDateTime, ref listPain0018Feedback);
                                    // Same external status call as in SetStatusToPayments, here
                                    // with Accepted as text and a null reason.
                                    ZalroRix.Shared.PayMaker32Interface.WinFaktura.WinFakturaSetPain008Status(ZalroRix.Shared.Core.UserContext.Instance.CurrentMandatorPath, this.OriginalGroupInformationAndStatus.OriginalMessageIdentification, paymentInstructionInformation.PmtInfId, directDebitTransactionInformation.PmtId.InstrId, directDebitTransactionInformation.PmtId.EndToEndId, Pain002Feedback.StatusCode.Accepted.ToString(), listPain0018Feedback[0].MessageCreationDateTime, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets /updates status to pain.001 payment element
        /// </summary>
        private void SetStatusToPayment(string instructionIdentification, string endToEndIdentification, Pain002Feedback.StatusCode? status, string statusReasonText, string originalTransactionReference,
            DateTime? messageCreationDateTime, ref List<Pain002Feedback> listPain0018Feedback)
        {
            // The new entry is always built, but it is only added when no entry with the same
            // instruction and end-to-end id pair exists.
            Pain002Feedback pain002Feedback = new Pain002Feedback(instructionIdentification, endToEndIdentification, status, statusReasonText, originalTransactionReference, messageCreationDateTime);

            if (listPain0018Feedback == null)
            {
                listPain0018Feedback = new List<Pain002Feedback>();
            }

            bool isSet = false;
            // Linear search in which the first match is updated and the loop stops. Since entries
            // are added only here, the list holds at most one entry per id pair.
            foreach (Pain002Feedback feedback in listPain0018Feedback)
            {
                if (pain002Feedback.OriginalInstructionIdentification == feedback.OriginalInstructionIdentification
                    && pain002Feedback.OriginalEndToEndIdentification == feedback.OriginalEndToEndIdentification)
                {
                    // A null status keeps the earlier one, but the reason text is updated either
                    // way. The existing entry's creation time and transaction reference stay
                    // unchanged.
                    if (status != null)
                    {
                        feedback.Status = status;
                    }
                    feedback.UpdateReasonText(statusReasonText);
                    isSet = true;
                    break;
                }
            }

            if (!isSet)
            {
                listPain0018Feedback.Add(pain002Feedback);
            }
        }

        /// <summary>
        /// Receives the parsed blocks from the reader and maps them onto the fields of the Pain002
        /// instance it was given.
        /// </summary>
        private class ImportPain002Handler : IPaymentReportCallbacks
        {
            private Pain002 pain002;

            public ImportPain002Handler(Pain002 pain002)
            {
                this.pain002 = pain002;
            }

            /// <summary>
            /// Group header: the creation time comes from the document, and the message id comes
            /// from deserializing the document identifier. The initiating party is the name, else
            /// the BIC or BEI, else the first other id of an organization identification.
            /// </summary>
            public void Document(PaymentReportDocument d, byte[] data)
            {
                // Group Header Block
                pain002.GroupHeader = new Pain002GroupHeader();
                pain002.GroupHeader.CreationDateTime = d.CreatedAt;
                IdentifierPainDocument docElement = new IdentifierPainDocument();
                docElement.Deserialize(d.Identifier);
                pain002.GroupHeader.MessageIdentification = docElement.MsgId;
                if (d.Initiator != null)
                {
                    // GetType() compares exact types, so only an id of exactly
                    // OrganizationIdentification is used as the fallback here.
                    if (!d.Initiator.Name.IsNullOrWhiteSpace())
                        pain002.GroupHeader.InitiatingParty = d.Initiator.Name;
                    else if (d.Initiator.Id != null && d.Initiator.Id.GetType() == typeof(OrganizationIdentification))
                    {
                        OrganizationIdentification orgId = d.Initiator.Id as OrganizationIdentification;
                        if (!orgId.BicOrBei.IsNullOrWhiteSpace())
                            pain002.GroupHeader.InitiatingParty = orgId.BicOrBei;
                        else if (orgId.Other != null && orgId.Other.Any())
                            pain002.GroupHeader.InitiatingParty = orgId.Other.First().Id;
                    }
                }
            }

            /// <summary>
            /// Each call replaces the previous group block. The raw group status is mapped through
            /// Pain002Feedback.GetStatus.
            /// </summary>
            public void Group(PaymentGroupReport g, byte[] data)
            {
                // Original Group Information and Status Block
                pain002.OriginalGroupInformationAndStatus = new Pain002OriginalGroupInformationAndStatus()
                {
                    OriginalMessageIdentification = g.MessageIdentification,
                    OriginalMessageNameIdentification = g.MessageNameIdentification,
                    OriginalCreationDateTime = g.CreatedAt,
                    GroupStatus = Pain002Feedback.GetStatus(g.GroupStatus),
                    ListStatusReasonInformation = GetStatusReasonInformation(g.StatusReasonInformations)
                };
            }

            /// <summary>
            /// Appends one block per call and creates the list on first use.
            /// </summary>
            public void Payment(PaymentReport p, byte[] data)
            {
                // Original Payment Information and Status Block
                if (pain002.ListOriginalPaymentInformationAndStatus == null)
                {
                    pain002.ListOriginalPaymentInformationAndStatus = new List<Pain002OriginalPaymentInformationAndStatus>();
                }
                Pain002OriginalPaymentInformationAndStatus pain002OriginalPaymentInformationAndStatus = new Pain002OriginalPaymentInformationAndStatus()
                {
                    OriginalPaymentInformationIdentification = p.PaymentInformationId,
                    PaymentInformationStatus = Pain002Feedback.GetStatus(p.PaymentStatus),
                    ListStatusReasonInformation = GetStatusReasonInformation(p.StatusReasonInformations),
                    ListTransactionInformationAndStatus = GetPaymentTransactionInformation(p.TransactionInformations)
                };
                pain002.ListOriginalPaymentInformationAndStatus.Add(pain002OriginalPaymentInformationAndStatus);
            }

            /// <summary>
            /// Returns null for a null or empty list, otherwise one entry per return info in the
            /// same order.
            /// </summary>
            private List<Pain002StatusReasonInformation> GetStatusReasonInformation(List<ReturnInformation> rtnInfos)
            {
                if (rtnInfos == null || !rtnInfos.Any())
                    return null;
                List<Pain002StatusReasonInformation> statusReasonInformations = new List<Pain002StatusReasonInformation>();
                foreach (ReturnInformation returnInfo in rtnInfos)
                {
                    Pain002StatusReasonInformation reasonInfo = new Pain002StatusReasonInformation();
                    // A non-proprietary reason is stored as its enum name followed by its
                    // description in parentheses, in the form "Name (Description)". Proprietary
                    // stores the free reason text instead.
                    if (returnInfo.ReturnReason != Enums.StatusReasonCode.Proprietary)  // Proprietary reason
                        reasonInfo.Code = string.Format("{0} ({1})", returnInfo.ReturnReason.ToString(), returnInfo.ReturnReason.GetEnumDescription());
                    else
                        reasonInfo.Proprietary = returnInfo.ReasonText;
                    reasonInfo.ListAdditionalInformation = returnInfo.AdditionalInfo;
                    if (returnInfo.ReturnOriginator != null)
                    {
                        // Originator precedence is name, then organization BIC or BEI, then the
                        // first other id of an organization or private identification.
                        if (!returnInfo.ReturnOriginator.Name.IsNullOrWhiteSpace())
                            reasonInfo.Originator = returnInfo.ReturnOriginator.Name;
                        else if (returnInfo.ReturnOriginator.Id != null)
                        {
                            if (returnInfo.ReturnOriginator.Id.GetType() == typeof(OrganizationIdentification))
                            {
                                OrganizationIdentification orgId = returnInfo.ReturnOriginator.Id as OrganizationIdentification;
                                if (!orgId.BicOrBei.IsNullOrWhiteSpace())
                                    reasonInfo.Originator = orgId.BicOrBei;
                                else if (orgId.Other != null && orgId.Other.Any())
                                    reasonInfo.Originator = orgId.Other.First().Id;
                            }
                            else if (returnInfo.ReturnOriginator.Id.GetType() == typeof(PrivateIdentification))
                            {
                                PrivateIdentification prvIdent = returnInfo.ReturnOriginator.Id as PrivateIdentification;
                                if (prvIdent.Other != null && prvIdent.Other.Any())
                                    reasonInfo.Originator = prvIdent.Other.First().Id;
                            }
                        }
                    }
                    statusReasonInformations.Add(reasonInfo);
                }
                return statusReasonInformations;
            }

            /// <summary>
            /// Keeps only transactions with an end-to-end id or an instruction id. The list is
            /// created lazily, so null is returned both for empty input and when every entry lacks
            /// both ids.
            /// </summary>
            private List<Pain002TransactionInformationAndStatus> GetPaymentTransactionInformation(List<PaymentTransactionInformation> trxInfos)
            {
                if (trxInfos == null || !trxInfos.Any())
                    return null;

                List<Pain002TransactionInformationAndStatus> transactionInfoList = null;

                foreach (var transactionInfo in trxInfos)
                {
                    if (!string.IsNullOrEmpty(transactionInfo.EndToEndId) || !string.IsNullOrEmpty(transactionInfo.InstructionId))
                    {
                        if (transactionInfoList == null)
                        {
                            transactionInfoList = new List<Pain002TransactionInformationAndStatus>();
                        }

                        transactionInfoList.Add(new Pain002TransactionInformationAndStatus()
                        {
                            OriginalInstructionIdentification = transactionInfo.InstructionId,
                            OriginalEndToEndIdentification = transactionInfo.EndToEndId,
                            TransactionStatus = Pain002Feedback.GetStatus(transactionInfo.TransactionStatus),
                            ListStatusReasonInformation = GetStatusReasonInformation(transactionInfo.StatusReasonInformations),
                            OriginalTransactionReference = GetTransactionReference(transactionInfo.TransactionReference)
                        });
                    }
                }
                return transactionInfoList;
            }

            /// <summary>
            /// Null in gives null out. Amount and currency come from the instructed amount, falling
            /// back to the equivalent amount; with neither they stay unset.
            /// </summary>
            private Pain002OriginalTransactionReference GetTransactionReference(TransactionReferenceReport trxReport)
            {
                if (trxReport == null)
                    return null;
                Pain002OriginalTransactionReference origTrxRef = new Pain002OriginalTransactionReference();
                if (trxReport.InstructedAmount != null)
                {
                    origTrxRef.Amount = trxReport.InstructedAmount.Amount;
                    origTrxRef.Currency = trxReport.InstructedAmount.Currency;
                }
                else if (trxReport.EquivalentAmount != null)
                {
                    origTrxRef.Amount = trxReport.EquivalentAmount.Amount;
                    origTrxRef.Currency = trxReport.EquivalentAmount.Currency;
                }
                origTrxRef.InterbankSettlementDate = trxReport.InterbankSettlementDate;
                origTrxRef.RequestedCollectionDate = trxReport.RequestedCollectionDate;
                origTrxRef.RequestedExecutionDate = trxReport.RequestedExecutionDate;
                // Accounts are copied only as non-blank IBANs; otherwise they stay unset.
                if (trxReport.DebtorAccount != null && !trxReport.DebtorAccount.IBAN.IsNullOrWhiteSpace())
                    origTrxRef.DebtorAccount = trxReport.DebtorAccount.IBAN;
                if (trxReport.CreditorAccount != null && !trxReport.CreditorAccount.IBAN.IsNullOrWhiteSpace())
                    origTrxRef.CreditorAccount = trxReport.CreditorAccount.IBAN;
                return origTrxRef;
            }

            /// <summary>
            /// Record and both EndOfFile overloads implement IPaymentReportCallbacks but do
            /// nothing. All data arrives through Document, Group and Payment.
            /// </summary>
            public void Record(string record)
            {
                // do nothing
            }

            public void EndOfFile()
            {
                // do nothing
            }

            public void EndOfFile(List<Error> errorList = null)
            {
                // do nothing
            }

        }
    }
}
