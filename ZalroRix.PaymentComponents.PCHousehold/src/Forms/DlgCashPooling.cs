/*
 * Lets the user choose which accounts from the cash pooling list in AccountParameters take part,
 * mark target accounts, enter upper and lower basic amounts, have movements suggested and turn
 * those movements into account transfer payments. The constructor loads AccountParameters and adds
 * one empty grid row per list item. The Load handler then fills the rows through LoadTable
 * followed by LoadMask. LoadTable sorts the grid by account, so each row carries its list position
 * in the last column and every loop finds its row through GetRowIndex. Save copies grid edits back
 * into the list items, btnSuggest_Click recomputes in memory, and btnExecute_Click persists the
 * settings and writes payments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.PaymentComponents.PCHousehold.Classes;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.PaymentComponents.PCHousehold.Forms
{
    /// <summary>
    /// Rows map one to one onto AccountParameters.creditLimitList items. The grid is where the user
    /// edits, and the list items hold the values that are computed on and saved.
    /// </summary>
    public class DlgCashPooling : DlgParent
    {
        #region Members

        /// <summary>
        /// Index of the Account column, the third column added in InitializeComponent. LoadTable
        /// writes the account number there and sorts the grid by it.
        /// </summary>
        private const int COLUMN_INDEX_ACCOUNT = 2;
        /// <summary>
        /// Set true only while btnSuggest_Click or dataGridView1_CellLeave redraws the grid. Of the
        /// shown methods only ComputeMovement reads it: when set, it calls TransferAmounts and
        /// checks liquidity a second time.
        /// </summary>
        private bool resetState;
        /// <summary>
        /// Sum of the negated suggested movement amounts over all rows with a matching database
        /// account, reset to zero by LoadTable and ComputeMovement. For example, suggestions of
        /// -200 and +50 give 200 - 50 = 150.
        /// </summary>
        private double totalToTarget;

        #endregion

        #region Ctors
        /// <summary>
        /// Only creates the rows; their cells stay empty until the Load event runs LoadTable and
        /// LoadMask.
        /// </summary>
        public DlgCashPooling()
        {
            InitializeComponent();
            resetState = false;
            this.dataGridView1.Rows.Clear(); // delete the test data

            // Must run before the loop, which sizes the grid from creditLimitList.Count.
            AccountParameters.Load();

            // fill dataGridView1
            for (int i = 0; i < AccountParameters.creditLimitList.Count; ++i)
            {
                // The new rows have no value in the last (index) column yet. During the first
                // LoadTable, GetRowIndex therefore falls back to the list index, and item i lands
                // in row i.
                this.dataGridView1.Rows.Add();
            }
        }

        #endregion

        #region LoadTable()
        /// <summary>
        /// load page 
        /// </summary>
        private void LoadTable()
        {
            // Reset here; only ComputeMovement adds to it.
            totalToTarget = 0;

            for (int i = 0; i < AccountParameters.creditLimitList.Count; ++i)
            {
                // Rows can already be in sorted order from an earlier load, so the row is looked
                // up by the list index stored in its last column rather than taken as i.
                int rowIndex = GetRowIndex(i);
                AccountParameterItem item = AccountParameters.creditLimitList[i];
                // Written before the database lookup, so a row shows its account number even when
                // no account matches.
                this.dataGridView1[COLUMN_INDEX_ACCOUNT, rowIndex].Value = item.Account;

                string accountNrIpoChange = item.Account;
                AccountCollection accounts = ZalroRix.Shared.DAL.DalUserData.Account.GetAccountsByNr(
                    accountNrIpoChange, true, false);
                double dispoWihoutPlanning = 0;
                double balance = 0;
                double creditLimit = 0;
                double upperBasicAmountDouble = 0;
                double delta = 0;
                double plannedAmount = 0;

                // Only the first match is used. With no match, the description, bank, currency,
                // balance and selection cells are left as they are, and balance and planned amount
                // stay 0.
                if (accounts.Count > 0)
                {
                    Account account = accounts[0];

                    if (account.Balance.HasValue)
                    {
                        balance = (double)account.Balance.Value;
                    }

                    // TryParse sets the out value to 0 when the text is null or not a number, so a
                    // missing credit limit counts as 0.
                    Double.TryParse(item.CreditLimit, out creditLimit);
                    Double.TryParse(item.UpperBasicAmount, out upperBasicAmountDouble);
                    // Planned transactions minus open payments up to the end of the current month,
                    // as computed by GetPlannedAmount.
                    plannedAmount = (double)GetPlannedAmount(account.AccountId.Value);

                    dispoWihoutPlanning = balance + creditLimit;
                    this.dataGridView1[3, rowIndex].Value = account.Description;
                    this.dataGridView1[4, rowIndex].Value = ZalroRix.Shared.Core.BankClearing.Instance.GetBankName(account.Bc);
                    this.dataGridView1[5, rowIndex].Value = account.Currency;
                    this.dataGridView1[6, rowIndex].Value = account.Balance;
                    this.dataGridView1[7, rowIndex].Value = creditLimit;
                    // Accounts of the rest contract type can never be selected: the checkbox is
                    // forced off and locked, whatever the stored Checked value says.
                    if (account.Type.Value == (int)TAccountType.TBankAccountType.TRestContractAccount)
                    {
                        this.dataGridView1[0, rowIndex].Value = false;
                        this.dataGridView1[0, rowIndex].ReadOnly = true;
                    }
                    else
                    {
                        // Only the exact text "True" counts as checked; any other text, null
                        // included, leaves the box clear.
                        this.dataGridView1[0, rowIndex].Value = item.Checked == "True";
                    }                    
                }
                // Set for every row, whether or not an account matched.
                this.dataGridView1[1, rowIndex].Value = (item.IsTargetAccount == "True");
                this.dataGridView1[9, rowIndex].Value = item.UpperBasicAmount;
                this.dataGridView1[10, rowIndex].Value = item.LowerBasicAmount;

                // A target account that is not itself selected has its basic amounts locked and
                // greyed. LoadTable does not unlock them again; SetReadOnly, called from
                // dataGridView1_CellContentClick, does.
                if (item.IsTargetAccount == "True" && item.Checked != "True")
                {
                    this.dataGridView1[9, rowIndex].ReadOnly = true;
                    this.dataGridView1[10, rowIndex].ReadOnly = true;
                    this.dataGridView1[9, rowIndex].Style.BackColor = System.Drawing.Color.LightGray;
                    this.dataGridView1[10, rowIndex].Style.BackColor = System.Drawing.Color.LightGray;
                }

                // Delta and suggested amount are shown as the stored strings.
                this.dataGridView1[11, rowIndex].Value = item.delta;
                this.dataGridView1[12, rowIndex].Value = item.SuggestedMovementAmount;

                double suggestMovementAmount = 0;
                Double.TryParse(item.SuggestedMovementAmount, out suggestMovementAmount);

                // Projected balance is the current balance plus the planned amount. For example, a
                // balance of 1000 with planned transactions of -300 shows 700; without a matching
                // account both parts are 0.
                this.dataGridView1[8, rowIndex].Value = balance + plannedAmount;
                // Stores the list position in the last column, which GetRowIndex searches. This
                // keeps each row linked to its item after the sort below.
                this.dataGridView1[this.dataGridView1.Columns.Count - 1, rowIndex].Value = i;
            }

            // Sorting reorders the rows, so any later access must go through GetRowIndex, as
            // LoadMask, Save and ComputeMovement do.
            this.dataGridView1.Sort(this.dataGridView1.Columns[COLUMN_INDEX_ACCOUNT], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// get rowindex depnding on index
        /// </summary>
        /// <param name="index">index</param>
        /// <returns></returns>
        private int GetRowIndex(int index)
        {
            int lastColumn = this.dataGridView1.Columns.Count - 1;

            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                // Compares string forms because the cell may hold the int written by LoadTable or
                // the string that ValidateNumber writes back when the cell changes.
                if (row.Cells[lastColumn].Value != null && row.Cells[lastColumn].Value.ToString() == index.ToString())
                {
                    return row.Index;
                }
            }

            // Reached when no row carries the index yet, as in the first LoadTable after the
            // constructor, where row i is the right row for item i.
            return index; // something gone wrong!!!
        }
        #endregion

        #region ComputeMovement()
        /// <summary>
        /// Compute possible movement of all accounts and fill movements
        /// </summary>
        private double ComputeMovement()
        {
            
            // Check for enough liquidity first
            AccountParameters.ComputeCashFields();

            // ComputeCashFields has just set totalAvailabilityCash. A negative total stops the
            // computation before any row is touched, and that negative total is returned.
            if (AccountParameters.totalAvailabilityCash < 0)
            {
                MessageBox.Show(Strings.LowLiquidity, Strings.Liquidity, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return (double)AccountParameters.totalAvailabilityCash;
            }

            // Only btnSuggest_Click reaches this with the flag set. After TransferAmounts,
            // availability is checked a second time and reported with the same message.
            if (resetState)
            {
                AccountParameters.TransferAmounts();
                if (AccountParameters.totalAvailabilityCash < 0)
                {                
                    MessageBox.Show(Strings.LowLiquidity, Strings.Liquidity, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                  
                    return (double)AccountParameters.totalAvailabilityCash;
                }
            }

            // Reset on each call, so repeated suggestions do not add up.
            totalToTarget = 0;
            for (int i = 0; i < AccountParameters.creditLimitList.Count; ++i)
            {
                int rowIndex = GetRowIndex(i);
                AccountParameterItem item = AccountParameters.creditLimitList[i];
                string accountNr = (string)this.dataGridView1[2, rowIndex].Value;
                string accountNrIpoChange = item.Account;
                AccountCollection accounts = ZalroRix.Shared.DAL.DalUserData.Account.GetAccountsByNr(
                    accountNrIpoChange, true, false);
                // Rows without a matching account get no amounts or colours, only the flags and
                // basic amounts set after this block.
                if (accounts.Count > 0)
                {
                    Account account = accounts[0];
                    double currentBalance = 0;
                    if (account.Balance.HasValue)
                    {
                        currentBalance = (double)account.Balance.Value;
                    }

                    double localPlannedValue = 0;
                    
                    double upperBasicAmountDouble;
                    double creditLimit;
                    Double.TryParse(item.CreditLimit, out creditLimit);
                    Double.TryParse(item.UpperBasicAmount, out upperBasicAmountDouble);

                    Guid? accountID = account.AccountId;
                    // The planned value is recomputed from the database on every call.
                    localPlannedValue = (double)GetPlannedAmount(accountID.Value);

                    this.dataGridView1[6, rowIndex].Value = account.Balance;
                    this.dataGridView1[7, rowIndex].Value = creditLimit;
                    double suggestMovementAmount;
                    Double.TryParse(item.SuggestedMovementAmount, out suggestMovementAmount);
                    this.dataGridView1[8, rowIndex].Value = account.Balance + localPlannedValue;
                    // Positive suggestions lower the total and negative ones raise it.
                    totalToTarget = totalToTarget - suggestMovementAmount;
                    this.dataGridView1[12, rowIndex].Value = suggestMovementAmount;
                    // New balance after the suggested movement, for example 1000 + (-200) = 800.
                    // It starts from the current balance, not from the planned figure in column 8.
                    this.dataGridView1[13, rowIndex].Value = currentBalance + suggestMovementAmount;

                    // Red for negative, green for positive and black for zero, so a colour from an
                    // earlier suggestion does not linger.
                    if (suggestMovementAmount < 0)
                    {
                        this.dataGridView1[12, rowIndex].Style.ForeColor = System.Drawing.Color.Red;
                    }
                    else if (suggestMovementAmount > 0)
                    {
                        this.dataGridView1[12, rowIndex].Style.ForeColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        this.dataGridView1[12, rowIndex].Style.ForeColor = System.Drawing.Color.Black;
                    }
                }
                // Flags and basic amounts are redrawn from the list items, which btnSuggest_Click
                // has just filled through Save(false).
                this.dataGridView1[0, rowIndex].Value = item.Checked == "True";
                this.dataGridView1[1, rowIndex].Value = (item.IsTargetAccount == "True");
                this.dataGridView1[9, rowIndex].Value = item.UpperBasicAmount;
                this.dataGridView1[10, rowIndex].Value = item.LowerBasicAmount;
            }
            return totalToTarget;
        }
        #endregion

        #region LoadMask()
        /// <summary>
        /// Load mask.
        /// </summary>
        private void LoadMask()
        {
            // Fills only the computed columns (delta, suggested amount and new balance) from the
            // list items. It relies on LoadTable having stored the index column.
            for (int i = 0; i < AccountParameters.creditLimitList.Count; ++i)
            {
                int rowIndex = GetRowIndex(i);
                AccountParameterItem item = AccountParameters.creditLimitList[i];

                this.dataGridView1[11, rowIndex].Value = item.delta;
                double suggestMovementAmount;
                Double.TryParse(item.SuggestedMovementAmount, out suggestMovementAmount);
                this.dataGridView1[12, rowIndex].Value = item.SuggestedMovementAmount;

                // A zero amount keeps the current colour; ResetData sets it to black before each
                // suggestion.
                if (suggestMovementAmount < 0)
                {
                    this.dataGridView1[12, rowIndex].Style.ForeColor = System.Drawing.Color.Red;
                }
                else if (suggestMovementAmount > 0)
                {
                    this.dataGridView1[12, rowIndex].Style.ForeColor = System.Drawing.Color.Green;
                }

                string accountNrIpoChange = item.Account;
                AccountCollection accounts = ZalroRix.Shared.DAL.DalUserData.Account.GetAccountsByNr(accountNrIpoChange, true, false);
                if (accounts.Count > 0)
                {
                    Account account = accounts[0];
                    double balance = 0;
                    if (account.Balance.HasValue)
                    {
                        balance = (double)account.Balance.Value;
                    }
                    // New balance is the current balance plus the suggested amount, for example
                    // 500 + 250 = 750. Rows without a matching account keep their previous value.
                    this.dataGridView1[13, rowIndex].Value = balance + suggestMovementAmount;
                }                
            }

            // Greys the cells that are read-only, then updates the button states from the
            // refreshed values.
            SetReadableFields();
            HandleSuggestButton();
        }
        #endregion

        /// <summary>
        /// Applies the selection and target rules to every row. An unselected row loses its target
        /// flag and ends with unlocked white amount cells. A selected target row gets its basic
        /// amounts locked unless isWriteMode is set, and a grey background.
        /// </summary>
        private void SetBehaviour(bool isWriteMode)
        {
            try
            {               
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // Selected rows may become targets. Unselected rows have the target flag
                    // cleared, and their target box is editable only in write mode.
                    if ((bool)row.Cells["CBoxSelected"].Value)
                    {
                        row.Cells["CBoxTargetAccount"].ReadOnly = false;
                    }
                    else
                    {
                        SetReadOnly(false, row);
                        row.Cells["CBoxTargetAccount"].Value = false;
                        row.Cells["CBoxTargetAccount"].ReadOnly = !isWriteMode;
                    }
                    if ((bool)row.Cells["CBoxTargetAccount"].Value)
                    {
                        SetReadOnly(!isWriteMode, row);
                        row.DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                    }
                    else
                    {
                        SetReadOnly(false, row);
                        row.DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        #region HandleSuggestButton()
        /// <summary>
        /// Check whether account is selected and check whether suggest button is enabled.
        /// </summary>
        private void HandleSuggestButton()
        {
            // Suggest needs at least one target account and both basic amounts on every selected
            // row. For example, one target plus a selected row with no lower amount keeps Suggest
            // disabled.
            bool isAtLeastOne = false;
            bool isNotAllBasicAmountSet = false;            
            for (int i = 0; i < this.dataGridView1.RowCount; i++)
            {
                if (this.dataGridView1[CashPoolingColumn.IsTargetAccount, i].Value != null && (bool)this.dataGridView1[CashPoolingColumn.IsTargetAccount, i].Value)
                {
                    isAtLeastOne = true;                    
                }
                if (this.dataGridView1[CashPoolingColumn.Checked, i].Value != null && (bool)this.dataGridView1[CashPoolingColumn.Checked, i].Value)
                {
                    if (this.dataGridView1[CashPoolingColumn.LowerBasicAmount, i].Value == null || this.dataGridView1[CashPoolingColumn.UpperBasicAmount, i].Value == null)
                    {
                        isNotAllBasicAmountSet = true;                        
                    }
                }                                            
            }

            // When Suggest is enabled, Execute is switched on only if movements exist; otherwise
            // it keeps its current state. When Suggest is disabled, both buttons are turned off.
            if (isAtLeastOne && !isNotAllBasicAmountSet)
            {                
                //enable suggest button
                this.btnSuggest.Enabled = true;
                //check whether suggestion could be computed
                if (AccountParameters.movements != null && AccountParameters.movements.Any())
                {
                    //enable execution button
                    this.btnExecute.Enabled = true;
                }
            }
            else
            {
                //disable suggest button
                this.btnSuggest.Enabled = false;
                //disable execution button
                this.btnExecute.Enabled = false;
            }
        }
        #endregion

        #region Event handlers

        #region DlgCashPooling_Load()
        /// <summary>
        /// Called after data has loaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">The EventArgs.</param>
        private void DlgCashPooling_Load(object sender, EventArgs e)
        {
            // LoadTable must run first because it writes the index column and sorts, and LoadMask
            // finds rows through that index. btnSuggest_Click also calls this handler to redraw
            // the grid.
            LoadTable();
            LoadMask();
            this.Update();
        }
        #endregion

        #region Save()
        /// <summary>
        /// Copies the grid back into the list items by list index. With saveToDb false, as called
        /// from btnSuggest_Click, the items change only in memory, so ComputeMovement works on the
        /// current edits.
        /// </summary>
        private void Save(bool saveToDb = true)
        {
            for (int i = 0; i < AccountParameters.creditLimitList.Count; ++i)
            {
                int rowIndex = GetRowIndex(i);
                AccountParameterItem item = AccountParameters.creditLimitList[i];
                string account = item.Account;
                // A selection cell that LoadTable left empty keeps the stored value. bool.ToString()
                // yields "True" or "False", which LoadTable compares against.
                item.Checked = (this.dataGridView1[0, rowIndex].Value ?? (item.Checked == "True")).ToString();
                item.IsTargetAccount = this.dataGridView1[1, rowIndex].Value.ToString();
                // An empty or missing amount is stored as null.
                if (this.dataGridView1[CashPoolingColumn.UpperBasicAmount, rowIndex].Value == null || (string)this.dataGridView1[CashPoolingColumn.UpperBasicAmount, rowIndex].Value == "")
                {
                    item.UpperBasicAmount = null;
                }
                else
                {
                    item.UpperBasicAmount = this.dataGridView1[CashPoolingColumn.UpperBasicAmount, rowIndex].Value.ToString();
                }
                if (this.dataGridView1[CashPoolingColumn.LowerBasicAmount, rowIndex].Value == null || (string)this.dataGridView1[CashPoolingColumn.LowerBasicAmount, rowIndex].Value == "")
                {
                    item.LowerBasicAmount = null;
                }
                else
                {
                    item.LowerBasicAmount = this.dataGridView1[10, rowIndex].Value.ToString();
                }

                // A cleared suggestion cell keeps the previously stored amount.
                if (this.dataGridView1[12, rowIndex].Value != null)
                {
                    item.SuggestedMovementAmount = this.dataGridView1[12, rowIndex].Value.ToString();
                }
            }

            // Only the default call persists; btnOK_Click, btnExecute_Click and
            // dataGridView1_CellLeave use it.
            if (saveToDb)
            {
                AccountParameters.save(false);
            }
        }

        #endregion

        #region btnOK_Click()
        /// <summary>
        /// Save settings and close form.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Persists before closing so the settings outlive the dialog.
            Save();
            Close();
        }
        #endregion
        #region btnSuggest_Click()
        /// <summary>
        /// Suggest amounts to be moved, set up movements.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void btnSuggest_Click(object sender, EventArgs e)
        {

            // ResetData runs before ValidateData because it repaints the amount cells;
            // ValidateData then marks invalid cells pink, which would otherwise be painted over.
            // ResetData also empties movements, so a failed validation leaves nothing to execute.
            ResetData();
            if (!ValidateData())
            {
                MessageBox.Show(Strings.FinanceMsgLowerGreaterUpperBound, Strings.String83, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Updates the items only; nothing is persisted here.
            Save(false);
            // Lets ComputeMovement run TransferAmounts; the flag is cleared once the grid has been
            // redrawn.
            resetState = true;
            ComputeMovement();
            // Execute is enabled only when the computation produced movements.
            this.btnExecute.Enabled = AccountParameters.movements != null && AccountParameters.movements.Any();
            // Redraws the grid from the recomputed items through LoadTable and LoadMask.
            DlgCashPooling_Load(sender, e);
            resetState = false;
        }

        /// <summary>
        /// Clears movements and prepares the colours for a new suggestion. Selected rows get white
        /// amount cells, unselected target rows get grey ones and all other rows get white ones.
        /// Suggestions turn black, and delta shows "0" on grey.
        /// </summary>
        private void ResetData()
        {
            AccountParameters.movements = new List<Movement>();
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                System.Drawing.Color backColor = System.Drawing.Color.White;
                if (row.Cells[CashPoolingColumn.Checked].Value != null && (bool)row.Cells[CashPoolingColumn.Checked].Value)
                {
                    backColor = System.Drawing.Color.White;
                }
                else if (row.Cells[CashPoolingColumn.IsTargetAccount].Value != null && (bool)row.Cells[CashPoolingColumn.IsTargetAccount].Value)
                {
                    backColor = System.Drawing.Color.LightGray;
                }

                row.Cells[CashPoolingColumn.UpperBasicAmount].Style.BackColor = backColor;
                row.Cells[CashPoolingColumn.LowerBasicAmount].Style.BackColor = backColor;
                row.Cells[CashPoolingColumn.SuggestedMovementAmount].Style.ForeColor = System.Drawing.Color.Black;
                row.Cells[CashPoolingColumn.Delta].Value = "0";
                row.Cells[CashPoolingColumn.Delta].Style.BackColor = System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// Text that does not parse becomes 0. The value passes through double before it is cast to
        /// decimal.
        /// </summary>
        private decimal String2Decimal(string str)
        {
            double val;
            double.TryParse(str, out val);
            return (decimal)val;
        }

        /// <summary>
        /// Formats with the current culture.
        /// </summary>
        private string Decimal2String(decimal val)
        {
            return val.ToString();
        }

        #endregion

        #region btnExecute_Click()
        /// <summary>
        /// Save settingc and make payments.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            // Persists the settings first, then writes one payment per computed movement.
            Save();

            if (AccountParameters.movements != null && AccountParameters.movements.Any())
            {
                foreach (Movement m in AccountParameters.movements)
                {
                    // Both accounts are loaded from the user database using the movement's From
                    // and To values.
                    Account sourceAccount = ZalroRix.Shared.DAL.DalUserData.Account.GetAccount(KindOfDB.UserDataDB, m.From);
                    Account targetAccount = ZalroRix.Shared.DAL.DalUserData.Account.GetAccount(KindOfDB.UserDataDB, m.To);
                    MakwelleTro(sourceAccount, targetAccount, m.Amount);
                }
            }

            // Raised once, after all payments have been written.
            EventCenter.FirePendingPaymentsChanged(Guid.Empty);
            // Setting DialogResult closes a dialog shown modally and reports Yes to the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
        }
        #endregion

        #region MakwelleTro()
        /// <summary>
        /// Writes one account transfer payment from sourceAccount to targetAccount, flagged for
        /// household use, in the source account's currency and due the next day.
        /// </summary>
        private void MakwelleTro(Account sourceAccount, Account targetAccount, decimal amount)
        {
            // A fresh id for each payment, so every movement gives a separate record.
            Payment payPayment = new Payment(KindOfDB.UserDataDB, DbOpenMode.ReadWrite);
            payPayment.PaymentId = Guid.NewGuid();
            payPayment.PaymentType = (short)Constants.PaymentType.AccountTransfer;
            payPayment.Flag = (int)PaymentFlag.UseInHousehold;
            payPayment.AccountId = sourceAccount.AccountId;
            payPayment.BankAccount = sourceAccount.Number;
            int bcNumber;
            // A clearing value that is not an integer is stored as 0.
            Int32.TryParse(sourceAccount.Bc, out bcNumber);
            payPayment.BankBC = bcNumber;
            payPayment.BenAccount = targetAccount.Number;

            // The beneficiary address is taken from the target account's holder.
            payPayment.SetBeneficiaryAddress(targetAccount.GetHolderAddress());
            payPayment.Currency = sourceAccount.Currency;
            payPayment.Abroad = false;
            payPayment.MandatorId = UserContext.Instance.CurrentMandatorId;
            payPayment.Amount = amount;
            payPayment.DueDate = DateTime.Today.AddDays(1);

            // Payments are saved one at a time, inside btnExecute_Click's loop.
            payPayment.Save();
        }
        #endregion

        #region SetReadOnly()
        /// <summary>
        /// Locks or unlocks both basic amount cells of a row and greys them when locked. Cells are
        /// found by column name, so the designer names must stay UpperBasicAmount and
        /// LowerBasicAmount.
        /// </summary>
        private void SetReadOnly(bool readOnly, DataGridViewRow row)
        {
            row.Cells["UpperBasicAmount"].ReadOnly = readOnly;
            row.Cells["LowerBasicAmount"].ReadOnly = readOnly;

            System.Drawing.Color cellBackColor = System.Drawing.Color.White;

            if (readOnly)
            {
                cellBackColor = System.Drawing.Color.LightGray;
            }

            row.Cells["UpperBasicAmount"].Style.BackColor = cellBackColor;
            row.Cells["LowerBasicAmount"].Style.BackColor = cellBackColor;
        }
        #endregion

        #region dataGridView1_CellLeave()
        /// <summary>
        /// Save settings after changing upper/lower amount.
        /// Load mask for using new values.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void dataGridView1_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;

            // Column 9 is the upper basic amount. Leaving it persists all rows and redraws the
            // computed columns.
            if (e.ColumnIndex == 9)
            {
                this.Update();
                Save();
                resetState = true;
                LoadMask();
                resetState = false;
            }
        }
        #endregion

        #region dataGridView1_CellContentClick()
        /// <summary>
        /// Handle clicking into checkbox "Checked" and "Target account".
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;

            // Header clicks arrive with row index -1.
            if (rowIndex < 0)
            {
                return;
            }

            DataGridViewRow row = this.dataGridView1.Rows[rowIndex];

            // The handler flips the clicked flag itself and writes both values back, rather than
            // reading the new state from the cell.
            if (e.ColumnIndex == 0 || e.ColumnIndex == 1)
            {
                bool isChecked = (bool)row.Cells["CBoxSelected"].Value;
                bool isTargetAccount = (bool)row.Cells["CBoxTargetAccount"].Value;

                if (e.ColumnIndex == 0)
                {
                    isChecked = !isChecked;
                }
                if (e.ColumnIndex == 1)
                {
                    isTargetAccount = !isTargetAccount;
                }

                // Same rule as LoadTable: a target that is not selected has its basic amounts
                // locked, and any other combination unlocks them.
                if (isTargetAccount && !isChecked)
                {
                    SetReadOnly(true, row);
                }
                else
                {
                    SetReadOnly(false, row);
                }

                row.Cells["CBoxSelected"].Value = isChecked;
                row.Cells["CBoxTargetAccount"].Value = isTargetAccount;
            }

            this.Update();
        }
        #endregion

        /// <summary>
        /// Greys every read-only cell from CashPoolingColumn.Checked up to, but not including,
        /// CashPoolingColumn.MaxCol. It only adds grey and never resets a colour.
        /// </summary>
        private void SetReadableFields()
        {
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                for (int colIndex = CashPoolingColumn.Checked; colIndex < CashPoolingColumn.MaxCol; ++colIndex)
                {
                    if (row.Cells[colIndex].ReadOnly)
                    {
                        row.Cells[colIndex].Style.BackColor = System.Drawing.Color.LightGray;
                    }
                }
            }
        }

        #region GetPlannedAmount()
        /// <summary>
        /// For one account, returns planned transactions falling between today and the end of the
        /// current month, minus payments due in that span. For example, two planned occurrences of
        /// +500 and one due payment of 200 give 800.
        /// </summary>
        private decimal GetPlannedAmount(Guid accountId)
        {
            int year = DateTime.Today.Year;
            int month = DateTime.Today.Month;
            DateTime dtEndEsDay = DateTime.Today.AddMonths(1);
            // Last day of the current month: a month ahead, back to the first of that month, then
            // one day earlier.
            DateTime dtEndDateTime = new DateTime(dtEndEsDay.Year, dtEndEsDay.Month, 1).AddDays(-1);
            decimal sum = 0;

            #region Calc plannedPayments until end of current month
            PlannedTransactionCollection plannedTransactions = PlannedTransaction.GetCollection(accountId);
            if (plannedTransactions != null)
            {
                foreach (PlannedTransaction plannedTransaction in plannedTransactions)
                {
                    // Next occurrence computed from the period and the first event, starting at
                    // today.
                    DateTime date = PlannedTransaction.CalcNextEvent(plannedTransaction.Periode.Value,
                                                                                    plannedTransaction.FirstEvent,
                                                                                    DateTime.Today);

                    // Counts down from 31 and stops below 0, so at most 32 occurrences are added
                    // per planned transaction.
                    int nPeriodCount = 31;
                    while (DateTime.Today <= date && date <= dtEndDateTime && nPeriodCount >= 0)
                    {
                        // Amounts are added with their stored sign.
                        decimal amount = Utilities.GetSafeDecimal(plannedTransaction.Amount);
                        sum += amount;
                        date = PlannedTransaction.CalcNextEvent(plannedTransaction.Periode.Value,
                                                plannedTransaction.FirstEvent, date);
                        nPeriodCount--;
                    }
                }
            }
            #endregion

            #region Calc payments
            PaymentCollection payments = new PaymentCollection(KindOfDB.UserDataDB);

            // Payments of this account due from today up to, but not including, the end-of-month
            // date.
            payments.Query.Where(payments.Query.AccountId.Equal(accountId));
            payments.Query.Where(payments.Query.DueDate.GreaterThanOrEqual(DateTime.Today));
            payments.Query.Where(payments.Query.DueDate.LessThan(dtEndDateTime));
            payments.Query.Load();

            if (payments != null)
            {
                foreach (Payment payment in payments)
                {
                    // decrease sum by planned amount
                    sum -= payment.Amount.Value;
                }
            }
            #endregion
            return sum;
        }
        #endregion

        #region DlgCashPooling_SizeChanged()
        private void DlgCashPooling_SizeChanged(object sender, EventArgs e)
        {
            // Repaints the grid after the dialog is resized.
            dataGridView1.Refresh();
        }
        #endregion

        #region ValidateData()
        /// <summary>
        /// Checks only selected rows: each needs both basic amounts, and the upper amount must not
        /// be below the lower one; equal amounts pass. For example, upper 500 with lower 1000 marks
        /// both cells pink. All offending rows are marked before false is returned.
        /// </summary>
        private bool ValidateData()
        {
            bool isValid = true;
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                if (row.Cells[CashPoolingColumn.Checked].Value != null && (bool)row.Cells[CashPoolingColumn.Checked].Value)
                {
                    double upperBasicAmount = 0;
                    if (row.Cells[CashPoolingColumn.UpperBasicAmount].Value != null)
                    {
                        // Text that does not parse counts as 0.
                        double.TryParse((string)row.Cells[CashPoolingColumn.UpperBasicAmount].Value, out upperBasicAmount);
                    }
                    else
                    {
                        row.Cells[CashPoolingColumn.UpperBasicAmount].Style.BackColor = System.Drawing.Color.LightPink;
                        isValid = false;
                    }

                    double lowerBasicAmount = 0;
                    if (row.Cells[CashPoolingColumn.LowerBasicAmount].Value != null)
                    {
                        double.TryParse((string)row.Cells[CashPoolingColumn.LowerBasicAmount].Value, out lowerBasicAmount);
                    }
                    else
                    {
                        row.Cells[CashPoolingColumn.LowerBasicAmount].Style.BackColor = System.Drawing.Color.LightPink;
                        isValid = false;
                    }
                    if (upperBasicAmount < lowerBasicAmount)
                    {
                        row.Cells[CashPoolingColumn.UpperBasicAmount].Style.BackColor = System.Drawing.Color.LightPink;
                        row.Cells[CashPoolingColumn.LowerBasicAmount].Style.BackColor = System.Drawing.Color.LightPink;
                        isValid = false;
                    }
                }
            }
            return isValid;
        }
        #endregion

        #region ValidateNumber()
        private void ValidateNumber(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;
            // Runs for every changed cell from column 9 on: the basic amounts, the computed
            // columns and the index column.
            if (rowIndex >= 0 && columnIndex > 8)
            {
                if (this.dataGridView1[columnIndex, rowIndex].Value != null)
                {
                    string val = this.dataGridView1[columnIndex, rowIndex].Value.ToString();
                    double db = 0;
                    double.TryParse(val, out db);
                    // Text longer than one character that parses to 0 is treated as invalid and
                    // cleared. "abc" and "00" are cleared, while "0" and a single letter pass and
                    // end up stored as "0".
                    if (val.Length > 1 && db == 0)
                    {
                        this.dataGridView1[columnIndex, rowIndex].Style.BackColor = System.Drawing.Color.LightPink;
                        // Clearing the value raises CellValueChanged again, and the null value
                        // ends that second pass.
                        this.dataGridView1[columnIndex, rowIndex].Value = null;
                    }
                    else
                    {
                        // Restores the background of the row's first cell, undoing an earlier pink
                        // mark.
                        this.dataGridView1[columnIndex, rowIndex].Style.BackColor = this.dataGridView1[0, rowIndex].Style.BackColor;
                        // Stores the parsed number in its canonical string form. For example,
                        // "5,50" is stored as the double's string under the current culture. Only a
                        // changed value is stored: the grid (Mono's) may raise CellValueChanged for an
                        // equal value too, and the second pass must end here.
                        if (!db.ToString().Equals(this.dataGridView1[columnIndex, rowIndex].Value))
                            this.dataGridView1[columnIndex, rowIndex].Value = db.ToString();
                    }
                }
            }
        }
        #endregion

        #region dataGridView1_CellValueChanged()
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Validation runs first, so the button state reflects the value after a bad entry has
            // been cleared.
            ValidateNumber(sender, e);
            HandleSuggestButton();
        }
        #endregion

        #region dataGridView1_Sorted()
        /// <summary>
        /// Nothing to redo after a sort, since rows are found through the index column.
        /// </summary>
        private void dataGridView1_Sorted(object sender, EventArgs e)
        {
        }
        #endregion

        #region dataGridView1_RowHeaderMouseClick()
        private void dataGridView1_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }
        #endregion

        #region Windows Form Designer generated code
#pragma warning disable 1591

        #region Dispose()
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent()
        /// <summary>
        /// The order of Columns.AddRange below fixes the numeric column indexes used throughout: 0
        /// CBoxSelected, 1 CBoxTargetAccount, 2 Account, 3 Description, 4 Bank, 5 Currency, 6
        /// Balance, 7 DispoWithoutPlanning, 8 DispoWithPlanning, 9 UpperBasicAmount, 10
        /// LowerBasicAmount, 11 Delta, 12 AmountPayment, 13 NewDispo, 14 Index.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCashPooling));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnExecute = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnSuggest = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.persistClientWindowState1 = new ZalroRix.Shared.GUI.Classes.PersistClientWindowState();
            this.CBoxSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.CBoxTargetAccount = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Account = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Bank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Currency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Balance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DispoWithoutPlanning = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DispoWithPlanning = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpperBasicAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LowerBasicAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Delta = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AmountPayment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewDispo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();

            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(193)))), ((int)(((byte)(200)))));
            this.customPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.customPanel.Controls.Add(this.dataGridView1);
            resources.ApplyResources(this.customPanel, "customPanel");
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));

            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CBoxSelected,
            this.CBoxTargetAccount,
            this.Account,
            this.Description,
            this.Bank,
            this.Currency,
            this.Balance,
            this.DispoWithoutPlanning,
            this.DispoWithPlanning,
            this.UpperBasicAmount,
            this.LowerBasicAmount,
            this.Delta,
            this.AmountPayment,
            this.NewDispo,
            this.Index});
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.helpProvider.SetShowHelp(this.dataGridView1, ((bool)(resources.GetObject("dataGridView1.ShowHelp"))));
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellLeave);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_RowHeaderMouseClick);
            this.dataGridView1.Sorted += new System.EventHandler(this.dataGridView1_Sorted);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // btnExecute
            // 
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.Name = "btnExecute";
            this.helpProvider.SetShowHelp(this.btnExecute, ((bool)(resources.GetObject("btnExecute.ShowHelp"))));
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnSuggest
            // 
            resources.ApplyResources(this.btnSuggest, "btnSuggest");
            this.btnSuggest.Name = "btnSuggest";
            this.helpProvider.SetShowHelp(this.btnSuggest, ((bool)(resources.GetObject("btnSuggest.ShowHelp"))));
            this.btnSuggest.Click += new System.EventHandler(this.btnSuggest_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSuggest);
            this.panel1.Controls.Add(this.btnExecute);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.helpProvider.SetShowHelp(this.panel1, ((bool)(resources.GetObject("panel1.ShowHelp"))));
            // 
            // persistClientWindowState1
            // 
            this.persistClientWindowState1.Parent = this;
            // 
            // CBoxSelected
            // 
            resources.ApplyResources(this.CBoxSelected, "CBoxSelected");
            this.CBoxSelected.Name = "CBoxSelected";
            // 
            // CBoxTargetAccount
            // 
            resources.ApplyResources(this.CBoxTargetAccount, "CBoxTargetAccount");
            this.CBoxTargetAccount.Name = "CBoxTargetAccount";
            // 
            // Account
            // 
            resources.ApplyResources(this.Account, "Account");
            this.Account.Name = "Account";
            this.Account.ReadOnly = true;
            // 
            // Description
            // 
            resources.ApplyResources(this.Description, "Description");
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            // 
            // Bank
            // 
            resources.ApplyResources(this.Bank, "Bank");
            this.Bank.Name = "Bank";
            this.Bank.ReadOnly = true;
            // 
            // Currency
            // 
            resources.ApplyResources(this.Currency, "Currency");
            this.Currency.Name = "Currency";
            this.Currency.ReadOnly = true;
            // 
            // Balance
            // 
            resources.ApplyResources(this.Balance, "Balance");
            this.Balance.Name = "Balance";
            this.Balance.ReadOnly = true;
            // 
            // DispoWithoutPlanning
            // 
            resources.ApplyResources(this.DispoWithoutPlanning, "DispoWithoutPlanning");
            this.DispoWithoutPlanning.Name = "DispoWithoutPlanning";
            this.DispoWithoutPlanning.ReadOnly = true;
            // 
            // DispoWithPlanning
            // 
            resources.ApplyResources(this.DispoWithPlanning, "DispoWithPlanning");
            this.DispoWithPlanning.Name = "DispoWithPlanning";
            this.DispoWithPlanning.ReadOnly = true;
            // 
            // UpperBasicAmount
            // 
            resources.ApplyResources(this.UpperBasicAmount, "UpperBasicAmount");
            this.UpperBasicAmount.Name = "UpperBasicAmount";
            // LowerBasicAmount
            // 
            resources.ApplyResources(this.LowerBasicAmount, "LowerBasicAmount");
            this.LowerBasicAmount.Name = "LowerBasicAmount";
            // 
            // Delta
            // 
            resources.ApplyResources(this.Delta, "Delta");
            this.Delta.Name = "Delta";
            this.Delta.ReadOnly = true;
            // 
            // AmountPayment
            // 
            resources.ApplyResources(this.AmountPayment, "AmountPayment");
            this.AmountPayment.Name = "AmountPayment";
            this.AmountPayment.ReadOnly = true;
            // 
            // NewDispo
            // 
            resources.ApplyResources(this.NewDispo, "NewDispo");
            this.NewDispo.Name = "NewDispo";
            this.NewDispo.ReadOnly = true;
            // 
            // Index
            // 
            resources.ApplyResources(this.Index, "Index");
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Index.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Index.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DlgCashPooling
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = true;
            this.Name = "DlgCashPooling";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgCashPooling_Load);
            this.SizeChanged += new System.EventHandler(this.DlgCashPooling_SizeChanged);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Variables

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds one row per list item. AllowUserToAddRows is off, so RowCount equals the number of
        /// items.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel1;
        private Shared.GUI.Controls.GlassButton btnSuggest;
        private Shared.GUI.Controls.GlassButton btnExecute;
        private Shared.GUI.Controls.GlassButton btnCancel;
        private Shared.GUI.Controls.GlassButton btnOK;
        private Shared.GUI.Classes.PersistClientWindowState persistClientWindowState1;
        /// <summary>
        /// Looked up by name in SetBehaviour and dataGridView1_CellContentClick, so its Name must
        /// stay CBoxSelected.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn CBoxSelected;
        /// <summary>
        /// Looked up by name in the same places, so its Name must stay CBoxTargetAccount.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn CBoxTargetAccount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Account;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn Bank;
        private System.Windows.Forms.DataGridViewTextBoxColumn Currency;
        private System.Windows.Forms.DataGridViewTextBoxColumn Balance;
        private System.Windows.Forms.DataGridViewTextBoxColumn DispoWithoutPlanning;
        private System.Windows.Forms.DataGridViewTextBoxColumn DispoWithPlanning;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpperBasicAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn LowerBasicAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Delta;
        private System.Windows.Forms.DataGridViewTextBoxColumn AmountPayment;
        private System.Windows.Forms.DataGridViewTextBoxColumn NewDispo;
        /// <summary>
        /// Last column, holding each row's list position for GetRowIndex. It is not sortable, so it
        /// is never itself a sort key.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        


        #endregion

#pragma warning restore 1591
        #endregion
        #endregion
    }
}
