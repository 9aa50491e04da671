/*
 * Forwards two statistics queries to remote synchronization services and returns their results
 * unchanged. Each method checks its argument and opens its own client through the service locator
 * in a using block. It then blocks on the task's Result, and on failure logs a CommunicationWCF
 * error before rethrowing the original exception. The object-type statistics use the permissions
 * synchronization client, while the member statistics use a separate member synchronization
 * client.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using Sellaza.Welletro.Mitabex.Service.ServiceContracts;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class CloudSynchronizationStatisticsService : ServiceBase, ICloudSynchronizationStatisticsService
    {
        // construction
        internal CloudSynchronizationStatisticsService(IServiceLocator serviceLocator) 
            : base(serviceLocator)
        {}

        // ICloudSynchronizationStatisticsService implementation
        public List<SynchronizationStatisticsDTO> GetSynchronizationStatistics(Guid novaMandatorId, params ObjectType[] objectTypes)
        {
            // A null or empty array is rejected, which keeps objectTypes[0] valid for the log
            // message in the catch.
            if (objectTypes == null || objectTypes.Length == 0)
                throw new ArgumentNullException("objectTypes");

            try
            {
                using (var ser = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorPermissionsSynchronizationService>())
                    return ser.Methods.GetSynchronizationStatistics(novaMandatorId, objectTypes).Result;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.CommunicationWCF,
                    $"{nameof(CloudSynchronizationStatisticsService)}.{nameof(GetSynchronizationStatistics)}({novaMandatorId}, {objectTypes[0]}, ...) failed", ex);
                throw;
            }
        }

        public MemberStatisticsResponse GetSynchronizationMemberStatistics(Guid mandatorId)
        {
            // Guid.Empty is rejected before any client is opened.
            if (mandatorId == Guid.Empty)
                throw new ArgumentedException("mandatorId must not be empy");

            try
            {
                // Result blocks the calling thread until the member statistics arrive, and the
                // response is passed through as received.
                using (var ser = ServiceLocator.Resolve<INovaWCFServices>().Resolve<INaxMemberSynchronizationService>())
                    return ser.Methods.GetSynchronizationStatistics(mandatorId).Result;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.CommunicationWCF,
                    $"{nameof(CloudSynchronizationStatisticsService)}.{nameof(GetSynchronizationStatistics)}({mandatorId}) failed", ex);
                throw;
            }
        }
    }
}
