using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Diagnostics;
using System.Configuration;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Drawing;

using SELLAZA.CoreLib;
using ZalroRix.Shared.Core;

using ZalroRix.Shared.Core.Log;


namespace ZalroRix.Shared.Core.Init
{
  /// <summary>
  /// Caches startup information.
  /// </summary>
  public static class InitEnvironment
  {
    #region Public methods

    /// <summary>
    /// Init root settings of Shared Core Environment.
    /// Load values from appSettings of EXE config file and then from core.config.
    /// </summary>
    public static void InitCoreEnv()
    {
      // A null result is allowed here; every lookup below then falls back to the EXE config, the
      // product resource or a default.
      Configuration coreConfig = GetCoreConfig();
      LoadRootSettings(coreConfig);
    }

    /// <summary>
    /// Create application environment.
    /// Convert data dir settings to Platform specific local dirs.
    /// Creates dirs when necessary.
    /// </summary>
    public static void CreateCoreEnv()
    {
      // 1st: determine data dirs
      string mandantDataRoot;
      // Each root is read from the EXE appSettings only; core.config is not consulted for these
      // keys.
      if (ConfigurationManager.AppSettings["MandantDataRoot"] != null)
        mandantDataRoot = ConfigurationManager.AppSettings["MandantDataRoot"];
      else
        mandantDataRoot = UserContext.Instance.RootDataPath;

      string userDataRoot;
      if (ConfigurationManager.AppSettings["BaseDataRoot"] != null)
        userDataRoot = ConfigurationManager.AppSettings["BaseDataRoot"];
      else
        userDataRoot = UserContext.Instance.RootDataPath;

      // A null temp root makes the temp folder fall back to a product-specific folder under the
      // system temp path.
      string tempDataRoot;
      if (ConfigurationManager.AppSettings["TempDataRoot"] != null)
        tempDataRoot = ConfigurationManager.AppSettings["TempDataRoot"];
      else
        tempDataRoot = null;

      string printerTemplatesRoot;
      if (ConfigurationManager.AppSettings["PrinterTemplatesRoot"] != null)
        printerTemplatesRoot = ConfigurationManager.AppSettings["PrinterTemplatesRoot"];
      else
        printerTemplatesRoot = UserContext.Instance.ProgramPath;

      string printerWorkTemplatesRoot;
      if (ConfigurationManager.AppSettings["PrinterWorkTemplatesRoot"] != null)
        printerWorkTemplatesRoot = ConfigurationManager.AppSettings["PrinterWorkTemplatesRoot"];
      else
        printerWorkTemplatesRoot = UserContext.Instance.RootDataPath;

      // 2nd: create local data dirs
      string rootDataPath = UserContext.Instance.RootDataPath;
      // Folder creation and the access grant run only when the root is new, so an existing root
      // keeps whatever rights it already has.
      if (!Directory.Exists(rootDataPath))
      {
        try
        {
          Directory.CreateDirectory(rootDataPath);
        }
        catch (Exception createDirectoryException)
        {
          throw new IOException(String.Format(Strings.CreateDataRootFailed, rootDataPath), createDirectoryException);
        }

        // A failed rights grant is only logged; startup goes on, and other users may then be
        // unable to use the folder.
        try
        {
          string commondocumentspath = Win32Functions.GetCommonDocumentsPath();

          // The grant applies only under the common documents folder, compared case-insensitively,
          // because that location is shared by all users of the machine.
          if (!String.IsNullOrEmpty(commondocumentspath) &&
              rootDataPath.StartsWith(commondocumentspath, true, null))
          {
            // implies creation of new directory
            // grant permission to all limited users for Rootdatapath
            // => all users have access to datafiles
            IdentityReference usersGroup = new SecurityIdentifier(
              WellKnownSidType.BuiltinUsersSid, null).Translate(typeof(NTAccount));
            Utilities.AddDirectoryAccessRights(
              FileSystemRights.ReadData |
              FileSystemRights.WriteData |
              FileSystemRights.AppendData |
              FileSystemRights.ReadExtendedAttributes |
              FileSystemRights.WriteExtendedAttributes |
              FileSystemRights.ExecuteFile |
              FileSystemRights.DeleteSubdirectoriesAndFiles |
              FileSystemRights.ReadAttributes |
              FileSystemRights.WriteAttributes |
              FileSystemRights.Delete |
              FileSystemRights.ReadPermissions,
              usersGroup, rootDataPath);
          }
        }
        catch (Exception ausnahme)
        {
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "Could not set access-rights for limited users on: " + rootDataPath, ausnahme);
        }
      }

      // This probe runs on every start, even when the folder already exists, so a read-only or
      // unreachable data root stops startup with a clear message.
      try
      {
        string randomFile = Path.Combine(rootDataPath, Path.GetRandomFileName());
        using (FileStream fs = File.Open(randomFile, FileMode.OpenOrCreate, FileAccess.ReadWrite)) { }
        File.Delete(randomFile);

        // Listing with a pattern checks that the folder can be enumerated; the result itself is
        // unused.
        Directory.GetFiles(rootDataPath, "test");
      }
      catch (Exception readWriteException)
      {
        throw new IOException(String.Format(Strings.DataDirReadWriteFailed, rootDataPath), readWriteException);
      }

      // create dirs
      UserContext.Instance.UserDataPath =
          PreparePath(mandantDataRoot, "Mandant", true);
      // A configured temp root is used exactly as given, with no company or app subfolder and no
      // trailing backslash.
      UserContext.Instance.TempDataPath =
        (!string.IsNullOrEmpty(tempDataRoot))
          ? tempDataRoot
          : PreparePath(Path.GetTempPath(), "Paymentstudio" + UserContext.Instance.ProductId, false);

      // The temp folder has to be created here because PreparePath creates only user-data folders.
      Directory.CreateDirectory(UserContext.Instance.TempDataPath);

      UserContext.Instance.BaseDataPath = PreparePath(userDataRoot, "Base", true);
      UserContext.Instance.PrinterTemplatesPath =
          PreparePath(printerTemplatesRoot, "PrinterTemplates", false);
      UserContext.Instance.PrinterWorkTemplatesPath =
          PreparePath(printerWorkTemplatesRoot, "PrinterWorkTemplates", true);

      // Settings are loaded from the root data folder, so this must come after the root is
      // checked; later profile reads use this object.
      UserContext.Instance.XmlConfig = new Xmlconfig(Path.Combine(UserContext.Instance.RootDataPath, "CCSettings.xml"), true);
      UserContext.Instance.XmlConfig.CommitOnUnload = false;

      UserContext.Instance.ExportPath = Path.Combine(UserContext.Instance.RootDataPath, "Export");

      Directory.CreateDirectory(UserContext.Instance.ExportPath);

      // -1 means "not set". A stored language overrides DefaultLanguage from config, and an
      // undefined number is ignored.
      int languageSetting = Utilities.GetProfileInt("Options", "Language", -1, UserContext.Instance.XmlConfig);

      if (languageSetting != -1)
      {
        if (Enum.IsDefined(typeof(Constants.UserLanguage), languageSetting))
        {
          UserContext.Instance.Language = (Constants.UserLanguage)Enum.ToObject(typeof(Constants.UserLanguage), languageSetting);
          UserContext.Instance.SetCurrentThreadUICulture();
        }
      }

      // write log
      string supportDir = Path.Combine(UserContext.Instance.RootDataPath, "Support");

      Directory.CreateDirectory(supportDir);

      // The log sink is attached only here, so log messages written earlier in startup do not
      // reach the support folder.
      XmlLogWriter logWriter = new XmlLogWriter(supportDir);
      UserContext.Instance.XmlLogWriter = logWriter;

      // Debug logging is on only when the value is exactly 1.
      bool isDebug = (Utilities.GetProfileInt("Debug", "Log", 0, UserContext.Instance.XmlConfig) == 1);
      LogManager.Instance.LogDebug = isDebug;
      LogManager.Instance.AddLogSink(new LogManager.WriteLog(logWriter.WriteLog));

      UserContext.Instance.ValnerelProgramPath = Path.Combine(UserContext.Instance.ProgramPath, "VALNEREL");

      // The old contract folder lived under the base data path; the new one lives under the
      // mandant data path.
      string oldValnerelDataPath = Path.Combine(UserContext.Instance.BaseDataPath, "VALNEREL");

      UserContext.Instance.ValnerelDataPath = Path.Combine(UserContext.Instance.UserDataPath, "VALNEREL");
      // Migration must come before CreateDirectory; otherwise the target would already exist and
      // the move would be skipped.
      MigrateContractData(oldValnerelDataPath, UserContext.Instance.ValnerelDataPath);
      Directory.CreateDirectory(UserContext.Instance.ValnerelDataPath);

      LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, string.Format("ValnerelProgramPath: {0}", UserContext.Instance.ValnerelProgramPath));
      LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, string.Format("ValnerelDataPath: {0}", UserContext.Instance.ValnerelDataPath));
    }

    /// <summary>
    /// Moves Contract Data folder from old to current location if the currant one does not yet exist and the
    /// old one is available
    /// </summary>
    /// <param name="oldValnerelDataPath">the old valnerel data path</param>
    /// <param name="currentValnerelDataPath">the current valnerel data path</param>
    private static void MigrateContractData(string oldValnerelDataPath, string currentValnerelDataPath)
    {
      // Migration happens only once: when the new folder is missing and the old one exists.
      // Merging into an existing folder is never attempted.
      if (!Directory.Exists(currentValnerelDataPath) && Directory.Exists(oldValnerelDataPath))
      {
        try
        {
          Directory.Move(oldValnerelDataPath, currentValnerelDataPath);
        }
        catch (Exception e)
        {
          // A failed move is logged with both paths and startup continues, leaving an empty new
          // folder to be created.
          e.AddData("OldValnerelDataPath", oldValnerelDataPath);
          e.AddData("CurrentValnerelDataPath", currentValnerelDataPath);

          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.User, "MigrateContractData failed", e);
        }
      }
    }

    /// <summary>
    /// Determines the Path ready for use with UNC-Paths and
    /// Drive-Letter. Adds trailing slashes.
    /// Also adds subdir for subdirectory.
    /// Also can be granted, that only one user for each user-profil.
    /// </summary>
    /// <param name="configPathValue">Value for the Path: Drive letter with Slash
    /// or UNC path.</param>
    /// <param name="subdir">Name of the added subdir.</param>
    /// <param name="isUserDataDir">Grants the "user" credentials.</param>
    /// <returns>The new generated path.</returns>
    static string PreparePath(string configPathValue, string subdir, bool isUserDataDir)
    {
      string strPath;      // return value

      // This needs at least 2 characters, or Substring throws. "C:...", "\\server..." or "/..." (outside
      // Windows) counts as absolute. Anything else, including "\dir", is treated as relative.
      if (configPathValue.StartsWith(@"\\") || configPathValue.Substring(1, 1) == ":" || configPathValue.StartsWith("/"))
      {
        // UNC incl. drive-letter
        strPath = configPathValue;
      }
      else
      { // is dir relativ to programpath or to U3_APP_DATA_PATH
        string u3AppDataPath = Environment.GetEnvironmentVariable("U3_APP_DATA_PATH");
        if (!String.IsNullOrEmpty(u3AppDataPath))
        {
          strPath = Path.Combine(u3AppDataPath, configPathValue);
        }
        else
        {
          strPath = Path.Combine(UserContext.Instance.ProgramPath, configPathValue);
        }

        // The company and app subfolders are added only to relative paths; absolute configured
        // paths are used as given. Example: "Data" becomes
        // "<ProgramPath>\Data\<Company>\<App>\Mandant\".
        if (isUserDataDir)
        { // data-folder must be individual for company and app
          strPath = Path.Combine(strPath, UserContext.Instance.CompanyName);
          if (UserContext.Instance.AppName.Length > 0)
          {
            strPath = Path.Combine(strPath, UserContext.Instance.AppName);
          }
        }
      }
      // Subdir for user or dir-mode
      strPath = Path.Combine(strPath, subdir);
      // Folders that are not user data, such as printer templates, are expected to exist already
      // and are never created.
      if (isUserDataDir)
      { // Logon-User creates Directory, if not existing 
        Directory.CreateDirectory(strPath);
      } // else program-directory

      strPath = AddTrailingBackslash(strPath);

      return strPath;
    }

    static string AddTrailingBackslash(string strPath)
    {
      if (!strPath.EndsWith(@"\"))
        strPath += @"\";

      return strPath;
    }

    #endregion Public methods

    #region Core config methods

    private static Configuration GetCoreConfig()
    {
      Configuration coreConfig = null;
      // core.config is looked up next to this library's assembly, not next to the EXE.
      string coreConfigPath = Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "core.config");
      try
      {
        coreConfig = ConfigurationManager.OpenMappedExeConfiguration(
          new ExeConfigurationFileMap { ExeConfigFilename = coreConfigPath }, ConfigurationUserLevel.None);
      }
      catch (Exception exc)
      {
        // Just log, since app may still work without core.config
        if (File.Exists(coreConfigPath))
          Trace.Write("Failed to load core.config: " + exc);
      }
      return coreConfig;
    }

    /// <summary>
    /// Get features that are marked as available for demo purposes.
    /// The list is read from the product specific resource.
    /// </summary>
    /// <returns>String containing feature-name between single quotes, separated by comma. e.g.' eBicsOrders','Welletro','external_Lib'</returns>
    public static string GetDemoFeatures()
    {
      long productCode = UserContext.Instance.ProductId;
      return (string)GetProductObject("demoFeatures", productCode, true);
    }
    public static string GetDemoFeatures(long demoProductCode)
    {
      return (string)GetProductObject("demoFeatures", demoProductCode, true);
    }

    /// <summary>
    /// Returns config value specified by given key. 
    /// First appSettings of the application config file are used.
    /// Second appSettings of coreConfig are used to read a key not found yet.
    /// Third, if a product code is given, the product specific resource (embedded resource P<Code>.resx,
    /// falling back to P1.resx) is used to read a key not found yet.
    /// Finally default value overwrites missing config values
    /// </summary>
    /// <param name="coreConfig">the Configuration object of core.config</param>
    /// <param name="configKey">the key in appSetings of the configuration object</param>
    /// <param name="defaultValue">if specified, is used if configKey is not present in the configuration object</param>
    /// <param name="productCode">the product code used for the product specific resource or null</param>
    /// <returns>the value for the given configKey</returns>
    private static string GetConfigValue(Configuration coreConfig, string configKey, string defaultValue, long? productCode)
    {
      // first: Application Settings from config (DB.Config||Exe.Config) takes precedence
      string value = ConfigurationManager.AppSettings[configKey];

      // Lookup order: EXE appSettings, then core.config, then the product resource, then the
      // default. A key set to an empty string counts as found and stops the search.
      if (value == null && coreConfig != null)
      {
        //second: evaluate 'global/library' core.Config-appSettings
        KeyValueConfigurationElement resSetting = coreConfig.AppSettings.Settings[configKey];    //search for generic setting    
        value = resSetting != null ? resSetting.Value : null;
      }
      //if value not found yet then try productspecific-resource
      if (value == null && productCode != null)
      {
        // The product resource falls back to P1, so a key defined only there applies to every
        // product.
        value = (string)GetProductObject(configKey, (long)productCode, true);
      }
      if (value == null)
      { //Default value = application default
        return defaultValue;
      }
      return value;
    }

    /// <summary>
    /// Reloads the product specific configuration.
    /// </summary>
    public static void ReloadProductConfig()
    {
      Configuration coreConfig = GetCoreConfig();
      LoadProductConfig(coreConfig, UserContext.Instance.ProductId);
    }

    private static void LoadRootSettings(Configuration coreConfig)
    {
      // By default set UserContext's properties for SELLAZAPaypass edition stand-alone
      Assembly executingAssembly = System.Reflection.Assembly.GetEntryAssembly();
      UserContext.Instance.ProgramVersion = (executingAssembly == null) ? "not available" : executingAssembly.GetName().Version.ToString();
      // Fallback names are set only when core.config is absent. Config keys can still override
      // them on the next lines.
      if (coreConfig == null || !coreConfig.HasFile)
      {
        UserContext.Instance.CompanyName = "Melbetra";
        UserContext.Instance.AppName = "SELLAZA.PayMaker";
      }

      UserContext.Instance.CompanyName = GetConfigValue(coreConfig, "Company", UserContext.Instance.CompanyName, null);
      UserContext.Instance.AppName = GetConfigValue(coreConfig, "AppName", UserContext.Instance.AppName, null);

      string productCodeStr = GetConfigValue(coreConfig, "ProductCode", null, null);
      long productCode;
      // A product code that is missing or not numeric leaves the current ProductId unchanged.
      if (productCodeStr != null && Int64.TryParse(productCodeStr, out productCode))
      {
        UserContext.Instance.ProductId = productCode;
      }
      productCode = UserContext.Instance.ProductId;

      // This must run after CompanyName and AppName are set, because both become part of the root
      // data path.
      SetRootDataDir(coreConfig);         // Rootdir Data: core-config/appconfig or defaultvalue via ProductCode
      SetLanguage(coreConfig);            // "Should" be dynamic depending on current logged in user

      // License, product and database settings all use the final productCode, so they must follow
      // its resolution.
      LoadMultiUserLicense(coreConfig, productCode);

      LoadProductConfig(coreConfig, productCode);
      LoadSqlServerConfig(coreConfig, productCode);

      UserContext.Instance.SetFeatures(null);
    }

    private static void LoadMultiUserLicense(Configuration coreConfig, long productId)
    {
      string configKey = GetConfigValue(coreConfig, "MultiUserLicenseInfo", null, productId);
      // ReadLicenseInfo shows an error box and returns null on bad data; startup then continues
      // without a multi-user license.
      MultiUserLicenseInfo licenseInfo = MultiUserLicenseInfo.ReadLicenseInfo(configKey);

      if (licenseInfo != null && !String.IsNullOrEmpty(licenseInfo.LicenseKey))
      {
        UserContext.Instance.MultiUserLicense = licenseInfo;

        // Remark: UserContext.Instance.LicenseCheckEnabled determines if user function DisableLicenseCheck (idu) is enabled by properties.settings-config
        // Deactivate LicenseCheck and ShowsLicenseInfo if a valid multiuser-LicenseInfo is specified.
        UserContext.Instance.LicenseCheckEnabled = false;
        UserContext.Instance.ShowLicenseInfo = false;
      }
    }

    /// <summary>
    /// This is also called by ReloadProductConfig. Each setting falls back to its current
    /// UserContext value, so only keys that are found change anything.
    /// </summary>
    private static void LoadProductConfig(Configuration coreConfig, long productId)
    {
      Icon prodIcon = (Icon)GetProductObject("app", productId, true);
      UserContext.Instance.ProgramIcon = prodIcon;

      string prodDefaultTheme = (string)GetProductObject("defaultTheme", productId, true);
      if (!string.IsNullOrEmpty(prodDefaultTheme))
      {
        UserContext.Instance.DefaultThemeName = prodDefaultTheme;
      }
      else
      {
        UserContext.Instance.DefaultThemeName = string.Empty;
      }

      // Boolean.Parse inside GetProductResource throws on a resource value that is not a valid
      // boolean.
      bool? prodFlag = GetProductResource(ProductBool.DefaultIso20022);
      Defaults.DefaultIso20022Option = prodFlag != null ? (bool)prodFlag : false;

      prodFlag = GetProductResource(ProductBool.DefaultShowEntryMaskWIR);
      Defaults.DefaultShowWirPaymentTools = prodFlag != null ? (bool)prodFlag : true;

      prodFlag = GetProductResource(ProductBool.DefaultDisableHouseHold);
      Defaults.DefaultDisableHOUSEHoldTools = prodFlag != null ? (bool)prodFlag : false;

      UserContext.Instance.DefaultLicenseKey = GetConfigValue(coreConfig, "DefaultLicenseKey", UserContext.Instance.DefaultLicenseKey, productId);
      UserContext.Instance.DefaultNavigationButton = GetConfigValue(coreConfig, "DefaultNavigationButton", UserContext.Instance.DefaultNavigationButton, productId);
      UserContext.Instance.PreviousEditionName = GetConfigValue(coreConfig, "PreviousEditionName", UserContext.Instance.PreviousEditionName, productId);

      // The default is the inverse of the current state, so an absent key keeps that state, and a
      // value that does not parse is ignored.
      string disableOnlineUpdate = GetConfigValue(coreConfig, "DisableOnlineUpdate", Convert.ToString(!UserContext.Instance.OnlineUpdateEnabled), productId);
      bool isDisableOnlineUpdate;
      if (disableOnlineUpdate != null && bool.TryParse(disableOnlineUpdate, out isDisableOnlineUpdate))
        UserContext.Instance.OnlineUpdateEnabled = !isDisableOnlineUpdate;

      string disableExtCertificateCheck = GetConfigValue(coreConfig, "DisableExternalCertificateCheck", Convert.ToString(!UserContext.Instance.ExternalCertificateCheckEnabled), productId);
      bool diableExternalCertificateCheck;
      if (disableExtCertificateCheck != null && bool.TryParse(disableExtCertificateCheck, out diableExternalCertificateCheck))
        UserContext.Instance.ExternalCertificateCheckEnabled = !diableExternalCertificateCheck;
    }

    private static void LoadSqlServerConfig(Configuration coreConfig, long productId)
    {
      string serverName = GetConfigValue(coreConfig, "ServerName", null, productId);

      // By default create empty dbConfig (empty serverName) => Lite-Mode enabled (no DB-Setup)
      if (!String.IsNullOrEmpty(serverName))
      {
        UserContext.SQLServerConfig dbConfig = new UserContext.SQLServerConfig();
        dbConfig.ServerName = serverName;

        // Read every property/key or fallback to default (null)
        string integratedSecurity = GetConfigValue(coreConfig, "IntegratedSecurity", null, productId);
        string userId = GetConfigValue(coreConfig, "UserID", null, productId);
        string password = GetConfigValue(coreConfig, "Password", null, productId);

        // Write back every single property, some may be empty but not null causing in problems
        bool isIntegratedSecurity;
        // IntegratedSecurity is set only when it parses as a boolean; otherwise the
        // SQLServerConfig default applies.
        if (integratedSecurity != null && bool.TryParse(integratedSecurity, out isIntegratedSecurity))
          dbConfig.IntegratedSecurity = isIntegratedSecurity;
        dbConfig.UserID = userId;
        dbConfig.Password = password;

        // Read all schema-names from config and write back if specified
        string dbName;
        dbName = GetConfigValue(coreConfig, "PmWelletroName", null, productId);
        // Database names are replaced only by non-empty values, so the SQLServerConfig defaults
        // stay otherwise.
        if (!String.IsNullOrEmpty(dbName))
          dbConfig.PmWelletroName = dbName;

        dbName = GetConfigValue(coreConfig, "PmUserDataDefaultName", null, productId);
        if (!String.IsNullOrEmpty(dbName))
          dbConfig.PmUserDataName = dbName;

        dbName = GetConfigValue(coreConfig, "PmSharedName", null, productId);
        if (!String.IsNullOrEmpty(dbName))
          dbConfig.PmSharedName = dbName;

        dbName = GetConfigValue(coreConfig, "PmConfigurationName", null, productId);
        if (!String.IsNullOrEmpty(dbName))
          dbConfig.PmConfigurationName = dbName;

        dbName = GetConfigValue(coreConfig, "PmMandatorName", null, productId);
        if (!String.IsNullOrEmpty(dbName))
          dbConfig.PmMandatorName = dbName;

        UserContext.Instance.DBServerConfig = dbConfig;
      }
    }

    private static void SetLanguage(Configuration coreConfig)
    {
      // Set the value from EXE config or core.config
      string configLanguage = GetConfigValue(coreConfig, "DefaultLanguage", null, null);

      // German is set first, so a missing or undefined language number still leaves a valid
      // language.
      UserContext.Instance.Language = Constants.UserLanguage.German;   // default, in case of error

      int sprachNr;
      if (configLanguage != null && Int32.TryParse(configLanguage, out sprachNr)
        && Enum.IsDefined(typeof(Constants.UserLanguage), sprachNr)
        )
      {
        UserContext.Instance.Language = (Constants.UserLanguage)Enum.ToObject(typeof(Constants.UserLanguage), sprachNr);
      }
      UserContext.Instance.SetCurrentThreadUICulture();
    }

    private static void SetRootDataDir(Configuration coreConfig)
    {
      UserContext.Instance.ProgramPath = Application.StartupPath;
      if (!UserContext.Instance.ProgramPath.EndsWith(@"\", StringComparison.Ordinal))
        UserContext.Instance.ProgramPath += @"\";

      string localDefault = GetDefaultDataRoot();                 // default data dir according to platform
      string u3AppDataPath = Environment.GetEnvironmentVariable("U3_APP_DATA_PATH"); // Data-Path on U3-Device ( same path as appdir )
      // Check own configuration on local path, fall back to default local data dir
      string dataDir = GetConfigValue(coreConfig, "DataRoot", localDefault, null);
      // An empty DataRoot found in config stops the lookup chain, so it is replaced with the
      // platform default here.
      if (string.IsNullOrEmpty(dataDir))
      {
        dataDir = localDefault;
      }
      bool isRooted;
      // throws an exception if dataDir contains invalid path charachters
      try
      {
        // A rooted path such as "\dir" without a drive is also treated as absolute here.
        isRooted = Path.IsPathRooted(dataDir);
      }
      catch (ArgumentException ae)
      {
        throw new ArgumentException(string.Format(Strings.InitEnvironmentInvalidDataRoot, dataDir), ae);
      }

      // Determine if dataDir is already absolute path with drive letter or UNC-Path
      if (isRooted && dataDir != null)
      {
        UserContext.Instance.RootDataPath = dataDir;
      }
      else
      {
        // relative path - use u3 if available
        string targetPath = (!String.IsNullOrEmpty(u3AppDataPath)) ? u3AppDataPath : UserContext.Instance.ProgramPath;

        // get the differencepath
        UserContext.Instance.RootDataPath = Path.Combine(targetPath, dataDir);

      }
      try
      {
        // expand placeholders
        UserContext.Instance.RootDataPath = Path.GetFullPath(UserContext.Instance.RootDataPath);
      }
      catch (Exception e)
      {
        throw new ArgumentException(String.Format(Strings.InitEnvironmentAccessDataRootFailed, e.Message, dataDir), e);
      }

      // Company and app subfolders are added after GetFullPath, so the result is always
      // "<root>\<Company>\<App>".
      if (UserContext.Instance.CompanyName.Length > 0)
      {
        UserContext.Instance.RootDataPath = Path.Combine(
          UserContext.Instance.RootDataPath, UserContext.Instance.CompanyName);
      }

      if (UserContext.Instance.AppName.Length > 0)
      {
        UserContext.Instance.RootDataPath = Path.Combine(
           UserContext.Instance.RootDataPath, UserContext.Instance.AppName);
      }

    }

    private static string GetDefaultDataRoot()
    {
      return Win32Functions.GetCommonDocumentsPath();
    }

    public static string GetDefaultCompanyDir()
    {
      return Path.Combine(GetDefaultDataRoot(), "Melbetra");
    }


    // ProductImages
    private static readonly Dictionary<ProductImage, string> ProductImageMap = new Dictionary<ProductImage, string>()
    { 
      {ProductImage.DefaultLogo, "defaultLogo"}, 
      {ProductImage.SplashBackground, "splashBackground"},
      {ProductImage.NavigationBackground, "navBackground"}
    };

    // ProductStrings
    private static readonly Dictionary<ProductString, string> ProductStringMap = new Dictionary<ProductString, string>()
    { 
      {ProductString.DefaultHelpTopicID, "defaultHelpTopicID"}, 
      {ProductString.DifferentEditionsMessageLink, "DifferentEditionsMessageLink"},
      {ProductString.RestrictDataImport, "restrictDataImport"}
    };

    // ProductBools
    private static readonly Dictionary<ProductBool, string> ProductBoolMap = new Dictionary<ProductBool, string>()
    { 
      {ProductBool.DefaultShowEntryMaskWIR, "ShowEntryMaskWIR"}, 
      {ProductBool.DefaultDisableHouseHold, "DisableHouseHold"},
      {ProductBool.DefaultIso20022, "DefaultValueIso20022"}
    };

    public static Image GetProductResource(ProductImage imageName)
    {
      // An enum value missing from the map throws KeyNotFoundException. A null or wrong-typed
      // resource makes the cast fail or return null.
      return (Image)(GetProductObject(ProductImageMap[imageName], UserContext.Instance.ProductId, true));
    }

    public static bool? GetProductResource(ProductBool stringName)
    {
      string value = (string)GetProductObject(ProductBoolMap[stringName], UserContext.Instance.ProductId, true);
      if (value != null)
      {
        return Boolean.Parse(value);
      }
      return null;
    }

    public static string GetProductResource(ProductString stringName)
    {
      return (string)GetProductObject(ProductStringMap[stringName], UserContext.Instance.ProductId, true);
    }

    /// <summary>
    /// Gets an array of restrictions for a specific product edition. This method is meant to be replaced 
    /// with a generic capability determination mechanism. 
    /// Currently implemented for basic data import in Paymaker EN (3011) and PayPaper EN (3021).
    /// </summary>
    /// <remarks>
    /// An example for a restricted set is 3011,3012,3021,3022.
    /// </remarks>
    /// <remarks>
    /// The imported product can not be the current product itself.
    /// </remarks>
    /// <returns>array of quite compatible ProductCodes or <c>null</c> if no restrictions</returns>
    public static long[] GetDataImportRestrictions()
    {
      long[] restrictions = null;

      string restrictionsStr = InitEnvironment.GetProductResource(ProductString.RestrictDataImport);

      if (restrictionsStr != null)
      {
        // Example: "3011,3021" becomes [3011, 3021]. An empty string, or a blank or non-numeric
        // entry, makes Int64.Parse throw.
        string[] restrictionsStrArray = restrictionsStr.Split(new char[]{','});
        restrictions = new long[restrictionsStrArray.Length];
        for (int i = 0; i < restrictions.Length; i++ )
        {
          restrictions[i] = Int64.Parse(restrictionsStrArray[i]);
        }
      }
      return restrictions;
    }

    /// <summary>
    /// Gets the icon that is used for the specified product. 
    /// </summary>
    /// <param name="productId">The product ID.</param>
    /// <param name="useDefault">if set to <c>true</c> [the default icon is used].</param>
    /// <returns>the icon used for the specified product</returns>
    public static Icon GetProductIcon(long productId, bool useDefault)
    {
      return (Icon)GetProductObject("app", productId, useDefault);
    }

    /// <summary>
    /// A missing product resource is silent. The P1 fallback is not wrapped in a try, so an error
    /// there reaches the caller. With useDefault false, the result can be null.
    /// </summary>
    private static object GetProductObject(string resourceName, long productId, bool useDefault)
    {
      System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
      object value = null;
      try
      {
        // add product id suffix for accessing of embedded resource P<ProductID>.resx
        string manifestResourceName = "ZalroRix.Shared.Core.Init.Resources.P" + productId;
        
        // Instance of ResourceManager for connecting to embedded resource
        ResourceManager productResource = new ResourceManager(manifestResourceName, assembly);

        value = productResource.GetObject(resourceName);
      }
      catch (MissingManifestResourceException) { /* resource does not exist for this product */ }
      catch (Exception e)
      {
        Trace.WriteLine("Failed to load Resource for ProductCode:" + productId + " Cause:" + e);
      }

      // if not found - use default P1.resx
      if (value == null && useDefault)
      {
        string manifestResourceName = "ZalroRix.Shared.Core.Init.Resources.P1";

        ResourceManager productResource = new ResourceManager(manifestResourceName, assembly);

        value = productResource.GetObject(resourceName);
      }
      return value;
    }

    #endregion Core config methods

    /// <summary>
    /// Each call reopens core.config instead of using the copy loaded at startup.
    /// </summary>
    public static string GetStage()
    {
      return GetConfigValue(GetCoreConfig(), "StageState", null, UserContext.Instance.ProductId);
    }

    public static string GetLicenseServer()
    {
      return GetConfigValue(GetCoreConfig(), "LicenseServer", null, UserContext.Instance.ProductId);
    }

    public enum ProductImage
    {
      DefaultLogo,
      SplashBackground,
      NavigationBackground,
      // The names the components use: their logos, the splash screen and the navigation picture.
      AboutPicture = DefaultLogo, LogoConfig = DefaultLogo, ZalroRixStartImage = DefaultLogo,
      Image48x38 = DefaultLogo, Header40x40PictureSecondaryCC = DefaultLogo, ItBusinessMenu = DefaultLogo,
      ConfigAccounts = DefaultLogo, splashScreen = SplashBackground, TreeNavigationImage = NavigationBackground,
    }
    public enum ProductString
    {
      DefaultHelpTopicID,
      DifferentEditionsMessageLink,
      RestrictDataImport,
      // The link DlgMigratePayMaker32EditionInfo opens about the editions:
      ProductShopUrl = DifferentEditionsMessageLink,
    }
    public enum ProductBool
    {
      DefaultShowEntryMaskWIR,
      DefaultDisableHouseHold,
      DefaultIso20022
    }



  }
}
