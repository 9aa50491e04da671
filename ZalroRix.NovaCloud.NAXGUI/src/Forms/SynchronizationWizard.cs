/*
 * Runs a synchronization dialog for either the payment service or the address service. The form is
 * a thin view: a manager, resolved from the service type, decides the order of steps, prepares the
 * merge pages and runs background work. The manager calls back into the form through the
 * IPaymentServiceSyncWizard members to set page text, merge lists, navigation flags and progress.
 * Control moves through the two page-switch events. Before a switch, the manager computes the next
 * step and merge pages are validated. After a switch, the next page is forced from that step, and
 * on the finish or error page the manager is finished. Back stays disabled throughout.
 */
namespace ZalroRix.NovaCloud.NAXGUI.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.GUI.Classes;
    using ZalroRix.Shared.GUI.Forms;

    using Sellaza.Welletro.MakerConnector.Service.DataContracts;

    using CristiPotlog.Controls;

    /// <summary>
    /// Synchronization wizard; supports both - the synchronization of payment service, and the synchronization of the address service.
    /// </summary>
    public partial class SynchronizationWizard : Form, IPaymentServiceSyncWizard
    {
        private IServiceLocator ServiceLocator { get; set; }

        /// <summary>
        /// Assigned only for WEB and ADDRESS service types and remains null for any other value.
        /// </summary>
        private ISynchronizationServiceWizardManager Manager { get; set; }

        public SynchronizationWizard(IServiceLocator serviceLocator, ServiceType serviceType)
        {
            this.ServiceLocator = serviceLocator;

            // Must run before SynchronizationOption is set, because the setter writes to
            // mergeOptionControl, which is created here.
            this.InitializeComponent();

            this.CurrentStep = SynchronizationServiceWizardSteps.Welcome;
            this.wizard.BackEnabled = false;
            this.SynchronizationOption = SynchronizationOptions.Default;

            if (serviceType == ServiceType.WEB)
            {
                // The manager gets this form as its view, together with the locator, the current
                // time and the default option.
                this.Manager = this.ServiceLocator.Resolve<ISyncServiceLocator>().Resolve<IPaymentServiceSyncWizardManager>(this, this.ServiceLocator, DateTime.Now, SynchronizationOptions.Default);
            }
            else if (serviceType == ServiceType.ADDRESS)
            {
                this.Manager = this.ServiceLocator.Resolve<ISyncServiceLocator>().Resolve<IAddressServiceSyncWizardManager>(this, this.ServiceLocator, DateTime.Now, SynchronizationOptions.Default);
            }

            // Pages[0] is the welcome page because the designer adds it first, so the welcome
            // page's description comes from the manager.
            if ((this.Manager != null) && (this.wizard.Pages.Count > 0))
            {
                this.wizard.Pages[0].Description = this.Manager.Description;
            }
        }

        /// <summary>
        /// The step the manager last returned. OnBeforePageSwitch advances it, and it decides both
        /// the forced next page and whether the wizard is on its last page.
        /// </summary>
        public SynchronizationServiceWizardSteps CurrentStep { get; set; }

        /// <summary>
        /// The value is stored only in the welcome page's option control and is copied to the
        /// manager before each step is computed.
        /// </summary>
        public SynchronizationOptions SynchronizationOption
        {
            get
            {
                return this.mergeOptionControl.SynchronizationOption;
            }

            set
            {
                this.mergeOptionControl.SynchronizationOption = value;
            }
        }

        public List<MergeDto> UploadMergeControlMergeDtos
        {
            get
            {
                return this.uploadMergeControl.MergeDtos;
            }

            set
            {
                this.uploadMergeControl.MergeDtos = value;
            }
        }

        public List<MergeDto> DownloadMergeControlMergeDtos
        {
            get
            {
                return this.downloadMergeControl.MergeDtos;
            }

            set
            {
                this.downloadMergeControl.MergeDtos = value;
            }
        }

        public string UploadDisplayText
        {
            get
            {
                return this.uploadMergeControl.DisplayText;
            }
        }

        public string DownloadDisplayText
        {
            get
            {
                return this.downloadMergeControl.DisplayText;
            }
        }

        public ITaskInfo ProgressControl
        {
            get
            {
                return this.progressControl;
            }
        }

        public void SetPageTitleAndDescription(PaymentServiceSyncWizardPageIndices pageIndex, string title, string description)
        {
            // The enum is used as a position in wizard.Pages, so its values must follow the
            // designer order: welcome, progress, download, upload, finish, error.
            var syncWizardPage = this.wizard.Pages[pageIndex.ToInt()];
            syncWizardPage.Title = title;
            syncWizardPage.Description = description;
        }

        public int UserForcedNextPageIndex
        {
            get
            {
                return this.wizard.UserForcedNextPageIndex;
            }

            set
            {
                this.wizard.UserForcedNextPageIndex = value;
            }
        }

        public bool NextEnabled
        {
            get
            {
                return this.wizard.NextEnabled;
            }

            set
            {
                this.wizard.NextEnabled = value;
            }
        }

        public bool BackEnabled
        {
            get
            {
                return this.wizard.BackEnabled;
            }

            set
            {
                this.wizard.BackEnabled = value;
            }
        }

        public void Next()
        {
            this.wizard.Next();
        }

        public SynchronizationServiceErrorCodes StartBackgroundWork(Func<ITaskInfo, SynchronizationServiceErrorCodes> taskFunction, bool isProgressbarVisible)
        {
            // Returns whatever error code the progress control's Start reports for the task.
            return this.progressControl.Start(taskFunction, isProgressbarVisible);
        }

        #region Events

        private bool IsLastPage
        {
            get
            {
                // The finish and error steps both end the wizard.
                return (this.CurrentStep == SynchronizationServiceWizardSteps.Finish) || (this.CurrentStep == SynchronizationServiceWizardSteps.Error);
            }
        }

        private void OnAfterPageSwitch(object sender, Wizard.AfterSwitchPagesEventArgs e)
        {
            if (this.IsLastPage)
            {
                if (this.CurrentStep == SynchronizationServiceWizardSteps.Finish)
                {
                    // Manager.Finish also runs in OnBeforePageSwitch whenever a switch starts from
                    // a last step.
                    this.Manager.Finish();
                    this.SetPageTitleAndDescription(PaymentServiceSyncWizardPageIndices.FinishPage, TextCodes.Finish, SynchronizationServiceErrorCodes.Success.GetTranslation());
                }
                else
                {
                    this.Manager.Finish();
                    this.SetPageTitleAndDescription(PaymentServiceSyncWizardPageIndices.ErrorPage, TextCodes.Error, this.Manager.ErrorCode.GetTranslation());

                    // Only a missing Jet provider leads to the offer to install the database
                    // engine.
                    if (this.Manager.ErrorCode == SynchronizationServiceErrorCodes.NovaJetProviderNotInstalled)
                    {
                        this.InstallAccessDatabaseEngine();
                    }
                }
            }
            else
            {
                // Forces the wizard to go next to the page of the step after the current one, so
                // navigation follows the manager's steps rather than the order of the pages.
                this.wizard.UserForcedNextPageIndex = this.CurrentStep.Next().ToPageIndex().ToInt();

                // Entering the progress page hands control to the manager, which starts the work
                // shown there.
                if (e.NewIndex == (int)PaymentServiceSyncWizardPageIndices.SynchronizationProgressPage)
                {
                    this.Manager.OnAfterProgressPageSwitch(sender, e);
                }
            }

            this.wizard.BackEnabled = false;
            // Next is turned off on the finish and error pages, so they end the wizard.
            this.wizard.NextEnabled = !this.IsLastPage;
        }

        private void OnBeforePageSwitch(object sender, Wizard.BeforeSwitchPagesEventArgs e)
        {
            this.wizard.BackEnabled = false;

            if (this.IsLastPage)
            {
                if (this.CurrentStep == SynchronizationServiceWizardSteps.Finish)
                {
                    this.Manager.Finish();
                    this.SetPageTitleAndDescription(PaymentServiceSyncWizardPageIndices.FinishPage, TextCodes.Finish, SynchronizationServiceErrorCodes.Success.GetTranslation());
                }
                else
                {
                    this.Manager.Finish();
                    this.SetPageTitleAndDescription(PaymentServiceSyncWizardPageIndices.ErrorPage, TextCodes.Error, this.Manager.ErrorCode.GetTranslation());
                }
            }
            else
            {
                // The wait cursor covers the manager's step computation and is restored when the
                // using block disposes it.
                using (new ShowWaitCursor(this))
                {
                    var previousStep = this.CurrentStep;
                    // Copied before NextStep so that the manager decides with the option the user
                    // picked on the welcome page.
                    this.Manager.SynchronizationOption = this.SynchronizationOption;
                    this.CurrentStep = this.Manager.NextStep(this.CurrentStep);

                    var oldIndex = e.OldIndex;

                    // Leaving a merge page with unset merge operations cancels the switch.
                    // CurrentStep was already advanced above and is reset to the previous step.
                    if (((oldIndex == (int)PaymentServiceSyncWizardPageIndices.SynchronizationUploadPage) && !this.uploadMergeControl.IsValid)
                        || ((oldIndex == (int)PaymentServiceSyncWizardPageIndices.SynchronizationDownloadPage) && !this.downloadMergeControl.IsValid))
                    {
                        // Shows the normal cursor while the message box is open, even though the
                        // wait-cursor scope is still active.
                        using (new ZalroRix.Shared.Core.DisableWaitCursor(this))
                        {
                            MessageBox.Show(TextCodes.OnlyContinueIfAllMergeOperationsHaveBeenSet);
                        }

                        this.CurrentStep = previousStep;
                        // Cancelling the event keeps the wizard on the merge page, so the user can
                        // finish the merge choices.
                        e.Cancel = true;
                        return;
                    }

                    var newIndex = e.NewIndex;
                    if (newIndex == (int)PaymentServiceSyncWizardPageIndices.SynchronizationUploadPage)
                    {
                        // The manager fills the target merge page before the wizard shows it.
                        this.Manager.OnBeforeUploadMergePageSwitch(sender, e);
                    }
                    else if (newIndex == (int)PaymentServiceSyncWizardPageIndices.SynchronizationDownloadPage)
                    {
                        this.Manager.OnBeforeDownloadMergePageSwitch(sender, e);
                    }
                }
            }

            // The step may have changed above, so Next is enabled again unless that step is finish
            // or error.
            this.wizard.NextEnabled = !this.IsLastPage;
        }

        private void InstallAccessDatabaseEngine()
        {
            // The install runs only if the user answers Yes.
            if (MessageBox.Show(this,
                Strings.JetProviderNotInstalledDetail,
                Strings.JetProviderNotInstalledTitle,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The installer address is the license server base with a fixed path appended. The
                // error page text then asks the user to retry the synchronization.
                UpdateManager.TryInstall(UserContext.Instance.NovaLicenseServer + "/products/AccessDatabaseEngine.exe", false, " /passive");
                this.SetPageTitleAndDescription(PaymentServiceSyncWizardPageIndices.ErrorPage, TextCodes.Error, Strings.RetrySyncAfterJetProviderInstallation);
            }
        }

        #endregion Events
    }
}
