/*
 * Order repository contract that extends only IDisposable, unlike the other SQLite repositories
 * here. It therefore has no SaveAsync or BeginTransaction, and it declares its own asynchronous
 * AddAsync and synchronous Delete.
 */
using ZalroRix.InkassoDatabase.Sqlite.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface ILsvOrderRepository : IDisposable 
    {
        Task AddAsync(LsvOrder order);

        void Delete(LsvOrder order);

        Task DeleteLsvOrderByIdAsync(Guid id);

        Task<IEnumerable<LsvOrder>> GetAllLsvOrdersAsync();

        Task<LsvOrder> GetLsvOrderByIdAsync(Guid id);

        /// <summary>
        /// Returns the next order number as an int.
        /// </summary>
        Task<int> GetNextOrderNumber();

        Task<IEnumerable<LsvOrder>> GetAllPendingLsvOrdersAsync();
        Task<IEnumerable<LsvOrder>> GetAllNonPendingLsvOrdersAsync();
    }
}
