using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.UserControls;
namespace ZalroRix.Shared.GUI.Forms
{
    partial class DlgPaymentMethod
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPaymentMethod));
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.userContext = new ZalroRix.Shared.Core.UserContext(this.components);
            this.scanCode = new ZalroRix.Shared.GUI.UserControls.ScanningSource();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.customPanel.BorderColor = System.Drawing.SystemColors.ControlDark;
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
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.InnerBorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OuterBorderColor = System.Drawing.Color.Gray;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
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
            this.userContext.SuppressSafeOnExit = true;
            this.userContext.UseCashboxInterface = false;
            this.userContext.UseDispenser = false;
            this.userContext.UseFullScreenDisplay = false;
            this.userContext.ValidatePhoneNumbersOnPayment = false;
            this.userContext.PinauswertungResult += new System.EventHandler<global::ZalroRix.Shared.Core.PinauswertungEventArgs>(this.userContext_PinauswertungResult);
            // 
            // scanCode
            // 
            resources.ApplyResources(this.scanCode, "scanCode");
            this.scanCode.BackColor = System.Drawing.SystemColors.Control;
            this.scanCode.BkgImage = global::ZalroRix.Shared.GUI.Images.scanner;
            this.scanCode.BkgText = "";
            this.scanCode.BkgTextColor = System.Drawing.SystemColors.GrayText;
            this.scanCode.Content = ((object)(resources.GetObject("scanCode.Content")));
            this.scanCode.Name = "scanCode";
            this.scanCode.NextControl = this.btnOk;
            // 
            // DlgPaymentMethod
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.scanCode);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "DlgPaymentMethod";
            this.Load += new System.EventHandler(this.DlgPaymentMethod_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgPaymentMethod_FormClosing);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.scanCode, 0);
            this.customPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private GlassButton btnOk;
        private GlassButton btnCancel;
        private ZalroRix.Shared.Core.UserContext userContext;
        private ZalroRix.Shared.GUI.UserControls.ScanningSource scanCode;      
    }
}
