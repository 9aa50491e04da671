using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    /// <summary>
    /// Tells the user, after an account information download, that the account statements the
    /// bank sent as XML (XA) have been imported.
    /// </summary>
    public class DlgKtoXML : DlgParent
    {
        private Label lbMessage;
        private GlassButton btnOK;

        public DlgKtoXML()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lbMessage = new Label { Location = new Point(12, 12), Size = new Size(330, 44), Name = "lbMessage",
                Text = "Die Kontoauszüge im XML-Format (XA) wurden heruntergeladen und importiert." };
            btnOK = new GlassButton { Location = new Point(267, 80), Size = new Size(75, 23), Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, TabIndex = 0 };
            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 68);
            customPanel.Controls.Add(lbMessage);
            ClientSize = new Size(354, 114);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Kontoinformationen";
            Name = "DlgKtoXML";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
