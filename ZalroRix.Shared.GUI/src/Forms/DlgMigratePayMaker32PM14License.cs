/*
 * Shows a fixed-text dialog with an OK button and a link label. The label's text is loaded from
 * resources in InitializeComponent. The constructor then turns that text into clickable links.
 * Clicking a link opens the address stored under a fixed InfoUrl key.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.DAL;
using ZalroRix.Shared.GUI.Classes;
using DalShared = ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgMigratePayMaker32PM14License : DlgParent
	{
		private System.Windows.Forms.LinkLabel linkLabel1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;

		public DlgMigratePayMaker32PM14License()
		{
			InitializeComponent();

			// This must come after InitializeComponent, because only ApplyResources fills in the
			// label text that ActiveLinks parses.
			string txt  = linkLabel1.Text;
			GuiUtilities.ActiveLinks(linkLabel1, txt);
		}
				
		private void linkLabel1_LinkClicked(object sender, 	System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// If the key has no address (null or empty), the click does nothing instead of
			// starting a process.
			string url = DalShared.InfoUrl.GetUrlFromKey("WebShopPM14MigrationProduct");
			if (!String.IsNullOrEmpty(url))
				System.Diagnostics.Process.Start(url);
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

		#region Designer generated code
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMigratePayMaker32PM14License));
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.customPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			this.customPanel.Controls.Add(this.linkLabel1);
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// linkLabel1
			// 
			resources.ApplyResources(this.linkLabel1, "linkLabel1");
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.helpProvider.SetShowHelp(this.btnOk, ((bool)(resources.GetObject("btnOk.ShowHelp"))));
			// 
			// DlgMigratePayMaker32PM14License
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnOk);
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgMigratePayMaker32PM14License";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.customPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
