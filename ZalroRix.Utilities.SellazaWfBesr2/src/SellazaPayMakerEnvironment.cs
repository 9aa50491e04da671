/*
 * Saves the shared UserContext state (program paths, user, Mandant, log settings, Valnerel paths,
 * language and feature flag) to an INI-style section/key file and rebuilds that state from the
 * file on a later start. The file's directory comes from a two-step lookup through a redirect file
 * beside the executable; if none is found, the path stays null. SaveEnvironment deletes any old
 * file and writes each value, nearly all of them passed through Cryptor, plus one plain copy of
 * the program path. RestoreEnvironment decrypts and parses the values back, but trusts the user,
 * Mandant and log sections only when the plain and decrypted program paths match. Otherwise, or
 * when the file is missing, it builds a default environment instead.
 */
namespace ZalroRix.Utilities.SellazaWfBesr2
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using ZalroRix.Shared.Core;
    using static ZalroRix.Shared.Core.Constants;
    using ZalroRix.Shared.Core.Init;
    using ZalroRix.Shared.Core.Log;
    using ZalroRix.Shared.DAL.DalWelletro;
    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.DAL.DalUserData;
    using ZalroRix.Shared.GUI.Classes;
    using ZalroRix.Shared.SDK;
    using SELLAZA.CoreLib;
    using System.Collections.Generic;

    /// <summary>
    /// Keeps only the settings file path as its own state; everything it saves or restores lives in
    /// UserContext.Instance, LogManager and GlobalSettings.
    /// </summary>
    public class SellazaPayMakerEnvironment
    {
        /// <summary>
        /// The file that saves the environment for the next start.
        /// </summary>
        private string environmentSettingsFile;

        /// <summary>
        /// File name joined to the directory that GetDataPath resolves for ShellDynamicData.
        /// </summary>
        private const string EnvironmentSettingsFile = "SELLAZA.PayMaker Settings.cci";

        /// <summary>
        /// Section and key names below define the file layout. Save and restore must use the same
        /// pair for a value, or the restore reads back an empty string and the parse of that value
        /// throws.
        /// </summary>
        private const string SectionMain = "Main";
        private const string KeyProgramPath = "ProgramPath";
        /// <summary>
        /// Holds the same program path as KeyProgramPath but unencrypted. RestoreEnvironment
        /// compares the two to confirm that the file decrypts to what was written.
        /// </summary>
        private const string KeyProgramPathX = "ProgramPathX";
        private const string KeyRootDataPath = "RootDataPath";
        private const string KeyUsedDatabase = "UsedDatabase";
        private const string KeyBaseDataPath = "BaseDataPath";
        private const string KeyTempDataPath = "TempDataPath";
        private const string KeyHelpPath = "HelpPath";
        private const string KeyMainWindowTitle = "MainWindowTitle";
        private const string KeyProductTitle = "ProductTitle";
        private const string KeyCompanyName = "CompanyName";
        private const string KeyProgramVersion = "ProgramVersion";
        private const string KeyDefaultThemeName = "DefaultThemeName";
        private const string KeyUnsecureMode = "UnsecureMode";

        private const string SectionUser = "User";
        private const string KeyUserId = "UserId";
        private const string KeyUserName = "UserName";
        private const string KeyUserPassword = "UserPassword";
        private const string KeyUserIsAdmin = "UserIsAdmin";
        private const string KeyUserDataPath = "UserDataPath";

        private const string SectionMandant = "Mandant";
        private const string KeyCurrentMandatorId = "CurrentMandatorId";
        private const string KeyCurrentMandatorName = "CurrentMandatorName";
        private const string KeyCurrentMandatorNumber = "CurrentMandatorNumber";
        private const string KeyCurrentMandatorPath = "CurrentMandatorPath";
        private const string KeyCurrentMandator4Eyes = "CurrentMandator4Eyes";
        private const string KeyCurrentMandatorFibuType = "CurrentMandatorFibuType";
        private const string KeyCurrentMandatorCMPassword = "CurrentMandatorCMPassword";

        private const string SectionLog = "Log";
        private const string KeyLogPathFileName = "LogPathFileName";
        private const string KeyLogSize = "LogSize";
        private const string KeyLogDetails = "LogDetails";
        private const string KeyNbMaxLogFiles = "NbMaxLogFiles";
        private const string KeyNbDaysToKeep = "NbDaysToKeep";
        /// <summary>
        /// Inserted before the extension of the restored log file name. For example, a saved
        /// "C:\Logs\app.xml" becomes "app_besr.xml" in "C:\Logs", so this program logs to its own
        /// file beside the one that was saved.
        /// </summary>
        private const string LogFileNameSuffix = "_besr";

        private const string SectionValnerel = "Valnerel";
        private const string KeyValnerelProgramPath = "ValnerelProgramPath";
        private const string KeyValnerelDataPath = "ValnerelDataPath";

        private const string SectionLanguage = "Language";
        private const string KeyLanguage = "Language";

        private const string SectionFeature = "Feature";
        private const string KeyOnlineTransactionsAllowed = "OnlineTransactionsAllowed";

        private const string ValnerelSubFolder = "VALNEREL";

        /// <summary>
        /// Key looked up in the "e-banking Paths" section of the redirected file; the directory it
        /// names holds the settings file.
        /// </summary>
        public const string ShellDynamicData = "ShellDynamicData";

        /// <summary>
        /// Another key that callers can pass to GetDataPath for the same section.
        /// </summary>
        public const string WinDtaStaticData = "WinDtaStaticData";

        public SellazaPayMakerEnvironment()
        {
            // The path is resolved once here, so later changes to the redirect files are not seen
            // by this instance.
            this.environmentSettingsFile = GetEnvironmentSettingsFile();
        }

        public void SaveEnvironment()
        {
            // With no resolved path, the save silently does nothing.
            if (!string.IsNullOrEmpty(this.environmentSettingsFile))
            {
                if (File.Exists(this.environmentSettingsFile))
                {
                    // Deleted first so the file holds only what this save writes, with no key left
                    // over from an earlier save.
                    File.Delete(this.environmentSettingsFile);
                }

                // Written encrypted; the plain copy on the next line is the value
                // RestoreEnvironment checks it against.
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyProgramPath, UserContext.Instance.ProgramPath, this.environmentSettingsFile);
                Kernel32.WritePrivateProfileString(SectionMain, KeyProgramPathX, UserContext.Instance.ProgramPath, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyRootDataPath, UserContext.Instance.RootDataPath, this.environmentSettingsFile);
                // Enum, bool and int values are stored through ToString and read back with
                // Enum.Parse, bool.Parse and int.Parse, so their text forms must round-trip. An
                // empty string is stored as empty.
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyUsedDatabase, UserContext.Instance.UsedDatabase.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyBaseDataPath, UserContext.Instance.BaseDataPath, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyTempDataPath, UserContext.Instance.TempDataPath, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyMainWindowTitle, UserContext.Instance.MainWindowTitle, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyProductTitle, UserContext.Instance.ProductTitle, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyCompanyName, UserContext.Instance.CompanyName, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyProgramVersion, UserContext.Instance.ProgramVersion, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyDefaultThemeName, UserContext.Instance.DefaultThemeName, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMain, KeyUnsecureMode, UserContext.Instance.UnsecureMode.ToString(), this.environmentSettingsFile);

                // The User and Mandant sections are read back only when the program path check in
                // RestoreEnvironment passes.
                this.WritePrivateProfileStringEncrypt(SectionUser, KeyUserId, UserContext.Instance.UserId.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionUser, KeyUserName, UserContext.Instance.UserName, this.environmentSettingsFile);
                // Stored through the same encryption as the other values. A null or empty password
                // is stored as an empty value.
                this.WritePrivateProfileStringEncrypt(SectionUser, KeyUserPassword, UserContext.Instance.UserPassword, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionUser, KeyUserIsAdmin, UserContext.Instance.UserIsAdmin.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionUser, KeyUserDataPath, UserContext.Instance.UserDataPath, this.environmentSettingsFile);

                this.WritePrivateProfileStringEncrypt(SectionMandant, KeyCurrentMandatorId, UserContext.Instance.CurrentMandatorId.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMandant, KeyCurrentMandatorName, UserContext.Instance.CurrentMandatorName, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMandant, KeyCurrentMandatorNumber, UserContext.Instance.CurrentMandatorNumber.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMandant, KeyCurrentMandatorPath, UserContext.Instance.CurrentMandatorPath, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMandant, KeyCurrentMandator4Eyes, UserContext.Instance.CurrentMandator4Eyes.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMandant, KeyCurrentMandatorFibuType, UserContext.Instance.CurrentMandatorFibuType.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionMandant, KeyCurrentMandatorCMPassword, UserContext.Instance.CurrentMandatorCMPassword, this.environmentSettingsFile);

                // Stores the writer's full log path, which RestoreEnvironment splits into
                // directory, name and extension. UserContext.Instance.XmlLogWriter must be set
                // before saving, or this access throws.
                this.WritePrivateProfileStringEncrypt(SectionLog, KeyLogPathFileName, UserContext.Instance.XmlLogWriter.Log, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionLog, KeyLogSize, UserContext.Instance.XmlLogWriter.LogSize.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionLog, KeyLogDetails, UserContext.Instance.XmlLogWriter.LogDetails.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionLog, KeyNbMaxLogFiles, UserContext.Instance.XmlLogWriter.NbMaxLogFiles.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionLog, KeyNbDaysToKeep, UserContext.Instance.XmlLogWriter.NbDaysToKeep.ToString(), this.environmentSettingsFile);

                this.WritePrivateProfileStringEncrypt(SectionValnerel, KeyValnerelProgramPath, UserContext.Instance.ValnerelProgramPath, this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionValnerel, KeyValnerelDataPath, UserContext.Instance.ValnerelDataPath, this.environmentSettingsFile);

                // Language is stored as the enum name and parsed back into UserLanguage on
                // restore.
                this.WritePrivateProfileStringEncrypt(SectionLanguage, KeyLanguage, UserContext.Instance.Language.ToString(), this.environmentSettingsFile);
                this.WritePrivateProfileStringEncrypt(SectionFeature, KeyOnlineTransactionsAllowed, UserContext.Instance.OnlineTransactionsAllowed.ToString(), this.environmentSettingsFile);
            }
        }

        /// <summary>
        /// Returns true when either the restore branch or the default branch completes. It returns
        /// false only after an exception is caught and reported in a message box; no exception
        /// leaves this method.
        /// </summary>
        internal bool RestoreEnvironment()
        {
            bool success = false;

            try
            {
                // Core environment setup runs before anything reads the settings file, on both
                // branches.
                InitEnvironment.InitCoreEnv();

                // A missing or unresolved file leaves success false, which sends control to the
                // default branch below.
                if (!string.IsNullOrEmpty(this.environmentSettingsFile) && File.Exists(this.environmentSettingsFile))
                {
                    // The data layer is initialised before any value is read, because
                    // ProductInformation.Get below opens the database.
                    DalDBManager.InitDal();

                    // Main section values are assigned straight away. If the check further down
                    // fails, they stay in UserContext and the default branch overwrites only some
                    // of them.
                    UserContext.Instance.ProgramPath = GetPrivateProfileStringDecrypt(SectionMain, KeyProgramPath, this.environmentSettingsFile);
                    UserContext.Instance.RootDataPath = GetPrivateProfileStringDecrypt(SectionMain, KeyRootDataPath, this.environmentSettingsFile);
                    // Enum.Parse throws on an empty or unknown name. That lands in the catch
                    // block, which forces UsedDatabase to Csv and returns false.
                    UserContext.Instance.UsedDatabase = (UsedDatabase)Enum.Parse(typeof(UsedDatabase), GetPrivateProfileStringDecrypt(SectionMain, KeyUsedDatabase, this.environmentSettingsFile));
                    UserContext.Instance.BaseDataPath = GetPrivateProfileStringDecrypt(SectionMain, KeyBaseDataPath, this.environmentSettingsFile);
                    UserContext.Instance.TempDataPath = GetPrivateProfileStringDecrypt(SectionMain, KeyTempDataPath, this.environmentSettingsFile);
                    UserContext.Instance.MainWindowTitle = GetPrivateProfileStringDecrypt(SectionMain, KeyMainWindowTitle, this.environmentSettingsFile);
                    UserContext.Instance.ProductTitle = GetPrivateProfileStringDecrypt(SectionMain, KeyProductTitle, this.environmentSettingsFile);
                    UserContext.Instance.CompanyName = GetPrivateProfileStringDecrypt(SectionMain, KeyCompanyName, this.environmentSettingsFile);
                    UserContext.Instance.ProgramVersion = GetPrivateProfileStringDecrypt(SectionMain, KeyProgramVersion, this.environmentSettingsFile);
                    // bool.Parse accepts "True" or "False" in any letter case; an empty value
                    // throws and ends in the catch block.
                    UserContext.Instance.UnsecureMode = bool.Parse(GetPrivateProfileStringDecrypt(SectionMain, KeyUnsecureMode, this.environmentSettingsFile));

                    // Reads the plain copy written by SaveEnvironment, without decryption.
                    string programPath = Kernel32.GetPrivateProfileString(SectionMain, KeyProgramPathX, this.environmentSettingsFile);

                    // Both decrypted paths must be non-empty and the plain copy must equal the
                    // decrypted path. For example, if decryption yields something other than the
                    // stored plain text, the user, Mandant and log sections are skipped and the
                    // default branch runs.
                    if (!string.IsNullOrEmpty(UserContext.Instance.ProgramPath) && !string.IsNullOrEmpty(UserContext.Instance.RootDataPath) && programPath == UserContext.Instance.ProgramPath)
                    {
                        // int.Parse throws on an empty or non-numeric value, which is handled by
                        // the outer catch.
                        UserContext.Instance.UserId = int.Parse(GetPrivateProfileStringDecrypt(SectionUser, KeyUserId, this.environmentSettingsFile));
                        UserContext.Instance.UserName = GetPrivateProfileStringDecrypt(SectionUser, KeyUserName, this.environmentSettingsFile);
                        UserContext.Instance.UserPassword = GetPrivateProfileStringDecrypt(SectionUser, KeyUserPassword, this.environmentSettingsFile);
                        UserContext.Instance.UserIsAdmin = bool.Parse(GetPrivateProfileStringDecrypt(SectionUser, KeyUserIsAdmin, this.environmentSettingsFile));
                        UserContext.Instance.UserDataPath = GetPrivateProfileStringDecrypt(SectionUser, KeyUserDataPath, this.environmentSettingsFile);

                        UserContext.Instance.CurrentMandatorId = int.Parse(GetPrivateProfileStringDecrypt(SectionMandant, KeyCurrentMandatorId, this.environmentSettingsFile));
                        UserContext.Instance.CurrentMandatorName = GetPrivateProfileStringDecrypt(SectionMandant, KeyCurrentMandatorName, this.environmentSettingsFile);
                        UserContext.Instance.CurrentMandatorNumber = int.Parse(GetPrivateProfileStringDecrypt(SectionMandant, KeyCurrentMandatorNumber, this.environmentSettingsFile));
                        UserContext.Instance.CurrentMandatorPath = GetPrivateProfileStringDecrypt(SectionMandant, KeyCurrentMandatorPath, this.environmentSettingsFile);
                        UserContext.Instance.CurrentMandator4Eyes = bool.Parse(GetPrivateProfileStringDecrypt(SectionMandant, KeyCurrentMandator4Eyes, this.environmentSettingsFile));
                        UserContext.Instance.CurrentMandatorFibuType = int.Parse(GetPrivateProfileStringDecrypt(SectionMandant, KeyCurrentMandatorFibuType, this.environmentSettingsFile));
                        UserContext.Instance.CurrentMandatorCMPassword = GetPrivateProfileStringDecrypt(SectionMandant, KeyCurrentMandatorCMPassword, this.environmentSettingsFile);

                        // The saved log path is split and rebuilt with the suffix. For
                        // "C:\Logs\app.xml": dirName "C:\Logs", logFile "app", ext ".xml",
                        // logFileNew "app_besr.xml".
                        var log = GetPrivateProfileStringDecrypt(SectionLog, KeyLogPathFileName, this.environmentSettingsFile);
                        var dirName = Path.GetDirectoryName(log);
                        var logFile = Path.GetFileNameWithoutExtension(log);
                        var ext = Path.GetExtension(log);
                        var logFileNew = logFile + LogFileNameSuffix + ext;
                        var logSize = int.Parse(GetPrivateProfileStringDecrypt(SectionLog, KeyLogSize, this.environmentSettingsFile));
                        var logDetails = bool.Parse(GetPrivateProfileStringDecrypt(SectionLog, KeyLogDetails, this.environmentSettingsFile));
                        var nbMaxLogFiles = int.Parse(GetPrivateProfileStringDecrypt(SectionLog, KeyNbMaxLogFiles, this.environmentSettingsFile));
                        var nbDaysToKeep = int.Parse(GetPrivateProfileStringDecrypt(SectionLog, KeyNbDaysToKeep, this.environmentSettingsFile));

                        // Creates the log directory if it is missing; an existing directory is
                        // left as it is.
                        Directory.CreateDirectory(dirName);
                        // The new writer replaces the one in UserContext and is registered with
                        // LogManager as a sink before its limits are set.
                        var xmlLogWriter = new ZalroRix.Shared.Core.Log.XmlLogWriter(dirName, logFileNew);
                        UserContext.Instance.XmlLogWriter = xmlLogWriter;
                        LogManager.Instance.AddLogSink(xmlLogWriter.WriteLog);
                        // LogSize and LogDetails set here from the file are overwritten further
                        // down from GlobalSettings. Only NbMaxLogFiles and NbDaysToKeep keep their
                        // file values.
                        UserContext.Instance.XmlLogWriter.LogSize = logSize;
                        UserContext.Instance.XmlLogWriter.LogDetails = logDetails;
                        UserContext.Instance.XmlLogWriter.NbMaxLogFiles = nbMaxLogFiles;
                        UserContext.Instance.XmlLogWriter.NbDaysToKeep = nbDaysToKeep;

                        UserContext.Instance.ValnerelProgramPath = GetPrivateProfileStringDecrypt(SectionValnerel, KeyValnerelProgramPath, this.environmentSettingsFile);
                        UserContext.Instance.ValnerelDataPath = GetPrivateProfileStringDecrypt(SectionValnerel, KeyValnerelDataPath, this.environmentSettingsFile);

                        UserContext.Instance.Language = (UserLanguage)Enum.Parse(typeof(UserLanguage), GetPrivateProfileStringDecrypt(SectionLanguage, KeyLanguage, this.environmentSettingsFile));
                        // The UI culture is applied only after Language is assigned, so it uses
                        // the restored language.
                        UserContext.Instance.SetCurrentThreadUICulture();

                        // The lock manager is set up after the data layer and before product
                        // information is read from the database.
                        DefaultLockEnv.InitLockManager();
                        UserContext.Instance.OnlineTransactionsAllowed = bool.Parse(GetPrivateProfileStringDecrypt(SectionFeature, KeyOnlineTransactionsAllowed, this.environmentSettingsFile));
                        // Product information is opened read-only and decides both the feature set
                        // and demo mode.
                        ProductInformation productInformation = ProductInformation.Get(DbOpenMode.ReadOnly);

                        // Features are set only when product XML exists; otherwise they keep their
                        // current values.
                        if (!string.IsNullOrEmpty(productInformation.ProductXml))
                        {
                            UserContext.Instance.SetFeatures(productInformation.ProductXml);
                        }

                        // Demo mode is on exactly when no license key is stored.
                        UserContext.Instance.DemoMode = string.IsNullOrEmpty(productInformation.LicenseKey);

                        InitGui.ConfigureDefaultColorSettings();
                        // Fetches the CommonApplicationProperties section once and passes it to
                        // each lookup below. The default branch passes null and false instead.
                        Dictionary<string, string> dbSettings = GlobalSettings.GetProfileStringsBySection("CommonApplicationProperties");
                        UserContext.Instance.DrawFocusRectangle = (bool)GlobalSettings.GetProfileBool("CommonApplicationProperties", "DrawFocusArountButtons", Defaults.DefaultDrawFocus, dbSettings, true);
                        UserContext.Instance.HandleEnterKey = (bool)GlobalSettings.GetProfileBool("CommonApplicationProperties", "HandleEnterKey", Defaults.DefaultHandleEnter, dbSettings, true);
                        // These two values replace the ones restored from the file. The log size
                        // comes from a stored index (default 4) mapped by LogSizeIndexToLogSize.
                        UserContext.Instance.XmlLogWriter.LogDetails = (bool)GlobalSettings.GetProfileBoolean("CommonApplicationProperties", KeyLogDetails, Defaults.DefaultOptLogDetails, dbSettings, true);
                        UserContext.Instance.XmlLogWriter.LogSize = UserContext.Instance.LogSizeIndexToLogSize(GlobalSettings.GetProfileInt("CommonApplicationProperties", KeyLogSize, 4, dbSettings, true));

                        success = true;
                    }
                }

                // Also runs when the file exists but the program path check failed.
                if (!success)
                {
                    // Creates a new core environment rather than relying on the partly restored
                    // one.
                    InitEnvironment.CreateCoreEnv();
                    DalDBManager.InitDal();
                    UserContext.Instance.UnsecureMode = false;
                    UserContext.Instance.UserId = 0;
                    // Builds UserDataPath as RootDataPath plus a "Mandant" folder and a trailing
                    // backslash. For example, "D:\Data" gives "D:\Data\Mandant\".
                    UserContext.Instance.UserDataPath = UserContext.Instance.RootDataPath;
                    UserContext.Instance.UserDataPath = Path.Combine(UserContext.Instance.UserDataPath, SectionMandant);
                    UserContext.Instance.UserDataPath = UserContext.Instance.UserDataPath + "\\";
                    // No user and no Mandant are carried over; both ids are reset to 0.
                    UserContext.Instance.CurrentMandatorId = 0;

                    DefaultLockEnv.InitLockManager();

                    // Titles come from product information, not from the settings file.
                    UserContext.Instance.MainWindowTitle = ProductInformation.GetMainWindowTitle();
                    UserContext.Instance.ProductTitle = ProductInformation.GetFullProductTitle();

                    // Log retention defaults to 30 days and 7 files when the global settings hold
                    // no value.
                    UserContext.Instance.XmlLogWriter.NbDaysToKeep = (int)GlobalSettings.GetProfileInt("CommonApplicationProperties", "KeepLastNbDays", 30, null, false);
                    UserContext.Instance.XmlLogWriter.NbMaxLogFiles = (int)GlobalSettings.GetProfileInt("CommonApplicationProperties", "MaxNbLogFiles", 7, null, false);
                    UserContext.Instance.XmlLogWriter.LogDetails = (bool)GlobalSettings.GetProfileBoolean("CommonApplicationProperties", KeyLogDetails, Defaults.DefaultOptLogDetails, null, false);
                    // Same index-to-size mapping as the restore branch, with the same default
                    // index of 4.
                    UserContext.Instance.XmlLogWriter.LogSize = UserContext.Instance.LogSizeIndexToLogSize(GlobalSettings.GetProfileInt("CommonApplicationProperties", KeyLogSize, 4, null, false));
                    UserContext.Instance.DrawFocusRectangle = (bool)GlobalSettings.GetProfileBool("CommonApplicationProperties", "DrawFocusArountButtons", Defaults.DefaultDrawFocus, null, false);
                    UserContext.Instance.HandleEnterKey = (bool)GlobalSettings.GetProfileBool("CommonApplicationProperties", "HandleEnterKey", Defaults.DefaultHandleEnter, null, false);

                    // In the default environment, online transactions start enabled.
                    UserContext.Instance.OnlineTransactionsAllowed = true;
                    ProductInformation productInformation = ProductInformation.Get(DbOpenMode.ReadOnly);

                    if (!string.IsNullOrEmpty(productInformation.ProductXml))
                    {
                        UserContext.Instance.SetFeatures(productInformation.ProductXml);
                    }

                    UserContext.Instance.DemoMode = string.IsNullOrEmpty(productInformation.LicenseKey);

                    InitGui.ConfigureDefaultColorSettings();
                    // The default environment counts as a successful start.
                    success = true;
                }

                // Writes a summary of the resulting settings to the file log, whichever branch
                // ran. It leaves out user, Mandant and password values.
                string sectionName = "Settings";
                string strMsg = string.Format("ProgramPath: \"{0}\"\r\n", UserContext.Instance.ProgramPath);
                strMsg = strMsg + string.Format("RootDataPath: \"{0}\"\r\n", UserContext.Instance.RootDataPath);
                strMsg = strMsg + string.Format("UsedDatabase: \"{0}\"\r\n", UserContext.Instance.UsedDatabase);
                strMsg = strMsg + string.Format("BaseDataPath: \"{0}\"\r\n", UserContext.Instance.BaseDataPath);
                strMsg = strMsg + string.Format("TempDataPath: \"{0}\"\r\n", UserContext.Instance.TempDataPath);
                strMsg = strMsg + string.Format("MainWindowTitle: \"{0}\"\r\n", UserContext.Instance.MainWindowTitle);
                strMsg = strMsg + string.Format("ProductTitle: \"{0}\"\r\n", UserContext.Instance.ProductTitle);
                strMsg = strMsg + string.Format("CompanyName: \"{0}\"\r\n", UserContext.Instance.CompanyName);
                strMsg = strMsg + string.Format("ProgramVersion: \"{0}\"\r\n", UserContext.Instance.ProgramVersion);
                strMsg = strMsg + string.Format("DefaultThemeName: \"{0}\"\r\n", UserContext.Instance.DefaultThemeName);
                strMsg = strMsg + string.Format("UnsecureMode: \"{0}\"\r\n", UserContext.Instance.UnsecureMode);
                strMsg = strMsg + string.Format("UserDataPath: \"{0}\"\r\n", UserContext.Instance.UserDataPath);
                strMsg = strMsg + string.Format("ValnerelProgramPath: \"{0}\"\r\n", UserContext.Instance.ValnerelProgramPath);
                strMsg = strMsg + string.Format("ValnerelDataPath: \"{0}\"\r\n", UserContext.Instance.ValnerelDataPath);
                strMsg = strMsg + string.Format("Language: \"{0}\"\r\n", UserContext.Instance.Language);
                // Reads the log path from UserContext.Instance.XmlLogWriter, so a writer must
                // exist on either branch at this point.
                strMsg = strMsg + string.Format("logFile: \"{0}\"\r\n", UserContext.Instance.XmlLogWriter.Log);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, sectionName, strMsg);
            }
            catch (Exception e)
            {
                // Any failure in parsing, data access or setup lands here. UsedDatabase is forced
                // to Csv and the user sees the exception text in a message box.
                success = false;
                UserContext.Instance.UsedDatabase = UsedDatabase.Csv;
                MessageBox.Show(string.Format(Resource1.InitEnvironmentFailed, e.ToUserText()), Resource1.StartupFailedCaption);
            }

            return success;
        }

        /// <summary>
        /// Returns null, not an empty string, when no data directory is configured. Callers test
        /// for both with IsNullOrEmpty.
        /// </summary>
        private string GetEnvironmentSettingsFile()
        {
            string environmentSettingsFile = null;
            var dataPath = GetDataPath(ShellDynamicData);

            if (!string.IsNullOrEmpty(dataPath))
            {
                environmentSettingsFile = Path.Combine(dataPath, EnvironmentSettingsFile);
            }

            return environmentSettingsFile;
        }

        /// <summary>
        /// Two-step lookup: "PeAbRedirectPath.cci" beside the executable names, under
        /// RedirectPath/PathFile, another file. The requested key is then read from that file's
        /// "e-banking Paths" section. It returns an empty string when the first step yields
        /// nothing.
        /// </summary>
        public static string GetDataPath(string key)
        {
            string pathFile = Path.Combine(Application.StartupPath, "PeAbRedirectPath.cci");
            pathFile = Win32Functions.GetKeyValue("RedirectPath", "PathFile", string.Empty, pathFile);

            if (!string.IsNullOrEmpty(pathFile))
            {
                return Win32Functions.GetKeyValue("e-banking Paths", key, string.Empty, pathFile);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A null or empty read is returned as it is, without calling Cryptor. Missing keys
        /// therefore come back unchanged, and their parse in RestoreEnvironment throws.
        /// </summary>
        private string GetPrivateProfileStringDecrypt(string section, string keyName, string fileName)
        {
            string encryptedKeyValue = Kernel32.GetPrivateProfileString(section, keyName, fileName);
            string decryptedKeyValue = encryptedKeyValue;

            if (!string.IsNullOrEmpty(encryptedKeyValue))
            {
                decryptedKeyValue = Cryptor.DecryptString(encryptedKeyValue);
            }

            return decryptedKeyValue;
        }

        /// <summary>
        /// A null or empty value is written as an empty string rather than encrypted, which matches
        /// the empty-check on read. The wrapper's result is returned, and SaveEnvironment does not
        /// inspect it.
        /// </summary>
        private bool WritePrivateProfileStringEncrypt(string section, string keyName, string keyValue, string fileName)
        {
            string encryptedKeyValue = string.Empty;

            if (!string.IsNullOrEmpty(keyValue))
            {
                encryptedKeyValue = Cryptor.EncryptString(keyValue);
            }

            return Kernel32.WritePrivateProfileString(section, keyName, encryptedKeyValue, fileName);
        }
    }
}
