/*
 * Gives the application access to its own SQLite database, located by
 * Settings.EnvironMentVariables.APPConnectionString. The read methods run sql on the shared
 * connection and hand each row to a caller-supplied mapper or load all rows into a DataTable. The
 * write methods build their statements, bind values as parameters when the caller supplies a
 * dictionary, and run each statement on a new connection through ExecuteNonQuery. Insert and
 * Update finish by refreshing last_accessed_at in fg_seltedor_clientapp. Most read failures come
 * back as a plain Exception holding only the message; GetScalar and IsTableAvailable return -1
 * instead, and Insert, Update, Delete and ClearTable return false.
 */
using DataAccess.SQLite.Common.Contract;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DataAccess.SQLite.Common
{
    /// <summary>
    /// Keeps one shared connection to the application database, opened and closed around each read.
    /// Reads of the shared connection hold the write lock, so only one uses it at a time; IsTableAvailable,
    /// with its own connection, holds the read lock. Insert holds the write lock. Update, Delete, ClearTable and
    /// ExecuteNonQuery take no lock.
    /// </summary>
    public class DatabaseHelper : IDatabaseHelper
    {
        /// <summary>
        /// Built once in the constructor and reused by every shared-connection read; it stays null
        /// if building it throws.
        /// </summary>
        private SQLiteConnection myConnection;
        /// <summary>
        /// Evaluated once per instance, so a later change to the setting does not reach an existing
        /// helper.
        /// </summary>
        private string DataSource = "Data Source=" + Settings.EnvironMentVariables.APPConnectionString;
        private ReaderWriterLockSlim _readerWriterLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Any exception while creating the connection object is caught and discarded.
        /// </summary>
        public DatabaseHelper()
        {
            try
            {
                myConnection = new SQLiteConnection(DataSource);
            }
            catch (Exception ex)
            {

            }

        }
        public DataTable GetDataTable(string sql)
        {
            DataTable table = new DataTable();
            try
            {
                // The lock is taken before the connection is opened, and in finally it is
                // released before the connection is closed.
                _readerWriterLock.EnterWriteLock();
                myConnection.Open();
                SQLiteCommand cmd = new SQLiteCommand(myConnection);
                cmd.CommandText = sql;
                SQLiteDataReader reader = cmd.ExecuteReader();
                // Load reads the reader to its end and takes the table's columns from the result
                // set; a query with no rows yields an empty table with those columns.
                table.Load(reader);
                reader.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                _readerWriterLock.ExitWriteLock();
                myConnection.Close();
            }
            return table;
        }

        /// <summary>
        /// Returns the first column of the first row as an int, e.g. 3 for select count(*) over
        /// three rows. No row gives 0, because Convert.ToInt32 maps null to 0, and any failure,
        /// including a value that cannot be converted, gives -1.
        /// </summary>
        public int GetScalar(string sql)
        {
            int CLubcount = 0;
            try
            {
                _readerWriterLock.EnterWriteLock();
                myConnection.Open();
                SQLiteCommand Dcmd = new SQLiteCommand(myConnection);
                Dcmd.CommandText = sql;
                var result = Dcmd.ExecuteScalar();
                CLubcount = Convert.ToInt32(result);
            }
            catch (Exception ex)
            {
                CLubcount = -1;
            }
            finally
            {
                _readerWriterLock.ExitWriteLock();
                myConnection.Close();
            }
            return CLubcount;
        }

        public T GetFirstorDefault<T>(string sql, Func<IDataRecord, T> mapperFunction)
        {
            try
            {
                // Entered before the null check, so the ExitWriteLock in finally always has a lock
                // to release.
                _readerWriterLock.EnterWriteLock();
                if (mapperFunction == null)
                {
                    throw new ArgumentNullException(nameof(mapperFunction));
                }
                myConnection.Open();

                SQLiteCommand command = new SQLiteCommand(myConnection);
                command.CommandText = sql;
                // Disposing the reader closes the shared connection; the Close in finally covers
                // the paths where no reader was opened.
                using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                {

                    // Only the first row is mapped; no rows gives default(T), e.g. null for a
                    // reference type or 0 for int.
                    if (!reader.Read())
                        return default(T);

                    return mapperFunction(reader);
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                _readerWriterLock.ExitWriteLock();
                myConnection.Close();
            }

        }

        /// <summary>
        /// Returns the scalar result as a string. If the query yields no row, ExecuteScalar returns
        /// null, ToString throws NullReferenceException, and the caller receives it as a plain
        /// Exception with that message.
        /// </summary>
        public string GetClientID(string sql)
        {
            var version = string.Empty;
            try
            {
                _readerWriterLock.EnterWriteLock();
                myConnection.Open();

                SQLiteCommand cmd = new SQLiteCommand(myConnection);
                cmd.CommandText = sql;
                var result = cmd.ExecuteScalar();
                version = result.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                _readerWriterLock.ExitWriteLock();
                myConnection.Close();
            }
            return version;
        }

        /// <summary>
        /// Counts tables named tableName in the database at DbPath, using a temporary connection
        /// instead of the shared one: 1 when the table exists, 0 when it does not, -1 when the
        /// query fails. It holds the read lock, so several checks can run at once while
        /// shared-connection reads and Insert are held off.
        /// </summary>
        public int IsTableAvailable(string DbPath, string tableName)
        {
            SQLiteConnection tempConnection = new SQLiteConnection(@"Data Source=" + DbPath);
            var tableSql = "SELECT count(name) FROM sqlite_master  WHERE type='table' AND name=@tableName";
            int Checkcount = 0;
            try
            {
                _readerWriterLock.EnterReadLock();
                tempConnection.Open();

                SQLiteCommand Dcmd = new SQLiteCommand(tempConnection);
                Dcmd.CommandText = tableSql;
                Dcmd.Parameters.AddWithValue("@tableName", tableName);
                var result = Dcmd.ExecuteScalar();
                Checkcount = Convert.ToInt32(result);
            }
            catch (Exception ex)
            {
                Checkcount = -1;
            }
            finally
            {
                _readerWriterLock.ExitReadLock();
                tempConnection.Close();
            }
            return Checkcount;
        }

        /// <summary>
        /// Same pattern as GetFirstorDefault, but maps every row in order into a new list; no rows
        /// gives an empty list.
        /// </summary>
        public List<T> GetAll<T>(string sql, Func<IDataRecord, T> mapperFunction)
        {
            try
            {
                _readerWriterLock.EnterWriteLock();
                if (mapperFunction == null)
                {
                    throw new ArgumentNullException(nameof(mapperFunction));
                }
                List<T> ListValue = new List<T>();

                myConnection.Open();

                SQLiteCommand command = new SQLiteCommand(myConnection);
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
                _readerWriterLock.ExitWriteLock();
                myConnection.Close();
            }
        }

        /// <summary>
        /// Runs sql on a fresh connection built from DataSource, not on myConnection, takes no
        /// lock, and returns the number of rows changed.
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            int cnt = 0;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(DataSource))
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
            finally
            {
            }
            return cnt;
        }

        private int ExecuteNonQuery(string sql, Dictionary<string, string> parameters)
        {
            int cnt = 0;
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(DataSource))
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

        public bool Insert(string tableName, Dictionary<string, string> data)
        {
            string columns = "";
            string values = "";
            bool returnCode = true;
            bool hadWaitingReader = false;
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            _readerWriterLock.EnterWriteLock();
            // WaitingReadCount counts only threads blocked in EnterReadLock, which in this class
            // means IsTableAvailable calls; when any are waiting, the write lock is released and
            // the insert is retried, so those checks go first.
            if (_readerWriterLock.WaitingReadCount > 0)
            {
                hadWaitingReader = true;
                _readerWriterLock.ExitWriteLock();
            }
            else
            {
                foreach (KeyValuePair<string, string> val in data)
                {
                    string parameterName = "@p" + parameters.Count;
                    columns += string.Format(" {0},", val.Key.ToString());
                    values += string.Format(" {0},", parameterName);
                    parameters.Add(parameterName, val.Value ?? string.Empty);
                }
                // Removes the trailing comma; an empty data dictionary makes the length -1, so
                // Substring throws ArgumentOutOfRangeException.
                columns = columns.Substring(0, columns.Length - 1);
                values = values.Substring(0, values.Length - 1);
                try
                {
                    ExecuteNonQuery(string.Format("insert into {0}({1}) values({2});", tableName, columns, values), parameters);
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
                // The retry's result is returned directly, so the timestamp update below runs
                // once, in the call that actually attempted the insert.
                return Insert(tableName, data);
            }

            // Runs after every attempt, whether it succeeded or failed, and stamps every row of
            // fg_seltedor_clientapp with the local time. It sits outside any try, so a failure here
            // throws.
            var sql = "update fg_seltedor_clientapp set last_accessed_at = datetime('now','localtime'); ";
            ExecuteNonQuery(sql);

            return returnCode;


        }

        public bool Update(string tableName, Dictionary<string, string> data, string where)
        {
            string values = "";
            bool returnCode = true;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            if (data.Count >= 1)
            {
                foreach (KeyValuePair<string, string> val in data)
                {
                    if (val.Value == null) continue;
                    // Names follow the count of parameters already added, so a skipped null leaves
                    // no gap in the numbering.
                    string parameterName = "@p" + parameters.Count;
                    values += string.Format(" {0} = {1},", val.Key.ToString(), parameterName);
                    parameters.Add(parameterName, val.Value.ToString());
                }
                // If every value was null, values is empty and Substring throws here, outside the
                // try.
                values = values.Substring(0, values.Length - 1);
            }
            try
            {
                ExecuteNonQuery(string.Format("update {0} set {1} where {2};", tableName, values, where), parameters);
            }
            catch (Exception ex)
            {
                returnCode = false;
            }

            // Runs after every attempt, as in Insert, and is not caught, so a failure here throws
            // from Update.
            var sql = "update fg_seltedor_clientapp set last_accessed_at = datetime('now','localtime'); ";
            ExecuteNonQuery(sql);

            return returnCode;
        }


        /// <summary>
        /// Deletes the rows matched by the where text; returns true unless the statement throws.
        /// Takes no lock.
        /// </summary>
        public bool Delete(string tableName, string where)
        {
            bool returnCode = true;
            try
            {
                ExecuteNonQuery(string.Format("delete from {0} where {1};", tableName, where));
            }
            catch (Exception fail)
            {
                returnCode = false;
            }
            return returnCode;
        }

        /// <summary>
        /// Removes every row but keeps the table; returns true unless the statement throws.
        /// </summary>
        public bool ClearTable(string table)
        {
            try
            {
                ExecuteNonQuery(String.Format("delete from {0};", table));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Has an empty body.
        /// </summary>
        private void CreateTablesIfNotExist()
        {
        }

        /// <summary>
        /// Reports whether fg_crlgx_club exists; it creates nothing and returns false when the
        /// table is absent.
        /// </summary>
        private bool CreateTable_CLub()
        {
            if (CheckIfTableExist("fg_crlgx_club"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reports whether fg_crlgx_club_contact exists; it creates nothing and returns false when
        /// the table is absent.
        /// </summary>
        private bool CreateTable_Contact()
        {
            if (CheckIfTableExist("fg_crlgx_club_contact"))
            {
                return true;
            }

            return false;
        }



        /// <summary>
        /// Creates the audit table only when CheckIfTableExist finds none, and returns true in both
        /// cases. It uses the shared connection without taking the lock.
        /// </summary>
        private bool CreateTable_Audit()
        {

            if (CheckIfTableExist("audit"))
            {
                return true;
            }
            else
            {
                StringBuilder sqlCommand = new StringBuilder();
                sqlCommand.Append("CREATE TABLE 'audit' ( ");
                sqlCommand.Append("'id'\tINTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE,");
                sqlCommand.Append("'Timestamp'\tTEXT NOT NULL,");
                sqlCommand.Append("'logger'\tINTEGER,");
                sqlCommand.Append("'level'\tTEXT,");
                sqlCommand.Append("'message'\tTEXT,");
                sqlCommand.Append("'user'  TEXT,");
                sqlCommand.Append("'stacktrace' TEXT);");
                // CheckIfTableExist's reader has already closed the shared connection, so it can
                // be opened again here.
                myConnection.Open();
                SQLiteCommand cmd = new SQLiteCommand(myConnection);
                cmd.CommandText = sqlCommand.ToString();
                cmd.ExecuteNonQuery();
                myConnection.Close();
                return true;
            }

        }


        /// <summary>
        /// Returns true when sqlite_master lists a table named tableName; the reader's
        /// CloseConnection closes the shared connection when the reader is disposed. Takes no lock.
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
