namespace ZalroRix.InkassoDatabase.Interfaces
{
    using System.Threading.Tasks;

    /// <summary>
    /// Service for Database migration
    /// </summary>
    public interface IDatabaseMigrationManager
    {
        /// <summary>
        /// Migrates the Access database to the Rest API database.
        /// </summary>
        /// <returns>Task&lt;System.Boolean&gt;.</returns>
        Task<bool> MigrateAsync();
    }
}
