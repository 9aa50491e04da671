/*
 * Shows an HTML license agreement in an embedded browser, choosing the file by the current UI
 * language. When acceptance is required, CheckScrollState enables the accept button once the user
 * has scrolled close to the end of the document. It is called after each document load, on each
 * scroll of the page and when a resize ends. CheckLicenseAgreement opens the dialog only when no
 * marker file exists for the install folder, and writes that marker after acceptance so later
 * calls return without showing anything. Links to anything other than local files are opened
 * outside the dialog.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Configuration.Assemblies;
using System.Windows.Forms;
using System.Web;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.PayMaker32Interface;
using System.Globalization;
using Ionic.Zip;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Form to show License agreement
    /// </summary>
    public class DlgLicenseAgreement : System.Windows.Forms.Form
    {
        /// <summary>
        /// File name of checked file
        /// </summary>
        private const string FileName = "LicenseAgreement";

        /// <summary>
        /// Set to true when user has to accept
        /// </summary>
        private readonly bool userHasToAccept;

        #region Constructors

        /// <summary>
        /// Create form
        /// </summary>
        public DlgLicenseAgreement(bool showInTaskbar, bool userHasToAccept)
        {
            // The designer code creates the controls and wires the events, so the assignments
            // after it override the resource values.
            InitializeComponent();
            this.ShowInTaskbar = showInTaskbar;
            // The window icon is shown only when the dialog also appears in the taskbar.
            this.ShowIcon = showInTaskbar;
            this.userHasToAccept = userHasToAccept;
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Dialog has been loaded
        /// </summary>
        private void DlgLicenseAgreement_Load(object sender, EventArgs e)
        {
            Icon = UserContext.Instance.ProgramIcon;
            Text = String.Format("{0} - {1}", ProductInformation.GetProductTitle(), Strings.LicenseAgreementTitle);
            string ProgPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // A German UI culture ("de") gives eula_de.html; a language with no matching file
            // falls back to eula_de.html, which is not checked for existence.
            string htmlFile = Path.Combine(ProgPath, "eula_" + lang + ".html");
            if (!File.Exists(htmlFile))
                htmlFile = Path.Combine(ProgPath, "eula_de.html");
            // In view-only mode the exit button is relabelled and becomes the Enter key target,
            // and the accept button and the hint are hidden.
            if (!userHasToAccept)
            {
                btnExit.Text = Strings.String148;
                btnOK.Visible = false;
                AcceptButton = btnExit;
                lblAcceptHint.Visible = false;
            }
            // This navigation uses a file URI, so the Navigating handler lets it load inside the
            // dialog.
            webBrowser.Navigate(new Uri(htmlFile));
        }
        #endregion
        /// <summary>
        /// Returns false only when the dialog was shown and closed with a result other than OK. It
        /// returns true when the marker exists or the common data path is empty. An exception is
        /// logged and leaves the current result unchanged.
        /// </summary>
        public static bool CheckLicenseAgreement()
        {
            bool OK = true;
            try
            {
                string AppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                if (!String.IsNullOrEmpty(AppDataFolder))
                {
                    string PP32AppFolder = System.IO.Path.Combine(System.IO.Path.Combine(AppDataFolder, "MELBETRA"), "Paymentstudio");
                    // The marker name ends with the name of the folder holding the program, so
                    // each install folder gets its own acceptance; a program folder named Pay1
                    // gives LicenseAgreementPay1.
                    string InstFolder = new DirectoryInfo(System.IO.Path.GetDirectoryName(UserContext.Instance.ProgramPath)).Name;
                    string EulaCheckFile = System.IO.Path.Combine(PP32AppFolder, FileName + InstFolder);
                    if (!File.Exists(EulaCheckFile))
                    {
                        // Show
                        using (DlgLicenseAgreement dlgEula = new DlgLicenseAgreement(true, true))
                        {
                            // Only btnOK returns OK; the exit button returns Abort, and closing
                            // the window also counts as refusal.
                            if (dlgEula.ShowDialog() != DialogResult.OK)
                                OK = false;
                            else
                                File.WriteAllText(EulaCheckFile, 
                                    String.Format("Accepted at {0} {1} from {2}, Version: {3}",
                                    DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), Environment.UserName, UserContext.Instance.ProgramVersion));
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                LogManager.Instance.WriteLogMsg(
                    LogManager.LogLevel.Error,
                    LogManager.LogType.FileAndConsole,
                    "Failed to show LicenseAgreement",
                    ex);
            }
            return OK;
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Any absolute URI not starting with "file:/" is stopped in the browser and handed to
            // Process.Start instead.
            if (e.Url != null && !String.IsNullOrEmpty(e.Url.AbsoluteUri) && !e.Url.AbsoluteUri.StartsWith("file:/"))
            {
                e.Cancel = true;
                Process.Start(e.Url.ToString());
            }
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (userHasToAccept)
            {
                HtmlDocument doc = webBrowser.Document;
                if (doc != null)
                {
                    if (doc.Body != null)
                    {
                        // Hooked after each completed load, because each load creates a new
                        // document window.
                        doc.Window.Scroll += new HtmlElementEventHandler(webBrowser_Scroll);
                    }
                }
                // Checked once right away so that a document short enough to fit without scrolling
                // enables the accept button immediately.
                CheckScrollState();
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            webBrowser.ShowPrintDialog();
        }

        private void webBrowser_Scroll(object sender, EventArgs e)
        {
            CheckScrollState();
        }
        private void CheckScrollState()
        {
            bool allowAccept = true;
            if (webBrowser != null)
            {
                HtmlDocument doc = webBrowser.Document;
                if (doc != null)
                {
                    if (doc.Body != null)
                    {
                        int visiblePartInPixel = doc.Window.Size.Height;
                        HtmlElementCollection htmlCollection = doc.GetElementsByTagName("HTML");
                        int htmlScroll =  htmlCollection.Count > 0 ? htmlCollection[0].ScrollTop : 0;
                        int htmlScrollHeight = htmlCollection.Count > 0 ? htmlCollection[0].ScrollRectangle.Height : 0;
                        // The 60 pixels are a tolerance. With ScrollTop 900 and a window height of
                        // 500, 900 + 500 + 60 = 1460 is at least a scroll height of 1450, so
                        // accepting is allowed. Without a browser, document or body, allowAccept
                        // stays true.
                        allowAccept = htmlScroll + visiblePartInPixel + 60 >= htmlScrollHeight;
                    }
                }
            }
            // The button is only ever enabled here and never disabled, so once the end has been
            // reached it stays enabled.
            if (allowAccept)
                btnOK.Enabled = true;
        }

        private void DlgLicenseAgreement_ResizeEnd(object sender, EventArgs e)
        {
            // Enlarging the window can bring the end into view without any scrolling.
            CheckScrollState();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private WebBrowser webBrowser;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOK;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnExit;
        private Label lblAcceptHint;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnPrint;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLicenseAgreement));
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnExit = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lblAcceptHint = new System.Windows.Forms.Label();
            this.btnPrint = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnExit.Name = "btnExit";
            // 
            // lblAcceptHint
            // 
            resources.ApplyResources(this.lblAcceptHint, "lblAcceptHint");
            this.lblAcceptHint.Name = "lblAcceptHint";
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // DlgLicenseAgreement
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.lblAcceptHint);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.webBrowser);
            this.Name = "DlgLicenseAgreement";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DlgLicenseAgreement_Load);
            this.ResizeEnd += new System.EventHandler(this.DlgLicenseAgreement_ResizeEnd);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
