/*
 * Presents the evaluation-period dialog, which reports the days left and offers to continue
 * testing, quit, or enter a license key. OnFormClosing cancels every close until closeAllowed is
 * set. Only the two buttons and a successful license check set it, and ControlBox is off, so the
 * title bar and Alt+F4 cannot dismiss the dialog. Checking a key disables the input, shows the
 * marquee bar and runs the online check on bgWorkerLicense. The completed handler re-enables input
 * and reports the status, closing the dialog on Ok. Quitting returns DialogResult.Abort to the
 * caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentStudio.Forms
{
    public class InfoDemoTime : DlgParent
    {
        #region Fields
        private bool closeAllowed;
        private string oldLicenseKey;
        #endregion

        #region Controls
        private IContainer components;
        private GlassButton pbTest;
        private Label lbInfo;
        private GlassButton pbClose;
        private LinkLabel linkOnlineShop;
        private GroupBox groupBox1;
        private MaskedTextBox tbLicenseKey;
        private GlassButton pbCheckKey;
        private PictureBox picKey;
        private Label lbLinkOnlineShop;
        private Label lbWeb;
        private LinkLabel linkWeb;
        private BackgroundWorker bgWorkerLicense;
        private ProgressBar progressBar;
        private Label labelTitleForLinks;
        private LinkLabel linkLabel1;
        #endregion

        #region Public and Override Methods
        /// <summary>
        /// With 0 days left the continue-testing button is disabled and the expired text is shown;
        /// any other value, such as 5, is formatted into the not-expired text.
        /// </summary>
        public InfoDemoTime( int nbDaysLeft )
        {
            InitializeComponent();

            ShowInTaskbar = true;
            Icon = UserContext.Instance.ProgramIcon;
            if ( nbDaysLeft == 0 )
            {
                pbTest.Enabled = false;
                lbInfo.Text = Strings.EVALUATIONTIME_EXPIRED;
            }
            else
                lbInfo.Text = string.Format( Strings.EVALUATIONTIME_NOT_EXPIRED, nbDaysLeft );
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

        void OnContinueTestingClick( object sender, EventArgs e )
        {
            closeAllowed = true;
            Close();
        }

        void OnCloseClick( object sender, EventArgs e )
        {
            closeAllowed = true;
            UserContext.Instance.SuppressSafeOnExit = true;
            this.DialogResult = DialogResult.Abort; // tells the loader to abort / exit app
            Close();
        }

        void OnSellazaShopClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            e.Link.Visited = true;
            System.Diagnostics.Process.Start( Strings.SELLAZA_SHOP_URL );
        }

        void OnWebClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            e.Link.Visited = true;
            System.Diagnostics.Process.Start( Strings.WEB_URL );
        }

        void OnCheckKeyClick( object sender, EventArgs e )
        {
            // The IsBusy check ignores clicks while a check runs, and
            // SwitchRemoteActionStatus(false) also disables the button and key box so the key
            // cannot change mid-check.
            if ( bgWorkerLicense.IsBusy == false )
            {
                SwitchRemoteActionStatus( false );
                bgWorkerLicense.RunWorkerAsync();
            }
        }

        void SwitchRemoteActionStatus( bool enable )
        {
            pbCheckKey.Enabled = enable;
            tbLicenseKey.Enabled = enable;
            progressBar.Visible = !enable;
        }

        /// <summary>
        /// Cancels the close unless closeAllowed was set first, so every handler that closes the
        /// form must set it before calling Close.
        /// </summary>
        void OnFormClosing( object sender, FormClosingEventArgs e )
        {
            e.Cancel = !closeAllowed;
        }

        /// <summary>
        /// Runs on the worker thread; the status goes back through e.Result, and any exception
        /// reaches the completed handler as e.Error rather than being caught here.
        /// </summary>
        void OnWorkerLicenseDoWork( object sender, DoWorkEventArgs e )
        {
            ProductInformation productInformation = ProductInformation.Get(DbOpenMode.ReadOnly);
            oldLicenseKey = productInformation.LicenseKey;

            int licenseDays;
            LicenseKeyChecker.LicenseStatus status = LicenseKeyChecker.CheckLicenseOnlineAndUpdateLocalProductInformation(tbLicenseKey.Text, CheckOnlineUpdate.GetCallbackHandler(), out licenseDays);
            e.Result = status;
        }

        void OnWorkerLicenseRunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            // Runs back on the UI thread; input is re-enabled first so that the user can retry
            // whatever the outcome.
            SwitchRemoteActionStatus( true );

            if ( e.Error != null )
            {
                // Errors go to the shared handler with this form as owner; closeAllowed stays
                // false, so the dialog remains open.
                CheckOnlineUpdate.ProcessOnlineUpdateException( Strings.CheckLicenseError, e.Error, this, true );
            }
            else if ( e.Result != null )
            {
                LicenseKeyChecker.LicenseStatus status = ( LicenseKeyChecker.LicenseStatus ) e.Result;

                // Only an Ok status lets the dialog close; every other status shows an error and
                // leaves it open for another key.
                if ( status == LicenseKeyChecker.LicenseStatus.Ok )
                {
                    MessageBox.Show( LicenseKeyChecker.GetMessageText( status ), LicenseKeyChecker.MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1 );
                    closeAllowed = true;
                    Close();
                }
                else
                {
                    // Waits one second on the UI thread before the error box, so the window does
                    // not respond during that pause.
                    System.Threading.Thread.Sleep(1000);
                    MessageBox.Show( LicenseKeyChecker.GetMessageText( status ), LicenseKeyChecker.MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1 );
                }
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            e.Link.Visited = true;
            System.Diagnostics.Process.Start("https://shop.example/");
        }

        #region Designer

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( InfoDemoTime ) );
            this.pbTest = new GlassButton();
            this.lbInfo = new Label();
            this.pbClose = new GlassButton();
            this.linkOnlineShop = new LinkLabel();
            this.groupBox1 = new GroupBox();
            this.progressBar = new ProgressBar();
            this.tbLicenseKey = new MaskedTextBox();
            this.pbCheckKey = new GlassButton();
            this.picKey = new PictureBox();
            this.lbLinkOnlineShop = new Label();
            this.lbWeb = new Label();
            this.linkWeb = new LinkLabel();
            this.bgWorkerLicense = new BackgroundWorker();
            this.labelTitleForLinks = new Label();
            this.linkLabel1 = new LinkLabel();
            this.groupBox1.SuspendLayout();
            ( ( ISupportInitialize ) this.picKey ).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            this.customPanel.BackColor = SystemColors.Control;
            resources.ApplyResources( this.customPanel, "customPanel" );
            this.helpProvider.SetShowHelp( this.customPanel, ( bool ) resources.GetObject( "customPanel.ShowHelp" ) );
            // 
            // helpProvider
            // 
            resources.ApplyResources( this.helpProvider, "helpProvider" );
            // 
            // pbTest
            // 
            resources.ApplyResources( this.pbTest, "pbTest" );
            this.pbTest.Name = "pbTest";
            this.helpProvider.SetShowHelp( this.pbTest, ( bool ) resources.GetObject( "pbTest.ShowHelp" ) );
            this.pbTest.Click += new EventHandler( this.OnContinueTestingClick );
            // 
            // lbInfo
            // 
            resources.ApplyResources( this.lbInfo, "lbInfo" );
            this.lbInfo.Name = "lbInfo";
            this.helpProvider.SetShowHelp( this.lbInfo, ( bool ) resources.GetObject( "lbInfo.ShowHelp" ) );
            // 
            // pbClose
            // 
            resources.ApplyResources( this.pbClose, "pbClose" );
            this.pbClose.Name = "pbClose";
            this.helpProvider.SetShowHelp( this.pbClose, ( bool ) resources.GetObject( "pbClose.ShowHelp" ) );
            this.pbClose.Click += new EventHandler( this.OnCloseClick );
            // 
            // linkOnlineShop
            // 
            resources.ApplyResources( this.linkOnlineShop, "linkOnlineShop" );
            this.linkOnlineShop.Name = "linkOnlineShop";
            this.helpProvider.SetShowHelp( this.linkOnlineShop, ( bool ) resources.GetObject( "linkOnlineShop.ShowHelp" ) );
            this.linkOnlineShop.TabStop = true;
            this.linkOnlineShop.LinkClicked += new LinkLabelLinkClickedEventHandler( this.OnSellazaShopClicked );
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add( this.progressBar );
            this.groupBox1.Controls.Add( this.tbLicenseKey );
            this.groupBox1.Controls.Add( this.pbCheckKey );
            resources.ApplyResources( this.groupBox1, "groupBox1" );
            this.groupBox1.Name = "groupBox1";
            this.helpProvider.SetShowHelp( this.groupBox1, ( bool ) resources.GetObject( "groupBox1.ShowHelp" ) );
            this.groupBox1.TabStop = false;
            // 
            // progressBar
            // 
            resources.ApplyResources( this.progressBar, "progressBar" );
            this.progressBar.Name = "progressBar";
            this.helpProvider.SetShowHelp( this.progressBar, ( bool ) resources.GetObject( "progressBar.ShowHelp" ) );
            this.progressBar.Style = ProgressBarStyle.Marquee;
            // 
            // tbLicenseKey
            // 
            resources.ApplyResources( this.tbLicenseKey, "tbLicenseKey" );
            this.tbLicenseKey.Name = "tbLicenseKey";
            this.helpProvider.SetShowHelp( this.tbLicenseKey, ( bool ) resources.GetObject( "tbLicenseKey.ShowHelp" ) );
            // 
            // pbCheckKey
            // 
            resources.ApplyResources( this.pbCheckKey, "pbCheckKey" );
            this.pbCheckKey.Name = "pbCheckKey";
            this.helpProvider.SetShowHelp( this.pbCheckKey, ( bool ) resources.GetObject( "pbCheckKey.ShowHelp" ) );
            this.pbCheckKey.Click += new EventHandler( this.OnCheckKeyClick );
            // 
            // picKey
            // 
            this.picKey.BackColor = Color.Transparent;
            this.picKey.Image = Images.key32;
            resources.ApplyResources( this.picKey, "picKey" );
            this.picKey.Name = "picKey";
            this.helpProvider.SetShowHelp( this.picKey, ( bool ) resources.GetObject( "picKey.ShowHelp" ) );
            this.picKey.TabStop = false;
            // 
            // lbLinkOnlineShop
            // 
            resources.ApplyResources( this.lbLinkOnlineShop, "lbLinkOnlineShop" );
            this.lbLinkOnlineShop.Name = "lbLinkOnlineShop";
            this.helpProvider.SetShowHelp( this.lbLinkOnlineShop, ( bool ) resources.GetObject( "lbLinkOnlineShop.ShowHelp" ) );
            // 
            // lbWeb
            // 
            resources.ApplyResources( this.lbWeb, "lbWeb" );
            this.lbWeb.Name = "lbWeb";
            this.helpProvider.SetShowHelp( this.lbWeb, ( bool ) resources.GetObject( "lbWeb.ShowHelp" ) );
            // 
            // linkWeb
            // 
            resources.ApplyResources( this.linkWeb, "linkWeb" );
            this.linkWeb.Name = "linkWeb";
            this.helpProvider.SetShowHelp( this.linkWeb, ( bool ) resources.GetObject( "linkWeb.ShowHelp" ) );
            this.linkWeb.TabStop = true;
            this.linkWeb.LinkClicked += new LinkLabelLinkClickedEventHandler( this.OnWebClicked );
            // 
            // bgWorkerLicense
            // 
            this.bgWorkerLicense.DoWork += new DoWorkEventHandler( this.OnWorkerLicenseDoWork );
            this.bgWorkerLicense.RunWorkerCompleted += new RunWorkerCompletedEventHandler( this.OnWorkerLicenseRunWorkerCompleted );
            // 
            // labelTitleForLinks
            // 
            resources.ApplyResources( this.labelTitleForLinks, "labelTitleForLinks" );
            this.labelTitleForLinks.Name = "labelTitleForLinks";
            this.helpProvider.SetShowHelp( this.labelTitleForLinks, ( bool ) resources.GetObject( "labelTitleForLinks.ShowHelp" ) );
            // 
            // linkLabel1
            // 
            resources.ApplyResources( this.linkLabel1, "linkLabel1" );
            this.linkLabel1.Name = "linkLabel1";
            this.helpProvider.SetShowHelp( this.linkLabel1, ( bool ) resources.GetObject( "linkLabel1.ShowHelp" ) );
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler( this.linkLabel1_LinkClicked );
            // 
            // InfoDemoTime
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add( this.linkLabel1 );
            this.Controls.Add( this.labelTitleForLinks );
            this.Controls.Add( this.lbWeb );
            this.Controls.Add( this.lbLinkOnlineShop );
            this.Controls.Add( this.picKey );
            this.Controls.Add( this.linkWeb );
            this.Controls.Add( this.linkOnlineShop );
            this.Controls.Add( this.groupBox1 );
            this.Controls.Add( this.lbInfo );
            this.Controls.Add( this.pbTest );
            this.Controls.Add( this.pbClose );
            this.HelpButton = true;
            this.helpProvider.SetHelpNavigator( this, ( HelpNavigator ) resources.GetObject( "$this.HelpNavigator" ) );
            this.Name = "InfoDemoTime";
            this.helpProvider.SetShowHelp( this, ( bool ) resources.GetObject( "$this.ShowHelp" ) );
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler( this.OnFormClosing );
            this.Controls.SetChildIndex( this.pbClose, 0 );
            this.Controls.SetChildIndex( this.pbTest, 0 );
            this.Controls.SetChildIndex( this.customPanel, 0 );
            this.Controls.SetChildIndex( this.lbInfo, 0 );
            this.Controls.SetChildIndex( this.groupBox1, 0 );
            this.Controls.SetChildIndex( this.linkOnlineShop, 0 );
            this.Controls.SetChildIndex( this.linkWeb, 0 );
            this.Controls.SetChildIndex( this.picKey, 0 );
            this.Controls.SetChildIndex( this.lbLinkOnlineShop, 0 );
            this.Controls.SetChildIndex( this.lbWeb, 0 );
            this.Controls.SetChildIndex( this.labelTitleForLinks, 0 );
            this.Controls.SetChildIndex( this.linkLabel1, 0 );
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            ( ( ISupportInitialize ) this.picKey ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion
    }
}
