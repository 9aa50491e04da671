/*
 * An Entity Framework context over an Access contacts database, set up like the finance contexts.
 * It gets an opened connection from the manager, owns and disposes it, and keeps table names
 * unpluralized. The Get…Async methods each load a whole table into a list synchronously and return
 * it. No task is involved despite their names.
 */
namespace SELLAZA.DataMigration.DB {
	using System.Data.Common;
	using System.Data.Entity;
	using System.Data.Entity.ModelConfiguration.Conventions;
	using System.Linq;
	using SELLAZA.DataMigration.DB.Interfaces.AccessDb;
	using SELLAZA.DataMigration.Entities;

	public class ContactsDbContext : DbContext {
		public ContactsDbContext(IAccessDbConnectionManager connectionMgr, string databaseFileName)
			: base((DbConnection)connectionMgr.GetConnectionString(databaseFileName), contextOwnsConnection: true) { }

		protected override void OnModelCreating(DbModelBuilder modelBuilder) {
			// With pluralizing removed, the Customer entity maps to table Customer. The set's
			// property name, such as Customers, does not change the table name.
			modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
		}

		public DbSet<Customer> Customers { get; set; }

		/// <summary>
		/// A set of CustomerSalutation entities, exposed under the property name CustomerTitle.
		/// </summary>
		public DbSet<CustomerSalutation> CustomerTitle { get; set; }

		public DbSet<CustomerType> MemberTypes { get; set; }

		public DbSet<CustomerOption> Options { get; set; }

		public DbSet<CustomerFunction> Functions { get; set; }

		public DbSet<CustomerFee> AdditionalCosts { get; set; }

		/// <summary>
		/// Fully qualified because this DB namespace also declares its own MemberTypeSTVLink class.
		/// </summary>
		public DbSet<SELLAZA.DataMigration.Entities.MemberTypeSTV> MemberTypeSTVs { get; set; }

		public DbSet<SELLAZA.DataMigration.Entities.MemberTypeSTVLink> MemberTypeSTVLinks { get; set; }

		/// <summary>
		/// ToList runs the query immediately and returns an in-memory list.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Customer> GetCustomersAsync() {
			return Customers.ToList();
		}

		public System.Collections.Generic.IEnumerable<CustomerSalutation> GetCustomerTitlesAsync() {
			return this.CustomerTitle.ToList();
		}

		public System.Collections.Generic.IEnumerable<CustomerType> GetMemberTypesAsync() {
			return MemberTypes.ToList();
		}

		public System.Collections.Generic.IEnumerable<CustomerOption> GetOptionsAsync() {
			return this.Options.ToList();
		}

		public System.Collections.Generic.IEnumerable<CustomerFunction> GetFunctionsAsync() {
			return this.Functions.ToList();
		}

		public System.Collections.Generic.IEnumerable<CustomerFee> GetAdditionalCostsAsync() {
			return AdditionalCosts.ToList();
		}

		public System.Collections.Generic.IEnumerable<SELLAZA.DataMigration.Entities.MemberTypeSTV> GetMemberTypeSTVsAsync() {
			return MemberTypeSTVs.ToList();
		}

		public System.Collections.Generic.IEnumerable<SELLAZA.DataMigration.Entities.MemberTypeSTVLink> GetMemberTypeSTVLinkssAsync() {
			return MemberTypeSTVLinks.ToList();
		}
	}
}
