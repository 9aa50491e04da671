/*
 * Read-only queries over service registrations. It finds the registrations for a mandator by
 * either its Guid id or its older integer id, and checks whether a mandator has a registration for
 * a given service type. Each query logs a failure at error level and rethrows it.
 */
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
	internal class ReadOnlyServiceRegistrationRepository : Repository<ServiceRegistration>, IReadOnlyServiceRegistrationRepository
	{
        /// <summary>
        /// Passes true to the base repository, alongside the given context.
        /// </summary>
        internal ReadOnlyServiceRegistrationRepository(IDatabaseContext dbContext) : base(dbContext, true)
		{
		}

        /// <summary>
        /// Builds on an existing IBaseRepositories instead of a raw context.
        /// </summary>
        internal ReadOnlyServiceRegistrationRepository(IBaseRepositories readOnly) : base(readOnly)
        {
        }

        /// <summary>
        /// The Guid overload matches PayMakerMandatorId, while the int overload below matches
        /// PayMakerOldMandatorId.
        /// </summary>
        public IEnumerable<ServiceRegistration> FindByPaymakerMandatorId(Guid mandantorId)
	    {
            try
            {
                // The query is deferred, so errors raised while the caller enumerates the results
                // happen outside this catch block.
                return GetQueryable().Where(s => s.PayMakerMandatorId == mandantorId).AsEnumerable();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.BE, $"Could find ServiceRegistration by mandantor Id {mandantorId}", ex);
                throw;
            }
        }

        public IEnumerable<ServiceRegistration> FindByPaymakerMandatorId(int mandantorId)
        {
            try
            {
                return GetQueryable().Where(s => s.PayMakerOldMandatorId == mandantorId).AsEnumerable();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.BE, $"Could find ServiceRegistration by mandantor Id {mandantorId}", ex);
                throw;
            }
        }

        public bool RequiresNovaCloudSyncMeta(int paymakerMandatorId, ServiceType serviceType)
        {
            try
            {
                // FirstOrDefault runs the query at once and returns true when any registration
                // matches both the old integer id and the service type.
                return GetQueryable().FirstOrDefault(s => s.PayMakerOldMandatorId == paymakerMandatorId && s.ServiceType == serviceType) != null;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.BE, $"Failed to call ServiceRegistrationRepository.HasServiceRegistrationThatRequiresNovaCloudSyncMeta({paymakerMandatorId}, {serviceType})", ex);
                throw;
            }
        }
    }
}
