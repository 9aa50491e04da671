/*
 * Shows the credit-limit account parameters in an editable grid and writes the edited values back.
 * On load, AccountParameters.Load fills the static creditLimitList, and each item becomes one grid
 * row with ten cells in a fixed column order. The rows are then sorted by account name. On OK,
 * creditLimitList is replaced by items rebuilt cell by cell in that same column order, then saved,
 * and the dialog closes. Cancel has no handler and only sets DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.PaymentComponents.PCHousehold.Classes;

namespace ZalroRix.PaymentComponents.PCHousehold.Forms
{
    public class DlgCreditLimits : DlgParent
    {
        private System.ComponentModel.IContainer components = null;
        GlassButton btnOK;
        DataGridView dataGridView1;
        /// <summary>
        /// Matches the position of the Account column, the same index the load sort uses.
        /// </summary>
        private const int COLUMN_INDEX_ACCOUNT = 2;
        private DataGridViewTextBoxColumn AccountParameterId;
        private DataGridViewTextBoxColumn AccountId;
        private DataGridViewTextBoxColumn Account;
        private DataGridViewTextBoxColumn CreditLimit;
        private DataGridViewTextBoxColumn InterestCredit;
        private DataGridViewTextBoxColumn InterestOverdraft;
        private DataGridViewTextBoxColumn Checked;
        private DataGridViewTextBoxColumn IsTargetAccount;
        private DataGridViewTextBoxColumn BasicAmount;
        private DataGridViewTextBoxColumn SuggestedMovementAmount;
        GlassButton btnCancel;

        public DlgCreditLimits()
        {
            InitializeComponent();
        }

        private void DlgCreditLimits_Load(object sender, EventArgs e)
        {
            // Clearing first keeps a repeated Load from appending to earlier rows.
            dataGridView1.Rows.Clear();

            AccountParameters.Load();

            // Because AllowUserToAddRows is false, there is no trailing new-row placeholder, so x
            // is always the index of the row just added.
            int x = 0;
            foreach (AccountParameterItem a in AccountParameters.creditLimitList)
            {
                dataGridView1.Rows.Add();
                // Cell indices follow the column order given to AddRange in InitializeComponent;
                // column 8 (BasicAmount) holds UpperBasicAmount.
                dataGridView1[0, x].Value = a.AccountParameterId; //ID
                dataGridView1[1, x].Value = a.AccountId;
                dataGridView1[2, x].Value = a.Account;
                dataGridView1[3, x].Value = a.CreditLimit;
                dataGridView1[4, x].Value = a.InterestCredit;
                dataGridView1[5, x].Value = a.InterestOverdraft;
                dataGridView1[6, x].Value = a.Checked;
                dataGridView1[7, x].Value = a.IsTargetAccount;
                dataGridView1[8, x].Value = a.UpperBasicAmount;
                dataGridView1[9, x].Value = a.SuggestedMovementAmount;
                x++;
            }

            // Sorting reorders the rows, so OK rebuilds the list in the displayed order rather
            // than the loaded order.
            dataGridView1.Sort(dataGridView1.Columns[2], ListSortDirection.Ascending);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int rowCount = dataGridView1.Rows.Count;
            // A new list replaces the old one, so rows are saved exactly as they stand in the
            // grid.
            AccountParameters.creditLimitList = new List<AccountParameterItem>();
            for (int i = 0; i < rowCount; i++)
            {
                AccountParameterItem item = new AccountParameterItem();
                // The casts rely on each cell still holding the type it was loaded with: a
                // non-null Guid in column 0, a nullable Guid in column 1, and strings in the rest.
                item.AccountParameterId = (Guid)dataGridView1[0, i].Value;
                item.AccountId = (Guid?)dataGridView1[1, i].Value;
                item.Account = (string)dataGridView1[2, i].Value;
                item.CreditLimit = (string)dataGridView1[3, i].Value;
                item.InterestCredit = (string)dataGridView1[4, i].Value;
                item.InterestOverdraft = (string)dataGridView1[5, i].Value;
                item.Checked = (string)dataGridView1[6, i].Value;
                item.IsTargetAccount = (string)dataGridView1[7, i].Value;
                item.UpperBasicAmount = (string)dataGridView1[8, i].Value;
                item.SuggestedMovementAmount = (string)dataGridView1[9, i].Value;

                AccountParameters.creditLimitList.Add(item);
            }

            AccountParameters.save(true);
            this.Close();
        }

        /// <summary>
        /// Releases the designer's component container only when disposing, then lets the base form
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCreditLimits));
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.AccountParameterId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AccountId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Account = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreditLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InterestCredit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InterestOverdraft = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Checked = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsTargetAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BasicAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SuggestedMovementAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(193)))), ((int)(((byte)(200)))));
            this.customPanel.Controls.Add(this.btnOK);
            this.customPanel.Controls.Add(this.btnCancel);
            this.customPanel.Controls.Add(this.dataGridView1);
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AccountParameterId,
            this.AccountId,
            this.Account,
            this.CreditLimit,
            this.InterestCredit,
            this.InterestOverdraft,
            this.Checked,
            this.IsTargetAccount,
            this.BasicAmount,
            this.SuggestedMovementAmount});
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.Name = "dataGridView1";
            // 
            // AccountParameterId
            // 
            resources.ApplyResources(this.AccountParameterId, "AccountParameterId");
            this.AccountParameterId.Name = "AccountParameterId";
            // 
            // AccountId
            // 
            resources.ApplyResources(this.AccountId, "AccountId");
            this.AccountId.Name = "AccountId";
            // 
            // Account
            // 
            resources.ApplyResources(this.Account, "Account");
            this.Account.Name = "Account";
            // 
            // CreditLimit
            // 
            resources.ApplyResources(this.CreditLimit, "CreditLimit");
            this.CreditLimit.Name = "CreditLimit";
            // 
            // InterestCredit
            // 
            resources.ApplyResources(this.InterestCredit, "InterestCredit");
            this.InterestCredit.Name = "InterestCredit";
            // 
            // InterestOverdraft
            // 
            resources.ApplyResources(this.InterestOverdraft, "InterestOverdraft");
            this.InterestOverdraft.Name = "InterestOverdraft";
            // 
            // Checked
            // 
            resources.ApplyResources(this.Checked, "Checked");
            this.Checked.Name = "Checked";
            // 
            // IsTargetAccount
            // 
            resources.ApplyResources(this.IsTargetAccount, "IsTargetAccount");
            this.IsTargetAccount.Name = "IsTargetAccount";
            // 
            // BasicAmount
            // 
            resources.ApplyResources(this.BasicAmount, "BasicAmount");
            this.BasicAmount.Name = "BasicAmount";
            // 
            // SuggestedMovementAmount
            // 
            resources.ApplyResources(this.SuggestedMovementAmount, "SuggestedMovementAmount");
            this.SuggestedMovementAmount.Name = "SuggestedMovementAmount";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // DlgCreditLimits
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgCreditLimits";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgCreditLimits_Load);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
