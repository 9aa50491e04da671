/*
 * Runs the payment-service branch of a synchronization wizard. It supplies download and upload
 * services that are resolved on first use, and it decides which merge page the wizard shows next.
 * The base class calls the two page-switch handlers before the wizard changes page. Each handler
 * walks the merge steps for users, user permissions, accounts, account transactions and payments
 * in that fixed order. It stops on the first object type that has merge DTOs and writes the chosen
 * step into the event's NewIndex.
 */
using System;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.Shared.Core;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using static CristiPotlog.Controls.Wizard;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// Only the resolved services, the merge-step routing and the description text are specific to
    /// this class; the rest comes from the base class.
    /// </summary>
    internal class PaymentServiceSyncWizardManager : SynchronizationServiceWizardManager, IPaymentServiceSyncWizardManager
    {
        /// <summary>
        /// Everything is handed to the base class unchanged; the timestamp and option given here
        /// are later read back as Timestamp and SynchronizationOption when the services are
        /// resolved.
        /// </summary>
        public PaymentServiceSyncWizardManager(IPaymentServiceSyncWizard wizard, IServiceLocator serviceLocator, DateTime timeStamp,
            SynchronizationOptions synchronizationOption)
            : base(wizard, serviceLocator, timeStamp, synchronizationOption)
        {
        }

        /// <summary>
        /// Both handlers in this class read this property, and the base class may read it as well.
        /// </summary>
        protected override IDownloadModifiedObjectsService DownloadModifiedObjectsService
        {
            get
            {
                // Caches into the base-class field, so the service is resolved once per manager.
                // Changes to Timestamp or SynchronizationOption after the first read do not reach
                // it.
                if (_downloadModifiedObjectsService == null)
                {
                    // The boolean argument is true only for All and RemoteAllDataLocalChangesOnly.
                    // The upload property below uses RemoteChangesOnlyLocalAllData instead, so
                    // these two options set the flag for just one direction.
                    _downloadModifiedObjectsService = ServiceLocator.Resolve<ISyncServiceLocator>().Resolve<IPaymentServiceModifiedObjectsDownloadService>(Timestamp,
                        SynchronizationOption == SynchronizationOptions.All || SynchronizationOption == SynchronizationOptions.RemoteAllDataLocalChangesOnly,
                        HistoryService, ServiceType.Payment);
                }
                return _downloadModifiedObjectsService;
            }
        }

        /// <summary>
        /// Mirrors the download property, caching into its own base-class field with the same
        /// once-per-manager rule.
        /// </summary>
        protected override IUploadModifiedObjectsService UploadModifiedObjectsService
        {
            get
            {
                if (_uploadModifiedObjectsService == null)
                {
                    // For example, with RemoteChangesOnlyLocalAllData this flag is true, while the
                    // matching download flag is false.
                    _uploadModifiedObjectsService = ServiceLocator.Resolve<ISyncServiceLocator>().Resolve<IPaymentServiceModifiedObjectsUploadService>(Timestamp,
                        SynchronizationOption == SynchronizationOptions.All || SynchronizationOption == SynchronizationOptions.RemoteChangesOnlyLocalAllData,
                        HistoryService, ServiceType.Payment);
                }
                return _uploadModifiedObjectsService;
            }
        }

        /// <summary>
        /// The wizard raises this before it switches to a download merge page. The method picks the
        /// first step at or after Wizard.CurrentStep whose object type has downloaded merge DTOs,
        /// fills the merge control with those DTOs and titles the page.
        /// </summary>
        public override void OnBeforeDownloadMergePageSwitch(object sender, BeforeSwitchPagesEventArgs e)
        {
            // If no DTOs were downloaded for any type, every merge page is skipped and the wizard
            // goes straight to LoadModifiedObjects.
            if (DownloadModifiedObjectsService != null && DownloadModifiedObjectsService.MergeDtosByObjectType.Any())
            {
                var downloadMergeControlsMergeDtos = DownloadModifiedObjectsService.MergeDtosByObjectType;
                // These are consecutive ifs, not else-ifs. When a block finds no DTOs and calls
                // Next(), a later block can match the new step in the same call. That lets one
                // switch skip several empty types, but only while the blocks stay in the order
                // Next() walks the steps.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeDownloadedNovaUsers)
                {
                    // A missing key, a null list and an empty list are treated the same way: the
                    // step is skipped.
                    if (downloadMergeControlsMergeDtos.TryGetValue(ObjectType.NovaUser, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.DownloadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.NovaUsers, Wizard.DownloadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
                // Worked case: the call starts at MergeDownloadedNovaUsers and only Account has
                // DTOs. The users block calls Next(). If that yields this step, this block calls
                // Next() again, and the accounts block then shows its page.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeDownloadedNovaUserPermissions)
                {
                    if (downloadMergeControlsMergeDtos.TryGetValue(ObjectType.NovaUserPermission, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.DownloadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.NovaUserPermissions, Wizard.DownloadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeDownloadedAccounts)
                {
                    if (downloadMergeControlsMergeDtos.TryGetValue(ObjectType.Account, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.DownloadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.Accounts, Wizard.DownloadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeDownloadedAccountTransactions)
                {
                    if (downloadMergeControlsMergeDtos.TryGetValue(ObjectType.AccountTransaction, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.DownloadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.AccountTransactions, Wizard.DownloadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
                // If payments has no DTOs either, Next() moves past the last step checked here,
                // and NewIndex points at whatever page follows.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeDownloadedPayments)
                {
                    if (downloadMergeControlsMergeDtos.TryGetValue(ObjectType.Payment, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.DownloadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.Payments, Wizard.DownloadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
            }
            else
                Wizard.CurrentStep = SynchronizationServiceWizardSteps.LoadModifiedObjects;

            // Overwrites the wizard's planned target so that it lands on the step chosen above.
            // Without this, the skipped pages would still be shown.
            e.NewIndex = Wizard.CurrentStep.ToPageIndex().ToInt();
        }

        /// <summary>
        /// Upload counterpart of the download handler. It follows the same rules but reads the
        /// upload service and fills UploadMergeControlMergeDtos with UploadDisplayText.
        /// </summary>
        public override void OnBeforeUploadMergePageSwitch(object sender, BeforeSwitchPagesEventArgs e)
        {
            // Unlike the download handler, having nothing to merge jumps to Finish rather than
            // back to loading.
            if (UploadModifiedObjectsService != null && UploadModifiedObjectsService.MergeDtosByObjectType.Any())
            {
                var uploadMergeControlsMergeDtos = UploadModifiedObjectsService.MergeDtosByObjectType;
                // This chain depends on the same block order as the download chain, so a skipped
                // empty type falls through to the next block in the same call.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeModifiedNovaUsers)
                {
                    if (uploadMergeControlsMergeDtos.TryGetValue(ObjectType.NovaUser, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.UploadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.NovaUsers, Wizard.UploadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeModifiedNovaUserPermissions)
                {
                    if (uploadMergeControlsMergeDtos.TryGetValue(ObjectType.NovaUserPermission, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.UploadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.NovaUserPermissions, Wizard.UploadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeModifiedAccounts)
                {
                    if (uploadMergeControlsMergeDtos.TryGetValue(ObjectType.Account, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.UploadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.Accounts, Wizard.UploadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeModifiedAccountTransactions)
                {
                    if (uploadMergeControlsMergeDtos.TryGetValue(ObjectType.AccountTransaction, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.UploadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.AccountTransactions, Wizard.UploadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
                // Payments is the last type checked; an empty payments entry leaves CurrentStep on
                // whatever Next() returns after it.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeModifiedPayments)
                {
                    if (uploadMergeControlsMergeDtos.TryGetValue(ObjectType.Payment, out var mergeDtos) &&
                        mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.UploadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(), TextCodes.Payments, Wizard.UploadDisplayText);
                    }
                    else
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                }
            }
            else
                Wizard.CurrentStep = SynchronizationServiceWizardSteps.Finish;

            // The page index is derived from the final CurrentStep, so it covers both skip paths
            // and the Finish jump.
            e.NewIndex = Wizard.CurrentStep.ToPageIndex().ToInt();
        }

        /// <summary>
        /// Returns a text code rather than finished text.
        /// </summary>
        public override string Description => TextCodes.PaymentServiceSyncWizardManagerDescription;
    }
}
