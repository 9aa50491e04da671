using System;
using System.Data;
using System.Windows.Forms;

namespace DataAccess.SQLite.Common
{
    /// <summary>
    /// Provides a mapping helper for data used for mapping the data. 
    /// </summary>
    public static class DataRecordExtensions
    {
        /// <summary>
        /// Safely gets a value from a data record.
        /// </summary>
        /// <param name="dataRecord">The data record.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>null if the value does not exist or it is DBNull, otherwise the value in the required format.</returns>
        public static object SafeGetValue(this IDataRecord dataRecord, string columnName)
        {
            if (dataRecord == null)
            {
                throw new ArgumentNullException("dataRecord");
            }

            if (columnName == null)
            {
                throw new ArgumentNullException("columnName");
            }

            try
            {
                // The indexer is read twice; a DBNull value comes back as null so callers test
                // only for null.
                return dataRecord[columnName] is DBNull ? null : dataRecord[columnName];
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
