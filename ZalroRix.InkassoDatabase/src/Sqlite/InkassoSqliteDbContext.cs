/*
 * Entity Framework context over a SQLite file, exposing one set for each stored entity type.
 */
#region namespaces

using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SQLite;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.InkassoDatabase.Sqlite.Entities;

#endregion

namespace ZalroRix.InkassoDatabase.Sqlite
{
    /// <summary>
    /// Inkasso Sqlite database context
    /// </summary>
    internal class InkassoSqliteDbContext : DbContext
    {
        /// <summary>
        /// The connection comes from the connection manager, already configured with foreign keys
        /// on; passing true makes the context own that connection and dispose it along with itself.
        /// </summary>
        public InkassoSqliteDbContext(ISqliteConnectionManager connectionMgr, string databaseFileName) :
            base(connectionMgr.GetConnectionString(databaseFileName), true)
        { }

        public DbSet<DatabaseVersion> DatabaseVersions { get; set; }
        public DbSet<LsvBiller> LsvBillers { get; set; }
        public DbSet<LsvPayer> LsvPayers { get; set; }
        public DbSet<LsvList> LsvLists { get; set; }
        public DbSet<LsvPayerList> LsvPayerLists { get; set; }
        public DbSet<LsvOrder> LsvOrders { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without the pluralizing convention each table name equals the entity class name,
            // e.g. LsvOrder rather than LsvOrders, so the tables are expected to be named like the
            // classes.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }
    }
}
