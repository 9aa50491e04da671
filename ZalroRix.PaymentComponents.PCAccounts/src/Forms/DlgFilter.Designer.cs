namespace ZalroRix.PaymentComponents.PCAccounts.Forms {
	partial class DlgFilter {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgFilter));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chbBooktext = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.chbBetrag = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.tbAmount1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnReset = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.tbBooktext = new System.Windows.Forms.TextBox();
            this.lblVon = new System.Windows.Forms.Label();
            this.lblBis = new System.Windows.Forms.Label();
            this.tbAmount2 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.rbDebit = new System.Windows.Forms.RadioButton();
            this.rbCredit = new System.Windows.Forms.RadioButton();
            this.chbCategory = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.cbCategory = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories();
            this.chbCostCenter = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.cbCostCenter = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCostCenters();
            this.chbComment = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.tbFIBUSearch = new System.Windows.Forms.TextBox();
            this.chbFIBU = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.customPanel.Controls.Add(this.tbFIBUSearch);
            this.customPanel.Controls.Add(this.chbFIBU);
            this.customPanel.Controls.Add(this.cbCostCenter);
            this.customPanel.Controls.Add(this.chbCostCenter);
            this.customPanel.Controls.Add(this.cbCategory);
            this.customPanel.Controls.Add(this.chbCategory);
            this.customPanel.Controls.Add(this.rbCredit);
            this.customPanel.Controls.Add(this.rbDebit);
            this.customPanel.Controls.Add(this.tbAmount2);
            this.customPanel.Controls.Add(this.lblBis);
            this.customPanel.Controls.Add(this.lblVon);
            this.customPanel.Controls.Add(this.tbComment);
            this.customPanel.Controls.Add(this.tbBooktext);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.chbComment);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.chbBooktext);
            this.customPanel.Controls.Add(this.chbBetrag);
            this.customPanel.Controls.Add(this.tbAmount1);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            resources.ApplyResources(this.customPanel, "customPanel");
            resources.ApplyResources(this.helpProvider, "helpProvider");
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // chbBooktext
            // 
            resources.ApplyResources(this.chbBooktext, "chbBooktext");
            this.chbBooktext.Name = "chbBooktext";
            this.helpProvider.SetShowHelp(this.chbBooktext, ((bool)(resources.GetObject("chbBooktext.ShowHelp"))));
            this.chbBooktext.UseVisualStyleBackColor = true;
            this.chbBooktext.CheckedChanged += new System.EventHandler(this.chbBooktext_CheckedChanged);
            // 
            // chbBetrag
            // 
            resources.ApplyResources(this.chbBetrag, "chbBetrag");
            this.chbBetrag.Name = "chbBetrag";
            this.helpProvider.SetShowHelp(this.chbBetrag, ((bool)(resources.GetObject("chbBetrag.ShowHelp"))));
            this.chbBetrag.UseVisualStyleBackColor = true;
            this.chbBetrag.CheckedChanged += new System.EventHandler(this.chbBetrag_CheckedChanged);
            // 
            // tbAmount1
            // 
            this.tbAmount1.AllowNegative = false;
            this.tbAmount1.AnzahlNachkommaStellen = 2;
            this.tbAmount1.Betrag = 0D;
            this.tbAmount1.BetragDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            resources.ApplyResources(this.tbAmount1, "tbAmount1");
            this.tbAmount1.Name = "tbAmount1";
            this.tbAmount1.Tag = "0.00";
            this.helpProvider.SetShowHelp(this.tbAmount1, ((bool)(resources.GetObject("tbAmount1.ShowHelp"))));
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.helpProvider.SetShowHelp(this.btnReset, ((bool)(resources.GetObject("btnReset.ShowHelp"))));
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // tbBooktext
            // 
            resources.ApplyResources(this.tbBooktext, "tbBooktext");
            this.tbBooktext.Name = "tbBooktext";
            this.helpProvider.SetShowHelp(this.tbBooktext, ((bool)(resources.GetObject("tbBooktext.ShowHelp"))));
            // 
            // lblVon
            // 
            resources.ApplyResources(this.lblVon, "lblVon");
            this.lblVon.Name = "lblVon";
            this.helpProvider.SetShowHelp(this.lblVon, ((bool)(resources.GetObject("lblVon.ShowHelp"))));
            // 
            // lblBis
            // 
            resources.ApplyResources(this.lblBis, "lblBis");
            this.lblBis.Name = "lblBis";
            this.helpProvider.SetShowHelp(this.lblBis, ((bool)(resources.GetObject("lblBis.ShowHelp"))));
            // 
            // tbAmount2
            // 
            this.tbAmount2.AllowNegative = false;
            this.tbAmount2.AnzahlNachkommaStellen = 2;
            this.tbAmount2.Betrag = 0D;
            this.tbAmount2.BetragDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            resources.ApplyResources(this.tbAmount2, "tbAmount2");
            this.tbAmount2.Name = "tbAmount2";
            this.tbAmount2.Tag = "0.00";
            this.helpProvider.SetShowHelp(this.tbAmount2, ((bool)(resources.GetObject("tbAmount2.ShowHelp"))));
            // 
            // rbDebit
            // 
            resources.ApplyResources(this.rbDebit, "rbDebit");
            this.rbDebit.Name = "rbDebit";
            this.helpProvider.SetShowHelp(this.rbDebit, ((bool)(resources.GetObject("rbDebit.ShowHelp"))));
            this.rbDebit.TabStop = true;
            this.rbDebit.UseVisualStyleBackColor = true;
            // 
            // rbCredit
            // 
            resources.ApplyResources(this.rbCredit, "rbCredit");
            this.rbCredit.Name = "rbCredit";
            this.helpProvider.SetShowHelp(this.rbCredit, ((bool)(resources.GetObject("rbCredit.ShowHelp"))));
            this.rbCredit.TabStop = true;
            this.rbCredit.UseVisualStyleBackColor = true;
            // 
            // chbCategory
            // 
            resources.ApplyResources(this.chbCategory, "chbCategory");
            this.chbCategory.Name = "chbCategory";
            this.helpProvider.SetShowHelp(this.chbCategory, ((bool)(resources.GetObject("chbCategory.ShowHelp"))));
            this.chbCategory.UseVisualStyleBackColor = true;
            this.chbCategory.CheckedChanged += new System.EventHandler(this.chbCategory_CheckedChanged);
            // 
            // cbCategory
            // 
            resources.ApplyResources(this.cbCategory, "cbCategory");
            this.cbCategory.BackColor = System.Drawing.Color.Transparent;
            this.cbCategory.Name = "cbCategory";
            this.cbCategory.SelectedCategoryId = null;
            this.cbCategory.SelectedCategoryType = ZalroRix.Shared.DAL.DalUserData.VWCategory.CBItemType.CategoryType_Account;
            this.helpProvider.SetShowHelp(this.cbCategory, ((bool)(resources.GetObject("cbCategory.ShowHelp"))));
            // 
            // chbCostCenter
            // 
            resources.ApplyResources(this.chbCostCenter, "chbCostCenter");
            this.chbCostCenter.Name = "chbCostCenter";
            this.helpProvider.SetShowHelp(this.chbCostCenter, ((bool)(resources.GetObject("chbCostCenter.ShowHelp"))));
            this.chbCostCenter.UseVisualStyleBackColor = true;
            this.chbCostCenter.CheckedChanged += new System.EventHandler(this.chbCostCenter_CheckedChanged);
            // 
            // cbCostCenter
            // 
            resources.ApplyResources(this.cbCostCenter, "cbCostCenter");
            this.cbCostCenter.BackColor = System.Drawing.Color.Transparent;
            this.cbCostCenter.Name = "cbCostCenter";
            this.cbCostCenter.SelectedCostCenterID = null;
            this.cbCostCenter.SelectionType = ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCostCenters.SelectType.Assigned;
            this.helpProvider.SetShowHelp(this.cbCostCenter, ((bool)(resources.GetObject("cbCostCenter.ShowHelp"))));
            // 
            // chbComment
            // 
            resources.ApplyResources(this.chbComment, "chbComment");
            this.chbComment.Name = "chbComment";
            this.helpProvider.SetShowHelp(this.chbComment, ((bool)(resources.GetObject("chbComment.ShowHelp"))));
            this.chbComment.UseVisualStyleBackColor = true;
            this.chbComment.CheckedChanged += new System.EventHandler(this.chbComment_CheckedChanged);
            // 
            // tbComment
            // 
            resources.ApplyResources(this.tbComment, "tbComment");
            this.tbComment.Name = "tbComment";
            this.helpProvider.SetShowHelp(this.tbComment, ((bool)(resources.GetObject("tbComment.ShowHelp"))));
            // 
            // tbFIBUSearch
            // 
            resources.ApplyResources(this.tbFIBUSearch, "tbFIBUSearch");
            this.tbFIBUSearch.Name = "tbFIBUSearch";
            this.helpProvider.SetShowHelp(this.tbFIBUSearch, ((bool)(resources.GetObject("tbFIBUSearch.ShowHelp"))));
            // 
            // chbFIBU
            // 
            resources.ApplyResources(this.chbFIBU, "chbFIBU");
            this.chbFIBU.Name = "chbFIBU";
            this.helpProvider.SetShowHelp(this.chbFIBU, ((bool)(resources.GetObject("chbFIBU.ShowHelp"))));
            this.chbFIBU.UseVisualStyleBackColor = true;
            this.chbFIBU.CheckedChanged += new System.EventHandler(this.chbFIBU_CheckedChanged);
            // 
            // DlgFilter
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgFilter";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgFilter_Load);
            this.Shown += new System.EventHandler(this.DlgFilter_Shown);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnReset, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbBooktext;
		private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbBetrag;

		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbAmount1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnReset;

		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbAmount2;

		private System.Windows.Forms.Label lblBis;
		private System.Windows.Forms.Label lblVon;

		private System.Windows.Forms.TextBox tbBooktext;
		private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbCostCenter;
		private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories cbCategory;
		private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbCategory;
		private System.Windows.Forms.RadioButton rbCredit;
		private System.Windows.Forms.RadioButton rbDebit;
		private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCostCenters cbCostCenter;
		private System.Windows.Forms.TextBox tbComment;
		private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbComment;
        private System.Windows.Forms.TextBox tbFIBUSearch;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbFIBU;
    }
}
