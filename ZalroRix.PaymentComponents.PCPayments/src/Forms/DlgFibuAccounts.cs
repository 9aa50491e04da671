using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// The two ledger accounts (debit and credit) a payment of a payment list is booked on.
    /// </summary>
    public class DlgFibuAccounts : DlgParent
    {
        private Label lbSoll;
        private TextBox tbSoll;
        private Label lbHaben;
        private TextBox tbHaben;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgFibuAccounts(string soll, string haben)
        {
            InitializeComponent();
            tbSoll.Text = soll == "0" ? string.Empty : soll;
            tbHaben.Text = haben == "0" ? string.Empty : haben;
        }

        /// <summary>The debit (Soll) account number as entered.</summary>
        public string Soll => tbSoll.Text.Trim();

        /// <summary>The credit (Haben) account number as entered.</summary>
        public string Haben => tbHaben.Text.Trim();

        private void btnOK_Click(object sender, EventArgs e)
        {
            ClearErrors();
            if (Soll.Length > 0 && !int.TryParse(Soll, out _))
                SetError("Bitte geben Sie eine Kontonummer ein.", tbSoll);
            if (Haben.Length > 0 && !int.TryParse(Haben, out _))
                SetError("Bitte geben Sie eine Kontonummer ein.", tbHaben);
            if (FormIsValid)
                DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lbSoll = new Label { Location = new Point(12, 16), Size = new Size(110, 20), Name = "lbSoll", Text = "Konto Soll:" };
            tbSoll = new TextBox { Location = new Point(130, 14), Size = new Size(100, 20), Name = "tbSoll", MaxLength = 9 };
            lbHaben = new Label { Location = new Point(12, 44), Size = new Size(110, 20), Name = "lbHaben", Text = "Konto Haben:" };
            tbHaben = new TextBox { Location = new Point(130, 42), Size = new Size(100, 20), Name = "tbHaben", MaxLength = 9 };
            btnOK = new GlassButton { Location = new Point(84, 88), Size = new Size(75, 23), Name = "btnOK", Text = "OK" };
            btnCancel = new GlassButton { Location = new Point(165, 88), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(252, 76);
            customPanel.Controls.AddRange(new Control[] { lbSoll, tbSoll, lbHaben, tbHaben });
            ClientSize = new Size(252, 122);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Fibu-Konten";
            Name = "DlgFibuAccounts";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
