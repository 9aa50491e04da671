
namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    partial class DlgSelectDebitAccount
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSelectDebitAccount));
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.listViewDataSet = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvColumnNumber = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBC = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBankName = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnType = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnDescription = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnHolderAddr = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnCurrency = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnBalance = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvColumnESRInfo = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxSearch = new System.Windows.Forms.ComboBox();
            this.buttonNewAccount = new System.Windows.Forms.Button();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.listViewDataSet);
            this.customPanel.Controls.Add(this.comboBoxSearch);
            this.customPanel.Controls.Add(this.label1);
            this.helpProvider.SetHelpKeyword(this.customPanel, resources.GetString("customPanel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.customPanel, resources.GetString("customPanel.HelpString"));
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.helpProvider.SetHelpKeyword(this.btnOK, resources.GetString("btnOK.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnOK, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnOK.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnOK, resources.GetString("btnOK.HelpString"));
            this.btnOK.ImageKey = Strings.EmptyString;
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider.SetHelpKeyword(this.btnCancel, resources.GetString("btnCancel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnCancel, resources.GetString("btnCancel.HelpString"));
            this.btnCancel.ImageKey = Strings.EmptyString;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // listViewDataSet
            // 
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            this.listViewDataSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnNumber,
            this.olvColumnBC,
            this.olvColumnBankName,
            this.olvColumnType,
            this.olvColumnDescription,
            this.olvColumnHolderAddr,
            this.olvColumnCurrency,
            this.olvColumnBalance,
            this.olvColumnESRInfo});
            this.listViewDataSet.DataSource = null;
            this.listViewDataSet.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataSet.FullRowSelect = true;
            this.listViewDataSet.GridLines = true;
            this.helpProvider.SetHelpKeyword(this.listViewDataSet, resources.GetString("listViewDataSet.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.listViewDataSet, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("listViewDataSet.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.listViewDataSet, resources.GetString("listViewDataSet.HelpString"));
            this.listViewDataSet.HideSelection = false;
            this.listViewDataSet.Name = "listViewDataSet";
            this.listViewDataSet.ShowGroups = false;
            this.helpProvider.SetShowHelp(this.listViewDataSet, ((bool)(resources.GetObject("listViewDataSet.ShowHelp"))));
            this.listViewDataSet.ShowImagesOnSubItems = true;
            this.listViewDataSet.ShowItemCountOnGroups = true;
            this.listViewDataSet.ShowItemToolTips = true;
            this.listViewDataSet.SortGroupItemsByPrimaryColumn = false;
            this.listViewDataSet.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewDataSet.Tag = "DlgSelectDebitAccount";
            this.listViewDataSet.UseCompatibleStateImageBehavior = false;
            this.listViewDataSet.View = System.Windows.Forms.View.Details;
            this.listViewDataSet.SelectedIndexChanged += new System.EventHandler(this.listViewDataSet_SelectedIndexChanged);
            this.listViewDataSet.DoubleClick += new System.EventHandler(this.listViewDataSet_DoubleClick);
            // 
            // olvColumnNumber
            // 
            this.olvColumnNumber.AspectName = "Number";
            resources.ApplyResources(this.olvColumnNumber, "olvColumnNumber");
            this.olvColumnNumber.IsEditable = false;
            this.olvColumnNumber.MinimumWidth = 170;
            // 
            // olvColumnBC
            // 
            this.olvColumnBC.AspectName = "Bc";
            resources.ApplyResources(this.olvColumnBC, "olvColumnBC");
            this.olvColumnBC.IsEditable = false;
            this.olvColumnBC.IsVisible = false;
            // 
            // olvColumnBankName
            // 
            this.olvColumnBankName.AspectName = "BankName";
            resources.ApplyResources(this.olvColumnBankName, "olvColumnBankName");
            this.olvColumnBankName.IsEditable = false;
            this.olvColumnBankName.IsVisible = false;
            // 
            // olvColumnType
            // 
            this.olvColumnType.AspectName = "Type";
            resources.ApplyResources(this.olvColumnType, "olvColumnType");
            this.olvColumnType.IsEditable = false;
            this.olvColumnType.IsVisible = false;
            // 
            // olvColumnDescription
            // 
            this.olvColumnDescription.AspectName = "Description";
            this.olvColumnDescription.GroupTitlePrefix = Notifications.AlvierHint0;
            this.olvColumnDescription.IsEditable = false;
            this.olvColumnDescription.MinimumWidth = 255;
            resources.ApplyResources(this.olvColumnDescription, "olvColumnDescription");
            // 
            // olvColumnHolderAddr
            // 
            this.olvColumnHolderAddr.AspectName = "HolderAddr1";
            this.olvColumnHolderAddr.GroupTitlePrefix = Notifications.AlvierHint0;
            this.olvColumnHolderAddr.IsEditable = false;
            this.olvColumnHolderAddr.MinimumWidth = 152;
            resources.ApplyResources(this.olvColumnHolderAddr, "olvColumnHolderAddr");
            // 
            // olvColumnCurrency
            // 
            this.olvColumnCurrency.AspectName = "Currency";
            resources.ApplyResources(this.olvColumnCurrency, "olvColumnCurrency");
            this.olvColumnCurrency.IsEditable = false;
            this.olvColumnCurrency.IsVisible = false;
            // 
            // olvColumnBalance
            // 
            this.olvColumnBalance.AspectName = "Balance";
            resources.ApplyResources(this.olvColumnBalance, "olvColumnBalance");
            this.olvColumnBalance.IsEditable = false;
            this.olvColumnBalance.IsVisible = false;
            // 
            // olvColumnESRInfo
            // 
            this.olvColumnESRInfo.AspectName = "ESRInfo";
            resources.ApplyResources(this.olvColumnESRInfo, "olvColumnESRInfo");
            this.olvColumnESRInfo.IsEditable = false;
            this.olvColumnESRInfo.IsVisible = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpProvider.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.ImageKey = Notifications.AlvierHint0;
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // comboBoxSearch
            // 
            resources.ApplyResources(this.comboBoxSearch, "comboBoxSearch");
            this.comboBoxSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.comboBoxSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.helpProvider.SetHelpKeyword(this.comboBoxSearch, resources.GetString("comboBoxSearch.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.comboBoxSearch, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBoxSearch.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.comboBoxSearch, resources.GetString("comboBoxSearch.HelpString"));
            this.comboBoxSearch.Items.AddRange(new object[] {
            resources.GetString("comboBoxSearch.Items")});
            this.comboBoxSearch.Name = "comboBoxSearch";
            this.helpProvider.SetShowHelp(this.comboBoxSearch, ((bool)(resources.GetObject("comboBoxSearch.ShowHelp"))));
            this.comboBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxSearch_KeyDown);
            this.comboBoxSearch.TextChanged += new System.EventHandler(this.ComboBoxSearch_TextChanged);
            // 
            // buttonNewAccount
            // 
            resources.ApplyResources(this.buttonNewAccount, "buttonNewAccount");
            this.helpProvider.SetHelpKeyword(this.buttonNewAccount, resources.GetString("buttonNewAccount.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.buttonNewAccount, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonNewAccount.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.buttonNewAccount, resources.GetString("buttonNewAccount.HelpString"));
            this.buttonNewAccount.ImageKey = Strings.EmptyString;
            this.buttonNewAccount.Name = "buttonNewAccount";
            this.helpProvider.SetShowHelp(this.buttonNewAccount, ((bool)(resources.GetObject("buttonNewAccount.ShowHelp"))));
            this.buttonNewAccount.UseVisualStyleBackColor = true;
            this.buttonNewAccount.Click += new System.EventHandler(this.buttonNewAccount_Click);
            // 
            // DlgSelectDebitAccount
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.buttonNewAccount);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Name = "DlgSelectDebitAccount";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgSelectDebitAccount_Load);
            this.Shown += new System.EventHandler(this.DlgSelectDebitAccount_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxSearch_KeyDown);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.buttonNewAccount, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.DataListView listViewDataSet;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnNumber;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnDescription;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnHolderAddr;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxSearch;
        private System.Windows.Forms.Button buttonNewAccount;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBC;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnType;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnCurrency;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBalance;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnESRInfo;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBankName;
    }
}
