/*
 * Wraps a web browser view and its navigation panel as one pluggable payment component for a host
 * navigation bar. The constructor builds a navigate-bar button, the view and the navigation panel,
 * and links the view and the panel to each other. The host then pulls the button, both panels, the
 * strips and the menu items through the getter methods. It can later hand items back with
 * RestoreMenuItem or detach the strips with RemoveAllToolStrips. On application close it closes
 * the open sessions in the navigation panel, and reload requests reach that panel only once it
 * reports being loaded.
 */
using System;
using System.Windows.Forms;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls.NavigationPane;

namespace ZalroRix.PaymentComponents.PCBrowser
{
  public class BrowserButton : IPaymentComponent
  {
    public event PaymentComponentSignalHandler PaymentComponentSignalHandler;
    /// <summary>
    /// Raises the signal only when a handler is attached; no method in this class calls it.
    /// </summary>
    protected virtual void OnPaymentComponentSignal(PaymentComponentSignalType signal, object param)
    {
      if (PaymentComponentSignalHandler != null)
        PaymentComponentSignalHandler(signal, param);
    }

    NavigateBarButton btn;
    BrowserNavigation ctlNavigation;
    BrowserView ctlView;

    /// <summary>
    /// Runs once per AppDomain, before the first instance is built or any static member is used.
    /// </summary>
    static BrowserButton()
    {
      AssemblyFactory.Instance.AssureAssemblyEvidenceForAppDomainFromCallingMethod();
    }

    public BrowserButton(ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBar mainBar)
    {
      btn = new ZalroRix.Shared.GUI.Controls.NavigationPane.NavigateBarButton(Strings.IDS_ONLINE);
      // The view is created first because the navigation constructor takes it; the next line then
      // gives the view its navigation panel, so each holds the other.
      ctlView = new BrowserView(mainBar);
      ctlNavigation = new BrowserNavigation(mainBar, ctlView);
      ctlView.NavigatePanel = this.ctlNavigation;

      btn.RelatedControl = this.ctlNavigation;
      btn.CaptionDescription = Strings.IDS_ONLINE_VERBINDUNGEN;
      // The same key also becomes the button's Name and is what GetNavigateButtonKey returns.
      btn.Key = "BROWSER";
      btn.ToolTipText = Strings.IDS_ONLINE_ZU_IHREM_FINANZINSTITUT;
      btn.Image = Images.online_24x24;
      btn.MouseOverImage = Images.online_24x24;
      btn.SelectedImage = Images.online_24x24;
      btn.Cursor = System.Windows.Forms.Cursors.Hand;
      btn.Dock = DockStyle.Bottom;
      btn.IsSelected = false;
      btn.IsShowCaptionDescription = true;
      btn.IsShowCollapseScreenCaption = false;
      btn.Name = btn.Key;
      btn.Size = new System.Drawing.Size(220, 32);
    }

    #region IPaymentComponent Member

    public object GetNavigateButton()
    {
      return this.btn;
    }

    public System.Drawing.Bitmap GetNavigateButtonImage()
    {
      // The cast throws if the button image is some other Image type than Bitmap; the two getters
      // below work the same way.
      return (System.Drawing.Bitmap)this.btn.Image;
    }

    public System.Drawing.Bitmap GetNavigateButtonMouseOverImage()
    {
      return (System.Drawing.Bitmap)this.btn.MouseOverImage;
    }

    public System.Drawing.Bitmap GetNavigateButtonSelectedImage()
    {
      return (System.Drawing.Bitmap)this.btn.SelectedImage;
    }

    public System.Windows.Forms.UserControl GetNavigatePanel()
    {
      return this.ctlNavigation;
    }

    public System.Windows.Forms.UserControl GetViewPanel()
    {
      return this.ctlView;
    }

    public ToolStrip GetToolStrip()
    {
      // These strips are public fields of the view; the view drops the tool and menu strips from
      // its own controls in its constructor so the host can place them.
      return this.ctlView.toolStrip1;
    }

    public StatusStrip GetStatusStrip()
    {
      return this.ctlView.statusStrip1;
    }

    public void ReloadComponent()
    {
      // Reload requests that come before the navigation panel has loaded are ignored rather than
      // queued.
      if (this.ctlNavigation.NavigationIsLoaded == true)
        this.ctlNavigation.ReloadComponent();
    }

    public void PaintComponent()
    {
    }

    public void RemoveAllToolStrips(ToolStripPanel panel)
    {
      // Removing a control the panel does not contain has no effect, so calling this twice does
      // nothing more.
      panel.Controls.Remove(this.ctlView.toolStrip1);
      panel.Controls.Remove(this.ctlView.statusStrip1);
    }

    public int GetMenuStripItemCount()
    {
      return ctlView.menuStrip1.Items.Count;
    }

    public ToolStripMenuItem GetMenuStripItem(int index)
    {
      // An index equal to or past the item count gives null; the cast expects every item in the
      // menu strip to be a ToolStripMenuItem.
      if (index < ctlView.menuStrip1.Items.Count)
      {
        return (ToolStripMenuItem)this.ctlView.menuStrip1.Items[index];
      }
      else
        return null;
    }

    public void RestoreMenuItem(ToolStripItem item)
    {
      // Mono's ToolStripItemCollection.Add leaves the item in the strip it came from (.NET moves it), so it is taken out first.
      item.Owner?.Items.Remove(item);
      this.ctlView.menuStrip1.Items.Add(item);
    }


    public string GetCaption()
    {
      return this.btn.Caption;
    }

    public string GetCaptionDescription()
    {
      return this.btn.CaptionDescription;
    }

    public string GetMenuCaption()
    {
      // Reads the string resource directly rather than the button, though the constructor puts the
      // same text in CaptionDescription.
      return Strings.IDS_ONLINE_VERBINDUNGEN;
    }

    public string GetNavigateButtonKey()
    {
      return this.btn.Key;
    }

    public string GetNavigateButtonToolTipText()
    {
      return this.btn.ToolTipText;
    }

    public void Activate()
    {
    }

    #endregion


    #region IDisposable Member

    public void Dispose()
    {
      PaymentComponentHelper.DefaultDisposePCComponent(this);
    }

    #endregion

    #region IPaymentComponent Member

    public bool ApplicationCloseSignal()
    {
      // Returns true after closing the sessions, so this component never holds up the close.
      this.ctlNavigation.CloseAllOpenSessions();
      return true;
    }

    #endregion

    #region IPaymentComponent Member


    public int ProcessCommand(PaymentComponentCommandType cmd)
    {
        // Gives 0 for every command without acting on it.
        return 0;
    }

    #endregion

  }
}
