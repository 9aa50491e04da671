/*
 * Runs SQL against a SQLite database file chosen on each call. GetFirstorDefault and GetAll open a
 * new connection per call, hold the instance's read lock while reading, and turn each row into a
 * value through a mapper the caller supplies. Insert, Update, Delete and ClearTable build their
 * statements and run them through ExecuteNonQuery, which opens its own connection. Insert alone
 * takes the write lock, and it steps aside for waiting readers before writing. Failures in the
 * read paths and in ExecuteNonQuery come back as a plain Exception holding only the original
 * message, while the four write methods report them as false.
 */
using DataAccess.SQLExternalReference.Common.Contract;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading;

namespace DataAccess.SQLExternalReference.Common
{
    public class ExternalDataBaseHelper : IExternalDataBaseHelper
    {
        /// <summary>
        /// Holds the connection made by the latest GetFirstorDefault or GetAll call;
        /// CheckIfTableExist reopens whatever it holds, so it stays null until one of those has
        /// run.
        /// </summary>
        private SQLiteConnection myConnection;
        /// <summary>
        /// Connection-string prefix; each method appends its dbFile argument, so dbFile is the path
        /// of the SQLite file.
        /// </summary>
        private string DataSource = "Data Source=";
        /// <summary>
        /// Shared by every call on this instance: the two read methods hold its read lock so they
        /// can run together, Insert holds its write lock, and the other write methods take no lock.
        /// </summary>
        private ReaderWriterLockSlim _readerWriterLock = new ReaderWriterLockSlim();

        public ExternalDataBaseHelper()
        {

        }

        /// <summary>
        /// Returns the first row mapped through mapperFunction, or default(T) when the query yields
        /// no rows; later rows are never read.
        /// </summary>
        public T GetFirstorDefault<T>(string dbFile, string sql, Func<IDataRecord, T> mapperFunction)
        {
            SQLiteConnection connection = null;
            try
            {
                if (mapperFunction == null)
                {
                    // Thrown inside the try, so the caller receives it rewrapped as a plain
                    // Exception.
                    throw new ArgumentNullException(nameof(mapperFunction));
                }
                connection = new SQLiteConnection(DataSource+ dbFile);
                myConnection = connection;
                connection.Open();
                // Taken after Open, so a file that fails to open leaves the lock untouched.
                _readerWriterLock.EnterReadLock();

                SQLiteCommand command = new SQLiteCommand(connection);
                command.CommandText = sql;
                // CloseConnection makes disposing the reader close the connection as well; the
                // Close in finally covers paths where no reader was created.
                using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                {

                    if (!reader.Read())
                        return default(T);

                    return mapperFunction(reader);
                }

            }
            catch (Exception ex)
            {
                // Rewraps every failure, including the ArgumentNullException above, as Exception;
                // the original exception type and stack trace are not passed on.
                throw new Exception(ex.Message);
            }
            finally
            {
                // IsReadLockHeld guards the release because a null mapper or a failed Open throws
                // before EnterReadLock runs, and exiting a lock that is not held would itself
                // throw.
                if (_readerWriterLock.IsReadLockHeld)
                    _readerWriterLock.ExitReadLock();
                connection?.Close();
            }

        }

        /// <summary>
        /// Works like GetFirstorDefault but maps every row in order; a query with no rows returns
        /// an empty list, not null.
        /// </summary>
        public List<T> GetAll<T>(string dbFile, string sql, Func<IDataRecord, T> mapperFunction)
        {
            SQLiteConnection connection = null;
            try
            {
                if (mapperFunction == null)
                {
                    throw new ArgumentNullException(nameof(mapperFunction));
                }
                List<T> ListValue = new List<T>();

                connection = new SQLiteConnection(DataSource + dbFile);
                myConnection = connection;
                connection.Open();
                _readerWriterLock.EnterReadLock();

                SQLiteCommand command = new SQLiteCommand(connection);
                command.CommandText = sql;
                using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    while (reader.Read())
                    {
                        ListValue.Add(mapperFunction(reader));
                    }
                }

                return ListValue;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                if (_readerWriterLock.IsReadLockHeld)
                    _readerWriterLock.ExitReadLock();
                connection?.Close();
            }
        }

        /// <summary>
        /// Opens a connection that the using blocks dispose, takes no lock, and returns the
        /// driver's count of rows changed by sql.
        /// </summary>
        public int ExecuteNonQuery(string dbFile, string sql)
        {
            int cnt = 0;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(DataSource + dbFile))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cnt = cmd.ExecuteNonQuery();
                    }
                }


            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return cnt;
        }

        private int ExecuteNonQuery(string dbFile, string sql, Dictionary<string, string> parameters)
        {
            int cnt = 0;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(DataSource + dbFile))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        foreach (KeyValuePair<string, string> parameter in parameters)
                        {
                            cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
                        }
                        cnt = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return cnt;
        }

        /// <summary>
        /// Has an empty body; no transaction is started.
        /// </summary>
        public void BeginTransaction()
        {

        }

        public bool Insert(string dbFile, string tableName, Dictionary<string, string> data)
        {
            string columns = "";
            string values = "";
            bool returnCode = true;
            bool hadWaitingReader = false;
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            _readerWriterLock.EnterWriteLock();
            // If any thread is queued for the read lock, the write lock is given up at once and
            // the insert is retried after a 10 ms pause, so waiting readers go first.
            if (_readerWriterLock.WaitingReadCount > 0)
            {
                hadWaitingReader = true;
                _readerWriterLock.ExitWriteLock();
            }
            else
            {
                foreach (KeyValuePair<string, string> val in data)
                {
                    // Names are numbered from the dictionary's running count, so they stay unique
                    // within one statement.
                    string parameterName = "@p" + parameters.Count;
                    columns += string.Format(" {0},", val.Key.ToString());
                    values += string.Format(" {0},", parameterName);
                    parameters.Add(parameterName, val.Value ?? string.Empty);
                }
                // Drops the trailing comma; an empty data dictionary makes the length -1, and
                // Substring then throws ArgumentOutOfRangeException.
                columns = columns.Substring(0, columns.Length - 1);
                values = values.Substring(0, values.Length - 1);
                try
                {
                    ExecuteNonQuery(dbFile, string.Format("insert into {0}({1}) values({2});", tableName, columns, values), parameters);
                }
                catch (Exception ex)
                {
                    returnCode = false;
                }
                finally
                {
                    _readerWriterLock.ExitWriteLock();
                }
            }

            if (hadWaitingReader)
            {
                Thread.Sleep(10);
                // Each retry starts over with the same arguments, and its result becomes this
                // call's result.
                return Insert(dbFile,tableName, data);
            } 
            return returnCode;
        }

        public bool Update(string dbFile, string tableName, Dictionary<string, string> data, string where)
        {
            string values = "";
            bool returnCode = true;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            if (data.Count >= 1)
            {
                foreach (KeyValuePair<string, string> val in data)
                {
                    if (val.Value == null) continue;
                    string parameterName = "@p" + parameters.Count;
                    values += string.Format(" {0} = {1},", val.Key.ToString(), parameterName);
                    parameters.Add(parameterName, val.Value.ToString());
                }
                // When every value is null, values is still empty here and Substring throws
                // outside the try; when data is empty this step is skipped, the statement has
                // nothing after set, and it fails inside the try, returning false.
                values = values.Substring(0, values.Length - 1);
            }
            try
            {
                ExecuteNonQuery(dbFile, string.Format("update {0} set {1} where {2};", tableName, values, where), parameters);
            }
            catch (Exception ex)
            {
                returnCode = false;
            }
            return returnCode;
        }


        /// <summary>
        /// Runs delete with the where text inserted as given; returns true unless the statement
        /// throws.
        /// </summary>
        public bool Delete(string dbFile, string tableName, string where)
        {
            bool returnCode = true;
            try
            {
                ExecuteNonQuery(dbFile, string.Format("delete from {0} where {1};", tableName, where));
            }
            catch (Exception fail)
            {
                returnCode = false;
            }
            return returnCode;
        }

        /// <summary>
        /// Deletes every row of the table and leaves its schema in place; returns true unless the
        /// statement throws.
        /// </summary>
        public bool ClearTable(string dbFile, string table)
        {
            try
            {
                ExecuteNonQuery(dbFile, String.Format("delete from {0};", table));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when sqlite_master lists a table named tableName. It reopens the connection
        /// last stored in myConnection, and the reader's CloseConnection closes it again.
        /// </summary>
        private bool CheckIfTableExist(string tableName)
        {
            string checkExist = "SELECT name FROM sqlite_master  WHERE type = 'table' AND name = @tableName";
            myConnection.Open();
            SQLiteCommand command = new SQLiteCommand(myConnection);
            command.CommandText = checkExist;
            command.Parameters.AddWithValue("@tableName", tableName);
            using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
            {

                if (!reader.Read())
                    return false;
                else
                    return true;
            }


        }
    }
}
