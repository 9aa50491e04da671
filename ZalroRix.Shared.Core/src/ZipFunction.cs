using Ionic.Zip;
using Microsoft.VisualBasic.FileIO;
using System;
using System.IO;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// This class represents a zip function, which contains several methods.
    /// </summary>
    public class ZipFunction
    {
        /// <summary>
        /// This method creates a zip name for the save archive.
        /// </summary>
        /// <param name="saveBeforeRestore">true: Zip-package for save before restore; false: Zip-package for save sheduler</param>
        public static string CreateSaveZipName(bool saveBeforeRestore)
        {
            // The date and the time are read from two separate DateTime.Now calls, so a call made
            // just at midnight can pair one day's date with the next day's time.
            if (saveBeforeRestore)
                return "SELLAZA1PreRestoreBackup" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss");
            else
                return "SELLAZA1Backup" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss");
        }

        /// <summary>
        /// This method creates a zip name for the save archive.
        /// </summary>
        /// <param name="mandatorName">unique name of the mandator</param>
        public static string CreateMandatorZipName(string mandatorName)
        {
            // Example: mandator "Acme" at 14:05:09 on 3 March 2024 gives "Acme_20240303_140509".
            // No extension is added here.
            string newZipName = mandatorName + "_" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss");

            // Check illegal path characters
            foreach (char c in Path.GetInvalidPathChars())
            { 
                // Only characters from GetInvalidPathChars are replaced. Characters that are valid
                // in a path but not in a file name, such as '\' or ':', stay in the name.
                if (newZipName.IndexOf(c) > -1)
                {
                    newZipName = newZipName.Replace(c, '_');
                }
            }

            return newZipName;
        }

        /// <summary>
        /// This method deletes all zip files from the path for a new zip action.
        /// </summary>
        /// <param name="path">path to the save directory</param>
        /// <param name="strZipPath">the name of the save zip file</param>
        /// <param name="extention">the file extention for the zip file like "zip"</param>
        public static bool InitializeZip(String path, ref String strZipPath, String extention)
        {
            // The extension is compared case-insensitively but appended as given, so "Backup.ZIP"
            // with "zip" is kept unchanged.
            if (!strZipPath.ToLower().EndsWith("." + extention))
                strZipPath = strZipPath + "." +extention;

            // The mask is built before the directory is combined in, so it matches any file whose
            // name ends with the bare zip name. Example: "*Backup.zip" also matches
            // "OldBackup.zip".
            string strFilemask = "*" + strZipPath;

            // From here on, strZipPath holds the full path, and the caller receives it through the
            // ref parameter.
            strZipPath = FileSystem.CombinePath(path, strZipPath);
            try
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, "InitializeZip: Deletion of files started");
                // If the directory is missing or unreadable, GetFiles throws, and the outer catch
                // turns that into a false result.
                foreach (string item in Directory.GetFiles(path, strFilemask))
                {
                    try
                    {
                        File.Delete(item);
                    }
                    catch (Exception ex)
                    {
                        Exceptions.AddData(ex, "file", item);

                        string cLogmsg = String.Format("Deletion of file \"{0}\" failed", item);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, cLogmsg, ex);
                        // The first file that cannot be deleted stops the loop, so files later in
                        // the list are left in place.
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Exceptions.AddData(ex, "path", path);
                Exceptions.AddData(ex, "strFilemask", strFilemask);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "InitializeZip: Deletion of files failed", ex);
                return false;
            }
        }

        /// <summary>
        /// This method packs the files into the zip file and deletes the single files after finishing the zip process.
        /// </summary>
        /// <param name="zip">The zip file</param>
        /// <param name="ZipFiles">The files names in the zip that would be removed after finishing.</param>
        public static bool FinalizeZip(ZipFile zip, string[] ZipFiles)
        {
            // The archive is saved before any source file is deleted, so a failed Save throws and
            // leaves all source files on disk.
            zip.Save();

            foreach (string file in ZipFiles)
            {
                try
                {
                    // Delete failures are ignored on purpose, so the method returns true even if
                    // some source files remain.
                    File.Delete(file);
                }
                catch
                {
                }
            }

            return true;
        }
    }
}
