using ZalroRix.Shared.GUI.Controls;
namespace ZalroRix.Shared.GUI.Forms
{
  partial class DlgMaintenanceEnd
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMaintenanceEnd));
      this.lbText = new System.Windows.Forms.Label();
      this.lLabelShop = new System.Windows.Forms.LinkLabel();
      this.lblText1 = new System.Windows.Forms.Label();
      this.lblText2 = new System.Windows.Forms.Label();
      this.linkLabel2 = new System.Windows.Forms.LinkLabel();
      this.labelText3 = new System.Windows.Forms.Label();
      this.labelText4 = new System.Windows.Forms.Label();
      this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
      this.SuspendLayout();
      // 
      // lbText
      // 
      resources.ApplyResources(this.lbText, "lbText");
      this.lbText.Name = "lbText";
      // 
      // lLabelShop
      // 
      resources.ApplyResources(this.lLabelShop, "lLabelShop");
      this.lLabelShop.Name = "lLabelShop";
      // 
      // lblText1
      // 
      resources.ApplyResources(this.lblText1, "lblText1");
      this.lblText1.Name = "lblText1";
      // 
      // lblText2
      // 
      resources.ApplyResources(this.lblText2, "lblText2");
      this.lblText2.Name = "lblText2";
      // 
      // linkLabel2
      // 
      resources.ApplyResources(this.linkLabel2, "linkLabel2");
      this.linkLabel2.Name = "linkLabel2";
      this.linkLabel2.TabStop = true;
      this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
      // 
      // labelText3
      // 
      resources.ApplyResources(this.labelText3, "labelText3");
      this.labelText3.Name = "labelText3";
      // 
      // labelText4
      // 
      resources.ApplyResources(this.labelText4, "labelText4");
      this.labelText4.Name = "labelText4";
      // 
      // btnOK
      // 
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.Name = "btnOK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // DlgMaintenanceEnd
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.labelText4);
      this.Controls.Add(this.labelText3);
      this.Controls.Add(this.lblText1);
      this.Controls.Add(this.lblText2);
      this.Controls.Add(this.linkLabel2);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.lLabelShop);
      this.Controls.Add(this.lbText);
      this.Name = "DlgMaintenanceEnd";
      this.ShowIcon = false;
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lbText;
    private System.Windows.Forms.LinkLabel lLabelShop;
    private GlassButton btnOK;
    private System.Windows.Forms.Label lblText1;
    private System.Windows.Forms.Label lblText2;
    private System.Windows.Forms.LinkLabel linkLabel2;
    private System.Windows.Forms.Label labelText3;
    private System.Windows.Forms.Label labelText4;
  }
}
