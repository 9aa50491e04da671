namespace ZalroRix.PaymentComponents.PCConfig.Forms
{
    partial class DlgAccountMandator
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAccountMandator));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.glassButtonAssign = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCAllLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCAllRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.label11 = new System.Windows.Forms.Label();
            this.btnCLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbAccount1 = new System.Windows.Forms.ListBox();
            this.btnCRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbAccount2 = new System.Windows.Forms.ListBox();
            this.label10 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ebanking_vertraege.png");
            this.imageList1.Images.SetKeyName(1, "user.png");
            this.imageList1.Images.SetKeyName(2, "mand16.png");
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DisplayMember = "Name";
            this.comboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.ValueMember = "Name";
            this.comboBox1.SelectedValueChanged += new System.EventHandler(this.comboBox1_SelectedValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // glassButtonAssign
            // 
            resources.ApplyResources(this.glassButtonAssign, "glassButtonAssign");
            this.glassButtonAssign.Name = "glassButtonAssign";
            this.helpProvider.SetShowHelp(this.glassButtonAssign, ((bool)(resources.GetObject("glassButtonAssign.ShowHelp"))));
            this.glassButtonAssign.Click += new System.EventHandler(this.glassButtonAssign_Click);
            // 
            // btnCAllLeft
            // 
            resources.ApplyResources(this.btnCAllLeft, "btnCAllLeft");
            this.btnCAllLeft.Name = "btnCAllLeft";
            this.helpProvider.SetShowHelp(this.btnCAllLeft, ((bool)(resources.GetObject("btnCAllLeft.ShowHelp"))));
            this.btnCAllLeft.Click += new System.EventHandler(this.btnCAllLeft_Click);
            // 
            // btnCAllRight
            // 
            resources.ApplyResources(this.btnCAllRight, "btnCAllRight");
            this.btnCAllRight.Name = "btnCAllRight";
            this.helpProvider.SetShowHelp(this.btnCAllRight, ((bool)(resources.GetObject("btnCAllRight.ShowHelp"))));
            this.btnCAllRight.Click += new System.EventHandler(this.btnCAllRight_Click);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            this.helpProvider.SetShowHelp(this.label11, ((bool)(resources.GetObject("label11.ShowHelp"))));
            // 
            // btnCLeft
            // 
            resources.ApplyResources(this.btnCLeft, "btnCLeft");
            this.btnCLeft.Name = "btnCLeft";
            this.helpProvider.SetShowHelp(this.btnCLeft, ((bool)(resources.GetObject("btnCLeft.ShowHelp"))));
            this.btnCLeft.Click += new System.EventHandler(this.btnCLeft_Click);
            // 
            // lbAccount1
            // 
            resources.ApplyResources(this.lbAccount1, "lbAccount1");
            this.lbAccount1.FormattingEnabled = true;
            this.lbAccount1.Name = "lbAccount1";
            this.lbAccount1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.helpProvider.SetShowHelp(this.lbAccount1, ((bool)(resources.GetObject("lbAccount1.ShowHelp"))));
            this.lbAccount1.Sorted = true;
            this.lbAccount1.DoubleClick += new System.EventHandler(this.btnCRight_Click);
            // 
            // btnCRight
            // 
            resources.ApplyResources(this.btnCRight, "btnCRight");
            this.btnCRight.Name = "btnCRight";
            this.helpProvider.SetShowHelp(this.btnCRight, ((bool)(resources.GetObject("btnCRight.ShowHelp"))));
            this.btnCRight.Click += new System.EventHandler(this.btnCRight_Click);
            // 
            // lbAccount2
            // 
            resources.ApplyResources(this.lbAccount2, "lbAccount2");
            this.lbAccount2.FormattingEnabled = true;
            this.lbAccount2.Name = "lbAccount2";
            this.lbAccount2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.helpProvider.SetShowHelp(this.lbAccount2, ((bool)(resources.GetObject("lbAccount2.ShowHelp"))));
            this.lbAccount2.Sorted = true;
            this.lbAccount2.DoubleClick += new System.EventHandler(this.btnCLeft_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            this.helpProvider.SetShowHelp(this.label10, ((bool)(resources.GetObject("label10.ShowHelp"))));
            // 
            // DlgAccountMandator
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCAllLeft);
            this.Controls.Add(this.btnCAllRight);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.btnCLeft);
            this.Controls.Add(this.lbAccount1);
            this.Controls.Add(this.btnCRight);
            this.Controls.Add(this.lbAccount2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.glassButtonAssign);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.btnOk);
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgAccountMandator";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgAccountMandator_Load);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.comboBox1, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.glassButtonAssign, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.lbAccount2, 0);
            this.Controls.SetChildIndex(this.btnCRight, 0);
            this.Controls.SetChildIndex(this.lbAccount1, 0);
            this.Controls.SetChildIndex(this.btnCLeft, 0);
            this.Controls.SetChildIndex(this.label11, 0);
            this.Controls.SetChildIndex(this.btnCAllRight, 0);
            this.Controls.SetChildIndex(this.btnCAllLeft, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label4;
        private ZalroRix.Shared.GUI.Controls.GlassButton glassButtonAssign;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCAllLeft;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCAllRight;
        private System.Windows.Forms.Label label11;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCLeft;
        private System.Windows.Forms.ListBox lbAccount1;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCRight;
        private System.Windows.Forms.ListBox lbAccount2;
        private System.Windows.Forms.Label label10;
    }
}
