/*
 * Base class for synchronization wizards. When the progress page is shown, it runs the step
 * matching Wizard.CurrentStep: download and save go through the download service, load and upload
 * through the upload service. Each step runs through Wizard.StartBackgroundWork with the Next and
 * Back buttons disabled. An Ok result moves the wizard to the next page, and any other code sends
 * it to the error page. The outcome of the most recent step is kept in ErrorCode. Subclasses
 * supply the two services, the description and the merge-page handlers. Finish records the sync
 * state for Timestamp.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ObjectType = Sellaza.Welletro.MakerConnector.Service.DataContracts.ObjectType;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// Implements shared functionality of any upload, download and merge synchronization service wizard.
    /// Runs the download, load, save and upload steps of the wizard in the background and moves
    /// the wizard on to the next page or to the error page.
    /// </summary>
    internal abstract class SynchronizationServiceWizardManager : ServiceBase, ISynchronizationServiceWizardManager
    {
        protected IDownloadModifiedObjectsService _downloadModifiedObjectsService;
        protected IUploadModifiedObjectsService _uploadModifiedObjectsService;
        /// <summary>
        /// Backing field for HistoryService, filled on first access.
        /// </summary>
        private INovaCloudSyncHistoryService _historyService;

        public abstract void OnBeforeUploadMergePageSwitch(object sender, CristiPotlog.Controls.Wizard.BeforeSwitchPagesEventArgs e);

        public abstract string Description { get; }

        public abstract void OnBeforeDownloadMergePageSwitch(object sender, CristiPotlog.Controls.Wizard.BeforeSwitchPagesEventArgs e);

        protected SynchronizationServiceWizardManager(IPaymentServiceSyncWizard wizard, IServiceLocator serviceLocator,DateTime timeStamp, SynchronizationOptions synchronizationOption)
                                                                                                    : base(serviceLocator)
        {
            Wizard = wizard;
            SynchronizationOption = synchronizationOption;
            Timestamp = timeStamp;
            // Starts as Ok; each background step resets it and then overwrites it with that step's
            // result.
            ErrorCode = SynchronizationServiceErrorCodes.Ok;
        }

        public DateTime Timestamp { get; private set; }

        public SynchronizationOptions SynchronizationOption
        {
            get;
            set;
        }

        public SynchronizationServiceErrorCodes ErrorCode { get; private set; }

        /// <summary>
        /// Restarted at the start of every background action and stopped when it ends.
        /// </summary>
        private Stopwatch StopWatch { get; set; }

        protected IPaymentServiceSyncWizard Wizard { get; set; }

        protected abstract IDownloadModifiedObjectsService DownloadModifiedObjectsService { get; }

        protected abstract IUploadModifiedObjectsService UploadModifiedObjectsService { get; }

        /// <summary>
        /// By default this follows the step order defined by the Next extension; subclasses may
        /// override it to change that order.
        /// </summary>
        public virtual SynchronizationServiceWizardSteps NextStep(SynchronizationServiceWizardSteps currentStep)
        {
            return currentStep.Next();
        }

        /// <summary>
        /// Runs the work for the current step each time the wizard has switched pages; any other
        /// step does nothing here.
        /// </summary>
        public void OnAfterProgressPageSwitch(object sender, CristiPotlog.Controls.Wizard.AfterSwitchPagesEventArgs e)
        {
            switch (Wizard.CurrentStep)
            {
                case SynchronizationServiceWizardSteps.DownloadModifiedObjects:
                    DownloadModifiedObjects();
                    break;

                case SynchronizationServiceWizardSteps.LoadModifiedObjects:
                    LoadModifiedObjects();
                    break;

                case SynchronizationServiceWizardSteps.SaveMergedObjects:
                    SaveModifiedObjects();
                    break;

                case SynchronizationServiceWizardSteps.UploadModifiedObjects:
                    UploadModifiedObjects();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the sync state for the timestamp given at construction, not for the time Finish
        /// is called.
        /// </summary>
        public void Finish()
        {
            HistoryService.UpdateSynStateAndSave(Timestamp);
        }

        private void DownloadModifiedObjects()
        {
            // The progress bar is shown for download and upload, and hidden for load and save.
            BackgroundAction(progressControl =>
            {
                    ErrorCode = DownloadModifiedObjectsService.DownloadModifiedObjects(progressControl);
                    return ErrorCode;
            }, true);
        }

        private void SaveModifiedObjects()
        {

            // The service fills this list during the background work. StartBackgroundWork returns
            // the work's result, so the list is complete when BackgroundAction returns.
            List<ObjectType> successfullyMergedAndSavedObjectTypes = new List<ObjectType>();
            BackgroundAction(progressControl =>
            {
                    ErrorCode = DownloadModifiedObjectsService.SaveModifiedObjects(progressControl, successfullyMergedAndSavedObjectTypes);
                    return ErrorCode;
            }, false);

            // Runs even when saving failed and the wizard already moved to the error page, so
            // kinds saved before the failure still raise their events.
            UpdateModifiedObjectsInGUI(successfullyMergedAndSavedObjectTypes);
        }

        /// <summary>
        /// Raises one event for each of the four kinds present in the list. NovaPermission has no
        /// event here.
        /// </summary>
        private void UpdateModifiedObjectsInGUI(List<ObjectType> successfullyMergedAndSavedObjectTypes)
        {
            if (successfullyMergedAndSavedObjectTypes.Contains(ObjectType.NovaUser))
            {
                EventCenter.FireNovaUsersSynchronized();
            }
            if (successfullyMergedAndSavedObjectTypes.Contains(ObjectType.Account))
            {
                EventCenter.FireAccountsSynchronized();
            }
            if (successfullyMergedAndSavedObjectTypes.Contains(ObjectType.Payment))
            {
                EventCenter.FirwelleTrosSynchronized();
            }
            if (successfullyMergedAndSavedObjectTypes.Contains(ObjectType.AccountTransaction))
            {
                EventCenter.FireAccountTransactionsSynchronized();
            }
        }

        private void LoadModifiedObjects()
        {
            BackgroundAction(progressControl =>
                {
                    ErrorCode = UploadModifiedObjectsService.LoadModifiedObjects(progressControl);
                    return ErrorCode;
                }, false);
        }

        private void UploadModifiedObjects()
        {
            BackgroundAction(progressControl =>
                {
                    ErrorCode = UploadModifiedObjectsService.UploadModifiedObjects(progressControl);
                    return ErrorCode;
                }, true);
        }

        /// <summary>
        /// Convenience overload that advances the wizard on Ok and shows the error page on any
        /// other code.
        /// </summary>
        private void BackgroundAction(Func<ITaskInfo, SynchronizationServiceErrorCodes> taskFunction, bool showProgressBar)
        {
            BackgroundAction(taskFunction, OnSuccessGoNext, OnError, showProgressBar);
        }

        private void BackgroundAction(Func<ITaskInfo, SynchronizationServiceErrorCodes> taskFunction, Action successAction, Action<SynchronizationServiceErrorCodes> errorAction, bool showProgressBar)
        {
            // The button states are saved here and restored in the finally block, so they return
            // to their earlier values even if the work or a navigation action throws.
            var previousNextEnabled = Wizard.NextEnabled;
            var previousBackwardsEnabled = Wizard.BackEnabled;
            Wizard.NextEnabled = false;
            Wizard.BackEnabled = false;

            ErrorCode = SynchronizationServiceErrorCodes.Ok;
            StopWatch = Stopwatch.StartNew();

            try
            {
                // The value returned by the task function replaces the ErrorCode that the function
                // itself assigned.
                ErrorCode = Wizard.StartBackgroundWork(progressControl => taskFunction(progressControl), showProgressBar);
                if (ErrorCode == SynchronizationServiceErrorCodes.Ok)
                {
                    // The success and error actions run while both buttons are still disabled;
                    // they are re-enabled only in the finally block.
                    successAction();
                }
                else
                {
                    errorAction(ErrorCode);
                }
            }
            finally
            {
                StopWatch.Stop();
                Wizard.NextEnabled = previousNextEnabled;
                Wizard.BackEnabled = previousBackwardsEnabled;
            }
        }

        /// <summary>
        /// Puts the translated error text on the error page, sets the step to Error, and forces the
        /// next page index to that step's page. Next() then lands on the error page instead of the
        /// following page.
        /// </summary>
        private void OnError(SynchronizationServiceErrorCodes errorCode)
        {
            Wizard.SetPageTitleAndDescription(PaymentServiceSyncWizardPageIndices.Error, TextCodes.Error, errorCode.GetTranslation());
            Wizard.CurrentStep = SynchronizationServiceWizardSteps.Error;
            Wizard.UserForcedNextPageIndex = Wizard.CurrentStep.ToPageIndex().ToInt();
            Wizard.Next();
        }

        private void OnSuccessGoNext()
        {
            Wizard.Next();
        }

        /// <summary>
        /// Resolved from the service locator on first use and reused afterwards.
        /// </summary>
        protected INovaCloudSyncHistoryService HistoryService
        {
            get
            {
                if(_historyService == null)
                {
                    _historyService = ServiceLocator.Resolve<INovaCloudSyncHistoryService>();
                }
                return _historyService;
            }
        }
    }
}
