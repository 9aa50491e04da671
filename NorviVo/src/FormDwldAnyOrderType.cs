using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorviVo
{
    /// <summary>
    /// Asks for the EBICS order type of a test download; orderType stays empty on cancel.
    /// </summary>
    public class FormDwldAnyOrderType : Form
    {
        public string orderType = string.Empty;

        private readonly TextBox textBoxOrderType = new TextBox();

        public FormDwldAnyOrderType()
        {
            var label = new Label { Text = "EBICS-Auftragsart (z.B. STA):", Location = new Point(12, 9), AutoSize = true };
            textBoxOrderType.SetBounds(12, 25, 100, 20);
            textBoxOrderType.CharacterCasing = CharacterCasing.Upper;
            textBoxOrderType.MaxLength = 3;
            var buttonOk = new Button { Text = "OK", Location = new Point(116, 58), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            buttonOk.Click += (s, e) => orderType = textBoxOrderType.Text.Trim();
            var buttonCancel = new Button { Text = Properties.Resources.Abbrechen, Location = new Point(197, 58), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, textBoxOrderType, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(284, 93);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Test Download";
        }
    }
}
