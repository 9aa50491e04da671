using System;
using System.Security;
using Microsoft.Win32;
namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Provides OS information.
    /// </summary>
    public class OSVersion
    {
        private const string Windows = "Windows";
        private const string Windows2000 = "Windows 2000";
        private const string Windows98 = "Windows 98";
        private const string WindowsMe = "Windows Me";
        private const string WindowsNT40 = "Windows NT 4.0";
        private const string WindowsXP = "Windows XP";
        private const string VistaWin2008 = "Vista/Win2008";
        private const string WindowsServer2003 = "Windows Server 2003";
        private const string Windows7_64 = "Win7_64";
        private const string Windows8_64 = "Win8_64";
        private const string Windows10 = "Windows 10";
        private const string Win8_1_64 = "Win8_1_64";
        public const string Windows7 = "Windows 7";
        public const string Windows8 = "Windows 8";

        /// <summary>
        /// Gets the OS name.
        /// </summary>
        /// <remarks>
        /// Unlike the LicensingOperatingSystemCode, this property returns more OS informations (minor OS informations).
        /// </remarks>
        /// <value>The OS name.</value>
        public static string Name
        {
            get
            {
                // The registry product name is preferred because it carries edition details. The
                // case-insensitive check for "win" rejects empty or unexpected values before
                // falling back to the version mapping.
                var nameFromRegistry = OSProductNameFromRegistry;
                if (!string.IsNullOrEmpty(nameFromRegistry) && nameFromRegistry.ToLower().Contains("win"))
                {
                    return nameFromRegistry;
                }

                // Licensing codes are mapped back to display names: Win7_64 becomes Windows 7, and
                // both Win8 codes become Windows 8. Other codes pass through, and an unknown
                // version gives plain Windows.
                var systemCode = LicensingOperatingSystemCode;
                if (!string.IsNullOrEmpty(systemCode))
                {
                    if (systemCode == Windows7_64)
                    {
                        return Windows7;
                    }

                    if (systemCode == Windows8_64 || systemCode == Win8_1_64)
                    {
                        return Windows8;
                    }

                    return systemCode;
                }

                return Windows;
            }
        }

        /// <summary>
        /// Gets the OS name includes OS minor version.
        /// </summary>
        /// <remarks>
        /// Unlike the Name property, this property does not return minor OS information (i.e. it returns Win7_64 instead of Windows 7)
        /// </remarks>
        /// <value>The licensing OS name code.</value>
        public static string LicensingOperatingSystemCode
        {
            get
            {
                // Only the platform and the major/minor version are used. The _64 codes are
                // returned without any bitness check, and unmapped versions give an empty string.
                var operatingSystem = Environment.OSVersion;
                if (operatingSystem.Platform == PlatformID.Win32Windows)
                {
                    if (operatingSystem.Version.Minor == 10)
                    {
                        return Windows98;
                    }

                    if (operatingSystem.Version.Minor == 90)
                    {
                        return WindowsMe;
                    }
                }

                if (operatingSystem.Platform == PlatformID.Win32NT)
                {
                    if (operatingSystem.Version.Major == 4)
                    {
                        return WindowsNT40;
                    }

                    if (operatingSystem.Version.Major == 5)
                    {
                        switch (operatingSystem.Version.Minor)
                        {
                            case 0:
                                return Windows2000;

                            case 1:
                                return WindowsXP;

                            case 2:
                                return WindowsServer2003;
                        }
                    }

                    if (operatingSystem.Version.Major == 6)
                    {
                        switch (operatingSystem.Version.Minor)
                        {
                            case 0:
                                return VistaWin2008;

                            case 1:
                                return Windows7_64;
                                
                            case 2:
                                // Environment.OSVersion reports 6.2 on later Windows releases for
                                // applications that do not declare support for them. 6.2 is
                                // therefore told apart by the registry product name.
                                return IsWindows10 ? Windows10 : Windows8_64;
                                
                            case 3:
                                return Win8_1_64;
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the service pack.
        /// </summary>
        /// <value>The service pack.</value>
        public static string ServicePack
        {
            get
            {
                return Environment.OSVersion.ServicePack;
            }
        }

        /// <summary>
        /// Gets the version string.
        /// </summary>
        /// <value>A string containing the major and minor version numbers, the build or revision number, and any extra platform information contained in the <see>Platform</see>  property.</value>
        public static string VersionString
        {
            get
            {
                return Environment.OSVersion.VersionString;
            }
        }

        /// <summary>
        /// Gets the platform.
        /// </summary>
        /// <value>The platform.</value>
        public static string Platform
        {
            get
            {
                return Environment.OSVersion.Platform.ToString();
            }
        }

        /// <summary>
        /// Gets the operating system name from the registry.
        /// </summary>
        /// <value>The operating system name from the registry.</value>
        private static string OSProductNameFromRegistry
        {
            get
            {
                try
                {
                    // A missing key makes OpenSubKey return null, so the GetValue call throws.
                    // That and any other exception end in an empty string.
                    return (string)Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion").GetValue("ProductName");
                }
                catch (SecurityException)
                {
                    // Need needed rights to read from registry
                }
                catch (Exception)
                {
                    // Should not occur
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Determines whether this instance is windows 10.
        /// </summary>
        private static bool IsWindows10
        {
            get
            {
                // May not return Win 10 in compatibility mode.
                return OSProductNameFromRegistry.StartsWith(Windows10);
            }
        }
    }
}
