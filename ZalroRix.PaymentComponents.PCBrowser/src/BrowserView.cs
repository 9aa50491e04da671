/*
 * User control that hosts a BrowserPanel and the tool, menu and status strips that drive it and
 * show its state. Toolbar clicks pass each button name without its first letter to the panel's
 * HandleCommand. The panel's events enable back and forward, drive the progress bar, and show the
 * certificate icon for https pages. The panel also fills the menu drop-down each time it opens.
 * Edit-link clicks go to the navigation panel, which must be set before either edit-link item is
 * clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

namespace ZalroRix.PaymentComponents.PCBrowser
{
  [ToolboxItem(false)]
  public class BrowserView : UserControl
  {
    private NavigateBar mainNaviBar;
    public NavigateBar MainNaviBar
    {
      get
      {
        return this.mainNaviBar;
      }
      set
      {
        this.mainNaviBar = value;
        // The value is passed on to the browser panel, so this setter needs InitializeComponent to
        // have run first, as the constructors ensure.
        this.browserPanel1.MainNaviBar = mainNaviBar;
      }
    }

    private BrowserNavigation navigatePanel = null;
    public BrowserNavigation NavigatePanel
    {
      get
      {
        return this.navigatePanel;
      }
      set
      {
        this.navigatePanel = value;
        // The value is passed on to the browser panel only once that panel exists.
        if (this.browserPanel1 != null)
          this.browserPanel1.NavigatePanel = value;
      }
    }

    public ExtendedWebBrowser TheBrowser
    {
      get
      {
        // Gives out the panel's inner browser control itself, not a wrapper around it.
        return this.browserPanel1.webBrowser1;
      }
    }

    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton TBACK;
    private System.Windows.Forms.ToolStripButton TFORWARD;
    public System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem PCMenu1;
    private System.Windows.Forms.ToolStripMenuItem EBankingFinanzinstitute;
    private BrowserPanel browserPanel1;
    private System.Windows.Forms.ToolStripButton TREFRESH;
    private System.Windows.Forms.ToolStripButton TCANCEL;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton TPREVIEW;
    private System.Windows.Forms.ToolStripButton TPRINT;
    public System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripProgressBar tsProgress1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    private System.Windows.Forms.ToolStripStatusLabel tsCert;
    private System.Windows.Forms.ToolStripButton TEDITLINKS;

    public BrowserView()
    {
      InitializeComponent();
    }

    public BrowserView(ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar mainBar)
    {
      InitializeComponent();
      this.MainNaviBar = mainBar;
      // Only the tool and menu strips are taken out for the host to place; the status strip stays
      // docked in this view.
      Controls.Remove(toolStrip1);
      Controls.Remove(menuStrip1);
    }

    private void BrowserView_Load(object sender, System.EventArgs e)
    {
      // Fill docking is applied on Load, so the browser takes the space that remains once the
      // status strip is docked.
      this.browserPanel1.Dock = DockStyle.Fill;
    }

    private void browserPanel1_BrowserEnableBack(bool bEnable)
    {
      // The button is found by its Name, "TBACK", which InitializeComponent sets; renaming it
      // breaks this lookup.
      this.toolStrip1.Items["TBACK"].Enabled = bEnable;
    }

    private void browserPanel1_BrowserEnableForward(bool bEnable)
    {
      this.toolStrip1.Items["TFORWARD"].Enabled = bEnable;
    }


    #region Windows Form Designer generated code

    /// <summary>
    /// Bereinigung der verwendeten Ressourcen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserView));
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.TBACK = new System.Windows.Forms.ToolStripButton();
      this.TFORWARD = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.TREFRESH = new System.Windows.Forms.ToolStripButton();
      this.TCANCEL = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.TPREVIEW = new System.Windows.Forms.ToolStripButton();
      this.TPRINT = new System.Windows.Forms.ToolStripButton();
      this.TEDITLINKS = new System.Windows.Forms.ToolStripButton();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.PCMenu1 = new System.Windows.Forms.ToolStripMenuItem();
      this.EBankingFinanzinstitute = new System.Windows.Forms.ToolStripMenuItem();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.tsProgress1 = new System.Windows.Forms.ToolStripProgressBar();
      this.tsCert = new System.Windows.Forms.ToolStripStatusLabel();
      this.browserPanel1 = new ZalroRix.PaymentComponents.PCBrowser.BrowserPanel();
      this.toolStrip1.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TBACK,
            this.TFORWARD,
            this.toolStripSeparator1,
            this.TREFRESH,
            this.TCANCEL,
            this.toolStripSeparator2,
            this.TPREVIEW,
            this.TPRINT,
            this.TEDITLINKS});
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Stretch = true;
      this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
      // 
      // TBACK
      // 
      this.TBACK.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.Sign026;
      resources.ApplyResources(this.TBACK, "TBACK");
      this.TBACK.Name = "TBACK";
      // 
      // TFORWARD
      // 
      this.TFORWARD.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.Sign027;
      resources.ApplyResources(this.TFORWARD, "TFORWARD");
      this.TFORWARD.Name = "TFORWARD";
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // TREFRESH
      // 
      this.TREFRESH.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.Sign011;
      resources.ApplyResources(this.TREFRESH, "TREFRESH");
      this.TREFRESH.Name = "TREFRESH";
      // 
      // TCANCEL
      // 
      this.TCANCEL.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.Sign007;
      resources.ApplyResources(this.TCANCEL, "TCANCEL");
      this.TCANCEL.Name = "TCANCEL";
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      // 
      // TPREVIEW
      // 
      this.TPREVIEW.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.preview;
      resources.ApplyResources(this.TPREVIEW, "TPREVIEW");
      this.TPREVIEW.Name = "TPREVIEW";
      // 
      // TPRINT
      // 
      this.TPRINT.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.printer;
      resources.ApplyResources(this.TPRINT, "TPRINT");
      this.TPRINT.Name = "TPRINT";
      // 
      // TEDITLINKS
      // 
      this.TEDITLINKS.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.page_edit;
      resources.ApplyResources(this.TEDITLINKS, "TEDITLINKS");
      this.TEDITLINKS.Name = "TEDITLINKS";
      this.TEDITLINKS.Click += new System.EventHandler(this.OnEBankingFIClick);
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PCMenu1});
      resources.ApplyResources(this.menuStrip1, "menuStrip1");
      this.menuStrip1.Name = "menuStrip1";
      // 
      // PCMenu1
      // 
      this.PCMenu1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EBankingFinanzinstitute});
      this.PCMenu1.Name = "PCMenu1";
      resources.ApplyResources(this.PCMenu1, "PCMenu1");
      this.PCMenu1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.PCMenu1_DropDownItemClicked);
      this.PCMenu1.DropDownOpening += new System.EventHandler(this.PCMenu1_DropDownOpening);
      // 
      // EBankingFinanzinstitute
      // 
      this.EBankingFinanzinstitute.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.page_edit;
      this.EBankingFinanzinstitute.Name = "EBankingFinanzinstitute";
      resources.ApplyResources(this.EBankingFinanzinstitute, "EBankingFinanzinstitute");
      this.EBankingFinanzinstitute.Click += new System.EventHandler(this.OnEBankingFIClick);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.tsProgress1,
            this.tsCert});
      resources.ApplyResources(this.statusStrip1, "statusStrip1");
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.statusStrip1_MouseMove);
      // 
      // toolStripStatusLabel1
      // 
      this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
      resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
      this.toolStripStatusLabel1.Spring = true;
      // 
      // tsProgress1
      // 
      this.tsProgress1.Name = "tsProgress1";
      resources.ApplyResources(this.tsProgress1, "tsProgress1");
      // 
      // tsCert
      // 
      this.tsCert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tsCert.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.Cert003_16x16;
      this.tsCert.Name = "tsCert";
      resources.ApplyResources(this.tsCert, "tsCert");
      this.tsCert.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsCert_MouseMove);
      this.tsCert.Click += new System.EventHandler(this.tsCert_Click);
      // 
      // browserPanel1
      // 
      resources.ApplyResources(this.browserPanel1, "browserPanel1");
      this.browserPanel1.MainNaviBar = null;
      this.browserPanel1.Name = "browserPanel1";
      this.browserPanel1.NavigatePanel = null;
      this.browserPanel1.BrowserNavigated += new ZalroRix.PaymentComponents.PCBrowser.BrowserNavigated(this.browserPanel1_BrowserNavigated);
      this.browserPanel1.BrowserEnableBack += new ZalroRix.PaymentComponents.PCBrowser.BrowserEnableBack(this.browserPanel1_BrowserEnableBack);
      this.browserPanel1.BrowserEnableForward += new ZalroRix.PaymentComponents.PCBrowser.BrowserEnableForward(this.browserPanel1_BrowserEnableForward);
      this.browserPanel1.BrowserCompleted += new ZalroRix.PaymentComponents.PCBrowser.BrowserCompleted(this.browserPanel1_BrowserCompleted);
      this.browserPanel1.BrowserProgressChanged += new ZalroRix.PaymentComponents.PCBrowser.BrowserProgressChanged(this.browserPanel1_BrowserProgressChanged);
      // 
      // BrowserView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.browserPanel1);
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.menuStrip1);
      this.Name = "BrowserView";
      this.Load += new System.EventHandler(this.BrowserView_Load);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private void toolStrip1_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
            // Dropping the first letter turns the item name into a command, so "TREFRESH" becomes
            // "REFRESH" and "TEDITLINKS" becomes "EDITLINKS", which still goes to the panel along
            // with its own Click handler.
            this.browserPanel1.HandleCommand(e.ClickedItem.Name.Substring(1));
      this.Cursor = Cursors.Default;
    }

    private void PCMenu1_DropDownOpening(object sender, System.EventArgs e)
    {
      ToolStripMenuItem it = (ToolStripMenuItem)sender;
      // The panel fills the drop-down again on every opening, so its entries follow the current
      // navigation state.
      this.browserPanel1.HandleNavigationDropDown(it.DropDownItems);
    }

    private void PCMenu1_DropDownItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
    {
      this.browserPanel1.HandleNavigationDropDownEvent(e);
    }

    private void tsBtnCert_Click(object sender, System.EventArgs e)
    {
      this.browserPanel1.HandleCommand("CERT");
    }

    private void browserPanel1_BrowserNavigated(string strURL)
    {
      // The certificate icon shows only for URLs that begin with "https".
      this.tsCert.Visible = strURL.StartsWith("https");
    }

    private void browserPanel1_BrowserProgressChanged(long lProgress, long lTotal)
    {
      // A progress above the total is held at the total, so 150 of 100 shows a full bar; a
      // progress of 0 or below hides the bar.
      if (lProgress > 0)
      {
        if (lProgress > lTotal)
          lProgress = lTotal;
        this.tsProgress1.Visible = true;
        this.tsProgress1.Maximum = (int)lTotal;
        this.tsProgress1.Value = (int)lProgress;
      }
      else
        this.tsProgress1.Visible = false;
    }

    private void browserPanel1_BrowserCompleted()
    {
      this.tsProgress1.Visible = false;
    }

    private void tsCert_Click(object sender, System.EventArgs e)
    {
      this.browserPanel1.HandleCommand("CERT");
    }

    private void tsCert_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // The hand cursor shows over the certificate icon, and the status strip's own MouseMove
      // below puts back the default cursor elsewhere on the strip.
      this.statusStrip1.Cursor = Cursors.Hand;
    }

    private void statusStrip1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      this.statusStrip1.Cursor = Cursors.Default;
    }

    private void OnEBankingFIClick(object sender, EventArgs e)
    {
      // Both the edit-links toolbar button and the menu item are wired to this handler.
      this.navigatePanel.ShowEditLinksDialog();
    }

  }
}
