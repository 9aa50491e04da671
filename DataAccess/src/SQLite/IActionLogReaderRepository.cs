namespace DataAccess.SQLite
{
    using System.Collections.Generic;
    using Model;
    /// <summary>
    /// Defines the methods to read action log file
    /// </summary>
    public interface IActionLogReaderRepository
    {
        /// <summary>
        /// Takes no filter or database name and returns every row it reads.
        /// </summary>
        List<LogAndStatisticsDataModel> GetLogAndStatisticsFromDB();
    }
}
