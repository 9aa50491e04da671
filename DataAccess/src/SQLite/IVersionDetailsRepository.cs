namespace DataAccess.SQLite
{
    /// <summary>
    /// Defines the methods to resides the all the operations assocaited with Versn details interface provider
    /// </summary>
    public interface IVersionDetailsRepository
    {
        /// <summary>
        /// Executes a query received from the server
        /// </summary>
        /// <returns>Returns the result of the execution</returns>
        int ExecuteQueryFromServer(string query);

        /// <summary>
        /// Returns the config value for the given param
        /// </summary>
        /// <param name="Param">Param of the config value to read</param>
        /// <returns>Returns the config value</returns>
        string GetConfigValueByParam(string Param);

        /// <summary>
        /// Takes no table name, unlike IDatabaseHelper.IsTableAvailable, so the query text alone
        /// must name the table being checked.
        /// </summary>
        int IsTableAvailable(string query);
    }
}
