using ZalroRix.Shared.GUI.Controls;
namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
    partial class DlgStandingOrderQR
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStandingOrderQR));
            ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress1 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
            ZalroRix.Shared.Core.StructuredAddress.StructuredAddress structuredAddress2 = new ZalroRix.Shared.Core.StructuredAddress.StructuredAddress();
            this.panelStandingOrder = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBoxUseInBalance = new System.Windows.Forms.CheckBox();
            this.checkBoxLastTime = new System.Windows.Forms.CheckBox();
            this.dateTimePickerLastTime = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerFirstTime = new System.Windows.Forms.DateTimePicker();
            this.lbTxtNextPer = new System.Windows.Forms.Label();
            this.lbTxtLastPer = new System.Windows.Forms.Label();
            this.checkBoxActive = new System.Windows.Forms.CheckBox();
            this.comboBoxPeriod = new System.Windows.Forms.ComboBox();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.lbFirstTime = new System.Windows.Forms.Label();
            this.lbPeriod = new System.Windows.Forms.Label();
            this.lbDescription = new System.Windows.Forms.Label();
            this.lbNextPer = new System.Windows.Forms.Label();
            this.lbLastPer = new System.Windows.Forms.Label();
            this.btnOkStnOrder = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancelStnOrder = new ZalroRix.Shared.GUI.Controls.GlassButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).BeginInit();
            this.panelDebitorAccount.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelCurrencyAmount.SuspendLayout();
            this.panelAdditionalInfo.SuspendLayout();
            this.panelStandingOrder.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxQRCode
            // 
            resources.ApplyResources(this.pictureBoxQRCode, "pictureBoxQRCode");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            // 
            // panelDebitorAccount
            // 
            resources.ApplyResources(this.panelDebitorAccount, "panelDebitorAccount");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOkStnOrder);
            this.panel1.Controls.Add(this.btnCancelStnOrder);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.SetChildIndex(this.panelCurrencyAmount, 0);
            this.panel1.Controls.SetChildIndex(this.pictureBoxQRCode, 0);
            this.panel1.Controls.SetChildIndex(this.textBoxAmount, 0);
            this.panel1.Controls.SetChildIndex(this.labelTitle, 0);
            this.panel1.Controls.SetChildIndex(this.plzAddressBy, 0);
            this.panel1.Controls.SetChildIndex(this.plzAddressTo, 0);
            this.panel1.Controls.SetChildIndex(this.lblPayableBy, 0);
            this.panel1.Controls.SetChildIndex(this.lblPayableTo, 0);
            this.panel1.Controls.SetChildIndex(this.tbQRIBAN, 0);
            this.panel1.Controls.SetChildIndex(this.lblQRIBANName, 0);
            this.panel1.Controls.SetChildIndex(this.tbReferenzNr, 0);
            this.panel1.Controls.SetChildIndex(this.lblRefNum, 0);
            this.panel1.Controls.SetChildIndex(this.panelAdditionalInfo, 0);
            this.panel1.Controls.SetChildIndex(this.textBoxAdditionalInfo, 0);
            this.panel1.Controls.SetChildIndex(this.btnPayableBySearch, 0);
            this.panel1.Controls.SetChildIndex(this.buttonCancel, 0);
            this.panel1.Controls.SetChildIndex(this.buttonOK, 0);
            this.panel1.Controls.SetChildIndex(this.btnPayableToSearch, 0);
            this.panel1.Controls.SetChildIndex(this.btnCancelStnOrder, 0);
            this.panel1.Controls.SetChildIndex(this.btnOkStnOrder, 0);
            // 
            // labelTermin
            // 
            resources.ApplyResources(this.labelTermin, "labelTermin");
            // 
            // dateTimeTermin
            // 
            this.dateTimeTermin.Value = new System.DateTime(2020, 9, 30, 18, 19, 35, 969);
            // 
            // labelBuchungstext
            // 
            resources.ApplyResources(this.labelBuchungstext, "labelBuchungstext");
            // 
            // labelBezeichnung
            // 
            resources.ApplyResources(this.labelBezeichnung, "labelBezeichnung");
            // 
            // comboBoxBelastungskonto
            // 
            this.comboBoxBelastungskonto.AddNewAccountMember = false;
            this.comboBoxBelastungskonto.ShowTypes = ZalroRix.Shared.Core.DebitAccountType.StandingOrder;
            // 
            // labelBelastungskonto
            // 
            resources.ApplyResources(this.labelBelastungskonto, "labelBelastungskonto");
            // 
            // buttonFUBUDaten
            // 
            resources.ApplyResources(this.buttonFUBUDaten, "buttonFUBUDaten");
            // 
            // checkBoxFIBUNachfuehren
            // 
            resources.ApplyResources(this.checkBoxFIBUNachfuehren, "checkBoxFIBUNachfuehren");
            // 
            // checkBoxSaldoverlaufBeruecksichtigen
            // 
            this.checkBoxSaldoverlaufBeruecksichtigen.Checked = true;
            this.checkBoxSaldoverlaufBeruecksichtigen.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxSaldoverlaufBeruecksichtigen, "checkBoxSaldoverlaufBeruecksichtigen");
            // 
            // checkBoxZahlungslisteSpeichern
            // 
            resources.ApplyResources(this.checkBoxZahlungslisteSpeichern, "checkBoxZahlungslisteSpeichern");
            // 
            // plzAddressTo
            // 
            structuredAddress1.BuildingNumber = "";
            structuredAddress1.CountryCode = "";
            structuredAddress1.Name = "";
            structuredAddress1.PostCode = "";
            structuredAddress1.StreetName = "";
            structuredAddress1.TownName = "";
            structuredAddress1.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            this.plzAddressTo.Address = structuredAddress1;
            // 
            // plzAddressBy
            // 
            structuredAddress2.BuildingNumber = "";
            structuredAddress2.CountryCode = "";
            structuredAddress2.Name = "";
            structuredAddress2.PostCode = "";
            structuredAddress2.StreetName = "";
            structuredAddress2.TownName = "";
            structuredAddress2.Type = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            this.plzAddressBy.Address = structuredAddress2;
            // 
            // tbReferenzNr
            // 
            this.tbReferenzNr.UseAlphaNumeric = true;
            // 
            // btnPayableBySearch
            // 
            this.btnPayableBySearch.FlatAppearance.BorderSize = 0;
            this.btnPayableBySearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPayableBySearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // btnPayableToSearch
            // 
            this.btnPayableToSearch.FlatAppearance.BorderSize = 0;
            this.btnPayableToSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPayableToSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // btnSelectDebitAccount
            // 
            this.btnSelectDebitAccount.FlatAppearance.BorderSize = 0;
            this.btnSelectDebitAccount.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelectDebitAccount.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // panelStandingOrder
            // 
            this.panelStandingOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelStandingOrder.Controls.Add(this.panel2);
            resources.ApplyResources(this.panelStandingOrder, "panelStandingOrder");
            this.panelStandingOrder.Name = "panelStandingOrder";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.checkBoxUseInBalance);
            this.panel2.Controls.Add(this.checkBoxLastTime);
            this.panel2.Controls.Add(this.dateTimePickerLastTime);
            this.panel2.Controls.Add(this.dateTimePickerFirstTime);
            this.panel2.Controls.Add(this.lbTxtNextPer);
            this.panel2.Controls.Add(this.lbTxtLastPer);
            this.panel2.Controls.Add(this.checkBoxActive);
            this.panel2.Controls.Add(this.comboBoxPeriod);
            this.panel2.Controls.Add(this.tbDescription);
            this.panel2.Controls.Add(this.lbFirstTime);
            this.panel2.Controls.Add(this.lbPeriod);
            this.panel2.Controls.Add(this.lbDescription);
            this.panel2.Controls.Add(this.lbNextPer);
            this.panel2.Controls.Add(this.lbLastPer);
            this.panel2.Name = "panel2";
            // 
            // checkBoxUseInBalance
            // 
            this.checkBoxUseInBalance.Checked = true;
            this.checkBoxUseInBalance.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxUseInBalance, "checkBoxUseInBalance");
            this.checkBoxUseInBalance.Name = "checkBoxUseInBalance";
            this.checkBoxUseInBalance.UseVisualStyleBackColor = true;
            // 
            // checkBoxLastTime
            // 
            resources.ApplyResources(this.checkBoxLastTime, "checkBoxLastTime");
            this.checkBoxLastTime.Name = "checkBoxLastTime";
            this.checkBoxLastTime.UseVisualStyleBackColor = true;
            this.checkBoxLastTime.CheckedChanged += new System.EventHandler(this.checkBoxLastTime_CheckedChanged);
            // 
            // dateTimePickerLastTime
            // 
            this.dateTimePickerLastTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePickerLastTime, "dateTimePickerLastTime");
            this.dateTimePickerLastTime.Name = "dateTimePickerLastTime";
            // 
            // dateTimePickerFirstTime
            // 
            this.dateTimePickerFirstTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePickerFirstTime, "dateTimePickerFirstTime");
            this.dateTimePickerFirstTime.Name = "dateTimePickerFirstTime";
            // 
            // lbTxtNextPer
            // 
            resources.ApplyResources(this.lbTxtNextPer, "lbTxtNextPer");
            this.lbTxtNextPer.Name = "lbTxtNextPer";
            // 
            // lbTxtLastPer
            // 
            resources.ApplyResources(this.lbTxtLastPer, "lbTxtLastPer");
            this.lbTxtLastPer.Name = "lbTxtLastPer";
            // 
            // checkBoxActive
            // 
            resources.ApplyResources(this.checkBoxActive, "checkBoxActive");
            this.checkBoxActive.Checked = true;
            this.checkBoxActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxActive.Name = "checkBoxActive";
            this.checkBoxActive.UseVisualStyleBackColor = true;
            // 
            // comboBoxPeriod
            // 
            resources.ApplyResources(this.comboBoxPeriod, "comboBoxPeriod");
            this.comboBoxPeriod.FormattingEnabled = true;
            this.comboBoxPeriod.Name = "comboBoxPeriod";
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            // 
            // lbFirstTime
            // 
            resources.ApplyResources(this.lbFirstTime, "lbFirstTime");
            this.lbFirstTime.Name = "lbFirstTime";
            // 
            // lbPeriod
            // 
            resources.ApplyResources(this.lbPeriod, "lbPeriod");
            this.lbPeriod.Name = "lbPeriod";
            // 
            // lbDescription
            // 
            resources.ApplyResources(this.lbDescription, "lbDescription");
            this.lbDescription.Name = "lbDescription";
            // 
            // lbNextPer
            // 
            resources.ApplyResources(this.lbNextPer, "lbNextPer");
            this.lbNextPer.Name = "lbNextPer";
            // 
            // lbLastPer
            // 
            resources.ApplyResources(this.lbLastPer, "lbLastPer");
            this.lbLastPer.Name = "lbLastPer";
            // 
            // btnOkStnOrder
            // 
            resources.ApplyResources(this.btnOkStnOrder, "btnOkStnOrder");
            this.btnOkStnOrder.Name = "btnOkStnOrder";
            this.btnOkStnOrder.Click += new System.EventHandler(this.btnOkStnOrder_Click);
            // 
            // btnCancelStnOrder
            // 
            this.btnCancelStnOrder.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancelStnOrder, "btnCancelStnOrder");
            this.btnCancelStnOrder.Name = "btnCancelStnOrder";
            // 
            // DlgStandingOrderQR
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelStandingOrder);
            this.KeyPreview = true;
            this.Name = "DlgStandingOrderQR";
            this.Load += new System.EventHandler(this.DlgStandingOrderQR_Load);
            this.Controls.SetChildIndex(this.panelStandingOrder, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panelDebitorAccount, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).EndInit();
            this.panelDebitorAccount.ResumeLayout(false);
            this.panelDebitorAccount.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelCurrencyAmount.ResumeLayout(false);
            this.panelCurrencyAmount.PerformLayout();
            this.panelAdditionalInfo.ResumeLayout(false);
            this.panelAdditionalInfo.PerformLayout();
            this.panelStandingOrder.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelStandingOrder;
        protected System.Windows.Forms.Panel panel2;
        protected System.Windows.Forms.CheckBox checkBoxUseInBalance;
        protected System.Windows.Forms.CheckBox checkBoxLastTime;
        protected System.Windows.Forms.DateTimePicker dateTimePickerLastTime;
        protected System.Windows.Forms.DateTimePicker dateTimePickerFirstTime;
        protected System.Windows.Forms.Label lbTxtNextPer;
        protected System.Windows.Forms.Label lbTxtLastPer;
        protected System.Windows.Forms.CheckBox checkBoxActive;
        protected System.Windows.Forms.ComboBox comboBoxPeriod;
        protected System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.Label lbFirstTime;
        protected System.Windows.Forms.Label lbPeriod;
        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.Label lbNextPer;
        private System.Windows.Forms.Label lbLastPer;
        public GlassButton btnOkStnOrder;
        public GlassButton btnCancelStnOrder;
    }
}
