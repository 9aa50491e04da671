/*
 * Read-only queries over User entities on top of ReadOnlyRepository<User>: one fetch by the int
 * UserId, and one map from every Guid Id to its UserId. Both methods log any exception at ERROR
 * level as a database-access failure and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Implementation
{
    internal class ReadOnlyUserRepository : ReadOnlyRepository<User>, IReadOnlyUserRepository
    {
        internal ReadOnlyUserRepository(IDatabaseContext dbContext) : base(dbContext, true) { }

        /// <summary>
        /// Shares the context of an existing repository set, as the persistence service arranges
        /// when a set is passed to Resolve.
        /// </summary>
        internal ReadOnlyUserRepository(IBaseRepositories readOnly) : base(readOnly) { }

        public User FindByUserId(int userId)
        {
            try
            {
                // SingleOrDefault returns null when no user has this UserId and throws when more
                // than one does; that exception is logged and rethrown like any other.
                return GetQueryable().SingleOrDefault(s => s.UserId == userId);
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.AccessToDatabase, string.Format("Could find User by userId {0}", userId), e);
                // A plain throw keeps the original stack trace for the caller.
                throw;
            }
        }

        public Dictionary<Guid, int> GetUserIdLookupTable()
        {
            try
            {
                // Materialises every user row into one Guid-to-int map in memory.
                return GetQueryable().ToDictionary(r => r.Id, r => r.UserId);
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.AccessToDatabase, "UserRepository.GetUserIdLookupTable() failed", e);
                throw;
            }

        }
    }
}
