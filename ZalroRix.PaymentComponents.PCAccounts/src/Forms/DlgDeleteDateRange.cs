using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    /// <summary>
    /// Deletes the statements of one account booked from a date on, or up to a date, after the
    /// user has confirmed the number of rows. OK means rows were deleted.
    /// </summary>
    public class DlgDeleteDateRange : DlgParent
    {
        private readonly Guid accountId;
        private RadioButton rbAfter;
        private RadioButton rbBefore;
        private DateTimePicker dtpDate;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgDeleteDateRange(Guid accountId)
        {
            this.accountId = accountId;
            InitializeComponent();
            dtpDate.Value = DateTime.Today;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            var dateType = rbAfter.Checked ? AccountTransaction.DeleteDateTypeEnum.StartDate : AccountTransaction.DeleteDateTypeEnum.EndDate;
            DateTime date = dtpDate.Value.Date;
            int count = AccountTransaction.GetStatementCount(dateType, accountId, date);
            if (count == 0)
            {
                MessageBox.Show(this, "Es gibt keine Buchungen in diesem Zeitraum.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show(this, string.Format(Strings.ConfirmDeleteAccountTransactionsBefore, count, date.ToShortDateString()), Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            if (!AccountTransaction.DeleteStatementsByDate(dateType, accountId, date))
            {
                MessageBox.Show(this, UserContext.Instance.LastErrorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            rbAfter = new RadioButton { Location = new Point(12, 12), Size = new Size(320, 20), Name = "rbAfter", Text = Strings.DeleteAccountTransactionsAfter, Checked = true, TabIndex = 0 };
            rbBefore = new RadioButton { Location = new Point(12, 36), Size = new Size(320, 20), Name = "rbBefore", Text = Strings.DeleteAccountTransactionsBefore, TabIndex = 1 };
            dtpDate = new DateTimePicker { Location = new Point(30, 66), Size = new Size(120, 20), Name = "dtpDate", Format = DateTimePickerFormat.Short, TabIndex = 2 };
            btnOK = new GlassButton { Location = new Point(176, 116), Size = new Size(75, 23), Name = "btnOK", Text = "OK", TabIndex = 3 };
            btnOK.Click += btnOK_Click;
            btnCancel = new GlassButton { Location = new Point(257, 116), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, TabIndex = 4 };
            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(344, 104);
            customPanel.Controls.AddRange(new Control[] { rbAfter, rbBefore, dtpDate });
            ClientSize = new Size(344, 150);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Buchungen löschen";
            Name = "DlgDeleteDateRange";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
