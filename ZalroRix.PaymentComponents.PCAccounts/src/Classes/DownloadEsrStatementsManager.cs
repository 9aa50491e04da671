/*
 * Starts an ESR statement download for one account and imports its result. DownloadEsrStatements
 * checks that online transactions are allowed, loads the account and takes a combined lock on two
 * areas, storing it in the panel's DownloadESRLock slot. It then copies the choices from the
 * download wizard into an AccountThreadBag and passes that bag to DoBackgroundWork, followed by
 * DoUIWork, through ExecuteFollowedByUIAction. DoBackgroundWork fills a response bag through the
 * bank call. DoUIWork imports the response or reports the outcome. Who releases the lock depends
 * on how far DownloadEsrStatements got: its finally block releases it on any failure or cancel
 * before the handoff, and DoUIWork's finally releases it afterwards.
 */
using System;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.GUI.Classes;
using TypeOfFinancialBusinessFunctions = ZalroRix.Shared.FinancialBusinessFunctions.WorkCommand;
using NetworkAgentErrorCode = ZalroRix.Shared.FinancialBusinessFunctions.BankGatewayResponse;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    public class DownloadEsrStatementsManager
    {
        /// <summary>
        /// The panel owns the download lock slot, supplies the ESR info and account lists for the
        /// request, runs the imports and receives the transfer started and stopped notifications.
        /// The constructor guarantees it is not null.
        /// </summary>
        private AccountESRPanel AccountESRPanel { get; set; }

        public DownloadEsrStatementsManager(AccountESRPanel accountESRPanel)
        {
            if (accountESRPanel == null)
            {
                throw new ArgumentNullException(nameof(accountESRPanel));
            }

            this.AccountESRPanel = accountESRPanel;
        }


        /// <summary>
        /// Returns without a dialog or any message when online transactions are not allowed, when
        /// the account id matches no account, or when the lock cannot be obtained within the
        /// one-second retry time.
        /// </summary>
        public void DownloadEsrStatements(Guid accountId)
        {
            if (!CheckOnlineUpdate.OnlineTransactionsAllowed())
            {
                return;
            }

            Account account = Account.GetAccount(KindOfDB.Transaction, accountId);

            if (account == null)
            {
                return;
            }

            // Clears the collection of imported statements and drops any lock still held in the
            // panel's slot before a new one is requested, so the new lock replaces the old one
            // instead of competing with it.
            EsrStatement.ResetImportedStatementsCollection();
            AccountESRPanel.ReleaseDownloadESRLock();

            var valnerelLockArea = new VALNERELLockArea();
            var accountListLockArea = new AccountListLockArea();
            // Locks both the VALNEREL area and the account list area together; a null result means the
            // lock was not obtained within the retry time.
            this.AccountESRPanel.DownloadESRLock = UserContext.Instance.LockManager.LockWithRetry(AccountESRPanel,
                TimeSpan.FromSeconds(1), valnerelLockArea, accountListLockArea);
            
            if (AccountESRPanel.DownloadESRLock == null)
            {
                return;
            }

            // Stays false on every return or exception inside the try block, including a wizard
            // closed without OK, so the finally block frees the lock. It becomes true only after
            // the work has been handed to ExecuteFollowedByUIAction, and from then on DoUIWork's
            // finally releases the lock.
            bool bIsXactCreatedSucessfuly = false;

            try
            {
                ValnerelFinancialBusinessFunctions valnerelFinancialBusinessFunctions =  new ValnerelFinancialBusinessFunctions();

                // determine valnerel clearing number
                string valnerelClearingNo = BankClearing.Instance.GetValnerelClearingNo(account.Bc);

                // determine command
                WorkCommand cmd = TypeOfFinancialBusinessFunctions.ESRDownload;

                AccountThreadBag threadBag = new AccountThreadBag();

                // Every wizard value needed later is copied into the thread bag inside this using
                // block, because the dialog is disposed when the block ends.
                using (DlgAccountDownloadWizard dlg = new DlgAccountDownloadWizard(cmd, Feature.EsrRetrieval))
                {
                    dlg.TechbankName = null;
                    dlg.ValnerelClearingNo = valnerelClearingNo;

                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    threadBag.TransferEsrBag.ParentForm = AccountESRPanel.ParentForm.Handle;
                    threadBag.TransferEsrBag.ContractId = dlg.ContractId;
                    threadBag.TransferEsrBag.ValnerelContractId = dlg.ValnerelContractId;
                    threadBag.TransferEsrBag.ValnerelClearingNo = dlg.ValnerelClearingNo;
                    threadBag.TransferEsrBag.ContractNumber = dlg.ContractNumber;
                    threadBag.TransferEsrBag.Logout = dlg.CloseSession;

                    // The proprietary account number is preferred. When PropNumber yields an empty
                    // string, the regular Number is sent instead.
                    if (Utilities.GetSafeString(account.PropNumber).Length > 0)
                    {
                        threadBag.TransferEsrBag.AccountNumber = account.PropNumber;
                    }
                    else
                    {
                        threadBag.TransferEsrBag.AccountNumber = account.Number;
                    }

                    threadBag.TransferEsrBag.Bc = account.Bc;

                    // The Iban field is set only when Number itself is an extended IBAN; for any
                    // other account number it is left as the bag had it.
                    var ibanType = SELLAZA.CoreLib.IBANFunc.IsIBAN(account.Number);

                    if (ibanType == SELLAZA.CoreLib.IBANType.ExtendedIBAN)
                    {
                        threadBag.TransferEsrBag.Iban = account.Number;
                    }

                    threadBag.TransferEsrBag.ListBesrIds = AccountESRPanel.GetEsrInfoForBank(account);
                    threadBag.SaveContract = dlg.SaveContract;
                    threadBag.PrintProtocol = dlg.PrintProtocol;
                    threadBag.AccountId = Utilities.GetSafeGuid(account.AccountId);
                }

                // The list of account numbers for the clearing number is added only when the
                // business functions report that this command needs it for the chosen contract.
                if (valnerelFinancialBusinessFunctions.NeedsAccountNumbersForRequest(cmd, threadBag.TransferEsrBag.ValnerelContractId))
                {
                    threadBag.TransferEsrBag.ListAccountNumbers = AccountListPanel.GetListAccountNumbers(threadBag.TransferEsrBag.ValnerelClearingNo);
                }

                // This signal is matched by InvokeAccountTransferStopped in DoUIWork's finally
                // block.
                AccountESRPanel.InvokeAccountTransferStarted();

                // The background step returns the same bag it received, now carrying the
                // ResponseBag, and the UI step receives that bag.
                Func<AccountThreadBag> backroundAction = () => this.DoBackgroundWork(threadBag);
                Action<AccountThreadBag> uiAction = (t) => this.DoUIWork(t);

                backroundAction.ExecuteFollowedByUIAction(uiAction);

                bIsXactCreatedSucessfuly = true;
            }
            catch (Exception ex)
            {
                // The error is logged with the account id and rethrown. The finally block still
                // runs, and because the flag is still false it releases the lock.
                string msg = string.Format("DownloadEsrStatementsManager.DownloadEsrStatements({0}) failed", accountId.ToString());

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Eventlog, msg, ex);

                throw;

            }
            finally
            {
                if (!bIsXactCreatedSucessfuly)
                {
                    AccountESRPanel.ReleaseDownloadESRLock();
                }
            }


        }

        /// <summary>
        /// A null bag is returned unchanged. Otherwise a new response bag keyed by the contract id
        /// is attached to the bag and filled by ESRDownload. Any exception is logged and rethrown,
        /// so no partly built bag is returned.
        /// </summary>
        private AccountThreadBag DoBackgroundWork(AccountThreadBag threadBag)
        {
            if (threadBag != null)
            {
                try
                {
                    UserContext.Instance.SetCurrentThreadUICulture();
                    EsrRequestBag esrRequestBag = threadBag.TransferEsrBag;
                    threadBag.ResponseBag = new CommonResponseBag(esrRequestBag.ContractId);
                    CommonResponseBag responseBag = threadBag.ResponseBag;

                    ValnerelFinancialBusinessFunctions financialBusinessFunctions = new ValnerelFinancialBusinessFunctions();
                    financialBusinessFunctions.ESRDownload(esrRequestBag, responseBag);
                }
                catch (Exception ex)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Eventlog, "DownloadEsrStatementsManager.DoBackgroundWork failed", ex);
                    throw;
                }
            }

            return threadBag;
        }

        /// <summary>
        /// Chooses what to do by the gateway response. RequestSuccessful leads to a full import.
        /// NoData shows an information box. RequestCancelled does nothing beyond the cleanup. Every
        /// other code leads to a partial import and a warning. EditNewAccounts runs before these
        /// branches whenever the bag is not null.
        /// </summary>
        private void DoUIWork(AccountThreadBag threadBag)
        {
            try
            {
                if (threadBag != null)
                {
                    CommonResponseBag responseBag = threadBag.ResponseBag;
                    BankGatewayResponse bankGatewayResponse = responseBag.BankGatewayResponse;
                    AccountESRPanel.EditNewAccounts();

                    int statementsImported = 0;

                    // On success the statements are imported first, then the e-documents, and then
                    // the pain.002 import event is raised with the clearing number and the panel
                    // handle.
                    if (bankGatewayResponse == BankGatewayResponse.RequestSuccessful)
                    {
                        statementsImported = this.AccountESRPanel.ImportResponse(threadBag, responseBag);
                        AccountESRPanel.ImportEDocuments(responseBag, threadBag.TransferEsrBag);
                        EventCenter.FireImportPain002Files(threadBag.ResponseBag, threadBag.TransferEsrBag.ValnerelClearingNo, this.AccountESRPanel.Handle, false);
                    }
                    else if ((int)bankGatewayResponse == (int)NetworkAgentErrorCode.NoData)
                    {
                        // NetworkAgentErrorCode is an alias of BankGatewayResponse, so this
                        // compares two values of the same enum. After the information box,
                        // e-documents are still imported.
                        MessageBox.Show(new WindowWrapper(threadBag.TransferEsrBag.ParentForm), Strings.NoData2, Strings.NoData, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        AccountESRPanel.ImportEDocuments(responseBag, threadBag.TransferEsrBag);
                    }
                    else if ((int)responseBag.BankGatewayResponse != (int)BankGatewayResponse.RequestCancelled)
                    {
                        // Statements that arrived before the failure are imported when the
                        // response still carries XML data; without that data the count stays 0.
                        if (responseBag.XmlData != null)
                        {
                            statementsImported = this.AccountESRPanel.ImportResponse(threadBag, responseBag);
                        }
                        
                        // The count goes into the failure text. For example, 4 statements imported
                        // before the error gives TransferFailedEsr formatted with 4, and a
                        // response without XmlData gives 0.
                        string errorMessage = string.Format(Strings.TransferFailedEsr, statementsImported);

                        // The response's error text follows after a blank line. Text that comes
                        // from the bank is wrapped with the String64 format, and any other error
                        // text is appended as it is.
                        if (!string.IsNullOrEmpty(responseBag.ErrorMessage))
                        {
                            errorMessage = errorMessage + Environment.NewLine + Environment.NewLine;

                            if (responseBag.ErrorMessageIsFromBank)
                            {
                                errorMessage += string.Format(Strings.String64, responseBag.ErrorMessage);
                            }
                            else
                            {
                                errorMessage += responseBag.ErrorMessage;
                            }
                        }

                        // The warning box appears only when there is an error text. A failure with
                        // an empty ErrorMessage shows nothing and only imports the e-documents.
                        if (!string.IsNullOrEmpty(responseBag.ErrorMessage))
                        {
                            MessageBox.Show(new WindowWrapper(threadBag.TransferEsrBag.ParentForm), errorMessage, Strings.String30, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        AccountESRPanel.ImportEDocuments(responseBag, threadBag.TransferEsrBag);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Eventlog, "DownloadEsrStatementsManager.DoUIWork failed", ex);
                throw;
            }
            finally
            {
                // Runs on every path, including a null bag, a cancellation and an exception, so
                // the lock taken in DownloadEsrStatements is always released and the transfer is
                // always reported as stopped.
                AccountESRPanel.ReleaseDownloadESRLock();
                AccountESRPanel.InvokeAccountTransferStopped();
            }
        }
    }
}
