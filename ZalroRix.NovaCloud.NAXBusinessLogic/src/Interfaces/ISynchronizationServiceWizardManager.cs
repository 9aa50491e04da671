/*
 * Manages a synchronization wizard through handlers that run before the upload and download merge
 * pages switch and after the progress page switch. NextStep chooses the page that follows, and
 * Finish ends the run.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using static CristiPotlog.Controls.Wizard;
using System;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface ISynchronizationServiceWizardManager
    {
        void OnBeforeUploadMergePageSwitch(object sender, BeforeSwitchPagesEventArgs e);
        void OnBeforeDownloadMergePageSwitch(object sender, BeforeSwitchPagesEventArgs e);

        void OnAfterProgressPageSwitch(object sender, AfterSwitchPagesEventArgs e);

        void Finish();

        /// <summary>
        /// Reports the outcome of the run as a SynchronizationServiceErrorCodes value.
        /// </summary>
        SynchronizationServiceErrorCodes ErrorCode { get; }

        DateTime Timestamp { get; }

        SynchronizationOptions SynchronizationOption { get; set; }

        /// <summary>
        /// Returns the step that follows the step passed in as currentStep.
        /// </summary>
        SynchronizationServiceWizardSteps NextStep(SynchronizationServiceWizardSteps currentStep);

        string Description { get; }
    }
}
