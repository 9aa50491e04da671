/*
 * Downloads account statements for contracts picked in a wizard, then imports the results, all
 * while holding a lock over the VALNEREL and account-list areas. StartDownload takes the lock,
 * builds one AccountThreadBag per selected contract, and releases the lock in its finally block
 * through Unlock. Every contract is downloaded first in DownloadTransactions, and only then does
 * ProcessDownloadResult import the transactions and, when the EDocCenter feature is on, the
 * e-documents. The lock field is the only state kept between calls.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using ZalroRix.PaymentComponents.PCEDocCenter;
using Locking = ZalroRix.Shared.Core.Locking;
using BankGatewayResponseType = ZalroRix.Shared.FinancialBusinessFunctions.BankGatewayResponse;

namespace ZalroRix.Utilities.ExportAccountTransactions
{
	internal class TransactionDownload
	{
		readonly IWin32Window dialogOwner;
		/// <summary>
		/// Null whenever no lock is held. StartDownload sets it, and Unlock disposes it and resets
		/// it to null.
		/// </summary>
		Locking.Lock lockDownloadMT940;

		public TransactionDownload(IWin32Window dialogOwner)
		{
			this.dialogOwner = dialogOwner;
		}

		public void StartDownload()
		{
			// Releases any lock left from an earlier call before a new lock is requested.
			Unlock();

			VALNERELLockArea lockVALNEREL = new VALNERELLockArea();
			AccountListLockArea lockAccountList = new AccountListLockArea();

			// Locks the VALNEREL and account-list areas together. A null result means the lock was not
			// obtained, and the download is skipped without an error.
			lockDownloadMT940 = UserContext.Instance.LockManager.LockWithRetry(dialogOwner, TimeSpan.FromSeconds(1), lockVALNEREL, lockAccountList);
			if (lockDownloadMT940 == null)
			{
				return;
			}

			try
			{
				var threadBags = new List<AccountThreadBag>();

				using (DlgAccountDownloadWizard dlg = new DlgAccountDownloadWizard(WorkCommand.AccountTransactionDownload, Feature.TransactionDownload))
				{
					// Cancelling the wizard returns without downloading, and the finally block
					// still releases the lock.
					if (dlg.ShowDialog(dialogOwner) != DialogResult.OK)
					{
						return;
					}

					foreach (DlgAccountDownloadWizard.AccountDialogSelectedContract c in dlg.AccountDialogSelectedContracts)
					{
						var threadBag = new AccountThreadBag();

						// Without an owner window, the parent handle is IntPtr.Zero.
						threadBag.TransferBag.ParentForm = dialogOwner != null ? dialogOwner.Handle : System.IntPtr.Zero;
						threadBag.TransferBag.ContractId = c.ContractId;
						threadBag.TransferBag.ValnerelContractId = c.ValnerelContractId;
						threadBag.TransferBag.ValnerelClearingNo = c.ValnerelClearingNo;
						threadBag.TransferBag.ContractNumber = c.ContractNumber;
						// Logout and SaveContract come from the wizard's own settings, so every
						// selected contract gets the same values.
						threadBag.TransferBag.Logout = dlg.CloseSession;
						threadBag.SaveContract = dlg.SaveContract;

						// Account numbers are looked up only when the business functions report
						// that this contract's request needs them.
						if (new ValnerelFinancialBusinessFunctions().NeedsAccountNumbersForRequest(WorkCommand.AccountTransactionDownload, threadBag.TransferBag.ValnerelContractId))
						{
							threadBag.TransferBag.ListAccountNumbers = AccountListPanel.GetListAccountNumbers(threadBag.TransferBag.ValnerelClearingNo);

							// A single contract without account numbers aborts the whole download,
							// including the contracts already collected.
							if (threadBag.TransferBag.ListAccountNumbers == null || threadBag.TransferBag.ListAccountNumbers.Count == 0)
							{
								string text = string.Format(Strings.MissingAccount, BankClearing.Instance.GetBankName(threadBag.TransferBag.ValnerelClearingNo, false));
								MessageBox.Show(dialogOwner, text, Strings.MissingAccountCaption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
								return;
							}
						}

						threadBags.Add(threadBag);
					}
				}

				// All contracts are downloaded first, and only then are the results imported.
				DownloadTransactions(threadBags);
				ProcessDownloadResult(threadBags);
			}
			finally
			{
				Unlock();
			}
		}

		/// <summary>
		/// Resetting the field after Dispose means a second call does nothing. This matters because
		/// StartDownload calls Unlock both at its start and in its finally block.
		/// </summary>
		private void Unlock()
		{
			if (lockDownloadMT940 != null)
			{
				lockDownloadMT940.Dispose();
				lockDownloadMT940 = null;
			}
		}

		/// <summary>
		/// Runs one contract after another on the calling thread. Each bag gets a new
		/// CommonResponseBag keyed by its contract id, and ProcessDownloadResult reads that bag
		/// later.
		/// </summary>
		private void DownloadTransactions(IEnumerable<AccountThreadBag> threadBags)
		{
			foreach (var threadBag in threadBags)
			{
				var transferBag = threadBag.TransferBag;
				threadBag.ResponseBag = new CommonResponseBag((int?)transferBag.ContractId);
				new ValnerelFinancialBusinessFunctions().AccountStatementsDownload(transferBag, threadBag.ResponseBag);
			}
		}

		private void ProcessDownloadResult(IEnumerable<AccountThreadBag> threadBags)
		{
			foreach (var threadBag in threadBags)
			{
				// Responses for closed sessions are not imported.
				if (threadBag.ResponseBag.BankGatewayResponse != BankGatewayResponseType.SessionClosed)
				{
					var transferBag = threadBag.TransferBag;
					var responseBag = threadBag.ResponseBag;

					new AccountTransactionImport(dialogOwner).StartImport(responseBag, transferBag.ValnerelClearingNo, true);

					// E-documents are imported only when the feature is enabled and the response
					// carries a list of e-document infos.
					if (UserContext.Instance.IsEnabled(Feature.EDocCenter))
					{
						if (responseBag.ListEDocumentInfos != null)
						{
							// XmlData is cleared only after the transaction import has already
							// used this response bag.
							responseBag.XmlData = null;
							SaveSpaceInfoDownload spaceInfo = new SaveSpaceInfoDownload(true);
							EDocDownload.ImportEDocuments(
								responseBag,
								transferBag.ValnerelClearingNo,
								null,
								false,
								spaceInfo,
								this.dialogOwner
							);
						}
					}
				}
			}
		}

	}
}
