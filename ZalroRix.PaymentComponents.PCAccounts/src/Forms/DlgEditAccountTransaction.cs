/*
 * Edits one transaction of a debit account and its category assignments. When accountType is CASH
 * the date, booking texts, amount and income/expense choice are editable in grpCash; any other
 * type shows the stored transaction read-only in grpAccount. Either way the category part is a
 * single category or a set of split rows kept in splitTable. Load fills the controls and, if
 * multiple cost centers are enabled, the existing assignments; OK validates, writes the cash
 * transaction if editable, then replaces all assignments. grpCash.Visible serves throughout as the
 * cash-mode flag, and vetoCategoriesChanged stops programmatic category changes from opening the
 * split dialog.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls.ComboBoxes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.PaymentComponents.PCAccounts.Classes;
using EntitySpaces.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    public partial class DlgEditAccountTransaction : DlgParent
    {
        // Local variables
        private readonly HashSet<Guid> _deAssignmentIds;
        /// <summary>
        /// When true, Load clears accountTransactionId after loading, so OK saves with Guid.Empty
        /// as the id and today's date.
        /// </summary>
        private bool isDuplicated;
        /// <summary>
        /// Guid.Empty means a new cash transaction; in cash mode it is replaced by the id that
        /// UpdateTransaction returns, and later assignment saves use that id.
        /// </summary>
        private Guid accountTransactionId;
        private Guid accountId;
        /// <summary>
        /// Split rows (CategoryId, Amount, CostCenterId, Comment); amounts are kept positive and
        /// the sign is reapplied in SaveSplits.
        /// </summary>
        private DataTable splitTable;
        /// <summary>
        /// One-shot flag: set just before code changes the category combo, consumed by the next
        /// SelectedCategoryChanged so that change does not open the split dialog.
        /// </summary>
        private bool vetoCategoriesChanged;
        /// <summary>
        /// Signed amount: from the stored transaction in account mode, or from tbBetrag1 negated
        /// for an expense in cash mode.
        /// </summary>
        private decimal totalAmount;
        private DebitAccountType accountType;
        private AccountTransactionDescription.AssignmentType defaultAssignType;

        /// <summary>
        /// Filled only by the out parameters of UpdateTransaction in cash mode; otherwise they keep
        /// 0 and DateTime.MinValue.
        /// </summary>
        private double accountBalance;
        private DateTime accountBalanceDateTime = DateTime.MinValue;

        public Guid AccountTransactionId => accountTransactionId;
        public double AccountBalance => accountBalance;
        public DateTime AccountBalanceDateTime => accountBalanceDateTime;

        #region Constructor
        public DlgEditAccountTransaction(Guid accountTransactionId, Guid accountId, DebitAccountType type,
            AccountTransactionDescription.AssignmentType defaultAssignType,
            HashSet<Guid> deAssignmentIds = null, bool duplicate = false)
        {
            InitializeComponent();

            // Shifts the income radio button 50 pixels right of its designer position.
            rbEinnahme.Location = new Point(rbEinnahme.Location.X + 50, rbEinnahme.Location.Y);

            tbBetrag1.Text = "0.00";

            // May be null; every use goes through a null-conditional check or is passed on as is.
            this._deAssignmentIds = deAssignmentIds;
            this.accountTransactionId = accountTransactionId;
            this.accountId = accountId;
            accountType = type;
            this.defaultAssignType = defaultAssignType;
            isDuplicated = duplicate;
        }
        #endregion

        #region Event Handlers
        #region DlgEditCashStatement_Load
        private void DlgEditCashStatement_Load(object sender, EventArgs e)
        {
            AccountTransactionDescriptionCollection coll;
            DataRow r;

            // Initialize table for splits
            DlgAssignCategorySplit.CreateSplitTable(out splitTable);

            if (accountType == DebitAccountType.CASH)
            {
                Text = Strings.String131;
                // A failed load has already set Cancel and closed the dialog, so nothing else is
                // filled.
                if (!LoadCashTransaction())
                    return;
            }
            else
            {
                Text = Strings.String130;
                if (!LoadAccountTransaction())
                    return;
            }

            // Load cost centers only if multiple costcenters are enabled.
            if (UserContext.Instance.IsEnabled(Feature.MULTIPLE_COST_CENTERS))
            {
                cbCostCenters.FillCombo();
                coll = null;
                // A new transaction has no stored assignments, so coll stays null and the plain
                // category mode is chosen.
                if (accountTransactionId != Guid.Empty)
                {
                    coll = AccountTransactionDescription.GetCollectionFromAccountTransactionId(accountTransactionId, DbOpenMode.ReadOnly);
                }

                if (coll != null)
                {
                    //Load the Cost Center in case of single entry.
                    if (coll.Count == 1)
                    {
                        // Set before assigning the category so that, if the combo raises
                        // SelectedCategoryChanged, the handler only resets the flag.
                        vetoCategoriesChanged = true;
                        cbCategories.SelectedCategoryId = Utilities.GetSafeGuid(coll[0].CategoryId);
                        cbCostCenters.SelectedCostCenterID = coll[0].CostCenterId;
                        tbComment.Text = coll[0].Comment;
                    }
                    else
                    {
                        //Load the splits of a transaction and show update.
                        vetoCategoriesChanged = true;
                        cbCategories.SelectedCategoryType = VWCategory.CBItemType.Category_Splits;
                        foreach (AccountTransactionDescription c in coll)
                        {
                            // Skips rows with Flag 1 whose ids are listed in _deAssignmentIds.
                            if (c.Flag == 1 && c.AccountTransactionDescriptionId.HasValue &&
                                _deAssignmentIds?.Contains(c.AccountTransactionDescriptionId.Value) == true)
                                continue;

                            r = splitTable.NewRow();
                            r["CategoryId"] = c.CategoryId;
                            // Stored unsigned, e.g. an assignment of -25.50 becomes 25.50.
                            r["Amount"] = c.Amount < 0 ? c.Amount * -1 : c.Amount;
                            if (c.CostCenterId == null)
                                r["CostCenterId"] = DBNull.Value;
                            else
                                r["CostCenterId"] = c.CostCenterId;

                            r["Comment"] = c.Comment;
                            splitTable.Rows.Add(r);
                        }
                    }
                }
                else
                {
                    cbCategories.SelectedCategoryType = VWCategory.CBItemType.Category;
                }
            }
            else
            {
                // hide category and comment section
                Size = new Size(Size.Width, Size.Height - (btnOK.Location.Y - grouper2.Location.Y));
                btnOK.Location = new Point(btnOK.Location.X, grouper2.Location.Y);
                btnCancel.Location = new Point(btnCancel.Location.X, grouper2.Location.Y);
                grouper2.Visible = false;
            }

            if (isDuplicated == true)
            {
                // Runs after all loading, so the copy starts from the original's values but has no
                // id.
                accountTransactionId = Guid.Empty;
                dtpDate.Value = DateTime.Now;
            }
        }
        #endregion

        #region btnOK_Click
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Validate input fields
            if (!ValidateData())
                return;

            try
            {
                if (grpCash.Visible == true)
                {
                    // TBBetrag does not allow negatives, so the sign comes only from the expense
                    // radio button.
                    decimal betrag = tbBetrag1.BetragDecimal;

                    if (rbAusgabe.Checked)
                        betrag *= -1;

                    // Only cash transactions are written here; account transactions keep their
                    // stored data and only their assignments change.
                    accountTransactionId = AccountTransaction.UpdateTransaction(KindOfDB.MONO_USER_DB,
                        accountTransactionId, accountId, dtpDate.Value.Date,
                        tbBooktext1.Text.Trim(), tbBooktext2.Text.Trim(), betrag,
                        out accountBalance, out accountBalanceDateTime);
                }

                bool transResult = false;

                // The combo's item type decides between split rows and one assignment.
                if (cbCategories.SelectedCategoryType == VWCategory.CBItemType.Category_Splits)
                {
                    transResult = SaveSplits();
                }
                else
                {
                    transResult = SaveSingle();
                }

                if (transResult == true)
                {
                    EventCenter.FireCategoriesModified();

                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    // The dialog stays open; any transaction update done above is not undone here.
                    MessageBox.Show(string.Format(Strings.String94, UserContext.Instance.LastErrorMessage),
                       null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Logged and shown; the dialog stays open so the user can retry or cancel.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.GUI, ex);
                MessageBox.Show(ex.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region btnSplit_Click
        private void btnSplit_Click(object sender, EventArgs e)
        {
            // In account mode totalAmount already holds the signed amount set by
            // LoadAccountTransaction.
            if (grpCash.Visible == true)
            {
                totalAmount = tbBetrag1.BetragDecimal;
                if (rbAusgabe.Checked)
                    totalAmount *= -1;
            }
            // The split dialog receives splitTable itself, so the rows later checked and saved are
            // those the table holds after it closes.
            using (DlgAssignCategorySplit dlg = new DlgAssignCategorySplit(totalAmount, splitTable))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Switching the combo to split mode must not reopen the split dialog through
                    // the change handler.
                    vetoCategoriesChanged = true;
                    cbCategories.SelectedCategoryType = VWCategory.CBItemType.Category_Splits;
                }
            }
        }
        #endregion

        #region cbCategories_SelectedCategoryChanged
        /// <summary>
        /// Types of 0 or less mark entries that are not a single category; for them cost center and
        /// comment are disabled and the cost center is cleared.
        /// </summary>
        private void cbCategories_SelectedCategoryChanged(VWCategory item)
        {
            if (item.Type <= 0)
            {
                cbCostCenters.SelectedCostCenterID = null;
            }

            tbComment.Enabled = item.Type > 0;
            cbCostCenters.Enabled = item.Type > 0;
            lblComment.Enabled = item.Type > 0;
            lblCostCenter.Enabled = item.Type > 0;

            // When the user, not code, picks the splits entry, the split dialog opens at once; a
            // veto is consumed here once.
            if (vetoCategoriesChanged == false)
            {
                if (item.Type == (int)VWCategory.CBItemType.Category_Splits)
                {
                    btnSplit.PerformClick();
                    return;
                }
            }
            else
            {
                vetoCategoriesChanged = false;
            }
        }
        #endregion

        #region OnEinAusChanged
        private void OnEinAusChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler; only the one becoming checked acts, so each
            // switch refills the combo once.
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked)
            {
                if (rbAusgabe.Checked)
                {
                    cbCategories.FillCombo24(CBCategories.Style.StyleDefault | CBCategories.Style.Splits);
                }
                else
                {
                    cbCategories.FillCombo13(CBCategories.Style.StyleDefault | CBCategories.Style.Splits);
                }
                cbCategories.SelectedCategoryType = VWCategory.CBItemType.Category;

                // Split rows belong to the previous direction's category list, so they are
                // dropped.
                splitTable.Rows.Clear();
            }
        }
        #endregion

        #region tbBetrag1_TextChanged
        private void tbBetrag1_TextChanged(object sender, EventArgs e)
        {
            lblAmount2.Text = string.Format("{0:#,##0.00}", tbBetrag1.Betrag);
            // Categories and splits stay disabled until a positive amount is entered.
            cbCategories.Enabled = tbBetrag1.Betrag > 0;
            btnSplit.Enabled = tbBetrag1.Betrag > 0;
        }
        #endregion
        #endregion

        #region Private methods
        #region LoadCashTransaction
        /// <summary>
        /// Cash mode: shows the editable group and fills it from the stored transaction, or sets
        /// defaults for a new one.
        /// </summary>
        private bool LoadCashTransaction()
        {
            grpAccount.Visible = false;
            grpCash.Visible = true;
            lblAmount2.Text = string.Empty;

            if (accountTransactionId == Guid.Empty)
            {
                // Add transaction
                if (accountId != Guid.Empty)
                {
                    cbCurrencies1.Text = Account.GetCurrencyFromAccount(KindOfDB.MONO_USER_DB, accountId);
                }
                // Raises OnEinAusChanged, which fills the expense category list for a new
                // transaction.
                rbAusgabe.Checked = true;  // Set Ausgabe by default
                return true;
            }

            VWAccountTransaction trx = VWAccountTransaction.GetTransactionFromId(accountTransactionId);

            if (trx == null)
            {
                // Konnte Buchung nicht laden
                DialogResult = DialogResult.Cancel;
                Close();
                return false;
            }

            decimal betrag = Utilities.GetSafeDecimal(trx.Amount);
            // A zero amount counts as income.
            rbEinnahme.Checked = betrag >= 0;
            rbAusgabe.Checked = betrag < 0;

            if (betrag < 0)
                betrag *= -1;

            dtpDate.Value = Utilities.GetSafeDateTime(trx.BookingDate);

            tbBooktext1.Text = trx.BookingText1;
            tbBooktext2.Text = trx.BookingText2;

            cbCurrencies1.Text = Account.GetCurrencyFromAccount(KindOfDB.MONO_USER_DB, (Guid)trx.AccountId);
            // The amount is shown unsigned; the radio buttons carry the sign.
            tbBetrag1.BetragDecimal = betrag;

            if (rbAusgabe.Checked)
            {
                cbCategories.FillCombo24(CBCategories.Style.StyleDefault | CBCategories.Style.Splits);
            }
            else
            {
                cbCategories.FillCombo13(CBCategories.Style.StyleDefault | CBCategories.Style.Splits);
            }

            lblAmount2.Text = tbBetrag1.Text;

            return true;
        }
        #endregion

        #region LoadAccountTransaction
        /// <summary>
        /// Account mode: shows the stored transaction read-only; its amount cannot change, so
        /// totalAmount is fixed here.
        /// </summary>
        private bool LoadAccountTransaction()
        {
            grpAccount.Visible = true;
            grpCash.Visible = false;

            AccountTransaction trx = AccountTransaction.GetTransactionFromId(accountTransactionId);

            if (trx == null)
            {
                // Konnte Buchung nicht laden
                DialogResult = DialogResult.Cancel;
                Close();
                return false;
            }

            lblTrxDate.Text = Utilities.GetSafeDateTime(trx.BookingDate).ToShortDateString();

            string sBkMemo = trx.GetBookingTextsAndDetails();


            lblTrxBooktext.Text = sBkMemo;
            // A vertical scroll bar appears only for multi-line text or text longer than 120
            // characters.
            lblTrxBooktext.ScrollBars = sBkMemo.Contains("\n") || sBkMemo.Length > 120 ? ScrollBars.Vertical : ScrollBars.None;
            ToolTip memo_Tooltip = new ToolTip();
            // The tooltip shows the whole text, including parts cut off by the box.
            memo_Tooltip.SetToolTip(lblTrxBooktext, sBkMemo);

            lblTrxCurrency.Text = Account.GetCurrencyFromAccount(KindOfDB.MONO_USER_DB, (Guid)trx.AccountId);
            lblTrxAmount.Text = string.Format("{0:#,##0.00}", Utilities.GetSafeDecimal(trx.Amount));
            totalAmount = Utilities.GetSafeDecimal(trx.Amount);

            // A negative amount is an expense: shown in red and offered the FillCombo24 category
            // list; zero or positive gets FillCombo13.
            if (Utilities.GetSafeDecimal(trx.Amount) < 0)
            {
                lblTrxAmount.ForeColor = Color.Red;
                cbCategories.FillCombo24(CBCategories.Style.StyleDefault | CBCategories.Style.Splits);
            }
            else
                cbCategories.FillCombo13(CBCategories.Style.StyleDefault | CBCategories.Style.Splits);

            lblAmount2.Text = lblTrxAmount.Text;

            // Unlike cash mode, there is no amount box to enable them later.
            cbCategories.Enabled = true;
            btnSplit.Enabled = true;

            return true;
        }
        #endregion

        #region ValidateData
        /// <summary>
        /// Returns false after showing a message at the first failing check; cash fields are
        /// checked only in cash mode.
        /// </summary>
        private bool ValidateData()
        {
            if (grpCash.Visible)
            {
                // Date
                if (dtpDate.Value > DateTime.Today.AddYears(1))
                {
                    // A date more than a year ahead is allowed only after the user confirms.
                    if (MessageBox.Show(Strings.String201, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                        return false;
                }

                // Booktext 1.2
                if (string.IsNullOrEmpty(tbBooktext1.Text) && string.IsNullOrEmpty(tbBooktext2.Text))
                {
                    ShowBalloonMessage(Strings.String127, lblBooktext);
                    return false;
                }

                // Amount
                if (tbBetrag1.Betrag == 0)
                {
                    ShowBalloonMessage(Strings.String128, lblAmount);
                    return false;
                }

                // Check Splits:
                if (cbCategories.SelectedCategoryType == VWCategory.CBItemType.Category_Splits)
                {
                    // Both sides are unsigned: 100.00 with splits of 60 and 40 passes, with 60 and
                    // 30 it fails.
                    if (tbBetrag1.BetragDecimal != CalcSplitSum())
                    {
                        ShowBalloonMessage(Strings.String132, btnSplit);
                        return false;
                    }
                }
            }

            // Check Assignments
            if (cbCategories.SelectedCategoryType == VWCategory.CBItemType.Category_Splits)
            {
                // Split mode needs at least one row in either mode; account mode does not check
                // the sum.
                if (splitTable.Rows.Count == 0)
                {
                    ShowBalloonMessage(Strings.String113, btnSplit);
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region CalcSplitSum
        private decimal CalcSplitSum()
        {
            decimal sum = 0;
            foreach (DataRow r in splitTable.Rows)
            {
                // Values that are not a boxed decimal reach GetSafeDecimal as null.
                sum += Utilities.GetSafeDecimal(r["Amount"] as decimal?);
            }
            return sum;
        }
        #endregion

        #region SaveSingle
        /// <summary>
        /// Replaces all assignments with one for the full signed amount at position 0; with no
        /// category selected, existing ones are still removed and true is returned.
        /// </summary>
        private bool SaveSingle()
        {
            // Delete old entries      
            AccountTransactionDescription.DeleteOrDeassignAssignments(accountTransactionId, _deAssignmentIds);

            Guid? costCenterId = null;
            // An empty cost center id is saved as none.
            if (cbCostCenters.SelectedCostCenterID != null && cbCostCenters.SelectedCostCenterID != Guid.Empty)
                costCenterId = cbCostCenters.SelectedCostCenterID.Value;

            bool result = true;

            if (grpCash.Visible)
            {
                totalAmount = tbBetrag1.BetragDecimal;
                if (rbAusgabe.Checked)
                    totalAmount *= -1;
            }
            if (cbCategories.SelectedCategoryId != null && cbCategories.SelectedCategoryId != Guid.Empty)
                result = AccountTransactionDescription.SaveAssignment(accountTransactionId, (Guid)cbCategories.SelectedCategoryId, tbComment.Text, costCenterId, totalAmount, defaultAssignType, 0);

            return result;
        }
        #endregion

        #region SaveSplits
        /// <summary>
        /// Replaces all assignments with one per split row, in table order with positions 0, 1, 2…;
        /// stops and returns false at the first failed save, leaving earlier rows saved.
        /// </summary>
        private bool SaveSplits()
        {
            // Delete old entries
            AccountTransactionDescription.DeleteOrDeassignAssignments(accountTransactionId, _deAssignmentIds);

            Guid? costCenterId;
            decimal amount;
            int position = 0;

            foreach (DataRow r in splitTable.Rows)
            {
                if (r["CostCenterId"] == DBNull.Value)
                    costCenterId = null;
                else
                    costCenterId = ConvertEx.ToGuid(r["CostCenterId"]);

                // ConvertEx may yield Guid.Empty; it is stored as no cost center.
                if (costCenterId == Guid.Empty) costCenterId = null;

                amount = Utilities.GetSafeDecimal(r["Amount"] as decimal?);
                // Restores the sign: for an account transaction of -80 with rows 50 and 30, -50 is
                // saved at position 0 and -30 at position 1.
                if ((grpCash.Visible == true && rbAusgabe.Checked) ||
                    (grpAccount.Visible && totalAmount < 0))
                    amount *= -1;

                if (AccountTransactionDescription.SaveAssignment(accountTransactionId, Utilities.GetSafeGuid(r["CategoryId"] as Guid?),
                    r["Comment"] as string, costCenterId, amount, defaultAssignType, position) == false)
                    return false;

                position++;
            }
            return true;
        }
        #endregion
        #endregion
    }
}
