namespace DataAccess.SQLExternalReference.Common.Contract
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    /// <summary>
    /// Defines the contract which represents the basic common operations that need to be performaed on the DB tables
    /// </summary>
    public interface IExternalDataBaseHelper
    {
        /// <summary>
        /// Executes a SQL statement which donot return any result
        /// </summary>
        /// <param name="dbFile">Name of the DB file</param>
        /// <param name="sql">DDL/DML query</param>
        /// <returns> return the notification of working/not working</returns>
        int ExecuteNonQuery(string dbFile, string sql);

        /// <summary>
        /// Updates the fields in the specified table in the DB
        /// </summary>
        /// <param name="tableName">Represents the table to which the data should be updated to</param>
        /// <param name="data">Represents the reference of column name and value to be updated </param>
        /// <param name="where">Represents the criteria specified for update over the table</param>
        /// <param name="dbFile">Name of the DB file</param>
        /// <returns> returns the notification of working/not working</returns>
        bool Update(string dbFile, string tableName, Dictionary<string, string> data, string where);

        /// <summary>
        /// Inserts the fields into the dedicated tabl in the DB
        /// </summary>
        /// <param name="dbFile">Name of the DB file</param>
        /// <param name="tableName">Represents the table to which the data should be updated to</param>
        /// <param name="data">Represents the reference of column name and value to be inserted </param>
        /// <returns>return the notification of working/not working</returns>
        bool Insert(string dbFile, string tableName, Dictionary<string, string> data);

        /// <summary>
        /// Retrives the first record from the SQl executed result
        /// </summary>
        /// <typeparam name="T">Generic type the SQL to be executed</typeparam>
        /// <param name="dbFile">Name of the DB file</param>
        /// <param name="sql">SQL executed</param>
        /// <param name="mapperFunction">returns a mapper function to convert the SQL result into an object</param>
        /// <returns>returns an object</returns>
        T GetFirstorDefault<T>(string dbFile, string sql, Func<IDataRecord, T> mapperFunction);

        /// <summary>
        /// Retrives the all the records from the SQl executed result
        /// </summary>
        /// <typeparam name="T">Generic type the SQL to be executed</typeparam>
        /// <param name="dbFile">Name of the DB file</param>
        /// <param name="sql">SQL executed</param>
        /// <param name="mapperFunction">returns a mapper function to convert the SQL result into a collection of object</param>
        /// <returns>returns a collection of object</returns>
        List<T> GetAll<T>(string dbFile, string sql, Func<IDataRecord, T> mapperFunction);
    }
}
