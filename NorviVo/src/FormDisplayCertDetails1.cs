using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorviVo
{
    /// <summary>
    /// Shows the chosen public certificate and lets the user pick the file with its private key
    /// (PKCS#12) and that file's password.
    /// </summary>
    public class FormDisplayCertDetails1 : Form
    {
        internal ClassCertificate1 publicKeyCert;
        public string PrivateKeyFilename = string.Empty;
        public string PrivateKeyFilenamePwd = string.Empty;

        private readonly TextBox textBoxCert = new TextBox();
        private readonly TextBox textBoxPrivateKeyFile = new TextBox();
        private readonly TextBox textBoxPwd = new TextBox();

        public FormDisplayCertDetails1(string cultureInfo)
        {
            if (!string.IsNullOrEmpty(cultureInfo))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture =
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(cultureInfo);
            }
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var labelCert = new Label { Text = Properties.Resources.Zertifikat + ":", Location = new Point(12, 9), AutoSize = true };
            textBoxCert.SetBounds(12, 25, 560, 110);
            textBoxCert.Multiline = true;
            textBoxCert.ReadOnly = true;
            textBoxCert.ScrollBars = ScrollBars.Vertical;
            var labelFile = new Label { Text = "Datei mit privatem Schlüssel:", Location = new Point(12, 145), AutoSize = true };
            textBoxPrivateKeyFile.SetBounds(12, 161, 479, 20);
            var buttonBrowse = new Button { Text = "Browse ...", Location = new Point(497, 159), Size = new Size(75, 23) };
            buttonBrowse.Click += ButtonBrowse_Click;
            var labelPwd = new Label { Text = "Passwort:", Location = new Point(12, 191), AutoSize = true };
            textBoxPwd.SetBounds(12, 207, 479, 20);
            textBoxPwd.UseSystemPasswordChar = true;
            var buttonOk = new Button { Text = "OK", Location = new Point(416, 240), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            buttonOk.Click += ButtonOk_Click;
            var buttonCancel = new Button { Text = Properties.Resources.Abbrechen, Location = new Point(497, 240), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { labelCert, textBoxCert, labelFile, textBoxPrivateKeyFile, buttonBrowse, labelPwd, textBoxPwd, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(584, 275);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Properties.Resources.Zertifikat;
            Load += FormDisplayCertDetails1_Load;
        }

        private void FormDisplayCertDetails1_Load(object sender, EventArgs e)
        {
            if (publicKeyCert == null)
                return;
            textBoxCert.Text = string.Format("Subject: {0}\r\nIssuer: {1}\r\nSerial: {2}\r\nSKI: {3}\r\nFile: {4}",
                publicKeyCert.GetSubjectName(), publicKeyCert.GetIssuerName(), publicKeyCert.GetSerialNumber(),
                publicKeyCert.GetSki(), publicKeyCert.GetFilename());
        }

        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            var fd = new OpenFileDialog { CheckFileExists = true, Filter = "PKCS#12 (*.p12;*.pfx)|*.p12;*.pfx|" + Properties.Resources.AlleDateien + " (*.*)|*.*" };
            if (DialogResult.OK == fd.ShowDialog(this))
                textBoxPrivateKeyFile.Text = fd.FileName;
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            PrivateKeyFilename = textBoxPrivateKeyFile.Text;
            PrivateKeyFilenamePwd = textBoxPwd.Text;
        }
    }
}
