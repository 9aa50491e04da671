namespace ZalroRix.PaymentComponents.PCPayments.Forms {
    partial class DlgFilter {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgFilter));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chbDebitAccount = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.cbDebitAccounts = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts();
            this.cbCategories = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories();
            this.chbCategory = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.chbBooktext = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.cbBookingtexts1 = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBBookingtexts();
            this.cbCurrencies = new ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies();
            this.chbBetrag = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.chbCurrency = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.tbAmount = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.chbDateFrom = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.dtDateFrom = new System.Windows.Forms.DateTimePicker();
            this.chbDateTo = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.dtDateTo = new System.Windows.Forms.DateTimePicker();
            this.cbCompareAmount = new System.Windows.Forms.ComboBox();
            this.chbCreditAccount = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.tbAccount = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.chbName = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnReset = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.chbArchivFrom = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.dtArchivFrom = new System.Windows.Forms.DateTimePicker();
            this.dtArchivTo = new System.Windows.Forms.DateTimePicker();
            this.chbArchivTo = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.tbListe = new System.Windows.Forms.TextBox();
            this.chbListe = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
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
            this.customPanel.Controls.Add(this.tbListe);
            this.customPanel.Controls.Add(this.tbName);
            this.customPanel.Controls.Add(this.label1);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.chbName);
            this.customPanel.Controls.Add(this.cbCategories);
            this.customPanel.Controls.Add(this.chbDebitAccount);
            this.customPanel.Controls.Add(this.chbCategory);
            this.customPanel.Controls.Add(this.cbDebitAccounts);
            this.customPanel.Controls.Add(this.tbAccount);
            this.customPanel.Controls.Add(this.chbCreditAccount);
            this.customPanel.Controls.Add(this.chbBooktext);
            this.customPanel.Controls.Add(this.cbCompareAmount);
            this.customPanel.Controls.Add(this.chbArchivTo);
            this.customPanel.Controls.Add(this.chbDateTo);
            this.customPanel.Controls.Add(this.dtArchivTo);
            this.customPanel.Controls.Add(this.dtDateTo);
            this.customPanel.Controls.Add(this.cbBookingtexts1);
            this.customPanel.Controls.Add(this.dtArchivFrom);
            this.customPanel.Controls.Add(this.cbCurrencies);
            this.customPanel.Controls.Add(this.dtDateFrom);
            this.customPanel.Controls.Add(this.chbArchivFrom);
            this.customPanel.Controls.Add(this.chbListe);
            this.customPanel.Controls.Add(this.chbBetrag);
            this.customPanel.Controls.Add(this.chbDateFrom);
            this.customPanel.Controls.Add(this.chbCurrency);
            this.customPanel.Controls.Add(this.tbAmount);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            resources.ApplyResources(this.customPanel, "customPanel");
            // 
            // pictureBox1
            // 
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
            // chbDebitAccount
            // 
            resources.ApplyResources(this.chbDebitAccount, "chbDebitAccount");
            this.chbDebitAccount.Name = "chbDebitAccount";
            this.helpProvider.SetShowHelp(this.chbDebitAccount, ((bool)(resources.GetObject("chbDebitAccount.ShowHelp"))));
            this.chbDebitAccount.UseVisualStyleBackColor = true;
            this.chbDebitAccount.CheckedChanged += new System.EventHandler(this.chbDebitAccount_CheckedChanged);
            // 
            // cbDebitAccounts
            // 
            this.cbDebitAccounts.AddNewAccountMember = true;
            resources.ApplyResources(this.cbDebitAccounts, "cbDebitAccounts");
            this.cbDebitAccounts.BackColor = System.Drawing.Color.Transparent;
            this.cbDebitAccounts.BankClearingNo = null;
            this.cbDebitAccounts.Name = "cbDebitAccounts";
            this.cbDebitAccounts.SelectedAccount = "";
            this.cbDebitAccounts.SelectedAccountId = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cbDebitAccounts.ShowAccountsWithEsrInfo = true;
            this.helpProvider.SetShowHelp(this.cbDebitAccounts, ((bool)(resources.GetObject("cbDebitAccounts.ShowHelp"))));
            this.cbDebitAccounts.ShowTypes = ZalroRix.Shared.Core.DebitAccountType.AllPaymentAccounts;
            // 
            // cbCategories
            // 
            resources.ApplyResources(this.cbCategories, "cbCategories");
            this.cbCategories.BackColor = System.Drawing.Color.Transparent;
            this.cbCategories.Name = "cbCategories";
            this.cbCategories.SelectedCategoryId = null;
            this.cbCategories.SelectedCategoryType = ZalroRix.Shared.DAL.DalUserData.VWCategory.CBItemType.Category;
            this.helpProvider.SetShowHelp(this.cbCategories, ((bool)(resources.GetObject("cbCategories.ShowHelp"))));
            // 
            // chbCategory
            // 
            resources.ApplyResources(this.chbCategory, "chbCategory");
            this.chbCategory.Name = "chbCategory";
            this.helpProvider.SetShowHelp(this.chbCategory, ((bool)(resources.GetObject("chbCategory.ShowHelp"))));
            this.chbCategory.UseVisualStyleBackColor = true;
            this.chbCategory.CheckedChanged += new System.EventHandler(this.chbKategorie_CheckedChanged);
            // 
            // chbBooktext
            // 
            resources.ApplyResources(this.chbBooktext, "chbBooktext");
            this.chbBooktext.Name = "chbBooktext";
            this.helpProvider.SetShowHelp(this.chbBooktext, ((bool)(resources.GetObject("chbBooktext.ShowHelp"))));
            this.chbBooktext.UseVisualStyleBackColor = true;
            this.chbBooktext.CheckedChanged += new System.EventHandler(this.chbBooktext_CheckedChanged);
            // 
            // cbBookingtexts1
            // 
            this.cbBookingtexts1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbBookingtexts1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            resources.ApplyResources(this.cbBookingtexts1, "cbBookingtexts1");
            this.cbBookingtexts1.FormattingEnabled = true;
            this.cbBookingtexts1.Name = "cbBookingtexts1";
            this.helpProvider.SetShowHelp(this.cbBookingtexts1, ((bool)(resources.GetObject("cbBookingtexts1.ShowHelp"))));
            // 
            // cbCurrencies
            // 
            resources.ApplyResources(this.cbCurrencies, "cbCurrencies");
            this.cbCurrencies.BackColor = System.Drawing.Color.Transparent;
            this.cbCurrencies.Name = "cbCurrencies";
            this.helpProvider.SetShowHelp(this.cbCurrencies, ((bool)(resources.GetObject("cbCurrencies.ShowHelp"))));
            // 
            // chbBetrag
            // 
            resources.ApplyResources(this.chbBetrag, "chbBetrag");
            this.chbBetrag.Name = "chbBetrag";
            this.helpProvider.SetShowHelp(this.chbBetrag, ((bool)(resources.GetObject("chbBetrag.ShowHelp"))));
            this.chbBetrag.UseVisualStyleBackColor = true;
            this.chbBetrag.CheckedChanged += new System.EventHandler(this.chbBetrag_CheckedChanged);
            // 
            // chbCurrency
            // 
            resources.ApplyResources(this.chbCurrency, "chbCurrency");
            this.chbCurrency.Name = "chbCurrency";
            this.helpProvider.SetShowHelp(this.chbCurrency, ((bool)(resources.GetObject("chbCurrency.ShowHelp"))));
            this.chbCurrency.UseVisualStyleBackColor = true;
            this.chbCurrency.CheckedChanged += new System.EventHandler(this.chbCurrency_CheckedChanged);
            // 
            // tbAmount
            // 
            this.tbAmount.AllowNegative = false;
            this.tbAmount.AnzahlNachkommaStellen = 2;
            this.tbAmount.Betrag = 0D;
            this.tbAmount.BetragDecimal = new decimal(new int[] { 0, 0, 0, 131072 });
            resources.ApplyResources(this.tbAmount, "tbAmount");
            this.tbAmount.Name = "tbAmount";
            this.helpProvider.SetShowHelp(this.tbAmount, ((bool)(resources.GetObject("tbAmount.ShowHelp"))));
            this.tbAmount.Tag = "0.00";
            // 
            // chbDateFrom
            // 
            resources.ApplyResources(this.chbDateFrom, "chbDateFrom");
            this.chbDateFrom.Name = "chbDateFrom";
            this.helpProvider.SetShowHelp(this.chbDateFrom, ((bool)(resources.GetObject("chbDateFrom.ShowHelp"))));
            this.chbDateFrom.UseVisualStyleBackColor = true;
            this.chbDateFrom.CheckedChanged += new System.EventHandler(this.chbTermin_CheckedChanged);
            // 
            // dtDateFrom
            // 
            resources.ApplyResources(this.dtDateFrom, "dtDateFrom");
            this.dtDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDateFrom.Name = "dtDateFrom";
            this.helpProvider.SetShowHelp(this.dtDateFrom, ((bool)(resources.GetObject("dtDateFrom.ShowHelp"))));
            // 
            // chbDateTo
            // 
            resources.ApplyResources(this.chbDateTo, "chbDateTo");
            this.chbDateTo.Name = "chbDateTo";
            this.helpProvider.SetShowHelp(this.chbDateTo, ((bool)(resources.GetObject("chbDateTo.ShowHelp"))));
            this.chbDateTo.UseVisualStyleBackColor = true;
            this.chbDateTo.CheckedChanged += new System.EventHandler(this.focusedCheckBox1_CheckedChanged);
            // 
            // dtDateTo
            // 
            resources.ApplyResources(this.dtDateTo, "dtDateTo");
            this.dtDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDateTo.Name = "dtDateTo";
            this.helpProvider.SetShowHelp(this.dtDateTo, ((bool)(resources.GetObject("dtDateTo.ShowHelp"))));
            // 
            // cbCompareAmount
            // 
            this.cbCompareAmount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbCompareAmount, "cbCompareAmount");
            this.cbCompareAmount.FormattingEnabled = true;
            this.cbCompareAmount.Items.AddRange(new object[] {
            resources.GetString("cbCompareAmount.Items"),
            resources.GetString("cbCompareAmount.Items1"),
            resources.GetString("cbCompareAmount.Items2"),
            resources.GetString("cbCompareAmount.Items3"),
            resources.GetString("cbCompareAmount.Items4")});
            this.cbCompareAmount.Name = "cbCompareAmount";
            this.helpProvider.SetShowHelp(this.cbCompareAmount, ((bool)(resources.GetObject("cbCompareAmount.ShowHelp"))));
            // 
            // chbCreditAccount
            // 
            resources.ApplyResources(this.chbCreditAccount, "chbCreditAccount");
            this.chbCreditAccount.Name = "chbCreditAccount";
            this.helpProvider.SetShowHelp(this.chbCreditAccount, ((bool)(resources.GetObject("chbCreditAccount.ShowHelp"))));
            this.chbCreditAccount.UseVisualStyleBackColor = true;
            this.chbCreditAccount.CheckedChanged += new System.EventHandler(this.chbCreditAccount_CheckedChanged);
            // 
            // tbAccount
            // 
            this.tbAccount.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbAccount, "tbAccount");
            this.tbAccount.Name = "tbAccount";
            this.helpProvider.SetShowHelp(this.tbAccount, ((bool)(resources.GetObject("tbAccount.ShowHelp"))));
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            this.helpProvider.SetShowHelp(this.tbName, ((bool)(resources.GetObject("tbName.ShowHelp"))));
            // 
            // chbName
            // 
            resources.ApplyResources(this.chbName, "chbName");
            this.chbName.Name = "chbName";
            this.helpProvider.SetShowHelp(this.chbName, ((bool)(resources.GetObject("chbName.ShowHelp"))));
            this.chbName.UseVisualStyleBackColor = true;
            this.chbName.CheckedChanged += new System.EventHandler(this.chbName_CheckedChanged);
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
            // chbArchivFrom
            // 
            resources.ApplyResources(this.chbArchivFrom, "chbArchivFrom");
            this.chbArchivFrom.Name = "chbArchivFrom";
            this.helpProvider.SetShowHelp(this.chbArchivFrom, ((bool)(resources.GetObject("chbArchivFrom.ShowHelp"))));
            this.chbArchivFrom.UseVisualStyleBackColor = true;
            this.chbArchivFrom.CheckedChanged += new System.EventHandler(this.chbArchivFrom_CheckedChanged);
            // 
            // dtArchivFrom
            // 
            resources.ApplyResources(this.dtArchivFrom, "dtArchivFrom");
            this.dtArchivFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtArchivFrom.Name = "dtArchivFrom";
            this.helpProvider.SetShowHelp(this.dtArchivFrom, ((bool)(resources.GetObject("dtArchivFrom.ShowHelp"))));
            // 
            // dtArchivTo
            // 
            resources.ApplyResources(this.dtArchivTo, "dtArchivTo");
            this.dtArchivTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtArchivTo.Name = "dtArchivTo";
            this.helpProvider.SetShowHelp(this.dtArchivTo, ((bool)(resources.GetObject("dtArchivTo.ShowHelp"))));
            // 
            // chbArchivTo
            // 
            resources.ApplyResources(this.chbArchivTo, "chbArchivTo");
            this.chbArchivTo.Name = "chbArchivTo";
            this.helpProvider.SetShowHelp(this.chbArchivTo, ((bool)(resources.GetObject("chbArchivTo.ShowHelp"))));
            this.chbArchivTo.UseVisualStyleBackColor = true;
            this.chbArchivTo.CheckedChanged += new System.EventHandler(this.chbArchivTo_CheckedChanged);
            // 
            // tbListe
            // 
            this.tbListe.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbListe, "tbListe");
            this.tbListe.Name = "tbListe";
            this.helpProvider.SetShowHelp(this.tbListe, ((bool)(resources.GetObject("tbListe.ShowHelp"))));
            // 
            // chbListe
            // 
            resources.ApplyResources(this.chbListe, "chbListe");
            this.chbListe.Name = "chbListe";
            this.helpProvider.SetShowHelp(this.chbListe, ((bool)(resources.GetObject("chbListe.ShowHelp"))));
            this.chbListe.UseVisualStyleBackColor = true;
            this.chbListe.CheckedChanged += new System.EventHandler(this.chbListe_CheckedChanged);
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

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbDebitAccount;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBDebitAccounts cbDebitAccounts;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCategories cbCategories;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbCategory;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbBooktext;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBBookingtexts cbBookingtexts1;
        private ZalroRix.Shared.GUI.Controls.ComboBoxes.CBCurrencies cbCurrencies;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbBetrag;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbCurrency;
        private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbAmount;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbDateFrom;
        private System.Windows.Forms.DateTimePicker dtDateFrom;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbDateTo;
        private System.Windows.Forms.DateTimePicker dtDateTo;
        private System.Windows.Forms.ComboBox cbCompareAmount;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbCreditAccount;
        private System.Windows.Forms.TextBox tbAccount;
        private System.Windows.Forms.TextBox tbName;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbName;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnReset;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbArchivTo;
        private System.Windows.Forms.DateTimePicker dtArchivTo;
        private System.Windows.Forms.DateTimePicker dtArchivFrom;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbArchivFrom;
        private System.Windows.Forms.TextBox tbListe;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbListe;
        private System.Windows.Forms.TextBox tbFIBUSearch;
        private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbFIBU;
    }
}
