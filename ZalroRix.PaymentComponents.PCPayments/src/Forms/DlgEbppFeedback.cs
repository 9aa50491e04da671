using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// The result of an e-bill download: files read, bills imported as payments, credit notes kept as
    /// evidence, bills already there and bills that could not be imported.
    /// </summary>
    public class DlgEbppFeedback : DlgParent
    {
        private GlassButton btnOK;

        public DlgEbppFeedback(int total, int imported, int credit, int doublet, int error)
        {
            InitializeComponent();
            int y = 16;
            AddLine("Gelesene Dateien:", total, ref y);
            AddLine("Importierte Rechnungen:", imported, ref y);
            AddLine("Importierte Gutschriften:", credit, ref y);
            AddLine("Bereits vorhandene Rechnungen:", doublet, ref y);
            AddLine("Nicht importierbare Rechnungen:", error, ref y);
        }

        private void AddLine(string text, int count, ref int y)
        {
            customPanel.Controls.Add(new Label { Location = new Point(16, y), Size = new Size(220, 20), Text = text });
            customPanel.Controls.Add(new Label { Location = new Point(240, y), Size = new Size(60, 20), Text = count.ToString(), TextAlign = ContentAlignment.TopRight });
            y += 24;
        }

        private void InitializeComponent()
        {
            btnOK = new GlassButton { Location = new Point(231, 150), Size = new Size(75, 23), Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(318, 138);
            ClientSize = new Size(318, 184);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "E-Rechnungen";
            Name = "DlgEbppFeedback";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
