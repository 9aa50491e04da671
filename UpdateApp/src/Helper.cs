/*
 * Opens a SQLite database at a given file path, either to read one value from the fg_seltedor_meta
 * table by its param key or only to check that the file opens. Both methods put a new connection
 * into the one static connection field on each call, close it in finally, and report failures
 * through the ref errMessage string instead of throwing. The read also holds a static reader lock
 * while the query runs.
 */
using System;
using System.Data.SQLite;
using System.Threading;

namespace UpdateApp
{
    public class Helper
    {
        /// <summary>
        /// Within this class only read locks are taken on it.
        /// </summary>
        private static ReaderWriterLockSlim _readerWriterLock = new ReaderWriterLockSlim();
        
        /// <summary>
        /// Reassigned by every call to either method, so it holds the most recently created
        /// connection.
        /// </summary>
        private static SQLiteConnection myConnection;

        /// <summary>
        /// Reads the value stored for Param in fg_seltedor_meta; returns an empty string both when no
        /// row matches and when any step throws, so callers can tell them apart only by errMessage
        /// being set.
        /// </summary>
        public static string GetValueByParam(ref string errMessage, string DataSource, string Param)
        {
            string ParamValue = string.Empty;

            myConnection = new SQLiteConnection("Data Source=" + DataSource);

            string QueryString = "select value from fg_seltedor_meta where param = @param";

            try
            {
                myConnection.Open();

                // Taken after Open, so if Open throws no lock is held, which is why finally checks
                // IsReadLockHeld before exiting.
                _readerWriterLock.EnterReadLock();

                SQLiteCommand myCommand = new SQLiteCommand(myConnection);
                myCommand.CommandText = QueryString;
                myCommand.Parameters.AddWithValue("@param", Param);
                SQLiteDataReader myReader = myCommand.ExecuteReader();

                // When several rows match, each overwrites the last and the final row wins; with
                // no match the empty initial value is returned.
                while (myReader.Read())
                {
                    ParamValue = myReader["value"].ToString();
                }

                myReader.Close();

            }
            catch (Exception e)
            {

                errMessage = e.Message;
                return string.Empty;
            }
            finally
            {
                if (_readerWriterLock.IsReadLockHeld)
                    _readerWriterLock.ExitReadLock();
                myConnection.Close();
            }

            return ParamValue;

        }


        /// <summary>
        /// Returns true when the connection opens; otherwise the exception message goes to
        /// errMessage and false is returned.
        /// </summary>
        public static bool IsDbValid(ref string errMessage,string DataSource)
        {
            myConnection = new SQLiteConnection("Data Source=" + DataSource);

            try
            {

                myConnection.Open();

            }
            catch (Exception e)
            {

                errMessage = e.Message;
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            return true;
        }

    }
}
