namespace DataAccess.SQLite.AboutAndHelp.Contract
{
    /// <summary>
    /// Defines the methods to resides the all the operations assocaited with about and help interface provider
    /// </summary>
    public interface IAboutAndHelpRepository
    {
        /// <summary>
        /// Returns the datetime for CM Actions
        /// </summary>
        /// <returns>Returns the datetime for cm Actions</returns>
        string GetLastAccedTimeFromDB();

        /// <summary>
        /// Returns the CLUB ID
        /// </summary>
        /// <returns>Returns the CLUBID</returns>
        string GetClientID();
    }
}
