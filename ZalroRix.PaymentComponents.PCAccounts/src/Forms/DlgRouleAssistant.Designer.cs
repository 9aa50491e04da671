namespace ZalroRix.PaymentComponents.PCAccounts.Forms
{
	partial class DlgRouleAssistant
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRouleAssistant));
			this.grouper1 = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
			this.rbAll = new System.Windows.Forms.RadioButton();
			this.rbAccount = new System.Windows.Forms.RadioButton();
			this.lblHinweis = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.btnUp = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnDown = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnNew = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnEdit = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnDelete = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnCopy = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.gMarkupLabel1 = new ZalroRix.Shared.GUI.Controls.GMarkupLabel.GMarkupLabel();
			this.grouper2 = new ZalroRix.Shared.GUI.Controls.Grouper.Grouper();
			this.customPanel.SuspendLayout();
			this.grouper1.SuspendLayout();
			this.grouper2.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.customPanel.BorderColor = System.Drawing.Color.Transparent;
			this.customPanel.Controls.Add(this.grouper2);
			this.customPanel.Controls.Add(this.checkBox1);
			this.customPanel.Controls.Add(this.btnCopy);
			this.customPanel.Controls.Add(this.btnDelete);
			this.customPanel.Controls.Add(this.btnEdit);
			this.customPanel.Controls.Add(this.btnNew);
			this.customPanel.Controls.Add(this.btnDown);
			this.customPanel.Controls.Add(this.btnUp);
			this.customPanel.Controls.Add(this.checkedListBox1);
			this.customPanel.Controls.Add(this.label2);
			this.customPanel.Controls.Add(this.grouper1);
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// grouper1
			// 
			resources.ApplyResources(this.grouper1, "grouper1");
			this.grouper1.BackgroundColor = System.Drawing.Color.Transparent;
			this.grouper1.BackgroundGradientColor = System.Drawing.Color.Transparent;
			this.grouper1.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.None;
			this.grouper1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
			this.grouper1.BorderThickness = 1F;
			this.grouper1.ClientMode = true;
			this.grouper1.Controls.Add(this.rbAll);
			this.grouper1.Controls.Add(this.rbAccount);
			this.grouper1.Controls.Add(this.lblHinweis);
			this.grouper1.CustomGroupBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.grouper1.GroupImage = null;
			this.grouper1.Name = "grouper1";
			this.grouper1.PaintGroupBox = true;
			this.grouper1.RoundCorners = 10;
			this.grouper1.ShadowColor = System.Drawing.Color.DarkGray;
			this.grouper1.ShadowControl = false;
			this.grouper1.ShadowThickness = 3;
			// 
			// rbAll
			// 
			this.rbAll.AutoCheck = false;
			resources.ApplyResources(this.rbAll, "rbAll");
			this.rbAll.Name = "rbAll";
			this.rbAll.TabStop = true;
			this.rbAll.UseVisualStyleBackColor = true;
			this.rbAll.Click += new System.EventHandler(this.rbAll_Click);
			// 
			// rbAccount
			// 
			this.rbAccount.AutoCheck = false;
			resources.ApplyResources(this.rbAccount, "rbAccount");
			this.rbAccount.Name = "rbAccount";
			this.rbAccount.TabStop = true;
			this.rbAccount.UseVisualStyleBackColor = true;
			this.rbAccount.Click += new System.EventHandler(this.rbAccount_Click);
			// 
			// lblHinweis
			// 
			resources.ApplyResources(this.lblHinweis, "lblHinweis");
			this.lblHinweis.Name = "lblHinweis";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// checkedListBox1
			// 
			resources.ApplyResources(this.checkedListBox1, "checkedListBox1");
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.FormattingEnabled = true;
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
			this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
			this.checkedListBox1.DoubleClick += new System.EventHandler(this.checkedListBox1_DoubleClick);
			// 
			// btnUp
			// 
			resources.ApplyResources(this.btnUp, "btnUp");
			this.btnUp.Name = "btnUp";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			resources.ApplyResources(this.btnDown, "btnDown");
			this.btnDown.Name = "btnDown";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnNew
			// 
			this.btnNew.Image = global::ZalroRix.Shared.Core.Images.page_add;
			resources.ApplyResources(this.btnNew, "btnNew");
			this.btnNew.Name = "btnNew";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Image = global::ZalroRix.Shared.Core.Images.page_edit;
			resources.ApplyResources(this.btnEdit, "btnEdit");
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Image = global::ZalroRix.Shared.Core.Images.page_del;
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.Image = global::ZalroRix.Shared.Core.Images.page_copy;
			resources.ApplyResources(this.btnCopy, "btnCopy");
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// checkBox1
			// 
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// gMarkupLabel1
			// 
			resources.ApplyResources(this.gMarkupLabel1, "gMarkupLabel1");
			this.gMarkupLabel1.Name = "gMarkupLabel1";
			// 
			// grouper2
			// 
			resources.ApplyResources(this.grouper2, "grouper2");
			this.grouper2.BackgroundColor = System.Drawing.Color.Transparent;
			this.grouper2.BackgroundGradientColor = System.Drawing.Color.Transparent;
			this.grouper2.BackgroundGradientMode = ZalroRix.Shared.GUI.Controls.Grouper.Grouper.GroupBoxGradientMode.None;
			this.grouper2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
			this.grouper2.BorderThickness = 1F;
			this.grouper2.ClientMode = true;
			this.grouper2.Controls.Add(this.gMarkupLabel1);
			this.grouper2.CustomGroupBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.grouper2.GroupImage = null;
			this.grouper2.Name = "grouper2";
			this.grouper2.PaintGroupBox = true;
			this.grouper2.RoundCorners = 10;
			this.grouper2.ShadowColor = System.Drawing.Color.DarkGray;
			this.grouper2.ShadowControl = false;
			this.grouper2.ShadowThickness = 3;
			// 
			// DlgRouleAssistant
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgRouleAssistant";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.DlgRouleAssistant_Load);
			this.Shown += new System.EventHandler(this.DlgRouleAssistant_Shown);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			this.grouper1.ResumeLayout(false);
			this.grouper1.PerformLayout();
			this.grouper2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
