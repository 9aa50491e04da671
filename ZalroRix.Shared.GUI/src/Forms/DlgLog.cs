/*
 * Hosts the log analyser control in a fixed-size dialog. The constructor gives it the log path and
 * the mail recipient from the app settings. The change-path button opens a folder browser that
 * starts at the current path and applies the chosen folder only when the user confirms with OK.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgLog : Form
	{
		/// <summary>
		/// The components container.
		/// </summary>
		private System.ComponentModel.IContainer	components;
		private ZalroRix.Shared.GUI.Controls.GlassButton			pbClose;
		private ZalroRix.Shared.GUI.Controls.GlassButton			pbChangeLogPath;
		private LogAnalyserCtrl	logAnalyserCtrl;

		public DlgLog(string logPath)
		{
			InitializeComponent();

			logAnalyserCtrl.LogPath = logPath;
			// The AppSettings indexer returns null when the LogMailRecipient key is missing, so
			// the control then gets a null recipient.
			logAnalyserCtrl.MailRecipient = ConfigurationManager.AppSettings["LogMailRecipient"];
		}

		#region GUI

		void OnCloseClick(object sender, EventArgs e)
		{
			Close();
		}

		void OnChangeLogPathClick(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg=new FolderBrowserDialog();
			dlg.ShowNewFolderButton=false;
			dlg.SelectedPath = logAnalyserCtrl.LogPath;
			// Cancelling the browser leaves the current log path unchanged.
			if(dlg.ShowDialog(this)==DialogResult.OK)
			{
				logAnalyserCtrl.LogPath = dlg.SelectedPath;
			}
		}

		private void DlgLog_Load(object sender, EventArgs e)
		{
			// The window icon is built at load time from the embedded log bitmap.
			Icon=Icon.FromHandle(Images.log.GetHicon());
		}
		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLog));
            this.pbClose = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.pbChangeLogPath = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.logAnalyserCtrl = new ZalroRix.Shared.GUI.Controls.LogAnalyserCtrl();
            this.SuspendLayout();
            // 
            // pbClose
            // 
            resources.ApplyResources(this.pbClose, "pbClose");
            this.pbClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pbClose.Name = "pbClose";
            this.pbClose.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // pbChangeLogPath
            // 
            resources.ApplyResources(this.pbChangeLogPath, "pbChangeLogPath");
            this.pbChangeLogPath.Name = "pbChangeLogPath";
            this.pbChangeLogPath.Click += new System.EventHandler(this.OnChangeLogPathClick);
            // 
            // logAnalyserCtrl
            // 
            resources.ApplyResources(this.logAnalyserCtrl, "logAnalyserCtrl");
            this.logAnalyserCtrl.LogPath = "";
            this.logAnalyserCtrl.Name = "logAnalyserCtrl";
            // 
            // DlgLog
            // 
            this.AcceptButton = this.pbClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pbClose;
            this.Controls.Add(this.pbClose);
            this.Controls.Add(this.pbChangeLogPath);
            this.Controls.Add(this.logAnalyserCtrl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DlgLog_Load);
            this.ResumeLayout(false);
		}
		#endregion
	}
}
