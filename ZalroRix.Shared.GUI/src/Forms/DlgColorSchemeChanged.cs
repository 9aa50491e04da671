using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Tells the user that the saved colour scheme no longer exists and the default one is used.
    /// </summary>
    public class DlgColorSchemeChanged : DlgParent
    {
        private Label lbMessage;
        private GlassButton btnOK;

        public DlgColorSchemeChanged()
        {
            InitializeComponent();
            Text = UserContext.Instance.ProductTitle;
        }

        private void InitializeComponent()
        {
            lbMessage = new Label { Location = new Point(12, 12), Size = new Size(330, 60), Name = "lbMessage",
                Text = "Das gespeicherte Farbschema ist nicht mehr verfügbar. Es wird das Standard-Farbschema verwendet." };
            btnOK = new GlassButton { Location = new Point(265, 96), Size = new Size(75, 23), Name = "btnOK", Text = Strings.Ok, DialogResult = DialogResult.OK };
            SuspendLayout();
            customPanel.Location = new Point(0, 0);
            customPanel.Size = new Size(354, 84);
            customPanel.Controls.Add(lbMessage);
            ClientSize = new Size(354, 130);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnOK;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "DlgColorSchemeChanged";
            ResumeLayout(false);
        }
    }
}
