/*
 * Base class for object sync services that get their change-tracking metadata from the
 * change-tracking manager's GetDirtyAddresses query rather than from a remote source.
 */
using System;
using System.Collections.Generic;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.Shared.Core;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
	internal abstract class AccessDatabaseObjectServiceBase<T> : ObjectSyncServiceBase<T>, IObjectSyncServiceBase<T> where T : class
	{
	    public AccessDatabaseObjectServiceBase(IServiceLocator serviceLocator, ObjectType objectType, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType) : base(serviceLocator, objectType, timeStamp, forceSyncAllObjects, historyService, serviceType)
	    {
	    }

        protected override List<Model.ChangeTrackingMetaDto> GetSyncMetaDtos(ServiceType serviceType = default)
		{
			// The query needs both the old and current PayMaker mandator ids plus the local
			// timestamp. Without a mandator there is nothing to query, so an empty list is
			// returned instead of null.
			if (NovaMandator != null)
			{
                return ServiceLocator.Resolve<IChangeTrackingManagerService>().GetDirtyAddresses(NovaMandator.PayMakerOldMandatorId, NovaMandator.PayMakerMandatorId, LocalTimeStamp);
            }

			return new List<Model.ChangeTrackingMetaDto>();
		}
	}
}
