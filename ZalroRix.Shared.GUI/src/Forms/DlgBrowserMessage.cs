/*
 * Shows an XML node in an embedded web browser dialog. On load, the node (or only its children) is
 * copied into a new XmlDocument, saved to a randomly named temp file with the caller's extension,
 * and opened by file URI. Navigation to any other kind of address is cancelled, and http, https
 * and mailto links are handed to the shell instead. On close the form disposes the browser and
 * icon, deletes the temp file, and can store the hide key so DisplayDialogEnabled later returns
 * false.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using ZalroRix.Shared.DAL;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.GUI.Forms
{
	/// <summary>
	/// Zeigt XML-Daten als Microsoft-Explorer-Fenster an.
	/// </summary>
	public class DlgBrowserMessage : DlgParent
	{
        /// <summary>
        /// Set only after Load has written the temp file and stays null when no content was given,
        /// so FormClosed then has nothing to delete.
        /// </summary>
        private string tempFilePath;
        private System.Xml.XmlNode content;
        private string fileExt;
        private string windowTitle;
        private bool importOnlyChildren;
        private string hideKey;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowser;
        private ZalroRix.Shared.GUI.Controls.GlassButton pbClose;
        private System.Windows.Forms.CheckBox cbHideDlg;

        /// <summary>
        /// A null windowTitle lets the page's own title drive the caption. A null hideOptionKey
        /// keeps the do-not-show-again box hidden, so no setting is written on close.
        /// </summary>
        public DlgBrowserMessage(System.Xml.XmlNode content, string fileExt, string windowTitle, bool importOnlyChildren, string hideOptionKey)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.content = content;
            this.fileExt = fileExt;
            this.windowTitle = windowTitle;
            this.importOnlyChildren = importOnlyChildren;

            if (windowTitle == null)
            {
                webBrowser.DocumentTitleChanged += new EventHandler(webBrowser_DocumentTitleChanged);
            }

            hideKey = hideOptionKey;

            if (hideKey != null)
            {
                cbHideDlg.Text = Strings.String48;
                cbHideDlg.Visible = true;
            }
        }

        /// <summary>
        /// Returns true, if the dlg is displayed by the user.
        /// </summary>
        public static bool DisplayDialogEnabled(string hideOptionKey)
        {
            bool returnValue = false;

            // A null key never reads the profile and counts as not hidden, so the result is true.
            // A missing stored value (null) is treated like false.
            bool? not_show_again = (hideOptionKey != null) ? DalUserData.GlobalSettings.GetProfileBool("MsgBoxCheck", hideOptionKey, false) : false;
            if ((!not_show_again.HasValue) || (!(bool)not_show_again))
            {
                returnValue = true;
            }

            return returnValue;
        }

		private void pbClose_Click(object sender, System.EventArgs e)
		{
            Close();
		}

        private void DlgSystemNews_FormClosed(object sender, FormClosedEventArgs e)
        {
            webBrowser.Dispose();
            Icon.Dispose();

            // A failed delete is only traced, so closing never throws because of the temp file.
            try
            {
                if (this.tempFilePath != null)
                {
                    System.IO.File.Delete(tempFilePath);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Failed to delete temporary SystemNews-File:" + ((ex == null) ? null : ex.ToString()));
            }

            // The box is made visible only when a hide key was passed, which keeps a null key from
            // being written.
            if ((cbHideDlg.Checked) && (cbHideDlg.Visible))
            {
                DalUserData.GlobalSettings.WriteProfileBool("MsgBoxCheck", hideKey, true);
            }
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url != null)
            {
                if (!string.IsNullOrEmpty(e.Url.AbsoluteUri))
                {
                    // The temp document itself loads through a file URI, so only that kind of
                    // address may load inside the embedded browser.
                    if (!e.Url.AbsoluteUri.StartsWith("file:/"))
                    {
                        e.Cancel = true;
                        // Other schemes are cancelled and dropped without opening anything.
                        if (IsExternalLink(e.Url))
                        {
                            System.Diagnostics.Process.Start(e.Url.ToString());
                        }
                    }
                }
            }
        }

        private static bool IsExternalLink(Uri url)
        {
            string scheme = url.Scheme;
            return string.Equals(scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase)
                || string.Equals(scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
                || string.Equals(scheme, Uri.UriSchemeMailto, StringComparison.OrdinalIgnoreCase);
        }

        private void DlgBrowserMessage_Load(object sender, EventArgs e)
        {
            // DocumentStream: Use URL instead of stream, otherwise we get
            // an access violation in the newer windows 10 versions under
            // KernelBase.9F65461E, RaiseException + 5E
            this.Text = windowTitle;
            Icon = Icon.FromHandle(Images.info.GetHicon());
            if (content != null)
            {
                XmlDocument news = new XmlDocument();
                XmlNode imported = news.ImportNode(content, true);
                if (importOnlyChildren)
                {
                    XmlNodeList kids = imported.ChildNodes;
                    // kids is a live list. A successful AppendChild moves the node out of
                    // imported, so Count drops and index i already points at the next child. If
                    // the append throws, as XmlDocument does for a second root element, Count is
                    // unchanged and i advances past that node. For example, with children element
                    // A, element B and a comment: A moves (i stays 0), B fails (i becomes 1), and
                    // the comment moves, after which 1 < 1 ends the loop.
                    for (int i = 0, lastCount = kids.Count; i < kids.Count; lastCount = kids.Count)
                    {
                        try
                        {
                            XmlNode node = kids[i];
                            news.AppendChild(node);
                        }
                        catch (Exception exception)
                        {
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warn, LogManager.LogType.G, "Failed to import system-news", exception);
                        }

                        //Remove-Operation is similar to Move!
                        if (kids.Count == lastCount)
                        {
                            i++;
                        }
                    }
                }
                else
                {
                    news.AppendChild(imported);
                }

                // GetRandomFileName already returns a name with a dot part, so the caller's
                // extension is appended after it, for example "a1b2c3d4.e5f.htm".
                tempFilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + this.fileExt);
                using (System.IO.FileStream tempFile = new FileStream(tempFilePath, FileMode.Create))
                {
                    news.Save(tempFile);
                }
                // Built from the absolute temp path, this is a file URI, so webBrowser_Navigating
                // lets it load.
                Uri url = new Uri(tempFilePath);
                webBrowser.Navigate(url, false);
            }
        }

        /// <summary>
        /// Subscribed only when the constructor got no window title.
        /// </summary>
        private void webBrowser_DocumentTitleChanged(object sender, System.EventArgs e)
        {
            this.Text = webBrowser.DocumentTitle;
        }

		#region Vom Windows Form Designer generierter Code

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

		/// <summary>
		/// pbClose is the AcceptButton and carries DialogResult.Cancel, so Enter also closes the
		/// dialog.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgBrowserMessage));
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.pbClose = new Shared.GUI.Controls.GlassButton();
            this.cbHideDlg = new System.Windows.Forms.CheckBox();
            this.customPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.webBrowser);
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            // 
            // pbClose
            // 
            resources.ApplyResources(this.pbClose, "pbClose");
            this.pbClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pbClose.Name = "pbClose";
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            // 
            // cbHideDlg
            // 
            resources.ApplyResources(this.cbHideDlg, "cbHideDlg");
            this.cbHideDlg.Name = "cbHideDlg";
            this.helpProvider.SetShowHelp(this.cbHideDlg, ((bool)(resources.GetObject("cbHideDlg.ShowHelp"))));
            this.cbHideDlg.UseVisualStyleBackColor = true;
            // 
            // DlgBrowserMessage
            // 
            this.AcceptButton = this.pbClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbHideDlg);
            this.Controls.Add(this.pbClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgBrowserMessage";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgSystemNews_FormClosed);
            this.Load += new System.EventHandler(this.DlgBrowserMessage_Load);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.pbClose, 0);
            this.Controls.SetChildIndex(this.cbHideDlg, 0);
            this.customPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
