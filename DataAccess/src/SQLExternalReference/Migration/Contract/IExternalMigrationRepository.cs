namespace DataAccess.SQLExternalReference.Migration.Contract
{
    /// <summary>
    /// Methods which are used for Migration from text files
    /// </summary>
    public interface IExternalMigrationRepository
    {
        /// <summary>
        /// Get Number of customers with clubmaker_bool = true
        /// </summary>
        /// <param name="dbFile">Name of the DB file</param>
        int GetCcustomerCount(string dbFile);
    }
}
