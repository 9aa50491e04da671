/*
 * Main view of the accounts component: an AccountContainer filling the area above a status strip
 * that holds two labels and a marquee progress bar. Transfers reported by the container and
 * statement imports announced through static EventCenter events both toggle the status strip. Both
 * are re-raised as TransferStarted and TransferStopped, which AccountButton turns into Busy and
 * Ready signals. When EventCenter reports a modified account list, the view reloads the navigation
 * panel assigned through NavigatePanel. Menu, tool strip and list access are delegated to the
 * container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.PaymentComponents.PCAccounts.Controls;
using System.Collections.Generic;

namespace ZalroRix.PaymentComponents.PCAccounts
{
	[ToolboxItem(false)]
	public class AccountView : System.Windows.Forms.UserControl
	{
		private AccountNavigation navigatePanel = null;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripProgressBar progressBar1;
		private System.Windows.Forms.ToolStripStatusLabel tsLabel;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		/// <summary>
		/// Public so that AccountButton can return this status strip and remove it directly.
		/// </summary>
		public System.Windows.Forms.StatusStrip statusStrip1;
		private AccountContainer accountContainer1;
		private System.Windows.Forms.HelpProvider helpProvider;

		public event AccountViewTranferStartedHandler TransferStarted;
		public event AccountViewTranferStoppedHandler TransferStopped;

		public AccountListPanel ListPanel
		{
			get
			{
				return accountContainer1.AccountListPanel;
			}
		}

		public AccountDetailsPanel DetailsPanel
		{
			get { return accountContainer1.AccountDetailsPanel; }
		}

		public AccountNavigation NavigatePanel 
		{ 
			get { return navigatePanel; }
			set { navigatePanel = value; }
		}

		public AccountView()
		{
			InitializeComponent();
			// These handlers are attached to static events, so they keep this view reachable until
			// Dispose removes them.
			ZalroRix.Shared.Core.EventCenter.AccountListModified += new ZalroRix.Shared.Core.EventCenter.AccountListModifiedHandler(EventCenter_AccountListModified);		
			ZalroRix.Shared.Core.EventCenter.StartImportAccountStatements += new EventCenter.StartImportAccountStatementsHandler(EventCenter_StartImportAccountStatements);
			ZalroRix.Shared.Core.EventCenter.StopImportAccountStatements += new EventCenter.StopImportAccountStatementsHandler(EventCenter_StopImportAccountStatements);
		}

		private void AccountView_Load(object sender, System.EventArgs e)
		{
			accountContainer1.Dock = DockStyle.Fill;
		}

		private void accountListPanel1_AccountTransferStarted()
		{
			tsLabel.Visible = true;
			progressBar1.Visible=true;
			if (TransferStarted != null)
			{
				TransferStarted();
			}
		}

		private void accountListPanel1_AccountTransferStopped()
		{
			tsLabel.Visible = false;
			progressBar1.Visible =false;
			if (TransferStopped != null)
			{
				TransferStopped();
			}
		}

		private void EventCenter_StartImportAccountStatements()
		{
			this.toolStripStatusLabel1.Visible = true;
			// An import shows toolStripStatusLabel1 with text and keeps the progress bar hidden,
			// unlike a container transfer, which shows tsLabel and the progress bar.
			this.toolStripStatusLabel1.Text =Strings.ImportingMT940;
			this.toolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;
			this.progressBar1.Visible=false;
			if (TransferStarted != null)
			{
				TransferStarted();
			}
		}

		private void EventCenter_StopImportAccountStatements()
		{
			this.toolStripStatusLabel1.Visible = false;
			this.toolStripStatusLabel1.Text = string.Empty;
			this.progressBar1.Visible=false;
			if (TransferStopped != null)
			{
				TransferStopped();
			}
		}

		public void ReloadComponent()
		{
			// Both flags are read from the CCAccounts profile section with a default of 0 and
			// stored in UserContext before the list refresh is requested.
			UserContext.Instance.AccountsShowPlannedTransactions = Settings.GetProfileInt("CCAccounts", "ShowPlannedTransactions", 0, null, false);
            UserContext.Instance.AccountsShowIntraDayTransactions = Settings.GetProfileInt("CCAccounts", "ShowIntraDayTransactions", 0, null, false);

            ListPanel.RefreshList(System.Guid.Empty);
		}

		public int GetMenuStripItemCount()
		{
			return accountContainer1.GetMenuStripItemCount();
		}

		public ToolStripMenuItem GetMenuStripItem(int index)
		{
			return accountContainer1.GetMenuStripItem(index);
		}

		public void RestoreMenuItem(ToolStripItem item)
		{
			accountContainer1.RestoreMenuItem(item);
		}

		public ToolStrip GetToolStrip()
		{
			return accountContainer1.GetToolStrip();
		}

		private void accountContainer1_TransferStarted()
		{
			tsLabel.Visible = true;
            progressBar1.Visible = true;
            // The status strip is updated first and the event is raised only if someone listens,
            // so the view works without subscribers.
            TransferStarted?.Invoke();
		}

		private void accountContainer1_TransferStopped()
		{
			tsLabel.Visible = false;
			progressBar1.Visible =false;
            TransferStopped?.Invoke();
		}

		public void RemoveAllToolStrips(ToolStripPanel panel)
		{
			// Removes this view's own status strip first, then lets the container remove its tool
			// strips.
			panel.Controls.Remove(statusStrip1);
			accountContainer1.RemoveAllToolStrips(panel);
		}

		private void EventCenter_AccountListModified()
		{
			// Relies on NavigatePanel having been assigned; AccountButton sets it right after
			// building the navigation panel.
			navigatePanel.ReloadComponent();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Unsubscribing with new delegate instances works because delegate equality compares
			// target and method. Without this block, the static EventCenter would keep calling
			// into a disposed view.
			if (disposing)
			{
				ZalroRix.Shared.Core.EventCenter.AccountListModified -= new ZalroRix.Shared.Core.EventCenter.AccountListModifiedHandler(EventCenter_AccountListModified);
				ZalroRix.Shared.Core.EventCenter.StartImportAccountStatements -= new EventCenter.StartImportAccountStatementsHandler(EventCenter_StartImportAccountStatements);
				ZalroRix.Shared.Core.EventCenter.StopImportAccountStatements -= new EventCenter.StopImportAccountStatementsHandler(EventCenter_StopImportAccountStatements);
			}
			base.Dispose( disposing );
		}

		#region Designer generierter Code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountView));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.accountContainer1 = new ZalroRix.PaymentComponents.PCAccounts.Controls.AccountContainer();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.tsLabel,
            this.progressBar1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.helpProvider.SetShowHelp(this.statusStrip1, ((bool)(resources.GetObject("statusStrip1.ShowHelp"))));
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // tsLabel
            // 
            this.tsLabel.Name = "tsLabel";
            resources.ApplyResources(this.tsLabel, "tsLabel");
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // accountContainer1
            // 
            resources.ApplyResources(this.accountContainer1, "accountContainer1");
            this.accountContainer1.Name = "accountContainer1";
            this.helpProvider.SetShowHelp(this.accountContainer1, ((bool)(resources.GetObject("accountContainer1.ShowHelp"))));
            this.accountContainer1.TransferStarted += new ZalroRix.PaymentComponents.PCAccounts.AccountViewTranferStartedHandler(this.accountContainer1_TransferStarted);
            this.accountContainer1.TransferStopped += new ZalroRix.PaymentComponents.PCAccounts.AccountViewTranferStoppedHandler(this.accountContainer1_TransferStopped);
            // 
            // AccountView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.accountContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "AccountView";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.AccountView_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
		#endregion
	}
}
