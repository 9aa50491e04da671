using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.PayMaker32Interface;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// During the PayMaker32 migration with several mandators: the user picks for each found
    /// account the mandator it goes to (or none). Accounts whose clearing number or bank is in the
    /// not-supported list are shown but cannot be assigned.
    /// </summary>
    public class DlgPayMaker32Accounts : DlgParent
    {
        private readonly AccountInfo[] accounts;
        private readonly string[] accountMigrationNotSupported;
        private readonly Dictionary<AccountInfo, int> mandatorMap = new Dictionary<AccountInfo, int>();

        private Label lbIntro;
        private DataGridView grid;
        private DataGridViewTextBoxColumn colAccount;
        private DataGridViewTextBoxColumn colBank;
        private DataGridViewTextBoxColumn colOwner;
        private DataGridViewComboBoxColumn colMandator;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgPayMaker32Accounts(Form owner, AccountInfo[] accounts, string[] accountMigrationNotSupported)
        {
            this.accounts = accounts ?? new AccountInfo[0];
            this.accountMigrationNotSupported = accountMigrationNotSupported ?? new string[0];
            Owner = owner;
            InitializeComponent();
            Text = Strings.String171;
        }

        /// <summary>Account -> mandator id, for the accounts a mandator was chosen for.</summary>
        public Dictionary<AccountInfo, int> MandatorMap
        {
            get { return mandatorMap; }
        }

        private void DlgPayMaker32Accounts_Load(object sender, EventArgs e)
        {
            var mandators = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(-1, string.Empty) };
            foreach (Mandator mandator in Mandator.GetAll())
            {
                mandators.Add(new KeyValuePair<int, string>(mandator.MandatorId.GetValueOrDefault(-1), mandator.Name));
            }
            colMandator.DataSource = mandators;
            colMandator.ValueMember = "Key";
            colMandator.DisplayMember = "Value";

            foreach (AccountInfo account in accounts)
            {
                int row = grid.Rows.Add(account.Number + " " + account.Currency, account.BankName + " (" + account.ClearingNbr + ")", account.Owner, -1);
                grid.Rows[row].Tag = account;
                if (IsNotSupported(account))
                {
                    grid.Rows[row].Cells[colMandator.Index].ReadOnly = true;
                    grid.Rows[row].DefaultCellStyle.ForeColor = SystemColors.GrayText;
                }
            }
        }

        private bool IsNotSupported(AccountInfo account)
        {
            return Array.IndexOf(accountMigrationNotSupported, account.ClearingNbr) >= 0 || Array.IndexOf(accountMigrationNotSupported, account.BankName) >= 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            mandatorMap.Clear();
            foreach (DataGridViewRow row in grid.Rows)
            {
                int mandatorId = Convert.ToInt32(row.Cells[colMandator.Index].Value);
                if (mandatorId >= 0 && row.Tag is AccountInfo account && !IsNotSupported(account))
                    mandatorMap.Add(account, mandatorId);
            }
        }

        private void InitializeComponent()
        {
            lbIntro = new Label { Location = new Point(12, 12), Size = new Size(560, 32), Name = "lbIntro",
                Text = "Wählen Sie für jedes Konto den Mandanten, in den es übernommen wird." };
            colAccount = new DataGridViewTextBoxColumn { HeaderText = "Konto", ReadOnly = true, Width = 150 };
            colBank = new DataGridViewTextBoxColumn { HeaderText = "Bank", ReadOnly = true, Width = 150 };
            colOwner = new DataGridViewTextBoxColumn { HeaderText = "Inhaber", ReadOnly = true, Width = 110 };
            colMandator = new DataGridViewComboBoxColumn { HeaderText = "Mandant", Width = 130, DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton };
            grid = new DataGridView { Location = new Point(12, 48), Size = new Size(560, 240), Name = "grid", AllowUserToAddRows = false,
                AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect };
            grid.Columns.AddRange(colAccount, colBank, colOwner, colMandator);
            btnOK = new GlassButton { Location = new Point(416, 312), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            btnOK.Click += btnOK_Click;
            btnCancel = new GlassButton { Location = new Point(497, 312), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(584, 300);
            customPanel.Controls.AddRange(new Control[] { lbIntro, grid });
            ClientSize = new Size(584, 346);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgPayMaker32Accounts";
            Load += DlgPayMaker32Accounts_Load;
            ResumeLayout(false);
        }
    }
}
