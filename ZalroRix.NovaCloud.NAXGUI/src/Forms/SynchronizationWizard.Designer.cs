namespace ZalroRix.NovaCloud.NAXGUI.Forms
{
    using System.Windows.Forms;

    using ZalroRix.NovaCloud.NAXGUI.UserControls;

    using CristiPotlog.Controls;

    partial class SynchronizationWizard : Form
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizationWizard));
            this.wizard = new CristiPotlog.Controls.Wizard();
            this.welcomePage = new CristiPotlog.Controls.WizardPage();
            this.mergeOptionControl = new ZalroRix.NovaCloud.NAXGUI.UserControls.SynchronizationOptionControl();
            this.errorPage = new CristiPotlog.Controls.WizardPage();
            this.uploadPage = new CristiPotlog.Controls.WizardPage();
            this.uploadMergeControl = new ZalroRix.NovaCloud.NAXGUI.UserControls.UploadMergeControl();
            this.downloadPage = new CristiPotlog.Controls.WizardPage();
            this.downloadMergeControl = new ZalroRix.NovaCloud.NAXGUI.UserControls.DownloadMergeControl();
            this.progressPage = new CristiPotlog.Controls.WizardPage();
            this.progressControl = new ZalroRix.NovaCloud.NAXGUI.UserControls.ProgressControl();
            this.finishPage = new CristiPotlog.Controls.WizardPage();
            this.wizard.SuspendLayout();
            this.welcomePage.SuspendLayout();
            this.uploadPage.SuspendLayout();
            this.downloadPage.SuspendLayout();
            this.progressPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.Controls.Add(this.welcomePage);
            this.wizard.Controls.Add(this.errorPage);
            this.wizard.Controls.Add(this.uploadPage);
            this.wizard.Controls.Add(this.downloadPage);
            this.wizard.Controls.Add(this.progressPage);
            this.wizard.Controls.Add(this.finishPage);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new CristiPotlog.Controls.WizardPage[] {
            this.welcomePage,
            this.progressPage,
            this.downloadPage,
            this.uploadPage,
            this.finishPage,
            this.errorPage});
            this.wizard.UserForcedNextPageIndex = -1;
            this.wizard.BeforeSwitchPages += new CristiPotlog.Controls.Wizard.BeforeSwitchPagesEventHandler(this.OnBeforePageSwitch);
            this.wizard.AfterSwitchPages += new CristiPotlog.Controls.Wizard.AfterSwitchPagesEventHandler(this.OnAfterPageSwitch);
            // 
            // welcomePage
            // 
            resources.ApplyResources(this.welcomePage, "welcomePage");
            this.welcomePage.Controls.Add(this.mergeOptionControl);
            this.welcomePage.Name = "welcomePage";
            // 
            // mergeOptionControl
            // 
            resources.ApplyResources(this.mergeOptionControl, "mergeOptionControl");
            this.mergeOptionControl.Name = "mergeOptionControl";
            this.mergeOptionControl.SynchronizationOption = ZalroRix.NovaCloud.NAXBusinessLogic.Enums.SynchronizationOptions.Default;
            // 
            // errorPage
            // 
            resources.ApplyResources(this.errorPage, "errorPage");
            this.errorPage.Name = "errorPage";
            this.errorPage.Style = CristiPotlog.Controls.WizardPageStyle.Finish;
            // 
            // uploadPage
            // 
            resources.ApplyResources(this.uploadPage, "uploadPage");
            this.uploadPage.Controls.Add(this.uploadMergeControl);
            this.uploadPage.Name = "uploadPage";
            // 
            // uploadMergeControl
            // 
            resources.ApplyResources(this.uploadMergeControl, "uploadMergeControl");
            this.uploadMergeControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.uploadMergeControl.DisplayText = "Folgende Änderungen wurden seit letzer Synchronisation in der lokalen Datenbank fe" +
    "stgestellt:\r\nNo changes\r\n";
            this.uploadMergeControl.MergeDtos = null;
            this.uploadMergeControl.Name = "uploadMergeControl";
            // 
            // downloadPage
            // 
            resources.ApplyResources(this.downloadPage, "downloadPage");
            this.downloadPage.Controls.Add(this.downloadMergeControl);
            this.downloadPage.Name = "downloadPage";
            // 
            // downloadMergeControl
            // 
            resources.ApplyResources(this.downloadMergeControl, "downloadMergeControl");
            this.downloadMergeControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.downloadMergeControl.DisplayText = "Folgende Änderungen wurden seit letzer Synchronisation in der Web festgestellt:\r\nNo" + " changes\r\n";
            this.downloadMergeControl.MergeDtos = null;
            this.downloadMergeControl.Name = "downloadMergeControl";
            // 
            // progressPage
            // 
            resources.ApplyResources(this.progressPage, "progressPage");
            this.progressPage.Controls.Add(this.progressControl);
            this.progressPage.Name = "progressPage";
            // 
            // progressControl
            // 
            resources.ApplyResources(this.progressControl, "progressControl");
            this.progressControl.InfoText = "";
            this.progressControl.IsCancelled = false;
            this.progressControl.Name = "progressControl";
            this.progressControl.ProgressValue = 0;
            // 
            // finishPage
            // 
            resources.ApplyResources(this.finishPage, "finishPage");
            this.finishPage.Name = "finishPage";
            this.finishPage.Style = CristiPotlog.Controls.WizardPageStyle.Finish;
            // 
            // SynchronizationWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SynchronizationWizard";
            this.wizard.ResumeLayout(false);
            this.welcomePage.ResumeLayout(false);
            this.uploadPage.ResumeLayout(false);
            this.uploadPage.PerformLayout();
            this.downloadPage.ResumeLayout(false);
            this.downloadPage.PerformLayout();
            this.progressPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Wizard wizard;

        private WizardPage progressPage;

        private ProgressControl progressControl;

        private DownloadMergeControl downloadMergeControl;

        private UploadMergeControl uploadMergeControl;

        private WizardPage welcomePage;

        private WizardPage uploadPage;

        private WizardPage downloadPage;

        private WizardPage errorPage;

        private WizardPage finishPage;

        private SynchronizationOptionControl mergeOptionControl;
    }
}
