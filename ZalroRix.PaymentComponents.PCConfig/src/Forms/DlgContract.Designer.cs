namespace ZalroRix.PaymentComponents.PCConfig.Forms
{
	partial class DlgContract
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgContract));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.cpanCommon = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.lbContractName = new System.Windows.Forms.Label();
			this.tbContractName = new System.Windows.Forms.TextBox();
			this.lbHelptext = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnHide = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbDescription = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnMore = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.tbContract = new System.Windows.Forms.TextBox();
			this.cbBank = new System.Windows.Forms.ComboBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.cpanUser = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.btnUAllLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.label8 = new System.Windows.Forms.Label();
			this.btnUAllRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.label6 = new System.Windows.Forms.Label();
			this.btnULeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.label7 = new System.Windows.Forms.Label();
			this.btnURight = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbUser2 = new System.Windows.Forms.ListBox();
			this.lbUser1 = new System.Windows.Forms.ListBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.cpanMandator = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
			this.btnMAllLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.label9 = new System.Windows.Forms.Label();
			this.btnMAllRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.label11 = new System.Windows.Forms.Label();
			this.btnMLeft = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbMand1 = new System.Windows.Forms.ListBox();
			this.btnMRight = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbMand2 = new System.Windows.Forms.ListBox();
			this.label10 = new System.Windows.Forms.Label();
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbIso20022 = new System.Windows.Forms.Label();
			this.cbIso20022 = new System.Windows.Forms.ComboBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.cpanCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.cpanUser.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.cpanMandator.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "user.png");
			this.imageList1.Images.SetKeyName(2, "");
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.ImageList = this.imageList1;
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.cpanCommon);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// cpanCommon
			// 
			this.cpanCommon.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.cpanCommon.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanCommon.Controls.Add(this.lbIso20022);
			this.cpanCommon.Controls.Add(this.cbIso20022);
			this.cpanCommon.Controls.Add(this.lbContractName);
			this.cpanCommon.Controls.Add(this.tbContractName);
			this.cpanCommon.Controls.Add(this.lbHelptext);
			this.cpanCommon.Controls.Add(this.label1);
			this.cpanCommon.Controls.Add(this.btnHide);
			this.cpanCommon.Controls.Add(this.lbDescription);
			this.cpanCommon.Controls.Add(this.label2);
			this.cpanCommon.Controls.Add(this.btnMore);
			this.cpanCommon.Controls.Add(this.pictureBox1);
			this.cpanCommon.Controls.Add(this.tbDescription);
			this.cpanCommon.Controls.Add(this.tbContract);
			this.cpanCommon.Controls.Add(this.cbBank);
			this.cpanCommon.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
			resources.ApplyResources(this.cpanCommon, "cpanCommon");
			this.cpanCommon.Name = "cpanCommon";
			// 
			// lbContractName
			// 
			resources.ApplyResources(this.lbContractName, "lbContractName");
			this.lbContractName.Name = "lbContractName";
			this.helpProvider.SetShowHelp(this.lbContractName, ((bool)(resources.GetObject("lbContractName.ShowHelp"))));
			// 
			// tbContractName
			// 
			resources.ApplyResources(this.tbContractName, "tbContractName");
			this.tbContractName.Name = "tbContractName";
			this.helpProvider.SetShowHelp(this.tbContractName, ((bool)(resources.GetObject("tbContractName.ShowHelp"))));
			// 
			// lbHelptext
			// 
			resources.ApplyResources(this.lbHelptext, "lbHelptext");
			this.lbHelptext.Name = "lbHelptext";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnHide
			// 
			resources.ApplyResources(this.btnHide, "btnHide");
			this.btnHide.Name = "btnHide";
			// 
			// lbDescription
			// 
			resources.ApplyResources(this.lbDescription, "lbDescription");
			this.lbDescription.BackColor = System.Drawing.Color.Transparent;
			this.lbDescription.Name = "lbDescription";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "label2";
			// 
			// btnMore
			// 
			resources.ApplyResources(this.btnMore, "btnMore");
			this.btnMore.Name = "btnMore";
			this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ZalroRix.Shared.Core.Images.contract32;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// tbDescription
			// 
			resources.ApplyResources(this.tbDescription, "tbDescription");
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.TextChanged += new System.EventHandler(this.OnContractTextChanged);
			// 
			// tbContract
			// 
			resources.ApplyResources(this.tbContract, "tbContract");
			this.tbContract.Name = "tbContract";
			this.tbContract.TextChanged += new System.EventHandler(this.OnContractTextChanged);
			// 
			// cbBank
			// 
			this.cbBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBank.FormattingEnabled = true;
			resources.ApplyResources(this.cbBank, "cbBank");
			this.cbBank.Name = "cbBank";
			this.cbBank.Sorted = true;
			this.cbBank.SelectedIndexChanged += new System.EventHandler(this.cbBank_SelectedIndexChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.cpanUser);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// cpanUser
			// 
			this.cpanUser.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.cpanUser.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanUser.Controls.Add(this.btnUAllLeft);
			this.cpanUser.Controls.Add(this.label8);
			this.cpanUser.Controls.Add(this.btnUAllRight);
			this.cpanUser.Controls.Add(this.label6);
			this.cpanUser.Controls.Add(this.btnULeft);
			this.cpanUser.Controls.Add(this.label7);
			this.cpanUser.Controls.Add(this.btnURight);
			this.cpanUser.Controls.Add(this.lbUser2);
			this.cpanUser.Controls.Add(this.lbUser1);
			this.cpanUser.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
			resources.ApplyResources(this.cpanUser, "cpanUser");
			this.cpanUser.Name = "cpanUser";
			// 
			// btnUAllLeft
			// 
			resources.ApplyResources(this.btnUAllLeft, "btnUAllLeft");
			this.btnUAllLeft.Name = "btnUAllLeft";
			this.btnUAllLeft.Click += new System.EventHandler(this.btnUAllLeft_Click);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// btnUAllRight
			// 
			resources.ApplyResources(this.btnUAllRight, "btnUAllRight");
			this.btnUAllRight.Name = "btnUAllRight";
			this.btnUAllRight.Click += new System.EventHandler(this.btnUAllRight_Click);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// btnULeft
			// 
			resources.ApplyResources(this.btnULeft, "btnULeft");
			this.btnULeft.Name = "btnULeft";
			this.btnULeft.Click += new System.EventHandler(this.btnULeft_Click);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// btnURight
			// 
			resources.ApplyResources(this.btnURight, "btnURight");
			this.btnURight.Name = "btnURight";
			this.btnURight.Click += new System.EventHandler(this.btnURight_Click);
			// 
			// lbUser2
			// 
			resources.ApplyResources(this.lbUser2, "lbUser2");
			this.lbUser2.FormattingEnabled = true;
			this.lbUser2.Name = "lbUser2";
			this.lbUser2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbUser2.Sorted = true;
			this.lbUser2.DoubleClick += new System.EventHandler(this.btnULeft_Click);
			// 
			// lbUser1
			// 
			resources.ApplyResources(this.lbUser1, "lbUser1");
			this.lbUser1.FormattingEnabled = true;
			this.lbUser1.Name = "lbUser1";
			this.lbUser1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbUser1.Sorted = true;
			this.lbUser1.DoubleClick += new System.EventHandler(this.btnURight_Click);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.cpanMandator);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// cpanMandator
			// 
			this.cpanMandator.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.cpanMandator.BackColor2 = System.Drawing.Color.Transparent;
			this.cpanMandator.Controls.Add(this.btnMAllLeft);
			this.cpanMandator.Controls.Add(this.label9);
			this.cpanMandator.Controls.Add(this.btnMAllRight);
			this.cpanMandator.Controls.Add(this.label11);
			this.cpanMandator.Controls.Add(this.btnMLeft);
			this.cpanMandator.Controls.Add(this.lbMand1);
			this.cpanMandator.Controls.Add(this.btnMRight);
			this.cpanMandator.Controls.Add(this.lbMand2);
			this.cpanMandator.Controls.Add(this.label10);
			this.cpanMandator.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
			resources.ApplyResources(this.cpanMandator, "cpanMandator");
			this.cpanMandator.Name = "cpanMandator";
			// 
			// btnMAllLeft
			// 
			resources.ApplyResources(this.btnMAllLeft, "btnMAllLeft");
			this.btnMAllLeft.Name = "btnMAllLeft";
			this.btnMAllLeft.Click += new System.EventHandler(this.btnMAllLeft_Click);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// btnMAllRight
			// 
			resources.ApplyResources(this.btnMAllRight, "btnMAllRight");
			this.btnMAllRight.Name = "btnMAllRight";
			this.btnMAllRight.Click += new System.EventHandler(this.btnMAllRight_Click);
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// btnMLeft
			// 
			resources.ApplyResources(this.btnMLeft, "btnMLeft");
			this.btnMLeft.Name = "btnMLeft";
			this.btnMLeft.Click += new System.EventHandler(this.btnMLeft_Click);
			// 
			// lbMand1
			// 
			resources.ApplyResources(this.lbMand1, "lbMand1");
			this.lbMand1.FormattingEnabled = true;
			this.lbMand1.Name = "lbMand1";
			this.lbMand1.Sorted = true;
			this.lbMand1.DoubleClick += new System.EventHandler(this.btnMRight_Click);
			// 
			// btnMRight
			// 
			resources.ApplyResources(this.btnMRight, "btnMRight");
			this.btnMRight.Name = "btnMRight";
			this.btnMRight.Click += new System.EventHandler(this.btnMRight_Click);
			// 
			// lbMand2
			// 
			resources.ApplyResources(this.lbMand2, "lbMand2");
			this.lbMand2.FormattingEnabled = true;
			this.lbMand2.Name = "lbMand2";
			this.lbMand2.Sorted = true;
			this.lbMand2.DoubleClick += new System.EventHandler(this.btnMLeft_Click);
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// lbIso20022
			// 
			resources.ApplyResources(this.lbIso20022, "lbIso20022");
			this.lbIso20022.BackColor = System.Drawing.Color.Transparent;
			this.lbIso20022.Name = "lbIso20022";
			this.helpProvider.SetShowHelp(this.lbIso20022, ((bool)(resources.GetObject("lbIso20022.ShowHelp"))));
			// 
			// cbIso20022
			// 
			this.cbIso20022.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbIso20022.FormattingEnabled = true;
			this.cbIso20022.Items.AddRange(new object[] {
            resources.GetString("cbIso20022.Items"),
            resources.GetString("cbIso20022.Items1")});
			resources.ApplyResources(this.cbIso20022, "cbIso20022");
			this.cbIso20022.Name = "cbIso20022";
			this.helpProvider.SetShowHelp(this.cbIso20022, ((bool)(resources.GetObject("cbIso20022.ShowHelp"))));
			this.cbIso20022.Sorted = true;
			// 
			// DlgContract
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tabControl1);
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgContract";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.DlgContract_Load);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.cpanCommon.ResumeLayout(false);
			this.cpanCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.cpanUser.ResumeLayout(false);
			this.cpanUser.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.cpanMandator.ResumeLayout(false);
			this.cpanMandator.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.PictureBox pictureBox1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnHide;
		private System.Windows.Forms.ComboBox cbBank;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbContract;
		private System.Windows.Forms.Label label1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnUAllLeft;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnUAllRight;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnULeft;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnURight;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ListBox lbUser2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ListBox lbUser1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnMAllLeft;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnMAllRight;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnMLeft;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnMRight;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ListBox lbMand2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ListBox lbMand1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnMore;
		private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel cpanCommon;
		private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel cpanUser;
		private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel cpanMandator;
		private System.Windows.Forms.Label lbHelptext;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.Label lbContractName;
		private System.Windows.Forms.TextBox tbContractName;
		private System.Windows.Forms.Label lbIso20022;
		private System.Windows.Forms.ComboBox cbIso20022;
	}
}
