/*
 * Fetches a single value by parameter name from a metadata table in a SQLite database stored under
 * Strings.DcoumentPath. Any error or missing row yields an empty string instead of an exception.
 */
using System;
using System.Data.SQLite;

namespace UpdaterSupport
{
    public class DBSupport
    {
        public static string GetDBParam(string Param)
        {
            try
            {
                SQLiteConnection db = new SQLiteConnection("Data Source=" + System.IO.Path.Combine(Strings.DcoumentPath, "fgcrlx_migration.db3"));
                string sql = "select value from fg_seltedor_meta where param = @param";
                db.Open();
                SQLiteCommand cmd = new SQLiteCommand(db);
                cmd.CommandText = sql;
                // A null Param is searched as an empty string.
                cmd.Parameters.AddWithValue("@param", Param ?? string.Empty);
                try
                {
                    SQLiteDataReader read = cmd.ExecuteReader();
                    // Only the first matching row is used; further matches are ignored.
                    if (read.Read())
                    {
                        return read["value"].ToString();
                    }
                }
                catch 
                {
                }
                finally
                {
                    // Runs both after the early return and after a failed or empty query, so the
                    // connection is closed on each path through the inner try.
                    cmd.Dispose();
                    db.Close();
                }

                // Reached when no row matched or the query threw and the inner catch swallowed it.
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
