using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCQrInvoice.Forms
{
    /// <summary>
    /// Explains the parts of a QR-bill invoice (the info button of the invoice dialog).
    /// </summary>
    public class DlgQrInfoMsgBox : Form
    {
        public DlgQrInfoMsgBox()
        {
            Text = Strings.QrInfoTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowIcon = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 230);
            var text = new Label { Location = new Point(12, 12), Size = new Size(436, 170), Text = Strings.QrInfoText };
            var btnOK = new GlassButton { Location = new Point(368, 194), Size = new Size(80, 26), Text = "OK", DialogResult = DialogResult.OK };
            Controls.Add(text);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnOK;
        }
    }
}
