/*
 * Deletes or rewrites one JSON file located at Strings.DcoumentPath plus a backslash plus
 * Strings.JsonFileName, reporting success as a bool instead of throwing. Both properties must be
 * set before either method is called.
 */
using System.IO;
using UpdaterSupport;

namespace UpdaterSupport
{
    public class JSONFileManager
    {
        public static bool DeleteFile()
        {
            try
            {
                /// Delete if exist
                if (File.Exists(Strings.DcoumentPath + @"\" + Strings.JsonFileName)) File.Delete(Strings.DcoumentPath + @"\" + Strings.JsonFileName);                
                // True also when no file existed to delete.
                return true;
            }
            catch
            {
                // Any exception from the check or delete gives false.
                return false;
            }
        }
        public static bool CreateJson(string fileContent)
        {
            try
            {
                /// Delete if exist
                if (File.Exists(Strings.DcoumentPath + @"\" + Strings.JsonFileName)) File.Delete(Strings.DcoumentPath + @"\" + Strings.JsonFileName);

                /// Save file
                StreamWriter sw = new StreamWriter(Strings.DcoumentPath + @"\" + Strings.JsonFileName);
                // WriteLine adds a line terminator after the content.
                sw.WriteLine(fileContent);
                sw.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
