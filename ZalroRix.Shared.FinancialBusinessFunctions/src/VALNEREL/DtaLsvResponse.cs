/*
 * Turns a bank's answer to a DTA or LSV file upload into payment counts, a message, a table of
 * faulty payments and a positive or negative verdict. The constructor stores the clearing number
 * and bank system, then hands over to DtaLsvResponseOld. That method resets the shared fields and
 * lets CheckAllKnownResponses try one format detector after another. It then runs
 * SetCommonErrorMessage, which decides how the result is shown and logged and turns a purely
 * negative verdict into BadData on the caller's gateway response. Detectors write straight into
 * the same private fields, and the internal getters expose the final state once the constructor
 * returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.Portable.FormatHandler;
using Ionic.Zip;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    public class DtaLsvResponse
    {
        #region common

        #region fields / properties

        /// <summary>
        /// The five counts are nullable so that a figure the bank did not report stays null rather
        /// than 0. SetCommonErrorMessage treats all five being null as no figures at all and then
        /// asks for the raw server response to be shown. Detectors fill them from XML nodes, tag
        /// pairs or JSON, and some derive one from another, for example valid as total minus error.
        /// </summary>
        private int? countPaymentsTotal = null;
        internal int? CountPaymentsTotal
        {
            get { return countPaymentsTotal; }
        }
        private int? countPaymentsValid = null;
        internal int? CountPaymentsValid
        {
            get { return countPaymentsValid; }
        }
        private int? countPaymentsError = null;
        internal int? CountPaymentsError
        {
            get { return countPaymentsError; }
        }
        private int? countPaymentsSign = null;
        internal int? CountPaymentsSign
        {
            get { return countPaymentsSign; }
        }
        private int? countPaymentsChanged = null;
        internal int? CountPaymentsChanged
        {
            get { return countPaymentsChanged; }
        }

        /// <summary>
        /// Only ever set to true in this class, by CheckResponseZhkbELink, CheckResponseFinnova on
        /// status I1002, CheckResponseAvaloq and CheckResponseEvviza. Null and false therefore both
        /// mean no partial acceptance was reported.
        /// </summary>
        private bool? paymentsPartiallyAccepted = null;
        internal bool? PaymentsPartiallyAccepted
        {
            get { return paymentsPartiallyAccepted; }
        }

        /// <summary>
        /// Holds the bank's own text as the detector read it. Detectors that see a positive answer
        /// set it back to null, because some banks put text such as "No error" in the message
        /// field. SetCommonErrorMessage later turns its line breaks into CRLF.
        /// </summary>
        private string errorMessage = null; //BankMessage
        internal string ErrorMessage
        {
            get { return errorMessage; }
        }
        /// <summary>
        /// Only CheckResponseAvaloq writes this field; the Finnova and ALSARIA detectors read
        /// INFO_MSG into a local of the same name instead.
        /// </summary>
        private string infoMessage = null; //BankMessage
        internal string InfoMessage
        {
            get { return infoMessage; }
        }

        /// <summary>
        /// Template whose schema defines the error table. ResetValues clones it, so every detection
        /// attempt starts with an empty table that has the same columns.
        /// </summary>
        private DataTable paymentRequestBag_PaymentTable = null;

        /// <summary>
        /// One row per payment the bank reported as faulty. It is null when no request table was
        /// supplied, and SetCommonErrorMessage also turns an empty table into null, so after
        /// construction a non-null table has rows.
        /// </summary>
        private DataTable paymentsErrorTable = null; //BankMessage
        internal DataTable PaymentsErrorTable
        {
            get { return paymentsErrorTable; }
        }

        /// <summary>
        /// True when the message or error table carries the bank's own wording. False when a
        /// generic text was chosen here or the raw response has to be shown instead. Null when
        /// neither case applied.
        /// </summary>
        private bool? errorMessageIsFromBank = null;
        internal bool? ErrorMessageIsFromBank
        {
            get { return errorMessageIsFromBank; }
        }

        private string dtaOrderId = null;
        internal string DtaOrderId
        {
            get { return dtaOrderId; }
        }

        /// <summary>
        /// The verdict pair. SetCommonErrorMessage treats the upload as successful when positive is
        /// set, or the gateway already reported Success, and negative is not. It rewrites the
        /// gateway response to BadData only when negative is set without positive, so both being
        /// true yields neither outcome.
        /// </summary>
        private bool positiveServerFeedback = false;
        private bool negativeServerFeedback = false;

        /// <summary>
        /// Receives the string CheckAllKnownResponses returns: the raw answer, its UTF-8 variant
        /// when the Mammut internet format matched, or null for a recognised TORLEVEX answer.
        /// </summary>
        private string serverResponse = null;
        internal string ServerResponse
        {
            get { return serverResponse; }
        }
        /// <summary>
        /// Set only by SetCommonErrorMessage, when no message and no error rows were found and the
        /// counts are either all missing or report errors, so the caller can show the raw answer
        /// instead.
        /// </summary>
        private bool showServerResponse = false;
        internal bool ShowServerResponse
        {
            get { return showServerResponse; }
        }
        /// <summary>
        /// Set by CheckResponseZhkbELink and CheckResponseBriritorOFX2 once they accept a response.
        /// </summary>
        private bool showResponseDetails = false;
        internal bool ShowResponseDetails
        {
            get { return showResponseDetails; }
        }

        /// <summary>
        /// Extra hint text taken from resources. It can be set on positive answers too, for example
        /// when a QuickLink answer flags orders for release or a pain.002 group status is not ACCP.
        /// </summary>
        private string additionalInfo = null;
        internal string AdditionalInfo
        {
            get { return additionalInfo; }
        }

        /// <summary>
        /// Files received inside the answer, pain.002 feedback from QuickLink and TORLEVEX, each
        /// tagged with the PN2_IN session type. The list is created on first use, so null means no
        /// file was received.
        /// </summary>
        private List<RawFileInfo> additionalRawFiles = null;
        internal List<RawFileInfo> AdditionalRawFiles
        {
            get { return additionalRawFiles; }
        }

        private string ValnerelClearingNo = null;
        private string BankSystem = null;
        #endregion

        #region constructor
        

        /// <summary>
        /// ValnerelClearingNo and BankSystem must be set before detection starts. The file-name
        /// shortcuts and the Finnova pain.001 rule read them during detection.
        /// </summary>
        internal DtaLsvResponse(string valnerelClearingNo, string bankSystem, string serverResponse, string serverResponseUTF8, WorkCommand workCommand, ref BankGatewayResponse bankGatewayResponseFromValnerelApi, DataTable paymentRequestBag_PaymentTable, string fileName)
        {
            this.ValnerelClearingNo = valnerelClearingNo;
            this.BankSystem = bankSystem;
            // All detection happens here, so the getters are populated as soon as the constructor
            // returns.
            DtaLsvResponseOld(serverResponse, serverResponseUTF8, workCommand, ref bankGatewayResponseFromValnerelApi, paymentRequestBag_PaymentTable, fileName);
        }

        internal void DtaLsvResponseOld(string serverResponse, string serverResponseUTF8, WorkCommand workCommand, ref BankGatewayResponse bankGatewayResponseFromValnerelApi, DataTable paymentRequestBag_PaymentTable, string fileName)
        {
            // The request table must be stored before ResetValues runs, because ResetValues clones
            // it into the empty error table.
            this.paymentRequestBag_PaymentTable = paymentRequestBag_PaymentTable;
            ResetValues();

            this.serverResponse = CheckAllKnownResponses(serverResponse, serverResponseUTF8, workCommand, bankGatewayResponseFromValnerelApi, fileName);

            // Runs last because it reads the verdict flags, counts and error table the detectors
            // left behind. It gets the original argument for its log details, not the string
            // chosen during detection, and it may rewrite the caller's gateway response through
            // the ref parameter.
            SetCommonErrorMessage(ref bankGatewayResponseFromValnerelApi, serverResponse, workCommand);
        }

        /// <summary>
        /// Creates an instance with no detection run, so every getter returns its default, null or
        /// false.
        /// </summary>
        public DtaLsvResponse()
        {
        }
        #endregion

        #region check all known responses
        /// <summary>
        /// Tries one format after another and stops at the first detector that claims the response.
        /// Each detector writes straight into the shared fields and must call ResetValues when it
        /// rejects, or a later detector would inherit its partial counts and messages. The order
        /// matters: formats that share tag names (ALSARIA and Finnova, Post E-Finance and the two
        /// Mammut variants) are told apart only by the checks made in this sequence.
        /// </summary>
        private string CheckAllKnownResponses(string serverResponse, string serverResponseUTF8, WorkCommand workCommand, BankGatewayResponse bankGatewayResponseFromValnerelApi, string fileName)
        {
            bool knownResponseDetected = false;

            // Gated detectors come first. Each runs when the configured bank system matches or the
            // upload file name starts with a given prefix, compared after ToUpper: "avq_order.xml"
            // becomes "AVQ_ORDER.XML" and selects the Avaloq JSON check. A detector that claims
            // the answer ends the search at once; one that declines lets the search fall through
            // to the next gate and then to the generic checks.
            if (BankSystem == "AVALOQ" || (!string.IsNullOrEmpty(fileName) && fileName.ToUpper().StartsWith("AVQ")))
            {
                knownResponseDetected = CheckResponseAvaloq(serverResponse);
                if (knownResponseDetected)
                {
                    return serverResponse;
                }
            }

            if (BankSystem == "BCVNET" || (!string.IsNullOrEmpty(fileName) && fileName.ToUpper().StartsWith("EVVIZA")))
            {
                knownResponseDetected = CheckResponseEvviza(serverResponse);
                if (knownResponseDetected)
                {
                    return serverResponse;
                }
            }

            if (BankSystem == "QUICKLINK" || (!string.IsNullOrEmpty(fileName) && fileName.ToUpper().StartsWith("QUICKLINK")))
            {
                knownResponseDetected = CheckResponseQuickLink(serverResponse);
                if (knownResponseDetected)
                {
                    return serverResponse;
                }
            }

            // A recognised TORLEVEX answer returns null as the server response. The TORLEVEX detector also
            // clears this.serverResponse, and the returned value is assigned over it in
            // DtaLsvResponseOld.
            if (BankSystem == "TORLEVEX_CONNECT" || (!string.IsNullOrEmpty(fileName) && fileName.ToUpper().StartsWith("TORLEVEX")))
            {
                knownResponseDetected = CheckResponseTORLEVEXConnect(serverResponse);
                if (knownResponseDetected)
                {
                    return null;
                }
            }

            if (BankSystem == "SELLAZA.E-BANKING" || (!string.IsNullOrEmpty(fileName) && fileName.ToUpper().StartsWith("SELLAZA")))
            {
                knownResponseDetected = CheckResponseMelbetra(serverResponse);
                if (knownResponseDetected)
                {
                    return serverResponse;
                }
            }

            // From here on the answer is sorted by shape. If it loads as XML, only the XML
            // detectors are tried, otherwise only the tag-scanning ones, so no format is tested in
            // the wrong family.
            XmlDocument xmlServerResponse = XmlFunctions.TryLoadXml(serverResponse);
            if (xmlServerResponse != null)
            {
                if (!knownResponseDetected)
                {
                    knownResponseDetected = CheckResponseZhkbELink(xmlServerResponse);
                }

                if(!knownResponseDetected)
                {
                    knownResponseDetected = CheckResponseCsDxiInternetConnection(xmlServerResponse);
                }
                if (!knownResponseDetected)
                {
                    knownResponseDetected = CheckResponseUnicibleInternetConnection(xmlServerResponse);
                }
                if (!knownResponseDetected)
                {
                    // The BRIRITOR OFX detector reloads the raw string itself rather than using the
                    // parsed document, because it normalises line breaks before loading.
                    knownResponseDetected = CheckResponseBriritorOFX2(serverResponse);
                }
            }
            else
            {
                if (!knownResponseDetected)
                {
                    // ALSARIA is tried before Finnova because both use the same
                    // <BANK>/<FUNCTION>/<STATUS>/<SID> tags. ALSARIA additionally insists on bank ALSARIA
                    // or BSZ, so any other bank falls through to Finnova.
                    knownResponseDetected = CheckResponseAlsaria(serverResponse);
                }
                if (!knownResponseDetected)
                {
                    knownResponseDetected = CheckResponseFinnova(serverResponse);
                }
                if (!knownResponseDetected)
                {
                    knownResponseDetected = CheckResponseBriritorInternetConnection(serverResponse);
                }
                if (!knownResponseDetected)
                {
                    // This detector needs the work command because DTA and LSV answers are
                    // accepted under different field 12 and field 20 rules.
                    knownResponseDetected = CheckResponseBriritorKeyDirect(serverResponse, workCommand);
                }
                if (!knownResponseDetected)
                {
                    // The three BEGIN_/END_ formats share header tags. Post E-Finance is tried
                    // first because it insists on a BEGIN_DATA block and declines any
                    // BEGIN_FILE_ID block. The Mammut internet check then requires NUM_OK and
                    // NUM_ERR counts. The Mammut direct check needs only an error number and comes
                    // last as the loosest.
                    knownResponseDetected = CheckResponsePostEFinanceInternetConnection(serverResponse);
                }
                if (!knownResponseDetected)
                {
                    // This detector is given the UTF-8 decoding of the answer. When it matches,
                    // that decoding replaces the returned string, so ServerResponse shows the text
                    // the detector actually read.
                    knownResponseDetected = CheckResponseMammutInternetConnection(serverResponseUTF8);

                    if (knownResponseDetected)
                    {
                        serverResponse = serverResponseUTF8;
                    }
                }

                if (!knownResponseDetected)
                {
                    knownResponseDetected = CheckResponseMammutDirectConnection(serverResponse);
                }
                if (!knownResponseDetected)
                {
                    knownResponseDetected = CheckResponseRtc(serverResponse);
                }

                if (!knownResponseDetected)
                {
                    knownResponseDetected = CheckResponsePopso(serverResponse);
                }

                if (!knownResponseDetected)
                {
                    // A fixed prefix is the loosest test of all, so it runs last, after every
                    // stricter detector has declined.
                    knownResponseDetected = CheckResponseBvi(serverResponse, bankGatewayResponseFromValnerelApi);
                }
            }

            // The answer is returned whether or not any detector claimed it. An unrecognised
            // answer is left to SetCommonErrorMessage, which then has no flags, counts or message
            // to go on.
            return serverResponse;
        }
        #endregion

        #region reset values
        /// <summary>
        /// Restores the fields the detectors write, so a detector that declines an answer after
        /// partly parsing it leaves nothing behind for the next one.
        /// </summary>
        private void ResetValues()
        {
            countPaymentsTotal = null;
            countPaymentsValid = null;
            countPaymentsError = null;
            countPaymentsSign = null;
            countPaymentsChanged = null;

            errorMessage = null;
            infoMessage = null;
            if (paymentRequestBag_PaymentTable != null)
            {
                // DataTable.Clone copies the columns but no rows, so the error table starts empty
                // with the request table's schema.
                paymentsErrorTable = paymentRequestBag_PaymentTable.Clone();
            }
            else
            {
                paymentsErrorTable = null;
            }

            dtaOrderId = null;

            errorMessageIsFromBank = null;

            positiveServerFeedback = false;

            showResponseDetails = false;

            additionalInfo = null;
            additionalRawFiles = null;
        }
        #endregion

        #region Melbetra

        #region constants

        /// <summary>
        /// Absolute paths into the DTA upload answer; the pain.001 variant below uses a different
        /// root element.
        /// </summary>
        private const string Melbetra_XPathPaymentsCount = "/DTAUPLOAD_RESPONSE/DTA_STATUS/DTA_PAYMENTS_COUNT";
        private const string Melbetra_XPathValidPaymentsCount = "/DTAUPLOAD_RESPONSE/DTA_STATUS/DTA_VALID_PAYMENTS_COUNT";
        private const string Melbetra_XPathErrorPaymentsCount = "/DTAUPLOAD_RESPONSE/DTA_STATUS/DTA_ERROR_PAYMENTS_COUNT";
        private const string Melbetra_XPathSignPaymentsCount = "/DTAUPLOAD_RESPONSE/DTA_STATUS/DTA_SIGN_MTAN_PAYMENTS_COUNT";
        private const string Melbetra_XPathErrorCode = "/DTAUPLOAD_RESPONSE/ErrorCode";
        private const string Melbetra_XPathErrorDescription = "/DTAUPLOAD_RESPONSE/ErrorDescription";
        private const string Melbetra_XPathFileStatus = "/DTAUPLOAD_RESPONSE/FileStatus";
        private const string Melbetra_XPathListPaymentErrors = "/DTAUPLOAD_RESPONSE/ERR_PAYM_LIST/table/record";

        // pain001
        private const string Melbetra_XPathErrorCodePain001 = "/ISO_PAIN001_UPLOAD_RESPONSE/ErrorCode";
        private const string Melbetra_XPathErrorDescriptionPain001 = "/ISO_PAIN001_UPLOAD_RESPONSE/ErrorDescription";
        private const string Melbetra_XPathFileStatusPain001 = "/ISO_PAIN001_UPLOAD_RESPONSE/FileStatus";
        private const string Melbetra_XPathFileIdPain001 = "/ISO_PAIN001_UPLOAD_RESPONSE/FileID";

        /// <summary>
        /// Relative paths, evaluated against each record node of the error list.
        /// </summary>
        private const string Melbetra_XPathReferenceNumber = "PAYM_EXTL_REF_NR";
        private const string Melbetra_XPathPaymentType = "PAYM_PAYMENT_TYPE_CD";
        private const string Melbetra_XPathPaymentCurrency = "PAYM_CURR_MNEMONIC";
        private const string Melbetra_XPathPaymentBeneficiary = "PAYM_BENEFICIARY1";
        private const string Melbetra_XPathPaymentAmount = "PAYM_AMOUNT";
        private const string Melbetra_XPathPaymentDate = "PAYM_EXECUTE_AT";
        private const string Melbetra_XPathPaymentAccountNo = "PAYM_ACCOUNT_NO";
        private const string Melbetra_XPathPaymentMessage = "PAYM_ERROR_KEY_CD";
        #endregion

        /// <summary>
        /// Recognises the pain.001 answer first, by the presence of its ErrorCode node. Only when
        /// that node is missing does it try the DTA answer, where several status nodes each count
        /// as evidence.
        /// </summary>
        private bool CheckResponseMelbetra(string serverResponse)
        {
            bool knownResponseDetected = false;
            bool xpathFound = false;

            string errorCode = null;
            string fileStatus = null;

            var serverXmlResponse = XmlFunctions.TryLoadXml(serverResponse);

            GetXPathValue(serverXmlResponse, Melbetra_XPathErrorCodePain001, ref errorCode, ref knownResponseDetected);
            if (knownResponseDetected)
            {
                // ErrorCode "0" means success. The description node is read only for failures, and
                // whether it exists does not affect detection.
                if (errorCode == "0")
                {
                    positiveServerFeedback = true;
                    additionalInfo = Resource1.AvaloqPain001Upload;
                }
                else
                {
                    negativeServerFeedback = true;
                    GetXPathValue(serverXmlResponse, Melbetra_XPathErrorDescriptionPain001, ref this.errorMessage, ref xpathFound);
                }
            }
            else
            {
                // Server-Antwort auf Plausibilität prüfen
                GetXPathValue(serverXmlResponse, Melbetra_XPathPaymentsCount, ref countPaymentsTotal, ref knownResponseDetected);
                // Every lookup ORs into knownResponseDetected, so one matching node is enough to
                // continue; the real gate is the ErrorCode and FileStatus check below.
                GetXPathValue(serverXmlResponse, Melbetra_XPathValidPaymentsCount, ref countPaymentsValid, ref knownResponseDetected);
                GetXPathValue(serverXmlResponse, Melbetra_XPathErrorPaymentsCount, ref countPaymentsError, ref knownResponseDetected);
                GetXPathValue(serverXmlResponse, Melbetra_XPathSignPaymentsCount, ref countPaymentsSign, ref knownResponseDetected);
                GetXPathValue(serverXmlResponse, Melbetra_XPathErrorDescription, ref this.errorMessage, ref knownResponseDetected);

                // Error rows are added before the plausibility check. If the check fails,
                // ResetValues replaces the table with a fresh empty clone and the rows are
                // dropped.
                GetDetailedErrorMessagesMelbetra(serverXmlResponse, ref knownResponseDetected);

                GetXPathValue(serverXmlResponse, Melbetra_XPathErrorCode, ref errorCode, ref knownResponseDetected);
                GetXPathValue(serverXmlResponse, Melbetra_XPathFileStatus, ref fileStatus, ref knownResponseDetected);

                if (knownResponseDetected)
                {
                    // Both ErrorCode and FileStatus must be non-empty. An answer with only
                    // DTA_PAYMENTS_COUNT, for example, is declined and its counts cleared.
                    if (string.IsNullOrEmpty(errorCode) || string.IsNullOrEmpty(fileStatus))
                    {
                        knownResponseDetected = false;
                        ResetValues();
                    }
                }
                if (knownResponseDetected)
                {
                    // positives oder negatives Feedback der Bank
                    if (errorCode == "0")
                    {
                        positiveServerFeedback = true;
                        this.errorMessage = null;   // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    }
                    else
                    {
                        negativeServerFeedback = true;
                    }

                    // InnerXml logs the parsed document's markup rather than the raw string.
                    LogDetectedServerResponse(serverXmlResponse.InnerXml);
                }
            }
            return knownResponseDetected;
        }

        /// <summary>
        /// Adds one error row per ERR_PAYM_LIST record. Nothing is added when no request table was
        /// supplied, because paymentsErrorTable is then null. Each field found also marks the
        /// answer as recognised through the shared ref flag.
        /// </summary>
        private void GetDetailedErrorMessagesMelbetra(XmlDocument xmlServerResponse, ref bool isResponseMelbetra)
        {
            if (paymentsErrorTable != null && paymentsErrorTable.Rows != null)
            {
                var xmlPaymErrList = xmlServerResponse.SelectNodes(Melbetra_XPathListPaymentErrors);
                if (xmlPaymErrList != null && xmlPaymErrList.Count > 0)
                {
                    foreach (XmlNode nxml in xmlPaymErrList)
                    {
                        if (nxml != null && nxml.InnerText != null)
                        {
                            // NewRow only creates a row with the table's columns; Rows.Add
                            // attaches it after every field has been copied.
                            DataRow dr = paymentsErrorTable.NewRow();
                            GetXPathValue(nxml, Melbetra_XPathReferenceNumber, ref dr, CommonResponseBag.DataColumnNameReferenceNumber, ref isResponseMelbetra);
                            GetXPathValue(nxml, Melbetra_XPathPaymentType, ref dr, CommonResponseBag.DataColumnNamwelleTroType, ref isResponseMelbetra);
                            GetXPathValue(nxml, Melbetra_XPathPaymentCurrency, ref dr, CommonResponseBag.DataColumnNamwelleTroCurrency, ref isResponseMelbetra);
                            GetXPathValue(nxml, Melbetra_XPathPaymentBeneficiary, ref dr, CommonResponseBag.DataColumnNamwelleTroBeneficiary, ref isResponseMelbetra);
                            GetXPathValue(nxml, Melbetra_XPathPaymentAmount, ref dr, CommonResponseBag.DataColumnNamwelleTroAmount, ref isResponseMelbetra);
                            GetXPathValue(nxml, Melbetra_XPathPaymentDate, ref dr, CommonResponseBag.DataColumnNamwelleTroDate, ref isResponseMelbetra);
                            GetXPathValue(nxml, Melbetra_XPathPaymentAccountNo, ref dr, CommonResponseBag.DataColumnNamwelleTroAccountNo, ref isResponseMelbetra);
                            GetXPathValue(nxml, Melbetra_XPathPaymentMessage, ref dr, CommonResponseBag.DataColumnNamwelleTroMessage, ref isResponseMelbetra);
                            paymentsErrorTable.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        #endregion

        #region Zürcher Kantonalbank, CS-Dxi / Avaloq (E-Link)

        #region constants

        /// <summary>
        /// Paths starting with "/" are read from the document root; the short ones such as kundenId
        /// are relative to a single zahlung node.
        /// </summary>
        private const string ZhkbELink_XPathDateiStatus = "/DateiInfo/dateiStatus";
        private const string ZhkbELink_XPathAuftragId = "/DateiInfo/auftragId";
        private const string ZhkbELink_XPathAnzahlZahlungenTotal = "/DateiInfo/anzahlZahlungen";
        private const string ZhkbELink_XPathZahlungsgruppen = "/DateiInfo/zahlungsgruppen";
        private const string ZhkbELink_XPathAnzahlZahlungen = "/DateiInfo/zahlungsgruppen/zahlungsgruppe/anzahlZahlungen";
        private const string ZhkbELink_XPathZahlungStatus = "/DateiInfo/zahlungen/zahlung/zahlungStatus";
        private const string ZhkbELink_XPathZahlung = "/DateiInfo/zahlungen/zahlung";
        private const string ZhkbELink_XPathKundenId = "kundenId";
        private const string ZhkbELink_XPathSequenzId = "sequenzId";
        private const string ZhkbELink_XPathBetrag = "betrag";
        private const string ZhkbELink_XPathWaehrungCode = "waehrungCode";
        private const string ZhkbELink_XPathAusfuehrungsdatum = "ausfuehrungsdatum";
        private const string ZhkbELink_XPathInhalt = "fehler/inhalt";

        //für pain.001
        private const string ZhkbELink_XPathZahlungen = "/DateiInfo/zahlungen";
        private const string ZhkbELink_XPathZahlungFehlerMeldung = "fehler/meldung/inhalt";
        private const string ZhkbELink_XPathZahlungKorrekturenMeldung = "korrekturen/meldung/inhalt";

        #endregion

        /// <summary>
        /// Classifies a DateiInfo answer by its file status and the status of the first payment
        /// found, fills the counts, then parses per-payment details. The dateiStatus node is what
        /// finally decides whether the answer counts as recognised.
        /// </summary>
        private bool CheckResponseZhkbELink(XmlDocument xmlServerResponse)
        {
            bool knownResponseDetected = false;

            // Payment statuses that count as plain success. The second list counts as success with
            // a hint. Any other status, or a file status other than AKZEPTIERT, is negative.
            string[] successFileStatus = new string[] { "PENDENT", "AUSGELIEFERT", "VERARBEITET", "WARTET_AUF_AUSLIEFERUNG", "IN_VERARBEITUNG", "AUSGEFUEHRT" };
            string[] successFileStatusWithWarnings = new string[] { "ERFASST", "ERSTE_UNTERSCHRIFT_EIGEN", "ERSTE_UNTERSCHRIFT_FREMD", "TEILVISIERT" };

            string fileStatus = null;

            XmlNode xmlNode = null;
            GetXPathValue(xmlServerResponse, ZhkbELink_XPathDateiStatus, ref fileStatus, ref knownResponseDetected);
            GetXPathValue(xmlServerResponse, ZhkbELink_XPathAuftragId, ref dtaOrderId, ref knownResponseDetected);
            GetXPathValue(xmlServerResponse, ZhkbELink_XPathAnzahlZahlungenTotal, ref countPaymentsTotal, ref knownResponseDetected);

            string zahlungStatus = null;
            // SelectSingleNode returns the first match, so only the first payment's status is
            // looked at. Without any payment status the verdict flags stay unset.
            GetXPathValue(xmlServerResponse, ZhkbELink_XPathZahlungStatus, ref zahlungStatus, ref knownResponseDetected);
            if (!string.IsNullOrEmpty(zahlungStatus))
            {
                if (fileStatus == "AKZEPTIERT" && successFileStatus.Contains(zahlungStatus))
                {
                    GetXPathValue(xmlServerResponse, ZhkbELink_XPathAnzahlZahlungen, ref countPaymentsValid, ref knownResponseDetected);
                    positiveServerFeedback = true;
                    this.errorMessage = null;   // Error Message is Empty by SoapValnerel, ZHKB sends a message
                }
                else if (fileStatus == "AKZEPTIERT" && successFileStatusWithWarnings.Contains(zahlungStatus))
                {
                    GetXPathValue(xmlServerResponse, ZhkbELink_XPathAnzahlZahlungen, ref countPaymentsValid, ref knownResponseDetected);
                    positiveServerFeedback = true;
                    // ERFASST and TEILVISIERT get the release hint; the two signature states get
                    // the sign hint.
                    if (zahlungStatus == "ERFASST" || zahlungStatus == "TEILVISIERT")
                    {
                        this.errorMessage = Resource1.ZHKBELink_PaymentRelease;
                    }
                    else
                    {
                        this.errorMessage = Resource1.ZHKBELink_PaymentSign;
                    }
                }
                else
                {
                    // For a negative answer, the first group's payment count is taken as the error
                    // count and the valid count is derived from it: 10 payments in total with 3 in
                    // the group gives 7 valid. Without a total, the same group count is also read
                    // into countPaymentsValid.
                    GetXPathValue(xmlServerResponse, ZhkbELink_XPathAnzahlZahlungen, ref countPaymentsError, ref knownResponseDetected);
                    if (countPaymentsTotal.HasValue && countPaymentsError.HasValue)
                    {
                        countPaymentsValid = countPaymentsTotal - countPaymentsError;
                    }
                    else
                    {
                        GetXPathValue(xmlServerResponse, ZhkbELink_XPathAnzahlZahlungen, ref countPaymentsValid, ref knownResponseDetected);
                    }

                    // Looks for a second zahlungStatus under zahlungsgruppen; BLOCKIERT there
                    // marks a partial acceptance. When the node or that second status is missing,
                    // the exception is caught and logged as a technical error, and the answer
                    // stays negative.
                    xmlNode = xmlServerResponse.SelectSingleNode(ZhkbELink_XPathZahlungsgruppen);
                    try
                    {
                        if (xmlNode.SelectNodes("zahlungStatus")[1].InnerText == "BLOCKIERT")
                        {
                            paymentsPartiallyAccepted = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        string logMsg = ex.Message;
                        string logDetails = string.Format(Resource1.BankResponseDetails, serverResponse);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, logMsg, logDetails);
                    }
                    negativeServerFeedback = true;
                }
            }

            // Runs for every document this detector sees, recognised or not. It sets errorMessage
            // to the collected DTA error texts, which replaces whatever the branches above put
            // there. For pain.002-style payments it fills the error table instead.
            GetDetailedErrorMessagesZhkbELink(xmlServerResponse, ref knownResponseDetected);

            // The file status is mandatory: without dateiStatus the answer is not this format,
            // whatever else matched.
            if (knownResponseDetected && string.IsNullOrEmpty(fileStatus))
            {
                knownResponseDetected = false;
                ResetValues();
            }
            if (knownResponseDetected)
            {
                // Fehlertext für den Fall, dass die Bank genau das sagt:
                if (fileStatus == "UNBEKANNT")
                {
                    // For UNBEKANNT with no error rows, a generic resource text is used and marked
                    // as not coming from the bank.
                    if (paymentsErrorTable == null || paymentsErrorTable.Rows == null || paymentsErrorTable.Rows.Count == 0)
                    {
                        errorMessage = Resource1.ZHKBELink_Unknown;
                        errorMessageIsFromBank = false;
                    }
                }

                LogDetectedServerResponse(xmlServerResponse.InnerXml);
            }
            if (knownResponseDetected)
            {
                showResponseDetails = true;
            }
            return knownResponseDetected;
        }

        /// <summary>
        /// Walks the children of /DateiInfo/zahlungen, and the first child decides the format for
        /// all of them. With a msgId the answer is pain.002 style, and each payment becomes a row
        /// of a newly created pain feedback table. Otherwise the fehler and korrekturen texts of
        /// each payment are joined with CRLF. The joined list, empty for pain style, becomes
        /// errorMessage and is returned. Any exception is logged and yields null, leaving
        /// errorMessage as it was.
        /// </summary>
        public string GetDetailedErrorMessagesZhkbELink(XmlDocument xmlServerResponse, ref bool isResponseZhkbELink)
        {
            try
            {
                //isPain001Response zu Beginn eines Einzelzahlungsobjektes
                bool? isPain001Response = null;

                string errorList = "";

                bool xpathFound = false;
                XmlNode zahlungen = xmlServerResponse.SelectSingleNode(ZhkbELink_XPathZahlungen);
                if (zahlungen != null)
                {
                    foreach (XmlNode zahlung in zahlungen.ChildNodes)
                    {
                        //wenn das Zahlungsobjekt nicht die Tags der pain.002-Struktur gefunden wird,
                        // dann ist es eine einfache DTA-Fehlermeldung
                        if (isPain001Response == null)
                        {
                            isPain001Response = zahlung.SelectSingleNode("msgId") != null;
                            if (isPain001Response == true)
                            {
                                // The pain table replaces the request-based clone, so pain columns
                                // never mix with rows shaped like the request table.
                                paymentsErrorTable = PaymentRequestBag.CreatePainFeedbackTable();
                            }
                        }

                        if (isPain001Response == true)
                        {
                            DataRow paymentsErrorTableRow = paymentsErrorTable.NewRow();

                            //DTA-Fehlertabelle soll immer gefüllt werden
                            GetXPathValue(zahlung, "zahlungStatus", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroType, ref xpathFound);
                            GetXPathValue(zahlung, "elleliaZahlungId", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroId, ref xpathFound);
                            GetXPathValue(zahlung, ZhkbELink_XPathKundenId, ref paymentsErrorTableRow, CommonResponseBag.DataColumnNameCustomerId, ref xpathFound);
                            GetXPathValue(zahlung, "msgId", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNameMsgId, ref xpathFound);
                            GetXPathValue(zahlung, "instrId", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNameInstrId, ref xpathFound);
                            GetXPathValue(zahlung, "pmtInfId", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamePmtInfId, ref xpathFound);
                            GetXPathValue(zahlung, "endToEndId", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNameEndToEndId, ref xpathFound);
                            GetXPathValue(zahlung, "referenznummer", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNameReferenceNumber, ref xpathFound);
                            GetXPathValue(zahlung, ZhkbELink_XPathBetrag, ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroAmount, ref xpathFound);
                            GetXPathValue(zahlung, ZhkbELink_XPathWaehrungCode, ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroCurrency, ref xpathFound);
                            GetXPathValue(zahlung, ZhkbELink_XPathAusfuehrungsdatum, ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroDate, ref xpathFound);
                            GetXPathValue(zahlung, "belastungskontoNummer", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroAccountNo, ref xpathFound);

                            // The four beneficiary lines are joined with single spaces, and lines
                            // after the first are trimmed: "A", " B ", blank, "C" gives "A B C".
                            // GetXPathValue resets beneficiaryLine to null on each call, so a
                            // missing line never repeats the previous one.
                            StringBuilder sbBeneficiary = new StringBuilder();
                            string beneficiaryLine = null;
                            GetXPathValue(zahlung, "beguenstigter1", ref beneficiaryLine, ref xpathFound);
                            if (!string.IsNullOrWhiteSpace(beneficiaryLine))
                            {
                                sbBeneficiary.Append(beneficiaryLine);
                            }
                            GetXPathValue(zahlung, "beguenstigter2", ref beneficiaryLine, ref xpathFound);
                            if (!string.IsNullOrWhiteSpace(beneficiaryLine))
                            {
                                sbBeneficiary.AppendFormat(" {0}", beneficiaryLine.Trim());
                            }
                            GetXPathValue(zahlung, "beguenstigter3", ref beneficiaryLine, ref xpathFound);
                            if (!string.IsNullOrWhiteSpace(beneficiaryLine))
                            {
                                sbBeneficiary.AppendFormat(" {0}", beneficiaryLine.Trim());
                            }
                            GetXPathValue(zahlung, "beguenstigter4", ref beneficiaryLine, ref xpathFound);
                            if (!string.IsNullOrWhiteSpace(beneficiaryLine))
                            {
                                sbBeneficiary.AppendFormat(" {0}", beneficiaryLine.Trim());
                            }
                            paymentsErrorTableRow[CommonResponseBag.DataColumnNamwelleTroBeneficiary] = sbBeneficiary.ToString();

                            // xpathFound is cleared so it reports only this lookup. The code is
                            // taken from fehler first, then warnungen, then korrekturen, whichever
                            // exists first.
                            xpathFound = false;
                            GetXPathValue(zahlung, "fehler/meldung/code", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroMessageCode, ref xpathFound);
                            if (!xpathFound) { GetXPathValue(zahlung, "warnungen/meldung/code", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroMessageCode, ref xpathFound); }
                            if (!xpathFound) { GetXPathValue(zahlung, "korrekturen/meldung/code", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroMessageCode, ref xpathFound); }

                            // The message text follows the same precedence as the code above.
                            xpathFound = false;
                            GetXPathValue(zahlung, ZhkbELink_XPathZahlungFehlerMeldung, ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroMessage, ref xpathFound);
                            if (!xpathFound) { GetXPathValue(zahlung, "warnungen/meldung/inhalt", ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroMessage, ref xpathFound); }
                            if (!xpathFound) { GetXPathValue(zahlung, ZhkbELink_XPathZahlungKorrekturenMeldung, ref paymentsErrorTableRow, CommonResponseBag.DataColumnNamwelleTroMessage, ref xpathFound); }
                            paymentsErrorTable.Rows.Add(paymentsErrorTableRow);
                        }
                        else
                        {
                            //finde alle Fehler im Bach, 
                            //die auf das Zahlungsobjekt folgt und hänge die Texte hinter die Variable 'errorList'
                            XmlNode errorNode = zahlung.SelectSingleNode(ZhkbELink_XPathZahlungFehlerMeldung);
                            // The DTA variant yields no rows. Each payment's error and correction
                            // texts are appended to one list, one text per line.
                            if (errorNode != null)
                            {
                                errorList += errorNode.InnerText + "\r\n";
                            }

                            XmlNode errorKorrekturenMessage = zahlung.SelectSingleNode(ZhkbELink_XPathZahlungKorrekturenMeldung);
                            if (errorKorrekturenMessage != null)
                            {
                                errorList += errorKorrekturenMessage.InnerText + "\r\n";
                            }
                        }
                    }
                }

                errorMessage = errorList;

                return errorList;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, ex);
                return null;
            }
        }
        #endregion

        #region CS-Dxi Internet Connection

        #region constants

        private const string CsDxi_XPathResultCode = "/DxiResponse/TransactionResult/ResultCode";
        private const string CsDxi_XPathResultDescription = "/DxiResponse/TransactionResult/ResultDescription";
        private const string CsDxi_XPathFileStatus = "/DxiResponse/ResponseContent/DtaUploadFileResponse/FileStatus";
        /// <summary>
        /// Compared with StartsWith, so any file status text that begins with this word counts as
        /// successful.
        /// </summary>
        private const string CsDxi_FileStatusOk = "successful";

        #endregion

        /// <summary>
        /// Needs both a ResultCode and a FileStatus node with text. ResultDescription is read first
        /// into errorMessage, and a missing description leaves it null.
        /// </summary>
        private bool CheckResponseCsDxiInternetConnection(XmlDocument xmlServerResponse)
        {
            bool knownResponseDetected = false;

            GetXPathValue(xmlServerResponse, CsDxi_XPathResultDescription, ref this.errorMessage, ref knownResponseDetected);
            string resultCode = null;
            GetXPathValue(xmlServerResponse, CsDxi_XPathResultCode, ref resultCode, ref knownResponseDetected);
            string fileStatus = null;
            GetXPathValue(xmlServerResponse, CsDxi_XPathFileStatus, ref fileStatus, ref knownResponseDetected);

            if (knownResponseDetected)
            {
                if (string.IsNullOrEmpty(resultCode) || string.IsNullOrEmpty(fileStatus))
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
            }
            // Success needs ResultCode "0" together with a successful file status. Any other
            // combination is negative, for example code "0" with status "rejected".
            if (knownResponseDetected)
            {
                // positives oder negatives Feedback der Bank
                if (resultCode == "0" && fileStatus != null && fileStatus.StartsWith(CsDxi_FileStatusOk))
                {
                    positiveServerFeedback = true;
                    // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    this.errorMessage = null;
                }
                else
                {
                    negativeServerFeedback = true;
                }

                LogDetectedServerResponse(xmlServerResponse.InnerXml);
            }

            return knownResponseDetected;
        }
        #endregion

        #region Finnova

        #region constants

        private const string Finnova_ErrorMessage_StartTag = "<ERR_MSG>";
        private const string Finnova_ErrorMessage_EndTag = "</ERR_MSG>";
        private const string Finnova_InfoMessage_StartTag = "<INFO_MSG>";
        private const string Finnova_InfoMessage_EndTag = "</INFO_MSG>";
        private const string Finnova_StatusCode_StartTag = "<STATUS>";
        private const string Finnova_StatusCode_EndTag = "</STATUS>";
        private const string Finnova_StatusCode_Positive = "I";
        private const string Finnova_Bank_StartTag = "<BANK>";
        private const string Finnova_Bank_EndTag = "</BANK>";
        private const string Finnova_Function_StartTag = "<FUNCTION>";
        private const string Finnova_Function_EndTag = "</FUNCTION>";
        private const string Finnova_Sid_StartTag = "<SID>";
        private const string Finnova_Sid_EndTag = "</SID>";
        private const string Finnova_ErrZlgList_StartTag = "<ERRZLGLIST>";
        private const string Finnova_ErrZlgList_EndTag = "</ERRZLGLIST>";
        #endregion

        /// <summary>
        /// Scans the raw text for tag pairs instead of parsing XML, so the answer need not be
        /// well-formed. ERR_MSG and INFO_MSG must be present but may be empty, while STATUS, BANK,
        /// FUNCTION and SID need text. ERRZLGLIST is optional and only extends a failure message.
        /// </summary>
        private bool CheckResponseFinnova(string serverResponse)
        {
            bool knownResponseDetected = false;


            GetStartEndTagValue(serverResponse, Finnova_ErrorMessage_StartTag, Finnova_ErrorMessage_EndTag, ref this.errorMessage, ref knownResponseDetected);
            string infoMessage = null;
            GetStartEndTagValue(serverResponse, Finnova_InfoMessage_StartTag, Finnova_InfoMessage_EndTag, ref infoMessage, ref knownResponseDetected);
            string statusCode = null;
            GetStartEndTagValue(serverResponse, Finnova_StatusCode_StartTag, Finnova_StatusCode_EndTag, ref statusCode, ref knownResponseDetected);
            string bank = null;
            GetStartEndTagValue(serverResponse, Finnova_Bank_StartTag, Finnova_Bank_EndTag, ref bank, ref knownResponseDetected);
            string function = null;
            GetStartEndTagValue(serverResponse, Finnova_Function_StartTag, Finnova_Function_EndTag, ref function, ref knownResponseDetected);
            string sid = null;
            GetStartEndTagValue(serverResponse, Finnova_Sid_StartTag, Finnova_Sid_EndTag, ref sid, ref knownResponseDetected);
            string errZlgList = null;
            GetStartEndTagValue(serverResponse, Finnova_ErrZlgList_StartTag, Finnova_ErrZlgList_EndTag, ref errZlgList, ref knownResponseDetected);

            if (knownResponseDetected)
            {
                if (errorMessage == null || infoMessage == null || string.IsNullOrEmpty(statusCode) || string.IsNullOrEmpty(bank) || string.IsNullOrEmpty(function) || string.IsNullOrEmpty(sid))
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
            }

            if (knownResponseDetected)
            {
                // Statuses starting with "I" are positive, except I1002, which is treated as a
                // partial acceptance and is therefore negative. "I0001" is success; "E1234" and
                // "I1002" are not.
                if (statusCode != null && statusCode.StartsWith(Finnova_StatusCode_Positive) && statusCode != "I1002")
                {
                    positiveServerFeedback = true;
                    // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    this.errorMessage = null;
                    // For a SENDPAIN001 to a clearing number that is Finnova with pain.001
                    // support, status I0001 carrying an INFO_MSG becomes a negative answer with
                    // that info as its message.
                    if (Constants.IsFinnova(ValnerelClearingNo) && BankFeature.Pain001Supported(ValnerelClearingNo) && function == "SENDPAIN001" && statusCode == "I0001" && !String.IsNullOrEmpty(infoMessage))
                    {
                        this.errorMessage = infoMessage;
                        positiveServerFeedback = false;
                        negativeServerFeedback = true;
                    }
                }
                else
                {
                    negativeServerFeedback = true;

                    if (statusCode == "I1002")
                    {
                        paymentsPartiallyAccepted = true;
                    }

                    // The failure message is built from ERR_MSG, the error payment list and the
                    // info text, each on its own line, then trimmed. An empty ERR_MSG with list
                    // "X" and info "Y" gives X and Y on two lines.
                    if (errorMessage == null)
                    {
                        errorMessage = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(errZlgList))
                    {
                        errorMessage += "\r\n" + errZlgList;
                    }
                    if (!string.IsNullOrEmpty(infoMessage))
                    {
                        errorMessage += "\r\n" + infoMessage;
                    }
                    errorMessage = errorMessage.Trim();
                }

                LogDetectedServerResponse(serverResponse);
            }

            return knownResponseDetected;
        }
        #endregion

        #region BRIRITOR OFX 2

        // Constants for paths

        private string Briritor_OFX2_BRIRITOR_XPathOFX2 = "/OFX";

        // enthält die commandMessage auftrag
        private string Briritor_OFX2_BRIRITOR_XPathTRNRS_DTA = "BRIRITOR.DTAULTRNRS/";

        // enthält die commandMessage auftrag
        private string Briritor_OFX2_BRIRITOR_XPathTRNRS_Pain = "BRIRITOR.PAINULTRNRS/";

        // ULRS = authorisation result set
        private string Briritor_OFX2_BRIRITOR_XPathULRS_DTA = "BRIRITOR.DTAULRS/";

        // ULRS = authorisation result set
        private string Briritor_OFX2_BRIRITOR_XPathULRS_Pain = "BRIRITOR.PAINULRS/";


        // INFO = Respond for information
        private string Briritor_OFX2_BRIRITOR_XPathINFO_DTA = "BRIRITOR.DTAINFO/";

        // INFO = Respond for information
        private string Briritor_OFX2_BRIRITOR_XPathINFO_Pain = "BRIRITOR.PAININFO/";


        // Standard OFX Pfade
        private string Briritor_OFX2_BRIRITOR_XPath_Severity = "STATUS/SEVERITY";
        private string Briritor_OFX2_BRIRITOR_XPath_Message = "STATUS/MESSAGE";
        private string Briritor_OFX2_BRIRITOR_XPath_Code = "STATUS/CODE";

        // Zusatzinfo response Pfade im Reporting TAG
        private string Briritor_OFX2_BRIRITOR_XPathNINSTS_OK = "BRIRITOR.NINSTS_OK";
        private string Briritor_OFX2_BRIRITOR_XPathNINSTS_CHANGED = "BRIRITOR.NINSTS_CHANGED";
        private string Briritor_OFX2_BRIRITOR_XPathNINSTS_UNSIGNED = "BRIRITOR.NINSTS_UNSIGNED";
        private string Briritor_OFX2_BRIRITOR_XPathNINSTS_UNAPPROVED = "BRIRITOR.NINSTS_UNAPPROVED";
        private string Briritor_OFX2_BRIRITOR_XPathNINSTS_BAD = "BRIRITOR.NINSTS_BAD";
        private string Briritor_OFX2_BRIRITOR_XPathNINSTS_BAD_LIMIT = "BRIRITOR.NINSTS_BAD_LIMIT";
        private string Briritor_OFX2_BRIRITOR_XPathNINSTS_BAD_GEOC = "BRIRITOR.NINSTS_BAD_GEOC";

        /// <summary>
        /// Loads the OFX 2 answer as XML after normalising line breaks. The second child of the OFX
        /// root is taken as the message body, and its name picks the PAIN or DTA path set. A parse
        /// error or a missing body throws, is logged and leaves the detector returning false.
        /// </summary>
        private bool CheckResponseBriritorOFX2(string serverResponse)
        {

            bool knownResponseDetected = false;

            string commandMessage = "";  // welcher Auftrag
            string reportingTag = ""; // enthält die Ergebnisse


            StringEx.NormalizeLineBreaks(ref serverResponse);



            try
            {
                string errorCsvString = "";
                XmlDocument serverXmlResponse = new XmlDocument();
                serverXmlResponse.LoadXml(serverResponse);

                XmlNode root = serverXmlResponse.SelectSingleNode(Briritor_OFX2_BRIRITOR_XPathOFX2);
                if (root != null)
                {
                    // ChildNodes[1] is the second child node of /OFX. An answer with fewer
                    // children makes boby null, and the Name access below then throws into the
                    // catch.
                    XmlNode boby = root.ChildNodes[1];

                    if (boby.Name.StartsWith("BRIRITOR.PAIN", StringComparison.InvariantCultureIgnoreCase))
                    {
                        commandMessage = Briritor_OFX2_BRIRITOR_XPathTRNRS_Pain;
                        // The reporting path chains three levels, e.g.
                        // "BRIRITOR.PAINULTRNRS/BRIRITOR.PAINULRS/BRIRITOR.PAININFO/". Severity and code are read
                        // below that path, while the message is read directly under the TRNRS
                        // level.
                        reportingTag = Briritor_OFX2_BRIRITOR_XPathTRNRS_Pain + Briritor_OFX2_BRIRITOR_XPathULRS_Pain + Briritor_OFX2_BRIRITOR_XPathINFO_Pain;
                    }
                    else
                    {
                        commandMessage = Briritor_OFX2_BRIRITOR_XPathTRNRS_DTA;
                        reportingTag = Briritor_OFX2_BRIRITOR_XPathTRNRS_DTA + Briritor_OFX2_BRIRITOR_XPathULRS_DTA + Briritor_OFX2_BRIRITOR_XPathINFO_DTA;
                    }

                    // Die Infos stehen hier drin.
                    XmlNode info = boby.SelectSingleNode(commandMessage + Briritor_OFX2_BRIRITOR_XPath_Message);
                    if (info != null)
                    {
                        errorCsvString = errorCsvString + info.InnerText + "\r\n";
                    }
                    // Setz ErrorMessage :
                    this.errorMessage = errorCsvString;

                    // Holen die Der Reporting Tag alle Zusatzinfos der Bank
                    XmlNode node = null;

                    // NINSTS_OK

                    node = boby.SelectSingleNode(reportingTag + Briritor_OFX2_BRIRITOR_XPathNINSTS_OK);
                    if (node != null)
                    {
                        // A valid count of 0 is stored as null, so on its own it does not make the
                        // answer look recognised in the check below. int.Parse throws on
                        // non-numeric text, which ends detection through the catch.
                        countPaymentsValid = int.Parse(node.InnerText);
                        if (countPaymentsValid == 0)
                            countPaymentsValid = null;
                    }


                    // NINSTS_UNAPPROVED

                    node = boby.SelectSingleNode(reportingTag + Briritor_OFX2_BRIRITOR_XPathNINSTS_UNAPPROVED);
                    if (node != null)
                    {
                        // Unapproved and unsigned payments are added into one sign count: 2
                        // unapproved and 3 unsigned give 5.
                        countPaymentsSign = int.Parse(node.InnerText);
                    }


                    // NINSTS_UNSIGNED

                    node = boby.SelectSingleNode(reportingTag + Briritor_OFX2_BRIRITOR_XPathNINSTS_UNSIGNED);
                    if (node != null)
                    {
                        if (!countPaymentsSign.HasValue) countPaymentsSign = 0;
                        countPaymentsSign = countPaymentsSign + int.Parse(node.InnerText);
                    }


                    // NINSTS_CHANGED


                    node = boby.SelectSingleNode(reportingTag + Briritor_OFX2_BRIRITOR_XPathNINSTS_CHANGED);
                    if (node != null)
                    {
                        countPaymentsChanged = int.Parse(node.InnerText);
                    }


                    // NINSTS_BAD

                    node = boby.SelectSingleNode(reportingTag + Briritor_OFX2_BRIRITOR_XPathNINSTS_BAD);
                    if (node != null)
                    {
                        // NINSTS_BAD, NINSTS_BAD_GEOC and NINSTS_BAD_LIMIT are summed into the
                        // error count: 1, 0 and 2 give 3.
                        countPaymentsError = int.Parse(node.InnerText);
                    }


                    // NINSTS_BAD_GEOC

                    node = boby.SelectSingleNode(reportingTag + Briritor_OFX2_BRIRITOR_XPathNINSTS_BAD_GEOC);
                    if (node != null)
                    {
                        if (!countPaymentsError.HasValue) countPaymentsError = 0;
                        countPaymentsError = countPaymentsError + int.Parse(node.InnerText);
                    }


                    // NINSTS_BAD_LIMIT

                    node = boby.SelectSingleNode(reportingTag + Briritor_OFX2_BRIRITOR_XPathNINSTS_BAD_LIMIT);
                    if (node != null)
                    {
                        if (!countPaymentsError.HasValue) countPaymentsError = 0;
                        countPaymentsError = countPaymentsError + int.Parse(node.InnerText);
                    }

                    // Suche im Info Tag nach dem SubTag SEVERITY..den wir brauchen,  
                    // - wenn das Element nicht vorhanden ist liefern wir einen Fehler Exception

                    string severity = null;
                    node = boby.SelectSingleNode(reportingTag + Briritor_OFX2_BRIRITOR_XPath_Severity);
                    if (node != null)
                    {
                        severity = node.InnerText;
                    }


                    // Beurteile die Rückmeldung von der Bank

                    knownResponseDetected = true;
                    // An OFX body counts as recognised unless every field came back empty.
                    // errorMessage is an empty string when no message node exists, so the test
                    // then rests on severity and the counts.
                    if (string.IsNullOrEmpty(severity) && string.IsNullOrEmpty(errorMessage) && !countPaymentsValid.HasValue && !countPaymentsError.HasValue && !countPaymentsSign.HasValue && !countPaymentsChanged.HasValue)
                    {
                        knownResponseDetected = false;
                        ResetValues();
                    }


                    if (knownResponseDetected)
                    {
                        showResponseDetails = true;

                        // Severity INFO is success and drops the message. Every other severity,
                        // including a missing one, is negative, and only ERROR adds a code text.
                        if (severity == Briritor_Severity_Info)
                        {
                            // positives oder negatives Feedback der Bank
                            positiveServerFeedback = true;
                            // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                            this.errorMessage = null;
                        }
                        else
                        {
                            negativeServerFeedback = true;

                            if (severity == Briritor_Severity_Error)
                            {

                                string errorCode = string.Empty;
                                string errorText = string.Empty;
                                node = boby.SelectSingleNode(reportingTag + Briritor_OFX2_BRIRITOR_XPath_Code);
                                if (node != null)
                                {
                                    errorCode = node.InnerText;
                                }

                                // Codes 11100 to 11108 map to resource texts, so code 11103
                                // appends its text followed by "(11103)". Any other non-empty code
                                // appends the generic error-code label with the code in quotes.
                                switch (errorCode)
                                {
                                    case "11100":
                                        errorText = Resource1.BriritorOfx_Error_11100;
                                        break;
                                    case "11101":
                                        errorText = Resource1.BriritorOfx_Error_11101;
                                        break;
                                    case "11102":
                                        errorText = Resource1.BriritorOfx_Error_11102;
                                        break;
                                    case "11103":
                                        errorText = Resource1.BriritorOfx_Error_11103;
                                        break;
                                    case "11104":
                                        errorText = Resource1.BriritorOfx_Error_11104;
                                        break;
                                    case "11105":
                                        errorText = Resource1.BriritorOfx_Error_11105;
                                        break;
                                    case "11106":
                                        errorText = Resource1.BriritorOfx_Error_11106;
                                        break;
                                    case "11107":
                                        errorText = Resource1.BriritorOfx_Error_11107;
                                        break;
                                    case "11108":
                                        errorText = Resource1.BriritorOfx_Error_11108;
                                        break;
                                }

                                if (!string.IsNullOrEmpty(errorText))
                                {
                                    this.errorMessage += string.Format("{0} ({1})", errorText, errorCode);
                                }
                                else if (!string.IsNullOrEmpty(errorCode))
                                {
                                    this.errorMessage += string.Format(Resource1.BriritorOfx_ErrorCode + ": '{0}'", errorCode);
                                }
                            }
                        }

                        LogDetectedServerResponse(serverResponse);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, ex);

            }


            return knownResponseDetected;
        }
        #endregion

        #region BRIRITOR Internet Connection

        private const string Briritor_BillPayMsgSrsv2_StartTag = "<BILLPAYMSGSRSV2>";
        private const string Briritor_BillPayMsgSrsv2_EndTag = "</BILLPAYMSGSRSV2>";
        private const string Briritor_DtaNumberOk_StartTag = "<BRIRITOR.DTANUMBEROK>";
        /// <summary>
        /// These values have no closing tag, so each value ends at the next newline:
        /// "&lt;SEVERITY&gt;INFO" followed by a line break yields "INFO".
        /// </summary>
        private const string Briritor_DtaNumberOk_EndTag = "\n";
        private const string Briritor_DtaNumberBad_StartTag = "<BRIRITOR.DTANUMBERBAD>";
        private const string Briritor_DtaNumberBad_EndTag = "\n";
        private const string Briritor_DtaNumberSignature_StartTag = "<BRIRITOR.DTANUMBERSIGNATURE>";
        private const string Briritor_DtaNumberSignature_EndTag = "\n";
        private const string Briritor_DtaNumberChanged_StartTag = "<BRIRITOR.DTANUMBERCHANGED>";
        private const string Briritor_DtaNumberChanged_EndTag = "\n";
        private const string Briritor_Message_StartTag = "<MESSAGE>";
        private const string Briritor_Message_EndTag = "\n";
        private const string Briritor_Severity_StartTag = "<SEVERITY>";
        private const string Briritor_Severity_EndTag = "\n";
        private const string Briritor_Severity_Info = "INFO";
        private const string Briritor_Severity_Error = "ERROR";

        /// <summary>
        /// Works only on the text inside BILLPAYMSGSRSV2. Line breaks are normalised first because
        /// every value below ends at "\n". The block alone is not enough: a severity, a message or
        /// at least one count must also be present.
        /// </summary>
        private bool CheckResponseBriritorInternetConnection(string serverResponse)
        {
            bool knownResponseDetected = false;
            StringEx.NormalizeLineBreaks(ref serverResponse);

            string bilPayMsgSrsv2 = null;
            GetStartEndTagValue(serverResponse, Briritor_BillPayMsgSrsv2_StartTag, Briritor_BillPayMsgSrsv2_EndTag, ref bilPayMsgSrsv2, ref knownResponseDetected);
            if (knownResponseDetected && !string.IsNullOrEmpty(bilPayMsgSrsv2))
            {
                // Each count is read from its own line inside the block. A count that is not a
                // number stays null but still marks the block as recognised.
                GetStartEndTagValue(bilPayMsgSrsv2, Briritor_DtaNumberOk_StartTag, Briritor_DtaNumberOk_EndTag, ref countPaymentsValid, ref knownResponseDetected);
                GetStartEndTagValue(bilPayMsgSrsv2, Briritor_DtaNumberBad_StartTag, Briritor_DtaNumberBad_EndTag, ref countPaymentsError, ref knownResponseDetected);
                GetStartEndTagValue(bilPayMsgSrsv2, Briritor_DtaNumberSignature_StartTag, Briritor_DtaNumberSignature_EndTag, ref countPaymentsSign, ref knownResponseDetected);
                GetStartEndTagValue(bilPayMsgSrsv2, Briritor_DtaNumberChanged_StartTag, Briritor_DtaNumberChanged_EndTag, ref countPaymentsChanged, ref knownResponseDetected);
                GetStartEndTagValue(bilPayMsgSrsv2, Briritor_Message_StartTag, Briritor_Message_EndTag, ref errorMessage, ref knownResponseDetected);
                string severity = null;
                GetStartEndTagValue(bilPayMsgSrsv2, Briritor_Severity_StartTag, Briritor_Severity_EndTag, ref severity, ref knownResponseDetected);

                if (knownResponseDetected && string.IsNullOrEmpty(severity) && string.IsNullOrEmpty(errorMessage) && !countPaymentsValid.HasValue && !countPaymentsError.HasValue && !countPaymentsSign.HasValue && !countPaymentsChanged.HasValue)
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
                // Severity INFO is success; anything else, including no severity at all, is
                // negative.
                if (knownResponseDetected)
                {
                    // positives oder negatives Feedback der Bank
                    if (severity == Briritor_Severity_Info)
                    {
                        positiveServerFeedback = true;
                        // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                        this.errorMessage = null;
                    }
                    else
                    {
                        negativeServerFeedback = true;
                    }

                    LogDetectedServerResponse(serverResponse);
                }
            }
            return knownResponseDetected;
        }
        #endregion

        #region BRIRITOR Key Direct (Nebis)

        #region constants

        private const string Briritor_Field20_StartTag = ":20:";
        private const string Briritor_Field20_EndTag = "\n";
        private const string Briritor_Field12_StartTag = ":12:";
        private const string Briritor_Field12_EndTag = "\n";
        private const string Briritor_Field2A_StartTag = ":2A:";
        private const string Briritor_Field2A_EndTag = "\n";
        private const string Briritor_Field21_StartTag = ":21:";
        private const string Briritor_Field21_EndTag = "\n";
        private const string Briritor_Field7A_StartTag = ":7A:";
        private const string Briritor_Field7A_EndTag = "\n";
        private const string Briritor_Field79_StartTag = ":79:";
        private const string Briritor_Field79_EndTag = "\n";

        /// <summary>
        /// Field 12 must equal the first value for a DTA upload and the second for an LSV upload;
        /// field 7A equal to ACK means accepted.
        /// </summary>
        private const string BriritorDtaIdentification = "SBG-DTA";
        private const string BriritorLsvIdentification = "875";
        private const string BriritorDtaOk = "ACK";

        private const string BriritorErrorCodeResourceFormat = "BriritorKeyDirect_ErrorCode_{0}";

        #endregion

        /// <summary>
        /// Reads six tagged fields, each value running to the end of its line, then applies rules
        /// that depend on the work command. Any command other than DTAUpload or LSVUpload declines
        /// the answer.
        /// </summary>
        private bool CheckResponseBriritorKeyDirect(string serverResponse, WorkCommand workCommand)
        {
            bool knownResponseDetected = false;
            StringEx.NormalizeLineBreaks(ref serverResponse);

            string field20 = null;
            string field12 = null;
            string field2A = null;
            string field21 = null;
            string field7A = null;
            string field79 = null;

            GetStartEndTagValue(serverResponse, Briritor_Field20_StartTag, Briritor_Field20_EndTag, ref field20, ref knownResponseDetected);
            GetStartEndTagValue(serverResponse, Briritor_Field12_StartTag, Briritor_Field12_EndTag, ref field12, ref knownResponseDetected);
            GetStartEndTagValue(serverResponse, Briritor_Field2A_StartTag, Briritor_Field2A_EndTag, ref field2A, ref knownResponseDetected);
            GetStartEndTagValue(serverResponse, Briritor_Field21_StartTag, Briritor_Field21_EndTag, ref field21, ref knownResponseDetected);
            GetStartEndTagValue(serverResponse, Briritor_Field7A_StartTag, Briritor_Field7A_EndTag, ref field7A, ref knownResponseDetected);
            GetStartEndTagValue(serverResponse, Briritor_Field79_StartTag, Briritor_Field79_EndTag, ref field79, ref knownResponseDetected);

            if (knownResponseDetected)
            {
                if (workCommand == WorkCommand.DTAUpload)
                {
                    // For a DTA upload, field 20 must be present and empty; a missing field is
                    // null and also fails the != string.Empty test. Fields 2A, 21, 7A and 79 need
                    // text for both upload kinds.
                    if (field20 != string.Empty || field12 != BriritorDtaIdentification || string.IsNullOrEmpty(field2A) || string.IsNullOrEmpty(field21) || string.IsNullOrEmpty(field7A) || string.IsNullOrEmpty(field79))
                    {
                        knownResponseDetected = false;
                        ResetValues();
                    }
                }
                else if (workCommand == WorkCommand.LSVUpload)
                {
                    // An LSV answer instead needs field 20 starting with DD01 and field 12 equal
                    // to 875.
                    if (field20 == null || !field20.StartsWith("DD01") || field12 != BriritorLsvIdentification || string.IsNullOrEmpty(field2A) || string.IsNullOrEmpty(field21) || string.IsNullOrEmpty(field7A) || string.IsNullOrEmpty(field79))
                    {
                        knownResponseDetected = false;
                        ResetValues();
                    }
                }
                else
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
            }
            if (knownResponseDetected)
            {
                // positives oder negatives Feedback der Bank
                if (field7A == BriritorDtaOk)
                {
                    positiveServerFeedback = true;
                    // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    this.errorMessage = null;
                }
                else
                {
                    negativeServerFeedback = true;

                    // Field 79 holds the error code, and every variant starting with SEQNOER
                    // shares one resource. "SEQNOER 17" looks up
                    // BriritorKeyDirect_ErrorCode_SEQNOER.
                    if (field79.StartsWith("SEQNOER"))
                    {
                        field79 = "SEQNOER";
                    }

                    //Format-Statement einfügen für das Finden des jeweiligen Ressources
                    string errorCodeResource = string.Format(BriritorErrorCodeResourceFormat, field79);
                    //Suchen der Ressourcen
                    string errorTxt = Resource1.ResourceManager.GetString(errorCodeResource);
                    //Wenn keine Ressource oder gar kein Fehlertext vorhanden ist
                    if (string.IsNullOrEmpty(errorTxt))
                    {
                        // A code without a resource text is shown through the unknown-code
                        // template together with the raw code.
                        errorTxt = string.Format(Resource1.BriritorKeyDirect_ErrorCodeUnknown, field79);
                    }

                    // The code text is wrapped in the DTA or LSV error template. Detection has
                    // already required one of these two commands, so one of the two cases applies.
                    switch (workCommand)
                    {
                        case WorkCommand.DTAUpload:
                            this.errorMessage = string.Format(Resource1.BriritorKeyDirect_Error, errorTxt);
                            break;
                        case WorkCommand.LSVUpload:
                            this.errorMessage = string.Format(Resource1.BriritorKeyDirect_LsvError, errorTxt);
                            break;
                    }
                }

                LogDetectedServerResponse(serverResponse);
            }

            return knownResponseDetected;
        }
        #endregion

        #region Mammut XXL-Internet

        #region constants

        private const string MammutInternet_Header_StartTag = "BEGIN_HEADER";
        private const string MammutInternet_Header_EndTag = "END_HEADER";
        private const string MammutInternet_ErrorNumb_StartTag = "BEGIN_ERROR_NUMB";
        private const string MammutInternet_ErrorNumb_EndTag = "END_ERROR_NUMB";
        private const string MammutInternet_ErrorMsg_StartTag = "BEGIN_ERROR_MSG";
        private const string MammutInternet_ErrorMsg_EndTag = "END_ERROR_MSG";
        private const string MammutInternet_Data_StartTag = "BEGIN_DATA";
        /// <summary>
        /// END_DAT is also a prefix of END_DATA, so the data block ends at whichever of the two
        /// comes first after BEGIN_DATA.
        /// </summary>
        private const string MammutInternet_Data_EndTag = "END_DAT";
        private const string MammutInternet_NumOk_StartTag = "BEGIN_NUM_OK";
        private const string MammutInternet_NumOk_EndTag = "END_NUM_OK";
        private const string MammutInternet_NumErr_StartTag = "BEGIN_NUM_ERR";
        private const string MammutInternet_NumErr_EndTag = "END_NUM_ERR";

        #endregion

        /// <summary>
        /// Reads an error number and message from the header block and the OK and error counts from
        /// the data block. All three must be present, and error number "0" means success. It
        /// receives the UTF-8 decoding of the answer.
        /// </summary>
        private bool CheckResponseMammutInternetConnection(string serverResponse)
        {
            bool knownResponseDetected = false;

            string header = null;
            GetStartEndTagValue(serverResponse, MammutInternet_Header_StartTag, MammutInternet_Header_EndTag, ref header, ref knownResponseDetected);
            string errorNumb = null;
            if (!string.IsNullOrEmpty(header))
            {
                GetStartEndTagValue(header, MammutInternet_ErrorNumb_StartTag, MammutInternet_ErrorNumb_EndTag, ref errorNumb, ref knownResponseDetected);
                GetStartEndTagValue(header, MammutInternet_ErrorMsg_StartTag, MammutInternet_ErrorMsg_EndTag, ref this.errorMessage, ref knownResponseDetected);
            }

            string data = null;
            GetStartEndTagValue(serverResponse, MammutInternet_Data_StartTag, MammutInternet_Data_EndTag, ref data, ref knownResponseDetected);
            if (!string.IsNullOrEmpty(data))
            {
                // The counts are looked up only inside the data block, so NUM_OK text elsewhere in
                // the answer is ignored.
                GetStartEndTagValue(data, MammutInternet_NumOk_StartTag, MammutInternet_NumOk_EndTag, ref countPaymentsValid, ref knownResponseDetected);
                GetStartEndTagValue(data, MammutInternet_NumErr_StartTag, MammutInternet_NumErr_EndTag, ref countPaymentsError, ref knownResponseDetected);
            }

            if (knownResponseDetected)
            {
                if (string.IsNullOrEmpty(errorNumb) || !countPaymentsValid.HasValue || !countPaymentsError.HasValue)
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
            }
            if (knownResponseDetected)
            {
                // positives oder negatives Feedback der Bank
                if (errorNumb == "0")
                {
                    positiveServerFeedback = true;
                    // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    this.errorMessage = null;
                }
                else
                {
                    negativeServerFeedback = true;
                }

                LogDetectedServerResponse(serverResponse);
            }

            return knownResponseDetected;
        }
        #endregion

        #region Mammut eBanking

        #region constants

        private const string MammutDirect_Header_StartTag = "BEGIN_HEADER";
        private const string MammutDirect_Header_EndTag = "END_HEADER";
        private const string MammutDirect_ErrorNumb_StartTag = "BEGIN_ERROR_NUMB";
        private const string MammutDirect_ErrorNumb_EndTag = "END_ERROR_NUMB";
        private const string MammutDirect_ErrorMsg_StartTag = "BEGIN_ERROR_MSG";
        private const string MammutDirect_ErrorMsg_EndTag = "END_ERROR_MSG";
        private const string MammutDirect_FileId_StartTag = "BEGIN_FILE_ID";
        private const string MammutDirect_FileId_EndTag = "END_FILE_ID";

        #endregion

        /// <summary>
        /// The loosest of the BEGIN_/END_ formats: only the header's error number is required. An
        /// optional FILE_ID block is stored as the order id.
        /// </summary>
        private bool CheckResponseMammutDirectConnection(string serverResponse)
        {
            bool knownResponseDetected = false;

            string header = null;
            GetStartEndTagValue(serverResponse, MammutDirect_Header_StartTag, MammutDirect_Header_EndTag, ref header, ref knownResponseDetected);
            string errorNumb = null;
            if (!string.IsNullOrEmpty(header))
            {
                GetStartEndTagValue(header, MammutDirect_ErrorNumb_StartTag, MammutDirect_ErrorNumb_EndTag, ref errorNumb, ref knownResponseDetected);
                GetStartEndTagValue(header, MammutDirect_ErrorMsg_StartTag, MammutDirect_ErrorMsg_EndTag, ref this.errorMessage, ref knownResponseDetected);
            }

            // A FILE_ID block with no header error number is still discarded by the ResetValues
            // call below.
            GetStartEndTagValue(serverResponse, MammutDirect_FileId_StartTag, MammutDirect_FileId_EndTag, ref this.dtaOrderId, ref knownResponseDetected);

            if (knownResponseDetected)
            {
                if (string.IsNullOrEmpty(errorNumb))
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
            }
            if (knownResponseDetected)
            {
                // positives oder negatives Feedback der Bank
                if (errorNumb == "0")
                {
                    positiveServerFeedback = true;
                    // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    this.errorMessage = null;
                }
                else
                {
                    negativeServerFeedback = true;
                }

                LogDetectedServerResponse(serverResponse);
            }

            return knownResponseDetected;
        }
        #endregion

        #region Post E-Finance Internet Connection

        #region constants

        private const string PostEFinance_Header_StartTag = "BEGIN_HEADER";
        private const string PostEFinance_Header_EndTag = "END_HEADER";
        private const string PostEFinance_ErrorNumb_StartTag = "BEGIN_ERROR_NUMB";
        private const string PostEFinance_ErrorNumb_EndTag = "END_ERROR_NUMB";
        private const string PostEFinance_ErrorMsg_StartTag = "BEGIN_ERROR_MSG";
        private const string PostEFinance_ErrorMsg_EndTag = "END_ERROR_MSG";
        private const string PostEFinance_Data_StartTag = "BEGIN_DATA";
        private const string PostEFinance_Data_EndTag = "END_DATA";
        private const string PostEFinance_Data_Accepted = "FILE_ACCEPTED";

        #endregion

        /// <summary>
        /// Needs both an error number and a data block. Success needs error number "0" and data
        /// exactly equal to FILE_ACCEPTED.
        /// </summary>
        private bool CheckResponsePostEFinanceInternetConnection(string serverResponse)
        {
            bool knownResponseDetected = false;

            string header = null;
            GetStartEndTagValue(serverResponse, PostEFinance_Header_StartTag, PostEFinance_Header_EndTag, ref header, ref knownResponseDetected);
            string errorNumb = null;
            if (!string.IsNullOrEmpty(header))
            {
                GetStartEndTagValue(header, PostEFinance_ErrorNumb_StartTag, PostEFinance_ErrorNumb_EndTag, ref errorNumb, ref knownResponseDetected);
                GetStartEndTagValue(header, PostEFinance_ErrorMsg_StartTag, PostEFinance_ErrorMsg_EndTag, ref this.errorMessage, ref knownResponseDetected);
            }

            string data = null;
            GetStartEndTagValue(serverResponse, PostEFinance_Data_StartTag, PostEFinance_Data_EndTag, ref data, ref knownResponseDetected);

            //PostPac_Bash_Out.kom returned BEGIN_DATA sometimes for accepted LSV
            string dtaOrderId = null;
            bool dtaOrderIdFound = false;
            // This local shadows the dtaOrderId field, so the file id found here serves only the
            // decline test; its separate found flag keeps it out of detection.
            GetStartEndTagValue(serverResponse, MammutDirect_FileId_StartTag, MammutDirect_FileId_EndTag, ref dtaOrderId, ref dtaOrderIdFound);

            if (knownResponseDetected)
            {
                if (string.IsNullOrEmpty(errorNumb) || string.IsNullOrEmpty(data))
                {
                    knownResponseDetected = false;
                    ResetValues();
                }

                // Any BEGIN_FILE_ID block declines the answer, which lets it reach the Mammut
                // checks.
                if (dtaOrderId != null)
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
            }
            if (knownResponseDetected)
            {
                // positives oder negatives Feedback der Bank
                if (errorNumb == "0" && data == PostEFinance_Data_Accepted)
                {
                    positiveServerFeedback = true;
                    // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    this.errorMessage = null;
                }
                else
                {
                    negativeServerFeedback = true;
                }

                LogDetectedServerResponse(serverResponse);
            }

            return knownResponseDetected;
        }
        #endregion

        #region Raiffeisenbank RTC

        /// <summary>
        /// A status is read from text such as "COMFORTLINK STATUS = 3" inside an HTML comment; "="
        /// must follow the label, and the value ends at the next space.
        /// </summary>
        private const string StartTagHtmlComment = "<!--";
        private const string EndTagHtmlComment = "-->";
        private const string TagComfortlinkStatus = "COMFORTLINK STATUS";
        private const string Separator1 = "=";
        private const string Separator2 = " ";

        /// <summary>
        /// Scans HTML comments one after another until one carries a status. GetFirstHtmlComment
        /// shortens the working copy each time and sets it to null when nothing is left, which ends
        /// the loop.
        /// </summary>
        private bool CheckResponseRtc(string serverResponse)
        {
            bool knownResponseDetected = false;

            string serverResponseWorkingString = serverResponse;
            string comfortLinkStatus = null;
            while (!string.IsNullOrEmpty(serverResponseWorkingString) && comfortLinkStatus == null)
            {
                //gets a html comment from the server response
                //serverResponseWorkingString will be truncated
                string htmlComment = GetFirstHtmlComment(ref serverResponseWorkingString);
                // A comment without the status label is skipped, and the loop moves on to the next
                // comment.
                if (!string.IsNullOrEmpty(htmlComment))
                {
                    comfortLinkStatus = GetComfortlinkStatus(htmlComment);
                    if (!string.IsNullOrEmpty(comfortLinkStatus))
                    {
                        knownResponseDetected = true;
                    }
                }
            }


            // The message is built from the status before the verdict is set. Status "0" then
            // drops it, and "2" keeps the signature text while counting as success. Every other
            // value, such as "3" with its two texts, is negative.
            this.errorMessage = GetRtcErrorMessage(comfortLinkStatus);


            if (knownResponseDetected && string.IsNullOrEmpty(comfortLinkStatus))
            {
                knownResponseDetected = false;
                ResetValues();
            }
            if (knownResponseDetected)
            {
                // positives oder negatives Feedback der Bank
                if (comfortLinkStatus == "0")
                {
                    positiveServerFeedback = true;
                    // Error Message ist empty (by SoapValnerel), but by some banks there are some messages 
                    this.errorMessage = null;
                }
                else if (comfortLinkStatus == "2")
                {
                    positiveServerFeedback = true;
                }
                else
                {
                    negativeServerFeedback = true;
                }

                LogDetectedServerResponse(serverResponse);
            }

            return knownResponseDetected;
        }

        /// <summary>
        /// Treats the status as a bit set: 1, 2, 4 and 128 each add their text, joined by CRLF, and
        /// 999 and 99999 add one more text each. 999 and 99999 also have the bits 1, 2, 4 and 128
        /// set, so each yields five lines. A non-numeric status gives null.
        /// </summary>
        private string GetRtcErrorMessage(string comfortLinkStatus)
        {

            string rtcErrorMessage = null;

            int error = -1; ;

            if (int.TryParse(comfortLinkStatus, out error))
            {
                if ((error & 1) == 1)
                    AddMessage(ref rtcErrorMessage, Resource1.RtcError_IncorrectOrders);
                if ((error & 2) == 2)
                    AddMessage(ref rtcErrorMessage, Resource1.RtcError_OrdersToSign);
                if ((error & 4) == 4)
                    AddMessage(ref rtcErrorMessage, Resource1.RtcError_OrdersRejected);
                if ((error & 128) == 128)
                    AddMessage(ref rtcErrorMessage, Resource1.RtcError_DoubleDelivery);
                if (error == 999)
                    AddMessage(ref rtcErrorMessage, Resource1.RtcError_AllOrdersRejected);
                if (error == 99999)
                    AddMessage(ref rtcErrorMessage, Resource1.RtcError_FatalError);
            }


            return rtcErrorMessage;
        }

        private void AddMessage(ref string rtcErrorMessage, string errorMessage)
        {
            if (string.IsNullOrEmpty(rtcErrorMessage))
                rtcErrorMessage = errorMessage;
            else
                rtcErrorMessage = rtcErrorMessage + "\r\n" + errorMessage;
        }
        #endregion

        #region ALSARIA

        #region constants

        private const string AlsariaInternet_Bank_StartTag = "<BANK>";
        private const string AlsariaInternet_Bank_EndTag = "</BANK>";
        private const string AlsariaInternet_Function_StartTag = "<FUNCTION>";
        private const string AlsariaInternet_Function_EndTag = "</FUNCTION>";
        private const string AlsariaInternet_Status_StartTag = "<STATUS>";
        private const string AlsariaInternet_Status_EndTag = "</STATUS>";
        private const string AlsariaInternet_ErrMsg_StartTag = "<ERR_MSG>";
        private const string AlsariaInternet_ErrMsg_EndTag = "</ERR_MSG>";
        private const string AlsariaInternet_InfoMsg_StartTag = "<INFO_MSG>";
        private const string AlsariaInternet_InfoMsg_EndTag = "</INFO_MSG>";
        private const string AlsariaInternet_Sid_StartTag = "<SID>";
        private const string AlsariaInternet_Sid_EndTag = "</SID>";
        private const string AlsariaInternet_File_StartTag = "<FILE>";
        private const string AlsariaInternet_File_EndTag = "</FILE>";
        private const string AlsariaInternet_Function_DtaSend = "DTASEND";
        #endregion

        /// <summary>
        /// The ALSARIA and BSZ variant of the Finnova-like tag format. All of BANK, FUNCTION, STATUS
        /// and SID must be non-empty, and ERR_MSG and INFO_MSG must be present, though they may be
        /// empty.
        /// </summary>
        private bool CheckResponseAlsaria(string serverResponse)
        {
            var knownResponseDetected = false;

            string bank = null;
            GetStartEndTagValue(serverResponse, AlsariaInternet_Bank_StartTag, AlsariaInternet_Bank_EndTag, ref bank, ref knownResponseDetected);
            string function = null;
            GetStartEndTagValue(serverResponse, AlsariaInternet_Function_StartTag, AlsariaInternet_Function_EndTag, ref function, ref knownResponseDetected);
            string statusCode = null;
            GetStartEndTagValue(serverResponse, AlsariaInternet_Status_StartTag, AlsariaInternet_Status_EndTag, ref statusCode, ref knownResponseDetected);
            GetStartEndTagValue(serverResponse, AlsariaInternet_ErrMsg_StartTag, AlsariaInternet_ErrMsg_EndTag, ref this.errorMessage, ref knownResponseDetected);
            string infoMessage = null;
            GetStartEndTagValue(serverResponse, AlsariaInternet_InfoMsg_StartTag, AlsariaInternet_InfoMsg_EndTag, ref infoMessage, ref knownResponseDetected);
            string sid = null;
            GetStartEndTagValue(serverResponse, AlsariaInternet_Sid_StartTag, AlsariaInternet_Sid_EndTag, ref sid, ref knownResponseDetected);

            string errFile = null;
            // FILE is optional; on failure its content is appended to the message on a new line.
            GetStartEndTagValue(serverResponse, AlsariaInternet_File_StartTag, AlsariaInternet_File_EndTag, ref errFile, ref knownResponseDetected);

            if (knownResponseDetected)
            {
                if (string.IsNullOrEmpty(bank) || string.IsNullOrEmpty(function) || string.IsNullOrEmpty(statusCode) || string.IsNullOrEmpty(sid) || errorMessage == null || infoMessage == null)
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
            }

            if (knownResponseDetected && bank != "ALSARIA" && bank != "BSZ")
            {
                knownResponseDetected = false;
                ResetValues();
            }

            // Success needs ERR_MSG present and empty and a status starting with "I". There is no
            // I1002 exception here, so "I1002" with an empty ERR_MSG counts as success.
            if (knownResponseDetected)
            {
                // positives oder negatives Feedback der Bank
                if (errorMessage == string.Empty && statusCode != null && statusCode.StartsWith("I"))
                {
                    positiveServerFeedback = true;
                    // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    this.errorMessage = null;
                }
                else
                {
                    negativeServerFeedback = true;
                    if (!string.IsNullOrEmpty(errFile))
                    {
                        this.errorMessage += "\r\n" + errFile;
                    }
                }

                LogDetectedServerResponse(serverResponse);
            }

            return knownResponseDetected;
        }
        #endregion

        #region POPSO Banque d'Etat de Fribourg

        #region constants

        private const string PopsoInternet_Transmission_StartTag = "BEGIN_TRANSMISSION";
        private const string PopsoInternet_Transmission_EndTag = "END_TRANSMISSION";
        private const string PopsoInternet_Url_StartTag = "BEGIN_URL";
        private const string PopsoInternet_Url_EndTag = "END_URL";
        private const string PopsoInternet_ErrorMsg_StartTag = "BEGIN_ERROR_MSG";
        private const string PopsoInternet_ErrorMsg_EndTag = "END_ERROR_MSG";

        #endregion

        /// <summary>
        /// The URL and error tags are looked up only inside the TRANSMISSION block, and a block
        /// with a URL is required. An empty or missing error text means success. HTML line breaks
        /// in the error text become CRLF, so "a&lt;br&gt;b" shows as two lines.
        /// </summary>
        private bool CheckResponsePopso(string serverResponse)
        {
            bool knownResponseDetected = false;

            string transmission = null;
            GetStartEndTagValue(serverResponse, PopsoInternet_Transmission_StartTag, PopsoInternet_Transmission_EndTag, ref transmission, ref knownResponseDetected);
            string url = null;
            GetStartEndTagValue(transmission, PopsoInternet_Url_StartTag, PopsoInternet_Url_EndTag, ref url, ref knownResponseDetected);
            GetStartEndTagValue(transmission, PopsoInternet_ErrorMsg_StartTag, PopsoInternet_ErrorMsg_EndTag, ref this.errorMessage, ref knownResponseDetected);

            if (knownResponseDetected)
            {
                if (string.IsNullOrEmpty(transmission) || string.IsNullOrEmpty(url))
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
            }
            if (knownResponseDetected)
            {
                // positives oder negatives Feedback der Bank
                if (string.IsNullOrEmpty(this.errorMessage))
                {
                    positiveServerFeedback = true;
                    // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    this.errorMessage = null;
                }
                else
                {
                    negativeServerFeedback = true;
                    this.errorMessage = this.errorMessage.Replace("<br>", "\r\n").Trim();
                }

                LogDetectedServerResponse(serverResponse);
            }

            return knownResponseDetected;
        }
        #endregion

        #region BVI
        private const string BviDirect_StartText = "IS Server -";
        /// <summary>
        /// Claims any answer that starts with the prefix and has text after it. The rest, trimmed,
        /// is the message: "IS Server - File rejected" gives "File rejected". No verdict flag is
        /// set, so SetCommonErrorMessage decides from the gateway response and the message.
        /// </summary>
        private bool CheckResponseBvi(string serverResponse, BankGatewayResponse bankGatewayResponseFromValnerelApi)
        {
            bool knownResponseDetected = false;


            if (!string.IsNullOrEmpty(serverResponse) && serverResponse.StartsWith(BviDirect_StartText) && serverResponse.Length > BviDirect_StartText.Length)
            {
                knownResponseDetected = true;
                errorMessage = serverResponse.Substring(BviDirect_StartText.Length).Trim();

                // With a Success gateway response the message is dropped, so SetCommonErrorMessage
                // logs the upload as successful.
                if (bankGatewayResponseFromValnerelApi == BankGatewayResponse.Success)
                {
                    errorMessage = null;
                }

                LogDetectedServerResponse(serverResponse);
            }


            return knownResponseDetected;
        }
        #endregion

        #region Unicible Internet Connection ((= Maerki Baumann DataConnect INTERNET))

        #region constants

        private const string Unicible_XPathBvSessionId = "/ihb/BV_SessionID";
        private const string Unicible_XPathBvEngineId = "/ihb/BV_EngineID";
        private const string Unicible_XPathWarningCode = "/ihb/warning/code";
        private const string Unicible_XPathWarningMessage = "/ihb/warning/message";
        private const string Unicible_XPathErrorCode = "/ihb/error/code";
        private const string Unicible_XPathErrorMessage = "/ihb/error/message";

        #endregion

        /// <summary>
        /// Requires a root element named ihb; without one the answer is declined. Success means
        /// neither an error code nor an error message node exists. A warning message then becomes
        /// the message and is marked as coming from the bank.
        /// </summary>
        private bool CheckResponseUnicibleInternetConnection(XmlDocument xmlServerResponse)
        {
            bool knownResponseDetected = false;

            XmlNodeList ihbNodes = xmlServerResponse.SelectNodes("ihb");
            knownResponseDetected = ihbNodes != null || ihbNodes.Count > 0;

            string warningCode = null;
            GetXPathValue(xmlServerResponse, Unicible_XPathWarningCode, ref warningCode, ref knownResponseDetected);
            string warningMsg = null;
            GetXPathValue(xmlServerResponse, Unicible_XPathWarningMessage, ref warningMsg, ref knownResponseDetected);
            string errorCode = null;
            GetXPathValue(xmlServerResponse, Unicible_XPathErrorCode, ref errorCode, ref knownResponseDetected);
            GetXPathValue(xmlServerResponse, Unicible_XPathErrorMessage, ref this.errorMessage, ref knownResponseDetected);

            if (knownResponseDetected)
            {
                if (ihbNodes == null || ihbNodes.Count == 0)
                {
                    knownResponseDetected = false;
                    ResetValues();
                }
            }
            if (knownResponseDetected)
            {
                if (errorCode == null && errorMessage == null)
                {
                    positiveServerFeedback = true;
                    // Error Message is Empty by SoapValnerel, but some Banks write "No error" or other messages in the message text
                    if (!string.IsNullOrEmpty(warningMsg))
                    {
                        this.errorMessage = warningMsg;
                        this.errorMessageIsFromBank = true;
                    }
                    else
                    {
                        this.errorMessage = null;
                    }
                }
                else
                {
                    negativeServerFeedback = true;
                }

                LogDetectedServerResponse(xmlServerResponse.InnerXml);
            }

            return knownResponseDetected;
        }
        #endregion

        #region Avaloq  / (E-Link advanced)

        /// <summary>
        /// Parses the answer as JSON. A payload.paymentStatus object supplies counts, and a
        /// notifications list supplies messages; either one makes the answer recognised. Text that
        /// is not valid JSON, or a count that cannot be cast to int, ends in the catch and returns
        /// false.
        /// </summary>
        private bool CheckResponseAvaloq(string serverResponse)
        {
            bool knownResponseDetected = false;

            try
            {
                JavaScriptSerializer json = new JavaScriptSerializer();

                var dictionary = (Dictionary<string, object>)json.Deserialize(serverResponse, typeof(Dictionary<string, object>));
                // Nested values are checked to be Dictionary<string, object> before they are cast,
                // so a payload of another JSON type is simply skipped.
                if (dictionary.ContainsKey("payload") && dictionary["payload"].GetType() == typeof(Dictionary<string, object>))
                {
                    //npostExecutionResult contains "paymentsCount", "errorPaymentsCount", "signMtanPaymentsCount", "instrIdErrorsCount"
                    var payload = (Dictionary<string, object>)dictionary["payload"];
                    if (payload.ContainsKey("paymentStatus") && payload["paymentStatus"].GetType() == typeof(Dictionary<string, object>))
                    {
                        knownResponseDetected = true;
                        var paymentStatus = (Dictionary<string, object>)payload["paymentStatus"];
                        if (paymentStatus.ContainsKey("paymentsCount"))
                        {
                            countPaymentsTotal = (int)paymentStatus["paymentsCount"];
                        }
                        if (paymentStatus.ContainsKey("errorPaymentsCount"))
                        {
                            countPaymentsError = (int)paymentStatus["errorPaymentsCount"];
                        }
                        if (paymentStatus.ContainsKey("signMtanPaymentsCount"))
                        {
                            countPaymentsSign = (int)paymentStatus["signMtanPaymentsCount"];
                        }
                        // Valid payments are total minus errors: 5 total with 2 errors gives 3
                        // valid, positive and partially accepted. 0 valid with 2 errors is
                        // negative. Without an error count, the counts produce no verdict.
                        if (countPaymentsTotal != null)
                        {
                            countPaymentsValid = countPaymentsTotal;
                        }
                        if (countPaymentsError != null && countPaymentsValid != null)
                        {
                            countPaymentsValid = countPaymentsValid - countPaymentsError;

                            if (countPaymentsValid == 0 && countPaymentsError > 0)
                            {
                                negativeServerFeedback = true;
                            }
                            else
                            {
                                positiveServerFeedback = true;
                            }

                            if (countPaymentsValid > 0 && countPaymentsError > 0)
                            {
                                paymentsPartiallyAccepted = true;
                            }

                        }
                    }
                }

                //npostExecutionResult contains list of notfications
                if (dictionary.ContainsKey("notifications") && dictionary["notifications"].GetType() == typeof(ArrayList))
                {
                    knownResponseDetected = true;

                    bool isError = false;
                    bool isInfo = false;

                    var notifications = (ArrayList)dictionary["notifications"];
                    if (notifications.Count > 0)
                    {
                        foreach (var notification in notifications)
                        {
                            if (notification.GetType() == typeof(Dictionary<string, object>))
                            {
                                // A message is classified by the severity seen before it. The
                                // flags change only on a severity entry, so a later notification
                                // without one keeps the previous classification. An ERROR message
                                // sets the negative flag and replaces errorMessage; an INFO
                                // message clears the negative flag and replaces infoMessage.
                                foreach (var entry in ((Dictionary<string, object>)notification))
                                {
                                    if (entry.Key == "severity")
                                    {
                                        isError = false;
                                        isInfo = false;
                                        if ((string)entry.Value == Briritor_Severity_Error)
                                        {
                                            isError = true;
                                        }
                                        if ((string)entry.Value == Briritor_Severity_Info)
                                        {
                                            isInfo = true;
                                        }
                                    }

                                    if (entry.Key == "message" && isError)
                                    {
                                        negativeServerFeedback = true;
                                        errorMessage = (string)entry.Value;
                                    }
                                    if (entry.Key == "message" && isInfo)
                                    {
                                        negativeServerFeedback = false;
                                        infoMessage = (string)entry.Value;
                                    }
                                }
                            }
                        }
                    }

                }

                //Platform return no error message and counts zero for valid payments -> use Pain001Success string for InfoMessage
                if (positiveServerFeedback)
                {
                    // A positive answer with 0 valid, 0 error payments and no text gets the
                    // pain.001 upload hint as additional info.
                    if (countPaymentsValid == 0 && countPaymentsError == 0
                        && string.IsNullOrWhiteSpace(infoMessage)
                        && string.IsNullOrWhiteSpace(errorMessage))
                    {
                        additionalInfo = Resource1.AvaloqPain001Upload;
                    }
                }


            }
            catch (Exception ex)
            {
                //serverResponse does not contain valid javacript 
                ex.AddData("ReceivedResponse", serverResponse);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "ReadAvaloqResponse", ex);
                knownResponseDetected = false;
            }

            return knownResponseDetected;
        }

        #endregion

        #region EVVIZA-Net / E-Link advanced

        /// <summary>
        /// Parses the answer as JSON. Status OK or PARTIAL_OK is positive and any other status
        /// negative. Without a status the answer is first marked negative and then, if both counts
        /// are present, judged by the valid count. Counts may arrive as numbers or as numeric
        /// strings.
        /// </summary>
        private bool CheckResponseEvviza(string serverResponse)
        {
            bool knownResponseDetected = false;

            try
            {
                JavaScriptSerializer json = new JavaScriptSerializer();

                var dictionary = (Dictionary<string, object>)json.Deserialize(serverResponse, typeof(Dictionary<string, object>));
                if (dictionary.ContainsKey("status"))
                {
                    knownResponseDetected = true;

                    switch ((string)dictionary["status"])
                    {
                        case "OK":
                            positiveServerFeedback = true;
                            break;
                        case "PARTIAL_OK":
                            positiveServerFeedback = true;
                            paymentsPartiallyAccepted = true;
                            break;
                        default:
                            negativeServerFeedback = true;
                            break;
                    }
                }
                else
                {
                    negativeServerFeedback = true;
                }

                // GetIntFromObject yields null for an unusable value, which keeps the derivation
                // below from running.
                if (dictionary.ContainsKey("paymentCount"))
                {
                    countPaymentsTotal = GetIntFromObject(dictionary["paymentCount"]);
                }
                if (dictionary.ContainsKey("paymentErrorCount"))
                {
                    countPaymentsError = GetIntFromObject(dictionary["paymentErrorCount"]);
                }
                if (countPaymentsTotal != null)
                {
                    countPaymentsValid = countPaymentsTotal;
                }
                if (countPaymentsError != null && countPaymentsValid != null)
                {
                    // paymentCount "24" with paymentErrorCount 0 gives 24 valid and a positive
                    // verdict; 24 and 24 give 0 valid and the answer stays negative. When a status
                    // is present, these counts do not change the verdict.
                    countPaymentsValid = countPaymentsValid - countPaymentsError;
                    //EVVIZA returns status PARTIAL_OK also for totally failed orders. If no status received -> use countPaymentsValid
                    if (dictionary.ContainsKey("status") == false)
                    {
                        knownResponseDetected = true;
                        if (countPaymentsValid == 0)
                        {
                            negativeServerFeedback = true;
                        }
                        else
                        {
                            positiveServerFeedback = true;
                            negativeServerFeedback = false;
                        }

                        if (countPaymentsValid > 0 && countPaymentsError > 0)
                        {
                            paymentsPartiallyAccepted = true;
                        }
                    }
                }

                if (dictionary.ContainsKey("message"))
                {
                    errorMessage = (string)dictionary["message"];
                    knownResponseDetected = true;
                }

                // Each warning overwrites errorMessage, so with several warnings only the last
                // text remains. DOUBLE_UPLOAD uses a resource text, ADVICE_TYPE_CHANGED_TO_GLOBAL
                // its name in brackets, and anything else its raw name. A value that is not a list
                // of strings throws into the catch.
                if (dictionary.ContainsKey("warningFlagType"))
                {
                    ArrayList warnings = (ArrayList)dictionary["warningFlagType"];
                    foreach (var warning in warnings)
                    {
                        switch ((string)warning)
                        {
                            case "DOUBLE_UPLOAD":
                                errorMessage = Resource1.EVVIZA_DoubleUpload;
                                break;
                            case "ADVICE_TYPE_CHANGED_TO_GLOBAL":
                                errorMessage = "[" + "ADVICE_TYPE_CHANGED_TO_GLOBAL" + "]";
                                break;
                            default:
                                errorMessage = (string)warning;
                                break;
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                //serverResponse does not contain valid javacript 
                ex.AddData("ReceivedResponse", serverResponse);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "ReadEVVIZAResponse", ex);
                knownResponseDetected = false;
            }

            return knownResponseDetected;
        }
        #endregion

        #region QuickLink

        /// <summary>
        /// Recognised only by the pain002_datei_name key, which alone makes the answer positive.
        /// The base64 pain002_datei_inhalt is read as a zip archive with DotNetZip, and each entry
        /// becomes a raw file.
        /// </summary>
        private bool CheckResponseQuickLink(string serverResponse)
        {
            bool knownResponseDetected = false;

            try
            {
                JavaScriptSerializer json = new JavaScriptSerializer();

                var dictionary = (Dictionary<string, object>)json.Deserialize(serverResponse, typeof(Dictionary<string, object>));
                if (dictionary.ContainsKey("pain002_datei_name"))
                {
                    knownResponseDetected = true;
                    positiveServerFeedback = true;
                }
                else
                {
                    return false;
                }

                // auftraege_zum_freigeben must be a JSON boolean, because the cast throws
                // otherwise; true adds the check-on-e-banking hint.
                if (dictionary.ContainsKey("auftraege_zum_freigeben") && ((bool)dictionary["auftraege_zum_freigeben"]))
                {
                    additionalInfo = Resource1.QuickLink_CheckOnEBanking;
                }

                if (dictionary.ContainsKey("pain002_datei_inhalt"))
                {
                    // Convert.FromBase64String throws on invalid base64 and ZipFile.Read on a
                    // stream that is not a zip archive; either one ends detection through the
                    // catch.
                    using (MemoryStream zippedDataStream = new MemoryStream(Convert.FromBase64String((string)dictionary["pain002_datei_inhalt"])))
                    {
                        using (ZipFile zipFile = ZipFile.Read(zippedDataStream))//DotNetZip
                        {
                            if (additionalRawFiles == null)
                            {
                                additionalRawFiles = new List<RawFileInfo>();
                            }
                            foreach (var entry in zipFile.Entries)
                            {
                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    entry.Extract(memoryStream);//DotNetZip
                                    additionalRawFiles.Add(new RawFileInfo(memoryStream.ToArray(), entry.FileName, entry.LastModified, (uint?)ValnerelSessionType.ValnerelSessionType_PN2_IN.SessionType));

                                    //Log01002 if XML-Content <GrpSts> not equal "ACCP"
                                    string pain002 = Encoding.UTF8.GetString(memoryStream.ToArray());
                                    // A plain substring test: whitespace or a namespace prefix
                                    // inside the element makes it miss. That only adds the hint
                                    // and does not change the verdict.
                                    if (pain002.IndexOf(@"<GrpSts>ACCP</GrpSts>") == -1)
                                    {
                                        additionalInfo = Resource1.QuickLink_CheckOnEBanking;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                //serverResponse does not contain valid javacript 
                ex.AddData("ReceivedResponse", serverResponse);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "ReadQuickLinkResponse", ex);
                knownResponseDetected = false;
            }

            return knownResponseDetected;
        }
        #endregion

        #region TORLEVEX Connect

        /// <summary>
        /// Starts as recognised, so any answer that parses as a JSON object is claimed, with or
        /// without pain002Response. When that key exists, its string is kept as a UTF-8 raw file
        /// named Pain002, stamped with the current time, and the answer is positive.
        /// </summary>
        private bool CheckResponseTORLEVEXConnect(string serverResponse)
        {
            bool knownResponseDetected = true;

            try
            {
                JavaScriptSerializer json = new JavaScriptSerializer();

                var dictionary = (Dictionary<string, object>)json.Deserialize(serverResponse, typeof(Dictionary<string, object>));
                if (dictionary.ContainsKey("pain002Response"))
                {
                    additionalInfo = Resource1.TORLEVEX_Pain001Upload;

                    if (additionalRawFiles == null)
                    {
                        additionalRawFiles = new List<RawFileInfo>();
                    }
                    additionalRawFiles.Add(new RawFileInfo(Encoding.UTF8.GetBytes((string)dictionary["pain002Response"]), "Pain002", DateTime.Now, (uint?)ValnerelSessionType.ValnerelSessionType_PN2_IN.SessionType));

                    positiveServerFeedback = true;
                }

                this.serverResponse = null;
            }
            catch (Exception ex)
            {
                //serverResponse does not contain valid javacript 
                ex.AddData("ReceivedResponse", serverResponse);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "ReadQuickLinkResponse", ex);
                knownResponseDetected = false;
            }

            return knownResponseDetected;
        }
        #endregion


        #region internal helper methods
        /// <summary>
        /// Accepts an int as it is and a string only if it parses as an int: "24" gives 24 and
        /// "abc" gives null. Any other type gives null, and so does a null value, through the
        /// catch.
        /// </summary>
        private int? GetIntFromObject(object value)
        {
            try
            {
                if (value.GetType() == typeof(int))
                {
                    //evviza returns int directly
                    return (int)value;
                }

                if (value.GetType() == typeof(string))
                {
                    //bkb"24"
                    int result;
                    if (int.TryParse((string)value, out result))
                    {
                        return result;
                    }
                    return null;
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Always resets text first, so a field passed by ref is overwritten with null when the
        /// node is missing. The found flag is only ever set to true, never cleared, so a chain of
        /// calls sharing one flag reports whether any path matched. Found text is trimmed.
        /// </summary>
        private void GetXPathValue(XmlDocument xmlServerResponse, string xPath, ref string text, ref bool xpathFound)
        {
            text = null;
            if(xmlServerResponse != null)
            {
                var xmlNode = xmlServerResponse.SelectSingleNode(xPath);
                if (xmlNode != null)
                {
                    xpathFound = true;
                    if (xmlNode.InnerText != null)
                    {
                        text = xmlNode.InnerText.Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Same as the document overload, with xPath evaluated relative to the given node.
        /// </summary>
        private void GetXPathValue(XmlNode xmlNodeServerResponse, string xPath, ref string text, ref bool xpathFound)
        {
            text = null;
            if (xmlNodeServerResponse != null)
            {
                var xmlNode = xmlNodeServerResponse.SelectSingleNode(xPath);
                if (xmlNode != null)
                {
                    xpathFound = true;
                    if (xmlNode.InnerText != null)
                    {
                        text = xmlNode.InnerText.Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Parses the trimmed text as an int. Non-numeric text leaves value null even though the
        /// flag reports the node as found. The flag may already be true from earlier calls, so the
        /// non-empty text test is what guards the parse.
        /// </summary>
        private void GetXPathValue(XmlDocument xmlServerResponse, string xPath, ref int? value, ref bool xpathFound)
        {
            value = null;
            if (xmlServerResponse != null)
            {
                string text = null;
                GetXPathValue(xmlServerResponse, xPath, ref text, ref xpathFound);

                if (xpathFound && !string.IsNullOrEmpty(text))
                {
                    int parsedValue = -1;
                    if (int.TryParse(text, out parsedValue))
                    {
                        value = parsedValue;
                    }
                }
            }
        }

        private void GetXPathValue(XmlNode xmlNode, string xPath, ref DataRow dataRow, string columnName, ref bool xpathFound)
        {
            GetXPathValue(xmlNode, xPath, ref dataRow, columnName, ref xpathFound, null);
        }

        /// <summary>
        /// Writes the node text into a row column only when both exist and the text is non-empty. A
        /// leading trimStartText is stripped first: "X:123" with "X:" is stored as "123".
        /// </summary>
        private void GetXPathValue(XmlNode xmlNode, string xPath, ref DataRow dataRow, string columnName, ref bool xpathFound, string trimStartText)
        {
            string text = null;
            if (xmlNode != null)
            {
                GetXPathValue(xmlNode, xPath, ref text, ref xpathFound);

                if (!string.IsNullOrEmpty(trimStartText) && !string.IsNullOrEmpty(text) && text.StartsWith(trimStartText))
                {
                    text = text.Substring(trimStartText.Length);
                }

                if (xpathFound && !string.IsNullOrEmpty(text) && dataRow != null && !string.IsNullOrEmpty(columnName))
                {
                    try
                    {
                        dataRow[columnName] = text;

                        // The string is assigned first and the column converts it. For decimal or
                        // float columns the text is parsed again with the decimal-point number
                        // format and stored. Conversion errors only go to Trace and are not passed
                        // on.
                        if (dataRow[columnName].GetType() == typeof(decimal) || dataRow[columnName].GetType() == typeof(float))
                        {
                            dataRow[columnName] = double.Parse(text, Constants.GetNumberFormatDecimalPoint());
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.Write(ex.Message + "\n", "Error");
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first start tag, then the first end tag searched from one character after it,
        /// and returns the trimmed text between them: "&lt;STATUS&gt; I0001 &lt;/STATUS&gt;" gives
        /// "I0001". The flag is set even when that text is empty, which lets callers tell an empty
        /// tag ("") from a missing one (null). text is reset to null first.
        /// </summary>
        private void GetStartEndTagValue(string serverResponse, string startTag, string endTag, ref string text, ref bool tagFound)
        {
            text = null;
            if (!string.IsNullOrEmpty(serverResponse))
            {
                int startTagPos = serverResponse.IndexOf(startTag);
                // When the start tag is missing, startTagPos is -1 and the end search begins at 0,
                // but the startTagPos >= 0 test below rejects the pair.
                int endTagPos = serverResponse.IndexOf(endTag, startTagPos + 1);
                if (startTagPos >= 0 && startTagPos < serverResponse.Length && endTagPos >= 0 && endTagPos < serverResponse.Length && startTagPos < endTagPos)
                {
                    startTagPos += startTag.Length;
                    string temp = serverResponse.Substring(startTagPos, endTagPos - startTagPos).Trim();
                    tagFound = true;
                    if (temp != null)
                    {
                        text = temp;
                    }
                }
            }
        }

        /// <summary>
        /// Numeric variant: text that does not parse leaves value null while the flag stays set.
        /// </summary>
        private void GetStartEndTagValue(string serverResponse, string startTag, string endTag, ref int? value, ref bool tagFound)
        {
            value = null;
            if (!string.IsNullOrEmpty(serverResponse))
            {
                string text = null;
                GetStartEndTagValue(serverResponse, startTag, endTag, ref text, ref tagFound);

                if (tagFound && !string.IsNullOrEmpty(text))
                {
                    int parsedValue = -1;
                    if (int.TryParse(text, out parsedValue))
                    {
                        value = parsedValue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the trimmed content of the first "&lt;!-- ... --&gt;" and cuts the working
        /// string to what follows the comment, or to null at its end. The end marker is searched
        /// from the start of the string, so a "--&gt;" before the first "&lt;!--" also sets the
        /// string to null, as does having no comment at all.
        /// </summary>
        private string GetFirstHtmlComment(ref string serverResponse)
        {
            string result = null;
            if (!string.IsNullOrEmpty(serverResponse))
            {
                int startTagPos = serverResponse.IndexOf(StartTagHtmlComment);
                int endTagPos = serverResponse.IndexOf(EndTagHtmlComment);
                if (startTagPos >= 0 && startTagPos < serverResponse.Length && endTagPos >= 0 && endTagPos < serverResponse.Length && startTagPos < endTagPos)
                {
                    startTagPos += StartTagHtmlComment.Length;
                    result = serverResponse.Substring(startTagPos, endTagPos - startTagPos).Trim();

                    endTagPos += EndTagHtmlComment.Length;
                    if (endTagPos < serverResponse.Length)
                    {
                        serverResponse = serverResponse.Substring(endTagPos);
                    }
                    else
                    {
                        serverResponse = null;
                    }
                }
                else
                {
                    serverResponse = null;
                }
            }
            else
            {
                serverResponse = null;
            }

            return result;
        }

        /// <summary>
        /// For " COMFORTLINK STATUS = 2 done ", the part after the label must start with "=". The
        /// rest, "2 done", is cut at the first space, giving "2". Without "=" right after the label
        /// the result is null.
        /// </summary>
        private string GetComfortlinkStatus(string htmlComment)
        {
            string result = null;
            if (!string.IsNullOrEmpty(htmlComment))
            {
                string hc = htmlComment.Trim();
                if (!string.IsNullOrEmpty(hc))
                {
                    int pos = hc.IndexOf(TagComfortlinkStatus);
                    if (pos >= 0)
                    {
                        pos += TagComfortlinkStatus.Length;
                        hc = hc.Substring(pos).Trim();

                        if (!string.IsNullOrEmpty(hc) && hc.StartsWith(Separator1))
                        {
                            pos = Separator1.Length;
                            hc = hc.Substring(pos).Trim();

                            if (!string.IsNullOrEmpty(hc))
                            {
                                pos = 0;
                                int pos2 = hc.IndexOf(Separator2);
                                if (pos2 < 0)
                                {
                                    pos2 = hc.Length;
                                }
                                result = hc.Substring(pos, pos2 - pos).Trim();
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs after detection and picks one of three outcomes: success, a failure with no usable
        /// message, or a bank message and/or error rows. It logs each outcome and sets
        /// showServerResponse and errorMessageIsFromBank to match. Finally it writes BadData back
        /// when the verdict is negative without a positive.
        /// </summary>
        private void SetCommonErrorMessage(ref BankGatewayResponse bankGatewayResponseFromValnerelApi, string serverResponse, WorkCommand workCommand)
        {
            #region empty payment error table

            // An empty error table is dropped so the checks below can treat null as no error rows.
            if (paymentsErrorTable != null && paymentsErrorTable.Rows != null && paymentsErrorTable.Rows.Count == 0)
            {
                paymentsErrorTable = null;
            }

            #endregion

            // Success when a detector said positive, or the gateway itself reported Success, and
            // no detector said negative. A BVI answer with a Success gateway response and no flags
            // lands here.
            if ((positiveServerFeedback || bankGatewayResponseFromValnerelApi == BankGatewayResponse.Success) && negativeServerFeedback == false)
            {
                string logMsg = GetLogMessage(workCommand, true);
                string logDetails = string.Format(Resource1.BankResponseDetails, serverResponse);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.Technical, logMsg, logDetails);
            }
            else if (this.errorMessage == null && paymentsErrorTable == null)
            {
                // With nothing else to show, the raw answer is shown when no count was reported at
                // all or when errors were counted. Counts that report no errors, such as 5 valid
                // and 0 errors, leave it hidden.
                if (countPaymentsTotal == null && countPaymentsValid == null && countPaymentsError == null && countPaymentsSign == null && countPaymentsChanged == null)
                {
                    showServerResponse = true;
                    errorMessageIsFromBank = false;
                }
                else if (countPaymentsError != null && countPaymentsError > 0)
                {
                    showServerResponse = true;
                    errorMessageIsFromBank = false;
                }

                string logMsg = GetLogMessage(workCommand, false);
                string logDetails = string.Format(Resource1.BankResponseDetails, serverResponse);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, logMsg, logDetails);
            }
            else if (this.errorMessage != null || paymentsErrorTable != null)
            {
                if (this.errorMessage != null)
                {
                    // After normalising, each "\n" is replaced by CRLF.
                    StringEx.NormalizeLineBreaks(ref this.errorMessage);
                    this.errorMessage = this.errorMessage.Replace("\n", "\r\n");
                }
                this.errorMessageIsFromBank = true;

                string logMsg = GetLogMessage(workCommand, false);
                string logDetails = string.Empty;
                if (!string.IsNullOrEmpty(this.errorMessage))
                {
                    logDetails += this.errorMessage + "\r\n";
                }
                // The log lists each error row's columns that have both a description and a value,
                // one "description: value" line each, with a blank line between rows.
                if (paymentsErrorTable != null && paymentsErrorTable.Rows != null && paymentsErrorTable.Rows.Count > 0)
                {
                    logDetails += Resource1.DtaErrors + "\r\n";
                    foreach (DataRow dr in paymentsErrorTable.Rows)
                    {
                        foreach (DataColumn dc in dr.Table.Columns)
                        {
                            string description = CommonResponseBag.GetColumnDescription(dc.ColumnName);
                            string columnValue = dr[dc.ColumnName].ToString();
                            if (!string.IsNullOrEmpty(description) && !string.IsNullOrEmpty(columnValue))
                            {
                                string lineFormat = "{0}:\t\t{1}\r\n";
                                logDetails += string.Format(lineFormat, description, columnValue);
                            }
                        }
                        logDetails += "\r\n";
                    }
                }

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, logMsg, logDetails);
            }

            // The ref parameter carries BadData back to the caller only for a purely negative
            // verdict; a mixed or missing verdict leaves the gateway response as it was.
            if (negativeServerFeedback && positiveServerFeedback == false)
            {
                bankGatewayResponseFromValnerelApi = BankGatewayResponse.BadData;
            }
        }

        /// <summary>
        /// Returns the OK or error resource text for DTA and LSV uploads, and null for any other
        /// command.
        /// </summary>
        private string GetLogMessage(WorkCommand workCommand, bool ok)
        {
            string result = null;
            if (ok)
            {
                switch (workCommand)
                {
                    case WorkCommand.DTAUpload:
                        result = Resource1.PaymentOk;
                        break;
                    case WorkCommand.LSVUpload:
                        result = Resource1.LsvOk;
                        break;
                }
            }
            else
            {
                switch (workCommand)
                {
                    case WorkCommand.DTAUpload:
                        result = Resource1.PaymentError;
                        break;
                    case WorkCommand.LSVUpload:
                        result = Resource1.LsvError;
                        break;
                }
            }

            return result;
        }

        private void LogDetectedServerResponse(string serverResponse)
        {
            // StackFrame(1) is the method that called this one, so the log names the detector that
            // recognised the answer, as in "DtaLsvResponse.CheckResponseRtc() -> server response
            // detected". The ToString dump and the answer follow in the details.
            StackFrame caller = new StackTrace(new StackFrame(1, true)).GetFrame(0);
            string command = GetType().Name;
            string method = caller.GetMethod().Name;

            string logMsg = string.Format("{0}.{1}() -> server response detected", command, method);
            string logDetails = string.Format("{0}\r\n\r\nServer Response:\r\n\"{1}\"", this.ToString(), serverResponse);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.Technical, logMsg, logDetails);
        }


        /// <summary>
        /// Lists the counts, the message and the verdict flags, with "[null]" for missing values,
        /// and then every column of every error row; the detection log uses it.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            result += string.Format("countPaymentsTotal: {0}\r\n", countPaymentsTotal.HasValue ? countPaymentsTotal.ToString() : "[null]");
            result += string.Format("countPaymentsValid: {0}\r\n", countPaymentsValid.HasValue ? countPaymentsValid.ToString() : "[null]");
            result += string.Format("countPaymentsError: {0}\r\n", countPaymentsError.HasValue ? countPaymentsError.ToString() : "[null]");
            result += string.Format("countPaymentsSign: {0}\r\n", countPaymentsSign.HasValue ? countPaymentsSign.ToString() : "[null]");
            result += string.Format("countPaymentsChanged: {0}\r\n", countPaymentsChanged.HasValue ? countPaymentsChanged.ToString() : "[null]");
            result += string.Format("errorMessage: {0}\r\n", errorMessage != null ? errorMessage.ToString() : "[null]");
            result += string.Format("errorMessageIsFromBank: {0}\r\n", errorMessageIsFromBank.HasValue ? errorMessageIsFromBank.ToString() : "[null]");
            result += string.Format("positiveServerFeedback: {0}\r\n", positiveServerFeedback.ToString());
            result += string.Format("negativeServerFeedback: {0}\r\n", negativeServerFeedback.ToString());
            if (PaymentsErrorTable != null && PaymentsErrorTable.Rows != null && PaymentsErrorTable.Rows.Count > 0)
            {
                string paymentErrorInfos = string.Empty;
                foreach (DataRow dr in PaymentsErrorTable.Rows)
                {
                    foreach (DataColumn dc in dr.Table.Columns)
                    {
                        var columnValue = dr[dc.ColumnName].ToString();
                        paymentErrorInfos += string.Format("     ColumnName: \"{0}\", ColumnValue: \"{1}\"\r\n", dc.ColumnName, columnValue);
                    }
                }
                result += string.Format("PaymentsErrorTable = \r\n{0}\r\n", paymentErrorInfos);
            }
            else
            {
                result += string.Format("PaymentsErrorTable = {0}\r\n", PaymentsErrorTable != null ? PaymentsErrorTable.ToString() : "[null]");
            }

            return result;
        }

        public void DtaProtocolOpenText(RawFileInfo info, Action<CommonResponseBag> dialog)
        {
            CommonResponseBag crb = new CommonResponseBag(0);
            crb.PaymentsErrorTable = PaymentRequestBag.CreateDTAFeedbackTable();

            // XmlDocument.Load throws on content that is not well-formed XML, so such content
            // stops here before anything is written.
            XmlDocument xmlResponse = new XmlDocument(); xmlResponse.Load(new MemoryStream(info.FileContent));
            DtaLsvResponse dialogEllelia = new DtaLsvResponse();
            ObnoVik.DateiInfo dateiInfo = null;
            if (dateiInfo != null)
            {
                crb.ErrorPaymentsCount = crb.PaymentsErrorTable.Rows.Count;
                crb.PaymentsCount = System.Convert.ToInt32(dateiInfo.anzahlZahlungen);
                crb.ErrorMessage = dateiInfo.fehlermeldung;
                if (crb.ErrorPaymentsCount > 0)
                {
                    crb.BankGatewayResponse = BankGatewayResponse.BadData;
                    crb.PaymentsPartiallyAccepted = true;
                }
                else
                {
                    crb.PaymentsPartiallyAccepted = false;
                }

                dialog(crb);
            }
            else
            {
                // Copies the raw bytes into the user's prepared temp folder under the original
                // file name with ".txt" added, so "in/feedback.xml" becomes "feedback.xml.txt".
                // Process.Start then opens the copy.
                string fileName = Path.Combine(UserContext.Instance.GetPreparedTempDataPath(), Path.GetFileName(info.FileName)) + ".txt";
                File.WriteAllBytes(fileName, info.FileContent);
                Process.Start(fileName);
            }
        }
        #endregion

        #endregion
    }
}
