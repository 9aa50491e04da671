/*
 * Lists a directory's files as FileInfo objects, descending into every subdirectory when recursive
 * is true; a missing directory makes the Directory calls throw.
 */
using System.Collections.Generic;
using System.IO;

namespace WelleTro.SELLAZAUpdate.Client
{
    public static class FileCollector
    {
        public static FileInfo[] GetFileList(string path, bool recursive)
        {
            List<FileInfo> list = new List<FileInfo>();

            list.AddRange(GetDirectoryFiles(path, recursive));

            return list.ToArray();
        }

        private static FileInfo[] GetDirectoryFiles(string path, bool recursive)
        {
            List<FileInfo> list = new List<FileInfo>();


            // Subdirectory contents are added before the directory's own files.
            if (recursive)
            {
                foreach (string dir in Directory.GetDirectories(path))
                {
                    list.AddRange(GetDirectoryFiles(dir, recursive));
                }
            }

            foreach (string fileName in Directory.GetFiles(path))
            {
                list.Add(new FileInfo(fileName));
            }


            return list.ToArray();
        }
    }
}
