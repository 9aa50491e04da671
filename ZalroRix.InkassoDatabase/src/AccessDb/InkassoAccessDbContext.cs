namespace ZalroRix.InkassoDatabase.AccessDb
{
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;

    using ZalroRix.InkassoDatabase.AccessDb.Entities;
    using ZalroRix.InkassoDatabase.Interfaces.AccessDb;

    /// <summary>
    /// EntityFramework context for Access database
    /// </summary>
    internal class  InkassoAccessDbContext : DbContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InkassoAccessDbContext"/> class.
        /// </summary>
        /// <param name="connectionMgr">The connection manager.</param>
        /// <param name="databaseFileName">Name of the database file.</param>
        public InkassoAccessDbContext(IAccessDbConnectionManager connectionMgr, string databaseFileName)
            : base(connectionMgr.GetConnectionString(databaseFileName), true)
        {
           
        }

        /// <summary>
        /// The legacy tables are exposed under the names used by the new model.
        /// </summary>
        public DbSet<TBLSVID> LsvBillers { get; set; }

        public DbSet<TBCustomer> LsvPayers { get; set; }

        public DbSet<TBList> LsvLists { get; set; }

        public DbSet<TBCustomerList> LsvPayerLists { get; set; }

        public DbSet<TBOrder> LsvOrders { get; set; }

        /// <summary>
        /// Overide this method to prevent plural table name
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, Entity Framework would look for pluralized table names, which the
            // existing Access tables do not have.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }
    }
}
