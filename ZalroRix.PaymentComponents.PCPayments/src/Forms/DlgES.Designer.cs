namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	partial class DlgES
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddress1;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress plzAddress2;
		private ZalroRix.Shared.GUI.Controls.FocusedRadioButton radioButton2;
		private ZalroRix.Shared.GUI.Controls.FocusedRadioButton radioButton1;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag tbBetrag1;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBMessage tbMessage;
		private System.Windows.Forms.Label lblLInhaber4;
		private System.Windows.Forms.Label lblLInhaber3;
		private System.Windows.Forms.Label lblLInhaber2;
		private System.Windows.Forms.Label lblLInhaber1;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber tbBC;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary tbBankkonto;
		private ZalroRix.Shared.GUI.Controls.TextBoxes.TBPostkonto tbPostkonto;
		private System.Windows.Forms.Button btnPostAddrSearch;
		private System.Windows.Forms.Button btnPostkontoSearch;
		private System.Windows.Forms.Button btnBankAddrSearch;
		private System.Windows.Forms.Button btnBankAccountSearch;
		private System.Windows.Forms.Button btnBCSearch;
		private ZalroRix.Shared.GUI.Controls.FocusedCheckBox chbSalaer;
		private System.Windows.Forms.Label lblCodeLine;
        private System.Windows.Forms.Label labelAccount;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgES));
            ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
            ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress2 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
            this.tbMessage = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBMessage();
            this.lblLInhaber4 = new System.Windows.Forms.Label();
            this.lblLInhaber3 = new System.Windows.Forms.Label();
            this.lblLInhaber2 = new System.Windows.Forms.Label();
            this.lblLInhaber1 = new System.Windows.Forms.Label();
            this.tbBankkonto = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBDictionary();
            this.btnPostAddrSearch = new System.Windows.Forms.Button();
            this.btnPostkontoSearch = new System.Windows.Forms.Button();
            this.btnBankAddrSearch = new System.Windows.Forms.Button();
            this.btnBankAccountSearch = new System.Windows.Forms.Button();
            this.btnBCSearch = new System.Windows.Forms.Button();
            this.tbPostkonto = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBPostkonto();
            this.tbBC = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber();
            this.radioButton2 = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
            this.radioButton1 = new ZalroRix.Shared.GUI.Controls.FocusedRadioButton();
            this.tbBetrag1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetrag();
            this.plzAddress2 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
            this.plzAddress1 = new ZalroRix.Shared.GUI.Controls.TextBoxes.TBAddress(true);
            this.chbSalaer = new ZalroRix.Shared.GUI.Controls.FocusedCheckBox();
            this.lblCodeLine = new System.Windows.Forms.Label();
            this.labelAccount = new System.Windows.Forms.Label();
            this.panelES.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHtml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).BeginInit();
            this.panelHeader.SuspendLayout();
            this.panelEbpp.SuspendLayout();
            this.panelCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbXml)).BeginInit();
            this.SuspendLayout();
            // 
            // dtDueDate
            // 
            this.helpProvider.SetShowHelp(this.dtDueDate, ((bool)(resources.GetObject("dtDueDate.ShowHelp"))));
            // 
            // lblTermin
            // 
            this.helpProvider.SetShowHelp(this.lblTermin, ((bool)(resources.GetObject("lblTermin.ShowHelp"))));
            // 
            // label4
            // 
            this.helpProvider.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // label3
            // 
            this.helpProvider.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // panelES
            // 
            resources.ApplyResources(this.panelES, "panelES");
            this.panelES.Controls.Add(this.labelAccount);
            this.panelES.Controls.Add(this.lblCodeLine);
            this.panelES.Controls.Add(this.btnBankAccountSearch);
            this.panelES.Controls.Add(this.btnBCSearch);
            this.panelES.Controls.Add(this.btnBankAddrSearch);
            this.panelES.Controls.Add(this.btnPostkontoSearch);
            this.panelES.Controls.Add(this.btnPostAddrSearch);
            this.panelES.Controls.Add(this.chbSalaer);
            this.panelES.Controls.Add(this.tbPostkonto);
            this.panelES.Controls.Add(this.tbBC);
            this.panelES.Controls.Add(this.tbBankkonto);
            this.panelES.Controls.Add(this.lblLInhaber4);
            this.panelES.Controls.Add(this.lblLInhaber3);
            this.panelES.Controls.Add(this.tbMessage);
            this.panelES.Controls.Add(this.lblLInhaber2);
            this.panelES.Controls.Add(this.lblLInhaber1);
            this.panelES.Controls.Add(this.radioButton2);
            this.panelES.Controls.Add(this.radioButton1);
            this.panelES.Controls.Add(this.tbBetrag1);
            this.panelES.Controls.Add(this.plzAddress2);
            this.panelES.Controls.Add(this.plzAddress1);
            this.helpProvider.SetShowHelp(this.panelES, ((bool)(resources.GetObject("panelES.ShowHelp"))));
            this.panelES.Controls.SetChildIndex(this.btnIso2, 0);
            this.panelES.Controls.SetChildIndex(this.btnIso1, 0);
            this.panelES.Controls.SetChildIndex(this.plzAddress1, 0);
            this.panelES.Controls.SetChildIndex(this.plzAddress2, 0);
            this.panelES.Controls.SetChildIndex(this.tbBetrag1, 0);
            this.panelES.Controls.SetChildIndex(this.radioButton1, 0);
            this.panelES.Controls.SetChildIndex(this.radioButton2, 0);
            this.panelES.Controls.SetChildIndex(this.lblLInhaber1, 0);
            this.panelES.Controls.SetChildIndex(this.lblLInhaber2, 0);
            this.panelES.Controls.SetChildIndex(this.tbMessage, 0);
            this.panelES.Controls.SetChildIndex(this.lblLInhaber3, 0);
            this.panelES.Controls.SetChildIndex(this.lblLInhaber4, 0);
            this.panelES.Controls.SetChildIndex(this.tbBankkonto, 0);
            this.panelES.Controls.SetChildIndex(this.tbBC, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastInhaber, 0);
            this.panelES.Controls.SetChildIndex(this.tbPostkonto, 0);
            this.panelES.Controls.SetChildIndex(this.lblLastBezeichnung, 0);
            this.panelES.Controls.SetChildIndex(this.chbSalaer, 0);
            this.panelES.Controls.SetChildIndex(this.btnPostAddrSearch, 0);
            this.panelES.Controls.SetChildIndex(this.btnPostkontoSearch, 0);
            this.panelES.Controls.SetChildIndex(this.btnBankAddrSearch, 0);
            this.panelES.Controls.SetChildIndex(this.btnBCSearch, 0);
            this.panelES.Controls.SetChildIndex(this.btnBankAccountSearch, 0);
            this.panelES.Controls.SetChildIndex(this.lblCodeLine, 0);
            this.panelES.Controls.SetChildIndex(this.labelAccount, 0);
            // 
            // cbBookingtexts1
            // 
            this.helpProvider.SetShowHelp(this.cbBookingtexts1, ((bool)(resources.GetObject("cbBookingtexts1.ShowHelp"))));
            // 
            // btnOK
            // 
            this.helpProvider.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.helpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // cbDebitAccounts1
            // 
            this.helpProvider.SetShowHelp(this.cbDebitAccounts1, ((bool)(resources.GetObject("cbDebitAccounts1.ShowHelp"))));
            this.cbDebitAccounts1.ShowTypes = ZalroRix.Shared.Core.DebitAccountType.EsrAccount;
            this.cbDebitAccounts1.AccountSelectionChanged += new ZalroRix.Shared.GUI.Controls.ComboBoxes.AccountSelectionChangedHandler(this.cbDebitAccounts1_AccountSelectionChanged);
            // 
            // lblLastInhaber
            // 
            resources.ApplyResources(this.lblLastInhaber, "lblLastInhaber");
            this.helpProvider.SetShowHelp(this.lblLastInhaber, ((bool)(resources.GetObject("lblLastInhaber.ShowHelp"))));
            // 
            // lblLastBezeichnung
            // 
            resources.ApplyResources(this.lblLastBezeichnung, "lblLastBezeichnung");
            this.helpProvider.SetShowHelp(this.lblLastBezeichnung, ((bool)(resources.GetObject("lblLastBezeichnung.ShowHelp"))));
            // 
            // btnFibu
            // 
            this.helpProvider.SetShowHelp(this.btnFibu, ((bool)(resources.GetObject("btnFibu.ShowHelp"))));
            this.btnFibu.Click += new System.EventHandler(this.btnFibu_Click);
            // 
            // chbFibu
            // 
            this.chbFibu.Checked = false;
            this.chbFibu.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.helpProvider.SetShowHelp(this.chbFibu, ((bool)(resources.GetObject("chbFibu.ShowHelp"))));
            // 
            // llblLocal
            // 
            this.helpProvider.SetShowHelp(this.llblLocal, ((bool)(resources.GetObject("llblLocal.ShowHelp"))));
            // 
            // llblOnline
            // 
            this.helpProvider.SetShowHelp(this.llblOnline, ((bool)(resources.GetObject("llblOnline.ShowHelp"))));
            // 
            // lblEbppDate
            // 
            this.helpProvider.SetShowHelp(this.lblEbppDate, ((bool)(resources.GetObject("lblEbppDate.ShowHelp"))));
            // 
            // pbHtml
            // 
            this.helpProvider.SetShowHelp(this.pbHtml, ((bool)(resources.GetObject("pbHtml.ShowHelp"))));
            // 
            // pbPdf
            // 
            this.helpProvider.SetShowHelp(this.pbPdf, ((bool)(resources.GetObject("pbPdf.ShowHelp"))));
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
            this.helpProvider.SetShowHelp(this.panelHeader, ((bool)(resources.GetObject("panelHeader.ShowHelp"))));
            // 
            // panelEbpp
            // 
            this.helpProvider.SetShowHelp(this.panelEbpp, ((bool)(resources.GetObject("panelEbpp.ShowHelp"))));
            // 
            // panelCommon
            // 
            this.helpProvider.SetShowHelp(this.panelCommon, ((bool)(resources.GetObject("panelCommon.ShowHelp"))));
            // 
            // pbXml
            // 
            this.helpProvider.SetShowHelp(this.pbXml, ((bool)(resources.GetObject("pbXml.ShowHelp"))));
            // 
            // llblXml
            // 
            this.helpProvider.SetShowHelp(this.llblXml, ((bool)(resources.GetObject("llblXml.ShowHelp"))));
            // 
            // chbUseInBalance
            // 
            this.helpProvider.SetShowHelp(this.chbUseInBalance, ((bool)(resources.GetObject("chbUseInBalance.ShowHelp"))));
            // 
            // label16
            // 
            this.helpProvider.SetShowHelp(this.label16, ((bool)(resources.GetObject("label16.ShowHelp"))));
            // 
            // btnPain
            // 
            this.helpProvider.SetShowHelp(this.btnPain, ((bool)(resources.GetObject("btnPain.ShowHelp"))));
            // 
            // btnTechInfos
            // 
            this.helpProvider.SetShowHelp(this.btnTechInfos, ((bool)(resources.GetObject("btnTechInfos.ShowHelp"))));
            // 
            // btnIso1
            // 
            this.btnIso1.FlatAppearance.BorderSize = 0;
            this.btnIso1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso1, "btnIso1");
            this.helpProvider.SetShowHelp(this.btnIso1, ((bool)(resources.GetObject("btnIso1.ShowHelp"))));
            // 
            // btnIso2
            // 
            this.btnIso2.FlatAppearance.BorderSize = 0;
            this.btnIso2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIso2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnIso2, "btnIso2");
            this.helpProvider.SetShowHelp(this.btnIso2, ((bool)(resources.GetObject("btnIso2.ShowHelp"))));
            // 
            // customPanel
            // 
            this.customPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(208)))), ((int)(((byte)(208)))));
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // tbMessage
            // 
            this.tbMessage.AcceptsReturn = true;
            resources.ApplyResources(this.tbMessage, "tbMessage");
            this.tbMessage.Name = "tbMessage";
            // 
            // lblLInhaber4
            // 
            resources.ApplyResources(this.lblLInhaber4, "lblLInhaber4");
            this.lblLInhaber4.Name = "lblLInhaber4";
            // 
            // lblLInhaber3
            // 
            resources.ApplyResources(this.lblLInhaber3, "lblLInhaber3");
            this.lblLInhaber3.Name = "lblLInhaber3";
            // 
            // lblLInhaber2
            // 
            resources.ApplyResources(this.lblLInhaber2, "lblLInhaber2");
            this.lblLInhaber2.Name = "lblLInhaber2";
            // 
            // lblLInhaber1
            // 
            resources.ApplyResources(this.lblLInhaber1, "lblLInhaber1");
            this.lblLInhaber1.Name = "lblLInhaber1";
            // 
            // tbBankkonto
            // 
            this.tbBankkonto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.tbBankkonto, "tbBankkonto");
            this.tbBankkonto.Name = "tbBankkonto";
            this.tbBankkonto.CtrlEnterPressed += new ZalroRix.Shared.GUI.Controls.TextBoxes.CtrlEnterPressedHandler(this.tbBankkonto_CtrlEnterPressed);
            this.tbBankkonto.TextChanged += new System.EventHandler(this.tbBankkonto_TextChanged);
            this.tbBankkonto.Leave += new System.EventHandler(this.tbBankkonto_Leave);
            // 
            // btnPostAddrSearch
            // 
            this.btnPostAddrSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnPostAddrSearch.FlatAppearance.BorderSize = 0;
            this.btnPostAddrSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPostAddrSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnPostAddrSearch, "btnPostAddrSearch");
            this.btnPostAddrSearch.Name = "btnPostAddrSearch";
            this.btnPostAddrSearch.UseVisualStyleBackColor = false;
            this.btnPostAddrSearch.Click += new System.EventHandler(this.btnPostAddrSearch_Click);
            this.btnPostAddrSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnPostAddrSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // btnPostkontoSearch
            // 
            this.btnPostkontoSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnPostkontoSearch.FlatAppearance.BorderSize = 0;
            this.btnPostkontoSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPostkontoSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnPostkontoSearch, "btnPostkontoSearch");
            this.btnPostkontoSearch.Name = "btnPostkontoSearch";
            this.btnPostkontoSearch.UseVisualStyleBackColor = false;
            this.btnPostkontoSearch.Click += new System.EventHandler(this.btnPostkontoSearch_Click);
            this.btnPostkontoSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnPostkontoSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // btnBankAddrSearch
            // 
            this.btnBankAddrSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnBankAddrSearch.FlatAppearance.BorderSize = 0;
            this.btnBankAddrSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBankAddrSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnBankAddrSearch, "btnBankAddrSearch");
            this.btnBankAddrSearch.Name = "btnBankAddrSearch";
            this.btnBankAddrSearch.UseVisualStyleBackColor = false;
            this.btnBankAddrSearch.Click += new System.EventHandler(this.btnBankAddrSearch_Click);
            this.btnBankAddrSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnBankAddrSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // btnBankAccountSearch
            // 
            this.btnBankAccountSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnBankAccountSearch.FlatAppearance.BorderSize = 0;
            this.btnBankAccountSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBankAccountSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnBankAccountSearch, "btnBankAccountSearch");
            this.btnBankAccountSearch.Name = "btnBankAccountSearch";
            this.btnBankAccountSearch.UseVisualStyleBackColor = false;
            this.btnBankAccountSearch.Click += new System.EventHandler(this.btnBankAccountSearch_Click);
            this.btnBankAccountSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnBankAccountSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // btnBCSearch
            // 
            this.btnBCSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnBCSearch.FlatAppearance.BorderSize = 0;
            this.btnBCSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBCSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnBCSearch, "btnBCSearch");
            this.btnBCSearch.Name = "btnBCSearch";
            this.btnBCSearch.UseVisualStyleBackColor = false;
            this.btnBCSearch.Click += new System.EventHandler(this.btnBCSearch_Click);
            this.btnBCSearch.MouseEnter += new System.EventHandler(this.OnMouseEnterSearch);
            this.btnBCSearch.MouseLeave += new System.EventHandler(this.OnMouseLeaveSearch);
            // 
            // tbPostkonto
            // 
            this.tbPostkonto.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.tbPostkonto.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.tbPostkonto, "tbPostkonto");
            this.tbPostkonto.Name = "tbPostkonto";
            this.tbPostkonto.CtrlEnterPressed += new ZalroRix.Shared.GUI.Controls.TextBoxes.CtrlEnterPressedHandler(this.tbPostkonto_CtrlEnterPressed);
            this.tbPostkonto.Leave += new System.EventHandler(this.tbPostkonto_Leave);
            // 
            // tbBC
            // 
            this.tbBC.AcceptedKeys = ZalroRix.Shared.GUI.Controls.TextBoxes.TBNumber.AcceptedKeysEnum.PositiveAndNegtiveInteger;
            resources.ApplyResources(this.tbBC, "tbBC");
            this.tbBC.Name = "tbBC";
            this.tbBC.CtrlEnterPressed += new ZalroRix.Shared.GUI.Controls.TextBoxes.CtrlEnterPressedHandler(this.tbBC_CtrlEnterPressed);
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabStop = true;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Checked = true;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // tbBetrag1
            // 
            this.tbBetrag1.AllowNegative = false;
            this.tbBetrag1.AnzahlNachkommaStellen = 2;
            this.tbBetrag1.Betrag = 0D;
            this.tbBetrag1.BetragDecimal = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            resources.ApplyResources(this.tbBetrag1, "tbBetrag1");
            this.tbBetrag1.Name = "tbBetrag1";
            this.tbBetrag1.TBBetragRoundAmount += new ZalroRix.Shared.GUI.Controls.TextBoxes.TBBetragRoundAmountHandler(this.tbBetrag1_TBBetragRoundAmount);
            // 
            // plzAddress2
            // 
            structuredAddress1.BuildingNumber = "";
            structuredAddress1.CountryCode = "CH";
            structuredAddress1.Name = "";
            structuredAddress1.PostCode = "";
            structuredAddress1.StreetName = "";
            structuredAddress1.TownName = "";
            structuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
            this.plzAddress2.Address = structuredAddress1;
            this.plzAddress2.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.plzAddress2, "plzAddress2");
            this.plzAddress2.Name = "plzAddress2";
            this.plzAddress2.Leave += new System.EventHandler(this.plzAddress2_Leave);
            // 
            // plzAddress1
            // 
            structuredAddress2.BuildingNumber = "";
            structuredAddress2.CountryCode = "CH";
            structuredAddress2.Name = "";
            structuredAddress2.PostCode = "";
            structuredAddress2.StreetName = "";
            structuredAddress2.TownName = "";
            structuredAddress2.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Unstructured;
            this.plzAddress1.Address = structuredAddress2;
            this.plzAddress1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.plzAddress1, "plzAddress1");
            this.plzAddress1.Name = "plzAddress1";
            this.plzAddress1.Leave += new System.EventHandler(this.plzAddress1_Leave);
            // 
            // chbSalaer
            // 
            resources.ApplyResources(this.chbSalaer, "chbSalaer");
            this.chbSalaer.Name = "chbSalaer";
            this.chbSalaer.UseVisualStyleBackColor = true;
            // 
            // lblCodeLine
            // 
            resources.ApplyResources(this.lblCodeLine, "lblCodeLine");
            this.lblCodeLine.Name = "lblCodeLine";
            // 
            // labelAccount
            // 
            resources.ApplyResources(this.labelAccount, "labelAccount");
            this.labelAccount.Name = "labelAccount";
            this.helpProvider.SetShowHelp(this.labelAccount, ((bool)(resources.GetObject("labelAccount.ShowHelp"))));
            // 
            // DlgES
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgES";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgES_Load);
            this.panelES.ResumeLayout(false);
            this.panelES.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHtml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.panelEbpp.ResumeLayout(false);
            this.panelEbpp.PerformLayout();
            this.panelCommon.ResumeLayout(false);
            this.panelCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbXml)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
