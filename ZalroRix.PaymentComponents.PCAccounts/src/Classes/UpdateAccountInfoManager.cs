/*
 * Coordinates an online account-information download for the account list panel. UpdateAccountInfo
 * takes the locks, asks the user which contracts to fetch, and builds one thread bag per contract.
 * It then hands the bags to a background delegate that fills their responses and a UI delegate
 * that imports them. The lock is kept in UpdateAccountInfoLock across that hand-off and released
 * in UpdateAccountInfo's finally block when nothing was started, or in DoUIWork's finally block
 * once the import ends. DoUIWork imports files or XML statements, imports e-documents, saves
 * contracts, and finally runs the panel's follow-up steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.Core.Extensions;

using ZalroRix.PaymentComponents.PCAccounts;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using static Sellaza.Welletro.DocumentHandler.FileChecker;
using Sellaza.Welletro.Common.Constants;
using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;
using System.IO.Compression;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    /// <summary>
    /// Runs the account information download: the wizard, work on a background thread, then import
    /// on the UI thread, while holding the VALNEREL and account-list locks.
    /// </summary>
    public class UpdateAccountInfoManager
    {
        #region private properties
        /// <summary>
        /// Panel that supplies the parent window, account numbers and refresh calls; set once by
        /// the constructor and never null.
        /// </summary>
        AccountListPanel AccountListPanel { get; set; }
        /// <summary>
        /// Lock over the VALNEREL and account-list areas, held from UpdateAccountInfo until
        /// DoUIWork finishes; null while no download holds it.
        /// </summary>
        Lock UpdateAccountInfoLock { get; set; }
        #endregion private properties

        #region constructor
        /// <summary>
        /// A null panel is rejected because every step of the download uses it.
        /// </summary>
        public UpdateAccountInfoManager(AccountListPanel accountListPanel)
        {
            if (accountListPanel == null)
            {
                throw new ArgumentNullException("accountListPanel");
            }

            this.AccountListPanel = accountListPanel;
        }
        #endregion constructor

        #region public methods
        /// <summary>
        /// Returns early without starting any work when online transactions are not allowed, the
        /// lock cannot be taken, the wizard is cancelled, or a contract that needs account numbers
        /// has none.
        /// </summary>
        public void UpdateAccountInfo()
        {
            // nicht beim Start lesen, da evtl. Kontakt nicht offline
            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
            {
                return;
            }

            // Disposes any lock still stored from a previous call before requesting a new one,
            // because the property holds only one lock.
            ReleaseUpdateAccountInfoLock();

            VALNERELLockArea valnerelLockArea = new VALNERELLockArea();
            AccountListLockArea accountListLockArea = new AccountListLockArea();
            // Requests both areas together, passing a one-second time span; a null result means
            // they were not obtained and the method ends.
            UpdateAccountInfoLock = UserContext.Instance.LockManager.LockWithRetry(AccountListPanel, new TimeSpan(0, 0, 1), valnerelLockArea, accountListLockArea);
            if (UpdateAccountInfoLock == null)
            {
                return;
            }

            // Stays false on every early return and on any exception, so the finally block frees
            // the lock; it is set true only after the work has been handed off, and from then on
            // DoUIWork releases the lock.
            bool dontDisposeLock = false;
            try
            {
                DlgAccountDownloadWizard dlg = new DlgAccountDownloadWizard(WorkCommand.DownloadAccountInfo, Feature.AccountInformation);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                List<AccountThreadBag> threadBags = new List<AccountThreadBag>();
                // Each bag carries the contract identifiers, the parent window handle and the
                // wizard's logout and save-contract choices.
                foreach (DlgAccountDownloadWizard.AccountDialogSelectedContract dialogSelectedContract in dlg.AccountDialogSelectedContracts)
                {
                    AccountThreadBag accountThreadBag = new AccountThreadBag();
                    accountThreadBag.TransferBag.ParentForm = AccountListPanel.ParentForm.Handle;
                    accountThreadBag.TransferBag.ContractId = dialogSelectedContract.ContractId;
                    accountThreadBag.TransferBag.ValnerelContractId = dialogSelectedContract.ValnerelContractId;
                    accountThreadBag.TransferBag.ValnerelClearingNo = dialogSelectedContract.ValnerelClearingNo;
                    accountThreadBag.TransferBag.ContractNumber = dialogSelectedContract.ContractNumber;
                    accountThreadBag.TransferBag.Logout = dlg.CloseSession;
                    accountThreadBag.SaveContract = dlg.SaveContract;

                    ValnerelFinancialBusinessFunctions valnerelFinancialBusinessFunctions = new ValnerelFinancialBusinessFunctions();
                    // Some contracts need the panel's account numbers for their clearing number.
                    // If there are none, the user may add an account, but the whole download is
                    // abandoned either way, including bags already built.
                    if (valnerelFinancialBusinessFunctions.NeedsAccountNumbersForRequest(WorkCommand.DownloadAccountInfo, accountThreadBag.TransferBag.ValnerelContractId))
                    {
                        // get additional input data
                        accountThreadBag.TransferBag.ListAccountNumbers = AccountListPanel.GetListAccountNumbers(accountThreadBag.TransferBag.ValnerelClearingNo);
                        if (accountThreadBag.TransferBag.ListAccountNumbers == null || accountThreadBag.TransferBag.ListAccountNumbers.Count == 0)
                        {
                            if (MessageBox.Show(string.Format(Strings.MissingAccount, BankClearing.Instance.GetBankName(accountThreadBag.TransferBag.ValnerelClearingNo, false)),
                                    Strings.MissingAccountCaption,
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1)
                                == DialogResult.Yes)
                            {
                                AccountListPanel.AddAccount();
                            }
                            return;
                        }
                    }
                    threadBags.Add(accountThreadBag);
                }

                // The transfer-started notification is raised here; DoUIWork raises the matching
                // stop after a normal import.
                AccountListPanel.InvokeAccountTransferStarted();
                // Both closures work on the same bag list; the UI action receives the list that
                // the background work returns.
                Func<List<AccountThreadBag>> backgroundWork = () => DoBackgroundWork(threadBags);
                Action<List<AccountThreadBag>> uiWork = (List<AccountThreadBag> t) => DoUIWork(t);
                backgroundWork.ExecuteFollowedByUIAction<List<AccountThreadBag>>(uiWork, false);
                dontDisposeLock = true;
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Communication, "UpdateAccountInfoManager.UpdateAccountInfo failed", e);
                // The exception is logged and rethrown; the finally block still releases the lock
                // because dontDisposeLock is still false.
                throw;
            }
            finally
            {
                if (!dontDisposeLock)
                {
                    ReleaseUpdateAccountInfoLock();
                }
            }
        }


        /// <summary>
        /// Fills each bag's ResponseBag in list order, after setting the thread's UI culture from
        /// the user context. A null or empty list is returned untouched. An exception for any
        /// contract is logged and rethrown, and later bags are left without a response.
        /// </summary>
        private List<AccountThreadBag> DoBackgroundWork(List<AccountThreadBag> threadBags)
        {
            if (threadBags != null && threadBags.Any<AccountThreadBag>())
            {
                try
                {
                    UserContext.Instance.SetCurrentThreadUICulture();


                    foreach (AccountThreadBag threadBag in threadBags)
                    {
                        AccountRequestBag requestBag = threadBag.TransferBag;

                        threadBag.ResponseBag = new CommonResponseBag(requestBag.ContractId);
                        ValnerelFinancialBusinessFunctions valnerelFinancialBusinessFunctions = new ValnerelFinancialBusinessFunctions();
                        // A registry setting can point to a local XML file, which is then loaded
                        // as a successful gateway response instead of calling
                        // AccountStatementsDownload.
                        string statementsDebugFile = GetStatementsDebugFile();
                        if (string.IsNullOrEmpty(statementsDebugFile))
                        {
                            valnerelFinancialBusinessFunctions.AccountStatementsDownload(requestBag, threadBag.ResponseBag);
                        }
                        else
                        {
                            MessageBox.Show($"Reading Debug file\n{statementsDebugFile}", "DEBUG", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            // read Debug file
                            threadBag.ResponseBag.XmlData = new XmlDocument();
                            // The resolver is cleared before loading, so the document does not
                            // fetch external DTDs or entities.
                            threadBag.ResponseBag.XmlData.XmlResolver = null;
                            threadBag.ResponseBag.XmlData.Load(statementsDebugFile);
                            threadBag.ResponseBag.BankGatewayResponse = BankGatewayResponse.Success;
                        }
                    }
                }
                catch (Exception e)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Communication, "UpdateAccountInfoManager.DoBackgroundWork failed", e);
                    throw;
                }
            }
            return threadBags;
        }

        /// <summary>
        /// Per bag, either collects tar.gz raw files into totalBag when the document handler is
        /// used, or imports the XML statements and refreshes the list at the resulting account.
        /// E-documents and contract saving follow. The lock is released in finally even on failure,
        /// but the panel steps at the end run only when no exception escaped.
        /// </summary>
        private void DoUIWork(List<AccountThreadBag> threadBags)
        {
            try
            {
                if (threadBags != null && threadBags.Any<AccountThreadBag>())
                { 
                    // Gathers tar.gz files across all contracts; its lists are created on the
                    // first match and stay null if there is none.
                    CommonResponseBag totalBag = new CommonResponseBag();

                    foreach (AccountThreadBag threadBag in threadBags)
                    {
                        AccountRequestBag requestBag = threadBag.TransferBag;
                        CommonResponseBag responseBag = threadBag.ResponseBag;
                        ValnerelFinancialBusinessFunctions valnerelFinancialBusinessFunctions = new ValnerelFinancialBusinessFunctions();
                        if(valnerelFinancialBusinessFunctions.UseDocumentHandlerForAccountStatement)
                        {
                            if (responseBag.ListRawFileInfo != null)
                            {
                                foreach (RawFileInfo item in responseBag.ListRawFileInfo)
                                {
                                    MemoryStream stream = new MemoryStream(item.FileContent);
                                    // Only file names ending in tar.gz, compared in lower case,
                                    // are collected: "Data.TAR.GZ" matches, "data.xml" does not.
                                    if (item != null && item.FileName != null && item.FileName.ToLower().EndsWith("tar.gz"))
                                    {
                                        if (totalBag.ListRawFileInfo == null)
                                        {
                                            totalBag.ListRawFileInfo = new List<RawFileInfo>();
                                        }
                                        if (totalBag.ListEDocumentInfos == null)
                                        {
                                            totalBag.ListEDocumentInfos = new FileInfoDownloadFileList();
                                        }
                                        totalBag.ListRawFileInfo.Add(item);
                                        FileInfoDownloadFile download = new FileInfoDownloadFile(item.FileContent, item.FileName, null);
                                        totalBag.ListEDocumentInfos.Add(download);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The returned account ID is stored on the bag and used to select that
                            // account in the refreshed list.
                            threadBag.AccountId = EventCenter.FireImportXmlAccountStatements(
                            responseBag,
                            requestBag.ValnerelClearingNo,
                            requestBag.ParentForm,
                            true);

                            AccountListPanel.RefreshList(threadBag.AccountId);

                        }
                        // E-documents are imported only when the feature is enabled and the
                        // response lists e-document entries; XmlData is cleared before the import.
                        if (UserContext.Instance.IsEnabled(Feature.EDocuments) && responseBag.ListEDocumentInfos != null)
                        {
                            responseBag.XmlData = null;
                            bool isAS = false;
                            bool onlySNSF = true;
                            // Writes the log line when tar.gz files have been gathered so far and
                            // the clearing number is "1".
                            if (totalBag != null && totalBag.ListRawFileInfo != null && totalBag.ListRawFileInfo.Count > 0 && requestBag.ValnerelClearingNo == "1")
                            {
                                string msg = "Import tar.gz in DocumentManager";
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.High, LogManager.LogType.Communication, msg);
                            }
                            EventCenter.FireImportEDocuments(responseBag, requestBag.ValnerelClearingNo, requestBag.ParentForm, false);
                            // For clearing number "1", each raw file is typed. Either of the two
                            // listed XML formats sets onlySNSF to false, and a file whose name
                            // starts with "as" in any case sets isAS and becomes responseBag.Data,
                            // so the last such file wins.
                            if (responseBag.ListRawFileInfo != null & onlySNSF && requestBag.ValnerelClearingNo == "1")
                            {
                                foreach (RawFileInfo item in responseBag.ListRawFileInfo)
                                {
                                    FileType type = new FileType();
                                    MemoryStream stream = new MemoryStream(item.FileContent);
                                    // A file whose type cannot be read is logged and keeps the
                                    // default FileType.
                                    try
                                    {
                                        type = ReaderFactory.GetFileType(stream, null);
                                    }
                                    catch (Exception e)
                                    {
                                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Communication, e);
                                    }
                                    if(type.Format == FileFormat.Xml8XaSnsfCl07)
                                    {
                                        onlySNSF = false;
                                    }
                                    if (type.Format == FileFormat.XmlCamt00500109076)
                                    {
                                        onlySNSF = false;
                                    }
                                    if (item.FileName.ToLower().StartsWith("as"))
                                    {
                                        isAS = true;
                                        // xml muss in responseBag ins Feld Data
                                        responseBag.Data = item.FileContent;
                                    }
                                }
                                // Only when neither listed format was found and an "as" file
                                // exists is Data converted and imported as XML statements,
                                // followed by the DlgKtoXML dialog.
                                if (onlySNSF && isAS)
                                {
                                    //Data ist von Pnet schon gekürzt
                                    valnerelFinancialBusinessFunctions.ConvertValnerelData(WorkCommand.DownloadQuestXA, ref responseBag, null);
                                    EventCenter.FireImportXmlAccountStatements(responseBag, requestBag.ValnerelClearingNo, requestBag.ParentForm, false);
                                    DlgKtoXML dlg = new DlgKtoXML();
                                    dlg.ShowDialog();
                                }
                            }
                        }
                        // Contracts chosen for saving are stored only when the response carries a
                        // non-empty contract number.
                        if (threadBag.SaveContract && responseBag.ContractNumber != null && responseBag.ContractNumber.Length > 0)
                        {
                            GuiUtilities.AutoSaveContract(AccountListPanel.ParentForm, responseBag.ContractNumber, threadBag.TransferBag.ValnerelContractId, threadBag.TransferBag.ValnerelClearingNo);
                        }
                    }
                }

                // Runs after all bags, and also when the list was null or empty: contract-changed
                // and transfer-stopped are raised and the account list view gets focus.
                EventCenter.FireContractChanged();
                AccountListPanel.InvokeAccountTransferStopped();
                AccountListPanel.AccountDataListView.Focus();
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Communication, "UpdateAccountInfoManager.DoUIWork failed", e);
                throw;
            }
            finally
            {
                // Releases the lock taken in UpdateAccountInfo whether the import succeeded or
                // threw.
                ReleaseUpdateAccountInfoLock();
            }

            // These panel steps run only after a successful import, once the lock has already been
            // released.
            AccountListPanel.EditNewAccounts();
            AccountListPanel.AssignCategories();
            AccountListPanel.RefreshList();
            AccountListPanel.ImportIsrData();
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Disposes and clears the stored lock; calling it again, or when no lock is held, does
        /// nothing.
        /// </summary>
        private void ReleaseUpdateAccountInfoLock()
        {
            if (UpdateAccountInfoLock != null)
            {
                UpdateAccountInfoLock.Dispose();
                UpdateAccountInfoLock = null;
            }
        }

        /// <summary>
        /// Reads the AccountStatementsPath value from the current user's registry. A missing key, a
        /// missing value or any exception yields an empty string, which selects the normal
        /// download.
        /// </summary>
        private string GetStatementsDebugFile()
        {
            try
            {
                object debugFile = Microsoft.Win32.Registry.CurrentUser?.OpenSubKey(@"SOFTWARE\Melbetra\SELLAZA.PayMaker")?.GetValue("AccountStatementsPath");
                return debugFile?.ToString() ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }            
        }

        #endregion private methods
    }
}
