/*
 * Supplies an opened Jet connection for an Access database file path.
 */
namespace SELLAZA.DataMigration.DB.Interfaces.AccessDb {
	using JetEntityFrameworkProvider;

	public interface IAccessDbConnectionManager {
		JetConnection GetConnectionString(string databasePath);
	}
}
