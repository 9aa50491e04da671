/*
 * Contract for reading the sync history of an object type and updating the sync state with a time
 * stamp, returning a bool.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface INovaCloudSyncHistoryService
    {
        NovaCloudSyncHistory Get(ObjectType objectType);
        bool UpdateSynStateAndSave(DateTime timestamp);
    }
}
