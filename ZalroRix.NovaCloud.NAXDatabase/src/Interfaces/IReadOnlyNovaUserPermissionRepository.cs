using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
	/// <summary>
	/// Read only repository
	/// </summary>
	public interface IReadOnlyNovaUserPermissionRepository : IReadOnlyRepository<NovaUserPermission>
    {
        /// <summary>
        /// Queries for Permission via PayMaker customer id
        /// </summary>
        NovaUserPermission FindByPayMakerCustomerId(Guid payMakerCustomerId);

        /// <summary>
        /// Queries for Permissions via registration id
        /// </summary>
        List<NovaUserPermission> FindByServiceRegistrationId(Guid serviceRegistrationId);

        /// <summary>
        /// Queries for Permissions via registration ids
        /// </summary>
        IEnumerable<NovaUserPermission> FindByServiceRegistrationIds(IEnumerable<Guid> serviceRegistrationIds);

		/// <summary>
		/// Queries for Permissions via user id
		/// </summary>
		List<NovaUserPermission> FindByNovaUserId(Guid novaUserId);

        /// <summary>
        /// Queries for Permissions via user id and service registration id
        /// </summary>
        NovaUserPermission FindByNovaUserIdAndServiceRegistrationId(Guid novaUserId, Guid serviceRegistrationId);
    }
}
