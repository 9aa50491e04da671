/*
 * Runs an e-document download for the view. It first checks online access and permission, then
 * locks the VALNEREL and account-list areas together and asks for contract details in a wizard.
 * The download runs on a background thread, and the results are imported on the UI thread. The
 * lock is held from acquisition until DoUIWork's finally block releases it, or until Download's
 * own finally block does when no work was queued. DoBackgroundWork fills the thread bag that
 * DoUIWork later reads, so both work on the same bag object.
 */
namespace ZalroRix.PaymentComponents.PCEDocCenter.Classes
{
    using ZalroRix.PaymentComponents.PCAccounts.Forms;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Extensions;
    using ZalroRix.Shared.Core.Locking;
    using ZalroRix.Shared.Core.LockAreas;
    using ZalroRix.Shared.Core.Log;
    using ZalroRix.Shared.DAL.DalUserData;
    using ZalroRix.Shared.FinancialBusinessFunctions;
    using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
    using ZalroRix.Shared.GUI.Classes;
    using ZalroRix.Shared.GUI.Forms;
    using Sellaza.Welletro.DocumentHandler;
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Starts an e-document download under the VALNEREL and account-list locks, runs it on a background
    /// thread and then imports the result on the UI thread.
    /// </summary>
    public class DownloadEDocumentsManager
    {
        /// <summary>
        /// Rejects a null view, since Download and DoUIWork rely on its handle, its parent form and
        /// EnableGui.
        /// </summary>
        public DownloadEDocumentsManager(EDocCenterView eDocCenterView)
        {
            if (eDocCenterView == null)
            {
                throw new ArgumentNullException("eDocCenterView");
            }
            this.EDocCenterView = eDocCenterView;
        }

        public void Download()
        {
            // Both gates return silently; no lock has been taken yet, so there is nothing to undo.
            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
            {
                return;
            }
            if (!MandatorUserPermission.PermissionGranted(ComponentPermission.Download, Strings.NoPermissionForTransfer))
            {
                return;
            }
            // Disposes any lock still held from an earlier run before a new one is requested, so
            // the property is never overwritten while it holds a live lock.
            this.ReleaseDownloadLock();
            VALNERELLockArea area = new VALNERELLockArea();
            AccountListLockArea accountListArea = new AccountListLockArea();
            // Both areas are locked in one call with the view as owner, and the one-second
            // TimeSpan is passed to LockWithRetry; a null result means no lock was obtained, so
            // the method ends.
            this.EDocumentDownloadLock = UserContext.Instance.LockManager.LockWithRetry(this.EDocCenterView, new TimeSpan(0, 0, 1), new LockArea[] { area, accountListArea });
            if (this.EDocumentDownloadLock == null)
            {
                return;
            }
            // Tracks whether ownership of the lock has passed to the queued work; while it is
            // false, the finally block below must release the lock.
            bool workQueued = false;
            try
            {
                DlgAccountDownloadWizard dlg = new DlgAccountDownloadWizard(WorkCommand.GetAllEDocuments, Feature.Custody);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Constructing SaveSpaceInfoDownload is enough to read its cancel flag. If the
                    // user cancels here, or the wizard is not confirmed with OK, workQueued stays
                    // false and finally releases the lock.
                    if (!new SaveSpaceInfoDownload().SaveSpaceCancledByUser)
                    {
                        // Disables the view and shows the log viewer while the download runs.
                        this.EDocCenterView.EnableGui(false);
                        EventCenter.FireChangeLogViewerVisible(true);
                        // Copies the wizard's choices and the view's window handle into the
                        // request that the background download consumes.
                        EDocsDownloadRequestBag rb = new EDocsDownloadRequestBag {
                            ContractId = dlg.ContractId,
                            ValnerelContractId = dlg.ValnerelContractId,
                            ValnerelClearingNo = dlg.ValnerelClearingNo,
                            Logout = dlg.CloseSession,
                            ParentForm = this.EDocCenterView.Handle
                        };
                        EDocsDownloadThreadBag eDocsDownloadThreadBag = new EDocsDownloadThreadBag {
                            EDocsDownloadRequestBag = rb
                        };
                        // The background function returns the same bag it fills, and uiAction
                        // receives that bag, so DoUIWork sees the background results.
                        Func<EDocsDownloadThreadBag> getWork = () => this.DoBackgroundWork(eDocsDownloadThreadBag);
                        Action<EDocsDownloadThreadBag> uiAction = delegate (EDocsDownloadThreadBag t) {
                            this.DoUIWork(t);
                        };
                        EDocCenterView view = this.EDocCenterView;
                        // Queues the download with the view's parent form as UI target. From here
                        // on, DoUIWork's finally block owns the release of the lock.
                        getWork.ExecuteFollowedByUIAction<EDocsDownloadThreadBag>(uiAction, true, (view != null) ? view.ParentForm : null);
                        workQueued = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Logs and rethrows; the finally block still frees the lock when the failure came
                // before the work was queued.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, "DownloadEDocumentsManager.Download failed", exception);
                throw;
            }
            finally
            {
                if (!workQueued)
                {
                    this.ReleaseDownloadLock();
                }
            }
        }

        /// <summary>
        /// Runs off the UI thread. A null bag is returned unchanged. Otherwise a new
        /// CommonResponseBag keyed by the contract id is attached to the bag and then filled by the
        /// download.
        /// </summary>
        private EDocsDownloadThreadBag DoBackgroundWork(EDocsDownloadThreadBag eDocsDownloadThreadBag)
        {
            if (eDocsDownloadThreadBag != null)
            {
                try
                {
                    // UI culture is per thread, so the worker thread has to be set explicitly
                    // before the download runs.
                    UserContext.Instance.SetCurrentThreadUICulture();
                    EDocsDownloadRequestBag rb = eDocsDownloadThreadBag.EDocsDownloadRequestBag;
                    eDocsDownloadThreadBag.CommonResponseBag = new CommonResponseBag(new int?(rb.ContractId));
                    EDocDownload.DownloadEDocuments(rb, eDocsDownloadThreadBag.CommonResponseBag);
                }
                catch (Exception exception)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, "DownloadEDocumentsManager.DoBackgroundWork failed", exception);
                    throw;
                }
            }
            return eDocsDownloadThreadBag;
        }

        /// <summary>
        /// Runs on the UI thread and always releases the download lock in finally, even when the
        /// bag is null or an import throws.
        /// </summary>
        private void DoUIWork(EDocsDownloadThreadBag eDocsDownloadThreadBag)
        {
            try
            {
                if (eDocsDownloadThreadBag != null)
                {
                    UserContext.Instance.SetCurrentThreadUICulture();
                    EDocsDownloadRequestBag rb = eDocsDownloadThreadBag.EDocsDownloadRequestBag;
                    CommonResponseBag responseBag = eDocsDownloadThreadBag.CommonResponseBag;
                    // The account-statement branch runs only with the export/import feature
                    // enabled; for any non-null bag, e-documents are imported at the end either
                    // way.
                    if (UserContext.Instance.IsEnabled(Feature.ExportImport))
                    {
                        responseBag.FileInfoDownloadFileList = null;
                        bool statementFound = false;
                        bool statementImportAllowed = true;
                        // Raw files are only examined for the one clearing number held in
                        // Constants.
                        if (((responseBag.ListRawFileInfo != null) && statementImportAllowed) && (rb.ValnerelClearingNo == Constants.constPostFinanceValnerelClearingNo))
                        {
                            foreach (RawFileInfo info in responseBag.ListRawFileInfo)
                            {
                                // If type detection throws, the error is logged and fileType keeps
                                // its default value, so one unreadable file does not stop the
                                // loop.
                                FileChecker.FileType fileType = new FileChecker.FileType();
                                try
                                {
                                    MemoryStream stream = new MemoryStream(info.FileContent);
                                    fileType = Sellaza.Welletro.DocumentHandler.DocReaderImpl.ReaderFactory.GetFileType(stream, null);
                                }
                                catch (Exception exception)
                                {
                                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, exception);
                                }
                                // A single file in either of these two formats disables statement
                                // import for the whole batch.
                                if (fileType.Format == Sellaza.Welletro.Common.Constants.FileFormat.HSVBESR)
                                {
                                    statementImportAllowed = false;
                                }
                                if (fileType.Format == Sellaza.Welletro.Common.Constants.FileFormat.BLIND_ESR)
                                {
                                    statementImportAllowed = false;
                                }
                                // A file name starting with "as" in any letter case marks a
                                // statement; if several files match, the content of the last one
                                // ends up in Data.
                                if (info.FileName.ToLower().StartsWith("as"))
                                {
                                    statementFound = true;
                                    responseBag.Data = info.FileContent;
                                }
                            }
                            // Import needs both a found statement and no blocking file.
                            if (statementImportAllowed & statementFound)
                            {
                                // Converts the bag with ConvertCamt52ToStage3, passing it by ref
                                // so the call can update it, fires the XML statement import and
                                // then shows DlgKtoXML modally.
                                new ValnerelFinancialBusinessFunctions().ConvertValnerelData(WorkCommand.ConvertCamt52ToStage3, ref responseBag, null);
                                EventCenter.FireImportXmlAccountStatements(responseBag, rb.ValnerelClearingNo, this.EDocCenterView.Handle, false);
                                new DlgKtoXML().ShowDialog();
                            }
                        }
                    }
                    // E-documents are imported whether or not the statement path ran, using the
                    // parent form's handle.
                    EventCenter.FireImportEDocuments(responseBag, rb.ValnerelClearingNo, this.EDocCenterView.ParentForm.Handle, true);
                }
            }
            catch (Exception exception)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Error, "DownloadEDocumentsManager.DoUIWork failed", exception);
                throw;
            }
            finally
            {
                this.ReleaseDownloadLock();
            }
        }

        /// <summary>
        /// Disposing the lock releases it, and the property is then cleared, so a second call does
        /// nothing.
        /// </summary>
        private void ReleaseDownloadLock()
        {
            if (this.EDocumentDownloadLock != null)
            {
                this.EDocumentDownloadLock.Dispose();
                this.EDocumentDownloadLock = null;
            }
        }

        private EDocCenterView EDocCenterView { get; set; }

        private Lock EDocumentDownloadLock { get; set; }
    }
}
