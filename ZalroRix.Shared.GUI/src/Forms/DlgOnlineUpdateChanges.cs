/*
 * Shows the change list of an update in an embedded browser. Load builds the HTML from an embedded
 * template and one table row per update file. Shown captures the browser height and may collapse
 * the details. The details button then toggles the browser and grows or shrinks the form by that
 * height. When the install question is shown, Install closes with DialogResult.Yes and Close with
 * Cancel.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Text;

using WelleTro.SELLAZAUpdate.Shared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgOnlineUpdateChanges : DlgParent
	{
		private System.Windows.Forms.Label lbIntro;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnClose;
		private System.Windows.Forms.WebBrowser webBrowser;
		private readonly UpdateInfos updateInfos;
		private readonly bool showDetailsAtStart;
		private readonly bool showInstallQuery;
		private ZalroRix.Shared.GUI.Controls.GlassButton tbInstall;
		private System.Windows.Forms.Label lbQuestion;
		private ZalroRix.Shared.GUI.Controls.GlassButton tbnDetails;
		private System.Windows.Forms.PictureBox updatePicture;
		/// <summary>
		/// Zero until Shown runs; FlipDetailsVisible adds or subtracts it, so toggling earlier
		/// would not resize the form.
		/// </summary>
		private int browserHeight;
		
		public DlgOnlineUpdateChanges(UpdateInfos updateInfos, bool showDetailsAtStart, bool showInstallQuery)
		{
			InitializeComponent();
			this.updateInfos = updateInfos;
			this.showDetailsAtStart = showDetailsAtStart;
			this.showInstallQuery = showInstallQuery;
		}


		/// <summary>
		/// Allow website to be clicked only
		/// </summary>
		private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			// Setting DocumentText navigates to about:blank, so that must pass. Every other
			// navigation is cancelled, and only http or https addresses are opened in the external
			// browser.
			if ((e.Url != null) && !String.Equals(e.Url.AbsoluteUri, "about:blank") && !string.IsNullOrEmpty(e.Url.AbsoluteUri))
			{
				e.Cancel = true;
				if (String.Equals(e.Url.Scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase) ||
					String.Equals(e.Url.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase))
				{
					System.Diagnostics.Process.Start(e.Url.ToString());
				}
			}
		}

		private void tbInstall_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, so Yes reaches the caller of
			// ShowDialog.
			DialogResult = DialogResult.Yes;
		}

		private void DlgOnlineUpdateChanges_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			webBrowser.Dispose();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void DlgOnlineUpdateChanges_Load(object sender, System.EventArgs e)
		{
			string html;

			// The template must be embedded under exactly this resource name and read as UTF-8.
			using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZalroRix.Shared.GUI.Resources.PatchDisplay.html"),Encoding.UTF8))
			{
				html = sr.ReadToEnd();
			}

			// Real braces are doubled so String.Format keeps them, then square brackets become
			// placeholders; "a{b} [0]" becomes "a{{b}} {0}". A template therefore cannot contain
			// literal square brackets.
			html = html.Replace("{", "{{").Replace("}", "}}").Replace('[', '{').Replace(']', '}');

			StringBuilder sbDetails = new StringBuilder();
			foreach (UpdateFileInfo updateFileInfo in updateInfos.UpdateFileInfos)
			{				
				string desc;
				// English, French and Italian pick their own text; any other language falls to
				// German.
				switch(UserContext.Instance.Language) {
					case Constants.UserLanguage.English:
						desc = updateFileInfo.FullDescriptionEN;
						break;
					case Constants.UserLanguage.French:
						desc = updateFileInfo.FullDescriptionFR;
						break;
					case Constants.UserLanguage.Italian:
						desc = updateFileInfo.FullDescriptionIT;
						break;
					default:
						desc = updateFileInfo.FullDescriptionDE;
						break;
				};
				// An empty translation also falls back to the German description.
				if (String.IsNullOrEmpty(desc))
					desc = updateFileInfo.FullDescriptionDE;

				sbDetails.Append("<tr><td><div>").Append(updateFileInfo.Title).Append("</div><td>");
				sbDetails.Append(desc).Append("</td></tr>");
			}

			// Placeholder 0 receives the list name, 1 the description and 2 the generated rows.
			webBrowser.DocumentText = String.Format(html, Strings.OnlineUpdateChangeListName, Strings.OnlineUpdateChangeListDescription, sbDetails.ToString());

			// In the view-only case the Close button becomes the Enter key target; the details
			// toggle is also hidden when details are shown from the start.
			if (!showInstallQuery)
			{
				tbInstall.Visible = false;
				lbQuestion.Visible = false;
				AcceptButton = btnClose;
				btnClose.Text = Strings.String148;
				if (showDetailsAtStart) tbnDetails.Visible = false;
			}
		}

		private void tbnDetails_Click(object sender, System.EventArgs e)
		{
			FlipDetailsVisible();
		}

		/// <summary>
		/// The browser starts visible from the designer, so the first call collapses it and shrinks
		/// the form.
		/// </summary>
		private void FlipDetailsVisible()
		{
			webBrowser.Visible = !webBrowser.Visible;
			if (webBrowser.Visible)
			{
				Height += browserHeight;

				tbnDetails.Text = tbnDetails.Text.Replace("►", "▼");
			}
			else
			{
				// collapsing the rest                
				tbnDetails.Text = tbnDetails.Text.Replace("▼", "►");
				Height -= browserHeight;
			}
		}

		private void DlgOnlineUpdateChanges_Shown(object sender, System.EventArgs e)
		{
			// Read here, after layout, so the height is the browser's laid-out size before any
			// collapse.
			browserHeight = webBrowser.Height;
			if (!showDetailsAtStart)
				FlipDetailsVisible();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgOnlineUpdateChanges));
			this.lbIntro = new System.Windows.Forms.Label();
			this.btnClose = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.tbInstall = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbQuestion = new System.Windows.Forms.Label();
			this.tbnDetails = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.updatePicture = new System.Windows.Forms.PictureBox();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updatePicture)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			this.customPanel.Controls.Add(this.updatePicture);
			this.customPanel.Controls.Add(this.tbnDetails);
			this.customPanel.Controls.Add(this.webBrowser);
			this.customPanel.Controls.Add(this.lbIntro);
			this.helpProvider.SetHelpKeyword(this.customPanel, resources.GetString("customPanel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.customPanel, resources.GetString("customPanel.HelpString"));
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// lbIntro
			// 
			resources.ApplyResources(this.lbIntro, "lbIntro");
			this.helpProvider.SetHelpKeyword(this.lbIntro, resources.GetString("lbIntro.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.lbIntro, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lbIntro.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.lbIntro, resources.GetString("lbIntro.HelpString"));
			this.lbIntro.Name = "lbIntro";
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.helpProvider.SetHelpKeyword(this.btnClose, resources.GetString("btnClose.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.btnClose, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnClose.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.btnClose, resources.GetString("btnClose.HelpString"));
			this.btnClose.Name = "btnClose";
			this.btnClose.OuterBorderColor = System.Drawing.Color.Gray;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// webBrowser
			// 
			resources.ApplyResources(this.webBrowser, "webBrowser");
			this.webBrowser.AllowWebBrowserDrop = false;
			this.helpProvider.SetHelpKeyword(this.webBrowser, resources.GetString("webBrowser.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.webBrowser, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("webBrowser.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.webBrowser, resources.GetString("webBrowser.HelpString"));
			this.webBrowser.IsWebBrowserContextMenuEnabled = false;
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.ScriptErrorsSuppressed = true;
			this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
			// 
			// tbInstall
			// 
			resources.ApplyResources(this.tbInstall, "tbInstall");
			this.helpProvider.SetHelpKeyword(this.tbInstall, resources.GetString("tbInstall.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.tbInstall, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tbInstall.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.tbInstall, resources.GetString("tbInstall.HelpString"));
			this.tbInstall.Name = "tbInstall";
			this.tbInstall.OuterBorderColor = System.Drawing.Color.Gray;
			this.tbInstall.Click += new System.EventHandler(this.tbInstall_Click);
			// 
			// lbQuestion
			// 
			resources.ApplyResources(this.lbQuestion, "lbQuestion");
			this.helpProvider.SetHelpKeyword(this.lbQuestion, resources.GetString("lbQuestion.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.lbQuestion, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lbQuestion.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.lbQuestion, resources.GetString("lbQuestion.HelpString"));
			this.lbQuestion.Name = "lbQuestion";
			// 
			// tbnDetails
			// 
			resources.ApplyResources(this.tbnDetails, "tbnDetails");
			this.helpProvider.SetHelpKeyword(this.tbnDetails, resources.GetString("tbnDetails.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.tbnDetails, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tbnDetails.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.tbnDetails, resources.GetString("tbnDetails.HelpString"));
			this.tbnDetails.Name = "tbnDetails";
			this.tbnDetails.OuterBorderColor = System.Drawing.Color.Gray;
			this.tbnDetails.Click += new System.EventHandler(this.tbnDetails_Click);
			// 
			// updatePicture
			// 
			resources.ApplyResources(this.updatePicture, "updatePicture");
			this.helpProvider.SetHelpKeyword(this.updatePicture, resources.GetString("updatePicture.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.updatePicture, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("updatePicture.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.updatePicture, resources.GetString("updatePicture.HelpString"));
			this.updatePicture.Image = ZalroRix.Shared.GUI.Images.update;
			this.updatePicture.Name = "updatePicture";
			this.updatePicture.TabStop = false;
			// 
			// DlgOnlineUpdateChanges
			// 
			this.AcceptButton = this.tbInstall;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.lbQuestion);
			this.Controls.Add(this.tbInstall);
			this.Controls.Add(this.btnClose);
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.Name = "DlgOnlineUpdateChanges";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgOnlineUpdateChanges_FormClosed);
			this.Load += new System.EventHandler(this.DlgOnlineUpdateChanges_Load);
			this.Shown += new System.EventHandler(this.DlgOnlineUpdateChanges_Shown);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.tbInstall, 0);
			this.Controls.SetChildIndex(this.lbQuestion, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.updatePicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
