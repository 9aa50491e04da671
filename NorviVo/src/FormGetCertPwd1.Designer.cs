using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorviVo
{
    public class FormGetCertPwd1 : Form
    {
        private IContainer components;
        private Label label1;
        private TextBox textBoxFile;
        private Label label2;
        private TextBox textBoxPwd;
        private Button buttonTest;
        private Button buttonCancel;

        public FormGetCertPwd1(String cultureInfo)
        {
            if (!String.IsNullOrEmpty(cultureInfo))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = 
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(cultureInfo);
            }
            InitializeComponent();
        }

        public bool OkPressed;
        public String CertFilename = String.Empty;
        public String Password = String.Empty;
        
        private void ButtonTestClick(object sender, EventArgs e)
        {
            OkPressed = true;
            Password = this.textBoxPwd.Text;
            Close();
        }
        
        private void FormGetCertPwd1_Load(object sender, EventArgs e)
        {
            this.textBoxFile.Text = CertFilename;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormGetCertPwd1));
            this.label1 = new Label();
            this.textBoxFile = new TextBox();
            this.label2 = new Label();
            this.textBoxPwd = new TextBox();
            this.buttonTest = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.textBoxFile, "textBoxFile");
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.ReadOnly = true;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.textBoxPwd, "textBoxPwd");
            this.textBoxPwd.Name = "textBoxPwd";
            resources.ApplyResources(this.buttonTest, "buttonTest");
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new EventHandler(ButtonTestClick);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.buttonTest;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.textBoxPwd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxFile);
            this.Name = "FormGetCertPwd1";
            this.Load += new EventHandler(FormGetCertPwd1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
