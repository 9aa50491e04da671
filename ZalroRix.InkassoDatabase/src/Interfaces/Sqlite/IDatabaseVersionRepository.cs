/*
 * Repository contract for DatabaseVersion entities, adding version queries to the inherited Add,
 * Delete, SaveAsync and BeginTransaction members.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalroRix.InkassoDatabase.Sqlite.Entities;


namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface IDatabaseVersionRepository : IRepositoryBase<DatabaseVersion>
    {
        Task<IEnumerable<DatabaseVersion>> GetAllDatabaseVersionsAsync();
        /// <summary>
        /// Yields a plain int rather than a DatabaseVersion entity.
        /// </summary>
        Task<int> GetCurrentDatabaseVersionAsync();
        Task<DatabaseVersion> GetDatabaseVersionByIdAsync(Guid id);
    }
}
