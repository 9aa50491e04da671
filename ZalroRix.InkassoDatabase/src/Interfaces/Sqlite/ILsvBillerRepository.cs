/*
 * Repository contract for LsvBiller entities. It adds listing, lookup by Guid and delete by Guid
 * to the inherited Add, Delete, SaveAsync and BeginTransaction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalroRix.InkassoDatabase.Sqlite.Entities;

namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface ILsvBillerRepository : IRepositoryBase<LsvBiller>
    {
        Task DeleteLsvBillerByIdAsync(Guid id);

        Task<IEnumerable<LsvBiller>> GetAllLsvBillersAsync();

        Task<LsvBiller> GetLsvBillerByIdAsync(Guid id);
    }
}
