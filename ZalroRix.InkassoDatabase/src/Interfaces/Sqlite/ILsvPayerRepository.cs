/*
 * Repository contract for LsvPayer entities, adding listing, Guid lookup and Guid delete on top of
 * the inherited IRepositoryBase members.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalroRix.InkassoDatabase.Sqlite.Entities;

namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface ILsvPayerRepository : IRepositoryBase<LsvPayer>
    {
        Task DeleteLsvPayerByIdAsync(Guid id);

        Task<IEnumerable<LsvPayer>> GetAllLsvPayersAsync();

        Task<LsvPayer> GetLsvPayerByIdAsync(Guid id);
    }
}
