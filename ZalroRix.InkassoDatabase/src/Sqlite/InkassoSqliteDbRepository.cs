/*
 * Entity Framework repository over the SQLite database, with add, delete and query methods for
 * database versions, billers, payers, lists, payer lists and orders. Each instance resolves its
 * own context from the container for one file, falling back to the default database. Add and
 * Delete only stage changes in that context; nothing reaches the file until SaveAsync, optionally
 * inside a transaction from BeginTransaction. Orders without a number are numbered from the
 * highest stored number, tracked per instance so that several unsaved orders in a row do not get
 * the same number.
 */
#region namespaces

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.InkassoDatabase.Sqlite.Entities;
using ZalroRix.Shared.Core.Log;

#endregion

namespace ZalroRix.InkassoDatabase.Sqlite
{
    /// <summary>
    /// Inkassso sqlite database repository
    /// </summary>
    public class InkassoSqliteDbRepository : IInkassoSqliteDbRepository
    {
        private readonly InkassoSqliteDbContext _context;
        /// <summary>
        /// Next order number this instance hands out; zero until the first unnumbered order is
        /// added, and it never decreases.
        /// </summary>
        private int _currentOrderNumber;

        /// <summary>
        /// Uses the default database file, so a blank default fails in the other constructor with
        /// ArgumentNullException.
        /// </summary>
        public InkassoSqliteDbRepository() : this(DatabaseContext.DefaultSqliteDatabase)
        { }

        public InkassoSqliteDbRepository(string sqliteDatabaseFileName)
        {
            if (string.IsNullOrWhiteSpace(sqliteDatabaseFileName)) throw new ArgumentNullException(nameof(sqliteDatabaseFileName));

            // The file name is passed as a typed string parameter, so the container builds a new
            // context with its own connection to that file.
            _context = IoCContainer.Resolve<InkassoSqliteDbContext, string>(sqliteDatabaseFileName);
        }

        public void Dispose()
        {
            _context.Dispose();
        }

        /// <summary>
        /// Failures are logged to the file log and rethrown unchanged; the staged changes remain in
        /// the context.
        /// </summary>
        public async Task SaveAsync()
        {
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Saving changes failed!", ex);
                throw;
            }
        }

        /// <summary>
        /// Changes saved after this call are rolled back if the returned transaction is disposed
        /// without being committed.
        /// </summary>
        public DbContextTransaction BeginTransaction()
        {
            return _context.Database.BeginTransaction();
        }

        #region  IDatabaseVersionRepository

        public void Add(DatabaseVersion dbVersion)
        {
            if (dbVersion == null) throw new ArgumentNullException(nameof(dbVersion));

            _context.DatabaseVersions.Add(dbVersion);
        }

        /// <summary>
        /// Null is ignored here, whereas Add rejects it.
        /// </summary>
        public void Delete(DatabaseVersion dbVersion)
        {
            if (dbVersion != null)
                _context.DatabaseVersions.Remove(dbVersion);
        }

        /// <summary>
        /// FindAsync returns an already tracked entity without querying, and null when no row has
        /// the id.
        /// </summary>
        public async Task<DatabaseVersion> GetDatabaseVersionByIdAsync(Guid id)
        {
            return await _context.DatabaseVersions.FindAsync(id);
        }

        public async Task<IEnumerable<DatabaseVersion>> GetAllDatabaseVersionsAsync()
        {
            return await _context.DatabaseVersions.ToListAsync();
        }

        public async Task<int> GetCurrentDatabaseVersionAsync()
        {
            // DefaultIfEmpty(-1) makes an empty table yield -1 instead of failing on Max over no
            // rows; with versions 0 and 2 stored the result is 2.
            return await _context.DatabaseVersions.Select(d => d.Version).DefaultIfEmpty(-1).MaxAsync();
        }

        #endregion

        #region ILsvOrderRepository

        public async Task AddAsync(LsvOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            // Zero means that no number has been assigned yet; any other value is kept as given.
            if (order.OrderNumber == 0)
            {
                // The number is the larger of this instance's counter and one past the stored
                // maximum, because unsaved orders are not counted in the stored maximum. Example:
                // stored maximum 7, counter 0: the order gets 8 and the counter becomes 9; a
                // second unsaved order sees 8 from the database and 9 from the counter and gets 9.
                var tmpOrderNumber = _currentOrderNumber;
                var tmpNextOrderNumber = await GetNextOrderNumber();
                _currentOrderNumber = Math.Max(tmpOrderNumber, tmpNextOrderNumber);
                order.OrderNumber = _currentOrderNumber;
                _currentOrderNumber++;
            }

            // The order is only staged; its number is not in the database until SaveAsync.
            _context.LsvOrders.Add(order);
        }

        public void Delete(LsvOrder order)
        {
            if (order != null)
                _context.LsvOrders.Remove(order);
        }

        /// <summary>
        /// Nothing is deleted when no order has the id, because Delete ignores the null lookup
        /// result; the same holds for the other delete-by-id methods.
        /// </summary>
        public async Task DeleteLsvOrderByIdAsync(Guid id)
        {
            Delete(await GetLsvOrderByIdAsync(id));
        }

        public async Task<IEnumerable<LsvOrder>> GetAllLsvOrdersAsync()
        {
            return await _context.LsvOrders.ToListAsync();
        }

        public async Task<LsvOrder> GetLsvOrderByIdAsync(Guid id)
        {
            return await _context.LsvOrders.FindAsync(id);
        }

        public async Task<int> GetNextOrderNumber()
        {
            // DefaultIfEmpty() supplies 0 for an empty table, so the first order number is 1.
            return await _context.LsvOrders.Select(o => o.OrderNumber).DefaultIfEmpty().MaxAsync() + 1;
        }

        public async Task<IEnumerable<LsvOrder>> GetAllPendingLsvOrdersAsync()
        {
            // An order counts as pending while it has no LsvCreationDate; both pending and
            // non-pending lists are sorted by order number.
            return await _context.LsvOrders.Where(o => o.LsvCreationDate == null).OrderBy(o => o.OrderNumber).ToListAsync();
        }

        public async Task<IEnumerable<LsvOrder>> GetAllNonPendingLsvOrdersAsync()
        {
            return await _context.LsvOrders.Where(o => o.LsvCreationDate != null).OrderBy(o => o.OrderNumber).ToListAsync();
        }

        #endregion

        #region ILsvPayerRepository

        public async Task<IEnumerable<LsvPayer>> GetAllLsvPayersAsync()
        {
            return await _context.LsvPayers.ToListAsync();
        }

        public async Task<LsvPayer> GetLsvPayerByIdAsync(Guid id)
        {
            return await _context.LsvPayers.FindAsync(id);
        }

        public void Add(LsvPayer payer)
        {
            if (payer == null) throw new ArgumentNullException(nameof(payer));

            _context.LsvPayers.Add(payer);
        }

        public async Task DeleteLsvPayerByIdAsync(Guid id)
        {
            Delete(await GetLsvPayerByIdAsync(id));
        }

        public void Delete(LsvPayer payer)
        {
            if (payer != null)
                _context.LsvPayers.Remove(payer);
        }

        #endregion

        #region ILsvPayerListRepository

        public void Add(LsvPayerList list)
        {
            if (list == null) throw new ArgumentNullException(nameof(list));

            _context.LsvPayerLists.Add(list);
        }

        public void Delete(LsvPayerList list)
        {
            if (list != null)
                _context.LsvPayerLists.Remove(list);
        }

        public async Task DeleteLsvPayerListByIdAsync(Guid id)
        {
            Delete(await GetLsvPayerListByIdAsync(id));
        }

        public async Task<IEnumerable<LsvPayerList>> GetAllLsvPayerListsAsync()
        {
            return await _context.LsvPayerLists.ToListAsync();
        }

        public async Task<LsvPayerList> GetLsvPayerListByIdAsync(Guid id)
        {
            return await _context.LsvPayerLists.FindAsync(id);
        }

        #endregion

        #region ILsvListRepository

        public void Add(LsvList list)
        {
            if (list == null) throw new ArgumentNullException(nameof(list));

            _context.LsvLists.Add(list);
        }

        public void Delete(LsvList list)
        {
            if (list != null)
                _context.LsvLists.Remove(list);
        }

        public async Task DeleteLsvListByIdAsync(Guid id)
        {
            Delete(await GetLsvListByIdAsync(id));
        }

        public async Task<IEnumerable<LsvList>> GetAllLsvListsAsync()
        {
            return await _context.LsvLists.ToListAsync();
        }

        public async Task<LsvList> GetLsvListByIdAsync(Guid id)
        {
            return await _context.LsvLists.FindAsync(id);
        }

        #endregion

        #region ILsvBillerRepository

        public async Task<IEnumerable<LsvBiller>> GetAllLsvBillersAsync()
        {
            return await _context.LsvBillers.ToListAsync();
        }

        public async Task<LsvBiller> GetLsvBillerByIdAsync(Guid id)
        {
            return await _context.LsvBillers.FindAsync(id);
        }

        public void Add(LsvBiller biller)
        {
            if (biller == null) throw new ArgumentNullException(nameof(biller));

            _context.LsvBillers.Add(biller);
        }

        public async Task DeleteLsvBillerByIdAsync(Guid id)
        {
            Delete(await GetLsvBillerByIdAsync(id));
        }

        public void Delete(LsvBiller biller)
        {
            if (biller != null)
                _context.LsvBillers.Remove(biller);
        }

        #endregion
    }
}
