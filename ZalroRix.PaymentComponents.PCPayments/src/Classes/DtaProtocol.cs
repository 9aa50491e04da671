/*
 * Downloads payment protocol files from the bank for a contract picked in a wizard, stores them,
 * and tells the user the outcome. DownloadDtaProtocol runs on the UI thread. It takes a lock,
 * copies the wizard's contract data into a ProtocolThreadBag and can load a pain.002 file from
 * disk instead of downloading one, then starts the background worker.
 * BackgroundWorkerProtocol_DoWork performs the bank download on the worker thread.
 * BackgroundWorkerProtocol_RunWorkerCompleted passes the files to SavePain002 and SaveFileContent
 * to store pain.002 status feedback, records the remaining files as protocols, deletes the
 * returned order ids, releases the lock and shows a result. The lock field is shared by the start
 * and completion methods, so the lock stays held across the asynchronous run. CheckMissingPain002
 * separately lists the pain.002-capable banks behind the payments returned by a query for one
 * mandator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using static Sellaza.Welletro.DocumentHandler.FileChecker;
using ZalroRix.Shared.GUI.Controls;
using Microsoft.Win32;
using EntitySpaces.Core;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using ZalroRix.Shared.Core.Log;
using EntitySpaces.Interfaces;
using System.Xml.XPath;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    /// <summary>
    /// DtaProtocol
    /// </summary>
    public class DtaProtocol
    {
        #region Private Members

        /// <summary>
        /// Holds the VALNEREL lock from DownloadDtaProtocol until the completion handler, or until
        /// an early exit, calls Unlock; it is null while no lock is held.
        /// </summary>
        private Lock lockDownloadDtaProtocol;
        /// <summary>
        /// Used to turn protocol file bytes into text before storing them; ISO-8859-1 maps every
        /// byte to exactly one character, so decoding cannot fail on any input.
        /// </summary>
        private static readonly Encoding DtaEncoding = Encoding.GetEncoding("ISO-8859-1");
        /// <summary>
        /// Set by the completion handler to the bag of the last finished download; nothing else in
        /// this class reads it.
        /// </summary>
        public ProtocolThreadBag savedProtocolThreadBag;

        /// <summary>
        /// Registry Key name for debug purpose
        /// </summary>
        private const string RegistryKeyNameDebug = @"Software\MELBETRA\SELLAZA.PayMaker\Debug";

        /// <summary>
        /// Registry Key Entry for Pain002 Download
        /// </summary>
        private const string RegistryKeyEntryPain002Download = "Pain002Download";

        #endregion Private Members

        #region Internal Protocol Methods


        /// <summary>
        /// DownloadDtaProtocol
        /// </summary>
        /// <param name="bgWorkerProtocol"></param>
        /// <param name="dialogOwner"></param>
        internal void DownloadDtaProtocol(BackgroundWorker bgWorkerProtocol, UserControl dialogOwner)
        {
            // Returns before any lock is taken, so there is nothing to release on this path.
            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
                return;

            VALNERELLockArea valnerelLockArea = new VALNERELLockArea();
            // The lock goes into the field rather than a local because it must outlive this
            // method; the completion handler releases it once the background run has finished.
            this.lockDownloadDtaProtocol = UserContext.Instance.LockManager.LockWithRetry(dialogOwner, new TimeSpan(0, 0, 1), valnerelLockArea);

            if (this.lockDownloadDtaProtocol == null)
            {
                // Anderer Prozess sendet oder empfängt noch
                return;
            }

            // Becomes true only after the worker has been started; every earlier return or
            // exception, including cancelling the wizard, leaves it false so the finally block
            // releases the lock.
            bool endProtocolDownloadSuccess = false;
            try
            {
                ProtocolThreadBag protocolThreadBag;
                bool ps;

                // The wizard is disposed at the end of the using block, so every value needed
                // later is copied out of it inside the block.
                using (DlgAccountDownloadWizard dlgAccountDownloadWizard =
                    new DlgAccountDownloadWizard(WorkCommand.DtaProtocol, Feature.Core_OnlineBanking))
                {
                    // Returning here still runs the finally block below, which releases the lock.
                    if (dlgAccountDownloadWizard.ShowDialog() != DialogResult.OK) return;

                    protocolThreadBag = new ProtocolThreadBag();
                    protocolThreadBag.ResponseBag = new CommonResponseBag(dlgAccountDownloadWizard.ContractId);
                    protocolThreadBag.TransferBag.ContractId = dlgAccountDownloadWizard.ContractId;
                    protocolThreadBag.TransferBag.ValnerelContractId = dlgAccountDownloadWizard.ValnerelContractId;
                    protocolThreadBag.TransferBag.ValnerelClearingNo = dlgAccountDownloadWizard.ValnerelClearingNo;
                    protocolThreadBag.TransferBag.Logout = dlgAccountDownloadWizard.CloseSession;
                    // The pending order ids of the contract are loaded now, on the UI thread, and
                    // travel with the request to the worker.
                    protocolThreadBag.TransferBag.ListDtaOrderId =
                        ContractDtaOrder.GetDtaOrderIdList(protocolThreadBag.TransferBag.ContractId);


                    // ps is true only when both the bank behind the clearing number and the
                    // contract support pain.002; it is computed while the wizard is still alive.
                    ps = BankFeature.Pain002Supported(dlgAccountDownloadWizard.ValnerelClearingNo) &&
                                ValnerelFinancialBusinessFunctions.IsPain002Supported(dlgAccountDownloadWizard.ValnerelContractId);

                }

                // The debug registry value under the current user defaults to 1; a value of 0
                // together with pain.002 support makes the user pick a local file whose bytes fill
                // the response, and DoWork then skips the download. With any value other than 0 or
                // 1 and pain.002 support, neither the file dialog nor the download runs.
                if (ps && Utilities.GetRegistryEntryInt(Registry.CurrentUser, RegistryKeyNameDebug, RegistryKeyEntryPain002Download, 1) == 0)
                {
                    string fileName = GetPain002FileName();
                    if (string.IsNullOrEmpty(fileName))
                    {
                        // Cancelling the file dialog still starts the worker; the GuiCancel
                        // response makes the completion handler show its cancel message.
                        protocolThreadBag.ResponseBag.BankGatewayResponse = BankGatewayResponse.GuiCancel;
                    }
                    else
                    {
                        // The whole file is read into memory; an I/O exception leaves the success
                        // flag false, so the lock is released and the exception propagates.
                        byte[] pain002FileContent = File.ReadAllBytes(fileName);
                        protocolThreadBag.ResponseBag.Data = pain002FileContent;

                        // Tagging the entry with the pain.002 session type is what lets
                        // SavePain002 recognise and process it like a downloaded file;
                        // DateTime.MinValue is passed as the date.
                        RawFileInfo rawFileInfo = new RawFileInfo(pain002FileContent, fileName,
                            DateTime.MinValue, ValnerelFinancialBusinessFunctions.GetValnerelSessionTypePain002());

                        protocolThreadBag.ResponseBag.ListRawFileInfo = new List<RawFileInfo>();
                        protocolThreadBag.ResponseBag.ListRawFileInfo.Add(rawFileInfo);
                        protocolThreadBag.ResponseBag.BankGatewayResponse = BankGatewayResponse.Success;
                    }
                }

                // Paired with FireTransferStopped, which the completion handler always raises in
                // its finally block.
                EventCenter.FireTransferStarted();
                bgWorkerProtocol.RunWorkerAsync(protocolThreadBag);
                // Set only after RunWorkerAsync returns; if starting the worker throws, for
                // example because it is already busy, the lock is released.
                endProtocolDownloadSuccess = true;
            }
            finally
            {
                if (!endProtocolDownloadSuccess)
                {
                    this.Unlock();
                }
            }
        }

        /// <summary>
        /// Unlock
        /// </summary>
        private void Unlock()
        {
            if (this.lockDownloadDtaProtocol != null)
            {
                this.lockDownloadDtaProtocol.Dispose();
                this.lockDownloadDtaProtocol = null;
            }
        }

        #endregion Internal Protocol Methods

        #region DownloadDtaProtocol Event Methods

        /// <summary>
        /// BackgroundWorkerProtocol_DoWork
        /// </summary>
        /// <param name="e"></param>
        internal void BackgroundWorkerProtocol_DoWork(DoWorkEventArgs e)
        {
            // Worker threads do not inherit the UI culture, so it is set from the user context
            // before any text is produced here.
            UserContext.Instance.SetCurrentThreadUICulture();

            ProtocolThreadBag tb = (ProtocolThreadBag)e.Argument;
            PaymentProtocolRequestBag transferBag = tb.TransferBag;

            // Repeats the support test from DownloadDtaProtocol using the clearing number and
            // contract id carried in the bag.
            if (BankFeature.Pain002Supported(transferBag.ValnerelClearingNo) &&
                                ValnerelFinancialBusinessFunctions.IsPain002Supported(transferBag.ValnerelContractId))
            {
                int eiRetrievalModeMode = Utilities.GetRegistryEntryInt(Registry.CurrentUser, RegistryKeyNameDebug, RegistryKeyEntryPain002Download, 1);
                // Only mode 1 downloads; in mode 0 the response bag already holds the file chosen
                // in DownloadDtaProtocol and passes through unchanged.
                if (eiRetrievalModeMode == 1)
                {
                    new ValnerelFinancialBusinessFunctions().PaymentProtocolDownload(transferBag, tb.ResponseBag);
                }
            }
            else
            {
                // Without pain.002 support the download always runs and the registry value is
                // ignored.
                new ValnerelFinancialBusinessFunctions().PaymentProtocolDownload(transferBag, tb.ResponseBag);
            }
            // The same bag, now holding the response, is handed to the completion handler through
            // Result.
            e.Result = tb;
        }

        /// <summary>
        /// BackgroundWorkerProtocol_RunWorkerCompleted
        /// </summary>
        /// <param name="e"></param>
        /// <param name="userControl"></param>
        internal void BackgroundWorkerProtocol_RunWorkerCompleted(RunWorkerCompletedEventArgs e, UserControl userControl, DataListView listViewDataSet)
        {
            // Declared outside the try block because the dialogs after the finally block still
            // need them.
            int countPain002StatusSaved;
            bool pain002Received;
            CommonResponseBag rb;
            try
            {
                // If DoWork threw, reading e.Result rethrows that error; the finally block still
                // fires TransferStopped and releases the lock before the exception leaves this
                // method.
                ProtocolThreadBag tb = (ProtocolThreadBag)e.Result;
                savedProtocolThreadBag = tb;
                rb = tb.ResponseBag;

                List<RawFileInfo> listRawFileInfo = rb.ListRawFileInfo;
                // Passed by ref because SavePain002 removes recognised pain.002 entries and may
                // replace the list with null; the result is written back so the steps below see
                // only the remaining files.
                pain002Received = SavePain002(ref listRawFileInfo, out countPain002StatusSaved);
                rb.ListRawFileInfo = listRawFileInfo;

                // Protokollierung
                if (rb.ListRawFileInfo != null && rb.ListRawFileInfo.Count > 0)
                {
                    foreach (var rawFileInfo in rb.ListRawFileInfo)
                    {
                        // Each remaining file is decoded, trimmed and stored as protocol text for
                        // the contract.
                        string protocol = DtaEncoding.GetString(rawFileInfo.FileContent).Trim();
                        ContractDtaProtocol.AddDtaProtocol(Utilities.GetSafeInt(rb.ContractId), rawFileInfo.FileName, protocol);
                    }
                }

                // DTA-Orders löschen, die auf der Bank geholt wurden.
                if (rb.ListDtaOrderId != null && rb.ListDtaOrderId.Count > 0)
                {
                    // Removes each order id reported in the response from the stored orders of the
                    // contract.
                    foreach (string dtaOrderId in rb.ListDtaOrderId)
                    {
                        ContractDtaOrder.DeleteDtaOrderId(Utilities.GetSafeInt(rb.ContractId), dtaOrderId);
                    }
                }

                listViewDataSet.Focus();

                // The archive views are refreshed only when at least one pain.002 status row was
                // saved.
                if (countPain002StatusSaved > 0)
                {
                    EventCenter.FireArchivedPaymentsChanged(Guid.Empty);
                    EventCenter.FireActivatwelleTroListArchiv();
                }
            }
            finally
            {
                // Runs on success and on exception alike, so the transfer indicator always stops
                // and the next download can take the lock again.
                EventCenter.FireTransferStopped();
                this.Unlock();
            }

            // Any files still in the list are shown in the protocol dialog; the messages below
            // appear only when no such files remain.
            if (rb.ListRawFileInfo != null && rb.ListRawFileInfo.Count > 0)
            {
                using (DlgDtaProtocols dlgProtocols = new DlgDtaProtocols(rb))
                {
                    dlgProtocols.ShowDialog(userControl);
                }
            }
            else
            {
                if (pain002Received)
                {
                    // Example: a received pain.002 that saved 0 status rows shows only the first
                    // line, and one that saved 3 rows adds the status-updated line.
                    string message = Pain.Pain002Received;
                    if (countPain002StatusSaved > 0)
                    {
                        message += "\r\n" + Pain.Pain002StatusUpdated;
                    }

                    MessageBox.Show(message, Strings.String318, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else if (rb.BankGatewayResponse != BankGatewayResponse.NoData)
                {
                    // A NoData response shows nothing; a GuiCancel response, which can only come
                    // from the file dialog, shows an information message instead of a warning.
                    if (rb.BankGatewayResponse == BankGatewayResponse.GuiCancel)
                    {
                        // Pain002 wurde explizit vom Benutzer abgebrochen.
                        // Bei anderen Fehlern wird eine andere Meldung angezeigt.
                        MessageBox.Show(Strings.String317, Strings.String318, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else
                    {
                        // The bank's own error text is preferred; when it is empty, the generic
                        // message is shown with a warning icon.
                        if (!string.IsNullOrEmpty(rb.ErrorMessage))
                        {
                            MessageBox.Show(rb.ErrorMessage, Strings.String318, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        MessageBox.Show(Strings.String317, Strings.String318, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        #endregion DownloadDtaProtocol Event Methods

        #region Pain002 Methods

        /// <summary>
        /// SavePain002
        /// </summary>
        /// <param name="listRawFileInfo"></param>
        /// <param name="countPain002StatusSaved"></param>
        /// <returns></returns>
        public static bool SavePain002(ref List<RawFileInfo> listRawFileInfo, out int countPain002StatusSaved)
        {
            // Returns whether any pain.002 entry was found, whether or not it could be stored;
            // countPain002StatusSaved adds up the status rows saved over all entries.
            bool pain002Received = false;
            int countPain002Received = 0;
            int countPain002Valid = 0;
            int countPain002ForCurrentMandator = 0;
            countPain002StatusSaved = 0;
            string messageText;

            // Null or empty input returns false with zero saved statuses and leaves the list
            // unchanged.
            if (listRawFileInfo == null || listRawFileInfo.Count == 0)
            {
                return pain002Received;
            }

            // Walks the list backwards so that RemoveAt(i) only shifts entries that have already
            // been visited.
            for (int i = listRawFileInfo.Count - 1 ; i >= 0 ; i--)
            {
                uint valnerelSessionTypePain002 = ValnerelFinancialBusinessFunctions.GetValnerelSessionTypePain002();
                RawFileInfo rawFileInfo = listRawFileInfo[i];
                var resultByteCheck = new FileType();

                var valnerelSessionType = rawFileInfo.ValnerelSessionType;
                var sessionTypePain002 = valnerelSessionTypePain002;
                // Only entries tagged with the pain.002 session type are examined; all other
                // entries stay in the list untouched.
                if (valnerelSessionType == sessionTypePain002)
                {
                    // Counted as received before any parsing, so invalid files still count toward
                    // the summary and the return value.
                    countPain002Received++;
                    pain002Received = true;

                    byte[] pain002FileContent = rawFileInfo.FileContent;

                    bool pain002SuccessfulParsed = false;
                    var dataStream = new MemoryStream(rawFileInfo.FileContent);
                    try
                    {
                        // A format check that throws is logged, and resultByteCheck keeps the
                        // empty FileType created above, so processing goes on with that value.
                        resultByteCheck = ReaderFactory.GetFileType(dataStream);
                    }
                    catch (System.Exception exc)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Exception, LogManager.LogType.File, exc);
                    }

                    string pain002Id = null;
                    string originalMessageIdentification = null;
                    // Parsing for the pain.002 id and the original message id is done separately
                    // from the format check above.
                    pain002SuccessfulParsed = Shared.FinancialBusinessFunctions.ImportExport.Import.GetPain002Infos(pain002FileContent, out pain002Id, out originalMessageIdentification);

                    // Saving and status evaluation happen only when the detected format is not
                    // Pain002_003_03; a file detected as that format skips this block and is only
                    // removed from the list below.
                    if (resultByteCheck.Format != (Sellaza.Welletro.Common.Constants.FileFormat.Pain002_003_03))
                    {
                        if (pain002SuccessfulParsed)
                        {
                            // The original message id links this pain.002 to a pain.001 recorded
                            // per mandator; if no such record exists, nothing is saved and the
                            // case is logged.
                            PainPerMandator painPerMandator = PainPerMandator.GetByMsgId(KindOfDB.UserData, originalMessageIdentification);
                            if (painPerMandator != null)
                            {
                                SaveFileContent(pain002FileContent, out int countPain002StatusSavedTmp, out bool pain002FileSaved);
                                // The log text below shows this running total across files, not
                                // the count for this file: with 3 rows saved for one file and 2
                                // for the next, the second log line reports 5.
                                countPain002StatusSaved += countPain002StatusSavedTmp;
                                if (pain002FileSaved)
                                {
                                    countPain002Valid++;
                                    messageText = string.Format("Pain002 with MsgId = \"{0}\" saved. Pain002Status saved: {1}", pain002Id, countPain002StatusSaved);
                                    // Files for other mandators are still saved; this comparison
                                    // only feeds the log text and the current-mandator count.
                                    if (painPerMandator.MandatorId == UserContext.Instance.CurrentMandatorId)
                                    {
                                        messageText += ", for current mandator";
                                        countPain002ForCurrentMandator++;
                                    }
                                    else
                                    {
                                        messageText += ", for another mandator";
                                    }
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, messageText);
                                }
                            }
                            else
                            {
                                messageText = string.Format(
                                    "Pain001 with MsgId = \"{0}\" does not exist in PainPerMandator! Could not save and evaluate Pain002 with MsgId = \"{1}\"",
                                    originalMessageIdentification, pain002Id);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Exception, LogManager.LogType.File, messageText);
                            }
                        }
                        else
                        {
                            // A file that cannot be parsed is logged to the database log together
                            // with its content prepared for logging.
                            messageText = Pain.Pain002Invalid;
                            string debugMessageText = string.Format("Pain002:\r\n\"{0}\"",
                                Shared.Core.FileFormat.GetFileContentForLogging(pain002FileContent));
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Exception, LogManager.LogType.Database, messageText, debugMessageText);
                        }
                    }

                    // Only entries detected as Camt029_001_03 or Pain002_003_03 are removed; other
                    // pain.002 entries stay in the list and the caller later stores and shows them
                    // as protocols.
                    if (resultByteCheck.Format == (Sellaza.Welletro.Common.Constants.FileFormat.Camt029_001_03) || resultByteCheck.Format == (Sellaza.Welletro.Common.Constants.FileFormat.Pain002_003_03))
                    {
                        listRawFileInfo.RemoveAt(i);
                    }
                }
            }

            // An emptied list becomes null, which the completion handler treats the same as an
            // empty list.
            if (listRawFileInfo.Count == 0)
            {
                listRawFileInfo = null;
            }

            // The summary is logged only when at least one pain.002 entry was seen.
            if (countPain002Received > 0)
            {
                messageText = string.Format("Pain002 received: {0}, Pain002 stored: {1}, new Pain002 for current mandator: {2}",
                    countPain002Received, countPain002Valid, countPain002ForCurrentMandator);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, messageText);
            }

            return pain002Received;
        }

        /// <summary>
        /// SaveFileContent
        /// </summary>
        /// <param name="pain002FileContent"></param>
        /// <param name="countPain002StatusSaved"></param>
        /// <param name="pain002FileSaved"></param>
        /// <returns></returns>
        private static bool SaveFileContent(byte[] pain002FileContent, out int countPain002StatusSaved, out bool pain002FileSaved)
        {
            // Returns false when the pain.002 cannot be parsed or no stored pain.001 matches it;
            // SavePain002 uses only the out values.
            bool ret = true;
            pain002FileSaved = false;
            countPain002StatusSaved = 0;

            // A null result means the bytes could not be loaded as a pain.002; the else branch
            // logs the file as invalid.
            Pain002 pain002 = Pain002.GetPain002(pain002FileContent);
            if (pain002 != null)
            {
                string originalMessageIdentification = pain002.GetOriginalMessageIdentification();
                // The stored pain.001 is looked up by the original message id taken from the
                // pain.002 itself, and both are needed to build the status feedback.
                byte[] pain001FileContent = Pain001File.GetPain001FileContent(KindOfDB.UserData, originalMessageIdentification);
                if (pain001FileContent != null && pain001FileContent.Length > 0)
                {
                    // Pain002
                    Guid pain002FileId = Pain002File.Add(KindOfDB.UserData, originalMessageIdentification, pain002FileContent);
                    // A Guid.Empty id from Add is treated as not stored, so pain002FileSaved stays
                    // false.
                    if (pain002FileId != Guid.Empty)
                    {
                        pain002FileSaved = true;
                    }

                    // isPain008 becomes true only when DeserializeObject succeeds on the stored
                    // pain.001 bytes; when it throws, the catch block calls
                    // DeserializeObjectPain008 and the flag stays false, and an exception from
                    // that call leaves this method.
                    bool isPain008 = false;
                    try
                    {
                        Iso20022Function.DeserializeObject(pain001FileContent);
                        isPain008 = true;
                    }
                    catch (Exception e)
                    {
                        //we might have a pain008 that Deserialize<Pain002>() (and thus Pain002.Load) could not handle, in that case try to parse it as pain008
                        Iso20022Function.DeserializeObjectPain008(pain001FileContent);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, "handling pain002 from pain008 (DeserializeObject) caused an exception " + e.Message);
                    }

                    // Pain002Status
                    List<Pain002Feedback> pain002FeedbackCollection = pain002.GetListPain0018Feedback(pain001FileContent, isPain008);
                    if (pain002FeedbackCollection != null)
                    {
                        // One timestamp is taken for all status rows written in this call.
                        DateTime changed = DateTime.Now;
                        foreach (var painFeedback in pain002FeedbackCollection)
                        {
                            int? pain = null;
                            if (painFeedback.Status.HasValue)
                            {
                                // The status is stored as its integer value, and a missing status
                                // stays null.
                                pain = (int)painFeedback.Status;
                            }
                            // Only rows for which Add returns true are counted as saved.
                            if (Pain002Status.Add(KindOfDB.UserData,
                                painFeedback.OriginalInstructionIdentification,
                                painFeedback.OriginalEndToEndIdentification,
                                pain002FileId, pain,
                                painFeedback.StatusReason,
                                painFeedback.OriginalTransactionReference,
                                painFeedback.MessageCreationDateTime,
                                changed, isPain008))
                            {
                                countPain002StatusSaved++;
                            }
                        }
                    }
                }
                else
                {
                    // Without a matching pain.001 nothing is stored; the message includes the
                    // original message id so the missing file can be traced.
                    ret = false;
                    string messageText = string.Format(Pain.Pain002MissingPain001MessageIdentification, originalMessageIdentification);
                    string debugMessageText = string.Format("Pain002:\r\n\"{0}\"", Shared.Core.FileFormat.GetFileContentForLogging(pain002FileContent));
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Exception, LogManager.LogType.Database, messageText, debugMessageText);
                }
            }
            else
            {
                ret = false;
                string messageText = Pain.Pain002Invalid;
                string debugMessageText = string.Format("Pain002:\r\n\"{0}\"",
                    Shared.Core.FileFormat.GetFileContentForLogging(pain002FileContent));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Exception, LogManager.LogType.Database, messageText, debugMessageText);
            }

            return ret;
        }

        /// <summary>
        /// CheckMissingPain002
        /// </summary>
        /// <param name="userControl"></param>
        /// <param name="mandatorId"></param>
        internal static void CheckMissingPain002(UserControl userControl, int mandatorId)
        {
            // Fetches the payments returned by the pain.002 status query for this mandator; the
            // collection is disposed when the block ends.
            using (PaymentCollection paymentCollection = Shared.DAL.DalUserData.Payment.GetPaymentCollectionWithPain002Status(
                1, false, mandatorId))
            {
                if (paymentCollection != null && paymentCollection.Count > 0)
                {
                    // Caches accounts by id, including null lookups, so each account id is fetched
                    // only once however many payments share it.
                    Dictionary<Guid, Account> accountById = new Dictionary<Guid, Account>();
                    HashSet<string> listValnerelClearingNo = new HashSet<string>();

                    // The loop runs on a pool task while Wait blocks the calling thread until it
                    // ends, so the dictionary and set are only touched by one thread at a time; an
                    // exception inside the task surfaces from Wait as an AggregateException.
                    Task.Factory.StartNew(() =>
                    {
                        foreach (Payment payment in paymentCollection)
                        {
                            if (payment.AccountId.HasValue)
                            {
                                Guid accountId = payment.AccountId.Value;
                                Account account = null;
                                if (!accountById.TryGetValue(accountId, out account))
                                {
                                    account = Account.GetAccount(KindOfDB.UserData, accountId);
                                    accountById[accountId] = account;
                                }
                                if (account != null)
                                {
                                    string bc = account.Bc;
                                    // The VALNEREL clearing number comes from the account's bank
                                    // code, and each pain.002-capable clearing number is collected
                                    // once.
                                    string valnerelClearingNo = BankClearing.Instance.GetValnerelClearingNo(bc);
                                    if (!listValnerelClearingNo.Contains(valnerelClearingNo) &&
                                        BankFeature.Pain002Supported(valnerelClearingNo))
                                    {
                                        listValnerelClearingNo.Add(valnerelClearingNo);
                                    }
                                }
                            }
                        }
                        return;
                    }).Wait();

                    // The message lists one indented bank name per line under the heading text.
                    if (listValnerelClearingNo.Any())
                    {
                        string messageText = Pain.MissingPain002;
                        foreach (var valnerelClearingNo in listValnerelClearingNo)
                        {
                            string bankName = BankClearing.Instance.GetBankName(valnerelClearingNo);
                            messageText += string.Format("\r\n   {0}", bankName);
                        }
                        try
                        {
                            MsgBoxCheck messageDisplay = new MsgBoxCheck();
                            // The message box is owned by the control when it is visible and
                            // otherwise by its top-level control; any exception while showing it
                            // is logged and not passed on.
                            if (userControl.Visible == true)
                            {
                                messageDisplay.parentWindow = new WindowWrapper(userControl.Handle);
                            }
                            else
                            {
                                messageDisplay.parentWindow = new WindowWrapper(userControl.TopLevelControl.Handle);
                            }
                            // The first argument is a key string passed to MsgBoxCheck.
                            messageDisplay.Show("DisableMissingPain002Message", DialogResult.OK,
                                Strings.String104, messageText, Pain.PaymentFeedback,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (Exception exc)
                        {
                            Utilities.LogException("MessageDisplay after Check for missing pain failed.", exc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GetPain002FileName
        /// </summary>
        /// <returns></returns>
        private static string GetPain002FileName()
        {
            // Offers every file type, allows a single selection only, and accepts only paths and
            // files that exist.
            OpenFileDialog openPain002Dialog = new OpenFileDialog();

            //Filter festlegen:
            string filter = string.Format("{0}|{1}", "Alle Dateien", "*.*");
            openPain002Dialog.Filter = filter;
            openPain002Dialog.Title = "Pain.002 Datei auswählen";
            openPain002Dialog.RestoreDirectory = true;
            openPain002Dialog.ValidateNames = true;
            openPain002Dialog.Multiselect = false;
            openPain002Dialog.SupportMultiDottedExtensions = true;
            openPain002Dialog.CheckFileExists = true;
            openPain002Dialog.CheckPathExists = true;

            string fileName = null;
            if (openPain002Dialog.ShowDialog() == DialogResult.OK)
            {
                // With Multiselect off, FileName holds the single chosen file; a cancelled dialog
                // leaves the result null.
                if (openPain002Dialog.FileNames.Length > 0)
                {
                    fileName = openPain002Dialog.FileName;
                }
            }

            return fileName;
        }

        #endregion Pain002 Methods
    }

    /// <summary>
    /// Static event hub with one parameterless event; FireReactivatwelleTros calls the attached
    /// handlers on the calling thread and does nothing when none are attached.
    /// </summary>
    public class AssemblyEventCenter
    {
        public delegate void ReactivatwelleTrosHandler();

        public static event ReactivatwelleTrosHandler ReactivatwelleTros;

        /// <summary>
        /// Event: ReactivatwelleTros
        /// </summary>
        public static void FireReactivatwelleTros()
        {
            // The null check skips the call when no handler is subscribed.
            if (ReactivatwelleTros != null)
                ReactivatwelleTros();

        }

    }
}
