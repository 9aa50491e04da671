/*
 * Edits a PaymentFilter in a modal dialog: each filter criterion has a check box that switches it
 * on and enables its input control. Load copies the filter's stored values and flags into the
 * controls, Reset returns the controls to defaults, and OK copies everything back into the same
 * PaymentFilter and closes with DialogResult.OK. The archive date range takes part only when the
 * filter's Type is Archiv, and the FIBU search only when AppUtilities.IsFibuPaymentsEnabled was
 * true when the dialog was constructed. The formShown flag lets the check box handlers tell a user
 * click apart from the restore done during Load.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Forms;
using System;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms {
    public partial class DlgFilter : DlgParent {
        /// <summary>
        /// The filter object passed in by the caller; OK writes into this same instance, so the
        /// caller reads its results from it rather than from a copy.
        /// </summary>
        PaymentFilter paymentFilter;
        /// <summary>
        /// False during Load and true from the Shown event on; combo check box handlers open their
        /// drop-down only when it is true.
        /// </summary>
        bool formShown;
        /// <summary>
        /// Read once in the constructor, so a setting change while the dialog is open has no effect
        /// on it.
        /// </summary>
        bool fibuEnabled;

        public DlgFilter(PaymentFilter paymentFilter) {
            InitializeComponent();
            this.paymentFilter = paymentFilter;
            // Runs after InitializeComponent so it overrides the designer's value of true for this
            // combo.
            this.cbDebitAccounts.AddNewAccountMember = false;
            fibuEnabled = AppUtilities.IsFibuPaymentsEnabled;
        }

        /// <summary>
        /// Writes the check box states to the *FilterSet flags and writes every value, even for
        /// unchecked criteria. For example, with chbBetrag unchecked, Amount and Comparer are still
        /// stored but AmountFilterSet is false.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            this.paymentFilter.NameFilterSet = this.chbName.Checked;
            this.paymentFilter.DebitAccountFilterSet = this.chbDebitAccount.Checked;
            this.paymentFilter.CreditAccountFilterSet = this.chbCreditAccount.Checked;
            this.paymentFilter.CategoryFilterSet = this.chbCategory.Checked;
            this.paymentFilter.BookingTextFilterSet = this.chbBooktext.Checked;
            this.paymentFilter.DateFromFilterSet = this.chbDateFrom.Checked;
            this.paymentFilter.DateToFilterSet = this.chbDateTo.Checked;
            this.paymentFilter.CurrencyFilterSet = this.chbCurrency.Checked;
            this.paymentFilter.AmountFilterSet = this.chbBetrag.Checked;
            this.paymentFilter.ListNameFilterSet = this.chbListe.Checked;
            this.paymentFilter.FibuSearchTextSet = this.chbFIBU.Checked;

            this.paymentFilter.CreditorName = this.tbName.Text;
            this.paymentFilter.AccountId = this.cbDebitAccounts.SelectedAccountId;
            this.paymentFilter.CreditAccount = this.tbAccount.Text;
            this.paymentFilter.CategoryId = Utilities.GetSafeGuid(this.cbCategories.SelectedCategoryId);
            this.paymentFilter.BookingText = this.cbBookingtexts1.Text;
            this.paymentFilter.DateFrom = this.dtDateFrom.Value;
            this.paymentFilter.DateTo = this.dtDateTo.Value;
            this.paymentFilter.Currency = this.cbCurrencies.Text;
            this.paymentFilter.Amount = tbAmount.Betrag;
            this.paymentFilter.Comparer = this.cbCompareAmount.Text;
            this.paymentFilter.ListName = tbListe.Text;

            // FibuSearchText is written only when its box is checked; otherwise the filter keeps
            // its previous text.
            if (chbFIBU.Checked) {
                paymentFilter.FibuSearchText = tbFIBUSearch.Text;
            }
            // For any other Type the archive fields are not touched here, so they keep whatever
            // the filter held before.
            if (this.paymentFilter.Type == PaymentFilter.PaymentFilterType.Archiv) {
                this.paymentFilter.ArchivFromFilterSet = this.chbArchivFrom.Checked;
                this.paymentFilter.ArchivToFilterSet = this.chbArchivTo.Checked;
                this.paymentFilter.ArchivFrom = this.dtArchivFrom.Value;
                this.paymentFilter.ArchivTo = this.dtArchivTo.Value;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Restores values before check states. Setting Checked fires the matching CheckedChanged
        /// handler, which enables and focuses the control. Because formShown is still false here,
        /// no drop-down opens during this restore.
        /// </summary>
        private void DlgFilter_Load(object sender, EventArgs e) {
            if (!Utilities.DesignMode()) {
                // Filling the category list is skipped in the designer. It runs before
                // SelectedCategoryId is assigned further down.
                this.cbCategories.FillCombo24(CBCategories.Style.NoAssignment);
            }

            this.chbArchivFrom.Visible = this.paymentFilter.Type == PaymentFilter.PaymentFilterType.Archiv;
            this.chbArchivTo.Visible = this.paymentFilter.Type == PaymentFilter.PaymentFilterType.Archiv;
            this.dtArchivFrom.Visible = this.paymentFilter.Type == PaymentFilter.PaymentFilterType.Archiv;
            this.dtArchivTo.Visible = this.paymentFilter.Type == PaymentFilter.PaymentFilterType.Archiv;

            // The filter stores the debit account as an id, but the combo is set through its
            // account number, so the id is converted first.
            this.cbDebitAccounts.SelectedAccount = Account.GetAccountNumberFromId(this.paymentFilter.AccountId);

            this.tbName.Text = this.paymentFilter.CreditorName;
            this.tbAccount.Text = this.paymentFilter.CreditAccount;
            this.cbCategories.SelectedCategoryId = this.paymentFilter.CategoryId;
            this.cbBookingtexts1.Text = this.paymentFilter.BookingText;
            this.dtDateFrom.Value = this.paymentFilter.DateFrom;
            this.dtDateTo.Value = this.paymentFilter.DateTo;
            this.cbCurrencies.Text = this.paymentFilter.Currency;
            this.cbCompareAmount.Text = this.paymentFilter.Comparer;
            tbAmount.Betrag = this.paymentFilter.Amount;
            this.tbListe.Text = this.paymentFilter.ListName;

            this.chbDebitAccount.Checked = this.paymentFilter.DebitAccountFilterSet;
            this.chbName.Checked = this.paymentFilter.NameFilterSet;
            this.chbCreditAccount.Checked = this.paymentFilter.CreditAccountFilterSet;
            this.chbCategory.Checked = this.paymentFilter.CategoryFilterSet;
            this.chbBooktext.Checked = this.paymentFilter.BookingTextFilterSet;
            this.chbDateFrom.Checked = this.paymentFilter.DateFromFilterSet;
            this.chbDateTo.Checked = this.paymentFilter.DateToFilterSet;
            this.chbCurrency.Checked = this.paymentFilter.CurrencyFilterSet;
            this.chbBetrag.Checked = this.paymentFilter.AmountFilterSet;
            this.chbListe.Checked = this.paymentFilter.ListNameFilterSet;
            this.chbFIBU.Checked = this.paymentFilter.FibuSearchTextSet;

            tbFIBUSearch.Text = this.paymentFilter.FibuSearchText;

            // Archive values are restored only in Archiv mode, matching the visibility set above
            // and the write-back in btnOK_Click.
            if (this.paymentFilter.Type == PaymentFilter.PaymentFilterType.Archiv) {
                this.dtArchivFrom.Value = this.paymentFilter.ArchivFrom;
                this.dtArchivTo.Value = this.paymentFilter.ArchivTo;
                this.chbArchivFrom.Checked = this.paymentFilter.ArchivFromFilterSet;
                this.chbArchivTo.Checked = this.paymentFilter.ArchivToFilterSet;
            }

            // Placed after the flags are restored so it overrides a stored FibuSearchTextSet of
            // true. A later OK therefore writes false for that flag and leaves FibuSearchText
            // unchanged.
            if (!fibuEnabled) {
                this.chbFIBU.Checked = false;
                this.chbFIBU.Enabled = false;
                this.tbFIBUSearch.Enabled = false;
            }
        }

        /// <summary>
        /// Fires after Load, so any check box ticked from here on is a user action and may open its
        /// drop-down.
        /// </summary>
        private void DlgFilter_Shown(object sender, EventArgs e) {
            this.formShown = true;
        }

        /// <summary>
        /// Resets only the controls; the filter is updated when OK is pressed and untouched on
        /// Cancel. Dates go to today and the amount comparer to "=".
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e) {
            this.cbDebitAccounts.SelectedAccount = string.Empty;
            this.tbName.Text = string.Empty;
            this.tbAccount.Text = string.Empty;
            this.cbCategories.SelectedCategoryId = null;
            this.cbBookingtexts1.Text = string.Empty;
            this.dtDateFrom.Value = DateTime.Today;
            this.dtDateTo.Value = DateTime.Today;
            this.cbCurrencies.Text = string.Empty;
            tbAmount.Betrag = 0;
            this.cbCompareAmount.Text = "=";
            this.tbListe.Text = string.Empty;
            this.tbFIBUSearch.Text = string.Empty;
            // Unlike the other fields, this clears the text on the filter itself at once, so it
            // stays cleared even if the dialog is then cancelled.
            this.paymentFilter.FibuSearchText = string.Empty;

            this.chbDebitAccount.Checked = false;
            this.chbName.Checked = false;
            this.chbCreditAccount.Checked = false;
            this.chbCategory.Checked = false;
            this.chbBooktext.Checked = false;
            this.chbDateFrom.Checked = false;
            this.chbDateTo.Checked = false;
            this.chbCurrency.Checked = false;
            this.chbBetrag.Checked = false;
            this.chbListe.Checked = false;
            this.chbFIBU.Checked = false;

            // Outside Archiv mode the archive controls are hidden and left as they are.
            if (this.paymentFilter.Type == PaymentFilter.PaymentFilterType.Archiv) {
                this.dtArchivFrom.Value = DateTime.Today;
                this.dtArchivTo.Value = DateTime.Today;
                this.chbArchivFrom.Checked = false;
                this.chbArchivTo.Checked = false;
            }
        }

        /// <summary>
        /// Same pattern as the handlers below: the check box enables its input, and checking it
        /// moves focus there. Unchecking only disables the input and leaves its value, which OK
        /// still copies.
        /// </summary>
        private void chbDebitAccount_CheckedChanged(object sender, EventArgs e) {
            this.cbDebitAccounts.Enabled = this.chbDebitAccount.Checked;
            if ((sender as CheckBox).Checked) {
                this.cbDebitAccounts.Focus();
                // Opening the list is limited to user clicks, so restoring a checked flag in Load
                // does not drop the list open.
                if (this.formShown) {
                    // This combo exposes its inner list through Combobox, while cbCategories and
                    // cbCurrencies use ComboBox.
                    this.cbDebitAccounts.Combobox.DroppedDown = true;
                }
            }
        }

        private void chbName_CheckedChanged(object sender, EventArgs e) {
            this.tbName.Enabled = this.chbName.Checked;
            if ((sender as CheckBox).Checked) {
                this.tbName.Focus();
            }
        }

        private void chbCreditAccount_CheckedChanged(object sender, EventArgs e) {
            this.tbAccount.Enabled = this.chbCreditAccount.Checked;
            if ((sender as CheckBox).Checked) {
                this.tbAccount.Focus();
            }
        }

        private void chbKategorie_CheckedChanged(object sender, EventArgs e) {
            this.cbCategories.Enabled = this.chbCategory.Checked;
            if ((sender as CheckBox).Checked) {
                this.cbCategories.Focus();
                if (this.formShown) {
                    this.cbCategories.ComboBox.DroppedDown = true;
                }
            }
        }

        private void chbBooktext_CheckedChanged(object sender, EventArgs e) {
            this.cbBookingtexts1.Enabled = this.chbBooktext.Checked;
            if ((sender as CheckBox).Checked) {
                this.cbBookingtexts1.Focus();
                if (this.formShown) {
                    // cbBookingtexts1 is used directly as the combo, so DroppedDown is set on it
                    // without an inner control.
                    this.cbBookingtexts1.DroppedDown = true;
                }
            }
        }

        private void chbTermin_CheckedChanged(object sender, EventArgs e) {
            this.dtDateFrom.Enabled = this.chbDateFrom.Checked;
            if ((sender as CheckBox).Checked) {
                this.dtDateFrom.Focus();
            }
        }

        /// <summary>
        /// Handles chbDateTo, as wired in InitializeComponent, and controls the upper booking date.
        /// </summary>
        private void focusedCheckBox1_CheckedChanged(object sender, EventArgs e) {
            this.dtDateTo.Enabled = this.chbDateTo.Checked;
            if ((sender as CheckBox).Checked) {
                this.dtDateTo.Focus();
            }
        }

        private void chbCurrency_CheckedChanged(object sender, EventArgs e) {
            this.cbCurrencies.Enabled = this.chbCurrency.Checked;
            if ((sender as CheckBox).Checked) {
                this.cbCurrencies.Focus();
                if (this.formShown) {
                    this.cbCurrencies.ComboBox.DroppedDown = true;
                }
            }
        }

        /// <summary>
        /// One check box governs two controls: the comparer list and the amount box are enabled
        /// together. Focus goes to the comparer, since it is chosen before the amount is typed.
        /// </summary>
        private void chbBetrag_CheckedChanged(object sender, EventArgs e) {
            this.cbCompareAmount.Enabled = this.chbBetrag.Checked;
            this.tbAmount.Enabled = this.chbBetrag.Checked;
            if ((sender as CheckBox).Checked) {
                this.cbCompareAmount.Focus();
                if (this.formShown) {
                    this.cbCompareAmount.DroppedDown = true;
                }
            }
        }

        /// <summary>
        /// Only reachable in Archiv mode, because Load hides this check box for other filter types.
        /// </summary>
        private void chbArchivFrom_CheckedChanged(object sender, EventArgs e) {
            this.dtArchivFrom.Enabled = this.chbArchivFrom.Checked;
            if ((sender as CheckBox).Checked) {
                this.dtArchivFrom.Focus();
            }
        }

        private void chbArchivTo_CheckedChanged(object sender, EventArgs e) {
            this.dtArchivTo.Enabled = this.chbArchivTo.Checked;
            if ((sender as CheckBox).Checked) {
                this.dtArchivTo.Focus();
            }
        }

        private void chbListe_CheckedChanged(object sender, EventArgs e) {
            this.tbListe.Enabled = this.chbListe.Checked;
            if ((sender as CheckBox).Checked) {
                this.tbListe.Focus();
            }
        }

        /// <summary>
        /// When fibuEnabled is false, Load unchecks and disables chbFIBU, so the user cannot
        /// re-enable this text box.
        /// </summary>
        private void chbFIBU_CheckedChanged(object sender, EventArgs e) {
            tbFIBUSearch.Enabled = chbFIBU.Checked;
            if ((sender as CheckBox).Checked) {
                tbFIBUSearch.Focus();
            }
        }
    }
}
