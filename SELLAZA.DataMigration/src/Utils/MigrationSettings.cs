/*
 * Holds the migration paths and the composite format strings used to name mandator SQLite
 * databases and to build their connection strings.
 */
namespace SELLAZA.DataMigration.Utils
{
    public class MigrationSettings
    {
        /// <summary>
        /// For example, formatting with "abc" and SQLITE_EXTENSION gives "abc.sqlite".
        /// </summary>
        public const string SQLITE_MANDATOR_DB_NAME = "{0}{1}";
        public const string SQLITE_EXTENSION = ".sqlite";
        public const string SQLITE_CONNECTIONSTRING_PART = "Data Source={0}";

        public string MandatorDbFile { get; set; }
        public string SqliteDirectory { get; set; }
        public string WorkingDirectory { get; set; }
    }
}
