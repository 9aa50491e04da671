/*
 * Declares a read-only user repository with a lookup by int user id and a dictionary from Guid to
 * int user id.
 */
using System;
using System.Collections.Generic;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    public interface IReadOnlyUserRepository : IReadOnlyRepository<User>, IDisposable
    {
        User FindByUserId(int userId);
        /// <summary>
        /// Exposed as a method rather than a property, unlike the lookup tables on the mandator
        /// repository.
        /// </summary>
        Dictionary<Guid, int> GetUserIdLookupTable();
    }
}
