/*
 * Base contract of a per-object-type sync service, giving its object type, service type and local
 * time stamp, its merge records, its error messages and its history service.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IObjectSyncServiceBase<T> where T : class
    {
        ObjectType ObjectType { get; }
        DateTime LocalTimeStamp { get; }

        List<MergeDto> GetMergeDtos();
        List<string> GetErros();

        INovaCloudSyncHistoryService HistoryService { get; }

        ServiceType ServiceType { get; }
    }
}
