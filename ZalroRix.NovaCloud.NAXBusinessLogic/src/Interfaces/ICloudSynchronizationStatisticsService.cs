/*
 * Contract for a cloud mandator's synchronisation statistics; the object types are a params array,
 * so a call can list any number inline, and member statistics have their own call.
 */
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using System;
using System.Collections.Generic;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface ICloudSynchronizationStatisticsService
    {
        List<SynchronizationStatisticsDTO> GetSynchronizationStatistics(Guid novaMandatorId, params ObjectType[] objectTypes);
        MemberStatisticsResponse GetSynchronizationMemberStatistics(Guid mandatorId);
    }
}
