using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    /// <summary>
    /// After an import: per account the period, the number of imported statements and how many of
    /// them have a category. "Kategorien zuweisen" opens the category assignment for the chosen
    /// account and period. The table is the import's account table (AccountId, Account, Bc,
    /// DateFrom, DateTo, Count, AssignmentCount).
    /// </summary>
    public class DlgAccountDownloadFeedback : DlgParent
    {
        private readonly DataTable accountTable;
        private Label lbInfo;
        private DataGridView gridAccounts;
        private GlassButton btnAssign;
        private GlassButton btnClose;

        public DlgAccountDownloadFeedback(DataTable accountTable)
        {
            this.accountTable = accountTable;
            InitializeComponent();
            foreach (DataRow row in accountTable.Rows)
            {
                gridAccounts.Rows.Add(
                    SELLAZA.CoreLib.IBANFunc.DisplayFormat(Convert.ToString(row["Account"])),
                    string.Format("{0:d} - {1:d}", row["DateFrom"], row["DateTo"]),
                    row["Count"], row["AssignmentCount"]);
            }
            btnAssign.Enabled = accountTable.Rows.Count > 0;
        }

        private void btnAssign_Click(object sender, EventArgs e)
        {
            if (gridAccounts.CurrentRow == null)
                return;
            int index = gridAccounts.CurrentRow.Index;
            DataRow row = accountTable.Rows[index];
            Guid accountId = (Guid)row["AccountId"];
            DateTime dateFrom = (DateTime)row["DateFrom"];
            DateTime dateTo = (DateTime)row["DateTo"];
            using (var dlg = new DlgAssignCategorySummary(accountId, dateFrom, dateTo))
            {
                dlg.ShowDialog(this);
            }
            gridAccounts.Rows[index].Cells[3].Value = VWAccountTransaction.GetAssignedTransactions(KindOfDB.UserData, accountId, dateFrom, dateTo);
        }

        private void InitializeComponent()
        {
            lbInfo = new Label { Location = new Point(12, 12), Size = new Size(516, 30), Name = "lbInfo",
                Text = "Die Kontoauszüge wurden importiert. Wählen Sie ein Konto, um den neuen Buchungen Kategorien zuzuweisen." };
            gridAccounts = new DataGridView
            {
                Location = new Point(12, 46), Size = new Size(516, 160), Name = "gridAccounts", TabIndex = 0,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false, ReadOnly = true,
                RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
                BackgroundColor = SystemColors.Window, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };
            gridAccounts.Columns.Add("colAccount", "Konto");
            gridAccounts.Columns.Add("colPeriod", "Zeitraum");
            gridAccounts.Columns.Add("colCount", "Buchungen");
            gridAccounts.Columns.Add("colAssigned", "Mit Kategorie");
            gridAccounts.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            gridAccounts.Columns[1].Width = 150;
            gridAccounts.Columns[2].Width = 80;
            gridAccounts.Columns[3].Width = 90;
            gridAccounts.CellDoubleClick += (sender, e) => btnAssign_Click(sender, e);
            btnAssign = new GlassButton { Location = new Point(292, 230), Size = new Size(150, 23), Name = "btnAssign", Text = "Kategorien zuweisen...", TabIndex = 1,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnAssign.Click += btnAssign_Click;
            btnClose = new GlassButton { Location = new Point(448, 230), Size = new Size(80, 23), Name = "btnClose", Text = "Schliessen", DialogResult = DialogResult.Cancel, TabIndex = 2,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(540, 218);
            customPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            customPanel.Controls.AddRange(new Control[] { lbInfo, gridAccounts });
            ClientSize = new Size(540, 264);
            Controls.Add(btnAssign);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import der Kontoauszüge";
            Name = "DlgAccountDownloadFeedback";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
