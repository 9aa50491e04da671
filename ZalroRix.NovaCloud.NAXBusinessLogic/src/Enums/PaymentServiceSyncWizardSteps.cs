/*
 * Maps the synchronisation wizard's steps to the pages that show them and moves from one step to
 * the next. ToPageIndex folds the six download merge steps onto the Download page and the six
 * upload merge steps onto the Upload page. Every other step except Welcome, Finish and Error goes
 * to the Progress page. Next walks the step enum in declaration order with two jumps that pass
 * over the customers merge steps. ToInt turns a page index into its int value.
 */
using System;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Enums
    {
    public static class PaymentServiceSyncWizardStepsExtensions
    {
        /// <summary>
        /// Example: LoadModifiedObjects matches no case and falls to the default branch, so it
        /// shows on the Progress page; MergeModifiedAccounts shows on the Upload page.
        /// </summary>
        public static PaymentServiceSyncWizardPageIndices ToPageIndex(this SynchronizationServiceWizardSteps step)
        {
            switch (step)
            {
                case SynchronizationServiceWizardSteps.Welcome:
                    {
                        return PaymentServiceSyncWizardPageIndices.Welcome;
                    }
                case SynchronizationServiceWizardSteps.Finish:
                    {
                        return PaymentServiceSyncWizardPageIndices.Finish;
                    }
                case SynchronizationServiceWizardSteps.Error:
                    {
                        return PaymentServiceSyncWizardPageIndices.Error;
                    }

                case SynchronizationServiceWizardSteps.MergeDownloadedCustomers:
                case SynchronizationServiceWizardSteps.MergeDownloadedPayments:
                case SynchronizationServiceWizardSteps.MergeDownloadedAccountTransactions:
                case SynchronizationServiceWizardSteps.MergeDownloadedAccounts:
                case SynchronizationServiceWizardSteps.MergeDownloadedNovaUserPermissions:
                case SynchronizationServiceWizardSteps.MergeDownloadedNovaUsers:
                    {
                        return PaymentServiceSyncWizardPageIndices.Download;
                    }
                case SynchronizationServiceWizardSteps.MergeModifiedCustomers:
                case SynchronizationServiceWizardSteps.MergeModifiedPayments:
                case SynchronizationServiceWizardSteps.MergeModifiedAccountTransactions:
                case SynchronizationServiceWizardSteps.MergeModifiedAccounts:
                case SynchronizationServiceWizardSteps.MergeModifiedNovaUserPermissions:
                case SynchronizationServiceWizardSteps.MergeModifiedNovaUsers:
                    {
                        return PaymentServiceSyncWizardPageIndices.Upload;
                    }
                default:
                    {
                        return PaymentServiceSyncWizardPageIndices.Progress;
                    }

            }

        }

        /// <summary>
        /// Example: MergeDownloadedNovaUsers (2) becomes MergeDownloadedNovaUserPermissions (3),
        /// while MergeDownloadedPayments (6) jumps to SaveMergedObjects (8).
        /// </summary>
        public static SynchronizationServiceWizardSteps Next(this SynchronizationServiceWizardSteps step)
        {
            // Error is checked first, so Error (18) never reaches step + 1, which would give 19, a
            // value no member has.
            if (step == SynchronizationServiceWizardSteps.Error)
            {
                throw new InvalidOperationException("Call Next on PaymentServiceSyncWizardSteps.Error");
            }
            // These jumps pass over MergeDownloadedCustomers (7) and MergeModifiedCustomers (15)
            // when stepping from the payments steps.
            if (step == SynchronizationServiceWizardSteps.MergeDownloadedPayments)
            {
                return SynchronizationServiceWizardSteps.SaveMergedObjects;
            }
            if (step == SynchronizationServiceWizardSteps.MergeModifiedPayments)
            {
                return SynchronizationServiceWizardSteps.UploadModifiedObjects;
            }
            // Adding to an enum adds to its underlying int, and the result is not checked against
            // the defined members.
            return step + 1;
        }

        /// <summary>
        /// Example: Upload gives 3 and ErrorPage gives 5.
        /// </summary>
        public static int ToInt(this PaymentServiceSyncWizardPageIndices index)
        {
            return (int) index;
        }
    }

    /// <summary>
    /// Welcome through Unknown are 0 to 6. Each alias shares the value of the page it names; for
    /// example SynchronizationDownloadPage is 2.
    /// </summary>
    public enum PaymentServiceSyncWizardPageIndices
    {
        Welcome,
        Progress,
        Download,
        Upload,
        Finish,
        Error,
        Unknown,

        // The names the synchronisation wizard (NAXGUI) uses.
        SynchronizationProgressPage = Progress,
        SynchronizationDownloadPage = Download,
        SynchronizationUploadPage = Upload,
        FinishPage = Finish,
        ErrorPage = Error
    }
}
