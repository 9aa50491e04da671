/*
 * Builds the table that maps service interfaces to factory delegates for this business-logic
 * layer. The overridden Initialize fills a caller-supplied dictionary keyed by interface type.
 * Most entries construct a new instance on every call and pass it the locator, so those services
 * can resolve their own dependencies through it. Persistence is the exception: it comes from the
 * persistence service's own singleton. The named-pipe receiver is also shared, held in a static
 * field created once per process.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXDatabase.Persistence;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using SELLAZA.CoreLib;
using System;
using System.Collections.Generic;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    public class NovaServiceLocator : ServiceLocator
    {
        /// <summary>
        /// Created when the class is first used and shared by every locator instance, so all
        /// callers of INamedPipeMessageReceiver get one listener on this pipe name.
        /// </summary>
        private static INamedPipeMessageReceiver theNamedPipeMessageReceiverSingleton = new NamedPipeMessageReceiver("NovaCloudSynchronizationNamedPipeServiceName");

        public NovaServiceLocator(string name)
            : base(name)
        {

        }
        #region Protected Methods

        /// <summary>
        /// The indexer assignments overwrite any factory already stored for the same interface
        /// rather than throwing on a duplicate key. None of the delegates run here; each only runs
        /// when it is invoked later.
        /// </summary>
        protected override void Initialize(IServiceLocator serviceLocator, Dictionary<Type, Func<object>> lookupTable)
        {
            // The serviceLocator parameter is captured by these lambdas, so services built later
            // receive this locator rather than a new one.
            lookupTable[typeof(IPayMakerRegistrationInfoService)] = () => new PayMakerRegistrationInfoService(serviceLocator);
            // Services built without the locator cannot resolve further dependencies through it.
            lookupTable[typeof(IProductInfoService)] = () => new ProductInfoService();
            lookupTable[typeof(IUrlService)] = () => new UrlService();
            lookupTable[typeof(INovaWCFServices)] = () => new NovaWCFServices(serviceLocator);
            // Unlike the surrounding entries, this returns whatever GetSingleton yields instead of
            // constructing a new object.
            lookupTable[typeof(IPersistenceService)] = () => NaxPersistenceService.GetSingleton();
            lookupTable[typeof(ICloudRegistration)] = () => new CloudRegistration(serviceLocator);
            lookupTable[typeof(IServiceRegistration)] = () => new ServiceRegistrationService(serviceLocator);
            lookupTable[typeof(IMandatorService)] = () => new MandatorService(serviceLocator);
            lookupTable[typeof(ICryptoService)] = () => new CryptoService();
            lookupTable[typeof(INovaCloudCurrentMandatorSettingService)] = () => new NovaCloudCurrentMandatorSettingService(serviceLocator);
            lookupTable[typeof(IUserService)] = () => new UserService(serviceLocator);
            lookupTable[typeof(INovaUserListService)] = () => new NovaUserListService(serviceLocator);
            lookupTable[typeof(INovaUserDialogService)] = () => new NovaUserDialogService(serviceLocator);
            lookupTable[typeof(IChangeTrackingManagerService)] = () => new ChangeTrackingManagerService(serviceLocator);
            lookupTable[typeof(ISyncServiceLocator)] = () => new SyncServiceLocator(serviceLocator);
            lookupTable[typeof(INovaCloudSyncHistoryService)] = () => new NovaCloudSyncHistoryService(serviceLocator);
            // Returns the static receiver, so repeated lookups share one instance and its state.
            lookupTable[typeof(INamedPipeMessageReceiver)] = () => theNamedPipeMessageReceiverSingleton;
            // A new sender is made on each lookup, using the same pipe name string as the shared
            // receiver above.
            lookupTable[typeof(INamedPipeMessageSender)] = () => new NamedPipeMessageSender("NovaCloudSynchronizationNamedPipeServiceName");
            lookupTable[typeof(ICloudSynchronizationStatisticsService)] = () => new CloudSynchronizationStatisticsService(serviceLocator);
            lookupTable[typeof(ICloudUsersSynchronizationService)] = () => new CloudUsersSynchronizationService(serviceLocator);
            lookupTable[typeof(ICloudPermissionsSynchronizationService)] = () => new CloudPermissionsSynchronizationService(serviceLocator);
            lookupTable[typeof(ICloudAccountsSynchronizationService)] = () => new CloudAccountsSynchronizationService(serviceLocator);
            lookupTable[typeof(ICloudPaymentsSynchronizationService)] = () => new CloudPaymentsSynchronizationService(serviceLocator);
            lookupTable[typeof(ICloudAccountTransactionsSynchronizationService)] = () => new CloudAccountTransactionsSynchronizationService(serviceLocator);
            lookupTable[typeof(ICloudCustomersSynchronizationService)] = () => new CloudCustomersSynchronizationService(serviceLocator);
            lookupTable[typeof(ICloudCustomerRelatedTablesSynchronizationService)] = () => new CloudCustomerRelatedTablesSynchronizationService(serviceLocator);
        }

        #endregion Protected Methods
    }
}
