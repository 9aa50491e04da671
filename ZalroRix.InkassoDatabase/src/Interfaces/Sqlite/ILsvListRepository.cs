/*
 * Repository contract for LsvList entities, adding listing, Guid lookup and Guid delete on top of
 * the shared IRepositoryBase members.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalroRix.InkassoDatabase.Sqlite.Entities;

namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface ILsvListRepository : IRepositoryBase<LsvList>
    {
        Task DeleteLsvListByIdAsync(Guid id);

        Task<IEnumerable<LsvList>> GetAllLsvListsAsync();

        Task<LsvList> GetLsvListByIdAsync(Guid id);
    }
}
