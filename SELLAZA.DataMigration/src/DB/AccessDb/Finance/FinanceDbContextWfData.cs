/*
 * An Entity Framework context over an Access finance database, exposing document, ESRConfig and
 * CustomerTitle sets. Its connection comes already opened from the connection manager and is
 * disposed together with the context.
 */
namespace SELLAZA.DataMigration.DB.AccessDb.Finance {
	using SELLAZA.DataMigration.DB.Interfaces.AccessDb;
	using SELLAZA.DataMigration.Entities;
	using System.Data.Common;
	using System.Data.Entity;
	using System.Data.Entity.ModelConfiguration.Conventions;

	internal class FinanceDbContextWfData : DbContext {
		public FinanceDbContextWfData(IAccessDbConnectionManager connectionMgr, string databaseFileName)
			: base((DbConnection)connectionMgr.GetConnectionString(databaseFileName), contextOwnsConnection: true) { }

		protected override void OnModelCreating(DbModelBuilder modelBuilder) {
			// Without this, EF would look for pluralized table names such as DocumentTexts instead
			// of DocumentText.
			modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
		}
		public DbSet<DocumentText> DocumentText { get; set; }

		public DbSet<ESRConfig> ESRConfig { get; set; }

		public DbSet<DocumentBesr> DocumentBesr { get; set; }

		public DbSet<DocumentMahn> DocumentMahn { get; set; }

		public DbSet<DocumentMaster> DocumentMaster { get; set; }

		public DbSet<DocumentDetail> DocumentDetail { get; set; }

		public DbSet<CustomerTitle> CustomerTitle { get; set; }

	}
}
