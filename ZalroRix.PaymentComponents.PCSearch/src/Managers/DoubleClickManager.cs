using System;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Managers;
using ZalroRix.PaymentComponents.PCPayments.Forms;
using ZalroRix.PaymentComponents.PCPayments.Managers;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCSearch.Managers
{
    /// <summary>
    /// Handles the Double Click event of the DataGridView in <see cref="DlgSearch"/>.<br/>
    /// See: <see cref="SearchControl.GridViewCellDoubleClickHandler"/>.
    /// </summary>
    internal class DoubleClickManager : ManagerBase
    {
        /// <summary>
        /// Shows the matching form for for the given <paramref name="id"/> depending on the type of object (<see cref="SearchResult.TableName"/>).<br/>
        /// Opens <see cref="DlgPayment"/> for a payment, <see cref="DlgBeneficiary"/> for a Beneficiary and <see cref="DlgAccount"/> for an Account.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="id">The id matching the row of the double click.</param>
        internal static void Show(IWin32Window owner, Guid id)
        {
            // This is only needed as the out target when a beneficiary dialog is aborted.
            Guid openedPaymentId;

            var result = FindSearchResult(id);
            if (owner != null && result != null)
            {
                switch (result.TableName)
                {
                    case "VWArchiv":

                        // An archived payment opens in archive mode (read from VWArchiv), a pending one read-only
                        // from the payment table.
                        PaymentManager.Show(owner, (PaymentType)result.ObjectType, result.DatabaseGuidKey, false, true, true); 
                        
                        break;

                    case "VWPayment":

                        PaymentManager.Show(owner, (PaymentType)result.ObjectType, result.DatabaseGuidKey, true, false, true); 
                        
                        break;

                    case "Beneficiary":

                        // Convert Address Fields to Structured Address Fields if user has multiple rows for on Beneficiary.
                        if ( BeneficiaryAddressConversionManager.Convert(result.DatabaseGuidKey) )
                        {
                            using (var dlgBeneficiary = new DlgBeneficiary(result.DatabaseGuidKey, false))
                            {
                                // Abort means the dialog deleted the beneficiary. A new payment is
                                // then offered for the same key.
                                if (dlgBeneficiary.ShowDialog() == DialogResult.Abort)
                                {
                                    // Beneficiary was deleted because it contains non-convertable data.
                                    // Create a new payment entry for this beneficiary...
                                    var dlgResult = PaymentManager.CreateNewPayment(owner, result.DatabaseGuidKey, out openedPaymentId);

                                    // if the user have committed, fire event for the view to refresh the pendent payment list.
                                    //  in all other cases do nothing.
                                    if (dlgResult == DialogResult.OK && openedPaymentId != Guid.Empty)
                                    {
                                        EventCenter.FirePendingPaymentsChanged(openedPaymentId);
                                    }
                                }
                            }
                        }

                        break;

                    case "Account":

                        if ( AccountAddressConversionManager.Convert(result.DatabaseGuidKey) ) 
                        {
                            using (var account = new DlgAccount(result.DatabaseGuidKey, (int)DebitAccountType.Bank))
                            {
                                account.ShowDialog();
                            }
                        }

                        break;

                    case "AccountMovement":

                        processAcouontMovements(result);

                        break;

                    default:

                        break;
                }
            }

        }

        private static void processAcouontMovements(SearchResult result)
        {
            if ( MandatorUserPermission.PermissionGranted(ComponentPermission.AccountStatements, null) ) 
            {
                // The transaction and its account are loaded only after the account-statements
                // permission check passes.
                var myAcctTx = VWAccountTransaction.GetTransactionFromId(result.DatabaseGuidKey);
                var acct = new Account(KindOfDB.PC20Accounts);

                if (acct.LoadByPrimaryKey((Guid)myAcctTx.AccountId))
                {
                    // Accounts other than booking accounts open only when the household feature
                    // and component are enabled.
                    if ((acct.Type != (int)DebitAccountType.BookingAccountCcp) && (!UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled()))
                    {
                        return;
                    }

                    DlgEditAccountTransaction dlg;

                    // guard. 
                    if (myAcctTx.BookingFlag >= 2 && myAcctTx.BookingFlag < 5)
                    {
                        MessageBox.Show(Strings.AssignCategoryText, Strings.AssignCategory, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    var transactionID = myAcctTx.AccountTransactionId.GetSafeGuid();
                    if (transactionID != Guid.Empty)
                    {
                        dlg = new DlgEditAccountTransaction(transactionID, (Guid)acct.AccountId, (DebitAccountType)acct.Type,
                            AccountTransactionDescription.AssignmentType.AccountTransaction, null, false);

                        var dialogResult = dlg.ShowDialog();
                        // DoEvents lets the grid repaint after the modal dialog closes, before the
                        // events are fired.
                        Application.DoEvents();

                        if (dialogResult == DialogResult.OK)
                        {
                            // Balance and transaction events fire only for booking accounts, even
                            // though other accounts can be edited.
                            if (acct.Type == (int)DebitAccountType.BookingAccountCcp)
                            {
                                EventCenter.FireAccountBalanceChanged((Guid)acct.AccountId, dlg.AccountBalance, dlg.AccountBalanceDateTime);
                                EventCenter.FireAccountTransactionsChanged((Guid)acct.AccountId);
                            }
                        }
                    }
                }
            }
        }
    }
}
