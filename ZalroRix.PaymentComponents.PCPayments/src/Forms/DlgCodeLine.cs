using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.PaymentComponents.PCPayments.Classes;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.SwissQRCode;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    /// <summary>
    /// Reads a payment slip (F8): the code line of an ISR slip, typed or from a reading pen, or the
    /// text of a QR-bill ("SPC..."), or the QR code read from an image or PDF file. After OK either
    /// CodeLine or QRCode holds the slip.
    /// </summary>
    public class DlgCodeLine : DlgParent
    {
        private Label lbCodeLine;
        private TextBox tbCodeLine;
        private GlassButton btnReadQR;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgCodeLine()
        {
            InitializeComponent();
        }

        /// <summary>The verified ISR code line; null for a QR-bill.</summary>
        public CodeLineFunction CodeLine { get; private set; }

        /// <summary>The validated QR-bill; null for an ISR code line.</summary>
        public SwissQRCode QRCode { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ClearErrors();
            CodeLine = null;
            QRCode = null;
            string text = tbCodeLine.Text.Trim();
            if (text.StartsWith("SPC"))
            {
                // Typed or keyed in by a reader, the lines may end in LF alone; the QR-bill separates them by CR LF.
                SwissQRCode qrCode = SwissQRCode.Parse(text.Replace("\r\n", "\n").Replace("\n", "\r\n"));
                List<string> errorList = new List<string>();
                if (qrCode == null)
                {
                    SetError(Strings.QRCode_Fehler, tbCodeLine);
                }
                else if (!qrCode.Validate(errorList))
                {
                    SetError(errorList.Any() ? errorList[0] : Strings.QRCode_Fehler, tbCodeLine);
                }
                else
                {
                    QRCode = qrCode;
                }
            }
            else
            {
                CodeLineFunction codeLine = new CodeLineFunction { CodeLine = text };
                string errorMessage = string.Empty;
                if (codeLine.VerifyCode(ref errorMessage))
                    CodeLine = codeLine;
                else
                    SetError(errorMessage, tbCodeLine);
            }

            if (!FormIsValid)
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.UserAction, "Code line not accepted: " + text);
            else
                DialogResult = DialogResult.OK;
        }

        private void btnReadQR_Click(object sender, EventArgs e)
        {
            using (DlgReadQR dlg = new DlgReadQR())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK && dlg.QRCode != null)
                {
                    CodeLine = null;
                    QRCode = dlg.QRCode;
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void InitializeComponent()
        {
            lbCodeLine = new Label { Location = new Point(12, 12), Size = new Size(460, 20), Name = "lbCodeLine", Text = "Codierzeile des Einzahlungsscheins oder Inhalt des QR-Codes:" };
            tbCodeLine = new TextBox { Location = new Point(12, 36), Size = new Size(460, 60), Name = "tbCodeLine", Multiline = true, ScrollBars = ScrollBars.Vertical, Font = new Font(FontFamily.GenericMonospace, 9f) };
            btnReadQR = new GlassButton { Location = new Point(12, 120), Size = new Size(160, 23), Name = "btnReadQR", Text = "QR-Code aus Datei..." };
            btnOK = new GlassButton { Location = new Point(316, 120), Size = new Size(75, 23), Name = "btnOK", Text = "OK" };
            btnCancel = new GlassButton { Location = new Point(397, 120), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            btnReadQR.Click += btnReadQR_Click;

            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(484, 108);
            customPanel.Controls.AddRange(new Control[] { lbCodeLine, tbCodeLine });
            ClientSize = new Size(484, 154);
            Controls.Add(btnReadQR);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            HandleEnterKey = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Einzahlungsschein erfassen";
            Name = "DlgCodeLine";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
