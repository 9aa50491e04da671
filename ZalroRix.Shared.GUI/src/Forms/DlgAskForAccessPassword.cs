/*
 * Asks for a password for the given path and, on OK, exposes the trimmed entry through Password.
 * The path label gets path-style ellipsis on top of its middle ellipsis, so long paths stay
 * readable. Both buttons clear VetoClosing first, then set it back to true on the paths that do
 * not produce a result: empty input, or a declined cancel confirmation. When constructed with
 * showError, an error balloon appears once, the first time the form is shown.
 */
using ZalroRix.Shared.GUI.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Forms
{
    public class DlgAskForAccessPassword : DlgParent
    {
        private string password;
        private readonly string path;
        private bool showError;
        private IContainer components;
        private Label label3;
        private TextBox textBox1;
        private Label label4;
        private Button button1;
        private Button button2;
        private PictureBox pictureBox1;
        private LabelEllipsis labelEllipsis1;

        public DlgAskForAccessPassword(string path, bool showError)
        {
            this.path = path;
            this.showError = showError;
            this.InitializeComponent();
            // The Path flag is OR-ed onto the Middle value that InitializeComponent assigns, so
            // this line must run after it; done earlier, the designer assignment would overwrite
            // it.
            this.labelEllipsis1.AutoEllipsis |= EllipsisFormat.Path;
        }

        /// <summary>
        /// Stays null until OK is pressed with non-blank text. The text box uppercases input, so
        /// the value is the uppercase entry with outer whitespace removed.
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
        }

        private void DlgAskForAccessPassword_Load(object sender, EventArgs e)
        {
            this.labelEllipsis1.Text = this.path;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.VetoClosing = false;
            // Trimming makes whitespace-only input count as empty, so "   " shows the balloon
            // instead of setting a password.
            if (string.IsNullOrEmpty(this.textBox1.Text.Trim()))
            {
                base.ShowBalloonMessage(Strings.String169, this.textBox1);
                this.VetoClosing = true;
            }
            else
            {
                this.password = this.textBox1.Text.Trim();
                this.DialogResult = DialogResult.OK;
            }
        }

        private void DlgAskForAccessPassword_Shown(object sender, EventArgs e)
        {
            if (this.showError)
            {
                // Cleared so the balloon shows only on the first Shown event.
                this.showError = false;
                base.ShowBalloonMessage(Strings.String217, this.textBox1);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.VetoClosing = false;
            // The button also carries DialogResult.Cancel from the designer. This handler asks for
            // confirmation and sets Cancel only when the user answers OK.
            if (MessageBox.Show(Strings.String218, this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.VetoClosing = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Label label1;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgAskForAccessPassword));
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.label4 = new Label();
            this.button1 = new Button();
            this.button2 = new Button();
            this.pictureBox1 = new PictureBox();
            this.labelEllipsis1 = new LabelEllipsis();
            label1 = new Label();
            this.customPanel.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            this.customPanel.BackColor = SystemColors.Control;
            this.customPanel.Controls.Add(this.labelEllipsis1);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.label4);
            this.customPanel.Controls.Add(label1);
            this.customPanel.Controls.Add(this.label3);
            this.customPanel.Controls.Add(this.textBox1);
            resources.ApplyResources(this.customPanel, "customPanel");
            resources.ApplyResources(this.helpProvider, "helpProvider");
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.textBox1.CharacterCasing = CharacterCasing.Upper;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.UseSystemPasswordChar = true;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.pictureBox1.Image = Images.key32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.labelEllipsis1.AutoEllipsis = EllipsisFormat.Middle;
            this.labelEllipsis1.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelEllipsis1, "labelEllipsis1");
            this.labelEllipsis1.Name = "labelEllipsis1";
            this.AcceptButton = this.button1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.helpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.Name = "DlgAskForAccessPassword";
            this.helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            this.ShowIcon = false;
            this.Load += new EventHandler(this.DlgAskForAccessPassword_Load);
            this.Shown += new EventHandler(this.DlgAskForAccessPassword_Shown);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.button2, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
