using ZalroRix.Shared.GUI.Controls;
namespace ZalroRix.Shared.GUI.Forms
{
  partial class DlgNovaUpdate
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNovaUpdate));
      this.lbMsg = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.btnYes = new ZalroRix.Shared.GUI.Controls.GlassButton();
      this.btnNo = new ZalroRix.Shared.GUI.Controls.GlassButton();
      this.tbUpdateDetails = new ZalroRix.Shared.GUI.Controls.GlassButton();
      this.customPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // customPanel
      // 
      resources.ApplyResources(this.customPanel, "customPanel");
      this.customPanel.BackColor = System.Drawing.SystemColors.Control;
      this.customPanel.Controls.Add(this.pictureBox1);
      this.customPanel.Controls.Add(this.lbMsg);
      this.helpProvider.SetHelpKeyword(this.customPanel, resources.GetString("customPanel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.customPanel, resources.GetString("customPanel.HelpString"));
      // 
      // helpProvider
      // 
      resources.ApplyResources(this.helpProvider, "helpProvider");
      // 
      // lbMsg
      // 
      resources.ApplyResources(this.lbMsg, "lbMsg");
      this.helpProvider.SetHelpKeyword(this.lbMsg, resources.GetString("lbMsg.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.lbMsg, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lbMsg.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.lbMsg, resources.GetString("lbMsg.HelpString"));
      this.lbMsg.Name = "lbMsg";
      // 
      // pictureBox1
      // 
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.helpProvider.SetHelpKeyword(this.pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.pictureBox1, resources.GetString("pictureBox1.HelpString"));
      this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.update;
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // btnYes
      // 
      resources.ApplyResources(this.btnYes, "btnYes");
      this.btnYes.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.helpProvider.SetHelpKeyword(this.btnYes, resources.GetString("btnYes.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.btnYes, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnYes.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.btnYes, resources.GetString("btnYes.HelpString"));
      this.btnYes.Name = "btnYes";
      this.helpProvider.SetShowHelp(this.btnYes, ((bool)(resources.GetObject("btnYes.ShowHelp"))));
      // 
      // btnNo
      // 
      resources.ApplyResources(this.btnNo, "btnNo");
      this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.helpProvider.SetHelpKeyword(this.btnNo, resources.GetString("btnNo.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.btnNo, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnNo.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.btnNo, resources.GetString("btnNo.HelpString"));
      this.btnNo.Name = "btnNo";
      this.helpProvider.SetShowHelp(this.btnNo, ((bool)(resources.GetObject("btnNo.ShowHelp"))));
      // 
      // tbUpdateDetails
      // 
      resources.ApplyResources(this.tbUpdateDetails, "tbUpdateDetails");
      this.helpProvider.SetHelpKeyword(this.tbUpdateDetails, resources.GetString("tbUpdateDetails.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.tbUpdateDetails, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tbUpdateDetails.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.tbUpdateDetails, resources.GetString("tbUpdateDetails.HelpString"));
      this.tbUpdateDetails.Name = "tbUpdateDetails";
      this.tbUpdateDetails.OuterBorderColor = System.Drawing.Color.Gray;
      this.helpProvider.SetShowHelp(this.tbUpdateDetails, ((bool)(resources.GetObject("tbUpdateDetails.ShowHelp"))));
      this.tbUpdateDetails.Click += new System.EventHandler(this.tbUpdateDetails_Click);
      // 
      // DlgNovaUpdate
      // 
      this.AcceptButton = this.btnYes;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnNo;
      this.Controls.Add(this.tbUpdateDetails);
      this.Controls.Add(this.btnNo);
      this.Controls.Add(this.btnYes);
      this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
      this.Name = "DlgNovaUpdate";
      this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.ShowInTaskbar = true;
      this.TopMost = true;
      this.Load += new System.EventHandler(this.DlgNovaUpdate_Load);
      this.Controls.SetChildIndex(this.customPanel, 0);
      this.Controls.SetChildIndex(this.btnYes, 0);
      this.Controls.SetChildIndex(this.btnNo, 0);
      this.Controls.SetChildIndex(this.tbUpdateDetails, 0);
      this.customPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lbMsg;
    private System.Windows.Forms.PictureBox pictureBox1;
    private GlassButton btnYes;
    private GlassButton btnNo;
    private GlassButton tbUpdateDetails;
  }
}
