using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Shows which conditions of a SEPA payment a payment abroad meets. Unless only for information,
    /// OK confirms that a payment that is not SEPA is sent as an ordinary payment abroad.
    /// </summary>
    public class DlgSepa : DlgParent
    {
        private Label lbIntro;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgSepa(bool sepaIban, bool sepaEur, bool sepaBic, bool sepaSha, bool sepaIns, bool sepaValuta, bool? sepaCountry, bool infoOnly)
        {
            InitializeComponent();
            lbIntro.Text = infoOnly
                ? "Bedingungen für eine SEPA-Zahlung:"
                : "Die Zahlung erfüllt nicht alle Bedingungen einer SEPA-Zahlung und wird als gewöhnliche Auslandzahlung ausgeführt.";
            int y = 60;
            AddCondition("Die Kontonummer des Begünstigten ist eine IBAN", sepaIban, ref y);
            AddCondition("Die Währung ist EUR", sepaEur, ref y);
            AddCondition("Der BIC der Bank des Begünstigten ist angegeben", sepaBic, ref y);
            AddCondition("Die Spesen werden geteilt (SHA)", sepaSha, ref y);
            AddCondition("Keine weiteren Anweisungen an die Bank", sepaIns, ref y);
            AddCondition("Das Ausführungsdatum liegt nicht vor dem nächsten Bankwerktag", sepaValuta, ref y);
            if (sepaCountry.HasValue)
                AddCondition("Das Land der Bank gehört zum SEPA-Raum", sepaCountry.Value, ref y);
            customPanel.Height = y + 8;
            ClientSize = new Size(ClientSize.Width, y + 54);
            btnOK.Top = btnCancel.Top = y + 20;
            btnCancel.Visible = !infoOnly;
            if (infoOnly)
                btnOK.Left = btnCancel.Left;
        }

        private void AddCondition(string text, bool fulfilled, ref int y)
        {
            customPanel.Controls.Add(new Label
            {
                Location = new Point(20, y),
                Size = new Size(380, 20),
                Text = (fulfilled ? "\u2714  " : "\u2718  ") + text,
                ForeColor = fulfilled ? Color.DarkGreen : Color.DarkRed
            });
            y += 24;
        }

        private void InitializeComponent()
        {
            lbIntro = new Label { Location = new Point(12, 12), Size = new Size(390, 40), Name = "lbIntro" };
            btnOK = new GlassButton { Location = new Point(246, 0), Size = new Size(75, 23), Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            btnCancel = new GlassButton { Location = new Point(327, 0), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel };

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(414, 60);
            customPanel.Controls.Add(lbIntro);
            ClientSize = new Size(414, 106);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "SEPA-Zahlung";
            Name = "DlgSepa";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
