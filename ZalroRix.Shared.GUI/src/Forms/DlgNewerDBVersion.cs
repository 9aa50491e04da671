/*
 * Reports that the database version does not match the program and searches online for an update.
 * Showing the form starts the search. A CheckOnlineUpdate driven by bgWorker1 reports back through
 * the nested handler, which calls ProcessUpdate, ProcessDownload or ProcessGetUpdateError. These
 * set the progress bar, result text, shop link, retry and install buttons. ProcessUpdate and
 * ProcessDownload share the ignoreUpdateInfos flag, so ProcessUpdate must run first for a download
 * to be offered. Install hands currUpdateInfos back to the same checker and exits the application
 * on success.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgNewerDBVersion : DlgParent
	{
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnInstall;
		private System.Windows.Forms.Label lbIntro;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lbProgress;
		private System.Windows.Forms.LinkLabel linkLabel2;
		private System.Windows.Forms.Label lbShop;
		private System.ComponentModel.BackgroundWorker bgWorker1;
		private System.Windows.Forms.Label lbPrgVersionText;
		private System.Windows.Forms.Label lbDBVersionText;
		private System.Windows.Forms.Label lbResult;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnRetry;
		/// <summary>
		/// Set only in StartUpdateSearch; btnInstall_Click reuses this instance, so install depends
		/// on a search having run.
		/// </summary>
		private ZalroRix.Shared.GUI.Classes.CheckOnlineUpdate checkUpdate;
		private WelleTro.SELLAZAUpdate.Shared.UpdateInfos currUpdateInfos;
		private ZalroRix.Shared.GUI.Controls.GlassButton tbUpdateDetails;
		/// <summary>
		/// Stays true unless ProcessUpdate finds updates and no administrator prompt is needed;
		/// ProcessDownload only enables install while it is false.
		/// </summary>
		private bool ignoreUpdateInfos = true;

		/// <summary>
		/// Adapts the checker's callbacks to the dialog. It holds the dialog so results reach the
		/// internal methods below.
		/// </summary>
		private class DlgNewUpdateResultHandler : CheckOnlineUpdate.IUpdateResultHandler
		{
			private readonly DlgNewerDBVersion dlg;

			public DlgNewUpdateResultHandler(DlgNewerDBVersion dlg)
			{
				this.dlg = dlg;
				
			}

			#region IUpdateResultHandler Members

			/// <summary>
			/// Always returns false after the dialog shows the failure state.
			/// </summary>
			public bool ProcessError(Exception e)
			{
				dlg.ProcessGetUpdateError(e);
				return false;
			}

			public bool ProcessUpdateInfos(WelleTro.SELLAZAUpdate.Shared.UpdateInfos updateInfo)
			{
				return dlg.ProcessUpdate(updateInfo);
			}

			/// <summary>
			/// Always returns true; the dialog itself decides via ignoreUpdateInfos whether the
			/// download is offered.
			/// </summary>
			public bool ProcessDownload(WelleTro.SELLAZAUpdate.Shared.UpdateInfos updateInfo)
			{
				dlg.ProcessDownload(updateInfo);
				return true;
			}

			#endregion
		}

		public DlgNewerDBVersion(int currentVersion, int expectedVersion, KindOfDB databaseType) 
		{
			InitializeComponent();

			// With no active form of the application, the dialog would have no visible owner, so
			// it gets a taskbar entry and icon and centers on the screen.
			if (ActiveForm == null)
			{
				ShowInTaskbar = true;
				ShowIcon = true;
				StartPosition = FormStartPosition.CenterScreen;
			}
			Icon = UserContext.Instance.ProgramIcon;

			// Format arguments are passed in the order database type, expected version, current
			// version.
			lbDBVersionText.Text = String.Format(Strings.DBVersionMismatch, databaseType, expectedVersion, currentVersion);
			lbPrgVersionText.Text = UserContext.Instance.ProgramVersion;
		}


		private void DlgNewerDBVersion_Shown(object sender, EventArgs e)
		{
			StartUpdateSearch();
		}


		private void StartUpdateSearch()
		{
			lbProgress.Text = String.Empty;
			if (UserContext.Instance.OnlineUpdateEnabled)
			{
				// A search already running on the worker is not restarted, so a second call while
				// busy does nothing.
				if (!bgWorker1.IsBusy)
				{
					checkUpdate = new CheckOnlineUpdate(bgWorker1, false, false, new DlgNewUpdateResultHandler(this), WelleTro.SELLAZAUpdate.Shared.ApplicationInfo.InfoType.Database);
					checkUpdate.Run();
				}					
			} else // disabled
			{
				// With online update disabled, the same end state as a failed search is shown, but
				// without enabling retry.
				lbShop.Visible = true;
				linkLabel2.Visible = true;
				lbResult.Text = Strings.OnlineUpdatePerhabsNewVersion;
				progressBar1.Value = 100;
				progressBar1.Style = ProgressBarStyle.Blocks;
				lbProgress.Text = Strings.DlgNewerDBVersionUpdateDisabled;		
			}
		}

		private void bgWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{				
			// The reported percentage must lie within the bar's Minimum and Maximum, otherwise
			// setting Value throws.
			progressBar1.Value = e.ProgressPercentage;
			object stateObj = e.UserState;
			// A string state becomes the status text; an UpdateInfos state only switches the bar
			// from marquee to blocks.
			if (stateObj is String)  
			{
				lbProgress.Text = (string) stateObj;								
			} else if (stateObj is WelleTro.SELLAZAUpdate.Shared.UpdateInfos)
			{
				progressBar1.Style = ProgressBarStyle.Blocks;													
			}
		}

		internal bool ProcessUpdate(WelleTro.SELLAZAUpdate.Shared.UpdateInfos updateInfo) 
		{
			// Reset first so every result starts out ignored; only the path with available updates
			// and no admin prompt clears it.
			ignoreUpdateInfos = true;
			if (updateInfo != null && updateInfo.UpdatesAvailable)
			{
				currUpdateInfos = updateInfo;

				// When an administrator run is required, the message is shown and the flag stays
				// true, so install is never offered.
				if (CheckOnlineUpdate.ShowRunAsAdministrator())
				{
					lbResult.Text = Strings.PleaseRunAsAdministrator;									
				} else
				{						
					ignoreUpdateInfos = false;
				}
			} else 
			{			
				lbShop.Visible = true;
				linkLabel2.Visible = true;
				lbResult.Text = Strings.OnlineUpdateNeedNewVersion;
			}

			if (ignoreUpdateInfos)
			{
				progressBar1.Value = 100;
				progressBar1.Style = ProgressBarStyle.Blocks;
			}

			// The flag is passed back to the checker through the handler's ProcessUpdateInfos.
			return ignoreUpdateInfos;
		}

		internal void ProcessDownload(WelleTro.SELLAZAUpdate.Shared.UpdateInfos updateInfos)
		{
			// Ignored unless the preceding ProcessUpdate cleared the flag; then install and the
			// details button become available.
			if (!ignoreUpdateInfos)
			{
				btnInstall.Enabled = true;
				lbResult.Text = Strings.OnlineUpdateInstallReady;
				tbUpdateDetails.Visible = true;
				progressBar1.Value = 100;
				progressBar1.Style = ProgressBarStyle.Blocks;
			}			
		}


		/// <summary>
		/// The exception is not shown; the user gets the shop link and can retry.
		/// </summary>
		internal void ProcessGetUpdateError(Exception e)
		{
			lbShop.Visible = true;
			linkLabel2.Visible = true;
			lbResult.Text = Strings.OnlineUpdatePerhabsNewVersion;
			progressBar1.Value = 100;
			progressBar1.Style = ProgressBarStyle.Blocks;
			lbProgress.Text = Strings.OnlineUpdateSearchFailed;
			btnRetry.Enabled = true;
		}

		private void btnInstall_Click(object sender, System.EventArgs e)
		{
			// Only when the install succeeds does the program set SuppressSafeOnExit and exit; on
			// failure the dialog stays open.
			if (checkUpdate.InstallUpdate(currUpdateInfos))
			{													
				UserContext.Instance.SuppressSafeOnExit = true;
				Application.Exit();
			}			
		}

		private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			e.Link.Visited = true;           
			System.Diagnostics.Process.Start(Strings.SHOP_URL);
		}

		private void btnRetry_Click(object sender, System.EventArgs e)
		{
			lbResult.Text = String.Empty;
			StartUpdateSearch();

			// Disabled after restarting so retry is only clickable again once
			// ProcessGetUpdateError runs.
			btnRetry.Enabled = false;
		}

		private void tbUpdateDetails_Click(object sender, System.EventArgs e)
		{
			if (currUpdateInfos != null)
			{
				// Opens the change list with details expanded and without the install question.
				DlgOnlineUpdateChanges dlg = new DlgOnlineUpdateChanges(currUpdateInfos, true, false);
				dlg.ShowDialog();
			}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNewerDBVersion));
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnInstall = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.lbIntro = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lbProgress = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.lbShop = new System.Windows.Forms.Label();
			this.bgWorker1 = new System.ComponentModel.BackgroundWorker();
			this.lbPrgVersionText = new System.Windows.Forms.Label();
			this.lbDBVersionText = new System.Windows.Forms.Label();
			this.lbResult = new System.Windows.Forms.Label();
			this.btnRetry = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.tbUpdateDetails = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.customPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			this.customPanel.Controls.Add(this.tbUpdateDetails);
			this.customPanel.Controls.Add(this.btnRetry);
			this.customPanel.Controls.Add(this.lbResult);
			this.customPanel.Controls.Add(this.lbDBVersionText);
			this.customPanel.Controls.Add(this.lbPrgVersionText);
			this.customPanel.Controls.Add(this.linkLabel2);
			this.customPanel.Controls.Add(this.lbShop);
			this.customPanel.Controls.Add(this.progressBar1);
			this.customPanel.Controls.Add(this.lbProgress);
			this.customPanel.Controls.Add(this.label2);
			this.customPanel.Controls.Add(this.label1);
			this.customPanel.Controls.Add(this.lbIntro);
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// btnInstall
			// 
			resources.ApplyResources(this.btnInstall, "btnInstall");
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.OuterBorderColor = System.Drawing.Color.Gray;
			this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
			// 
			// lbIntro
			// 
			resources.ApplyResources(this.lbIntro, "lbIntro");
			this.lbIntro.Name = "lbIntro";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// lbProgress
			// 
			resources.ApplyResources(this.lbProgress, "lbProgress");
			this.lbProgress.Name = "lbProgress";
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// linkLabel2
			// 
			resources.ApplyResources(this.linkLabel2, "linkLabel2");
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.TabStop = true;
			this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
			// 
			// lbShop
			// 
			resources.ApplyResources(this.lbShop, "lbShop");
			this.lbShop.Name = "lbShop";
			// 
			// bgWorker1
			// 
			this.bgWorker1.WorkerReportsProgress = true;
			this.bgWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker1_ProgressChanged);
			// 
			// lbPrgVersionText
			// 
			resources.ApplyResources(this.lbPrgVersionText, "lbPrgVersionText");
			this.lbPrgVersionText.Name = "lbPrgVersionText";
			// 
			// lbDBVersionText
			// 
			resources.ApplyResources(this.lbDBVersionText, "lbDBVersionText");
			this.lbDBVersionText.Name = "lbDBVersionText";
			// 
			// lbResult
			// 
			resources.ApplyResources(this.lbResult, "lbResult");
			this.lbResult.Name = "lbResult";
			// 
			// btnRetry
			// 
			resources.ApplyResources(this.btnRetry, "btnRetry");
			this.btnRetry.Name = "btnRetry";
			this.btnRetry.OuterBorderColor = System.Drawing.Color.Gray;
			this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
			// 
			// tbUpdateDetails
			// 
			resources.ApplyResources(this.tbUpdateDetails, "tbUpdateDetails");
			this.tbUpdateDetails.Name = "tbUpdateDetails";
			this.tbUpdateDetails.OuterBorderColor = System.Drawing.Color.Gray;
			this.tbUpdateDetails.Click += new System.EventHandler(this.tbUpdateDetails_Click);
			// 
			// DlgNewerDBVersion
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnInstall);
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgNewerDBVersion";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Shown += new System.EventHandler(this.DlgNewerDBVersion_Shown);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnInstall, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
