/*
 * Resolves synchronization services of a class type T.
 */
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ZalroRix.Shared.Core;
using System;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface ISyncServiceLocator
    {
        /// <summary>
        /// This overload is keyed by a timestamp, a full-sync flag, a history service and a service
        /// type.
        /// </summary>
        T Resolve<T>(DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService,
            ServiceType serviceType) where T : class;

        /// <summary>
        /// This overload is keyed by a payment wizard, a service locator, a timestamp and a
        /// synchronization option.
        /// </summary>
        T Resolve<T>(IPaymentServiceSyncWizard wizard, IServiceLocator serviceLocator, DateTime timeStamp,
            SynchronizationOptions synchronizationOption)
            where T : class;
    }
}
