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
	public interface IReadOnlyNovaUserRepository : IReadOnlyRepository<NovaUser>
    {
        /// <summary>
        /// Returns the user for a given PayMaker user id or null if there's none
        /// </summary>
        NovaUser FindByPayMakerUserId(Guid payMakerUserId);

        /// <summary>
        /// Returns the user for a given NAXUser user id or null if there's none
        /// </summary>
        NovaUser FindByNovaUserId(Guid novaUserId);

        /// <summary>
        /// Returns all users for a given list of NAXUser user id or null if there's none
        /// </summary>
        IList<NovaUser> FindByNovaUserIds(IEnumerable<Guid> novaUserIds);

        /// <summary>
        /// Queries for user name
        /// </summary>
        NovaUser FindByNovaUserName(string novaUserName);

        /// <summary>
        /// Returns list of NAXUser users with PayMaker Id
        /// </summary>
        IList<NovaUser> GetPayMakerUsers();

        /// <summary>
        /// Queries for user names
        /// </summary>
        IList<string> GetAllNames();
    }
}
