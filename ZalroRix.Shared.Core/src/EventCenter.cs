/*
 * Static hub through which parts of the application announce changes to each other: delegate types
 * and static events are declared here, and each Fire method raises one event on the calling
 * thread, doing nothing or returning a default when nobody subscribed. Some raisers route through
 * TryEachInUIThreadInCaseOfFailure, which calls each subscriber separately and, if one throws
 * while the caller is off the UI thread, repeats that subscriber through MainControl.Invoke before
 * logging and, unless suppressed, rethrowing. That retry needs MainControl to be set. Events and
 * fields are static, so all callers share one set of subscribers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

////////////////////////////////////////////////////////////////////////////////
namespace ZalroRix.Shared.Core
{
    #region enums
    ////////////////////////////////////////////////////////////////////////////
    public partial class EventCenter
    {
        #region EDocument delegates ///////////////////////////////////////////
        public delegate void ArchivedPaymentsChangedHandler(Guid paymentId);
        /// <summary>
        /// The password is passed by ref, so a subscriber can hand a value back; with several
        /// subscribers each one sees the value left by the one before it.
        /// </summary>
        public delegate Boolean AskForAccessPasswordHandler(String destPath, Boolean showError, ref String password);
        public delegate void BeneficiaryAddedHandler(int beneficiaryId);
        public delegate void BookingTextAddedHandler(Guid bookingTextId);
        public delegate void ActivatwelleTroListArchivHandler();
        public delegate void ApplicationShutDownHandler();
        public delegate void CategoriesModifiedHandler();
        public delegate void ChangeLogViewerVisibleHandler(Boolean makeVisible);
        public delegate void CheckForPain002Handler();
        public delegate void ColorsChangedHandler();
        public delegate void ContractChangedHandler();
        /// <summary>
        /// Variant of ContractChangedHandler that also carries which contract changed and how.
        /// </summary>
        public delegate void ContractChangedHandler2(int contractID, ChangeMode changeMode);
        /// <summary>
        /// Changenmode describes what data was changed data
        /// </summary>
        public enum ChangeMode
        { 
            /// <summary>
            /// New, Modified, Deleted and Create below are aliases with the same underlying values,
            /// so ChangeMode.New == ChangeMode.NEW holds and handlers can compare against either
            /// name.
            /// </summary>
            NEW, 
            UPDATE, 
            DELETE,
            // The names Contract uses:
            New = NEW, Modified = UPDATE, Deleted = DELETE,
            // The name BrowserNavigation uses for a new contract:
            Create = NEW,
        }
        public delegate void CostCentersModifiedHandler();
        public delegate void DeleteEDocumentsHandler(string valnerelClearingNo, Guid accountId);
        public delegate void ExternaAccountListModifiedHandler(Guid accountId);
        public delegate void AccountListModifiedHandler();
        public delegate void ImportEDocumentsHandler(object commonResponseBag, string valnerelClearingNo,
            IntPtr parent, bool showMessage);
        public delegate void ImportPain002Handler(object commonResponseBag, string valnerelClearingNo,
            IntPtr parent, bool showMessage);
        /// <summary>
        /// Unlike the other import delegates this one returns a Guid, which
        /// FireImportXmlAccountStatements passes back to its caller.
        /// </summary>
        public delegate Guid ImportXmlAccountStatementsHandler(object commonResponseBag, string valnerelClearingNo,
            IntPtr parent, bool showMessage);
        public delegate void StartImportAccountStatementsHandler();
        public delegate void StopImportAccountStatementsHandler();
        public delegate void LoginLogoutFromWinFibuHandler();
        public delegate void MainFormOpenedHandler(Size sz);
        public delegate void MandatorChangedHandler();
        public delegate void MandatorListModifiedHandler();
        public delegate void MandatorToBeClosedHandler(Boolean saveListViewSettings);
        public delegate void FireTransferStartedDelegate();
        public delegate void FireTransferStoppedDelegate();
        public delegate void PaymentsSynchronizedHandler();
        public delegate void AccountsSynchronizedHandler();
        public delegate void AccountTransactionsSynchronizedHandler();
        public delegate void NovaUsersSynchronizedHandler();
        public delegate void PaymentListChangedHandler(Guid paymentListId);
        public delegate void PendingPaymentsChangedHandler(Guid paymentId);
        public delegate void PermissionsModifiedHandler();
        public delegate void RefreshEDocumentsHandler();
        public delegate void RefreshPendingPaymentsToolbarHandler();
        public delegate void PlanningDataChangedHandler(Guid accountId);
        public delegate void AccountBalanceChangedHandler(Guid accountId, Double balance, DateTime dtBalance);
        public delegate void PaymentDataChangedHandler();
        public delegate void PaymentHistoryVisibleChangedHandler();
        public delegate void ReloadMenuAndToolbarHandler();
        public delegate void ReloadPCComponentsHandler();
        public delegate void TransferStartedHandler();
        public delegate void TransferStoppedHandler();
        public delegate void UserChangedHandler();
        public delegate void ThemeChangedHandler();
        public delegate void LanguageChangedHandler();
        public delegate void AccountDisplayModeHandler();
        public delegate void FocusOnStatementsHandler(Guid[] accountIds);
        public delegate void FocusOnBalancesHandler(Guid[] accountIds);
        public delegate void FocusOnFinanceManagementHandler();
        public delegate void PCComponentEnableDisableHandler(String key, Boolean enable);
        public delegate void PCComponentSwitchedHandler(String key);
        public delegate void RefreshNetBankingHandler();
        public delegate Boolean IsPaymentComponentAvailableHandler(String componentId);
        public delegate void AccountsShowColoredTransactionsChangedHandler();
        public delegate void AccountTransactionsChangedHandler(Guid accountId);
        public delegate void ImportEsrV11DataHandler(byte[] data, Guid accountId);
        public delegate void AccountTransferHandler(Guid id);
        #endregion

        /// <summary>
        /// Reassigned by FireTransferStarted on every call right before it is invoked, so any value
        /// set elsewhere is replaced.
        /// </summary>
        public static FireTransferStartedDelegate OnFireTransferStarted = null;
        public static FireTransferStoppedDelegate OnFireTransferStopped = null;
    }
    #endregion

    ////////////////////////////////////////////////////////////////////////////
    public partial class EventCenter
    {
        #region Main Control

        /// <summary>
        /// Read only by TryToCallInUIThreadInCaseOfFailure to retry a failed subscriber on the UI
        /// thread; while it is null, failures are logged and not retried.
        /// </summary>
        public static Control MainControl { get; set; }

        #endregion

        #region ULE events ////////////////////////////////////////////////////
        public static event MandatorChangedHandler MandatorChanged;
        public static event UserChangedHandler UserChanged;
        public static event ContractChangedHandler ContractChanged;
        public static event ContractChangedHandler2 ContractChanged2;
        public static event ChangeLogViewerVisibleHandler ChangeLogViewerVisible;
        public static event PendingPaymentsChangedHandler PendingPaymentsChanged;
        public static event ArchivedPaymentsChangedHandler ArchivedPaymentsChanged;
        public static event PaymentListChangedHandler PaymentListChanged;
        public static event ActivatwelleTroListArchivHandler ActivatwelleTroListArchiv;
        public static event CheckForPain002Handler CheckForPain002;
        public static event MainFormOpenedHandler MainFormOpened;
        public static event ExternaAccountListModifiedHandler ExternalAccountListModified;
        public static event BeneficiaryAddedHandler BeneficiaryAdded;
        public static event BookingTextAddedHandler BookingTextAdded;
        public static event TransferStartedHandler TransferStarted;
        public static event TransferStoppedHandler TransferStopped;
        public static event ApplicationShutDownHandler ApplicationShutDown;
        public static event ReloadPCComponentsHandler ReloadPCComponents;
        public static event ReloadMenuAndToolbarHandler ReloadMenuAndToolbar;
        /// <summary>
        /// Event with a return value; when several subscribers exist, only the last one's result
        /// reaches FireIsPaymentComponentAvailable.
        /// </summary>
        public static event IsPaymentComponentAvailableHandler IsPaymentComponentAvailable;
        public static event PlanningDataChangedHandler PlanningDataChanged;
        public static event AccountListModifiedHandler AccountListModified;
        public static event CategoriesModifiedHandler CategoriesModified;
        public static event CostCentersModifiedHandler CostCentersModified;
        public static event MandatorListModifiedHandler MandatorListModified;
        public static event PCComponentEnableDisableHandler PCComponentEnableDisable;
        public static event PCComponentSwitchedHandler PCComponentSwitched;
        public static event PermissionsModifiedHandler PermissionsModified;
        public static event ThemeChangedHandler ThemeChanged;
        public static event ColorsChangedHandler ColorsChanged;
        public static event LanguageChangedHandler LanguageChanged;
        public static event AccountDisplayModeHandler AccountDisplayMode;
        public static event AccountBalanceChangedHandler AccountBalanceChanged;
        public static event PaymentDataChangedHandler PaymentDataChanged;
        public static event PaymentHistoryVisibleChangedHandler PaymentHistoryVisibleChanged;
        public static event MandatorToBeClosedHandler MandatorToBeClosed;
        public static event ImportEDocumentsHandler ImportEDocuments;
        public static event DeleteEDocumentsHandler DeleteEDocuments;
        public static event RefreshEDocumentsHandler RefreshEDocuments;
        public static event ImportXmlAccountStatementsHandler ImportXmlAccountStatements;
        public static event StartImportAccountStatementsHandler StartImportAccountStatements;
        public static event StopImportAccountStatementsHandler StopImportAccountStatements;
        public static event RefreshPendingPaymentsToolbarHandler RefreshPendingPaymentsToolbar;
        public static event FocusOnBalancesHandler FocusOnBalances;
        public static event FocusOnFinanceManagementHandler FocusOnFinanceManagement;
        public static event FocusOnStatementsHandler FocusOnStatements;
        public static event AccountsShowColoredTransactionsChangedHandler AccountsShowColoredTransactionsChanged;
        public static event AccountTransactionsChangedHandler AccountTransactionsChanged;
        public static event LoginLogoutFromWinFibuHandler LoginLogoutFromWinFibu;
        public static event AskForAccessPasswordHandler AskForAccessPassword;
        public static event ImportPain002Handler ImportPain002Files;
        public static event AccountTransferHandler AccountTransfer;
        public static event ImportEsrV11DataHandler ImportEsrFiles;
        public static event AccountsSynchronizedHandler AccountsSynchronized;
        public static event PaymentsSynchronizedHandler PaymentsSynchronized;
        public static event AccountTransactionsSynchronizedHandler AccountTransactionsSynchronized;
        public static event NovaUsersSynchronizedHandler NovaUsersSynchronized;

        /// <summary>
        /// Returns false when no one subscribed, otherwise the result of the last subscriber in the
        /// invocation list, with password possibly replaced through the ref parameter.
        /// </summary>
        public static bool FireAskForAccessPassword(string destPath, bool showError, ref string password)
        {
            if (AskForAccessPassword != null)
                return AskForAccessPassword(destPath, showError, ref password);

            return false;
        }

        public static void FireLoginLogoutFromWinFibu()
        {
            if (LoginLogoutFromWinFibu != null)
                LoginLogoutFromWinFibu();
        }

        public static void FireAccountTransactionsChanged(Guid accountId)
        {
            if (AccountTransactionsChanged != null)
            {
                // Each subscriber is bound to accountId on its own. With subscribers A and B where
                // A throws on a worker thread, A is retried through MainControl and B is then
                // called once. If A's retry also fails, the exception is rethrown because it is
                // not suppressed, and B is skipped. The logged message includes the account id.
                TryEachInUIThreadInCaseOfFailure(AccountTransactionsChanged, h => () => h(accountId), String.Format("Failed to fire AccountTransactionsChanged({0})", accountId));
            }
        }

        public static void FireAccountsShowColoredTransactionsChanged()
        {
            if (AccountsShowColoredTransactionsChanged != null)
                AccountsShowColoredTransactionsChanged();
        }

        public static void FireFocusOnStatements(Guid[] accountIds)
        {
            if (FocusOnStatements != null)
                FocusOnStatements(accountIds);
        }

        public static void FireFocusOnBalances(Guid[] accountIds)
        {
            if (FocusOnBalances != null)
                FocusOnBalances(accountIds);
        }

        public static void FireFocusOnFinanceManagement()
        {
            if (FocusOnFinanceManagement != null)
                FocusOnFinanceManagement();
        }

        public static void FireImportEDocuments(object commonResponseBag, string valnerelClearingNo, IntPtr parent, bool showMessage)
        {
            if (ImportEDocuments != null) 
            {
                // Exceptions are not suppressed here, so a subscriber that still fails after the
                // UI-thread retry sends the exception to the caller, and the remaining subscribers
                // are not called.
                TryEachInUIThreadInCaseOfFailure(ImportEDocuments, h => () => h(commonResponseBag, valnerelClearingNo, parent, showMessage), "Failed to fire ImportEDocuments");
            }
        }

        public static void FireDeleteEDocuments(String valnerelClearingNo, Guid accountId)
        {
            // Raised directly: a throwing subscriber ends the chain and the exception goes to the
            // caller without any retry or logging.
            if (DeleteEDocuments != null)
                DeleteEDocuments(valnerelClearingNo, accountId);
        }

        public static void FireRefreshEDocuments()
        {
            if (RefreshEDocuments != null)
            {
                TryEachInUIThreadInCaseOfFailure(RefreshEDocuments, h => () => h(), "Failed to fire RefreshEDocuments");
            }
        }

        public static void FireImportEsrV11Data(byte[] data, Guid accountId)
        {
            if (ImportEsrFiles != null)
                ImportEsrFiles(data, accountId);
        }

        public static Guid FireImportXmlAccountStatements(object commonResponseBag, string valnerelClearingNo, 
            IntPtr parent, bool showMessage)
        {
            if (ImportXmlAccountStatements != null)
                return ImportXmlAccountStatements(commonResponseBag, valnerelClearingNo, parent, showMessage);

            // Guid.Empty tells the caller that no subscriber handled the import; with several
            // subscribers the Guid from the last one is returned.
            return Guid.Empty;
        }

        public static void FireStartImportAccountStatements()
        {
            if (StartImportAccountStatements != null)
                StartImportAccountStatements();
        }

        public static void FireStopImportAccountStatements()
        {
            if (StopImportAccountStatements != null)
                StopImportAccountStatements();
        }

        public static void FireMandatorToBeClosed(Boolean saveListViewSettings)
        {
            if (MandatorToBeClosed != null)
            {
                MandatorToBeClosed(saveListViewSettings);
            }
        }

        public static void FirwelleTroHistoryVisibleChanged()
        {
            if (PaymentHistoryVisibleChanged != null)
                PaymentHistoryVisibleChanged();
        }

        public static void FirwelleTroDataChanged()
        {
            if (PaymentDataChanged != null)
                PaymentDataChanged();
        }

        public static void FireAccountBalanceChanged(Guid accountId, Double balance, DateTime dtBalance)
        {
            if (AccountBalanceChanged != null)
            {
                // Same per-subscriber retry as the other routed raisers, but the logged message
                // does not include the account id.
                TryEachInUIThreadInCaseOfFailure(AccountBalanceChanged, h => () => h(accountId, balance, dtBalance), "Failed to fire AccountBalanceChanged");
            }
        }

        public static void FireAccountDisplayMode()
        {
            if (AccountDisplayMode != null)
                AccountDisplayMode();
        }

        public static void FireLanguageChanged()
        {
            if (LanguageChanged != null)
                LanguageChanged();
        }

        public static void FireThemeChanged()
        {
            if (ThemeChanged != null)
                ThemeChanged();
        }

        public static void FireColorsChanged()
        {
            if (ColorsChanged != null)
                ColorsChanged();
        }

        public static void FirePermissionsModified()
        {
            if (PermissionsModified != null)
                PermissionsModified();
        }

        public static void FirePCComponentEnableDisable(String key, Boolean enable)
        {
            if (PCComponentEnableDisable != null)
                PCComponentEnableDisable(key, enable);
        }

        public static void FirePCComponentSwitched(String key)
        {
            if (PCComponentSwitched != null)
                PCComponentSwitched(key);
        }

        public static void FireMandatorListModified()
        {
            if (MandatorListModified != null)
                MandatorListModified();
        }

        public static void FireCostCentersModified()
        {
            if (CostCentersModified != null)
                CostCentersModified();
        }

        public static void FireCategoriesModified()
        {
            if (CategoriesModified != null)
                CategoriesModified();
        }

        public static void FireAccountListModified()
        {
            if (AccountListModified != null)
            {
                TryEachInUIThreadInCaseOfFailure(AccountListModified, h => () => h(), "Failed to fire AccountListModified");
            }
        }

        public static void FirePlanningDataChanged(Guid accountId)
        {
            if (PlanningDataChanged != null)
            {
                TryEachInUIThreadInCaseOfFailure(PlanningDataChanged, h => () => h(accountId), String.Format("Failed to fire PlanningDataChanged({0})", accountId));
            }
        }

        public static Boolean FireIsPaymentComponentAvailable(String componentId)
        {
            if (IsPaymentComponentAvailable != null)
                return IsPaymentComponentAvailable(componentId);

            // With no subscriber, no payment component is reported as available.
            return false;
        }

        public static void FireReloadMenuAndToolbar()
        {
            if (ReloadMenuAndToolbar != null)
                ReloadMenuAndToolbar();
        }

        public static void FireApplicationShutDown()
        {
            if (ApplicationShutDown != null)
                ApplicationShutDown();
        }

        public static void FireReloadPCComponents()
        {
            if (ReloadPCComponents != null)
                ReloadPCComponents();
        }

        /// <summary>
        /// Points OnFireTransferStarted at FireTransferStarted_ and calls it at once, so
        /// TransferStarted subscribers run synchronously on the caller's thread.
        /// </summary>
        public static void FireTransferStarted()
        {
            OnFireTransferStarted = new FireTransferStartedDelegate(FireTransferStarted_);
            OnFireTransferStarted();
        }

        public static void FireTransferStarted_()
        {
            if (TransferStarted != null)
                TransferStarted();
        }

        /// <summary>
        /// Same pattern as FireTransferStarted, for the stop notification.
        /// </summary>
        public static void FireTransferStopped()
        {
            OnFireTransferStopped = new FireTransferStoppedDelegate(FireTransferStopped_);
            OnFireTransferStopped();
        }

        public static void FireTransferStopped_()
        {
            if (TransferStopped != null)
                TransferStopped();
        }

        public static void FireBeneficiaryAdded(int beneficiaryId)
        {
            if (BeneficiaryAdded != null)
                BeneficiaryAdded(beneficiaryId);
        }

        public static void FireBookingTextAdded(Guid bookingTextId)
        {
            if (BookingTextAdded != null)
                BookingTextAdded(bookingTextId);
        }

        /// <summary>
        /// Returns true when nobody subscribed or when every subscriber succeeded, directly or on
        /// the UI-thread retry. Exceptions are suppressed, so a subscriber that fails both times is
        /// logged and only turns the result false.
        /// </summary>
        public static Boolean FireExternalAccountListModified(Guid accountId)
        {
            if (ExternalAccountListModified != null)
            {
                if (TryEachInUIThreadInCaseOfFailure(ExternalAccountListModified, h => () => h(accountId), String.Format("Failed to fire ExternalAccountListModified({0})", accountId), true))
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        public static void FireMainFormOpened(Size sz)
        {
            if (MainFormOpened != null)
                MainFormOpened(sz);
        }

        public static void FireUserChanged()
        {
            if (UserChanged != null)
                UserChanged();
        }

        public static void FireMandatorChanged()
        {
            if (MandatorChanged != null)
                MandatorChanged();
        }

        public static void FireContractChanged()
        {
            if (ContractChanged != null)
                ContractChanged();
        }

        public static void FireContractChanged2(int contractID, ChangeMode changeMode)
        {
            if (ContractChanged2 != null)
            {
                // Failures are logged with the contract id and mode and then swallowed; the result
                // is discarded, so the caller cannot tell that a subscriber failed.
                TryEachInUIThreadInCaseOfFailure(ContractChanged2, h => () => h(contractID, changeMode), String.Format("FireContractChanged2 failed for contract:{0} mode:{1}", contractID, changeMode), true);
            }
        }

        public static void FireChangeLogViewerVisible(Boolean makeVisible)
        {
            if (ChangeLogViewerVisible != null)
                ChangeLogViewerVisible(makeVisible);
        }

        public static void FirwelleTroListChanged(Guid paymentListId)
        {
            if (PaymentListChanged != null)
                PaymentListChanged(paymentListId);
        }

        public static void FirePendingPaymentsChanged(Guid paymentId)
        {
            if (PendingPaymentsChanged != null)
                PendingPaymentsChanged(paymentId);
        }

        public static void FireRefreshPendingPaymentsToolbar()
        {
            if (RefreshPendingPaymentsToolbar != null)
                RefreshPendingPaymentsToolbar();
        }

        public static void FireArchivedPaymentsChanged(Guid paymentId)
        {
            if (ArchivedPaymentsChanged != null)
                ArchivedPaymentsChanged(paymentId);
        }

        public static void FireActivatwelleTroListArchiv()
        {
            if (ActivatwelleTroListArchiv != null)
                ActivatwelleTroListArchiv();
        }

        public static void FireCheckForPain002()
        {
            if (CheckForPain002 != null)
                CheckForPain002();
        }

        public static void FireImportPain002Files(object commonResponseBag, string valnerelClearingNo, IntPtr parent, bool showMessage)
        {
            if (ImportPain002Files != null)
                ImportPain002Files(commonResponseBag, valnerelClearingNo, parent, showMessage);
        }

        public static void FireAccountTransfer(Guid id)
        {
            // The null-conditional call performs the same empty-event check as the other raisers,
            // reading the event once.
            AccountTransfer?.Invoke(id);
        }

        public static void FireAccountsSynchronized()
        {
            AccountsSynchronized?.Invoke();
        }

        public static void FirwelleTrosSynchronized()
        {
            PaymentsSynchronized?.Invoke();
        }

        public static void FireAccountTransactionsSynchronized()
        {
            AccountTransactionsSynchronized?.Invoke();
        }

        public static void FireNovaUsersSynchronized()
        {
            NovaUsersSynchronized?.Invoke();
        }

        public static event QrInvoiceSeriesExportHandler QrInvoiceSeriesExporting;
        public delegate void QrInvoiceSeriesExportHandler(int count, int currProgress);

        /// <summary>
        /// Passes the total count and the current progress straight to subscribers without checking
        /// their range.
        /// </summary>
        public static void FireQrInvoiceSeriesExporting(int count, int currProgress)
        {
            if (QrInvoiceSeriesExporting != null)
            {
                QrInvoiceSeriesExporting(count, currProgress);
            }
        }

        /// <summary>
        /// Runs each subscriber of handlers on its own through TryToCallInUIThreadInCaseOfFailure,
        /// so a retry repeats only the subscriber that failed.
        /// </summary>
        private static bool TryEachInUIThreadInCaseOfFailure<T>(T handlers, Func<T, Action> bind, String errorMsg, bool surpressException = false) where T : class
        {
            // Starts true and is ANDed with each subscriber's outcome; & always evaluates its
            // right side, so a false result does not stop later subscribers from being called.
            bool result = true;
            // T is constrained only to class, so handlers goes through object to reach Delegate
            // and its invocation list, and each entry is cast back to T so bind can wrap that
            // single subscriber in an Action. When surpressException is false, an exception from
            // one subscriber leaves this loop and later subscribers are not called.
            foreach (Delegate handler in ((Delegate)(object)handlers).GetInvocationList())
                result &= TryToCallInUIThreadInCaseOfFailure(bind((T)(object)handler), errorMsg, surpressException);
            return result;
        }
        /// <summary>
        /// Returns true if action ran, either directly or through the retry; returns false if
        /// action is null, or if it failed with surpressException set, after logging.
        /// </summary>
        private static bool TryToCallInUIThreadInCaseOfFailure(Action action, String errorMsg, bool surpressException = false)
        {
            if (action != null)
            {
                try
                {
                    // If action throws, the retry runs the whole action again; raisers pass one
                    // subscriber at a time so only the failing one is repeated.
                    action();

                    return true;
                }
                catch (Exception ex)
                {
                    // Read into a local so the null check, InvokeRequired and Invoke below all use
                    // the same control. The retry happens only when the failure occurred off the
                    // UI thread; on the UI thread, or with no control, the failure is logged
                    // straight away.
                    Control mainControl = MainControl;
                    // try to call on UI thread
                    if (mainControl != null && mainControl.InvokeRequired)
                    {
                        try
                        {
                            // Control.Invoke runs the action synchronously on the UI thread and
                            // passes any exception it throws back to this method.
                            mainControl.Invoke(action);

                            return true;
                        }
                        catch (Exception)
                        {
                            // Logs the first exception ex, not the one from the retry; an empty
                            // errorMsg falls back to a generic text.
                            if (!String.IsNullOrEmpty(errorMsg))
                                Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Technical, errorMsg, ex);
                            else
                                Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Technical, "TryToCallInUIThreadInCaseOfFailure failed", ex);

                            // Rethrows the first exception and drops the retry's exception; throw
                            // ex restarts its stack trace at this point.
                            if (!surpressException)
                                throw ex;
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(errorMsg))
                            Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Technical, errorMsg, ex);
                        else
                            Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Technical, "TryToCallInUIThreadInCaseOfFailure failed", ex);

                        if (!surpressException)
                            throw ex;
                    }
                }
            }
            // Reached when action is null or when a failure was suppressed.
            return false;
        }
        #endregion
    }

    ////////////////////////////////////////////////////////////////////////////
}
