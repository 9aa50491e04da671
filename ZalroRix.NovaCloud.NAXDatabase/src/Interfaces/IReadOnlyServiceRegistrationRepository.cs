/*
 * Read-only lookups of ServiceRegistration by mandator id, plus a bool check per mandator and
 * service type.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System;
using System.Collections.Generic;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Read only repository
    /// </summary>
    public interface IReadOnlyServiceRegistrationRepository : IReadOnlyRepository<ServiceRegistration>
    {
        IEnumerable<ServiceRegistration> FindByPaymakerMandatorId(Guid mandantorId);

        /// <summary>
        /// Overload for int mandator ids, and RequiresNovaCloudSyncMeta also takes the int form.
        /// </summary>
        IEnumerable<ServiceRegistration> FindByPaymakerMandatorId(int mandantorId);

        bool RequiresNovaCloudSyncMeta(int paymakerMandatorId, Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType serviceType);
    }
}
