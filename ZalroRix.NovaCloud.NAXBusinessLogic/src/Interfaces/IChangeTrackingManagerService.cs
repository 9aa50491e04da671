/*
 * Contract for reading change-tracking metadata of a mandator since a time stamp, either by object
 * type with an optional service type or for changed addresses; the mandator is passed as both int
 * and Guid.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IChangeTrackingManagerService
    {
        List<ChangeTrackingMetaDto> GetByObjectType(int mandatorId, Guid payMakerMandatorId, ObjectType objectType, DateTime timeStamp, ServiceType serviceType = ServiceType.None);
        List<ChangeTrackingMetaDto> GetDirtyAddresses(int mandatorId, Guid payMakerMandatorId, DateTime timeStamp);
    }
}
