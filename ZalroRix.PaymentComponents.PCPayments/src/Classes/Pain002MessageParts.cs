/*
 * Turns the XML of an ISO 20022 pain.002 payment status report into plain data objects. Each class
 * has a static factory that takes the caller's XmlNamespaceManager and a node or node list. The
 * factory reads child element text by relative XPath through XmlFunctions.GetSingleNodeText and
 * builds the object from it. Payment information entries call the transaction factory, which calls
 * the original transaction reference factory, and every status level calls
 * Pain002StatusReasonInformation.GetListStatusReasonInformation, so the data nests in the same way
 * as the XML. Factories return null rather than throwing when the node is null or a required id is
 * missing, and list factories return null instead of an empty list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.Database;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
   /// <summary>
   /// Holds the message id, creation time and initiating party of a group header node. Only
   /// GetGroupHeader fills it from XML; the constructors just copy values.
   /// </summary>
   internal class Pain002GroupHeader {
      public string MessageIdentification;
      public DateTime? CreationDateTime;
      public string InitiatingParty;

      #region Xml paths
      /// <summary>
      /// All paths are relative to the node handed in. The "sellaza" prefix must be registered in
      /// the caller's namespace manager, because SelectSingleNode throws an XPathException for a
      /// prefix it does not know.
      /// </summary>
      private const string XPathMsgId = "sellaza:MsgId";
      private const string XPathCreDtTm = "sellaza:CreDtTm";
      private const string XPathInitgPty = "sellaza:InitgPty";
      /// <summary>
      /// Nm and the two Id paths are resolved against the InitgPty node, not against the group
      /// header itself.
      /// </summary>
      private const string XPathNm = "sellaza:Nm";
      private const string XPathBICOrBEI = "sellaza:Id/sellaza:OrgId/sellaza:BICOrBEI";
      private const string XPathId = "sellaza:Id/sellaza:OrgId/sellaza:Othr/sellaza:Id";
      #endregion

      internal Pain002GroupHeader() { }
      internal Pain002GroupHeader(string messageIdentification, DateTime? creationDateTime, string initiatingParty) {
         this.MessageIdentification = messageIdentification;  
         this.CreationDateTime = creationDateTime;
         this.InitiatingParty = initiatingParty;
      }

      /// <summary>
      /// Returns null when the node is null or when MsgId or CreDtTm reads as null. The check is
      /// for null only, so text that GetGroupHeaderInfos would reject as empty still produces a
      /// header here.
      /// </summary>
      internal static Pain002GroupHeader GetGroupHeader(XmlNamespaceManager xmlNamespaceManager, XmlNode xmlNodeGrpHdr) {
         Pain002GroupHeader result = null;
         if (xmlNodeGrpHdr != null) {
            string messageIdentification = XmlFunctions.GetSingleNodeText(xmlNodeGrpHdr, xmlNamespaceManager, XPathMsgId);
            string creationDateTime = XmlFunctions.GetSingleNodeText(xmlNodeGrpHdr, xmlNamespaceManager, XPathCreDtTm);
            // This node is null when InitgPty is absent, and it is passed on to GetInitiatingParty
            // as it is.
            XmlNode xmlNodeInitgPty = xmlNodeGrpHdr.SelectSingleNode(XPathInitgPty, xmlNamespaceManager);
            string initiatingParty = Pain002GroupHeader.GetInitiatingParty(xmlNamespaceManager, xmlNodeInitgPty);
            // Only the id and creation time are required. A header without any initiating party is
            // still built, with InitiatingParty set to null.
            if (messageIdentification != null && creationDateTime != null) {
               result = new Pain002GroupHeader(messageIdentification,
                                               XmlFunctions.GetXmlDateTime(creationDateTime),
                                               initiatingParty);
            }
         }
         return result;
      }

      /// <summary>
      /// A lighter check that reads only MsgId. It returns true only for non-empty text, and the
      /// out value stays null when the node is null.
      /// </summary>
      internal static bool GetGroupHeaderInfos(XmlNamespaceManager xmlNamespaceManager, 
                                               XmlNode xmlNodeGrpHdr, 
                                               out string messageIdentification) {
         messageIdentification = null;
         if (xmlNodeGrpHdr != null) {
            messageIdentification = XmlFunctions.GetSingleNodeText(xmlNodeGrpHdr, xmlNamespaceManager, XPathMsgId);
         }
         return !String.IsNullOrEmpty(messageIdentification);
      }

      /// <summary>
      /// Returns the first non-empty value of the party name, then BICOrBEI, then Othr/Id, or null
      /// if all three are empty. For example, a party with no Nm but a BICOrBEI returns the BIC,
      /// and Othr/Id is read only when both are empty. Despite its name, the parameter receives the
      /// InitgPty node.
      /// </summary>
      private static string GetInitiatingParty(XmlNamespaceManager xmlNamespaceManager, XmlNode xmlNodeGrpHdr) {
         string initiatingParty = null;
         // initiatingParty is still null at this point, so the name lookup always runs. The two
         // checks after it make each further path a fallback for the one before.
         if (String.IsNullOrEmpty(initiatingParty)) {
            initiatingParty = XmlFunctions.GetSingleNodeText(xmlNodeGrpHdr, xmlNamespaceManager, XPathNm);
         }
         if (String.IsNullOrEmpty(initiatingParty)) {
            initiatingParty = XmlFunctions.GetSingleNodeText(xmlNodeGrpHdr, xmlNamespaceManager, XPathBICOrBEI);
         }
         if (String.IsNullOrEmpty(initiatingParty)) {
            initiatingParty = XmlFunctions.GetSingleNodeText(xmlNodeGrpHdr, xmlNamespaceManager, XPathId);
         }
         return initiatingParty;
      }
   }

   /// <summary>
   /// Status data for the original message as a whole: its ids, creation time, group status and any
   /// status reasons.
   /// </summary>
   internal class Pain002OriginalGroupInformationAndStatus {
      public string OriginalMessageIdentification;
      public string OriginalMessageNameIdentification;
      public DateTime? OriginalCreationDateTime;
      public Pain002Feedback.StatusCode? GroupStatus;
      public List<Pain002StatusReasonInformation> ListStatusReasonInformation;

      #region Xml paths
      /// <summary>
      /// Relative to the OrgnlGrpInfAndSts node passed to the factory.
      /// </summary>
      private const string XPathOrgnlMsgId = "sellaza:OrgnlMsgId";
      private const string XPathOrgnlMsgNmId = "sellaza:OrgnlMsgNmId";
      private const string XPathOrgnlCreDtTm = "sellaza:OrgnlCreDtTm";
      private const string XPathGrpSts = "sellaza:GrpSts";
      private const string XPathStsRsnInf = "sellaza:StsRsnInf";
      #endregion

      public Pain002OriginalGroupInformationAndStatus() { }
      internal Pain002OriginalGroupInformationAndStatus(string originalMessageIdentification, 
                                                        string originalMessageNameIdentification, 
                                                        DateTime? originalCreationDateTime, 
                                                        Pain002Feedback.StatusCode? groupStatus,
                                                        List<Pain002StatusReasonInformation> listStatusReasonInformation) {
         this.OriginalMessageIdentification = originalMessageIdentification;
         this.OriginalMessageNameIdentification = originalMessageNameIdentification;
         this.OriginalCreationDateTime = originalCreationDateTime;
         this.GroupStatus = groupStatus;
         this.ListStatusReasonInformation = listStatusReasonInformation;
      }

      /// <summary>
      /// Needs both OrgnlMsgId and OrgnlMsgNmId to be non-null, and otherwise returns null.
      /// OrgnlCreDtTm and GrpSts may be missing; their text, possibly null, goes unchanged to
      /// GetXmlDateTime and Pain002Feedback.GetStatus.
      /// </summary>
      internal static Pain002OriginalGroupInformationAndStatus GetOriginalGroupInformationAndStatus(XmlNamespaceManager xmlNamespaceManager, XmlNode xmlNodeOrgnlGrpInfAndSts) {
         Pain002OriginalGroupInformationAndStatus result = null;
         if (xmlNodeOrgnlGrpInfAndSts != null) {
            string originalMessageIdentification = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlGrpInfAndSts, xmlNamespaceManager, XPathOrgnlMsgId);
            string originalMessageNameIdentification = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlGrpInfAndSts, xmlNamespaceManager, XPathOrgnlMsgNmId);
            string originalCreationDateTime = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlGrpInfAndSts, xmlNamespaceManager, XPathOrgnlCreDtTm);
            string groupStatus = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlGrpInfAndSts, xmlNamespaceManager, XPathGrpSts);
            // The StsRsnInf nodes are selected before the id check, but they become objects only
            // when the record is actually built.
            XmlNodeList xmlNodeListStsRsnInf = xmlNodeOrgnlGrpInfAndSts.SelectNodes(XPathStsRsnInf, xmlNamespaceManager);
            if (originalMessageIdentification != null && originalMessageNameIdentification != null) {
               List<Pain002StatusReasonInformation> listStatusReasonInformation = Pain002StatusReasonInformation.GetListStatusReasonInformation(xmlNamespaceManager, xmlNodeListStsRsnInf);
               result = new Pain002OriginalGroupInformationAndStatus(originalMessageIdentification,
                                                                     originalMessageNameIdentification,
                                                                     XmlFunctions.GetXmlDateTime(originalCreationDateTime),
                                                                     Pain002Feedback.GetStatus(groupStatus),
                                                                     listStatusReasonInformation);
            }
         }
         return result;
      }

      /// <summary>
      /// Reads only OrgnlMsgId. It returns true only for non-empty text, and the out value is null
      /// when the node is null.
      /// </summary>
      internal static bool GetOriginalGroupInformationAndStatusInfos(XmlNamespaceManager xmlNamespaceManager,
                                                                     XmlNode xmlNodeOrgnlGrpInfAndSts,
                                                                     out string originalMessageIdentification) {
         originalMessageIdentification = null;
         if (xmlNodeOrgnlGrpInfAndSts != null) {
            originalMessageIdentification = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlGrpInfAndSts, xmlNamespaceManager, XPathOrgnlMsgId);
         }
         return !String.IsNullOrEmpty(originalMessageIdentification);
      }
   }

   /// <summary>
   /// One OrgnlPmtInfAndSts block: its id, batch level status and reasons, and the per-transaction
   /// results found inside it.
   /// </summary>
   internal class Pain002OriginalPaymentInformationAndStatus {
      public string OriginalPaymentInformationIdentification;
      public Pain002Feedback.StatusCode? PaymentInformationStatus;
      public List<Pain002StatusReasonInformation> ListStatusReasonInformation;
      public List<Pain002TransactionInformationAndStatus> ListTransactionInformationAndStatus;

      #region Xml paths
      private const string XPathOrgnlPmtInfId = "sellaza:OrgnlPmtInfId";
      private const string XPathPmtInfSts = "sellaza:PmtInfSts";
      private const string XPathStsRsnInf = "sellaza:StsRsnInf";
      private const string XPathTxInfAndSts = "sellaza:TxInfAndSts";
      #endregion

      public Pain002OriginalPaymentInformationAndStatus() { }
      internal Pain002OriginalPaymentInformationAndStatus(string originalPaymentInformationIdentification,
                                                          Pain002Feedback.StatusCode? paymentInformationStatus,
                                                          List<Pain002StatusReasonInformation> listStatusReasonInformation,
                                                          List<Pain002TransactionInformationAndStatus> listTransactionInformationAndStatus) {
         this.OriginalPaymentInformationIdentification = originalPaymentInformationIdentification;
         this.PaymentInformationStatus = paymentInformationStatus;
         this.ListStatusReasonInformation = listStatusReasonInformation;
         this.ListTransactionInformationAndStatus = listTransactionInformationAndStatus;
      }

      /// <summary>
      /// Entries without an OrgnlPmtInfId are skipped and the others keep document order. For
      /// example, three nodes where the middle one lacks the id give a list of two. Zero nodes, or
      /// nodes that all lack the id, give null, so callers must check for null before iterating.
      /// </summary>
      internal static List<Pain002OriginalPaymentInformationAndStatus> GetListOriginalPaymentInformationAndStatus(XmlNamespaceManager xmlNamespaceManager, XmlNodeList xmlNodeListOrgnlPmtInfAndSts) {
         List<Pain002OriginalPaymentInformationAndStatus> result = null;
         if (xmlNodeListOrgnlPmtInfAndSts != null) {
            foreach (XmlNode xmlNodeOrgnlPmtInfAndSts in xmlNodeListOrgnlPmtInfAndSts) {
               string originalPaymentInformationIdentification = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlPmtInfAndSts, xmlNamespaceManager, XPathOrgnlPmtInfId);
               string paymentInformationStatus = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlPmtInfAndSts, xmlNamespaceManager, XPathPmtInfSts);
               XmlNodeList xmlNodeListStsRsnInf = xmlNodeOrgnlPmtInfAndSts.SelectNodes(XPathStsRsnInf, xmlNamespaceManager);
               XmlNodeList xmlNodeListTxInfAndSts = xmlNodeOrgnlPmtInfAndSts.SelectNodes(XPathTxInfAndSts, xmlNamespaceManager);
               // The payment information id is the only required field. Status, reasons and
               // transactions may each be absent.
               if (originalPaymentInformationIdentification != null) {
                  List<Pain002StatusReasonInformation> listStatusReasonInformation = Pain002StatusReasonInformation.GetListStatusReasonInformation(xmlNamespaceManager, xmlNodeListStsRsnInf);
                  List<Pain002TransactionInformationAndStatus> listTransactionInformationAndStatus = Pain002TransactionInformationAndStatus.GetListTransactionInformationAndStatus(xmlNamespaceManager, xmlNodeListTxInfAndSts);
                  Pain002OriginalPaymentInformationAndStatus originalPaymentInformationAndStatus = 
                     new Pain002OriginalPaymentInformationAndStatus(originalPaymentInformationIdentification,
                                                                    Pain002Feedback.GetStatus(paymentInformationStatus),
                                                                    listStatusReasonInformation,
                                                                    listTransactionInformationAndStatus);
                  // The list is created only when the first entry is added, which is why the
                  // method returns null rather than an empty list when nothing qualifies.
                  if (result == null) {
                     result = new List<Pain002OriginalPaymentInformationAndStatus>();
                  }
                  result.Add(originalPaymentInformationAndStatus);
               }
            }
         }
         return result;
      }
   }

   /// <summary>
   /// The original transaction data echoed back in OrgnlTxRef. The constructor converts the amount
   /// and dates from text, and ToString builds a one-line summary from them.
   /// </summary>
   internal class Pain002OriginalTransactionReference {
      /// <summary>
      /// Kept as raw element text, unlike Amount, and printed without a label in ToString.
      /// </summary>
      public string InterbankSettlementAmount;
      public decimal? Amount;
      public string Currency;
      public DateTime? InterbankSettlementDate;
      public DateTime? RequestedCollectionDate;
      public DateTime? RequestedExecutionDate;
      public string DebtorAccount;
      public string CreditorAccount;

      #region Xml paths
      private const string XPathInterbankSettlementAmount = "sellaza:IntrBkSttlmAmt";
      private const string XPathAmount_InstructedAmount = "sellaza:Amt/sellaza:InstdAmt";
      private const string XPathAmount_EquivalentAmount_Amount = "sellaza:Amt/sellaza:EqvtAmt/sellaza:Amt";
      private const string XPathAmount_EquivalentAmount_CurrencyOfTransfer = "sellaza:Amt/sellaza:EqvtAmt/sellaza:CcyOfTrf";
      private const string XPathInterbankSettlementDate = "sellaza:IntrBkSttlmDt";
      private const string XPathRequestedCollectionDate = "sellaza:ReqdColltnDt";
      private const string XPathRequestedExecutionDate = "sellaza:ReqdExctnDt";
      private const string XPathDebtorAccount_Iban = "sellaza:DbtrAcct/sellaza:Id/sellaza:IBAN";
      private const string XPathCreditorAccount_Iban = "sellaza:CdtrAcct/sellaza:Id/sellaza:IBAN";
      #endregion

      public Pain002OriginalTransactionReference() { }
      /// <summary>
      /// Takes raw element text and converts it. Bad amount or date text is logged and leaves that
      /// field null, so building the object does not fail on it.
      /// </summary>
      internal Pain002OriginalTransactionReference(string interbankSettlementAmount, 
         string amount, 
         string currency, 
         string interbankSettlementDate, 
         string requestedCollectionDate, 
         string requestedExecutionDate, 
         string debtorAccount, 
         string creditorAccount) {
         this.InterbankSettlementAmount = interbankSettlementAmount;
         this.Amount = GetAmount(amount);
         this.Currency = currency;
         this.InterbankSettlementDate = GetDateTime(interbankSettlementDate);
         this.RequestedCollectionDate = GetDateTime(requestedCollectionDate);
         this.RequestedExecutionDate = GetDateTime(requestedExecutionDate);
         this.DebtorAccount = debtorAccount;
         this.CreditorAccount = creditorAccount;
      }

      /// <summary>
      /// Returns null for null or empty text. Text that cannot be parsed is logged at Error level
      /// and also yields null. For example, "12.50" becomes 12.50m, while "abc" becomes null and
      /// adds a log entry.
      /// </summary>
      private decimal? GetAmount(string amountText) {
         decimal? resultAmount = null;
         if (!String.IsNullOrEmpty(amountText)) {
            try {
               // decimal.Parse uses the invariant culture, so "12.50" in the XML parses the same way
               // on a machine whose decimal separator is a comma.
               resultAmount = decimal.Parse(amountText, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) {
               resultAmount = null;
               string logText = String.Format("Unexpected amount format \"{0}\"", amountText);
               LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Net, logText, ex);
            }
         }
         return resultAmount;
      }

      /// <summary>
      /// DateTime.Parse is called without a culture here, so the current thread culture decides how
      /// day and month order in the text is read. A parse failure is logged at Error level and
      /// yields null.
      /// </summary>
      private DateTime? GetDateTime(string dateTimeText) {
         DateTime? resultAmountDateTime = null;
         if (!String.IsNullOrEmpty(dateTimeText)) {
            try {
               resultAmountDateTime = DateTime.Parse(dateTimeText);
            }
            catch (Exception ex) {
               resultAmountDateTime = null;
               string logText = String.Format("Unexpected datetime format \"{0}\"", dateTimeText);
               LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Net, logText, ex);
            }
         }
         return resultAmountDateTime;
  }

      /// <summary>
      /// Unlike the other factories, this one requires no field. Any non-null node yields an
      /// object, even if every element is missing and all fields end up null.
      /// </summary>
      internal static Pain002OriginalTransactionReference GetOriginalTransactionReference(XmlNamespaceManager xmlNamespaceManager, XmlNode xmlNodeOrgnlTxRef) {
         Pain002OriginalTransactionReference result = null;
         if (xmlNodeOrgnlTxRef != null) {
            string interbankSettlementAmount = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlTxRef, xmlNamespaceManager, XPathInterbankSettlementAmount);
            // InstdAmt is preferred. The equivalent amount is read only when InstdAmt is empty or
            // absent.
            string amount = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlTxRef, xmlNamespaceManager, XPathAmount_InstructedAmount);
            if (String.IsNullOrEmpty(amount)) {
               amount = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlTxRef, xmlNamespaceManager, XPathAmount_EquivalentAmount_Amount);
            }
            string currency = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlTxRef, xmlNamespaceManager, XPathAmount_EquivalentAmount_CurrencyOfTransfer);
            string interbankSettlementDate = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlTxRef, xmlNamespaceManager, XPathInterbankSettlementDate);
            string requestedCollectionDate = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlTxRef, xmlNamespaceManager, XPathRequestedCollectionDate);
            string requestedExecutionDate = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlTxRef, xmlNamespaceManager, XPathRequestedExecutionDate);
            string debtorAccount = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlTxRef, xmlNamespaceManager, XPathDebtorAccount_Iban);
            string creditorAccount = XmlFunctions.GetSingleNodeText(xmlNodeOrgnlTxRef, xmlNamespaceManager, XPathCreditorAccount_Iban);
            result =
                new Pain002OriginalTransactionReference(interbankSettlementAmount,
                                          amount,
                                          currency,
                                          interbankSettlementDate,
                                          requestedCollectionDate,
                                          requestedExecutionDate,
                                          debtorAccount,
                                          creditorAccount);
         }

         return result;
      }

      /// <summary>
      /// Builds "label: value" pieces separated by two spaces, skipping null or empty values;
      /// TrimEnd then removes the trailing spaces. For example, with only Amount 12.5 and
      /// DebtorAccount set, the result is the Pain.Amount label, ": 12.50", two spaces, then the
      /// Pain.DebitAccount label and the account. The three dates share the Pain.Date label, so the
      /// text alone does not tell which date is which.
      /// </summary>
      public override string ToString() {
         StringBuilder summaryText = new StringBuilder();
         // A null field name makes AddText write the value without any label.
         AddText(ref summaryText, null, InterbankSettlementAmount);
         AddText(ref summaryText, Pain.Amount, Amount);
         AddText(ref summaryText, Pain.Currency, Currency);
         AddText(ref summaryText, Pain.Date, InterbankSettlementDate);
         AddText(ref summaryText, Pain.Date, RequestedCollectionDate);
         AddText(ref summaryText, Pain.Date, RequestedExecutionDate);
         AddText(ref summaryText, Pain.DebitAccount, DebtorAccount);
         AddText(ref summaryText, Pain.CreditAccount, CreditorAccount);
         return summaryText.ToString().TrimEnd();
      }

      /// <summary>
      /// The base overload. The decimal and DateTime overloads format their value to text and then
      /// delegate here, so the skip rule for empty values applies to all of them.
      /// </summary>
      private void AddText(ref StringBuilder summaryText, string field, string value) {
         if (!String.IsNullOrEmpty(value)) {
            if (!String.IsNullOrEmpty(field)) {
               summaryText.Append(String.Format("{0}: ", field));
            }
            summaryText.Append(String.Format("{0}  ", value));
         }
      }

      private void AddText(ref StringBuilder summaryText, string field, decimal? value) {
         string addText = null;
         if (value != null) {
            // F2 rounds to two decimals, so 12.5 gives "12.50" and 3.456 gives "3.46". The
            // separator comes from the format provider returned by
            // Constants.GetNumberFormatDecimalPoint.
            addText = String.Format(Constants.GetNumberFormatDecimalPoint(), "{0:F2}", value);
         }
         this.AddText(ref summaryText, field, addText);
      }

      private void AddText(ref StringBuilder summaryText, string field, DateTime? value) {
         string addText = null;
         if (value != null) {
            // The time of day is dropped, and the date pattern follows the current culture.
            addText = value.Value.ToShortDateString();
         }
         this.AddText(ref summaryText, field, addText);
      }
   }

   /// <summary>
   /// One TxInfAndSts entry: the original instruction and end-to-end ids, the transaction status,
   /// the reasons and the echoed original transaction data.
   /// </summary>
   internal class Pain002TransactionInformationAndStatus {
      public string OriginalInstructionIdentification;
      public string OriginalEndToEndIdentification;
      public Pain002Feedback.StatusCode? TransactionStatus;
      public List<Pain002StatusReasonInformation> ListStatusReasonInformation;
      public Pain002OriginalTransactionReference OriginalTransactionReference;

      #region Xml paths
      private const string XPathOrgnlInstrId = "sellaza:OrgnlInstrId";
      private const string XPathOrgnlEndToEndId = "sellaza:OrgnlEndToEndId";
      private const string XPathTxSts = "sellaza:TxSts";
      private const string XPathStsRsnInf = "sellaza:StsRsnInf";
      private const string XPathOrgnlTxRef = "sellaza:OrgnlTxRef";
      #endregion

      public Pain002TransactionInformationAndStatus() { }
      internal Pain002TransactionInformationAndStatus(string originalInstructionIdentification,
                                                      string originalEndToEndIdentification,
                                                      Pain002Feedback.StatusCode? transactionStatus, 
                                                      List<Pain002StatusReasonInformation> listStatusReasonInformation,
                                                      Pain002OriginalTransactionReference originalTransactionReference) {
         this.OriginalInstructionIdentification = originalInstructionIdentification;
         this.OriginalEndToEndIdentification = originalEndToEndIdentification;
         this.TransactionStatus = transactionStatus;
         this.ListStatusReasonInformation = listStatusReasonInformation;
         this.OriginalTransactionReference = originalTransactionReference;
      }

      /// <summary>
      /// Every node yields an entry, even without any id, because nothing is required here. The
      /// result is null when the node list is null or empty; otherwise entries keep document order.
      /// </summary>
      internal static List<Pain002TransactionInformationAndStatus> GetListTransactionInformationAndStatus(XmlNamespaceManager xmlNamespaceManager, XmlNodeList listXmlNodeTxInfAndSts) {
         List<Pain002TransactionInformationAndStatus> result = null;
         if (listXmlNodeTxInfAndSts != null) {
            foreach (XmlNode xmlNodeTxInfAndSts in listXmlNodeTxInfAndSts) {
               string originalInstructionIdentification = XmlFunctions.GetSingleNodeText(xmlNodeTxInfAndSts, xmlNamespaceManager, XPathOrgnlInstrId);
               string originalEndToEndIdentification = XmlFunctions.GetSingleNodeText(xmlNodeTxInfAndSts, xmlNamespaceManager, XPathOrgnlEndToEndId);
               string transactionStatus = XmlFunctions.GetSingleNodeText(xmlNodeTxInfAndSts, xmlNamespaceManager, XPathTxSts);
               XmlNodeList xmlNodeListStsRsnInf = xmlNodeTxInfAndSts.SelectNodes(XPathStsRsnInf, xmlNamespaceManager);
               // Null when OrgnlTxRef is absent, in which case GetOriginalTransactionReference
               // returns null and the entry's reference field stays null.
               XmlNode xmlNodeOrgnlTxRef = xmlNodeTxInfAndSts.SelectSingleNode(XPathOrgnlTxRef, xmlNamespaceManager);
               List<Pain002StatusReasonInformation> listStatusReasonInformation = Pain002StatusReasonInformation.GetListStatusReasonInformation(xmlNamespaceManager, xmlNodeListStsRsnInf);
               Pain002OriginalTransactionReference originalTransactionReference = Pain002OriginalTransactionReference.GetOriginalTransactionReference(xmlNamespaceManager, xmlNodeOrgnlTxRef);
               Pain002TransactionInformationAndStatus transactionInformationAndStatus = 
                  new Pain002TransactionInformationAndStatus(originalInstructionIdentification,
                                                             originalEndToEndIdentification,
                                                             Pain002Feedback.GetStatus(transactionStatus),
                                                             listStatusReasonInformation,
                                                             originalTransactionReference);
               // The list is created on the first entry, so no input nodes means null rather than
               // an empty list.
               if (result == null) {
                  result = new List<Pain002TransactionInformationAndStatus>();
               }
               result.Add(transactionInformationAndStatus);
            }
         }
         return result;
      }
   }
}
