using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Forms;
using SELLAZA.CoreLib;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    /// <summary>
    /// <c>AccountManager</c> provides features for handling account-specific issues in the payment components.
    /// </summary>
    public class AccountManager
    {
        /// <summary>
        /// Checks if a conversion of the debit account number into IBAN format is required and, if yes, asks the user to do this conversion.
        /// </summary>
        /// <param name="debitAccount">Instance of <see cref="Account"/>. Must not be <c>null</c>.</param>
        /// <param name="debitAccountComboBox">Reference to the debit account combo box used to select this account in the main window.
        /// Can be <c>null</c>.</param>
        /// <returns>If <c>true</c>, the debit account number on this Payment does not require a conversion to IBAN and can be saved. If <c>false</c>, the conversion was required.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="debitAccount"/> is <c>null</c>.</exception>
        public static bool AskForDebitAccountIBANConversionIfRequired(Account debitAccount, CBDebitAccounts debitAccountComboBox)
        {
            // Checked first because the rest of the method reads the account's number, bank code
            // and identifier.
            if (debitAccount == null)
                throw new ArgumentNullException("debitAccount");

            //1) Check if the debit account is already in IBAN format. If yes, return true.
            if (IBANFunc.IsIBAN(debitAccount.Number.Trim(), true) == IBANType.IBAN)
                return true;

            //2) If the bank features no support for Pain.001 format, return true.
            if (BankFeature.Pain001Supported(debitAccount.Bc.Trim()) == false)
                return true;

            //Up now, we know that we require the IBAN.
            bool requiredIBANFound = false;
            // The remaining checks run only when the number is not an IBAN and the bank supports
            // Pain.001.
            if (MessageBox.Show(Strings.AskDebitAccountIBANConversion, Strings.CouldNotSavwelleTro, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                //Open the Account dialog of the current User.
                using (DlgAccount dlgAcc = new DlgAccount(debitAccount.AccountId.Value, true))
                {
                    if (dlgAcc.ShowDialog() == DialogResult.OK)
                    {
                        //Check the format of the account number now.
                        Account acc = Account.GetAccount(KindOfDB.EBICS, debitAccount.AccountId.Value); //We must directly access the database since the cached accounts may not have been updated.
                        // Both the reload and the converted number are checked, because the dialog
                        // can close with OK without the number being in IBAN format.
                        requiredIBANFound = acc != null && IBANFunc.IsIBAN(acc.Number.Trim(), true) == IBANType.IBAN;
                        if (requiredIBANFound)
                        {
                            //Update the reference to the selected account.
                            string displayFormat = IBANFunc.DisplayFormat(acc.Number.Trim());
                            if (debitAccountComboBox != null)
                            {
                                // The combo box is refilled before selecting, so the converted
                                // account is in the list when it is matched by its IBAN display
                                // format.
                                debitAccountComboBox.FillCombo();
                                debitAccountComboBox.SelectedAccount = displayFormat;
                            }
                        }
                    }
                }
            }
            // The hint is shown when the user declined, cancelled the dialog or left the number
            // unconverted. It is skipped without a combo box or its parent window, since the
            // balloon is anchored there.
            if (requiredIBANFound == false && debitAccountComboBox != null && debitAccountComboBox.Parent != null)
                Balloon.Instance.ShowBalloonMessage(debitAccountComboBox.Parent, Strings.DebitAccountRequiresIBANFormat, debitAccountComboBox, true);

            // Always false once the bank requires IBAN, even after a successful conversion, so the
            // caller does not save this time and the user saves again with the refreshed account.
            return false;
        }
    }
}
