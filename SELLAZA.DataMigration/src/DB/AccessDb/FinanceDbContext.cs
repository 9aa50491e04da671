/*
 * An Entity Framework context over an Access finance database exposing the TBJournal,
 * TBKontenplan, TBKontenplanPeriode and TBPeriode tables. Its connection comes opened from the
 * connection manager and is owned by the context.
 */
namespace SELLAZA.DataMigration.DB.AccessDb {
	using SELLAZA.DataMigration.DB.Interfaces.AccessDb;
	using SELLAZA.DataMigration.Entities;
	using System.Data.Common;
	using System.Data.Entity;
	using System.Data.Entity.ModelConfiguration.Conventions;

	public class FinanceDbContext : DbContext {
		public FinanceDbContext(IAccessDbConnectionManager connectionMgr, string databaseFileName)
			: base((DbConnection)connectionMgr.GetConnectionString(databaseFileName), contextOwnsConnection: true) { }

		protected override void OnModelCreating(DbModelBuilder modelBuilder) {
			// Keeps table names equal to entity names, for example TBPeriode rather than
			// TBPeriodes.
			modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
		}

		public DbSet<TBJournal> TBJournal { get; set; }

		public DbSet<TBKontenplan> TBKontenplan { get; set; }

		public DbSet<TBKontenplanPeriode> TBKontenplanPeriode { get; set; }

		public DbSet<TBPeriode> TBPeriode { get; set; }

	}
}
