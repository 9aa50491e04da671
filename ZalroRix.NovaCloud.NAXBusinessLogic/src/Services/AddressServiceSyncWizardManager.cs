/*
 * Drives the sync wizard for the address service, where only users, user permissions and customers
 * have merge pages. NextStep sends the permission, account, account-transaction and payment merge
 * steps straight to the customer merge step of the same direction. The download and upload
 * services are resolved through ISyncServiceLocator with ServiceType.CCMAAddressService on first
 * use, then cached. Before a merge page is shown, the page-switch handlers look up that service's
 * merge DTOs by object type. They then either load the DTOs into the wizard's merge control or
 * skip ahead. Finally they set e.NewIndex from the step they reach.
 */
using System;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.Shared.Core;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class AddressServiceSyncWizardManager : SynchronizationServiceWizardManager, IAddressServiceSyncWizardManager
    {
        public AddressServiceSyncWizardManager(IPaymentServiceSyncWizard wizard, IServiceLocator serviceLocator, DateTime timeStamp,
            SynchronizationOptions synchronizationOption)
            : base(wizard, serviceLocator, timeStamp, synchronizationOption)
        {
        }

        /// <summary>
        /// From the permissions, accounts, account transactions or payments merge step, the wizard
        /// jumps to the customers merge step of the same direction (downloaded or modified). Every
        /// other step advances by Next(), so account and payment merge pages are never reached
        /// through this method.
        /// </summary>
        public override SynchronizationServiceWizardSteps NextStep(SynchronizationServiceWizardSteps currentStep)
        {
            if (currentStep == SynchronizationServiceWizardSteps.MergeDownloadedNovaUserPermissions || 
                currentStep == SynchronizationServiceWizardSteps.MergeDownloadedAccounts ||
                currentStep == SynchronizationServiceWizardSteps.MergeDownloadedAccountTransactions ||
                currentStep == SynchronizationServiceWizardSteps.MergeDownloadedPayments)
            {
                return SynchronizationServiceWizardSteps.MergeDownloadedCustomers;
            }

            if (currentStep == SynchronizationServiceWizardSteps.MergeModifiedNovaUserPermissions ||
                currentStep == SynchronizationServiceWizardSteps.MergeModifiedAccounts ||
                currentStep == SynchronizationServiceWizardSteps.MergeModifiedAccountTransactions ||
                currentStep == SynchronizationServiceWizardSteps.MergeModifiedPayments)
            {
                return SynchronizationServiceWizardSteps.MergeModifiedCustomers;
            }

            return currentStep.Next();
        }

        /// <summary>
        /// Created on the first get and cached in the inherited field. The flag passed to the
        /// resolver is true only for the All and RemoteAllDataLocalChangesOnly options.
        /// </summary>
        protected override IDownloadModifiedObjectsService DownloadModifiedObjectsService
        {
            get
            {
                if (_downloadModifiedObjectsService == null)
                {
                    _downloadModifiedObjectsService = ServiceLocator.Resolve<ISyncServiceLocator>()
                        .Resolve<IAddressServiceModifiedObjectsDownloadService>(Timestamp,
                            SynchronizationOption == SynchronizationOptions.All ||
                            SynchronizationOption == SynchronizationOptions.RemoteAllDataLocalChangesOnly, HistoryService,
                            ServiceType.CCMAAddressService);
                }

                return _downloadModifiedObjectsService;
            }
        }

        /// <summary>
        /// Cached like the download service. Here the flag is true only for All and
        /// RemoteChangesOnlyLocalAllData, the mirror of the download case.
        /// </summary>
        protected override IUploadModifiedObjectsService UploadModifiedObjectsService
        {
            get
            {
                if (_uploadModifiedObjectsService == null)
                {
                    _uploadModifiedObjectsService = ServiceLocator.Resolve<ISyncServiceLocator>()
                        .Resolve<IAddressServiceModifiedObjectsUploadService>(Timestamp,
                            SynchronizationOption == SynchronizationOptions.All ||
                            SynchronizationOption == SynchronizationOptions.RemoteChangesOnlyLocalAllData, HistoryService,
                            ServiceType.CCMAAddressService);
                }

                return _uploadModifiedObjectsService;
            }
        }

        /// <summary>
        /// The three step checks are separate ifs, not else-ifs, so a step with nothing to merge
        /// falls through to the next check in the same call. Example: with no NovaUser DTOs,
        /// CurrentStep becomes Next(); that step is then tested as the permissions step at once,
        /// and with no permission DTOs either, the customers step is tested too.
        /// </summary>
        public override void OnBeforeDownloadMergePageSwitch(object sender, CristiPotlog.Controls.Wizard.BeforeSwitchPagesEventArgs e)
        {
            // A null service or an empty dictionary skips all download merging, and the wizard
            // goes straight to LoadModifiedObjects.
            if (DownloadModifiedObjectsService != null &&
                DownloadModifiedObjectsService.MergeDtosByObjectType.Any())
            {
                // User.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeDownloadedNovaUsers)
                {
                    // A missing key, a null list and an empty list all count as nothing to merge
                    // for this step.
                    if (DownloadModifiedObjectsService.MergeDtosByObjectType
                            .TryGetValue(ObjectType.NovaUser, out var mergeDtos) && mergeDtos != null && mergeDtos.Any())
                    {
                        // The merge control receives the DTOs before the title and description are
                        // set for the current page index.
                        Wizard.DownloadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(),
                                TextCodes.NovaUsers, Wizard.DownloadDisplayText);
                    }
                    else
                    {
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                    }
                }

                // UserPermissions.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeDownloadedNovaUserPermissions)
                {
                    if (DownloadModifiedObjectsService.MergeDtosByObjectType
                            .TryGetValue(ObjectType.NovaUserPermission, out var mergeDtos) && mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.DownloadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(),
                                TextCodes.NovaUserPermissions, Wizard.DownloadDisplayText);
                    }
                    else
                    {
                        // This jumps directly to customers, matching NextStep, instead of stepping
                        // into the account and payment pages.
                        Wizard.CurrentStep = SynchronizationServiceWizardSteps.MergeDownloadedCustomers;
                    }
                }

                // Customer.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeDownloadedCustomers)
                {
                    if (DownloadModifiedObjectsService.MergeDtosByObjectType
                            .TryGetValue(ObjectType.NovaCustomer, out var mergeDtos) && mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.DownloadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(),
                                TextCodes.Customers, Wizard.DownloadDisplayText);
                    }
                    else
                    {
                        // With no customer DTOs the wizard moves one step past customers, and no
                        // later step is checked in this call.
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                    }
                }
            }
            else
            {
                Wizard.CurrentStep = SynchronizationServiceWizardSteps.LoadModifiedObjects;
            }

            // The page index always comes from the final CurrentStep, so every skip made above
            // decides which page the wizard opens.
            e.NewIndex = Wizard.CurrentStep.ToPageIndex().ToInt();
        }

        /// <summary>
        /// Mirrors the download handler for modified objects, filling the upload merge control and
        /// using the upload display text.
        /// </summary>
        public override void OnBeforeUploadMergePageSwitch(object sender, CristiPotlog.Controls.Wizard.BeforeSwitchPagesEventArgs e)
        {
            if (UploadModifiedObjectsService != null &&
                UploadModifiedObjectsService.MergeDtosByObjectType.Any())
            {
                // User.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeModifiedNovaUsers)
                {
                    if (UploadModifiedObjectsService.MergeDtosByObjectType
                            .TryGetValue(ObjectType.NovaUser, out var mergeDtos) && mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.UploadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(),
                                TextCodes.NovaUsers, Wizard.UploadDisplayText);
                    }
                    else
                    {
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                    }
                }

                // UserRights.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeModifiedNovaUserPermissions)
                {
                    if (UploadModifiedObjectsService.MergeDtosByObjectType
                            .TryGetValue(ObjectType.NovaUserPermission, out var mergeDtos) && mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.UploadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(),
                                TextCodes.NovaUserPermissions, Wizard.UploadDisplayText);
                    }
                    else
                    {
                        // As on the download side, an empty permissions step jumps straight to
                        // customers.
                        Wizard.CurrentStep = SynchronizationServiceWizardSteps.MergeModifiedCustomers;
                    }
                }

                // Customers.
                if (Wizard.CurrentStep == SynchronizationServiceWizardSteps.MergeModifiedCustomers)
                {
                    if (UploadModifiedObjectsService.MergeDtosByObjectType
                            .TryGetValue(ObjectType.NovaCustomer, out var mergeDtos) && mergeDtos != null && mergeDtos.Any())
                    {
                        Wizard.UploadMergeControlMergeDtos = mergeDtos;
                        Wizard.SetPageTitleAndDescription(Wizard.CurrentStep.ToPageIndex(),
                                TextCodes.Customers, Wizard.UploadDisplayText);
                    }
                    else
                    {
                        Wizard.CurrentStep = Wizard.CurrentStep.Next();
                    }
                }
            }
            else
            {
                // Without upload merge data the wizard ends at Finish, whereas the download side
                // continues to LoadModifiedObjects.
                Wizard.CurrentStep = SynchronizationServiceWizardSteps.Finish;
            }

            e.NewIndex = Wizard.CurrentStep.ToPageIndex().ToInt();
        }

        /// <summary>
        /// The localized text that describes this wizard manager.
        /// </summary>
        public override string Description => TextCodes.AddressServiceSyncWizardManagerDescription;
    }
}
