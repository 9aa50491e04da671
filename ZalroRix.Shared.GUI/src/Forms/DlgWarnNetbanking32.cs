/*
 * Shows a modal warning with a picture, a link label and a "don't show again" checkbox, and keeps
 * that choice as a boolean under the MsgBoxCheck section of the global user settings.
 * DisplayDialog reads the flag stored under HIDEKEY. It opens the dialog only when that flag is
 * missing or false, and it blocks until the dialog closes. FormClosed writes the flag, so the read
 * and the write must use the same section and key. Clicking a link hands the link's data to the
 * system's default handler.
 */
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// This modal warning is shown through DisplayDialog. Once its checkbox is ticked on close, it
    /// is not shown again.
    /// </summary>
    public class DlgWarnNetbanking32 : DlgParent
    {
        /// <summary>
        /// Renaming this key leaves any stored choice unread, so the dialog shows again for users
        /// who had hidden it.
        /// </summary>
        private const string HIDEKEY = "WarnNetbanking32";

        private System.ComponentModel.IContainer components;
        private Controls.GlassButton pbOK;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.CheckBox cbHideDlg;

        public DlgWarnNetbanking32()
        {
            InitializeComponent();
            Icon = ZalroRix.Shared.Core.UserContext.Instance.ProgramIcon;
            // Setting the caption after InitializeComponent overrides the text applied from the
            // designer resources.
            cbHideDlg.Text = Strings.String48;

            string text = linkLabel2.Text;
            GuiUtilities.ActiveLinks(linkLabel2, text);
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = e.Link.LinkData.ToString();
            // Links without data are ignored. The URL is handed to the system's default handler.
            if (!string.IsNullOrEmpty(url))
            {
                System.Diagnostics.Process.Start(url);
            }
        }

        private void DlgWarnNetbanking32_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This only ever sets the flag. Unticking does not clear it, and a hidden dialog
            // offers no chance to untick.
            if (cbHideDlg.Checked)
            {
                DalUserData.GlobalSettings.WriteProfileBool("MsgBoxCheck", HIDEKEY, true);
            }
        }

        /// <summary>
        /// Returns true, if the dlg is displayed by the user.
        /// </summary>
        public static bool DisplayDialog()
        {
            bool returnValue = false;

            // This uses the same MsgBoxCheck section as DlgBrowserMessage. A missing value counts
            // as not hidden. It returns true only when the dialog was shown.
            bool? not_show_again = DalUserData.GlobalSettings.GetProfileBool("MsgBoxCheck", HIDEKEY, false);
            if ((!not_show_again.HasValue) || (!(bool)not_show_again))
            {
                returnValue = true;
            }

            // ShowDialog blocks until the dialog closes, and FormClosed has already stored any
            // tick by the time it returns.
            if (returnValue)
            {
                DlgWarnNetbanking32 dlgWarnNetbanking32 = new DlgWarnNetbanking32();
                dlgWarnNetbanking32.ShowDialog();
            }

            return returnValue;
        }

        #region Vom Windows Form Designer generierter Code

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

		/// <summary>
		/// pbOK is both AcceptButton and CancelButton, so Enter, Esc and the button all close the
		/// dialog through FormClosed.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgWarnNetbanking32));
            this.pbOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.cbHideDlg = new System.Windows.Forms.CheckBox();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.linkLabel2);
            this.customPanel.Controls.Add(this.pictureBox1);
            //
            // helpProvider
            //
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // pbOK
            // 
            resources.ApplyResources(this.pbOK, "pbOK");
            this.pbOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pbOK.Name = "pbOK";
            this.helpProvider.SetShowHelp(this.pbOK, ((bool)(resources.GetObject("pbOK.ShowHelp"))));
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.warning32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.pictureBox1.TabStop = false;
            // 
            // linkLabel2
            // 
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.Name = "linkLabel2";
            this.helpProvider.SetShowHelp(this.linkLabel2, ((bool)(resources.GetObject("linkLabel2.ShowHelp"))));
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
            // 
            // cbHideDlg
            // 
            resources.ApplyResources(this.cbHideDlg, "cbHideDlg");
            this.cbHideDlg.Name = "cbHideDlg";
            this.helpProvider.SetShowHelp(this.cbHideDlg, ((bool)(resources.GetObject("cbHideDlg.ShowHelp"))));
            this.cbHideDlg.UseVisualStyleBackColor = true;
            // 
            // DlgWarnNetbanking32
            // 
            this.AcceptButton = this.pbOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pbOK;
            this.Controls.Add(this.cbHideDlg);
            this.Controls.Add(this.pbOK);
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgWarnNetbanking32";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgWarnNetbanking32_FormClosed);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.pbOK, 0);
            this.Controls.SetChildIndex(this.cbHideDlg, 0);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
