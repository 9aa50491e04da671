namespace DataAccess.SQLite.Common.Contract
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    /// <summary>
    /// Defines the contract which represents the basic common operations that need to be performaed on the DB tables
    /// </summary>
    public interface IDatabaseHelper
    {
        /// <summary>
        /// Sets a data table by executing the specified SQL on the dedicated table in the DB
        /// </summary>
        /// <param name="sql">SQL to be executed to get the required result set</param>
        /// <returns>Returns the data table of the SQL executed</returns>
        System.Data.DataTable GetDataTable(string sql);

        /// <summary>
        /// Counts the total number of rows affected by the SQL execution
        /// </summary>
        /// <param name="sql">SQL to be executed on the table in the DB</param>
        /// <returns>Returns the total number of rows affected by the SQL execution</returns>
        int ExecuteNonQuery(string sql);

        /// <summary>
        /// Updates the fields in the specified table in the DB
        /// </summary>
        /// <param name="tableName">Represents the table to which the data should be updated to</param>
        /// <param name="data">Represents the reference of column name and value to be updated </param>
        /// <param name="where">Represents the criteria specified for update over the table</param>
        /// <returns>If the record is updated successfully the return true and if not updated returns false</returns>
        bool Update(string tableName, Dictionary<string, string> data, string where);

        /// <summary>
        /// Inserts the fields into the dedicated tabl in the DB
        /// </summary>
        /// <param name="tableName">Represents the table to which the data should be updated to</param>
        /// <param name="data">Represents the reference of column name and value to be inserted </param>
        /// <returns>If the record is Inserted successfully the return true and if not Inserted returns false</returns>
        bool Insert(string tableName, Dictionary<string, string> data);

        /// <summary>
        /// Retrives the first record from the SQl executed result
        /// </summary>
        /// <typeparam name="T">Generic type the SQL to be executed</typeparam>
        /// <param name="sql">SQL executed</param>
        /// <param name="mapperFunction">returns a mapper function to convert the SQL result into an object</param>
        /// <returns>returns an object</returns>
        T GetFirstorDefault<T>(string sql, Func<IDataRecord, T> mapperFunction);

        /// <summary>
        /// Retrives the client ID from the SQl executed result
        /// </summary>
        /// <param name="sql">SQL executed</param>
        /// <returns>returns the client ID</returns>
        string GetClientID(string sql);


        /// <summary>
        /// Retrives the all the records from the SQl executed result
        /// </summary>
        /// <typeparam name="T">Generic type the SQL to be executed</typeparam>
        /// <param name="sql">SQL executed</param>
        /// <param name="mapperFunction">returns a mapper function to convert the SQL result into a collection of object</param>
        /// <returns>returns a collection of object</returns>
        List<T> GetAll<T>(string sql, Func<IDataRecord, T> mapperFunction);

        /// <summary>
        /// The result is typed int, so the SQL must yield a single numeric value such as COUNT(*).
        /// Text or fractional values cannot come back through this signature.
        /// </summary>
        int GetScalar(string sql);

        /// <summary>
        /// Takes both the query and the table name, unlike
        /// IVersionDetailsRepository.IsTableAvailable. The result is an int rather than a bool, so
        /// callers must compare it to a value instead of testing it directly.
        /// </summary>
        int IsTableAvailable(string query, string tableName);
    }
}
