/*
 * Shows an error with a main message and optional details. It starts collapsed: the form is
 * shortened by the hidden details box height plus 6. The details button then expands it to a fixed
 * height, and the copy button puts both texts on the clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Forms
{
	public class DlgErrorMessage : DlgParent
	{
		/// <summary>
		/// This is how far the form was shortened at construction; it is set only in the
		/// constructor.
		/// </summary>
		readonly int difference;

		public DlgErrorMessage(string mainMsg, string details, string title=null)
		{
			InitializeComponent();

			// A null or empty title keeps the caption from the designer resources.
			if (!string.IsNullOrEmpty(title))
				Text = title;
			
			txtMainMsg.Text = mainMsg;
			txtDetails.Text = details;

			btnDetails.Visible = details.IsVisible();

			txtDetails.Visible = false;
			difference         = txtDetails.Height + 6;
			this.Height        -= difference;
			
			// While collapsed, the main message is anchored on all four sides so it grows when the
			// user resizes the form.
			txtMainMsg.Anchor  = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		}

		private void DlgErrorMessage_Load(object sender, EventArgs e)
		{
		    // Any exception from reading or applying the global color is swallowed, so the box
		    // keeps its default back color.
		    try
		    {
		        txtMainMsg.BackColor = ZalroRix.Shared.Core.ColorSettings.GlobalBackColor;
		    }
		    catch
		    {
		    }
		}

		private void btnDetails_Click(object sender, EventArgs e)
		{
			Height             = 436;
			// Dropping the Bottom anchor keeps the main message at a fixed 112 pixels, leaving the
			// space below it for the now visible details box.
			txtMainMsg.Anchor  = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtMainMsg.Height  = 112;
			txtDetails.Visible = true;
			// The button is disabled so the expansion runs only once.
			btnDetails.Enabled= false;
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			// Both texts are joined with two newlines as the separator, so the main message and
			// the details end up as separate paragraphs.
			Clipboard.SetText(
				StringEx.Join(Environment.NewLine+Environment.NewLine, new object[] {txtMainMsg.Text, txtDetails.Text})
				);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// The components container.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox			pictureBox1;
		private System.Windows.Forms.Label				label1;
		private ZalroRix.Shared.GUI.Controls.GlassButton		btnClose;
		private ZalroRix.Shared.GUI.Controls.GlassButton		btnDetails;
		private System.Windows.Forms.TextBox			txtMainMsg;
		private System.Windows.Forms.TextBox			txtDetails;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCopy;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgErrorMessage));
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnDetails = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.txtMainMsg = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.btnCopy = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.customPanel.Controls.Add(this.txtDetails);
            this.customPanel.Controls.Add(this.txtMainMsg);
            this.customPanel.Controls.Add(this.pictureBox1);
            this.customPanel.Controls.Add(this.label1);
            this.helpProvider.SetShowHelp(this.customPanel, ((bool)(resources.GetObject("customPanel.ShowHelp"))));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            this.helpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.helpProvider.SetShowHelp(this.btnClose, ((bool)(resources.GetObject("btnClose.ShowHelp"))));
            // 
            // btnDetails
            // 
            resources.ApplyResources(this.btnDetails, "btnDetails");
            this.btnDetails.Name = "btnDetails";
            this.helpProvider.SetShowHelp(this.btnDetails, ((bool)(resources.GetObject("btnDetails.ShowHelp"))));
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // txtMainMsg
            // 
            resources.ApplyResources(this.txtMainMsg, "txtMainMsg");
            this.txtMainMsg.Name = "txtMainMsg";
            this.txtMainMsg.ReadOnly = true;
            this.helpProvider.SetShowHelp(this.txtMainMsg, ((bool)(resources.GetObject("txtMainMsg.ShowHelp"))));
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.warning32;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.helpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.pictureBox1.TabStop = false;
            // 
            // txtDetails
            // 
            resources.ApplyResources(this.txtDetails, "txtDetails");
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.helpProvider.SetShowHelp(this.txtDetails, ((bool)(resources.GetObject("txtDetails.ShowHelp"))));
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.helpProvider.SetShowHelp(this.btnCopy, ((bool)(resources.GetObject("btnCopy.ShowHelp"))));
            this.btnCopy.ToolTipText = "Kopiert den Text beider Felder in die Zwischenablage";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // DlgErrorMessage
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ControlBox = false;
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "DlgErrorMessage";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DlgErrorMessage_Load);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            this.Controls.SetChildIndex(this.btnDetails, 0);
            this.Controls.SetChildIndex(this.btnCopy, 0);
            this.customPanel.ResumeLayout(false);
            this.customPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
