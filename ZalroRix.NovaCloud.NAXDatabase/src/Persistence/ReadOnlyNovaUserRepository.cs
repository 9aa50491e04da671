/*
 * Looks up NovaUser rows by PayMaker user id, user id, name or a batch of user ids, and lists
 * PayMaker-linked users and all user names. Most methods query through GetQueryable(). The batch
 * lookup reads _dbContext.Set directly, with one query per partition of the ids. Failures are
 * logged through LogManager at ERROR level and rethrown with `throw;`, which keeps the original
 * stack trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using SELLAZA.CoreLib;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    #region NovaUserRepository

    /// <summary>
    /// NovaUser repository
    /// </summary>
    internal class ReadOnlyNovaUserRepository : Repository<NovaUser>,
        IReadOnlyNovaUserRepository, IReadOnlyRepository<NovaUser>
    {
        /// <summary>
        /// This constructor passes ownsDBContext set to true. The baseRepositories constructor
        /// passes only that object to Repository.
        /// </summary>
        internal ReadOnlyNovaUserRepository(IDatabaseContext dbContext) : base(dbContext, ownsDBContext: true)
        {
        }

        internal ReadOnlyNovaUserRepository(IBaseRepositories baseRepositories) : base(baseRepositories) { }

        /// <summary>
        /// Find NovaUser by PayMakerUserId
        /// </summary>
        /// <returns>NovaUser</returns>
        public NovaUser FindByPayMakerUserId(Guid payMakerUserId)
        {
            try
            {
                // SingleOrDefault returns null when there is no match and throws if two users
                // share this PayMaker id. That exception is logged and rethrown.
                return GetQueryable().SingleOrDefault(s => s.PayMakerUserId == payMakerUserId);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"Could find NovaUser by payMakerUser Id {payMakerUserId}", ex);
                throw;
            }
        }

        /// <summary>
        /// Find novauser by novaUserId.
        /// </summary>
        public NovaUser FindByNovaUserId(Guid novaUserId)
        {
            try
            {
                // The same SingleOrDefault rule applies: null when the user is absent, and an
                // exception on a duplicate user id.
                return GetQueryable().SingleOrDefault(s => s.NovaUserId == novaUserId);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"Could find NovaUser by novaUser Id {novaUserId}", ex);
                throw;
            }
        }

        /// <summary>
        /// Find NovaUser by novauserName.
        /// </summary>
        public NovaUser FindByNovaUserName(string novaUserName)
        {
            // Both null and empty names are rejected with ArgumentNullException before the try
            // block, so this case is never logged.
            if(string.IsNullOrEmpty(novaUserName))
            {
                throw new ArgumentNullException(nameof(novaUserName));
            }

            try
            {
                // A name held by two users makes SingleOrDefault throw, and that exception is
                // logged and rethrown.
                return GetQueryable().SingleOrDefault(s => s.NovaUserName == novaUserName);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"Could find NovaUser by NovaUserName {novaUserName}", ex);
                throw;
            }
        }

        /// <summary>
        /// Find all PayMakerUsers
        /// </summary>
        public IList<NovaUser> GetPayMakerUsers()
        {
            try
            {
                // Users whose PayMakerUserId equals Guid.Empty are left out, and the rest are
                // loaded as full entities.
                return GetQueryable().Where(s => s.PayMakerUserId != Guid.Empty).ToList();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"GetPayMakerUsers() failed", ex);
                throw;
            }

        }
        
        public IList<string> GetAllNames()
        {
            try
            {
                // Projects to the name column only, giving one entry per user row with no
                // de-duplication or sorting.
                return GetQueryable()
                    .Select(u => u.NovaUserName)
                    .ToList();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"{nameof(NovaUserRepository)}.Could find PayMakerUsers", ex);
                throw;
            }
        }

        /// <summary>
        /// Find NovaUsers by novaUserIds.
        /// </summary>
        public IList<NovaUser> FindByNovaUserIds(IEnumerable<Guid> novaUserIds)
        {
            try
            {
                var novaUsers = new List<NovaUser>();

                // Null or empty input yields an empty list without a database call.
                if (novaUserIds != null && novaUserIds.Any())
                {
                    // Each group from Partition(200) is its own Contains query. Two groups mean
                    // two queries, with their results appended in group order. An id present in
                    // both groups returns its user twice.
                    foreach (var subIds in novaUserIds.Partition(200))
                    {
                        var userByIds = _dbContext.Set<NovaUser>()
                            .Where(p => subIds.Contains(p.NovaUserId)).ToList();

                        if (userByIds != null && userByIds.Any())
                        {
                            novaUsers.AddRange(userByIds);
                        }
                    }
                }

                return novaUsers;
            }
            catch (Exception ex)
            {
                // Formatting the log message enumerates novaUserIds again. Errors there or in
                // logging are swallowed, so `throw;` rethrows the original exception.
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.SW_RUNTIME, $"Failed to call {nameof(ReadOnlyNovaUserRepository)}.{nameof(FindByNovaUserIds)}({string.Join(",", novaUserIds.Select(r => r.ToString()))})", ex);
                }
                catch
                {

                }
                throw;
            }
        }
    }

    #endregion
}
