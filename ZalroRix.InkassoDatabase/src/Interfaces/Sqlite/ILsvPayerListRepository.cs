/*
 * Repository contract for LsvPayerList entities, adding listing, lookup by Guid and delete by Guid
 * to the shared IRepositoryBase members.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalroRix.InkassoDatabase.Sqlite.Entities;

namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface ILsvPayerListRepository : IRepositoryBase<LsvPayerList>
    {
        Task DeleteLsvPayerListByIdAsync(Guid id);

        Task<IEnumerable<LsvPayerList>> GetAllLsvPayerListsAsync();

        Task<LsvPayerList> GetLsvPayerListByIdAsync(Guid id);
    }
}
