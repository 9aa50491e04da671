/*
 * Keeps one shared set of application state for the whole process: the product and version, the
 * folders in use, the signed-in user and the selected mandator, licence and update switches,
 * database settings and the enabled features. Most members are plain fields behind get/set, and a
 * few paths are built by joining strings onto a base folder. Changing the mandator id or the user
 * id takes a shared lock and passes both ids to a callback that callers register. Registering that
 * callback replays the current ids to it straight away. Feature questions go to a private
 * FeatureList that SetFeatures fills, and DetectProductFeatureDifference compares the demo feature
 * sets of two products.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.Log;
using WelleTro.SELLAZAUpdate.Shared;
using WelleTro.SELLAZAUpdate.Windows.Framework.Common;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Sealed, with a private constructor, so the static field below holds the only instance there
    /// can be.
    /// </summary>
    public sealed class UserContext
    {
        /// <summary>
        /// Created by the static initializer, so the constructor, and with it the EventCenter
        /// subscription, runs before any code first uses the Instance property.
        /// </summary>
        static readonly UserContext CtxInstance = new UserContext();

        public const int ProductCodeDocumentsManager = 16;

        private UserContext()
        {
            // Nothing in this class removes this handler, so it stays attached for as long as the
            // singleton lives.
            EventCenter.LanguageChanged += LanguageChanged;

            // These four licence, info and update switches start enabled, while every other bool
            // field starts false.
            LicenseCheckEnabled = true;
            ShowLicenseInfo = true;
            OnlineUpdateEnabled = true;
            ExternalCertificateCheckEnabled = true;
            // Starts as an empty string so that readers get "" rather than null before anything
            // sets the path.
            CurrentAddressServiceAccessDatabasePath = string.Empty;
        }

        public static UserContext Instance
        {
            get
            {
                return CtxInstance;
            }
        }

        public bool TerminateApplication
        {
            get { return terminateApplication; }
            set { terminateApplication = value; }
        }

        public string MainWindowTitle
        {
            get { return mainWindowTitle; }
            set { mainWindowTitle = value; }
        }

        public Form MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }

        public string ProductTitle
        {
            get { return productTitle; }
            set { productTitle = value; }
        }

        public long ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        /// <summary>
        /// True only when ProductId equals one of the four listed product constants, and false for
        /// every other id, including the default PAYMENTS_MANAGER id.
        /// </summary>
        public bool Is3PCProduct
        {
            get
            {
                return (ProductId == (long)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Products.CHANNEL_360
                       || ProductId == (long)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Products.CHANNEL_360_CHAMBERS
                       || ProductId == (long)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Products.CHANNEL_360_ASS
                       || ProductId == (long)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Products.CHANNEL_360_CHAMBERS_ASS);
            }
        }

        public UsedDatabase UsedDatabase
        {
            get => usedDatabase;
            set
            {
                usedDatabase = value;
            }
        }

        public Xmlconfig XmlConfig
        {
            get { return xmlConfig; }
            set { xmlConfig = value; }
        }

        public string ProgramPath
        {
            get { return programPath; }
            set { programPath = value; }
        }

        /// <summary>
        /// Joins by plain concatenation, so ProgramPath must end with a separator: "C:\App\" gives
        /// "C:\App\FGM\", while "C:\App" would give "C:\AppFGM\".
        /// </summary>
        public string ZaldaZoFolderPath
        {
            get
            {
                return ProgramPath + @"FGM\";
            }
        }

        /// <summary>
        /// Like the Lanrelor folder, this relies on UserDataPath ending with a separator.
        /// </summary>
        public string LanrelorContactMigrationFolderPath
        {
            get
            {
                return UserDataPath + @"Migrations\contact\";
            }

        }

        /// <summary>
        /// Built the same way as the contact path, so with UserDataPath "D:\Data\" this gives
        /// "D:\Data\Migrations\finance\".
        /// </summary>
        public string LanrelorFinanceMigrationFolderPath
        {
            get
            {
                return UserDataPath + @"Migrations\finance\";
            }
        }

        public LanrelorData LanrelorBaseDataObject { get; set; }

        public bool LanrelorBaseDataStored { get; set; }

        public bool IsLanrelorBaseDataLoaded { get; set; }

        public bool DemoMode { get; set; }

        public Icon ProgramIcon
        {
            get { return programIcon; }
            set { programIcon = value; }
        }

        public string AppName
        {
            get { return appName; }
            set { appName = value; }
        }

        public string BaseDataPath
        {
            get { return baseDataPath; }
            set { baseDataPath = value; }
        }

        public string UserDataPath
        {
            get { return userDataPath; }
            set { userDataPath = value; }
        }

        private const string _productionLicenseServer = "https://licenses.example";
        private const string _productionSendLogServer = "https://updateservice.example/OnlineUpdate.asmx";
        /// <summary>
        /// Read-only copies of the constants above, which the properties below expose, so callers
        /// cannot change either server address at run time.
        /// </summary>
        private readonly string _novaLicenseServer = _productionLicenseServer;
        private readonly string _sendLogServer = _productionSendLogServer;

        public string NovaLicenseServer => _novaLicenseServer;

        public string SendLogServer => _sendLogServer;

        /// <summary>
        /// Makes sure the folder in TempDataPath exists, then returns that path. TempDataPath must
        /// be set first, because Directory.CreateDirectory throws ArgumentException for an empty
        /// path.
        /// </summary>
        public string GetPreparedTempDataPath()
        {
            var dir = TempDataPath;

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

        public string TempDataPath
        {
            get { return tempDataPath; }
            set { tempDataPath = value; }
        }

        public string RootDataPath
        {
            get { return rootDataPath; }
            set { rootDataPath = value; }
        }

        public string ExportPath
        {
            get { return exportPath; }
            set { exportPath = value; }
        }

        public string PrinterTemplatesPath
        {
            get { return printerTemplatesPath; }
            set { printerTemplatesPath = value; }
        }

        public string PrinterWorkTemplatesPath
        {
            get { return printerWorkTemplatesPath; }
            set { printerWorkTemplatesPath = value; }
        }

        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        public string ProgramVersion
        {
            get { return programVersion; }
            set { programVersion = value; }
        }

        /// <summary>
        /// Parses ProgramVersion with System.Version and returns its major part: "5.2.1" gives 5.
        /// Null, blank or unparsable text gives 0, and so does a single number such as "7", because
        /// Version needs at least two parts and the catch swallows the exception.
        /// </summary>
        public int MajorVersion
        {
            get
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(ProgramVersion))
                    {
                        // This local variable hides the field of the same name; it holds only the
                        // parsed Version.
                        var programVersion = new Version(ProgramVersion);
                        return programVersion.Major;
                    }
                }
                catch { }
                return 0;
            }
        }

        public object NavigateBar
        {
            get { return navigateBar; }
            set { navigateBar = value; }
        }

        public string LastErrorMessage
        {
            get { return lastErrorMessage; }
            set { lastErrorMessage = value; }
        }

        public string DefaultThemeName
        {
            get { return defaultThemeName; }
            set { defaultThemeName = value; }
        }

        public string DefaultLicenseKey { get; set; }
        public MultiUserLicenseInfo MultiUserLicense { get; set; }

        public string DefaultNavigationButton
        {
            get { return defaultNavigationButton; }
            set { defaultNavigationButton = value; }
        }

        public bool LicenseCheckEnabled { get; set; }

        public bool OnlineUpdateEnabled { get; set; }

        /// <summary>
        /// Both thumbprints are fixed in the code and can be read but not set.
        /// </summary>
        private readonly string _certThumbprint = "d5395cde95e438ffed45497170e65363607f7f0c";
        public string CertThumbprint => _certThumbprint;
        private readonly string _valnerelCertThumbPrint = "d5395cde95e438ffed45497170e65363607f7f0c";
        public string ValnerelCertThumbprint => _valnerelCertThumbPrint;

        public bool ExternalCertificateCheckEnabled { get; set; }

        public bool ShowLicenseInfo { get; set; }

        public string PreviousEditionName
        {
            set { previousEditionName = value; }
            get { return previousEditionName; }
        }

        public string WindowsUser => Environment.UserName;

        /// <summary>
        /// The setter also copies the name into LockManager when one is assigned. A LockManager
        /// assigned later does not get the earlier name, so assign LockManager first or set
        /// UserName again afterwards.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                if (LockManager != null)
                {
                    LockManager.ApplicationUserName = userName;
                }
            }
        }

        public string UserPassword
        {
            get { return userPassword; }
            set { userPassword = value; }
        }

        /// <summary>
        /// The value is stored and the callback is called inside the same lock, with the mandator
        /// id first and the user id second. Monitor locks are reentrant, so a callback on the same
        /// thread may read or set these ids again, while other threads wait until it returns.
        /// </summary>
        public int UserId
        {
            get { return userId; }
            set
            {
                lock (_synchronizationObject)
                {
                    userId = value;

                    if (_mandatorOrUserIdChangedDelegate != null)
                    {
                        _mandatorOrUserIdChangedDelegate(CurrentMandatorId, UserId);
                    }
                }
            }
        }

        public bool UserIsAdmin
        {
            get { return userIsAdmin; }
            set { userIsAdmin = value; }
        }

        public bool UnsecureMode
        {
            get { return unsecureMode; }
            set { unsecureMode = value; }
        }

        public string CurrentMandatorName
        {
            get { return currentMandatorName; }
            set { currentMandatorName = value; }
        }

        /// <summary>
        /// Only a positive id counts as a selected mandator, and the default of 0 means none is
        /// selected.
        /// </summary>
        public bool CurrentMandatorAvailable => CurrentMandatorId > 0;

        /// <summary>
        /// Works like UserId: under the shared lock it stores the value and then calls the
        /// registered callback with (CurrentMandatorId, UserId).
        /// </summary>
        public int CurrentMandatorId
        {
            get { return currentMandatorId; }
            set
            {
                lock (_synchronizationObject)
                {
                    currentMandatorId = value;

                    if (_mandatorOrUserIdChangedDelegate != null)
                    {
                        _mandatorOrUserIdChangedDelegate(CurrentMandatorId, UserId);
                    }
                }
            }
        }

        /// <summary>
        /// This private delegate type wraps the caller's Action so that the setters can call it
        /// directly.
        /// </summary>
        private delegate void MandatorOrUserIdChangeDelegate(int mandatorId, int userId);
        private MandatorOrUserIdChangeDelegate _mandatorOrUserIdChangedDelegate;

        /// <summary>
        /// A null action is ignored and leaves any earlier callback in place, while a non-null
        /// action replaces it.
        /// </summary>
        public void SetMandatorOrUserIdChangeDelegate(Action<int, int> action)
        {
            if (action != null)
            {
                lock (_synchronizationObject)
                {
                    _mandatorOrUserIdChangedDelegate = new MandatorOrUserIdChangeDelegate(action.Invoke);
                    // Assigning the id to itself runs the setter, so the new callback is called
                    // once at once. For example, with mandator 3 and user 7 it receives (3, 7)
                    // before this method returns.
                    CurrentMandatorId = CurrentMandatorId;
                }

            }
        }

        private delegate bool DetectHasAddressServiceDelegate(int mandatorId);
        private DetectHasAddressServiceDelegate _detectHasAddressServiceDelegate;
        /// <summary>
        /// As with the change callback, null is ignored and a later call replaces the function.
        /// </summary>
        public void SetDetectHasAddressServiceDelegate(Func<int, bool> function)
        {
            if (function != null)
            {
                lock (_synchronizationObject)
                    _detectHasAddressServiceDelegate = new DetectHasAddressServiceDelegate(function.Invoke);
            }
        }

        /// <summary>
        /// Returns false while no function is registered. Otherwise it asks the function about the
        /// current mandator id, inside the shared lock so that the function and the id are read
        /// together.
        /// </summary>
        public bool HasAddressService()
        {
            lock (_synchronizationObject)
            {
                if (_detectHasAddressServiceDelegate == null)
                    return false;

                return _detectHasAddressServiceDelegate(CurrentMandatorId);
            }
        }

        public string CurrentAddressServiceAccessDatabasePath { get; set; }

        /// <summary>
        /// Marked obsolete, but the setter still stores the value and the getter returns it.
        /// </summary>
        [Obsolete("Ignored, because all Mandator are now in PmUserData")]
        public string CurrentMandatorPassword
        {
            get { return currentMandatorPassword; }
            set { currentMandatorPassword = value; }
        }

        public string CurrentMandatorPath
        {
            get { return currentMandatorPath; }
            set { currentMandatorPath = value; }
        }

        public int CurrentMandatorNumber
        {
            get { return currentMandatorNumber; }
            set { currentMandatorNumber = value; }
        }

        public bool CurrentMandator4Eyes
        {
            get { return currentMandator4Eyes; }
            set { currentMandator4Eyes = value; }
        }

        /// <summary>
        /// Marked obsolete in favour of the global UsedDatabase property, yet it keeps its own
        /// separate value.
        /// </summary>
        [Obsolete("Kein DB-Type pro Mandator mehr. Es gibt nur noch ein globales UsedDatabase-Property")]
        public UsedDatabase CurrentMandatorDBType
        {
            get { return currentMandatorDBType; }
            set { currentMandatorDBType = value; }
        }

        public Lock CurrentMandatorFreezeLock { get; set; }

        public event EventHandler CurrentMandatorChanged;
        /// <summary>
        /// Nothing calls this automatically: setting CurrentMandatorId does not raise the event. It
        /// sends this instance and EventArgs.Empty to the handlers, and does nothing when there are
        /// none.
        /// </summary>
        public void NotifyCurrentMandatorChanged()
        {
            if (CurrentMandatorChanged != null)
            {
                CurrentMandatorChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The setter only stores the value. It neither changes the thread culture nor raises
        /// EventCenter.LanguageChanged.
        /// </summary>
        public Constants.UserLanguage Language
        {
            get { return language; }
            set { language = value; }
        }

        public bool DrawFocusRectangle
        {
            get { return drawFocusRectangle; }
            set { drawFocusRectangle = value; }
        }

        public bool HandleEnterKey
        {
            get { return handleEnterKey; }
            set { handleEnterKey = value; }
        }

        public IntPtr WinFibuKernel
        {
            get { return winFibuKernel; }
            set { winFibuKernel = value; }
        }

        public int WinFibuJob
        {
            get { return winFibuJob; }
            set { winFibuJob = value; }
        }

        public int CurrentMandatorFibuType
        {
            get { return currentMandatorFibuType; }
            set { currentMandatorFibuType = value; }
        }

        public int CurrentMandatorCMOldMandatorNumber
        {
            get { return currentMandatorCMOldMandatorNumber; }
            set { currentMandatorCMOldMandatorNumber = value; }
        }

        public string CurrentMandatorCMPassword
        {
            get { return currentMandatorCMPassword; }
            set { currentMandatorCMPassword = value; }
        }

        public WinFibuMWStArt WinFibuMWStArt
        {
            get { return winFibuMWStArt; }
            set { winFibuMWStArt = value; }
        }

        public XmlLogWriter XmlLogWriter
        {
            get { return xmlLogWriter; }
            set { xmlLogWriter = value; }
        }

        public ApplicationInfo.InfoType OnlineUpdate
        {
            get { return onlineUpdate; }
            set { onlineUpdate = value; }
        }

        public bool SuppressSafeOnExit
        {
            get { return this.suppressSafeOnExit; }
            set { this.suppressSafeOnExit = value; }
        }

        public SQLServerConfig DBServerConfig
        {
            get { return sqlServerConfig; }
            set { sqlServerConfig = value; }
        }

        #region inner class
        /// <summary>
        /// Holds the database server settings. The constructor fills in the five default database
        /// names and turns off integrated security, while ServerName, UserID and Password stay null
        /// until they are set.
        /// </summary>
        public class SQLServerConfig
        {
            public SQLServerConfig()
            {
                // default database
                PmWelletroName = "PmWelletro";
                PmUserDataName = "PmUserData";
                PmSharedName = "PmShared";
                PmConfigurationName = "PmConfiguration";
                PmMandatorName = "PmMandator";
                IntegratedSecurity = false;
            }

            public string PmWelletroName { get; set; }

            public string PmUserDataName { get; set; }

            public string PmSharedName { get; set; }

            public string PmConfigurationName { get; set; }

            public string PmMandatorName { get; set; }

            public string ServerName { get; set; }

            public bool IntegratedSecurity { get; set; }

            public string UserID { get; set; }

            public string Password { get; set; }
        }

        #endregion

        /// <summary>
        /// Asks the FeatureList for the enabled bindings of the FinanceLink feature, with no type
        /// filter.
        /// </summary>
        public IList<string> GetEnabledFinanceLinkClearingNr()
        {
            return features.GetEnabledBindings(Feature.FinanceLink, null);
        }

        /// <summary>
        /// Same query for the Interfaces feature, with no type filter.
        /// </summary>
        public IList<string> GetEnabledClearingNr()
        {
            return features.GetEnabledBindings(Feature.Interfaces, null);
        }

        public bool IsClearingNoEnabled(string bcNr)
        {
            return features.IsEnabled(Feature.Interfaces, bcNr, null);
        }

        /// <summary>
        /// Always queries under Feature.Interfaces and passes the caller's feature and typeID on to
        /// FeatureList as further arguments.
        /// </summary>
        public IList<string> GetEnabledClearingNr(Feature feature, string typeID)
        {
            return features.GetEnabledBindings(Feature.Interfaces, feature, typeID);
        }

        /// <summary>
        /// Like the overload above, checks a clearing number under Feature.Interfaces, handing on
        /// the caller's feature and typeID.
        /// </summary>
        public bool IsClearingNoEnabled(Feature feature, string bcNr, string typeID)
        {
            return features.IsEnabled(Feature.Interfaces, feature, bcNr, typeID);
        }

        /// <summary>
        /// Checks one named binding of any feature, where type is optional and null by default.
        /// </summary>
        public bool IsBindingEnabled(Feature feature, string bindingName, string type = null)
        {
            return features.IsEnabled(feature, bindingName, type);
        }

        public IList<string> GetEnabledBinding(Feature feature, string type)
        {
            return features.GetEnabledBindings(feature, type);
        }

        /// <summary>
        /// True for any non-zero result of DetectProductFeatureDifference, whether 1, -1 or -2. It
        /// is false when the feature sets match, and also when the comparison failed and logged a
        /// warning.
        /// </summary>
        public bool HasDifferentFeatures(long productCode1, long productCode2)
        {
            if (DetectProductFeatureDifference(productCode1, productCode2) != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Returns 0 when both products have the same features outside the ignore list. It returns
        /// 1 when only product 2 has extra features, -1 when only product 1 has extra features, and
        /// -2 when both do. For example, with {A, B} against {B, C}: B is removed from the map, C
        /// is missing from it so the result becomes 1, and A is left over so 1 becomes -2.
        /// </summary>
        public int DetectProductFeatureDifference(long productId1, long productId2)
        {
            var result = 0;
            try
            {
                var featureMap = new Dictionary<int, string>();
                // Only the keys are used, as a set of feature types that the comparison skips on
                // both sides. The string values play no part.
                var ignoreList = new Dictionary<int, string>
                {
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.DMS_USER, string.Empty},
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.DMS, string.Empty},
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.DMS_PLUG_SIGNING_MANAGER_MS_OFFICE, string.Empty},
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.DMS_PLUG_SIGNING_MANAGER_PDF, string.Empty},
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.DMS_PLUG_SAFE_TRANSFER, string.Empty},
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.DMS_PLUG_VERIFY_INTEGRITE, string.Empty},
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.DMS_PLUG_INDEXING_MANAGER, string.Empty},
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.DMS_PLUG_LOCKING, string.Empty},
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.INTERFACES, string.Empty},
                    { (int)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Features.DMS_PLUG_ARCHIVE_SERVICE, string.Empty}

                };

                // The demo feature XML for each product id is loaded into an XmlDocument.
                // Malformed XML throws, and the catch below turns that into a logged warning.
                var contractFeatures1 = InitEnvironment.GetDemoFeatures(productId1);
                var contractFeatures2 = InitEnvironment.GetDemoFeatures(productId2);

                var xml1 = new XmlDocument();
                xml1.LoadXml(contractFeatures1);

                var product1 = new ProductInfo(xml1);

                var xml2 = new XmlDocument();
                xml2.LoadXml(contractFeatures2);

                var product2 = new ProductInfo(xml2);

                // Fills the map with product 1's feature types. A repeated type makes Add throw,
                // which ends the comparison through the catch.
                var enum1 = product1.GetFeatures();
                while (enum1.MoveNext())
                {
                    int type = enum1.Current.Type;
                    if (!ignoreList.ContainsKey(type))
                        featureMap.Add(type, string.Empty);
                }

                var enum2 = product2.GetFeatures();
                while (enum2.MoveNext())
                {
                    // A type that product 2 has but product 1 lacks, and that is not ignored,
                    // marks the result as 1. Remove then takes out every type that both products
                    // share, and removing a missing key is harmless.
                    int type = enum2.Current.Type;
                    if (!featureMap.ContainsKey(type) && !ignoreList.ContainsKey(type))
                        result = 1;
                    featureMap.Remove(type);
                }

                // Any type still in the map exists only in product 1.
                if (featureMap.Count > 0)
                {
                    // A result of 0 becomes -1, and a result of 1 becomes -2, meaning both sides
                    // have features the other lacks.
                    result = result == 0 ? -1 : -2;
                }
            }
            catch (Exception ex)
            {
                // Logs the failure and returns whatever result had been reached, which is 0 when
                // loading or parsing fails.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Technical, "Couldn't read Feature", ex);
            }

            return result;
        }

        public bool OnlineTransactionsAllowed
        {
            get { return this.onlineTransactionsAllowed; }
            set { onlineTransactionsAllowed = value; }
        }

        public string ValnerelDataPath
        {
            get { return valnerelDataPath; }
            set { valnerelDataPath = value; }
        }

        public string ValnerelProgramPath
        {
            get { return valnerelProgramPath; }
            set { valnerelProgramPath = value; }
        }

        public bool OnlyShowValnerelContractsExistingOnHarddisk => onlyShowValnerelContractsExistingOnHarddisk;

        /// <summary>
        /// Both interface features give All, only DirectInterface gives OnlyDirect, and everything
        /// else gives OnlyInternet, even when neither feature is enabled.
        /// </summary>
        public ValnerelBankConnectionType SupportedBankConnectionTypes
        {
            get
            {
                if (IsEnabled(Feature.DirectInterface) && IsEnabled(Feature.InternetInterface))
                {
                    return ValnerelBankConnectionType.All;
                }

                if (IsEnabled(Feature.DirectInterface))
                {
                    return ValnerelBankConnectionType.OnlyDirect;
                }

                return ValnerelBankConnectionType.OnlyInternet;
            }
        }

        public bool PaymentsShowPaymentTypeTools
        {
            get { return this.paymentsShowPaymentTypeTools; }
            set { this.paymentsShowPaymentTypeTools = value; }
        }

        public bool PaymentsShowWirPaymentTools { get; set; } = true;

        public bool PaymentsShowOverdue { get; set; } = true;

        public bool PaymentsShowHistory { get; set; } = true;

        public int AccountsShowPlannedTransactions
        {
            get { return accountsShowPlannedTransactions; }
            set { accountsShowPlannedTransactions = value; }
        }

        public int AccountsShowIntraDayTransactions
        {
            get { return this.accountsShowIntraDayTransactions; }
            set { accountsShowIntraDayTransactions = value; }
        }

        public LockManager LockManager
        {
            get { return lockManager; }
            set { lockManager = value; }
        }

        public Lock UserLock
        {
            get { return userLock; }
            set { userLock = value; }
        }

        /// <summary>
        /// Only looks at the AXL feature flag. HasAddressService, in contrast, asks the registered
        /// function about the current mandator.
        /// </summary>
        public bool CanHaveAddressService
        {
            get { return IsEnabled(Feature.AXL); }
        }

        /// <summary>
        /// Needs both the Household feature and a true answer from EventCenter for the "HOUSEHOLD"
        /// component.
        /// </summary>
        public bool IsHouseHoldFeatureAndComponentEnabled()
        {
            return IsEnabled(Feature.Household) && EventCenter.FireIsPaymentComponentAvailable("HOUSEHOLD");
        }

        #region FeatureManagement

        private Xmlconfig xmlConfig;
        private XmlLogWriter xmlLogWriter;
        private Form mainWindow;
        private Icon programIcon;
        private object navigateBar;
        private UsedDatabase usedDatabase;
        private LockManager lockManager;
        private Lock userLock;
        private string userName = string.Empty;
        private int userId = 0;
        private bool userIsAdmin = false;
        private string userPassword = string.Empty;

        private string mainWindowTitle = string.Empty;
        private string productTitle = string.Empty;
        private long productId = (long)WelleTro.SELLAZAUpdate.Windows.Framework.Common.Constants.Products.PAYMENTS_MANAGER;
        private string programVersion = string.Empty;
        private string programPath = string.Empty;
        private string baseDataPath = string.Empty;
        private string userDataPath = string.Empty;
        private string tempDataPath = string.Empty;
        private string rootDataPath = string.Empty;
        private string exportPath = string.Empty;
        private string printerTemplatesPath = string.Empty;
        private string printerWorkTemplatesPath = string.Empty;
        private string helpPath = string.Empty;
        /// <summary>
        /// Starts with the resource text that LanguageChanged also uses when no mandator is
        /// selected.
        /// </summary>
        private string currentMandatorName = Strings.String8;
        private int currentMandatorId = 0;
        private string currentMandatorPassword = string.Empty;
        private string currentMandatorPath = string.Empty;
        private int currentMandatorNumber = 0;
        private bool currentMandator4Eyes = false;
        private UsedDatabase currentMandatorDBType;
        private string lastErrorMessage = string.Empty;
        private string defaultThemeName = string.Empty;
        private string defaultNavigationButton = "AccountButton";
        private string companyName = "";
        private bool drawFocusRectangle = false;
        private bool handleEnterKey = false;
        private Constants.UserLanguage language;
        private string appName = "";
        private string previousEditionName = string.Empty;
        /// <summary>
        /// The one lock for both ids and both registered callbacks, taken by the id setters, both
        /// Set…Delegate methods and HasAddressService.
        /// </summary>
        private object _synchronizationObject = new object();
        private bool unsecureMode = false;
        private bool suppressSafeOnExit;

        /// <summary>
        /// Holds the feature data behind every feature and binding query in this class. SetFeatures
        /// and SetEnabled change it.
        /// </summary>
        private readonly FeatureList features = new FeatureList();

        private IntPtr winFibuKernel = IntPtr.Zero;
        private int winFibuJob = 0;
        private int currentMandatorFibuType = 0;
        private int currentMandatorCMOldMandatorNumber = 0;
        private string currentMandatorCMPassword = string.Empty;
        private WinFibuMWStArt winFibuMWStArt = WinFibuMWStArt.Null;

        private bool terminateApplication = false;

        private ApplicationInfo.InfoType onlineUpdate = ApplicationInfo.InfoType.Information;

        private bool onlineTransactionsAllowed = false;
        private string valnerelProgramPath = string.Empty;
        private string valnerelDataPath = string.Empty;
        private readonly bool onlyShowValnerelContractsExistingOnHarddisk = true;
        /// <summary>
        /// The public field behind DBServerConfig, which stays null until something assigns a
        /// configuration.
        /// </summary>
        public SQLServerConfig sqlServerConfig = null;

        private bool paymentsShowPaymentTypeTools = false;
        private int accountsShowPlannedTransactions = 0;
        private int accountsShowIntraDayTransactions = 0;

        /// <summary>
        /// Runs on EventCenter.LanguageChanged. Only while no mandator is selected (id 0) does it
        /// reload the name from the resource string, so a selected mandator's name is kept.
        /// </summary>
        private void LanguageChanged()
        {
            if (this.CurrentMandatorId == 0)
            {
                this.CurrentMandatorName = Strings.String8;
            }
        }
        #endregion

        #region Logsize
        /// <summary>
        /// Maps a selection index to a size: 1 gives 50, 2 gives 100, 3 gives 500 and 4 gives 0.
        /// Index 0, a negative index and any other number fall back to 20.
        /// </summary>
        public int LogSizeIndexToLogSize(int logSizeIndex)
        {
            int logSize = 20;
            switch (logSizeIndex)
            {
                case 1:
                    logSize = 50;
                    break;

                case 2:
                    logSize = 100;
                    break;

                case 3:
                    logSize = 500;
                    break;

                case 4:
                    logSize = 0;
                    break;

                default:
                    logSize = 20;
                    break;
            }
            return logSize;
        }
        #endregion

        /// <summary>
        /// Passes the XML text straight to the FeatureList; what it replaces or merges is decided
        /// there.
        /// </summary>
        public void SetFeatures(string xmlString)
        {
            features.SetFeatures(xmlString);
        }

        /// <summary>
        /// Changes one feature's state in the FeatureList. IsEnabled still reports
        /// MandatoryUserPassword as true whatever is set here.
        /// </summary>
        public void SetEnabled(Feature feature, bool enabled)
        {
            features.SetEnabled(feature, enabled);
        }

        /// <summary>
        /// MandatoryUserPassword is answered true before the feature list is consulted. Every other
        /// feature is looked up in the FeatureList.
        /// </summary>
        public bool IsEnabled(Feature feature)
        {
            if (feature == Feature.MandatoryUserPassword)
            {
                return true;
            }

            return features.IsEnabled(feature);
        }

        /// <summary>
        /// Hands the current Language value to its SetCurrentThreadUICulture call. Since the
        /// Language setter does not do this, call it again after changing Language and on each
        /// thread that needs it.
        /// </summary>
        public void SetCurrentThreadUICulture()
        {
            Language.SetCurrentThreadUICulture();
        }
    }
}
