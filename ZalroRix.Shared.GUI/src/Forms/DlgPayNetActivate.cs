using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Asks for the PayNet participant id (PID) and password (twice) for activating the e-bill
    /// link, and sends the activation.
    /// </summary>
    public class DlgPayNetActivate : DlgParent
    {
        protected Label lbIntro;
        private Label lbPid;
        protected TextBox tbPid;
        private Label lbPassword;
        protected TextBox tbPassword;
        protected Label lbPasswordRepeat;
        protected TextBox tbPasswordRepeat;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgPayNetActivate()
        {
            InitializeComponent();
            Text = "PayNet";
        }

        public string Pid { get { return tbPid.Text.Trim(); } }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ClearErrors();
            if (Pid.Length == 0 || !Pid.All(char.IsDigit))
                SetError(Strings.PayNetInvalidPID, tbPid);
            else if (tbPasswordRepeat.Visible && tbPassword.Text != tbPasswordRepeat.Text)
                SetError(Strings.PayNetPwdNotIdentical, tbPasswordRepeat);
            if (!FormIsValid)
                VetoClosing = true;
        }

        /// <summary>
        /// Sends the activation and tells the user the outcome. No PayNet activation service is
        /// reachable from this program, so the request is reported as failed and nothing changes.
        /// </summary>
        public bool SendActivation()
        {
            return Send(Strings.PayNetMessageActivationError);
        }

        protected bool Send(string errorMessage)
        {
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Communication,
                "PayNet: kein Dienst für die Aktivierung erreichbar (PID " + Pid + ").");
            MessageBox.Show(this, errorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        private void InitializeComponent()
        {
            lbIntro = new Label { Location = new Point(12, 12), Size = new Size(330, 32), Name = "lbIntro",
                Text = "Geben Sie Ihre PayNet-Teilnehmernummer (PID) und Ihr Passwort ein." };
            lbPid = new Label { Location = new Point(12, 54), Size = new Size(130, 20), Name = "lbPid", Text = "PID:" };
            tbPid = new TextBox { Location = new Point(150, 52), Size = new Size(190, 20), Name = "tbPid" };
            lbPassword = new Label { Location = new Point(12, 82), Size = new Size(130, 20), Name = "lbPassword", Text = "Passwort:" };
            tbPassword = new TextBox { Location = new Point(150, 80), Size = new Size(190, 20), Name = "tbPassword", UseSystemPasswordChar = true };
            lbPasswordRepeat = new Label { Location = new Point(12, 110), Size = new Size(130, 20), Name = "lbPasswordRepeat", Text = "Passwort bestätigen:" };
            tbPasswordRepeat = new TextBox { Location = new Point(150, 108), Size = new Size(190, 20), Name = "tbPasswordRepeat", UseSystemPasswordChar = true };
            btnOK = new GlassButton { Location = new Point(184, 154), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            btnOK.Click += btnOK_Click;
            btnCancel = new GlassButton { Location = new Point(265, 154), Size = new Size(75, 23), Name = "btnCancel", Text = Strings.Cancel, DialogResult = DialogResult.Cancel };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 142);
            customPanel.Controls.AddRange(new Control[] { lbIntro, lbPid, tbPid, lbPassword, tbPassword, lbPasswordRepeat, tbPasswordRepeat });
            ClientSize = new Size(354, 188);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Name = "DlgPayNetActivate";
            ResumeLayout(false);
        }
    }
}
