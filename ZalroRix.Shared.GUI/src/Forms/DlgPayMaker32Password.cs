/*
 * Asks the user to retype a known password for a given name and number. The constructor stores the
 * expected password, the Load handler shows the name and number, and the OK click checks the typed
 * text against the stored password. On a match the typed text replaces the stored value and the
 * dialog closes with OK. Otherwise a balloon points at the text box and the dialog stays open.
 * Cancel and Escape close it through the designer-set Cancel button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Controls;
using System.Security.Cryptography;

namespace ZalroRix.Shared.GUI.Forms
{
	/// <summary>
    /// Dialog, der die Passworteingabe für einen Mandanten darstellt
	/// </summary>
	public class DlgPayMaker32Password : DlgParent
	{
		private string name;
		/// <summary>
		/// Holds the expected password until OK succeeds; after that it holds the text exactly as
		/// typed, which the Password property returns.
		/// </summary>
		private string password;
        private int mandNum;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label lblMandant;
        private Label lblNummer;
        private Label label4;
        private TextBox textBox1;
        private GlassButton btnOK;
        private GlassButton btnCancel;
        private PictureBox pictureBox1;

        /// <summary>
        /// Erfragt das eingegebene Passwort
        /// </summary>
        public string Password
        {
            get { return password; }
        }

        public DlgPayMaker32Password(string name, string password, int mandNum)
        {
            InitializeComponent();

            this.name = name;
            this.password = password;
            this.mandNum = mandNum;
        }

        private void DlgPayMaker32Password_Load(object sender, EventArgs e)
        {
            lblMandant.Text = name;
            lblNummer.Text = mandNum.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string passf = textBox1.Text;

            // The comparison ignores case by upper-casing both sides; for example stored "abc" and
            // typed "AbC" both become "ABC" and match.
            if (passf.ToUpper() == password.ToUpper())
            {
                password = passf;
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // On a mismatch the dialog stays open so the user can try again.
                ShowBalloonMessage(Strings.String91, textBox1);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPayMaker32Password));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblMandant = new System.Windows.Forms.Label();
            this.lblNummer = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.AccessibleDescription = null;
            this.customPanel.AccessibleName = null;
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.customPanel.BackgroundImage = null;
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.textBox1);
            this.customPanel.Controls.Add(this.label4);
            this.customPanel.Controls.Add(this.label3);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.lblMandant);
            this.customPanel.Controls.Add(this.label2);
            this.customPanel.Controls.Add(this.lblNummer);
            this.customPanel.Font = null;
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // lblMandant
            // 
            this.lblMandant.AccessibleDescription = null;
            this.lblMandant.AccessibleName = null;
            resources.ApplyResources(this.lblMandant, "lblMandant");
            this.lblMandant.Font = null;
            this.lblMandant.Name = "lblMandant";
            // 
            // lblNummer
            // 
            this.lblNummer.AccessibleDescription = null;
            this.lblNummer.AccessibleName = null;
            resources.ApplyResources(this.lblNummer, "lblNummer");
            this.lblNummer.Font = null;
            this.lblNummer.Name = "lblNummer";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // textBox1
            // 
            this.textBox1.AccessibleDescription = null;
            this.textBox1.AccessibleName = null;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BackgroundImage = null;
            this.textBox1.Font = null;
            this.textBox1.Name = "textBox1";
            this.textBox1.UseSystemPasswordChar = true;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.Image = Images.paymakerbox_p1;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // DlgPayMaker32Password
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = null;
            this.Icon = null;
            this.Name = "DlgPayMaker32Password";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgPayMaker32Password_Load);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
