/*
 * Shows a modal warning with a picture, a label and a "don't show again" checkbox, stored as a
 * boolean under HIDEKEY in the MsgBoxCheck section of the global user settings. DisplayDialog
 * reads that flag and, when it is missing or false, creates the dialog and shows it modally. The
 * FormClosed handler writes true when the box is ticked. The read and the write must use the same
 * section and key.
 */
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.DAL;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// This uses the same hide mechanism as DlgWarnNetbanking32, with its own key.
    /// </summary>
    public class DlgWarnPayMaker32 : DlgParent
    {
        /// <summary>
        /// Each warning needs its own key here, since sharing one with another dialog would let a
        /// single tick hide both.
        /// </summary>
        private const string HIDEKEY = "WarnPayMaker32";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private Controls.GlassButton pbOK;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox cbHideDlg;

        /// <summary>
        /// The constructor is private, so DisplayDialog is the only way to show this dialog, and it
        /// checks the hide flag first.
        /// </summary>
        private DlgWarnPayMaker32()
        {
            InitializeComponent();
            Icon = ZalroRix.Shared.Core.UserContext.Instance.ProgramIcon;
            // This must follow InitializeComponent, which would otherwise leave the caption from
            // the designer resources.
            cbHideDlg.Text = Strings.String48;
        }

        private void DlgWarnPayMaker32_FormClosed(object sender, FormClosedEventArgs e)
        {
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

            // A missing value counts as not hidden. It returns true only when the dialog was
            // shown, and only after it was closed.
            bool? not_show_again = DalUserData.GlobalSettings.GetProfileBool("MsgBoxCheck", HIDEKEY, false);
            if ((!not_show_again.HasValue) || (!(bool)not_show_again))
            {
                returnValue = true;
            }

            if (returnValue)
            {
                DlgWarnPayMaker32 dlgWarnPayMaker32 = new DlgWarnPayMaker32();
                dlgWarnPayMaker32.ShowDialog();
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
		/// pbOK is AcceptButton and CancelButton, so Enter, Esc and the button all close the dialog
		/// and reach FormClosed.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgWarnPayMaker32));
            this.label1 = new System.Windows.Forms.Label();
            this.pbOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cbHideDlg = new System.Windows.Forms.CheckBox();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.AccessibleDescription = null;
            this.customPanel.AccessibleName = null;
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.BackgroundImage = null;
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Font = null;
            this.helpProvider.SetHelpKeyword(this.customPanel, null);
            this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.customPanel, null);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            //
            // helpProvider
            //
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.helpProvider.SetHelpKeyword(this.label1, null);
            this.helpProvider.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label1, null);
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // pbOK
            // 
            this.pbOK.AccessibleDescription = null;
            this.pbOK.AccessibleName = null;
            resources.ApplyResources(this.pbOK, "pbOK");
            this.pbOK.BackgroundImage = null;
            this.pbOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pbOK.Font = null;
            this.helpProvider.SetHelpKeyword(this.pbOK, null);
            this.helpProvider.SetHelpNavigator(this.pbOK, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pbOK.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.pbOK, null);
            this.pbOK.Name = "pbOK";
            this.helpProvider.SetShowHelp(this.pbOK, ((bool)(resources.GetObject("pbOK.ShowHelp"))));
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.helpProvider.SetHelpKeyword(this.pictureBox1, null);
            this.helpProvider.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.pictureBox1, null);
            this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.warning32;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.pictureBox1.TabStop = false;
            // 
            // cbHideDlg
            // 
            this.cbHideDlg.AccessibleDescription = null;
            this.cbHideDlg.AccessibleName = null;
            resources.ApplyResources(this.cbHideDlg, "cbHideDlg");
            this.cbHideDlg.BackgroundImage = null;
            this.cbHideDlg.Font = null;
            this.helpProvider.SetHelpKeyword(this.cbHideDlg, null);
            this.helpProvider.SetHelpNavigator(this.cbHideDlg, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbHideDlg.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.cbHideDlg, null);
            this.cbHideDlg.Name = "cbHideDlg";
            this.helpProvider.SetShowHelp(this.cbHideDlg, ((bool)(resources.GetObject("cbHideDlg.ShowHelp"))));
            this.cbHideDlg.UseVisualStyleBackColor = true;
            // 
            // DlgWarnPayMaker32
            // 
            this.AcceptButton = this.pbOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.pbOK;
            this.Controls.Add(this.cbHideDlg);
            this.Controls.Add(this.pbOK);
            this.Font = null;
            this.helpProvider.SetHelpKeyword(this, null);
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, null);
            this.Icon = null;
            this.Name = "DlgWarnPayMaker32";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgWarnPayMaker32_FormClosed);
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
