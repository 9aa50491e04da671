using System;
using System.ComponentModel;
using System.Net.Mail;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;
using ZalroRix.Shared.GUI.Classes;
using System.Drawing;

namespace ZalroRix.Shared.GUI.Forms
{
	partial class DlgLoginAuthenticatorInitialization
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
		System.Windows.Forms.TextBox textBoxAuthentificationcode;
		ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		ZalroRix.Shared.GUI.Controls.GlassButton btnOK;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLoginAuthenticatorInitialization));
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.textBoxAuthentificationcode = new System.Windows.Forms.TextBox();
			this.labelAuthenticationCode = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBoxQRCode = new System.Windows.Forms.PictureBox();
			this.labelSecretLabel = new System.Windows.Forms.Label();
			this.labelSecretValue = new System.Windows.Forms.Label();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).BeginInit();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.customPanel.Controls.Add(this.labelSecretValue);
			this.customPanel.Controls.Add(this.labelSecretLabel);
			this.customPanel.Controls.Add(this.pictureBoxQRCode);
			this.customPanel.Controls.Add(this.label1);
			this.customPanel.Controls.Add(this.label4);
			this.customPanel.Controls.Add(this.pictureBox1);
			this.customPanel.Controls.Add(this.textBoxAuthentificationcode);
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
			// textBoxAuthentificationcode
			// 
			resources.ApplyResources(this.textBoxAuthentificationcode, "textBoxAuthentificationcode");
			this.textBoxAuthentificationcode.Name = "textBoxAuthentificationcode";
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
			// pictureBoxQRCode
			// 
			resources.ApplyResources(this.pictureBoxQRCode, "pictureBoxQRCode");
			this.pictureBoxQRCode.Name = "pictureBoxQRCode";
			this.pictureBoxQRCode.TabStop = false;
			// 
			// labelSecretLabel
			// 
			resources.ApplyResources(this.labelSecretLabel, "labelSecretLabel");
			this.labelSecretLabel.Name = "labelSecretLabel";
			this.helpProvider.SetShowHelp(this.labelSecretLabel, ((bool)(resources.GetObject("labelSecretLabel.ShowHelp"))));
			// 
			// labelSecretValue
			// 
			resources.ApplyResources(this.labelSecretValue, "labelSecretValue");
			this.labelSecretValue.Name = "labelSecretValue";
			this.helpProvider.SetShowHelp(this.labelSecretValue, ((bool)(resources.GetObject("labelSecretValue.ShowHelp"))));
			// 
			// DlgLoginAuthenticatorInitialization
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.HandleEnterKey = false;
			this.HelpButton = true;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgLoginAuthenticatorInitialization";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.DlgLoginInitializeOTPW_Load);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxQRCode)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelSecretValue;
		private System.Windows.Forms.Label labelSecretLabel;
		private System.Windows.Forms.PictureBox pictureBoxQRCode;
	}
}
