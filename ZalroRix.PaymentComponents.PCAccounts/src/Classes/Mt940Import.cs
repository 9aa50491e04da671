/*
 * Runs a manual MT940 account-statement import started from the account list panel. It checks the
 * transfer permission, lets the user pick a file, and confirms that the file is an account
 * statement. It then hands the file to the VALNEREL business functions, adjusts and shows each
 * account the import created, and refreshes the panel. The work runs under a wait cursor, between
 * the start and stop import events. Import.newAccounts is shared static state that the import
 * fills and this code empties afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;

using ZalroRix.PaymentComponents.PCAccounts.Controls;
using ZalroRix.Shared.Core.WaitCursor;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.Core.Extensions;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
	#region class Mt940Import

	class Mt940Import
	{
        /// <summary>
        /// To import MT94X files via the Edit Menu
        /// </summary>
				internal static void OnMt940Import(AccountListPanel accountListPanel)
        {
            // Stops before any dialog appears unless the user may transfer.
            if (MandatorUserPermission.PermissionGranted(ComponentPermission.Transfer, Strings.NoPermissionForTransfer) == false)
                return;

            string mt940Filename = GetMt940FileName();
            if (string.IsNullOrEmpty(mt940Filename))
                return;

            bool bIsValidMT940 = true;

            // A file that is not recognised as an account statement ends the import before the
            // wait cursor or the start event.
            if (Import.IsAccountStatement(mt940Filename) == false && bIsValidMT940)
                return;

            // The wait cursor stays on the parent form for the whole import and is only suspended
            // while each new-account dialog is open.
            using (new ShowWaitCursor(accountListPanel.ParentForm))
            {
                // Downloading echter Transaktionen wird geblockt
                EventCenter.FireStartImportAccountStatements();
                try
                {

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Medium, LogManager.LogType.File, Strings.ImportMT940);
                ValnerelFinancialBusinessFunctions valnerelFinancialBusinessFunctions = new ValnerelFinancialBusinessFunctions();
                CommonResponseBag responseBag = new CommonResponseBag(0);
                string summaryData = null;
                // bRet and responseBag decide which refresh path runs below; summaryData is passed
                // on only when the direct import did not succeed.
                bool bRet = valnerelFinancialBusinessFunctions.AccountStatementsImport(accountListPanel.ParentForm.Handle, mt940Filename, ref responseBag, out summaryData);

                // Each account created by the import is adjusted, saved and then shown in the
                // account dialog; a failure on one account is logged and the loop goes on with the
                // next.
                foreach (Guid item in Import.newAccounts)
                {
                    try
                    {
                        var a = Account.GetAccount(KindOfDB.READONLY, item);
                        // A Bc of "99" is cleared to empty, and every new account's currency is
                        // set to CHF before saving.
                        if( a.Bc == "99")
                        {
                            a.Bc = string.Empty;
                        }
                        a.Currency = "CHF";
                        a.Save();
                        using (new DisableWaitCursor(accountListPanel.ParentForm))
                        {
                            ShowAccountInfoDlg(a);
                        }
                    }
                    catch (Exception e)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Communication, e);
                    }
                }
                // Empties the shared list so a later import does not process these accounts again.
                Import.newAccounts = new List<Guid>();

				// On success only the list is reloaded. Otherwise, if the gateway gave a defined
				// response, that response goes to the XML statement import and the panel reloads
				// at the returned account and takes focus; with neither, nothing is refreshed.
				if( bRet )
				{
					accountListPanel.RefreshList();
				}
				else if( responseBag.BankGatewayResponse != BankGatewayResponse.NotDefined )
				{
					Guid accountId = EventCenter.FireImportXmlAccountStatements(responseBag, summaryData, accountListPanel.ParentForm.Handle, true);
					
					EventCenter.FireContractChanged();
					accountListPanel.RefreshList(accountId);
					accountListPanel.SetFocusToAccountList();
				}

                }
                finally
                {
                // Also reached if an exception escapes above, since it is inside a finally.
                EventCenter.FireStopImportAccountStatements();
                }
            }
        }

        #region private methods

        #region UploadMt940

        /// <summary>
        /// Upload MT940-Date with a file dialog
        /// </summary>
        static private string GetMt940FileName()
		{
			// Single-file dialog with one all-files filter; the chosen file and its path must
			// exist.
			OpenFileDialog dlg = new OpenFileDialog();

			string strTFile;	//FileType as string
			// Default settings
            strTFile = String.Format("{0}|{1}", Strings.FilterAllFiles, "*.*");
			dlg.Filter = strTFile;
            dlg.Title = Strings.SelectMt940File;
			dlg.RestoreDirectory = true;
			dlg.ValidateNames = true;
			dlg.Multiselect = false;
			dlg.SupportMultiDottedExtensions = true;
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
		
			string filename = null;
			// Returns null when the dialog is cancelled, which the caller treats as no import.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				if (dlg.FileNames.Length > 0)
					filename  = dlg.FileName;
			}
			return filename;
		}
        #endregion UploadMt940

        #endregion private methods

        /// <summary>
        /// Shows the account dialog modally for an account that has an ID; a null account or one
        /// without an ID is skipped, and the dialog is disposed after it closes.
        /// </summary>
        public static void ShowAccountInfoDlg(Account acc)
        {
            if (acc == null || acc.AccountId.HasValue == false)
                return;

            DlgAccount dlgAccount = new DlgAccount(acc.AccountId.Value);
            dlgAccount.FormTitle = Strings.String23;
            dlgAccount.IntroText = Strings.String31;
            using (dlgAccount)
            {
                dlgAccount.ShowDialog();
            }
        }
    }
	#endregion class Mt940Import
}
