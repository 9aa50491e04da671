/*
 * Asks what to do about an existing entry with the given name. Replace returns Yes, Add returns
 * No, and Cancel returns Cancel. Enter maps to Add.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
    public class DlgAskForMandatorReplace : DlgParent
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private Label lblMessage;
        private Controls.GlassButton btnReplace;
        private Controls.GlassButton btnAdd;
        private Controls.GlassButton btnCancel;

        public DlgAskForMandatorReplace(string name)
        {
            InitializeComponent();
            // The resource text must hold a {0} placeholder, and it is formatted only after
            // InitializeComponent has loaded it. A stray brace in that text makes string.Format
            // throw.
            this.lblMessage.Text = string.Format(this.lblMessage.Text, name);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgAskForMandatorReplace));
            this.pictureBox1 = new PictureBox();
            this.lblMessage = new Label();
            this.btnReplace = new Controls.GlassButton();
            this.btnAdd = new Controls.GlassButton();
            this.btnCancel = new Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = Color.FromArgb(189, 193, 200);
            this.customPanel.Controls.Add(this.lblMessage);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.helpProvider.SetShowHelp(this.customPanel, (bool)resources.GetObject("customPanel.ShowHelp"));
            resources.ApplyResources(this.helpProvider, "helpProvider");
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider.SetShowHelp(this.pictureBox1, (bool)resources.GetObject("pictureBox1.ShowHelp"));
            this.pictureBox1.TabStop = false;
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            this.helpProvider.SetShowHelp(this.lblMessage, (bool)resources.GetObject("lblMessage.ShowHelp"));
            resources.ApplyResources(this.btnReplace, "btnReplace");
            this.btnReplace.DialogResult = DialogResult.Yes;
            this.btnReplace.Name = "btnReplace";
            this.helpProvider.SetShowHelp(this.btnReplace, (bool)resources.GetObject("btnReplace.ShowHelp"));
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.DialogResult = DialogResult.No;
            this.btnAdd.Name = "btnAdd";
            this.helpProvider.SetShowHelp(this.btnAdd, (bool)resources.GetObject("btnAdd.ShowHelp"));
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, (bool)resources.GetObject("btnCancel.ShowHelp"));
            this.AcceptButton = this.btnAdd;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnReplace);
            this.helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.Name = "DlgAskForMandatorReplace";
            this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            this.ShowIcon = false;
            this.ShowInTaskbar = true;
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnReplace, 0);
            this.Controls.SetChildIndex(this.btnAdd, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.customPanel.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
