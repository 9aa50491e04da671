/*
 * Records in a shared machine-wide directory which data directories each product uses, and reads
 * those records back so other programs can find them. WriteEnvEntry gets the directory from
 * GetRegistryPath and creates it if it is missing, granting the built-in Users group broad rights.
 * It merges this product's data root into its XML file through CreateInstallRegistryEntry,
 * rewrites the file only when something changed, and then mirrors the product code and version
 * into the user's XML config. ReadEntries merges files from the current and the legacy directory
 * by ProductId, then adds data directories found by scanning the default company directory through
 * DetectProduct. File and directory errors are logged and skipped, so callers get partial results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Serialization;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.Core.Init
{
    public static class EnvRegistry
    {
        /// <summary>
        /// Section of the XML config that holds the product code and version; DetectProduct reads
        /// the same section and keys from the CCSettings.xml of other data directories.
        /// </summary>
        private const string ProductInfoSection = "ProductInfo";

        private const string ProductCodeKey = "Code";

        private const string ProductVersionKey = "Version";

        /// <summary>
        /// Registers dataDirectoryRoot under productVersion in the file for productId, then updates
        /// the ProductInfo section of the current user's config. Any exception is logged as a
        /// warning and not rethrown, so the caller carries on without a registry entry.
        /// </summary>
        public static void WriteEnvEntry(long productId, string productVersion, string dataDirectoryRoot)
        {
            try
            {
                string oldPath;
                // path is null when CommonApplicationData is unavailable or invalid; the file step
                // is then skipped, but the config update below still runs.
                string path = GetRegistryPath(out oldPath);
                if (!string.IsNullOrEmpty(path))
                {
                    if (!Directory.Exists(path))
                    {
                        // Rights are granted only when this call creates the directory; a
                        // directory that already exists keeps its current ACL.
                        Directory.CreateDirectory(path);
                        try
                        {
                            // change ACL, every user may manipulate the dir:
                            var users = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null).Translate(typeof(NTAccount));
                            // The well-known SID is translated to an NTAccount so the grant is not
                            // tied to a localized group name.
                            Utilities.AddDirectoryAccessRights(FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ExecuteFile | FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.Delete | FileSystemRights.ReadPermissions, users, path);
                        }
                        catch (Exception e)
                        {
                            // A failed ACL change is only a warning: the directory exists and the
                            // entry below is still written.
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "Could not apply acl to EnvRegistry-Directory for all users.", e);
                        }
                    }
                    InstallRegistryEntry registryEntry;
                    bool modified;
                    // Returns the path of the file for this product, named after productId with an
                    // .xml extension, and sets modified when the entry differs from what is on
                    // disk.
                    string file = CreateInstallRegistryEntry(path, productId, out registryEntry, dataDirectoryRoot, productVersion, out modified);
                    if (modified)
                    {
                        // FileMode.Create truncates an existing file, so no bytes from a longer
                        // old XML remain; FileShare.Read still lets readers open the file while it
                        // is written.
                        using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.Read))
                        {
                            var xs = new XmlSerializer(typeof(InstallRegistryEntry));
                            xs.Serialize(stream, registryEntry);
                        }
                    }
                }
                string currentRegVersionValue = productId.ToString();
                var xmlconfig = UserContext.Instance.XmlConfig;

                // The config stores strings, so the id is compared in its string form; the config
                // is written only when the code or the version differs.
                if (xmlconfig.Settings[ProductInfoSection][ProductCodeKey].Value != currentRegVersionValue || xmlconfig.Settings[ProductInfoSection][ProductVersionKey].Value != productVersion)
                {
                    Utilities.WriteProfileString(ProductInfoSection, ProductCodeKey, productId.ToString(), xmlconfig);
                    Utilities.WriteProfileString(ProductInfoSection, ProductVersionKey, productVersion, xmlconfig);
                    // do not commit config now, it will be done by detection of first registry entries...
                }
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "Write to global EnvRegistry failed. The data directory from this programm will not be visible for other Paymentstudio-Products", e);
            }
        }

        /// <summary>
        /// Builds the new path, which ends in DataPathRegistry, and the legacy path, which ends in
        /// EnvRegistry, as siblings under the same parent. Both stay null when
        /// CommonApplicationData is empty or Path.Combine rejects it with an ArgumentException; the
        /// later concatenations cannot throw that.
        /// </summary>
        private static string GetRegistryPath(out string oldPath)
        {
            string commonappdata = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string path = null;
            oldPath = null;
            if (!string.IsNullOrEmpty(commonappdata))
            {
                try
                {
                    // User may change ACL, user ("Users") may manipulate only entries and deletes only folder "EnvRegistry" ("Paymentstudio") not but this dir!
                    var path1 = System.IO.Path.Combine(commonappdata, "MELBETRA");
                    var path2 = path1 + System.IO.Path.DirectorySeparatorChar + "Paymentstudio";
                    path = path2 + System.IO.Path.DirectorySeparatorChar + "DataPathRegistry";
                    oldPath = path2 + System.IO.Path.DirectorySeparatorChar + "EnvRegistry";
                }
                catch (ArgumentException e)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "Invalid CommonApplicationData-Directory:" + commonappdata, e);
                }
            }
            return path;
        }

        /// <summary>
        /// Loads the existing entry or starts a fresh one, then brings ProductId, ProductCode and
        /// DataRoot into line with the arguments and sets modified on any change. It does not write
        /// the file; WriteEnvEntry does that.
        /// </summary>
        private static string CreateInstallRegistryEntry(string fullAppDataPath, long productId, out InstallRegistryEntry regEntry, string dataDirectoryRoot, string productVersion, out bool modified)
        {
            string filePath = System.IO.Path.Combine(fullAppDataPath, productId.ToString() + ".xml");

            modified = false;
            if (File.Exists(filePath))
            {
                try
                {
                    regEntry = ReadEntry(filePath);
                }
                catch (Exception e)
                {
                    // An unreadable file is replaced by an empty entry. Its DataRoot lacks
                    // dataDirectoryRoot, so modified always ends up true and the file is
                    // rewritten.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, "Could not read EnvRegistry-File, ignoring:" + filePath, e);
                    regEntry = new InstallRegistryEntry();
                }
                // The file exists but records another product, so its content is discarded and
                // replaced.
                if (regEntry.ProductId != productId)
                {
                    regEntry = new InstallRegistryEntry();
                    modified = true;
                }
            }
            else
            {
                regEntry = new InstallRegistryEntry();
            }
            if (regEntry.ProductId != productId)
            {
                regEntry.ProductId = productId;
                modified = true;
            }
            // ProductCode is the int form of the id; ids above Int32.MaxValue are stored as 0. For
            // example, 42 gives 42 and 3000000000 gives 0.
            int iProductCode = 0;
            if (productId <= Int32.MaxValue)
            {
                iProductCode = (int)productId;
            }
            if (regEntry.ProductCode != iProductCode)
            {
                regEntry.ProductCode = iProductCode;
                modified = true;
            }
            // DataRoot is null for a fresh entry and after deserializing a file without a DataRoot
            // element.
            if (regEntry.DataRoot == null)
            {
                regEntry.DataRoot = new SerializableDictionary<string, string>();
            }
            string oldProductVersion;
            // Keys are data directory paths and values are the product version that last
            // registered them. Remove comes before Add because Add throws on an existing key.
            if (regEntry.DataRoot.TryGetValue(dataDirectoryRoot, out oldProductVersion))
            {
                if (oldProductVersion != productVersion)
                {
                    regEntry.DataRoot.Remove(dataDirectoryRoot);
                    regEntry.DataRoot.Add(dataDirectoryRoot, productVersion);
                    modified = true;
                }
            }
            else
            {
                regEntry.DataRoot.Add(dataDirectoryRoot, productVersion);
                modified = true;
            }
            return filePath;
        }

        /// <summary>
        /// Given a data directory path, returns its product id; DetectProduct calls it only when
        /// CCSettings.xml gave no id.
        /// </summary>
        public delegate long ProductCodeDetector(string dataDir);

        /// <summary>
        /// Returns one entry per ProductId, merging the new directory, the legacy directory and
        /// detected data directories. The result is empty when no registry path can be built.
        /// </summary>
        public static ICollection<InstallRegistryEntry> ReadEntries(ProductCodeDetector detectorHelper = null)
        {
            List<InstallRegistryEntry> entries = new List<InstallRegistryEntry>();

            string oldPath;
            string path = GetRegistryPath(out oldPath);
            if (!string.IsNullOrEmpty(path))
            {
                List<string> filenames = new List<string>();
                if (Directory.Exists(path))
                {
                    try
                    {
                        // A listing failure is logged, and the legacy directory is still read.
                        filenames.AddRange(Directory.GetFiles(path, "*.xml"));
                    }
                    catch (Exception e)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "Could not read EnvRegistry-Files from directory:" + path, e);
                    }
                }
                // Legacy files are appended after the new ones, so an entry from the new directory
                // is kept and legacy files only add data roots it lacks.
                if (!string.IsNullOrEmpty(oldPath) && Directory.Exists(oldPath))
                {
                    try
                    {
                        filenames.AddRange(Directory.GetFiles(oldPath, "*.xml"));
                    }
                    catch (Exception e)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "Could not read EnvRegistry-Files from directory:" + oldPath, e);
                    }
                }
                foreach (var filename in filenames)
                {
                    try
                    {
                        var registryEntry = ReadEntry(filename);
                        // Files are merged by ProductId. For a data root present in both, the
                        // value from the first file read wins.
                        var retE = entries.Find((reg) => reg.ProductId == registryEntry.ProductId );
                        if (retE != null)
                        {
                            foreach (var dataroot in registryEntry.DataRoot)
                            {
                                if (!retE.DataRoot.ContainsKey(dataroot.Key))
                                {
                                    retE.DataRoot.Add(dataroot.Key, dataroot.Value);
                                }
                            }
                        }
                        else
                        {
                            entries.Add(registryEntry);
                        }
                    }
                    catch (Exception e)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, "Could not read EnvRegistry-File, ignoring:" + filename, e);
                    }
                }
                try
                {
                    // Each immediate subdirectory of the default company directory is tested.
                    // DetectProduct catches its own errors, so this catch only covers locating or
                    // listing that directory.
                    string defaultDataDir = InitEnvironment.GetDefaultCompanyDir();
                    if (Directory.Exists(defaultDataDir))
                    {
                        foreach (var subdir in Directory.GetDirectories(defaultDataDir))
                        {
                            DetectProduct(entries, subdir, detectorHelper);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "Could not read default company data dir for detecting data directories.", e);
                }
            }
            return entries;
        }

        /// <summary>
        /// Treats subdir as a data directory when it holds CCSettings.xml, which supplies id and
        /// version, or a known database file under Base, which leaves the id at -1 and the version
        /// null. Anything else is ignored. The subdir is then added to the entry with the resolved
        /// ProductId, or a new entry is created for it.
        /// </summary>
        private static void DetectProduct(List<InstallRegistryEntry> entries, string subdir, ProductCodeDetector detectorHelper)
        {
            try
            {
                var ccSettingsXmlFile = System.IO.Path.Combine(subdir, "CCSettings.xml");
                long productId = -1;
                string productVersion = null;
                if (File.Exists(ccSettingsXmlFile))
                {
                    // CommitOnUnload is false, so disposing the config does not write anything
                    // back into the other directory's file.
                    Xmlconfig config = new Xmlconfig(ccSettingsXmlFile, false);
                    config.CommitOnUnload = false;
                    // A missing or unreadable code yields the default -1, which marks the id as
                    // still unknown.
                    productId = Utilities.GetProfileLong(ProductInfoSection, ProductCodeKey, -1, config);
                    productVersion = config.Settings[ProductInfoSection][ProductVersionKey].Value;
                    config.Dispose();
                }
                else if (System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.Combine(subdir, "Base"), "PmWelletro.sqlite")) 
                    || System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.Combine(subdir, "Base"), "PmWelletro.vdb4")))
                {
                    // It may be the welletro root?
                }
                else
                {
                    // not our config file, continue
                    return;
                }

                // The detector is consulted only when the id is still -1; if it throws, the id
                // stays -1.
                if (productId == -1 && detectorHelper != null)
                {
                    try
                    {
                        productId = detectorHelper(subdir);
                    }
                    catch (Exception e1)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, "Failed to detect ProductCode for: " + subdir, e1);
                    }
                }

                // Directories whose id could not be resolved are grouped together under one entry
                // with ProductId -1.
                InstallRegistryEntry retE = entries.Find((reg) => reg.ProductId == productId);
                if (retE != null)
                {
                    // A directory already listed, for example from a registry file, keeps the
                    // version recorded there.
                    if (!retE.DataRoot.ContainsKey(subdir))
                    {
                        retE.DataRoot.Add(subdir, productVersion);
                    }
                }
                else
                {
                    retE = new InstallRegistryEntry();
                    retE.ProductId = productId;
                    retE.DataRoot = new SerializableDictionary<string, string>();
                    retE.DataRoot.Add(subdir, productVersion);
                    entries.Add(retE);
                }
            }
            catch (Exception e2)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, "Could not read a dir for detecting data directories. Ignoring directory:" + subdir, e2);
            }
        }

        /// <summary>
        /// Exceptions propagate; callers log them and skip the file. A file without a ProductId
        /// element deserializes to 0, so ProductCode is used as the id instead.
        /// </summary>
        private static InstallRegistryEntry ReadEntry(string filePath)
        {
            InstallRegistryEntry registryEntry;
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var xs = new XmlSerializer(typeof(InstallRegistryEntry));
                registryEntry = (InstallRegistryEntry)xs.Deserialize(stream);
            }
            if(registryEntry.ProductId == 0 )
            {
                registryEntry.ProductId = registryEntry.ProductCode;
            }
            return registryEntry;
        }
    }
}
