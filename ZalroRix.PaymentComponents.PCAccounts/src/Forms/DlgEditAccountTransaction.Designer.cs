namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
    partial class DlgEditAccountTransaction
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgEditAccountTransaction));
            this.label5 = new System.Windows.Forms.Label();
            this.grpCash = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
            this.rbAusgabe = new System.Windows.Forms.RadioButton();
            this.rbEinnahme = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.cbCurrencies1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies();
            this.tbBooktext2 = new System.Windows.Forms.TextBox();
            this.tbBooktext1 = new System.Windows.Forms.TextBox();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.lblAmount = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblBooktext = new System.Windows.Forms.Label();
            this.grouper2 = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
            this.btnSplit = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.cbCostCenters = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCostCenters();
            this.lblCostCenter = new System.Windows.Forms.Label();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.cbCategories = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories();
            this.label12 = new System.Windows.Forms.Label();
            this.lblAmount2 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.grpAccount = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTrxDate = new System.Windows.Forms.Label();
            this.lblTrxBooktext = new System.Windows.Forms.TextBox();
            this.lblTrxCurrency = new System.Windows.Forms.Label();
            this.lblTrxAmount = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.grpCash.SuspendLayout();
            this.grouper2.SuspendLayout();
            this.grpAccount.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // grpCash
            // 
            this.grpCash.BackgroundColor = System.Drawing.Color.FromArgb(189, 193, 200);
            this.grpCash.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.grpCash.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.Vertical;
            this.grpCash.BorderColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.grpCash.BorderThickness = 1F;
            this.grpCash.ClientMode = false;
            this.grpCash.Controls.Add(this.rbAusgabe);
            this.grpCash.Controls.Add(this.rbEinnahme);
            this.grpCash.Controls.Add(this.label1);
            this.grpCash.Controls.Add(this.tbBetrag1);
            this.grpCash.Controls.Add(this.cbCurrencies1);
            this.grpCash.Controls.Add(this.tbBooktext2);
            this.grpCash.Controls.Add(this.tbBooktext1);
            this.grpCash.Controls.Add(this.dtpDate);
            this.grpCash.Controls.Add(this.lblAmount);
            this.grpCash.Controls.Add(this.label7);
            this.grpCash.Controls.Add(this.lblBooktext);
            this.grpCash.Controls.Add(this.label5);
            this.grpCash.CustomGroupBoxColor = System.Drawing.Color.FromArgb(240, 241, 242);
            this.grpCash.GroupImage = null;
            resources.ApplyResources(this.grpCash, "grpCash");
            this.grpCash.Name = "grpCash";
            this.grpCash.PaintGroupBox = true;
            this.grpCash.RoundCorners = 10;
            this.grpCash.ShadowColor = System.Drawing.Color.DarkGray;
            this.grpCash.ShadowControl = false;
            this.grpCash.ShadowThickness = 3;
            // 
            // rbAusgabe
            // 
            resources.ApplyResources(this.rbAusgabe, "rbAusgabe");
            this.rbAusgabe.Name = "rbAusgabe";
            this.rbAusgabe.UseVisualStyleBackColor = true;
            this.rbAusgabe.CheckedChanged += new System.EventHandler(this.OnEinAusChanged);
            // 
            // rbEinnahme
            // 
            resources.ApplyResources(this.rbEinnahme, "rbEinnahme");
            this.rbEinnahme.Name = "rbEinnahme";
            this.rbEinnahme.TabStop = true;
            this.rbEinnahme.UseVisualStyleBackColor = true;
            this.rbEinnahme.CheckedChanged += new System.EventHandler(this.OnEinAusChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbBetrag1
            // 
            this.tbBetrag1.AllowNegative = false;
            this.tbBetrag1.AnzahlNachkommaStellen = 2;
            this.tbBetrag1.Betrag = 0D;
            this.tbBetrag1.BetragDecimal = new decimal(new int[] { 0, 0, 0, 0 });
            resources.ApplyResources(this.tbBetrag1, "tbBetrag1");
            this.tbBetrag1.Name = "tbBetrag1";
            this.tbBetrag1.TextChanged += new System.EventHandler(this.tbBetrag1_TextChanged);
            // 
            // cbCurrencies1
            // 
            resources.ApplyResources(this.cbCurrencies1, "cbCurrencies1");
            this.cbCurrencies1.BackColor = System.Drawing.Color.Transparent;
            this.cbCurrencies1.Name = "cbCurrencies1";
            // 
            // tbBooktext2
            // 
            resources.ApplyResources(this.tbBooktext2, "tbBooktext2");
            this.tbBooktext2.Name = "tbBooktext2";
            // 
            // tbBooktext1
            // 
            resources.ApplyResources(this.tbBooktext1, "tbBooktext1");
            this.tbBooktext1.Name = "tbBooktext1";
            // 
            // dtpDate
            // 
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtpDate, "dtpDate");
            this.dtpDate.Name = "dtpDate";
            // 
            // lblAmount
            // 
            resources.ApplyResources(this.lblAmount, "lblAmount");
            this.lblAmount.Name = "lblAmount";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lblBooktext
            // 
            resources.ApplyResources(this.lblBooktext, "lblBooktext");
            this.lblBooktext.Name = "lblBooktext";
            // 
            // grouper2
            // 
            this.grouper2.BackgroundColor = System.Drawing.Color.FromArgb(189, 193, 200);
            this.grouper2.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.grouper2.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.Vertical;
            this.grouper2.BorderColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.grouper2.BorderThickness = 1F;
            this.grouper2.ClientMode = false;
            this.grouper2.Controls.Add(this.btnSplit);
            this.grouper2.Controls.Add(this.cbCostCenters);
            this.grouper2.Controls.Add(this.lblCostCenter);
            this.grouper2.Controls.Add(this.tbComment);
            this.grouper2.Controls.Add(this.lblComment);
            this.grouper2.Controls.Add(this.cbCategories);
            this.grouper2.Controls.Add(this.label12);
            this.grouper2.Controls.Add(this.lblAmount2);
            this.grouper2.Controls.Add(this.label10);
            this.grouper2.Controls.Add(this.label9);
            this.grouper2.CustomGroupBoxColor = System.Drawing.Color.FromArgb(240, 241, 242);
            this.grouper2.GroupImage = null;
            resources.ApplyResources(this.grouper2, "grouper2");
            this.grouper2.Name = "grouper2";
            this.grouper2.PaintGroupBox = true;
            this.grouper2.RoundCorners = 10;
            this.grouper2.ShadowColor = System.Drawing.Color.DarkGray;
            this.grouper2.ShadowControl = false;
            this.grouper2.ShadowThickness = 3;
            // 
            // btnSplit
            // 
            resources.ApplyResources(this.btnSplit, "btnSplit");
            this.btnSplit.Name = "btnSplit";
            this.btnSplit.Click += new System.EventHandler(this.btnSplit_Click);
            // 
            // cbCostCenters
            // 
            resources.ApplyResources(this.cbCostCenters, "cbCostCenters");
            this.cbCostCenters.BackColor = System.Drawing.Color.Transparent;
            this.cbCostCenters.Name = "cbCostCenters";
            this.cbCostCenters.SelectedCostCenterID = null;
            this.cbCostCenters.SelectionType = ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCostCenters.SelectType.AllAndNone;
            // 
            // lblCostCenter
            // 
            resources.ApplyResources(this.lblCostCenter, "lblCostCenter");
            this.lblCostCenter.Name = "lblCostCenter";
            // 
            // tbComment
            // 
            resources.ApplyResources(this.tbComment, "tbComment");
            this.tbComment.Name = "tbComment";
            // 
            // lblComment
            // 
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.Name = "lblComment";
            // 
            // cbCategories
            // 
            resources.ApplyResources(this.cbCategories, "cbCategories");
            this.cbCategories.BackColor = System.Drawing.Color.Transparent;
            this.cbCategories.Name = "cbCategories";
            this.cbCategories.SelectedCategoryId = null;
            this.cbCategories.SelectedCategoryType = ZalroRix.Shared.DAL.DalUserData.VWCategory.CBItemType.Category;
            this.cbCategories.SelectedCategoryChanged += new ZalroRix.Shared.GUI.Controls.ComboBoxes.SelectedCategoryChangedHandler(this.cbCategories_SelectedCategoryChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // lblAmount2
            // 
            resources.ApplyResources(this.lblAmount2, "lblAmount2");
            this.lblAmount2.BackColor = System.Drawing.Color.Transparent;
            this.lblAmount2.Name = "lblAmount2";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grpAccount
            // 
            this.grpAccount.BackgroundColor = System.Drawing.Color.FromArgb(189, 193, 200);
            this.grpAccount.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.grpAccount.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.Vertical;
            this.grpAccount.BorderColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.grpAccount.BorderThickness = 1F;
            this.grpAccount.ClientMode = false;
            this.grpAccount.Controls.Add(this.panel1);
            this.grpAccount.Controls.Add(this.label8);
            this.grpAccount.Controls.Add(this.label2);
            this.grpAccount.Controls.Add(this.label6);
            this.grpAccount.Controls.Add(this.label3);
            this.grpAccount.CustomGroupBoxColor = System.Drawing.Color.FromArgb(240, 241, 242);
            this.grpAccount.GroupImage = null;
            resources.ApplyResources(this.grpAccount, "grpAccount");
            this.grpAccount.Name = "grpAccount";
            this.grpAccount.PaintGroupBox = true;
            this.grpAccount.RoundCorners = 10;
            this.grpAccount.ShadowColor = System.Drawing.Color.DarkGray;
            this.grpAccount.ShadowControl = false;
            this.grpAccount.ShadowThickness = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblTrxDate);
            this.panel1.Controls.Add(this.lblTrxBooktext);
            this.panel1.Controls.Add(this.lblTrxCurrency);
            this.panel1.Controls.Add(this.lblTrxAmount);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblTrxDate
            // 
            resources.ApplyResources(this.lblTrxDate, "lblTrxDate");
            this.lblTrxDate.BackColor = System.Drawing.Color.White;
            this.lblTrxDate.Name = "lblTrxDate";
            // 
            // lblTrxBooktext
            // 
            resources.ApplyResources(this.lblTrxBooktext, "lblTrxBooktext");
            this.lblTrxBooktext.BackColor = System.Drawing.Color.White;
            this.lblTrxBooktext.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblTrxBooktext.Name = "lblTrxBooktext";
            this.lblTrxBooktext.ReadOnly = true;
            this.helpProvider.SetShowHelp(this.lblTrxBooktext, ((bool)(resources.GetObject("lblTrxBooktext.ShowHelp"))));
            // 
            // lblTrxCurrency
            // 
            resources.ApplyResources(this.lblTrxCurrency, "lblTrxCurrency");
            this.lblTrxCurrency.BackColor = System.Drawing.Color.White;
            this.lblTrxCurrency.Name = "lblTrxCurrency";
            // 
            // lblTrxAmount
            // 
            resources.ApplyResources(this.lblTrxAmount, "lblTrxAmount");
            this.lblTrxAmount.BackColor = System.Drawing.Color.White;
            this.lblTrxAmount.Name = "lblTrxAmount";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // DlgEditAccountTransaction
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grouper2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpAccount);
            this.Controls.Add(this.grpCash);
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgEditAccountTransaction";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgEditCashStatement_Load);
            this.Controls.SetChildIndex(this.grpCash, 0);
            this.Controls.SetChildIndex(this.grpAccount, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.grouper2, 0);
            this.grpCash.ResumeLayout(false);
            this.grpCash.PerformLayout();
            this.grouper2.ResumeLayout(false);
            this.grouper2.PerformLayout();
            this.grpAccount.ResumeLayout(false);
            this.grpAccount.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grpCash;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblBooktext;
        private System.Windows.Forms.Label lblAmount;
        private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grouper2;
        private System.Windows.Forms.Label lblComment;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories cbCategories;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label9;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCostCenters cbCostCenters;
        private System.Windows.Forms.Label lblCostCenter;
        private System.Windows.Forms.TextBox tbComment;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnSplit;
        private System.Windows.Forms.TextBox tbBooktext1;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbBetrag1;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies cbCurrencies1;
        private System.Windows.Forms.Label lblAmount2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RadioButton rbEinnahme;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbAusgabe;
        private System.Windows.Forms.TextBox tbBooktext2;
        private ZalroRix.Shared.GUI.Controls.Grouper.Grouper grpAccount;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblTrxDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblTrxAmount;
        private System.Windows.Forms.Label lblTrxCurrency;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox lblTrxBooktext;
    }
}
