using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.UserControls;
namespace ZalroRix.Shared.GUI.Forms
{
    partial class DlgOnlinePrinter
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgOnlinePrinter));
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.userContext = new ZalroRix.Shared.Core.UserContext(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbCols = new ZalroRix.Shared.GUI.Controls.GLListBox();
            this.lbRows = new ZalroRix.Shared.GUI.Controls.GLListBox();
            this.lblCols = new System.Windows.Forms.Label();
            this.lblRows = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radBtnNoPrinter = new System.Windows.Forms.RadioButton();
            this.radBtnOnlinePOSPrinter = new System.Windows.Forms.RadioButton();
            this.customPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customPanel.Controls.Add(this.groupBox2);
            this.customPanel.Controls.Add(this.groupBox1);
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.InnerBorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnOk.Name = "btnOk";
            this.btnOk.OuterBorderColor = System.Drawing.Color.Gray;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.InnerBorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OuterBorderColor = System.Drawing.Color.Gray;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // userContext
            // 
            this.userContext.AudioPlayer.BeepAfterTaptToPayCardInserted = false;
            this.userContext.AudioPlayer.BeepAfterTaptToPayCardInsertedHarmless = false;
            this.userContext.AudioPlayer.BeepAfterTerminalCardInserted = false;
            this.userContext.AudioPlayer.BeepAfterTerminalCardInsertedHarmless = false;
            this.userContext.AudioPlayer.BeepOnPaymentReceived = false;
            this.userContext.AudioPlayer.BeepOnTerminalTaptToPayEnv = false;
            this.userContext.AutomaticRKSignatureCreation = false;
            this.userContext.AutomaticRestBalancingMemorePosition3InPayMaker = false;
            this.userContext.AutomaticRestBalancingPosition3InPayMaker = false;
            this.userContext.BackOfficeBookingEntryAutomaticAmountAdoption = false;
            this.userContext.CreditSendEMail = false;
            this.userContext.DimmCashBox = false;
            this.userContext.DimmCustomerDisplay = false;
            this.userContext.EnableAfterMidnightAssignment = false;
            this.userContext.EnableMobilwelleTro = false;
            this.userContext.GiroPayEvent = false;
            this.userContext.GiroPayEventWithParameter = false;
            this.userContext.IdentificationRequired = false;
            this.userContext.OnlineUpdateDisabledByGroup = false;
            this.userContext.OnlineUpdateEnabled = false;
            this.userContext.PayMakerKeySoundSupported = false;
            this.userContext.PayMakerKeySoundType = global::PayMaker32Interface.KeySoundType.OnReleaseType;
            this.userContext.PinauswertungParameter1 = false;
            this.userContext.PinauswertungParameter2 = false;
            this.userContext.ProgramIcon = ((System.Drawing.Icon)(resources.GetObject("userContext.ProgramIcon")));
            this.userContext.SignaturePadCaptureWithoutConfirmBtn = true;
            this.userContext.UseDispenser = false;
            this.userContext.UseFullScreenDisplay = false;
            this.userContext.ValidatePhoneNumbersOnPayment = false;
            this.userContext.PinauswertungResult += new System.EventHandler<ZalroRix.Shared.Core.PinauswertungEventArgs>(this.userContext_PinauswertungResult);
            this.userContext.ThreadException += new System.Threading.ThreadExceptionEventHandler(this.userContext_ThreadException);
            this.userContext.SwitchPort += new ZalroRix.Shared.Core.PortSwitchEventHandler(this.userContext_SwitchPort);
            this.userContext.SecondaryPrinterResult += new System.EventHandler<ZalroRix.Shared.Core.SecondaryPrinterEventArgs>(this.userContext_SecondaryPrinterResult);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.lbCols);
            this.groupBox1.Controls.Add(this.lbRows);
            this.groupBox1.Controls.Add(this.lblCols);
            this.groupBox1.Controls.Add(this.lblRows);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lbCols
            // 
            this.helpProvider.SetHelpKeyword(this.lbCols, resources.GetString("lbCols.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.lbCols, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lbCols.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.lbCols, resources.GetString("lbCols.HelpString"));
            this.lbCols.Items.AddRange(new object[] {
            resources.GetString("lbCols.Items"),
            resources.GetString("lbCols.Items1"),
            resources.GetString("lbCols.Items2"),
            resources.GetString("lbCols.Items3"),
            resources.GetString("lbCols.Items4"),
            resources.GetString("lbCols.Items5"),
            resources.GetString("lbCols.Items6"),
            resources.GetString("lbCols.Items7"),
            resources.GetString("lbCols.Items8"),
            resources.GetString("lbCols.Items9"),
            resources.GetString("lbCols.Items10"),
            resources.GetString("lbCols.Items11"),
            resources.GetString("lbCols.Items12")});
            resources.ApplyResources(this.lbCols, "lbCols");
            this.lbCols.Name = "lbCols";
            this.helpProvider.SetShowHelp(this.lbCols, ((bool)(resources.GetObject("lbCols.ShowHelp"))));
            this.lbCols.SelectedIndexChanged += new System.EventHandler(this.OnChanged);
            // 
            // lbRows
            // 
            this.helpProvider.SetHelpKeyword(this.lbRows, resources.GetString("lbRows.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.lbRows, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lbRows.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.lbRows, resources.GetString("lbRows.HelpString"));
            this.lbRows.Items.AddRange(new object[] {
            resources.GetString("lbRows.Items"),
            resources.GetString("lbRows.Items1"),
            resources.GetString("lbRows.Items2"),
            resources.GetString("lbRows.Items3"),
            resources.GetString("lbRows.Items4"),
            resources.GetString("lbRows.Items5")});
            resources.ApplyResources(this.lbRows, "lbRows");
            this.lbRows.Name = "lbRows";
            this.helpProvider.SetShowHelp(this.lbRows, ((bool)(resources.GetObject("lbRows.ShowHelp"))));
            this.lbRows.SelectedIndexChanged += new System.EventHandler(this.OnChanged);
            // 
            // lblCols
            // 
            this.helpProvider.SetHelpKeyword(this.lblCols, resources.GetString("lblCols.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.lblCols, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblCols.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.lblCols, resources.GetString("lblCols.HelpString"));
            resources.ApplyResources(this.lblCols, "lblCols");
            this.lblCols.Name = "lblCols";
            this.helpProvider.SetShowHelp(this.lblCols, ((bool)(resources.GetObject("lblCols.ShowHelp"))));
            // 
            // lblRows
            // 
            this.helpProvider.SetHelpKeyword(this.lblRows, resources.GetString("lblRows.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.lblRows, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblRows.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.lblRows, resources.GetString("lblRows.HelpString"));
            resources.ApplyResources(this.lblRows, "lblRows");
            this.lblRows.Name = "lblRows";
            this.helpProvider.SetShowHelp(this.lblRows, ((bool)(resources.GetObject("lblRows.ShowHelp"))));
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.radBtnOnlinePOSPrinter);
            this.groupBox2.Controls.Add(this.radBtnNoPrinter);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // radBtnNoPrinter
            // 
            resources.ApplyResources(this.radBtnNoPrinter, "radBtnNoPrinter");
            this.radBtnNoPrinter.Name = "radBtnNoPrinter";
            this.radBtnNoPrinter.TabStop = true;
            this.radBtnNoPrinter.UseVisualStyleBackColor = true;
            this.radBtnNoPrinter.CheckedChanged += new System.EventHandler(this.OnChanged);
            // 
            // radBtnOnlinePOSPrinter
            // 
            resources.ApplyResources(this.radBtnOnlinePOSPrinter, "radBtnOnlinePOSPrinter");
            this.radBtnOnlinePOSPrinter.Name = "radBtnOnlinePOSPrinter";
            this.radBtnOnlinePOSPrinter.TabStop = true;
            this.radBtnOnlinePOSPrinter.UseVisualStyleBackColor = true;
            this.radBtnOnlinePOSPrinter.CheckedChanged += new System.EventHandler(this.OnChanged);
            // 
            // DlgOnlinePrinter
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "DlgOnlinePrinter";
            this.Shown += new System.EventHandler(this.DlgOnlinePrinter_Shown);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.customPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GlassButton btnOk;
        private GlassButton btnCancel;
        private ZalroRix.Shared.Core.UserContext userContext;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radBtnOnlinePOSPrinter;
        private System.Windows.Forms.RadioButton radBtnNoPrinter;
        private System.Windows.Forms.GroupBox groupBox1;
        private GLListBox lbCols;
        private GLListBox lbRows;
        private System.Windows.Forms.Label lblCols;
        private System.Windows.Forms.Label lblRows;

    }
}
