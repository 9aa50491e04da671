/*
 * Turns a bank interface response into stored accounts and transactions, then reports the outcome
 * to the user. StartImport walks every Account node in the response XML. For each one it resolves
 * or creates the account record, imports its transactions, and collects a summary row for each
 * account. It then makes sure the account is bound to the current mandator, shows messages for
 * failed responses, and optionally shows a download summary dialog. A wait window stored in a
 * field is shared between the transaction import and its progress callback. Several steps open
 * modal dialogs on the owner window, so the class must run on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.FinancialBusinessFunctions;
using SELLAZA.CoreLib;
using ZalroRix.Shared.Core;
using DocHandlerInterface;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    public class AccountTransactionImport
    {
        private readonly IWin32Window dialogOwner;
        /// <summary>
        /// Assigned only inside ImportAccountTransactions so that ReportProgress, called back
        /// during that import, can update the same window.
        /// </summary>
        private Shared.GUI.Forms.DlgWaitWindow wait;
        public AccountTransactionImport(IWin32Window dialogOwner)
        {
            this.dialogOwner = dialogOwner;
        }

        /// <summary>
        /// Returns the first account that ended up usable for the current mandator, or Guid.Empty
        /// when none was. Account nodes are processed even when the gateway reports an error, as
        /// long as XML data came back.
        /// </summary>
        public Guid StartImport(CommonResponseBag responseBag, string valnerelClearingNo, bool showMessage)
        {
            Guid accountId = Guid.Empty;
            var accountTable = new DataTable();

            if (responseBag.XmlData != null)
            {
                // Account nodes are located with the absolute path /Data/TransactionType/Account,
                // so the response must use that root and nesting.
                XmlDocument doc = responseBag.XmlData;
                if (Utilities.IsInterfaceLogEnabled())
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Interface, "Received From Interface", responseBag.XmlData.InnerXml);
                }
                // accounts were imported
                accountTable.Columns.Add("AccountId", typeof(Guid));
                // These column names and types must match the names AddToAccountTable writes and
                // the feedback dialog reads.
                accountTable.Columns.Add("Account", typeof(string));
                accountTable.Columns.Add("Bc", typeof(string));
                accountTable.Columns.Add("DateFrom", typeof(DateTime));
                accountTable.Columns.Add("DateTo", typeof(DateTime));
                accountTable.Columns.Add("Count", typeof(int));
                accountTable.Columns.Add("AssignmentCount", typeof(int));
                // Existing accounts keyed by IBAN, loaded once and passed to every
                // UpdateAccountRecord call for the dictionary lookups.
                var ibanAccounts = Shared.GUI.Forms.DlgAccount.GetAccountsAsIban(Shared.Core.KindOfDB.New, false);

                foreach (XmlNode account in doc.SelectNodes("/Data/TransactionType/Account"))
                {
                    string accountNo;
                    string bc;
                    bool accountInserted;
                    // Returns Guid.Empty when the user cancels the clearing number prompt; that
                    // account is then skipped entirely.
                    Guid accGuid = UpdateAccountRecord(valnerelClearingNo, account, ibanAccounts, out accountNo, out bc, out accountInserted);

                    if (accGuid != Guid.Empty)
                    {
                        DateTime dateFrom;
                        DateTime dateTo;
                        int trxCount;
                        ImportAccountTransactions(accGuid, accountNo, account, out dateFrom, out dateTo, out trxCount);
                        AddToAccountTable(accGuid, dateFrom, dateTo, trxCount, accountTable);
                    }

                    if (accGuid == Guid.Empty)
                        continue;

                    // The else branch runs both when the binding was not made and when an earlier
                    // account already supplied the returned id. In that branch, an account bound
                    // to no mandator at all is bound to the current one, but only for admin users,
                    // and it then replaces the returned id.
                    if (CheckAccountBindingToMandant(accGuid, UserContext.Instance.CurrentMandatorId, accountInserted) && accountId == Guid.Empty)
                        accountId = accGuid;
                    else
                    {
                        AccountPerMandatorCollection coll = AccountPerMandator.GetCollection(accGuid, Shared.Core.DbOpenMode.ReadOnly);
                        if (coll == null || coll.Count == 0)
                        {
                            string msg = "No Mandator for existing Account: " + accountNo;
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Interface, msg);
                            Mandator mand = Shared.DAL.DalUserData.Mandator.GetMandator(UserContext.Instance.CurrentMandatorId);
                            msg = "Current Mandator: " + mand.Name;
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Interface, msg);
                            if (UserContext.Instance.UserIsAdmin)
                            {
                                msg = "Binding existing Account to current Mandator";
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Interface, msg);
                                AccountPerMandator.BindAccountPerMandator(accGuid, UserContext.Instance.CurrentMandatorId, true);
                                EventCenter.FireAccountListModified();
                                accountId = accGuid;
                            }
                            else
                            {
                                msg = "Data not bound for current user:" + UserContext.Instance.UserName;
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Interface, msg);
                            }
                        }
                    }
                }

            }

            // A NoDataPresent response gets an information box, a cancelled response shows
            // nothing, and any other failure shows an error box.
            if (responseBag.BankGatewayResponse != BankGatewayResponse.Ok)
            {
                if (responseBag.BankGatewayResponse == BankGatewayResponse.NoDataPresent)
                {
                    if (showMessage)
                        MessageBox.Show(dialogOwner, Strings.NoData2, Strings.NoData,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (responseBag.BankGatewayResponse != BankGatewayResponse.Canceled)
                {
                    if (showMessage)
                    {
                        // Builds the message from up to two parts. For example, with no XML and a
                        // bank error "X" the text is TransferFailedAccountData, a blank line, then
                        // String64 formatted with "X". An empty result falls back to
                        // TransferFailedAccountData alone.
                        string msg = string.Empty;
                        if (responseBag.XmlData == null)
                        {
                            msg = Strings.TransferFailedAccountData;
                        }

                        if (!string.IsNullOrEmpty(responseBag.ErrorMessage))
                        {
                            if (!string.IsNullOrEmpty(msg))
                                msg += Environment.NewLine + Environment.NewLine;
                            if (responseBag.ErrorMessageIsFromBank)
                            {
                                msg += string.Format(Strings.String64, responseBag.ErrorMessage);
                            }
                            else
                                msg += responseBag.ErrorMessage;
                        }
                        if (string.IsNullOrEmpty(msg))
                            msg = Strings.TransferFailedAccountData;

                        MessageBox.Show(dialogOwner, msg, Strings.String30, MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                }
            }
            // Raised on every call, even when nothing was imported.
            EventCenter.FireAccountListModified();

            // The summary dialog needs the feature, at least one imported account, and the
            // UseCategories setting, which defaults to true.
            if (UserContext.Instance.IsEnabled(Feature.InternalBPAY)
                && accountTable.Rows.Count > 0
                && Settings.GetProfileBool("CCAccounts", "UseCategories", true))
            {
                using (var accountDownloadFeedback = new Forms.DlgAccountDownloadFeedback(accountTable))
                {
                    accountDownloadFeedback.ShowDialog(dialogOwner);
                }
            }

            return accountId;
        }

        /// <summary>
        /// Adds one summary row. The assignment count is queried for the same date range the import
        /// reported, so both minimum dates are passed through when the range could not be read.
        /// </summary>
        private static void AddToAccountTable(Guid accGuid, DateTime dateFrom, DateTime dateTo, int trxCount, DataTable accountTable)
        {
            Account account = Account.GetAccount(Shared.Core.KindOfDB.New, accGuid);
            var row = accountTable.NewRow();
            row["AccountId"] = accGuid;
            row["Account"] = account.Number;
            row["Bc"] = account.Bc;
            row["Count"] = trxCount;
            row["DateFrom"] = dateFrom;
            row["DateTo"] = dateTo;
            row["AssignmentCount"] = VWAccountTransaction.GetAssignedTransactions(Shared.Core.KindOfDB.New, accGuid, dateFrom, dateTo);
            accountTable.Rows.Add(row);
        }
        
        /// <summary>
        /// Resolves the account described by one Account node and returns its id, after updating
        /// the existing record or inserting a new one. The out values give the number shown to the
        /// user (IBAN if present, else the account number), the clearing number, and whether a
        /// record was inserted. It expects an AccountInfo child element.
        /// </summary>
        private Guid UpdateAccountRecord(string valnerelClearingNo, XmlNode account, Dictionary<string, Guid> ibanAccounts, out string accountNo, out string bc, out bool accountInserted)
        {
            string accNo = string.Empty;
            string iban = string.Empty;
            var accHolddersAddress = new StructuredAddress();
            string clearingNo = string.Empty;
            string currency = string.Empty;
            string accountName = string.Empty;
            accountInserted = false;

            // Only the listed child elements are read; any others are ignored, and a repeated
            // element keeps the last value.
            foreach (XmlNode node in account.SelectSingleNode("AccountInfo").ChildNodes)
            {
                if (node.Name == "ClientAccountIBAN") { iban = node.InnerXml; } 
                else if (node.Name == "ClientAccountNumber") { accNo = node.InnerXml; } 
                else if (node.Name == "ClientClearingNumber") { clearingNo = node.InnerXml; } 
                else if (node.Name == "ClientAccountName") { accountName = node.InnerXml; } 
                else if (node.Name == "ClientAccountHolder") { accHolddersAddress.Name = node.InnerXml; } 
                else if (node.Name == "ClientAccountCurrency") { currency = node.InnerXml; }
            }

            // When the account node has no clearing number, the one passed in by the caller is
            // mapped through BankClearing before use.
            if (string.IsNullOrEmpty(clearingNo) && !string.IsNullOrEmpty(valnerelClearingNo))
            {
                clearingNo = BankClearing.Instance.GetHauptsitzClearingNo(valnerelClearingNo);
            }

            // if clearingNo still not set, find bank from iban or accno
            if (clearingNo == "99" || string.IsNullOrEmpty(clearingNo))
            {
                // The value "99" is handled like a missing clearing number. The code then tries to
                // borrow the clearing number from an already stored account.
                Guid accountId = Guid.Empty;

                if (! string.IsNullOrEmpty(iban)
                    && IBANFunc.IsIBAN(iban) == IBANType.Ok)
                {
                    var ibanTrans = IBANFunc.TransferFormat(iban);
                    // The dictionary key is the IBAN in transfer format, so the lookup only works
                    // after IBANFunc.TransferFormat has normalised it.
                    if (!ibanAccounts.TryGetValue(ibanTrans, out accountId))
                        accountId = Guid.Empty;
                }
                


                if (accountId == Guid.Empty)
                {
                    // Falls back to a database lookup by IBAN or account number when the
                    // dictionary gave no match.
                    accountId = Account.GetAccountId(Shared.Core.KindOfDB.New, iban, accNo, false);
                }

                if (accountId == Guid.Empty)
                {
                    clearingNo = null;
                }
                else
                {
                    Account acc = Account.GetAccount(Shared.Core.KindOfDB.New, accountId);
                    if (acc != null)
                        clearingNo = acc.Bc;
                }

                // Still no clearing number means the account is unknown. The user is asked for one
                // in a dialog that only collects the value and does not save an account.
                if (string.IsNullOrEmpty(clearingNo))
                {
                    // cash account or account not yet inserted
                    if (string.IsNullOrEmpty(iban)) accountNo = accNo;
                    else accountNo = iban;

                    using (var accountDlg = new Shared.GUI.Forms.DlgAccount(true))
                    {
						accountDlg.AllowCashAccount = false;
						accountDlg.FormTitle = Strings.String23;
						accountDlg.IntroText = Strings.String31;
						accountDlg.CancelWarning = Strings.String32;
						accountDlg.Clearing = string.Empty;
						accountDlg.IBANAccount = accountNo;
                        accountDlg.CurrencyCode = currency;
                        accountDlg.AccountName = accountName;
                        accountDlg.AccountHolderName = accHolddersAddress.Name;
                        accountDlg.OnlyAskClearingNo_DontSaveAccount = true;
                        if (accountDlg.ShowDialog(dialogOwner) == DialogResult.OK)
                        {
                            clearingNo = accountDlg.Clearing;
                        }
                        else
                        {
                            // Cancelling the dialog aborts this account: the caller gets
                            // Guid.Empty and a null clearing number, and accountNo already holds
                            // the display number.
                            bc = null;
                            return Guid.Empty;
                        }
                    }
                }
            }

            // From here on, lookups run in order and each runs only while accGuid is still empty:
            // database by IBAN/number, database by converted IBAN, dictionary by transfer-format
            // IBAN, dictionary by converted IBAN.
            Guid accGuid = Account.GetAccountId(Shared.Core.KindOfDB.New, iban, accNo, false);

            // maybe we still dont have an accNo
            if (accGuid == Guid.Empty)
            {                
                string ibanPlus;
                // Converts the domestic number and clearing number to an IBAN, and uses it only
                // when the tool reports a successful conversion.
                IBANToolInterface.IBANToolResponse conv = Shared.GUI.Classes.IBANToolDialogInterface.IBAN_Convert(accNo, clearingNo, out ibanPlus);
                if (conv == IBANToolInterface.IBANToolResponse.IbanConv_Converted)
                {
                    accGuid = Account.GetAccountId(Shared.Core.KindOfDB.New, ibanPlus, accNo, false);
                }
            }

            // maybe we still dont have an account
            if (accGuid == Guid.Empty)
            {
                Guid accId;
                bool transferFormatFound = ibanAccounts.TryGetValue(IBANFunc.TransferFormat(iban), out accId);
                if (transferFormatFound)
                    accGuid = accId;
            }

            // or even with a convert and a dictionary
            if (accGuid == Guid.Empty)
            {
                string accIban;
                // Here the conversion result is used without checking the response.
                Shared.GUI.Classes.IBANToolDialogInterface.IBAN_Convert(accNo, clearingNo, out accIban);
                Guid accId;
                bool transferFormatFound = ibanAccounts.TryGetValue(accIban, out accId);
                if (transferFormatFound)
                    accGuid = accId;
            }

            // Convert esr account to iban, because the ESR files doesn't include the account number in iban style
            if (string.IsNullOrEmpty(iban) && BankFeature.IBANConverterForDebit(clearingNo))
            {
                // For clearing numbers where conversion is enabled, a missing IBAN is derived from
                // the account number. If conversion fails, the account number is moved into the
                // IBAN field and the number itself is cleared.
                if (Shared.GUI.Classes.IBANToolDialogInterface.IBAN_Convert(accNo, clearingNo, out iban) != IBANToolInterface.IBANToolResponse.IbanConv_Converted)
                {
                    iban = accNo;
                    accNo = String.Empty;
                }
            }

            // The display number prefers the IBAN, so after a successful conversion above the
            // caller sees the converted IBAN.
            if (string.IsNullOrEmpty(iban))
                accountNo = accNo;
            else
                accountNo = iban;

            bc = clearingNo;

            // No match in any lookup, so a new account is inserted. Before that, the IBAN is
            // derived from the domestic number or the clearing number is extracted from the IBAN,
            // whichever one is missing.
            if (accGuid == Guid.Empty)
            {
                // for new accounts, complete bank clearing number if not given
                if (iban.Length == 0 && accNo.Length > 0 && clearingNo.Length>0 && BankFeature.IBANConverterForDebit(clearingNo))
                {
                    // account was given in domestic format.
                    // convert to iban
                    Shared.GUI.Classes.IBANToolDialogInterface.IBAN_Convert(accNo, clearingNo, out iban);
                }

                if (clearingNo.Length == 0 && iban.Length > 0)
                {
                    // clearing no was not given, but iban was: extract clearing from iban
                    clearingNo = IBANFunc.ExtractClearing(iban);
                }
                bc = clearingNo;
                // set the DebitAccountType
                DebitAccountType type = DebitAccountType.Standard;
                // The account type comes from fixed clearing numbers: 9000 gives WinLiveAccount,
                // 8391 gives WinCardAccount, anything else gives Standard.
                if (clearingNo == "9000")
                {
                    type = DebitAccountType.WinLiveAccount;
                }
                else if (clearingNo == "8391")
                {
                    type = DebitAccountType.WinCardAccount;
                }
                accountInserted = true;
                return Account.InsertAccount(Shared.Core.KindOfDB.New, iban, type, accNo, clearingNo, accountName, accHolddersAddress, currency, string.Empty);
            }

            // Existing accounts get their IBAN, number, name and currency refreshed; the clearing
            // number and holder are not passed to this update.
            return Account.UpdateAccount(Shared.Core.KindOfDB.New, accGuid, iban, accNo, accountName, currency);
        }

        /// <summary>
        /// Imports the Transactions element of one account node and returns the date range and
        /// count that the import reports back through its ref parameters. The node may be absent,
        /// in which case the range stays at DateTime.MinValue.
        /// </summary>
        private void ImportAccountTransactions(Guid accountId, string accountNumber, XmlNode account, out DateTime dateFrom, out DateTime dateTo, out int trxCount)
        {
            dateFrom = DateTime.MinValue;
            dateTo = DateTime.MinValue;
            trxCount = 0;
            XmlNode trxsNode = account.SelectSingleNode("Transactions");
            if (trxsNode != null)
            {
                foreach (XmlAttribute trxsAttr in trxsNode.Attributes)
                {
                    if (trxsAttr.Name == "DateFrom")
                    {
                        // A failed parse leaves the date at DateTime.MinValue, which the log
                        // message below treats as an unknown range.
                        DateTime.TryParse(trxsAttr.Value, out dateFrom);
                    }
                    else if (trxsAttr.Name == "DateTo")
                    {
                        DateTime.TryParse(trxsAttr.Value, out dateTo);
                    }
                }
            }
            string accNumberView = IBANFunc.DisplayFormat(accountNumber);
            string logMsg;
            // The user log gets the date range only when both ends were parsed; otherwise it gets
            // the message without dates.
            if ((dateFrom != DateTime.MinValue) && (dateTo != DateTime.MinValue))
            {
                logMsg = string.Format(Strings.String26, IBANFunc.DisplayFormat(accountNumber), dateFrom.ToShortDateString(), dateTo.ToShortDateString());
            }
            else
            {
                logMsg = string.Format(Strings.String27, IBANFunc.DisplayFormat(accountNumber));
            }
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.User, logMsg);
            // The wait window stays open for the whole import and is disposed at the end of the
            // using block. Application.DoEvents lets it paint before the blocking import starts.
            using (wait = new Shared.GUI.Forms.DlgWaitWindow(string.Format("{0}: {1}", Strings.String143, Account.GetAccountFromID(Shared.Core.KindOfDB.New, accountId, true)), true))
            {
                wait.Show(dialogOwner);
                Application.DoEvents();

                string msg = string.Format("Start importing transaction for account {0} from FI (XML)",
                                           accNumberView);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Interface, msg);
                
                // ReportProgress is passed as the progress callback; the ref parameters may be
                // overwritten with the values the import actually found.
                if (
                        Shared.DAL.DalUserData.AccountTransaction.ImportTransactionsFromXml(Shared.Core.KindOfDB.New,
                        accountId, trxsNode, ref dateFrom, ref dateTo,
                        ref trxCount, ReportProgress))
                {
                    // The account balance is recalculated only after a successful import.
                    Account.UpdateAccountBalance(Shared.Core.KindOfDB.New, accountId);
                    msg = string.Format("End successfully importing transaction for account {0} from FI (XML)", accNumberView);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Interface, msg);
                }

            }

        }

        /// <summary>
        /// Converts a step count into a percentage for the wait window; for example step 3 of 12
        /// gives 300 / 12 = 25. DoEvents keeps the window responsive while the import blocks.
        /// </summary>
        private void ReportProgress(int step, int total)
        {
            wait.SetProgress((step * 100) / total);
            Application.DoEvents();
        }

        /// <summary>
        /// Returns true when the account is, or has just become, bound to the mandator. The
        /// question is asked at most once per mandator and account pair. The pair is stored as a
        /// profile key such as "3_" followed by the account guid, and once that key is set, later
        /// calls for an unbound account return false without asking.
        /// </summary>
        private bool CheckAccountBindingToMandant(Guid accId, int mandatorId, bool accountInserted)
        {
            AccountPerMandator ent = AccountPerMandator.GetEntity(accId, mandatorId);
            bool allowForward = false;

            if (ent == null)
            {
                string mandAcc = mandatorId.ToString() + "_" + accId.ToString();
                if (
                    !Settings.GetProfileBool("DisableAccountBindingDialog", mandAcc,
                                             false))
                {
                    bool savebind = true;
                    // Users with a single mandator are not asked; the binding is saved silently.
                    if (!MandatorManagement.UserHasOnlyOneMandator())
                    {
                        Account acc = Account.GetAccount(Shared.Core.KindOfDB.New, accId);
                        string valnerelBc = BankClearing.Instance.GetValnerelClearingNo(acc.Bc, false);
                        string accView = MandatorManagement.DisplayFormat(acc.Number, acc.Bc, valnerelBc);
                        string bank = BankClearing.Instance.GetBankName(Utilities.GetSafeString(valnerelBc), false);

                        // The question defaults to No, so pressing Enter leaves the account
                        // unbound.
                        savebind =
                            MessageBox.Show(
                                string.Format(Strings.ManageAccountInThisMandator,
                                              accView,
                                              bank), Strings.ManageAccount, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes;
                        // The flag is written whatever the answer, so declining is also remembered
                        // and the question is not shown again for this pair.
                        Settings.WriteProfileBool("DisableAccountBindingDialog", mandAcc, true);
                    }
                    if (savebind)
                    {
                        AccountPerMandator.BindAccountPerMandator(accId, mandatorId, true);
                        // Only accounts created during this import open the account details dialog
                        // after being bound.
                        if (accountInserted)
                        {
                            ShowAccountInfoDlg(Account.GetAccount(Shared.Core.KindOfDB.New, accId));
                        }
                        EventCenter.FireAccountListModified();
                        allowForward = true;
                    }
                }
                else
                {
                    allowForward = false;
                }
            }
            else
            {
                allowForward = true;
            }
            return allowForward;
        }
        
        /// <summary>
        /// Opens the account details dialog so the user can complete a newly inserted account; it
        /// does nothing without an account or an account id.
        /// </summary>
        private void ShowAccountInfoDlg(Account acc)
        {
            if (acc == null || !acc.AccountId.HasValue)
                return;

            using (var accountDlg = new Shared.GUI.Forms.DlgAccount(acc.AccountId.Value))
            {
				accountDlg.FormTitle = Strings.String23;
				accountDlg.IntroText = Strings.String31;
                accountDlg.ShowDialog(dialogOwner);
            }
        }

    }
}
