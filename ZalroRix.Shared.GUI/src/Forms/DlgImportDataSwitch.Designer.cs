namespace ZalroRix.Shared.GUI.Forms
{
	partial class DlgImportDataSwitch
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label introLabel;
		private System.Windows.Forms.Label label1;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
		private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;
		private System.Windows.Forms.ListView importSourceListView;
		private System.Windows.Forms.ImageList smallImageList;
		private System.Windows.Forms.ColumnHeader colText;
		private System.Windows.Forms.ColumnHeader colPath;
		private System.Windows.Forms.Label hintLabel;
		private System.Windows.Forms.TextBox hintText;
		private System.Windows.Forms.CheckBox chkExtendedOptions;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgImportDataSwitch));
			this.label1 = new System.Windows.Forms.Label();
			this.introLabel = new System.Windows.Forms.Label();
			this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
			this.importSourceListView = new System.Windows.Forms.ListView();
			this.colText = new System.Windows.Forms.ColumnHeader();
			this.colPath = new System.Windows.Forms.ColumnHeader();
			this.smallImageList = new System.Windows.Forms.ImageList(this.components);
			this.hintLabel = new System.Windows.Forms.Label();
			this.hintText = new System.Windows.Forms.TextBox();
			this.chkExtendedOptions = new System.Windows.Forms.CheckBox();
			this.customPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.BackColor = System.Drawing.SystemColors.Control;
			this.customPanel.Controls.Add(this.chkExtendedOptions);
			this.customPanel.Controls.Add(this.importSourceListView);
			this.customPanel.Controls.Add(this.introLabel);
			this.customPanel.Controls.Add(this.label1);
			this.customPanel.CurveMode = ZalroRix.Shared.GUI.Controls.Panels.CornerCurveMode.TopRight;
			this.customPanel.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Horizontal;
			// 
			// helpProvider
			// 
			resources.ApplyResources(this.helpProvider, "helpProvider");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// introLabel
			// 
			resources.ApplyResources(this.introLabel, "introLabel");
			this.introLabel.Name = "introLabel";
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
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			// 
			// importSourceListView
			// 
			resources.ApplyResources(this.importSourceListView, "importSourceListView");
			this.importSourceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colText,
			this.colPath});
			this.importSourceListView.FullRowSelect = true;
			this.importSourceListView.HideSelection = false;
			this.importSourceListView.MultiSelect = false;
			this.importSourceListView.Name = "importSourceListView";
			this.importSourceListView.SmallImageList = this.smallImageList;
			this.importSourceListView.UseCompatibleStateImageBehavior = false;
			this.importSourceListView.View = System.Windows.Forms.View.Details;
			this.importSourceListView.SelectedIndexChanged += new System.EventHandler(this.importSourceListView_SelectedIndexChanged);
			this.importSourceListView.DoubleClick += new System.EventHandler(this.importSourceListView_DoubleClick);
			// 
			// colText
			// 
			resources.ApplyResources(this.colText, "colText");
			// 
			// colPath
			// 
			resources.ApplyResources(this.colPath, "colPath");
			// 
			// smallImageList
			// 
			this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.smallImageList, "smallImageList");
			this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// hintLabel
			// 
			resources.ApplyResources(this.hintLabel, "hintLabel");
			this.hintLabel.Name = "hintLabel";
			this.helpProvider.SetShowHelp(this.hintLabel, ((bool)(resources.GetObject("hintLabel.ShowHelp"))));
			// 
			// hintText
			// 
			resources.ApplyResources(this.hintText, "hintText");
			this.hintText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.hintText.Name = "hintText";
			this.hintText.ReadOnly = true;
			// 
			// chkExtendedOptions
			// 
			resources.ApplyResources(this.chkExtendedOptions, "chkExtendedOptions");
			this.chkExtendedOptions.Name = "chkExtendedOptions";
			this.chkExtendedOptions.UseVisualStyleBackColor = true;
			this.chkExtendedOptions.CheckedChanged += new System.EventHandler(this.chkExtendedOptions_CheckedChanged);
			// 
			// DlgImportDataSwitch
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.hintText);
			this.Controls.Add(this.hintLabel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "DlgImportDataSwitch";
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgImportDataSwitch_FormClosing);
			this.Load += new System.EventHandler(this.DlgImportDataSwitch_Load);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.hintLabel, 0);
			this.Controls.SetChildIndex(this.hintText, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.customPanel, 0);
			this.customPanel.ResumeLayout(false);
			this.customPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
