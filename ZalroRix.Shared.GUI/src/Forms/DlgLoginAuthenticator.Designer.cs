using System;
using System.ComponentModel;
using System.Net.Mail;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.GUI.Forms
{
	partial class DlgLoginAuthenticator
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		System.Windows.Forms.Label labelAuthenticationCode;
		System.Windows.Forms.TextBox textBox1;
		ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		ZalroRix.Shared.GUI.Controls.GlassButton btnOK;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLoginAuthenticator));
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.labelAuthenticationCode = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnReset = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.customPanel.Controls.Add(this.label1);
			this.customPanel.Controls.Add(this.label4);
			this.customPanel.Controls.Add(this.pictureBox1);
			this.customPanel.Controls.Add(this.textBox1);
			this.customPanel.Controls.Add(this.labelAuthenticationCode);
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
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.OuterBorderColor = System.Drawing.Color.Gray;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			// 
			// labelAuthenticationCode
			// 
			resources.ApplyResources(this.labelAuthenticationCode, "labelAuthenticationCode");
			this.labelAuthenticationCode.Name = "labelAuthenticationCode";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::ZalroRix.Shared.GUI.Images.user_32;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// btnReset
			// 
			resources.ApplyResources(this.btnReset, "btnReset");
			this.btnReset.Name = "btnReset";
			this.btnReset.OuterBorderColor = System.Drawing.Color.Gray;
			this.helpProvider.SetShowHelp(this.btnReset, ((bool)(resources.GetObject("btnReset.ShowHelp"))));
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// DlgLoginAuthenticator
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnReset);
			this.HandleEnterKey = false;
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgLoginOTPW";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.DlgLoginOTPW_Load);
			this.Controls.SetChildIndex(this.btnReset, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnReset;
	}
}
