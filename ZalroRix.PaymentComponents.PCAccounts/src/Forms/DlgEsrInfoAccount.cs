using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    /// <summary>
    /// Lists the ISR participant numbers of a downloaded file that belong to no account and asks
    /// whether the file is imported into the account all the same (OK) or left (Cancel).
    /// </summary>
    public class DlgEsrInfoAccount : DlgParent
    {
        private Label lbMessage;
        private ListBox lbEsrInfo;
        private GlassButton btnOK;
        private GlassButton btnCancel;

        public DlgEsrInfoAccount(List<string> esrInfoList, Guid accountId)
        {
            InitializeComponent();
            lbMessage.Text = string.Format(Strings.BesrIdNotAssigned, Account.GetAccountFromID(accountId, true));
            foreach (string esrInfo in esrInfoList)
            {
                lbEsrInfo.Items.Add(SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(esrInfo));
            }
        }

        private void InitializeComponent()
        {
            lbMessage = new Label { Location = new Point(12, 12), Size = new Size(380, 48), Name = "lbMessage" };
            lbEsrInfo = new ListBox { Location = new Point(12, 66), Size = new Size(380, 108), Name = "lbEsrInfo", TabIndex = 0 };
            btnOK = new GlassButton { Location = new Point(236, 198), Size = new Size(75, 23), Name = "btnOK", Text = "Importieren", DialogResult = DialogResult.OK, TabIndex = 1 };
            btnCancel = new GlassButton { Location = new Point(317, 198), Size = new Size(75, 23), Name = "btnCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, TabIndex = 2 };
            customPanel.SuspendLayout();
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(404, 186);
            customPanel.Controls.AddRange(new Control[] { lbMessage, lbEsrInfo });
            ClientSize = new Size(404, 232);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "ESR-Teilnehmernummern";
            Name = "DlgEsrInfoAccount";
            customPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
