/*
 * Read-only contract over an Access database in which each method asynchronously returns a
 * collection of one table entity type, such as TBSVID, TBCustomer or TBOrder. It extends
 * IDisposable, so callers should dispose implementations after use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalroRix.InkassoDatabase.AccessDb.Entities;

namespace ZalroRix.InkassoDatabase.Interfaces.AccessDb
{
    public interface IInkassoAccessDbRepository : IDisposable
    {
        Task<IEnumerable<TBLSVID>> GetAllLsvBillersAsync();

        Task<IEnumerable<TBCustomer>> GetAllLsvPayersAsync();

        Task<IEnumerable<TBList>> GetAllLsvListsAsync();

        Task<IEnumerable<TBCustomerList>> GetAllLsvPayerListsAsync();

        Task<IEnumerable<TBOrder>> GetAllLsvOrdersAsync();
    }
}
