namespace ZalroRix.NovaCloud.NAXGUI.Configuration.Dialogs
{
    partial class DlgNovaUser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNovaUser));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.tabAllgemein = new System.Windows.Forms.TabPage();
            this.cpanCommon = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
            this.comboBoxPayMakerUser = new System.Windows.Forms.ComboBox();
            this.labelPayMakerUser = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelNovaUserName = new System.Windows.Forms.Label();
            this.tbNovaUserName = new System.Windows.Forms.TextBox();
            this.cpanCommonServices = new ZalroRix.Shared.GUI.Controls.Panels.CustomPanel();
            this.btnRemoveAllServices = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.labelSelectServicesDescription = new System.Windows.Forms.Label();
            this.btnAddAllServices = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnChangePermissions = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnRemoveService = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.labelAvailableServices = new System.Windows.Forms.Label();
            this.btnAddService = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.listViewAvailableServices = new System.Windows.Forms.ListBox();
            this.listViewSubscribedServices = new System.Windows.Forms.ListBox();
            this.labelSubscribedServices = new System.Windows.Forms.Label();
            this.tabControlCloudServices = new System.Windows.Forms.TabControl();
            this.tabPageServces = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabAllgemein.SuspendLayout();
            this.cpanCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.cpanCommonServices.SuspendLayout();
            this.tabControlCloudServices.SuspendLayout();
            this.tabPageServces.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.helpProvider.SetHelpKeyword(this.customPanel, resources.GetString("customPanel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.customPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("customPanel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.customPanel, resources.GetString("customPanel.HelpString"));
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ebanking_vertraege.png");
            this.imageList1.Images.SetKeyName(1, "user.png");
            this.imageList1.Images.SetKeyName(2, "mand16.png");
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.helpProvider.SetHelpKeyword(this.pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.pictureBox1, resources.GetString("pictureBox1.HelpString"));
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.helpProvider.SetHelpKeyword(this.label3, resources.GetString("label3.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.label3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label3.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label3, resources.GetString("label3.HelpString"));
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.helpProvider.SetHelpKeyword(this.label2, resources.GetString("label2.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.label2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label2.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label2, resources.GetString("label2.HelpString"));
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpProvider.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.Name = "label1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider.SetHelpKeyword(this.btnCancel, resources.GetString("btnCancel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnCancel, resources.GetString("btnCancel.HelpString"));
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.helpProvider.SetHelpKeyword(this.btnOk, resources.GetString("btnOk.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnOk, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnOk.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnOk, resources.GetString("btnOk.HelpString"));
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tabAllgemein
            // 
            resources.ApplyResources(this.tabAllgemein, "tabAllgemein");
            this.tabAllgemein.Controls.Add(this.cpanCommon);
            this.helpProvider.SetHelpKeyword(this.tabAllgemein, resources.GetString("tabAllgemein.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.tabAllgemein, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabAllgemein.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.tabAllgemein, resources.GetString("tabAllgemein.HelpString"));
            this.tabAllgemein.Name = "tabAllgemein";
            this.helpProvider.SetShowHelp(this.tabAllgemein, ((bool)(resources.GetObject("tabAllgemein.ShowHelp"))));
            this.tabAllgemein.UseVisualStyleBackColor = true;
            // 
            // cpanCommon
            // 
            resources.ApplyResources(this.cpanCommon, "cpanCommon");
            this.cpanCommon.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.cpanCommon.BackColor2 = System.Drawing.Color.Transparent;
            this.cpanCommon.Controls.Add(this.comboBoxPayMakerUser);
            this.cpanCommon.Controls.Add(this.labelPayMakerUser);
            this.cpanCommon.Controls.Add(this.pictureBox2);
            this.cpanCommon.Controls.Add(this.labelNovaUserName);
            this.cpanCommon.Controls.Add(this.tbNovaUserName);
            this.cpanCommon.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
            this.helpProvider.SetHelpKeyword(this.cpanCommon, resources.GetString("cpanCommon.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.cpanCommon, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cpanCommon.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.cpanCommon, resources.GetString("cpanCommon.HelpString"));
            this.cpanCommon.Name = "cpanCommon";
            this.helpProvider.SetShowHelp(this.cpanCommon, ((bool)(resources.GetObject("cpanCommon.ShowHelp"))));
            // 
            // comboBoxPayMakerUser
            // 
            resources.ApplyResources(this.comboBoxPayMakerUser, "comboBoxPayMakerUser");
            this.comboBoxPayMakerUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPayMakerUser.FormattingEnabled = true;
            this.helpProvider.SetHelpKeyword(this.comboBoxPayMakerUser, resources.GetString("comboBoxPayMakerUser.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.comboBoxPayMakerUser, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBoxPayMakerUser.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.comboBoxPayMakerUser, resources.GetString("comboBoxPayMakerUser.HelpString"));
            this.comboBoxPayMakerUser.Name = "comboBoxPayMakerUser";
            // 
            // labelPayMakerUser
            // 
            resources.ApplyResources(this.labelPayMakerUser, "labelPayMakerUser");
            this.helpProvider.SetHelpKeyword(this.labelPayMakerUser, resources.GetString("labelPayMakerUser.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelPayMakerUser, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelPayMakerUser.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelPayMakerUser, resources.GetString("labelPayMakerUser.HelpString"));
            this.labelPayMakerUser.Name = "labelPayMakerUser";
            this.helpProvider.SetShowHelp(this.labelPayMakerUser, ((bool)(resources.GetObject("labelPayMakerUser.ShowHelp"))));
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.helpProvider.SetHelpKeyword(this.pictureBox2, resources.GetString("pictureBox2.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.pictureBox2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox2.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.pictureBox2, resources.GetString("pictureBox2.HelpString"));
            this.pictureBox2.Name = "pictureBox2";
            this.helpProvider.SetShowHelp(this.pictureBox2, ((bool)(resources.GetObject("pictureBox2.ShowHelp"))));
            this.pictureBox2.TabStop = false;
            // 
            // labelNovaUserName
            // 
            resources.ApplyResources(this.labelNovaUserName, "labelNovaUserName");
            this.helpProvider.SetHelpKeyword(this.labelNovaUserName, resources.GetString("labelNovaUserName.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelNovaUserName, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelNovaUserName.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelNovaUserName, resources.GetString("labelNovaUserName.HelpString"));
            this.labelNovaUserName.Name = "labelNovaUserName";
            this.helpProvider.SetShowHelp(this.labelNovaUserName, ((bool)(resources.GetObject("labelNovaUserName.ShowHelp"))));
            // 
            // tbNovaUserName
            // 
            resources.ApplyResources(this.tbNovaUserName, "tbNovaUserName");
            this.helpProvider.SetHelpKeyword(this.tbNovaUserName, resources.GetString("tbNovaUserName.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.tbNovaUserName, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tbNovaUserName.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.tbNovaUserName, resources.GetString("tbNovaUserName.HelpString"));
            this.tbNovaUserName.Name = "tbNovaUserName";
            this.helpProvider.SetShowHelp(this.tbNovaUserName, ((bool)(resources.GetObject("tbNovaUserName.ShowHelp"))));
            // 
            // cpanCommonServices
            // 
            resources.ApplyResources(this.cpanCommonServices, "cpanCommonServices");
            this.cpanCommonServices.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.cpanCommonServices.BackColor2 = System.Drawing.Color.Transparent;
            this.cpanCommonServices.Controls.Add(this.btnRemoveAllServices);
            this.cpanCommonServices.Controls.Add(this.labelSelectServicesDescription);
            this.cpanCommonServices.Controls.Add(this.btnAddAllServices);
            this.cpanCommonServices.Controls.Add(this.btnChangePermissions);
            this.cpanCommonServices.Controls.Add(this.btnRemoveService);
            this.cpanCommonServices.Controls.Add(this.labelAvailableServices);
            this.cpanCommonServices.Controls.Add(this.btnAddService);
            this.cpanCommonServices.Controls.Add(this.listViewAvailableServices);
            this.cpanCommonServices.Controls.Add(this.listViewSubscribedServices);
            this.cpanCommonServices.Controls.Add(this.labelSubscribedServices);
            this.cpanCommonServices.GradientMode = ZalroRix.Shared.GUI.Controls.Panels.LinearGradientMode.Vertical;
            this.helpProvider.SetHelpKeyword(this.cpanCommonServices, resources.GetString("cpanCommonServices.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.cpanCommonServices, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cpanCommonServices.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.cpanCommonServices, resources.GetString("cpanCommonServices.HelpString"));
            this.cpanCommonServices.Name = "cpanCommonServices";
            this.helpProvider.SetShowHelp(this.cpanCommonServices, ((bool)(resources.GetObject("cpanCommonServices.ShowHelp"))));
            // 
            // btnRemoveAllServices
            // 
            resources.ApplyResources(this.btnRemoveAllServices, "btnRemoveAllServices");
            this.helpProvider.SetHelpKeyword(this.btnRemoveAllServices, resources.GetString("btnRemoveAllServices.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnRemoveAllServices, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnRemoveAllServices.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnRemoveAllServices, resources.GetString("btnRemoveAllServices.HelpString"));
            this.btnRemoveAllServices.Name = "btnRemoveAllServices";
            this.helpProvider.SetShowHelp(this.btnRemoveAllServices, ((bool)(resources.GetObject("btnRemoveAllServices.ShowHelp"))));
            this.btnRemoveAllServices.Click += new System.EventHandler(this.btnRemoveAllServices_Click);
            // 
            // labelSelectServicesDescription
            // 
            resources.ApplyResources(this.labelSelectServicesDescription, "labelSelectServicesDescription");
            this.helpProvider.SetHelpKeyword(this.labelSelectServicesDescription, resources.GetString("labelSelectServicesDescription.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelSelectServicesDescription, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelSelectServicesDescription.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelSelectServicesDescription, resources.GetString("labelSelectServicesDescription.HelpString"));
            this.labelSelectServicesDescription.Name = "labelSelectServicesDescription";
            this.helpProvider.SetShowHelp(this.labelSelectServicesDescription, ((bool)(resources.GetObject("labelSelectServicesDescription.ShowHelp"))));
            // 
            // btnAddAllServices
            // 
            resources.ApplyResources(this.btnAddAllServices, "btnAddAllServices");
            this.helpProvider.SetHelpKeyword(this.btnAddAllServices, resources.GetString("btnAddAllServices.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnAddAllServices, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnAddAllServices.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnAddAllServices, resources.GetString("btnAddAllServices.HelpString"));
            this.btnAddAllServices.Name = "btnAddAllServices";
            this.helpProvider.SetShowHelp(this.btnAddAllServices, ((bool)(resources.GetObject("btnAddAllServices.ShowHelp"))));
            this.btnAddAllServices.Click += new System.EventHandler(this.btnAddAllServices_Click);
            // 
            // btnChangePermissions
            // 
            resources.ApplyResources(this.btnChangePermissions, "btnChangePermissions");
            this.helpProvider.SetHelpKeyword(this.btnChangePermissions, resources.GetString("btnChangePermissions.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnChangePermissions, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnChangePermissions.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnChangePermissions, resources.GetString("btnChangePermissions.HelpString"));
            this.btnChangePermissions.Name = "btnChangePermissions";
            this.helpProvider.SetShowHelp(this.btnChangePermissions, ((bool)(resources.GetObject("btnChangePermissions.ShowHelp"))));
            this.btnChangePermissions.Click += new System.EventHandler(this.btnChangePermissions_Click);
            // 
            // btnRemoveService
            // 
            resources.ApplyResources(this.btnRemoveService, "btnRemoveService");
            this.helpProvider.SetHelpKeyword(this.btnRemoveService, resources.GetString("btnRemoveService.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnRemoveService, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnRemoveService.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnRemoveService, resources.GetString("btnRemoveService.HelpString"));
            this.btnRemoveService.Name = "btnRemoveService";
            this.helpProvider.SetShowHelp(this.btnRemoveService, ((bool)(resources.GetObject("btnRemoveService.ShowHelp"))));
            this.btnRemoveService.Click += new System.EventHandler(this.btnRemoveService_Click);
            // 
            // labelAvailableServices
            // 
            resources.ApplyResources(this.labelAvailableServices, "labelAvailableServices");
            this.helpProvider.SetHelpKeyword(this.labelAvailableServices, resources.GetString("labelAvailableServices.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelAvailableServices, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelAvailableServices.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelAvailableServices, resources.GetString("labelAvailableServices.HelpString"));
            this.labelAvailableServices.Name = "labelAvailableServices";
            this.helpProvider.SetShowHelp(this.labelAvailableServices, ((bool)(resources.GetObject("labelAvailableServices.ShowHelp"))));
            // 
            // btnAddService
            // 
            resources.ApplyResources(this.btnAddService, "btnAddService");
            this.helpProvider.SetHelpKeyword(this.btnAddService, resources.GetString("btnAddService.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnAddService, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnAddService.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnAddService, resources.GetString("btnAddService.HelpString"));
            this.btnAddService.Name = "btnAddService";
            this.helpProvider.SetShowHelp(this.btnAddService, ((bool)(resources.GetObject("btnAddService.ShowHelp"))));
            this.btnAddService.Click += new System.EventHandler(this.btnAddService_Click);
            // 
            // listViewAvailableServices
            // 
            resources.ApplyResources(this.listViewAvailableServices, "listViewAvailableServices");
            this.listViewAvailableServices.FormattingEnabled = true;
            this.helpProvider.SetHelpKeyword(this.listViewAvailableServices, resources.GetString("listViewAvailableServices.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.listViewAvailableServices, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("listViewAvailableServices.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.listViewAvailableServices, resources.GetString("listViewAvailableServices.HelpString"));
            this.listViewAvailableServices.Name = "listViewAvailableServices";
            this.listViewAvailableServices.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.helpProvider.SetShowHelp(this.listViewAvailableServices, ((bool)(resources.GetObject("listViewAvailableServices.ShowHelp"))));
            this.listViewAvailableServices.Sorted = true;
            // 
            // listViewSubscribedServices
            // 
            resources.ApplyResources(this.listViewSubscribedServices, "listViewSubscribedServices");
            this.listViewSubscribedServices.FormattingEnabled = true;
            this.helpProvider.SetHelpKeyword(this.listViewSubscribedServices, resources.GetString("listViewSubscribedServices.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.listViewSubscribedServices, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("listViewSubscribedServices.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.listViewSubscribedServices, resources.GetString("listViewSubscribedServices.HelpString"));
            this.listViewSubscribedServices.Name = "listViewSubscribedServices";
            this.listViewSubscribedServices.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.helpProvider.SetShowHelp(this.listViewSubscribedServices, ((bool)(resources.GetObject("listViewSubscribedServices.ShowHelp"))));
            this.listViewSubscribedServices.Sorted = true;
            // 
            // labelSubscribedServices
            // 
            resources.ApplyResources(this.labelSubscribedServices, "labelSubscribedServices");
            this.helpProvider.SetHelpKeyword(this.labelSubscribedServices, resources.GetString("labelSubscribedServices.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelSubscribedServices, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelSubscribedServices.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelSubscribedServices, resources.GetString("labelSubscribedServices.HelpString"));
            this.labelSubscribedServices.Name = "labelSubscribedServices";
            this.helpProvider.SetShowHelp(this.labelSubscribedServices, ((bool)(resources.GetObject("labelSubscribedServices.ShowHelp"))));
            // 
            // tabControlCloudServices
            // 
            resources.ApplyResources(this.tabControlCloudServices, "tabControlCloudServices");
            this.tabControlCloudServices.Controls.Add(this.tabAllgemein);
            this.tabControlCloudServices.Controls.Add(this.tabPageServces);
            this.helpProvider.SetHelpKeyword(this.tabControlCloudServices, resources.GetString("tabControlCloudServices.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.tabControlCloudServices, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabControlCloudServices.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.tabControlCloudServices, resources.GetString("tabControlCloudServices.HelpString"));
            this.tabControlCloudServices.ImageList = this.imageList1;
            this.tabControlCloudServices.Name = "tabControlCloudServices";
            this.tabControlCloudServices.SelectedIndex = 0;
            this.helpProvider.SetShowHelp(this.tabControlCloudServices, ((bool)(resources.GetObject("tabControlCloudServices.ShowHelp"))));
            // 
            // tabPageServces
            // 
            resources.ApplyResources(this.tabPageServces, "tabPageServces");
            this.tabPageServces.BackColor = System.Drawing.Color.Transparent;
            this.tabPageServces.Controls.Add(this.cpanCommonServices);
            this.helpProvider.SetHelpKeyword(this.tabPageServces, resources.GetString("tabPageServces.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.tabPageServces, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabPageServces.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.tabPageServces, resources.GetString("tabPageServces.HelpString"));
            this.tabPageServces.Name = "tabPageServces";
            // 
            // DlgNovaUser
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControlCloudServices);
            this.HelpButton = true;
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Name = "DlgNovaUser";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DlgUser_Load);
            this.Controls.SetChildIndex(this.tabControlCloudServices, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.customPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabAllgemein.ResumeLayout(false);
            this.cpanCommon.ResumeLayout(false);
            this.cpanCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.cpanCommonServices.ResumeLayout(false);
            this.cpanCommonServices.PerformLayout();
            this.tabControlCloudServices.ResumeLayout(false);
            this.tabPageServces.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;
        private System.Windows.Forms.TabPage tabAllgemein;
        private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel cpanCommon;
        private ZalroRix.Shared.GUI.Controls.Panels.CustomPanel cpanCommonServices;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label labelNovaUserName;
        private System.Windows.Forms.TextBox tbNovaUserName;
        private System.Windows.Forms.TabControl tabControlCloudServices;
        private System.Windows.Forms.ComboBox comboBoxPayMakerUser;
        private System.Windows.Forms.Label labelPayMakerUser;
        private System.Windows.Forms.TabPage tabPageServces;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnRemoveAllServices;
        private System.Windows.Forms.Label labelSelectServicesDescription;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnAddAllServices;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnChangePermissions;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnRemoveService;
        private System.Windows.Forms.Label labelAvailableServices;
        private ZalroRix.Shared.GUI.Controls.GlassButton btnAddService;
        private System.Windows.Forms.ListBox listViewAvailableServices;
        private System.Windows.Forms.ListBox listViewSubscribedServices;
        private System.Windows.Forms.Label labelSubscribedServices;
    }
}
