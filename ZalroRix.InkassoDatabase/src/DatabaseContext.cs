/*
 * Holds shared default file paths for the SQLite and Access databases.
 */
using System.Data.SQLite;

namespace ZalroRix.InkassoDatabase
{
    public class DatabaseContext
    {
        /// <summary>
        /// Must be set before the parameterless DatabaseMigrationManager constructor runs, or that
        /// constructor throws.
        /// </summary>
        public static string DefaultSqliteDatabase { get; set; }
        public static string DefaultAccessDatabase { get; set; }
    }
}
