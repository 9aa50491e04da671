/*
 * Lets the user edit a StatementFilter in a modal dialog. Load copies the filter's values and
 * flags into the controls, then runs every CheckedChanged handler so each input is enabled only
 * while its checkbox is ticked. OK validates the input, resets every filter value to its default
 * and copies back only the values whose checkbox is checked, then closes with DialogResult.OK.
 * Reset clears the controls but leaves the filter alone. The formShown flag tells load-time
 * handler calls apart from user clicks, so combo drop-downs open only for the user.
 */
using System;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
	public partial class DlgFilter : ZalroRix.Shared.GUI.Forms.DlgParent
	{
		/// <summary>
		/// The caller's filter object is filled in directly when OK is pressed. Cancel leaves it
		/// untouched.
		/// </summary>
		private StatementFilter statementFilter;
		/// <summary>
		/// Stays false while Load runs the handlers, so no drop-down opens then; DlgFilter_Shown
		/// sets it to true.
		/// </summary>
		private bool formShown = false;
        /// <summary>
        /// Read once in the constructor; Load uses it to switch the FIBU search off.
        /// </summary>
        private bool fibuEnabled = false;

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="statementFilter"></param>
		public DlgFilter(StatementFilter statementFilter)
		{
			InitializeComponent();
			this.statementFilter = statementFilter;
            fibuEnabled = AppUtilities.IsFibuAccountsEnabled;
		}

		/// <summary>
		/// Returns false only when the booking text filter is ticked and its text is empty or
		/// whitespace. The balloon message is then shown at tbBooktext and the dialog stays open.
		/// </summary>
		private bool ValidateInput()
		{
			if (chbBooktext.Checked && string.IsNullOrEmpty(tbBooktext.Text.Trim()))
			{
                Balloon.Instance.ShowBalloonMessage(this, Strings.String164, tbBooktext, true);
				return false;
			}

			if (chbBetrag.Checked)
			{
				if (tbAmount2.Betrag == 0)
					tbAmount2 = tbAmount1;
				else if (tbAmount2.Betrag < tbAmount1.Betrag)
				{
					// Reorders a reversed range so that the lower value comes first. For example,
					// from 50 and to 20 becomes from 20 and to 50.
					double b = tbAmount1.Betrag;
					tbAmount1.Betrag = tbAmount2.Betrag;
					tbAmount2.Betrag = b;
				}
			}
			
			// The amount branch only adjusts values, so it never rejects input.
			return true;
		}
		#endregion
		#region Eventhandler
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!ValidateInput())
				return;

			// The flags are copied for every filter, checked or not.
			statementFilter.BookingTextFilterSet    = chbBooktext.Checked;
            statementFilter.AmountFilterSet         = chbBetrag.Checked;
            statementFilter.CategoryFilterSet       = chbCategory.Checked;
            statementFilter.CostCenterFilterSet     = chbCostCenter.Checked;
            statementFilter.CommentFilterSet        = chbComment.Checked;
            statementFilter.FibuSearchTextSet       = chbFIBU.Checked;

            // Every value is reset first, so a value from an unticked filter does not survive in
            // the caller's object.
            statementFilter.BookingText             = string.Empty;
            statementFilter.AmountFrom              = 0;
            statementFilter.AmountTo                = 0;
            statementFilter.AmountType              = StatementFilter.AmountFilterType.Debit;
            statementFilter.CategoryId              = null;
            statementFilter.CostCenterId            = null;
            statementFilter.Comment                 = string.Empty;
            statementFilter.FibuSearchText          = string.Empty;

			if (chbBooktext.Checked)
			{
				statementFilter.BookingText = tbBooktext.Text;
			}

			if (chbBetrag.Checked)
			{
                // Reads the bounds after ValidateInput has had its chance to reorder them.
                statementFilter.AmountFrom = tbAmount1.BetragDecimal;
                statementFilter.AmountTo = tbAmount2.BetragDecimal;
                
                // Debit is stored unless rbCredit is selected.
                if (rbDebit.Checked)
                    statementFilter.AmountType = StatementFilter.AmountFilterType.Debit;
                else
                    statementFilter.AmountType = StatementFilter.AmountFilterType.Credit;
			}

            if (chbCategory.Checked)
            {
                statementFilter.CategoryId = Utilities.GetSafeGuid(cbCategory.SelectedCategoryId);
            }

            if (chbCostCenter.Checked)
            {
                statementFilter.CostCenterId = Utilities.GetSafeGuid(cbCostCenter.SelectedCostCenterID);
            }

            if (chbComment.Checked)
            {
                statementFilter.Comment = tbComment.Text;
            }

            if (chbFIBU.Checked)
            {
                statementFilter.FibuSearchText = tbFIBUSearch.Text;
            }

			// Runs only after validation passes, so a failed check leaves the dialog open and the
			// filter unchanged.
			DialogResult = DialogResult.OK;
			Close();
		}

        /// <summary>
        /// Fills the combo boxes and shows the current filter values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgFilter_Load(object sender, EventArgs e)
        {
            // The combos are filled only at run time, and this happens before their selected ids
            // are set below.
            if (!Utilities.DesignMode())
            {
                cbCategory.FillComboAll(ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories.Style.AllCategories);
                cbCostCenter.FillCombo();
            }

            tbBooktext.Text = statementFilter.BookingText;
            tbAmount1.BetragDecimal = statementFilter.AmountFrom;
            tbAmount2.BetragDecimal = statementFilter.AmountTo;

            if (statementFilter.AmountType == StatementFilter.AmountFilterType.Credit)
                rbCredit.Checked = true;
            else
                rbDebit.Checked = true;

            cbCategory.SelectedCategoryId = statementFilter.CategoryId;
            cbCostCenter.SelectedCostCenterID = statementFilter.CostCenterId;

            tbComment.Text = statementFilter.Comment;

            // The checkboxes are set after the values, so the handlers see the loaded inputs.
            chbBooktext.Checked = statementFilter.BookingTextFilterSet;
            chbBetrag.Checked = statementFilter.AmountFilterSet;
            chbCategory.Checked = statementFilter.CategoryFilterSet;
            chbCostCenter.Checked = statementFilter.CostCenterFilterSet;
            chbComment.Checked = statementFilter.CommentFilterSet;

            tbFIBUSearch.Text = statementFilter.FibuSearchText;
            chbFIBU.Checked = statementFilter.FibuSearchTextSet;
            // The stored FIBU search text is cleared when OK is pressed.
            // btnOK_Click writes it back only when chbFIBU is checked, so confirming with that box
            // unchecked leaves it empty.

            chbBooktext_CheckedChanged(null, null);
            // With the call above, this runs all six handlers with null arguments. Setting Checked
            // raises CheckedChanged only when the value changes, so a box left unchecked would
            // otherwise not update its input's enabled state. Because formShown is still false, no
            // drop-down opens.
            chbBetrag_CheckedChanged(null, null);
            chbCategory_CheckedChanged(null, null);
            chbCostCenter_CheckedChanged(null, null);
            chbComment_CheckedChanged(null, null);
            chbFIBU_CheckedChanged(null, null);

            // Hides the category, cost center and comment controls. Their Checked state stays as
            // loaded, so OK still writes those flags back.
            if (!UserContext.Instance.IsHouseHoldFeatureAndComponentEnabled())
            {
                chbCategory.Visible = false;
                chbCostCenter.Visible = false;
                chbComment.Visible = false;
                cbCategory.Visible = false;
                cbCostCenter.Visible = false;
                tbComment.Visible = false;
            }

            if (!fibuEnabled)
            {
                // Unchecking raises chbFIBU_CheckedChanged, which disables the text box. OK then
                // stores FibuSearchTextSet as false and an empty FibuSearchText.
                chbFIBU.Checked = false;
                chbFIBU.Enabled = false;
                tbFIBUSearch.Enabled = false;
            }
        }

        /// <summary>
        /// Sets the formShown-Flag, so we can use certain UI-Elements only in teh correct context
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgFilter_Shown(object sender, EventArgs e)
        {
            // From now on, ticking the category or cost center box opens that combo's list.
            formShown = true;
        }

		/// <summary>
		/// Only the controls change here. The filter is written only by OK, so Cancel after Reset
		/// keeps the old filter.
		/// </summary>
		private void btnReset_Click(object sender, EventArgs e)
		{
			tbBooktext.Text = string.Empty;
			// The chained assignment sets both amounts to 0.
			tbAmount1.Betrag = tbAmount2.Betrag = 0;

            rbDebit.Checked = true;
            cbCategory.SelectedCategoryId = null;
            cbCostCenter.SelectedCostCenterID = null;
            tbComment.Text = string.Empty;
            tbFIBUSearch.Text = string.Empty;

			// Unchecking a box that was ticked raises its handler, which disables the matching
			// input.
			chbBooktext.Checked = false;
			chbBetrag.Checked = false;
            chbCategory.Checked = false;
            chbCostCenter.Checked = false;
            chbComment.Checked = false;
            chbFIBU.Checked = false;
        }

		/// <summary>
		/// Each checkbox handler enables its input while checked and moves focus to that input when
		/// it becomes checked.
		/// </summary>
		private void chbBooktext_CheckedChanged(object sender, EventArgs e)
		{
			tbBooktext.Enabled = chbBooktext.Checked;
			if (chbBooktext.Checked) tbBooktext.Focus();
		}

		private void chbBetrag_CheckedChanged(object sender, EventArgs e)
		{
			rbDebit.Enabled = chbBetrag.Checked;
			rbCredit.Enabled = chbBetrag.Checked;
			lblVon.Enabled = chbBetrag.Checked;
			lblBis.Enabled = chbBetrag.Checked;
			tbAmount1.Enabled = chbBetrag.Checked;
			tbAmount2.Enabled = chbBetrag.Checked;
			if (chbBetrag.Checked) 
				tbAmount1.Focus();
		}

        private void chbCategory_CheckedChanged(object sender, EventArgs e)
        {
            cbCategory.Enabled = chbCategory.Checked;

            if (chbCategory.Checked)
            {
                cbCategory.Focus();

                // The list opens only after the form is shown, so the calls made during Load never
                // open it.
                if (formShown)
                    cbCategory.ComboBox.DroppedDown = true;
            }
        }

        private void chbCostCenter_CheckedChanged(object sender, EventArgs e)
        {
            cbCostCenter.Enabled = chbCostCenter.Checked;

            if (chbCostCenter.Checked)
            {
                cbCostCenter.Focus();

                if (formShown)
                    cbCostCenter.ComboBox.DroppedDown = true;
            }
        }

        private void chbComment_CheckedChanged(object sender, EventArgs e)
        {
            tbComment.Enabled = chbComment.Checked;
            
            if (chbComment.Checked)
                tbComment.Focus();
        }

        private void chbFIBU_CheckedChanged(object sender, EventArgs e)
        {
            tbFIBUSearch.Enabled = chbFIBU.Checked;

            if (chbFIBU.Checked)
                tbFIBUSearch.Focus();
        }

		#endregion
		#region Properties
		#endregion
	}
}
