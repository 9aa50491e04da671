using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Asks before the pending payments are sent to the bank: how many will be sent.
    /// </summary>
    public class DlgTransferSummary : DlgParent
    {
        private Label lbText;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgTransferSummary(int count)
            : this(count, "1 Zahlung wird an die Bank übermittelt.", "{0} Zahlungen werden an die Bank übermittelt.", "Übermitteln", "Zahlungen übermitteln")
        {
        }

        /// <summary>The same question before another action on the payments (DlgVisaSummary), with its texts.</summary>
        protected DlgTransferSummary(int count, string textOne, string textMany, string action, string title)
        {
            InitializeComponent();
            lbText.Text = count == 1 ? textOne : string.Format(textMany, count);
            btnOK.Text = action;
            Text = title;
        }

        private void InitializeComponent()
        {
            lbText = new Label { Location = new Point(12, 16), Size = new Size(300, 40), Name = "lbText" };
            btnOK = new GlassButton { Location = new Point(156, 80), Size = new Size(75, 23), Name = "btnOK", DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(237, 80), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(324, 68);
            customPanel.Controls.Add(lbText);
            ClientSize = new Size(324, 114);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = GetType().Name;
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
