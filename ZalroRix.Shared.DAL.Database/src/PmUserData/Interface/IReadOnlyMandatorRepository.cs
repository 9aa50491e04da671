/*
 * Declares read-only mandator access with a lookup by name and two dictionaries for converting
 * between Guid and int mandator identifiers.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using System;
using System.Collections.Generic;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    public interface IReadOnlyMandatorRepository : IReadOnlyRepository<Mandator>, IDisposable
    {
        Mandator FindByName(string name);
        /// <summary>
        /// Maps from a Guid key to an int value, the opposite direction of IdLookupTable, which
        /// maps from int to Guid.
        /// </summary>
        Dictionary<Guid, int> MandatorIdLookupTable { get; }
        Dictionary<int, Guid> IdLookupTable { get; }
    }
}
