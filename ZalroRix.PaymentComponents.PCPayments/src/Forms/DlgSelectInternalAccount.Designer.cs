namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    partial class DlgSelectInternalAccount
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSelectInternalAccount));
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
            this.btnOK.Name = "btnOK";
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // listViewDataSet
            // 
            this.listViewDataSet.AllowColumnReorder = true;
            this.listViewDataSet.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.listViewDataSet, "listViewDataSet");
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
            this.olvColumnNumber.IsEditable = false;
            this.olvColumnNumber.MinimumWidth = 170;
            resources.ApplyResources(this.olvColumnNumber, "olvColumnNumber");
            // 
            // olvColumnBC
            // 
            this.olvColumnBC.AspectName = "Bc";
            this.olvColumnBC.IsEditable = false;
            this.olvColumnBC.IsVisible = false;
            resources.ApplyResources(this.olvColumnBC, "olvColumnBC");
            // 
            // olvColumnBankName
            // 
            this.olvColumnBankName.AspectName = "BankName";
            this.olvColumnBankName.IsEditable = false;
            this.olvColumnBankName.IsVisible = false;
            resources.ApplyResources(this.olvColumnBankName, "olvColumnBankName");
            // 
            // olvColumnType
            // 
            this.olvColumnType.AspectName = "Type";
            this.olvColumnType.IsEditable = false;
            this.olvColumnType.IsVisible = false;
            resources.ApplyResources(this.olvColumnType, "olvColumnType");
            // 
            // olvColumnDescription
            // 
            this.olvColumnDescription.AspectName = "Description";
            resources.ApplyResources(this.olvColumnDescription, "olvColumnDescription");
            this.olvColumnDescription.IsEditable = false;
            this.olvColumnDescription.MinimumWidth = 255;
            // 
            // olvColumnHolderAddr
            // 
            this.olvColumnHolderAddr.AspectName = "HolderAddr1";
            resources.ApplyResources(this.olvColumnHolderAddr, "olvColumnHolderAddr");
            this.olvColumnHolderAddr.IsEditable = false;
            this.olvColumnHolderAddr.MinimumWidth = 152;
            // 
            // olvColumnCurrency
            // 
            this.olvColumnCurrency.AspectName = "Currency";
            this.olvColumnCurrency.IsEditable = false;
            this.olvColumnCurrency.IsVisible = false;
            resources.ApplyResources(this.olvColumnCurrency, "olvColumnCurrency");
            // 
            // olvColumnBalance
            // 
            this.olvColumnBalance.AspectName = "Balance";
            this.olvColumnBalance.IsEditable = false;
            this.olvColumnBalance.IsVisible = false;
            resources.ApplyResources(this.olvColumnBalance, "olvColumnBalance");
            // 
            // olvColumnESRInfo
            // 
            this.olvColumnESRInfo.AspectName = "ESRInfo";
            this.olvColumnESRInfo.IsEditable = false;
            this.olvColumnESRInfo.IsVisible = false;
            resources.ApplyResources(this.olvColumnESRInfo, "olvColumnESRInfo");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // comboBoxSearch
            // 
            resources.ApplyResources(this.comboBoxSearch, "comboBoxSearch");
            this.comboBoxSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.comboBoxSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBoxSearch.FormattingEnabled = true;
            this.comboBoxSearch.Items.AddRange(new object[] {
            resources.GetString("comboBoxSearch.Items")});
            this.comboBoxSearch.Name = "comboBoxSearch";
            this.helpProvider.SetShowHelp(this.comboBoxSearch, ((bool)(resources.GetObject("comboBoxSearch.ShowHelp"))));
            this.comboBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxSearch_KeyDown);
            this.comboBoxSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxSearch_KeyUp);
            // 
            // DlgSelectInternalAccount
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgSelectInternalAccount";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgSelectInternalAccount_Load);
            this.Shown += new System.EventHandler(this.DlgSelectDebitAccount_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxSearch_KeyDown);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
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
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBC;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnType;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnCurrency;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBalance;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnESRInfo;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvColumnBankName;
    }
}
