using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// An imported account matches an existing one: shows both side by side and asks whether the
    /// existing account is replaced (Yes) or kept (No).
    /// </summary>
    public class DlgReplaceAccount : DlgParent
    {
        private Label lbQuestion;
        private Label lbImported;
        private Label lbExisting;
        private GlassButton btnYes;
        private GlassButton btnNo;

        public DlgReplaceAccount(string number, string bc, string description, string currency,
                                 string addr1, string addr2, string addr3, string addr4,
                                 string existingNumber, string existingBc, string existingDescription, string existingCurrency,
                                 string existingAddr1, string existingAddr2, string existingAddr3, string existingAddr4)
        {
            InitializeComponent();
            lbImported.Text = Describe("Importiertes Konto", number, bc, description, currency, addr1, addr2, addr3, addr4);
            lbExisting.Text = Describe("Vorhandenes Konto", existingNumber, existingBc, existingDescription, existingCurrency,
                                       existingAddr1, existingAddr2, existingAddr3, existingAddr4);
        }

        private static string Describe(string title, string number, string bc, string description, string currency, params string[] address)
        {
            return string.Join(Environment.NewLine, title, string.Empty, number + " (" + bc + ")", description, currency, string.Empty,
                               string.Join(Environment.NewLine, Array.FindAll(address, a => !string.IsNullOrEmpty(a))));
        }

        private void InitializeComponent()
        {
            lbQuestion = new Label { Location = new Point(12, 12), Size = new Size(430, 32), Name = "lbQuestion",
                Text = "Das Konto ist bereits vorhanden. Soll es durch das importierte Konto ersetzt werden?" };
            lbImported = new Label { Location = new Point(12, 52), Size = new Size(210, 170), Name = "lbImported" };
            lbExisting = new Label { Location = new Point(232, 52), Size = new Size(210, 170), Name = "lbExisting" };
            btnYes = new GlassButton { Location = new Point(286, 244), Size = new Size(75, 23), Name = "btnYes", Text = "Ja", DialogResult = DialogResult.Yes };
            btnNo = new GlassButton { Location = new Point(367, 244), Size = new Size(75, 23), Name = "btnNo", Text = "Nein", DialogResult = DialogResult.No };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(454, 232);
            customPanel.Controls.AddRange(new Control[] { lbQuestion, lbImported, lbExisting });
            ClientSize = new Size(454, 278);
            Controls.Add(btnYes);
            Controls.Add(btnNo);
            AcceptButton = btnYes;
            CancelButton = btnNo;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgReplaceAccount";
            ResumeLayout(false);
        }
    }
}
