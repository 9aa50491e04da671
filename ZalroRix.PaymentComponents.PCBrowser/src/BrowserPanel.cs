/*
 * Hosts an extended web browser under a title strip and turns its navigation, progress and
 * completion events into the panel's own events, which fire only when something has subscribed.
 * Host toolbars and drop-down menus drive it by passing command strings such as "BACK" or "PRINT"
 * to HandleCommand. Menu item names carry a one-character prefix before the command. A request for
 * a new window is answered by opening a MyBrowserPopUp that shares this panel's NavigatePanel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Controls.NavigationPane;
using ZalroRix.Shared.GUI.Controls.Panels;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Core;

namespace ZalroRix.PaymentComponents.PCBrowser
{
    public class BrowserPanel : System.Windows.Forms.UserControl
    {
        public event BrowserEnableBack BrowserEnableBack;
        public event BrowserEnableForward BrowserEnableForward;
        public event BrowserNavigated BrowserNavigated;
        public event BrowserProgressChanged BrowserProgressChanged;
        public event BrowserCompleted BrowserCompleted;

        private System.ComponentModel.IContainer components;
        private ZalroRix.Shared.GUI.Controls.Panels.PanelTitle panelTitle1;
        public ExtendedWebBrowser webBrowser1;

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
            }
        }

        private BrowserNavigation navigatePanel;
        public BrowserNavigation NavigatePanel
        {
            get 
            {
                return this.navigatePanel;
            }
            set
            {
                this.navigatePanel = value;
            }
        }


        /// <summary>
        /// InitializeComponent must run first because it creates panelTitle1, and the caption set
        /// afterwards replaces the designer's empty one. ServicePointManager is static, so the
        /// certificate callback applies to the whole process, and each panel constructed adds one
        /// more subscription.
        /// </summary>
        public BrowserPanel()
        {
            InitializeComponent();

            this.panelTitle1.Caption = "Internet Browser";
            this.panelTitle1.MainTitle = true;

            System.Net.ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(BrowserNavigation.RemoteCertificateValidationCallback);
        }

        private void panelTitle1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the requested URL in the title strip as soon as navigation starts, before the page
        /// has loaded.
        /// </summary>
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            this.panelTitle1.Caption = e.Url.ToString();
        }

        /// <summary>
        /// After each navigation, reports whether the history allows going back and forward so host
        /// buttons can follow it, then reports the URL actually reached.
        /// </summary>
        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (this.BrowserEnableBack != null)
            {
                this.BrowserEnableBack(this.webBrowser1.CanGoBack);
            }

            if (this.BrowserEnableForward != null)
            {
                this.BrowserEnableForward(webBrowser1.CanGoForward);
            }

            if (this.BrowserNavigated != null)
            {
                this.BrowserNavigated(webBrowser1.Url.ToString());
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and any other string is ignored without error.
        /// </summary>
        public void HandleCommand(string strCommand)
        {
            switch (strCommand)
            {
                case "BACK"   :
                    OnBack();
                    break;
                case "FORWARD":
                    OnForward();
                    break;
                case "REFRESH":
                    OnRefresh();
                    break;
                case "CANCEL" :
                    OnCancel();
                    break;
                case "PREVIEW":
                    OnPreview();
                    break;
                case "PRINT":
                    OnPrint();
                    break;
                case "CERT":
                    OnCertificate();
                    break;
            }
        }

        /// <summary>
        /// Sets the Enabled state of the given menu items from the browser's history. Only items
        /// whose type is exactly ToolStripMenuItem are checked, and the first character of each
        /// name is dropped, so an item named "mBACK" follows CanGoBack. An empty name would make
        /// Substring throw.
        /// </summary>
        public void HandleNavigationDropDown(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.GetType() == typeof(ToolStripMenuItem))
                {
                    switch (item.Name.Substring(1))
                    {
                        case "BACK":
                            item.Enabled = webBrowser1.CanGoBack;
                            break;

                        case "FORWARD":
                            item.Enabled = webBrowser1.CanGoForward;
                            break;
                    }
                }
            }
           
        }
        
        /// <summary>
        /// Uses the same naming rule, so the clicked item's name minus its first character is the
        /// command. For example, "xREFRESH" runs OnRefresh.
        /// </summary>
        public void HandleNavigationDropDownEvent(ToolStripItemClickedEventArgs e)
        {
            string strClicked = e.ClickedItem.Name.Substring(1);
            HandleCommand(strClicked);
        }


        /// <summary>
        /// Back and forward check the history first, so they do nothing at either end of it.
        /// </summary>
        private void OnBack()
        {
            if (webBrowser1.CanGoBack) webBrowser1.GoBack();
        }

        private void OnForward()
        {
            if (this.webBrowser1.CanGoForward) this.webBrowser1.GoForward();
        }

        private void OnRefresh()
        {
            webBrowser1.Refresh();
        }

        private void OnCancel()
        {
            webBrowser1.Stop();
        }

        private void OnCertificate()
        {
            webBrowser1.ShowPropertiesDialog();
        }

        private void OnPreview()
        {
            webBrowser1.ShowPrintPreviewDialog();
        }

        private void OnPrint()
        {
            webBrowser1.ShowPrintDialog();
        }

        private void webBrowser1_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {

            if (this.BrowserProgressChanged != null)
            {
                this.BrowserProgressChanged(e.CurrentProgress, e.MaximumProgress);
            }
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (this.BrowserCompleted != null)
            {
                this.BrowserCompleted();
            }
        }


        /// <summary>
        /// Creates the popup form, gives it this panel's NavigatePanel and shows it. It then hands
        /// the popup browser's Application object back through e.PPDisp, where the code that raised
        /// the event can use it as the new window.
        /// </summary>
        private void webBrowser1_NewWindow2(object sender, NewWindow2EventArgs e)
        {
            MyBrowserPopUp pop = new MyBrowserPopUp();

            pop.browserView1.NavigatePanel = this.NavigatePanel;
            pop.Show();

            e.PPDisp = pop.browserView1.TheBrowser.Application;
            
            pop.browserView1.TheBrowser.RegisterAsBrowser = true;

        }

        #region Windows Form Designer generated code

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#endregion Windows Form Designer generated code

		/// <summary>
		/// Event handlers are attached here, so no browser events reach this panel until the
		/// constructor has called this method.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserPanel));
            this.panelTitle1 = new ZalroRix.Shared.GUI.Controls.Panels.PanelTitle();
            this.webBrowser1 = new ZalroRix.PaymentComponents.PCBrowser.ExtendedWebBrowser();
            this.SuspendLayout();
            // 
            // panelTitle1
            // 
            this.panelTitle1.Caption = "";
            resources.ApplyResources(this.panelTitle1, "panelTitle1");
            this.panelTitle1.DrawBorder = true;
            this.panelTitle1.LeftMargin = 8;
            this.panelTitle1.MainTitle = true;
            this.panelTitle1.Name = "panelTitle1";
            this.panelTitle1.TabStop = false;
            this.panelTitle1.Load += new System.EventHandler(this.panelTitle1_Load);
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.NewWindow2 += new System.EventHandler<ZalroRix.PaymentComponents.PCBrowser.NewWindow2EventArgs>(this.webBrowser1_NewWindow2);
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            this.webBrowser1.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            this.webBrowser1.ProgressChanged += new System.Windows.Forms.WebBrowserProgressChangedEventHandler(this.webBrowser1_ProgressChanged);
            // 
            // BrowserPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.panelTitle1);
            this.Name = "BrowserPanel";
            this.ResumeLayout(false);

		}

    }
}
