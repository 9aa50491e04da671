using System.Drawing;
using System.Windows.Forms;

namespace NorviVo
{
    public class FormAbout1 : Form
    {
        public FormAbout1()
        {
            var label = new Label
            {
                Text = string.Format("NorviVo - EBICS Client\r\nVersion {0}", typeof(FormAbout1).Assembly.GetName().Version),
                Location = new Point(12, 12),
                AutoSize = true
            };
            var buttonOk = new Button { Text = "OK", Location = new Point(197, 58), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { label, buttonOk });
            AcceptButton = CancelButton = buttonOk;
            ClientSize = new Size(284, 93);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
        }
    }
}
