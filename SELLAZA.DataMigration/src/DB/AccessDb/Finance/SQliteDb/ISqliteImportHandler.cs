/*
 * A contract for inserting typed records into SQLite, synchronously or asynchronously, returning
 * row counts.
 */
namespace SELLAZA.DataMigration.DB.AccessDb.Finance.SQliteDb {
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface ISqliteImportHandler : IDisposable {
		Task<int> InsertAsync<T>(IEnumerable<T> recrods);

		int Insert<T>(IEnumerable<T> recrods);
	}
}
