/*
 * Gathers version information for every .exe and .dll file into one list that keeps growing across
 * calls. GetInfo reads one directory and, if asked, all of its subdirectories through the private
 * overload. It then sorts the whole list by bare file name and returns a copy. GetList only sorts
 * and copies. Clear must be called between scans, because each scan appends to what earlier scans
 * found.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

#pragma warning disable 1591
namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Verwaltet Dateiversionen von Dateien einer Anwendung.
    /// </summary>
    public class FileVersionHelper
    {
        #region Fields

        /// <summary>
        /// Dateiinformationen.
        /// </summary>
        List<FileVersionInfo> fileVersionInfos = new List<FileVersionInfo>();

        #endregion

        #region Public Methods

        /// <summary>
        /// Gelistete Dateiversionen löschen.
        /// </summary>
        public void Clear()
        {
            // Resets the accumulated results, so the next GetInfo starts from an empty list.
            this.fileVersionInfos.Clear();
        }

        /// <summary>
        /// Listet die vorhandenen Dateiinformationen.
        /// </summary>
        /// <returns>
        /// Informationen über Dateiversionen.
        /// </returns>
        public FileVersionInfo[] GetList()
        {
            // Sorts the stored list in place before copying it, so the returned array is ordered
            // by file name.
            this.fileVersionInfos.Sort(CompareFileVersionInfo);

            return this.fileVersionInfos.ToArray();
        }

        /// <summary>
        /// Liefert eine Liste aller Dateiversionen im angegebenen Verzeichnis.
        /// </summary>
        /// <param name="path">Der Pfad</param>
        /// <param name="deep">Rekursiv?</param>
        /// <returns>Die Liste</returns>
        public FileVersionInfo[] GetInfo(string path, bool deep)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            FileVersionInfo fileVersionInfo;
            foreach (FileInfo fileInfo in directoryInfo.GetFiles())
            {
                // The suffix test is case-sensitive, so "Tool.exe" is collected but "Setup.EXE" is
                // skipped.
                if (fileInfo.FullName.EndsWith(".exe") || fileInfo.FullName.EndsWith(".dll"))
                {
                    fileVersionInfo = FileVersionInfo.GetVersionInfo(fileInfo.FullName);
                    // Nothing is de-duplicated, so scanning the same path twice lists each file
                    // twice.
                    fileVersionInfos.Add(fileVersionInfo);
                }
            }

            // When deep is false, only files directly in the path are read.
            if (deep)
            {
                foreach (DirectoryInfo subDirectoryInfo in directoryInfo.GetDirectories())
                {
                    // The private overload recurses without any depth limit.
                    this.GetInfo(subDirectoryInfo);
                }
            }

            fileVersionInfos.Sort(CompareFileVersionInfo);

            // Returns every entry gathered so far, including entries from earlier calls that were
            // not cleared.
            return this.fileVersionInfos.ToArray();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Liefert die Version einer Datei.
        /// </summary>
        /// <param name="directoryInfo">Das Verzeichnis</param>
        private void GetInfo(DirectoryInfo directoryInfo)
        {
            FileVersionInfo fileVersionInfo;

            foreach (FileInfo fileInfo in directoryInfo.GetFiles())
            {
                if (fileInfo.FullName.EndsWith(".exe") || fileInfo.FullName.EndsWith(".dll"))
                {
                    fileVersionInfo = FileVersionInfo.GetVersionInfo(fileInfo.FullName);
                    this.fileVersionInfos.Add(fileVersionInfo);
                }
            }
            foreach (DirectoryInfo subDirectoryInfo in directoryInfo.GetDirectories())
            {
                this.GetInfo(subDirectoryInfo);
            }
        }

        /// <summary>
        /// Vergleichsmethode für Dateiversionen.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareFileVersionInfo(FileVersionInfo x, FileVersionInfo y)
        {
            // Only the file name is compared, without the directory. For example,
            // "bin\sub\Alpha.dll" sorts before "bin\Zeta.dll", and files with the same name from
            // different folders end up next to each other.
            string xFileName = Path.GetFileName(x.FileName);
            string yFileName = Path.GetFileName(y.FileName);

            return string.Compare(xFileName, yFileName);
        }
    #endregion
    }
}
