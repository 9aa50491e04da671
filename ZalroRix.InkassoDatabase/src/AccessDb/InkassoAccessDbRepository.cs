namespace ZalroRix.InkassoDatabase.AccessDb
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Threading.Tasks;

    using ZalroRix.InkassoDatabase.AccessDb.Entities;
    using ZalroRix.InkassoDatabase.Interfaces.AccessDb;

    /// <summary>
    /// Repository for Interkasso Access database
    /// </summary>
    public class InkassoAccessDbRepository : IInkassoAccessDbRepository, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InkassoAccessDbRepository"/> class.
        /// </summary>
        public InkassoAccessDbRepository()
            : this(DatabaseContext.DefaultAccessDatabase)
        {
        }

    
        private readonly InkassoAccessDbContext _context;
   
        /// <summary>
        /// Initializes a new instance of the <see cref="InkassoAccessDbRepository"/> class.
        /// </summary>
        /// <param name="accessDatabaseFileName">Name of the access database file.</param>
        /// <exception cref="ArgumentNullException">accessDatabaseFileName</exception>
        public InkassoAccessDbRepository(string accessDatabaseFileName = "")
        {
            // Whitespace-only names are rejected too, so the default empty argument always throws
            // when passed as is.
            if (string.IsNullOrWhiteSpace(accessDatabaseFileName)) 
            {
                throw new ArgumentNullException("accessDatabaseFileName");
            }

            // The context is built through the container with the file name as its parameter; it
            // opens the database at once, so a bad path or missing provider fails here.
            this._context = IoCContainer.Resolve<InkassoAccessDbContext, string>(accessDatabaseFileName);
        }


        /// <summary>
        /// Dispose of of encapsulated ressources
        /// </summary>
        public void Dispose()
        {
            // Disposing the context also disposes the connection it was given, since the context
            // was created as its owner.
            this._context.Dispose();
        }

        /// <summary>
        /// Gets all customers.
        /// </summary>
        /// <returns>IEnumerable&lt;TBLSVID&gt;.</returns>
        public async Task<IEnumerable<TBLSVID>> GetAllLsvBillersAsync()
        {
            // Each query loads the whole table into memory, with no filtering or paging.
            return await this._context.LsvBillers.ToListAsync();
        }

        /// <summary>
        /// Gets all LSV payers.
        /// </summary>
        /// <returns>IEnumerable&lt;TBCustomer&gt;.</returns>
        public async Task<IEnumerable<TBCustomer>> GetAllLsvPayersAsync()
        {
            return await this._context.LsvPayers.ToListAsync();
        }

        /// <summary>
        /// Gets all LSV lists.
        /// </summary>
        /// <returns>IEnumerable&lt;TBList&gt;.</returns>
        public async Task<IEnumerable<TBList>> GetAllLsvListsAsync()
        {
            return await this._context.LsvLists.ToListAsync();
        }

        /// <summary>
        /// Gets all LSV payer lists.
        /// </summary>
        /// <returns>IEnumerable&lt;TBCustomerList&gt;.</returns>
        public async Task<IEnumerable<TBCustomerList>> GetAllLsvPayerListsAsync()
        {
            return await this._context.LsvPayerLists.ToListAsync();
        }

        /// <summary>
        /// Gets all LSV orders.
        /// </summary>
        /// <returns>IEnumerable&lt;TBOrder&gt;.</returns>
        public async Task<IEnumerable<TBOrder>> GetAllLsvOrdersAsync()
        {
            return await this._context.LsvOrders.ToListAsync();
        }
    }
}
