using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// The further instructions to the bank of a payment abroad (free text, at most 140 characters).
    /// In read-only mode the text is only shown.
    /// </summary>
    public class DlgInstructions : DlgParent
    {
        private Label lbInstructions;
        private TextBox tbInstructions;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgInstructions(string instructions, bool readOnly)
        {
            InitializeComponent();
            tbInstructions.Text = instructions ?? string.Empty;
            tbInstructions.ReadOnly = readOnly;
            btnOK.Enabled = !readOnly;
        }

        public string Instructions => tbInstructions.Text.Trim();

        private void InitializeComponent()
        {
            lbInstructions = new Label { Location = new Point(12, 12), Size = new Size(360, 20), Name = "lbInstructions", Text = "Weitere Anweisungen an die Bank:" };
            tbInstructions = new TextBox { Location = new Point(12, 36), Size = new Size(360, 80), Name = "tbInstructions", Multiline = true, MaxLength = 140, ScrollBars = ScrollBars.Vertical };
            btnOK = new GlassButton { Location = new Point(216, 140), Size = new Size(75, 23), Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(297, 140), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel };

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(384, 128);
            customPanel.Controls.AddRange(new Control[] { lbInstructions, tbInstructions });
            ClientSize = new Size(384, 174);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Weitere Anweisungen";
            Name = "DlgInstructions";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
