/*
 * Maps folder names onto one root folder and checks, creates and lists folders under it. The
 * constructor fixes the root and makes sure it exists, so each later relative path is combined
 * with an existing directory. Every async method awaits XHelperController.FinaliseAsnyc, which
 * returns an already completed task, so the work runs synchronously on the caller's thread.
 * AnyFolderExists and CreateFreeFolder skip the root and use the path as given.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace XHelper
{
    public class XFolderManager : IFolderManager
    {
        /// <summary>
        /// Root that every relative folder name is combined with; set once in the constructor.
        /// </summary>
        private readonly string _applicationFolder;

        public XFolderManager(string rootFolder)
        {
            _applicationFolder = rootFolder;
            // A null or empty root falls back to the current directory.
            if (string.IsNullOrEmpty(rootFolder))
            {
                _applicationFolder = Environment.CurrentDirectory;
            }

            if (!Directory.Exists(_applicationFolder))
            {
                Directory.CreateDirectory(_applicationFolder);
            }
        }

        /// <summary>
        /// Determines whether the specified folder name exists.
        /// </summary>
        /// <param name="folderName">Name of the folder.</param>
        /// <returns><c>true</c> if the specified folder name exists; otherwise, <c>false</c>.</returns>
        public async Task<bool> Exists(string folderName)
        {
            bool exists = false;

            // Path.Combine lets an absolute folderName replace the root.
            if (Directory.Exists(Path.Combine(_applicationFolder, folderName)))
            {
                exists = true;
            }

            await XHelperController.FinaliseAsnyc();

            return exists;
        }

        /// <summary>
        /// Creates the folder if not yet exists.
        /// </summary>
        /// <param name="folderName">Relative path to the new folder.</param>
        /// <returns>Task&lt;System.String&gt;.</returns>
        public async Task<XFolderAttribute> CreateFolder(string folderName)
        {
            XFolderAttribute attribute = null;
            string folderPath = Path.Combine(_applicationFolder, folderName);

            try
            {
                // An existing folder is returned as it is, not treated as an error; any exception
                // leaves attribute null, so the caller gets null.
                var result = Directory.CreateDirectory(folderPath);
                attribute = new XFolderAttribute()
                {
                    Attributes = (int)result.Attributes,
                    CreationTime = result.CreationTime
                };
            }
            catch (Exception)
            {}

            await XHelperController.FinaliseAsnyc();
            return attribute;
        }

        /// <summary>
        /// Gets the files.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <returns>System.String[].</returns>
        public async Task<string[]> GetFiles(string folderPath)
        {
            string fullFolderPath = Path.Combine(_applicationFolder, folderPath);

            await XHelperController.FinaliseAsnyc();
            // Returns full paths of files directly in the folder, not in subfolders; unlike
            // CreateFolder, a missing folder throws here.
            return Directory.GetFiles(fullFolderPath);
        }

        /// <summary>
        /// Process name with spaces and invalid file or path characters turned into underscores, so
        /// "my app" becomes "my_app".
        /// </summary>
        private string GetAppFriendlyName()
        {
            string appFriendlyName = Process.GetCurrentProcess().ProcessName;

            appFriendlyName = appFriendlyName.Replace(" ", "_");
            var invalids = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            for (int i = 0; i < invalids.Length; i++)
            {
                appFriendlyName = appFriendlyName.Replace(invalids[i].ToString(), "_");
            }
            return appFriendlyName;
        }

        /// <summary>
        /// Gets the temporary path.
        /// </summary>
        /// <returns>System.String.</returns>
        public async Task<string> GetTempPath()
        {
            await XHelperController.FinaliseAsnyc();
            return Path.GetTempPath();
        }

        public async Task<bool> AnyFolderExists(string folderPath)
        {
            await XHelperController.FinaliseAsnyc();
            // The path is checked as given, without the root.
            return Directory.Exists(folderPath);
        }

        public async Task CreateFreeFolder(string folderPath)
        {
            await XHelperController.FinaliseAsnyc();
            // Creates missing parent folders as well; failures are thrown to the caller.
            Directory.CreateDirectory(folderPath);
        }
    }
}
