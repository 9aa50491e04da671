/*
 * Checks a SQLite database file: IsDBAvailable needs the file to exist and open, and
 * IsDbVersionCorrect compares its stored db_version with an expected version. Both return false
 * with a message in the ref string, using Helper for database access.
 */
using System;
using System.IO;

namespace UpdateApp
{
    class RepairCore
    {

        public static bool IsDbVersionCorrect(string ImDbVersion, string DataSource, ref string errorMessage)
        {

            string ApvDbVersion = Helper.GetValueByParam(ref errorMessage,
                                                           DataSource,
                                                           "db_version");
            // An empty result covers both a missing row and a read error; Helper sets errorMessage
            // only in the error case.
            if (string.Empty == ApvDbVersion)
                return false;

            // Plain string equality, so "1.0" and "1.0.0" count as a conflict.
            if (ImDbVersion != ApvDbVersion)
            {

                errorMessage = "DB Version Conflict";
                return false;
            }

            return true;

        }
        public static bool IsDBAvailable(string DataSource, ref string errMessage)
        {
            try
            {
                if (File.Exists(DataSource) == false)
                {
                    errMessage = "Db Not available at : " + DataSource;

                    return false;
                }

                if (Helper.IsDbValid(ref errMessage, DataSource) == false)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                errMessage = e.Message;

                return false;
            }
        }

    }
}
