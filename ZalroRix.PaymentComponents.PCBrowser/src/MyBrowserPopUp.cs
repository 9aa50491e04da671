/*
 * Top-level form that wraps a single BrowserView and marks its browser as a popup that may close
 * its form. BrowserPanel creates one for each new-window request and sets its NavigatePanel after
 * construction, because the designer leaves it null.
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
    public class MyBrowserPopUp : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        public BrowserView browserView1;

        /// <summary>
        /// The browser flags are set after InitializeComponent because browserView1 is created
        /// there.
        /// </summary>
        public MyBrowserPopUp()
        {
            InitializeComponent();

            browserView1.TheBrowser.AllowFormClose = true;
            browserView1.TheBrowser.IsPopupWindow  = true;

        }

        /// <summary>
        /// Builds the window icon from the online bitmap's icon handle when the form loads.
        /// </summary>
        private void MyBrowserPopUp_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.FromHandle(Images.online.GetHicon());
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

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyBrowserPopUp));
            this.browserView1 = new ZalroRix.PaymentComponents.PCBrowser.BrowserView();
            this.SuspendLayout();
            // 
            // browserView1
            // 
            resources.ApplyResources(this.browserView1, "browserView1");
            this.browserView1.MainNaviBar = null;
            this.browserView1.MinimumSize = new System.Drawing.Size(20, 20);
            this.browserView1.Name = "browserView1";
            this.browserView1.NavigatePanel = null;
            // 
            // MyBrowserPopUp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browserView1);
            this.Name = "MyBrowserPopUp";
            this.Load += new System.EventHandler(this.MyBrowserPopUp_Load);
            this.ResumeLayout(false);

		}

    }
}
