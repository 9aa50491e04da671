// Stand-in for DbLinq's vendor interface (DbLinq.Vendor.IVendor), written from the callers in SELLAZA.DataMigration and ZalmeRo.
using System.Data;

namespace DbLinq.Vendor
{
    /// <summary>
    /// The SQL dialect a DataContext speaks: how names are quoted, how a generated key is read back
    /// and how a connection is made from a connection string.
    /// </summary>
    public interface IVendor
    {
        string GetSqlFieldSafeName(string name);

        string GetLastInsertIdSql();

        IDbConnection CreateConnection(string connectionString);
    }
}
