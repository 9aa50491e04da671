/*
 * Contract of the payment service synchronisation wizard as seen by its steps. It holds the
 * current step, the merge records for the download and upload pages, a progress reporter, the sync
 * option and the Next and Back states. StartBackgroundWork takes a function from ITaskInfo to an
 * error code and returns an error code. UserForcedNextPageIndex is an int, matching ToInt on the
 * page indices.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.Shared.GUI.Forms;
using System;
using System.Collections.Generic;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IPaymentServiceSyncWizard
    {
        SynchronizationServiceWizardSteps CurrentStep { get; set; }

        List<MergeDto> UploadMergeControlMergeDtos { get; set; }
        List<MergeDto> DownloadMergeControlMergeDtos { get; set; }

        ITaskInfo ProgressControl { get; }
        string UploadDisplayText { get; }
        string DownloadDisplayText { get; }
        SynchronizationOptions SynchronizationOption { get; set; }

        void SetPageTitleAndDescription(PaymentServiceSyncWizardPageIndices pageIndex, string title, string description);

        int UserForcedNextPageIndex { get; set; }

        void Next();

        bool NextEnabled { get; set; }
        bool BackEnabled { get; set; }
        SynchronizationServiceErrorCodes StartBackgroundWork(Func<ITaskInfo, SynchronizationServiceErrorCodes> taskFunction, bool isProgressbarVisible);
    }
}
