/*
 * Shows a modal, topmost notice with a license key, links to the web site and online shop, and a
 * register button. The register button picks the test or production registration URL template by
 * environment stage, fills it with the key and the product name read from ProductInformation,
 * opens it through the shell and closes the dialog. OK only closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentStudio.Forms
{
    public class InfoAddressUnknown : DlgParent
    {
        #region Finals
        string licenseKey = string.Empty;
        string product = String.Empty;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private Label lbText;
        private Label lbLicenseKey;
        private Label lbLicenseKey_;
        private LinkLabel linkLabel2;
        private LinkLabel linkWeb;
        private Label lbShop;
        private Label label1;
        private GlassButton pbOK;
        private GlassButton pbRegister;
        #endregion

        #region Public and override

        /// <summary>
        /// The key is shown in lbLicenseKey and kept for building the registration URL; TopMost
        /// keeps the dialog above other windows.
        /// </summary>
        public InfoAddressUnknown( string licenseKey, string productName )
        {
            InitializeComponent();
            lbLicenseKey.Text = licenseKey;
            this.licenseKey = licenseKey;
            this.product = productName;
            this.TopMost = true;
        }

        /// <summary>
        /// Blocks the caller until the user closes the dialog, since ShowDialog is modal.
        /// </summary>
        public static void Display( string licenseKey, string productName )
        {
            InfoAddressUnknown dlg = new InfoAddressUnknown( licenseKey, productName );
            dlg.ShowDialog();
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        void OnWebLinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            e.Link.Visited = true;
            System.Diagnostics.Process.Start( Strings.WEB_URL );
        }

        void OnOnlineShopLinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            e.Link.Visited = true;
            System.Diagnostics.Process.Start( Strings.SELLAZA_SHOP_URL );
        }

        void OnOkClick( object sender, EventArgs e )
        {
            Close();
        }

        void OnRegisterClick( object sender, EventArgs e )
        {
            string sBrowserURL = string.Empty;
            string product = ProductInformation.Get(DbOpenMode.ReadOnly).Product;
            // Only an exact "Test" stage selects the test template; any other value, including a
            // different letter case, uses the production one.
            if (ZalroRix.Shared.Core.Init.InitEnvironment.GetStage() == "Test")
            {
                sBrowserURL = Strings.TestWebShopRegistrationURL;
            }
            else
            {
                sBrowserURL = Strings.WebShopRegistrationURL;
            }
            // Fills {0} with the license key and {1} with the product; a template without those
            // placeholders is returned unchanged.
            sBrowserURL = string.Format(sBrowserURL, licenseKey, product);

            System.Diagnostics.ProcessStartInfo oInfo = new System.Diagnostics.ProcessStartInfo();
            oInfo.FileName = sBrowserURL;
            // Shell execution lets the operating system open the URL in the default browser
            // instead of treating it as an executable path.
            oInfo.UseShellExecute = true;

            System.Diagnostics.Process.Start(oInfo);
            Close();
        }

        #region Designer

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( InfoAddressUnknown ) );
            this.lbLicenseKey_ = new Label();
            this.lbLicenseKey = new Label();
            this.lbText = new Label();
            this.label1 = new Label();
            this.linkWeb = new LinkLabel();
            this.lbShop = new Label();
            this.linkLabel2 = new LinkLabel();
            this.pbOK = new GlassButton();
            this.pbRegister = new GlassButton();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = SystemColors.ControlDark;
            this.customPanel.Controls.Add( this.linkLabel2 );
            this.customPanel.Controls.Add( this.linkWeb );
            this.customPanel.Controls.Add( this.lbShop );
            this.customPanel.Controls.Add( this.label1 );
            this.customPanel.Controls.Add( this.lbText );
            this.customPanel.Controls.Add( this.lbLicenseKey );
            this.customPanel.Controls.Add( this.lbLicenseKey_ );
            resources.ApplyResources( this.customPanel, "customPanel" );
            // 
            // lbLicenseKey_
            // 
            resources.ApplyResources( this.lbLicenseKey_, "lbLicenseKey_" );
            this.lbLicenseKey_.Name = "lbLicenseKey_";
            // 
            // lbLicenseKey
            // 
            resources.ApplyResources( this.lbLicenseKey, "lbLicenseKey" );
            this.lbLicenseKey.Name = "lbLicenseKey";
            // 
            // lbText
            // 
            resources.ApplyResources( this.lbText, "lbText" );
            this.lbText.Name = "lbText";
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // linkWeb
            // 
            resources.ApplyResources( this.linkWeb, "linkWeb" );
            this.linkWeb.Name = "linkWeb";
            this.linkWeb.TabStop = true;
            this.linkWeb.LinkClicked += new LinkLabelLinkClickedEventHandler( this.OnWebLinkClicked );
            // 
            // lbShop
            // 
            resources.ApplyResources( this.lbShop, "lbShop" );
            this.lbShop.Name = "lbShop";
            // 
            // linkLabel2
            // 
            resources.ApplyResources( this.linkLabel2, "linkLabel2" );
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.TabStop = true;
            this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler( this.OnOnlineShopLinkClicked );
            // 
            // pbOK
            // 
            resources.ApplyResources( this.pbOK, "pbOK" );
            this.pbOK.Name = "pbOK";
            this.pbOK.Click += new EventHandler( this.OnOkClick );
            // 
            // pbRegister
            // 
            resources.ApplyResources( this.pbRegister, "pbRegister" );
            this.pbRegister.Name = "pbRegister";
            this.pbRegister.Click += new EventHandler( this.OnRegisterClick );
            // 
            // InfoAddressUnknown
            // 
            this.AcceptButton = this.pbOK;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add( this.pbOK );
            this.Controls.Add( this.pbRegister );
            this.Name = "InfoAddressUnknown";
            this.Controls.SetChildIndex( this.pbRegister, 0 );
            this.Controls.SetChildIndex( this.pbOK, 0 );
            this.Controls.SetChildIndex( this.customPanel, 0 );
            this.customPanel.ResumeLayout( false );
            this.customPanel.PerformLayout();
            this.ResumeLayout( false );
        }

        #endregion
    }
}
