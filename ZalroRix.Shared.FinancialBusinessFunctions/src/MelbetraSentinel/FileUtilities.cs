/*
 * Looks for a file with an exact, case-sensitive name, but only in the root directory of the
 * machine's drives, and returns the first match or null. The first overload scans every ready
 * drive. The second overload also filters drives by type and by a lowest drive letter, and stops
 * as soon as it finds a match. Subfolders are never searched, and any exception from listing a
 * root directory reaches the caller uncaught.
 */
using System.IO;

using ZalroRix.Shared.Core.Log; 

namespace ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel
{
    public class FileUtilities
    {
        /// <summary>
        /// Keeps scanning every drive after a match, but the null check on fileInfoFound keeps the
        /// earliest hit in DriveInfo.GetDrives order. Drives that report not ready are skipped, so
        /// their roots are never listed.
        /// </summary>
        public static FileInfo GetFirstFileInfo(string filename)
        {
            FileInfo fileInfoFound = null;
            DriveInfo[] driveInfos = DriveInfo.GetDrives();

            foreach (DriveInfo driveInfo in driveInfos)
            {
                if (driveInfo.IsReady)
                {
                    FileInfo[] fileInfos = driveInfo.RootDirectory.GetFiles();

                    foreach (FileInfo fileInfo in fileInfos)
                    {
                        if (fileInfo.Name.Equals(filename) && null == fileInfoFound)
                        {
                            fileInfoFound = fileInfo;
                        }
                    }
                }
            }

            return fileInfoFound;
        }

        public static FileInfo GetFirstFileInfo(string filename, DriveType[] arrayDriveTypes, char? firstRootDrive)
        {
            FileInfo fileInfoFound = null;
            DriveInfo[] driveInfos = DriveInfo.GetDrives();

            foreach (DriveInfo driveInfo in driveInfos)
            {
                bool isSupportedDrive = false;

                // Without firstRootDrive every drive qualifies. Otherwise the first character of
                // the root name is compared by its numeric value, so 'D' admits a root "E:\" but
                // rejects "C:\".
                if (firstRootDrive.HasValue == false)
                {
                    isSupportedDrive = true;
                }
                else
                {
                    if (driveInfo.RootDirectory.Name.Length > 0)
                    {
                        char testSymbol = driveInfo.RootDirectory.Name[0];
                        int? firstSupportedSymbol = firstRootDrive;

                        isSupportedDrive = testSymbol >= firstSupportedSymbol;
                    }
                }

                if (isSupportedDrive)
                {
                    // A qualifying drive is searched only if its type is in arrayDriveTypes, so an
                    // empty array means no drive matches and null is returned.
                    foreach (DriveType driveType in arrayDriveTypes)
                    {
                        if (driveInfo.DriveType == driveType &&
                            driveInfo.IsReady)
                        {
                            FileInfo[] fileInfos = driveInfo.RootDirectory.GetFiles();

                            foreach (FileInfo fileInfo in fileInfos)
                            {
                                if (fileInfo.Name.Equals(filename) && null == fileInfoFound)
                                {
                                    fileInfoFound = fileInfo;
                                    break;
                                }
                            }

                            // These breaks leave the type loop and then the drive loop, so the
                            // first match in drive order wins and later drives are not listed.
                            if (null != fileInfoFound)
                            {
                                break;
                            }
                        }
                    }

                    if (null != fileInfoFound)
                    {
						break;
					}
                }
            }

            return fileInfoFound;
        }
    }
}
