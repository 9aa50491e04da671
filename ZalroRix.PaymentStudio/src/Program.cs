using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using ZalroRix.PaymentStudio.Classes;
using ZalroRix.PaymentStudio.Forms;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.Core.LockAreas;
using ZalroRix.Shared.Core.Locking;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.SDK;
using ZalroRix.Shared.PayMaker32Interface;
using SELLAZA.CoreLib;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Collections;
using System.Runtime.Remoting.Channels.Ipc;
using Version = System.Version;

namespace ZalroRix.PaymentStudio
{
    static class Program
    {
        private static volatile Form mainForm;


        static Program()
        {
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);
        }


        internal static void Start(string[] args)
        {
            // Add the event handler for handling UI thread exceptions to the event.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(HandleWindowsFormException);

            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(HandleUnhandledThreadException);

            CultureInfo defaultUICulture = CultureInfo.CurrentUICulture;

            // Specify the dialog factory for the retry-loop
            ZalroRix.Shared.DAL.DalShared.DalDBManager.AskUserToRetryLastOperation = new ZalroRix.Shared.DAL.DalShared.DalDBManager.AskUserToRetryLastOperationMethod(DlgRetryOperation.AskUserToRetryLastOperation);

            // Validate Path to Common-Folder
            if (!InitGui.ValidateCommonFolder())
                return;

            // The core environment has to be initialized before the UI environment
            InitEnvironment.InitCoreEnv();

            if (String.Compare(ConfigurationManager.AppSettings["CheckForIllegalCrossThreadCalls"], "false", true) == 0)
                Control.CheckForIllegalCrossThreadCalls = false;

            if (!CheckSecurity()) return;

            try
            {
                StartupWhenNotRunning(args, defaultUICulture);
            }
            catch (Exception ex)
            {
                EventCenter.FireChangeLogViewerVisible(false);
                Application.DoEvents();
                GuiUtilities.LogAndShowException(LogMsg.String7, ex);
            }
        }

        private static void WriteCMBMRedirections()
        {
            FileInfo programDirectoryInfo = new FileInfo(Assembly.GetEntryAssembly().Location);
            string pathRedirectPathFile = Path.Combine(programDirectoryInfo.DirectoryName, "PeAbRedirectPath.cci");
            string pathPathFile = Path.Combine(programDirectoryInfo.DirectoryName, "extensions32\\PM32Paths.cci");

            Win32Functions.WriteValue("RedirectPath", "PathFile", pathPathFile, pathRedirectPathFile);

            pathRedirectPathFile = Path.Combine(programDirectoryInfo.DirectoryName, "extensions32\\PeAbRedirectPath.cci");
            Win32Functions.WriteValue("RedirectPath", "PathFile", pathPathFile, pathRedirectPathFile);

            // Rewrite the PathFile with the new path <app>\extensions32
            pathRedirectPathFile = Path.Combine(programDirectoryInfo.DirectoryName, "extensions32\\PM32Paths.cci");

            Win32Functions.WriteValue("e-banking Paths", "ShellDynamicData", UserContext.Instance.RootDataPath, pathRedirectPathFile);
            Win32Functions.WriteValue("e-banking Paths", "ShellUserData", UserContext.Instance.RootDataPath, pathRedirectPathFile);
            Win32Functions.WriteValue("Common Paths", "CommonBaseDynamicData", UserContext.Instance.RootDataPath, pathRedirectPathFile);
            Win32Functions.WriteValue("Common Paths", "CommonBaseUserData", UserContext.Instance.RootDataPath, pathRedirectPathFile);

            string programFolder = Path.Combine(programDirectoryInfo.DirectoryName, "extensions32");

            Win32Functions.WriteValue("e-banking Paths", "ShellStaticData", programFolder, pathRedirectPathFile);
            Win32Functions.WriteValue("e-banking Paths", "WinAccountStaticData", programFolder, pathRedirectPathFile);
            Win32Functions.WriteValue("e-banking Paths", "WinBesrStaticData", programFolder, pathRedirectPathFile);
            Win32Functions.WriteValue("e-banking Paths", "WinDtaStaticData", programFolder, pathRedirectPathFile);
            Win32Functions.WriteValue("e-banking Paths", "WinFakturaStaticData", programFolder, pathRedirectPathFile);
            Win32Functions.WriteValue("e-banking Paths", "WinFibuStaticData", programFolder, pathRedirectPathFile);
            Win32Functions.WriteValue("e-banking Paths", "WinPayStaticData", programFolder, pathRedirectPathFile);
            Win32Functions.WriteValue("e-banking Paths", "WinTopStaticData", programFolder, pathRedirectPathFile);
            Win32Functions.WriteValue("Common Paths", "CommonBaseStaticData", programFolder, pathRedirectPathFile);
            Win32Functions.WriteValue("Common Paths", "MandantStaticData", programFolder, pathRedirectPathFile);
        }


        private static bool CheckSecurity()
        {
            if (System.Diagnostics.Debugger.IsAttached || NativeMethods.UnmanagedDebuggerPresent())
            {
                MessageBox.Show(Strings.String21, Strings.IDS_STRING_1, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // If the security test fails, we start up in unsecure mode.
            // Unsecure mode just means that the autoupdate and the welletro features will be disabled
            // and if something is fishy we just warn the user instead of exiting the program.
            // This is to keep a program with a manipulated executable running on a customers machine
            // to keep it from getting overwritten by the autoupdate and being unable to start welletro if it is the only running banking program.

            SecurityTest test = new SecurityTest();
            UserContext.Instance.UnsecureMode = false;
            if (!test.IsStrongNameValid)
            {
                DlgIntegrityWarning dlg = new DlgIntegrityWarning(DlgIntegrityWarning.IntegrityWarningType.SignatureInvalid, string.Empty);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                UserContext.Instance.UnsecureMode = true;
            }
            if (!UserContext.Instance.UnsecureMode && UserContext.Instance.ExternalCertificateCheckEnabled)
            {
                if (!InternetConnection.CheckInternetConnection())
                {
                    DlgIntegrityWarning dlg = new DlgIntegrityWarning(DlgIntegrityWarning.IntegrityWarningType.CertificateCheckImpossible, string.Empty);
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                }
                else if (!test.VerifyCertificate(new string[] { UserContext.Instance.CertThumbprint }))
                {
                    DlgIntegrityWarning dlg = new DlgIntegrityWarning(DlgIntegrityWarning.IntegrityWarningType.CertificateInvalid, string.Empty);
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                    UserContext.Instance.UnsecureMode = true;
                }
            }
            return true;
        }

        private static void StartupWhenNotRunning(string[] args, CultureInfo defaultUICulture)
        {
            byte[] rootPathUtf8 = System.Text.Encoding.UTF8.GetBytes(UserContext.Instance.RootDataPath);
            // Mono makes the IPC port a file name, in which a '/' of the Base64 text is refused.
            string portNameSuffix = System.Convert.ToBase64String(MD5.Create().ComputeHash(rootPathUtf8)).Replace('/', '_');
            string mutexName = "Global\\SELLAZA" + portNameSuffix;
            bool firstInstance;
            // create mutex with full control for all authenticated users to grant these users access.
            // Administrators are not in the group of authenticated users and need not the mutex to run the program.
            MutexSecurity mutexSecurity = new MutexSecurity();
            IdentityReference everyoneRef = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null).Translate(typeof(NTAccount));
            mutexSecurity.AddAccessRule(new MutexAccessRule(everyoneRef, MutexRights.FullControl, AccessControlType.Allow));
            Mutex appMutex = new Mutex(true, mutexName, out firstInstance, mutexSecurity);
            // Mono's named mutexes are local to the process: there a running instance shows by the IPC port it serves.
            if (firstInstance && Type.GetType("Mono.Runtime") != null && IpcPortInUse(portNameSuffix))
                firstInstance = false;

            if (firstInstance)
            {
                try
                {
                    // create SecurityIdentifier of authenticated users and set the authorized group for ipc channel to users to grant access to all authorized users
                    IDictionary props = new Hashtable();
                    props["portName"] = portNameSuffix;
                    props["authorizedGroup"] = everyoneRef.Value;
                    IpcChannel ipc;
                    try
                    {
                        ipc = new IpcChannel(props, null, null);
                    }
                    catch (RemotingException ex)
                    {
                        // The IpcChanel could not initialize. Give a hint to the user how to solve the problem
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Could not create Programm-Mutex", ex);
                        MessageBox.Show(Strings.PrgWasNotClosedProperly, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    ChannelServices.RegisterChannel(ipc, false);
                    RemotingConfiguration.ApplicationName = UserContext.Instance.ProductTitle;
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(ArgsReceiver), portNameSuffix, WellKnownObjectMode.SingleCall);
                    Startup(defaultUICulture);
                }
                finally
                {
                    appMutex.ReleaseMutex();
                    appMutex.Close();
                }
            }
            else
            {
                // An application is already running -> if we have got a command line -> we handle it in the started app -> we set the args
                string sRef = "ipc://" + portNameSuffix + "/" + portNameSuffix;
                RemotingConfiguration.RegisterWellKnownClientType(typeof(ArgsReceiver), sRef);

                // The main program is loaded. So we have to pass the arguments to the saved Method

                // How many trys to pass the arguments to the main program
                string connectOtherProcessTries = ConfigurationManager.AppSettings["ConnectOtherProcessTries"];
                int tries;
                if (string.IsNullOrEmpty(connectOtherProcessTries))
                    tries = 5; // default value
                else
                    Int32.TryParse(connectOtherProcessTries, out tries);
                bool success = false;

                while (!success && tries >= 0)
                {
                    try
                    {
                        ConnectOtherProcess(args);
                        success = true;
                    }
                    catch (RemotingException)
                    {
                        // A timeout problem occured -> wait and try again
                        System.Threading.Thread.Sleep(500);
                    }
                    tries--;
                }
                if (!success)
                {
                    MessageBox.Show(Strings.OtherInstanceNotAvailable);
                }
            }
        }

        /// <summary>
        /// True when another process serves the IPC port: a second server channel on it cannot be opened.
        /// </summary>
        private static bool IpcPortInUse(string portName)
        {
            try
            {
                new IpcServerChannel(null, portName).StopListening(null);
                return false;
            }
            catch (TargetInvocationException ex) when (ex.InnerException is InvalidOperationException)
            {
                return true;
            }
        }

        private static void ConnectOtherProcess(string[] args)
        {
            ArgsReceiver argsReceiver = new ArgsReceiver();
            string currentUser = Environment.UserName;
            string otherUser = argsReceiver.SetNewArgs(args, currentUser);

            bool isSameUser = otherUser == null || otherUser.Equals(currentUser);
            if (!isSameUser)
            {
                MessageBox.Show(string.Format(Strings.OTHERUSER, otherUser));
            }
        }

        /// <summary>
        /// Führt weitere Intitalisierungen erst nach den globalen Migrationen/Datenmigrationen aus, dabei wird auch das Datenbankfile überprüft.
        /// </summary>
        private static void Startup(CultureInfo defaultUiCulture)
        {
            if (!ConfigureEnvironment(defaultUiCulture))
                return;

            StartPen();

            DalDBManager.InitDal();

            bool setupCreated;
            if (!DatabaseEnvironment.EnsureDatabaseFiles(out setupCreated))
                return;

            GlobalSettings.SetUserContextFromGlobalSettings();

            UserContext.Instance.XmlLogWriter.ReorgLogPath();

            // Cleanup and recreate the printer template work folder
            LLFunctions.InitPrinterWorkDirectory();

            // in case of SQLServer, ensure current user exists as UniqueUser (Currentuser will change if db was created)
            if (!DatabaseEnvironment.SetupSqlServerInitialUserData())
                return;

            // Migration for old e-banking-Database
            if (!DBMigration.MigrateDatabase(KindOfDB.EBanking))
                return;

            // Migration for old LSV-Database
            if (!DBMigration.MigrateDatabase(KindOfDB.LSV))
                return;

            // Migration for old paymaker32-databases
            if (!DBMigration.MigrateDatabase(KindOfDB.PayMaker32))
                return;

            // Configure default colors before loading settings from database, because defaults will be saved
            InitGui.ConfigureDefaultColorSettings();

            DatabaseEnvironment.LoadSettingsFromDb();

            // If a configurations account is used for subordinate accounts, prevent running multiple instances of the program which are using the same configuration account.
            if (!DefaultLockEnv.ValidateConcurrentUserLicense(true))
                return;

            // Save the current Database-Path to the AppData-Path
            // so that it can offend during the uninstall process
            if (UserContext.Instance.UsedDatabase == UsedDatabase.Access)
                EnvRegistry.WriteEnvEntry(UserContext.Instance.ProductId, UserContext.Instance.ProgramVersion, UserContext.Instance.RootDataPath);

            if (CheckOnlineUpdate.CheckForUpdatesOnNova(false))
                return;

            // Show license info when product has not BM or CM or NB in title
            ProductInformation info = ProductInformation.Get();
            if ((info != null) && (!string.IsNullOrEmpty(info.Product)))
                if ((!info.Product.ToUpper().StartsWith("CM")) &&
                    (!info.Product.ToUpper().StartsWith("BM")) &&
                    (!info.Product.ToUpper().StartsWith("NB")))
                {
                    using (DlgLicenseInfo dlg = new DlgLicenseInfo())
                        if (dlg.LoadData())
                            dlg.ShowDialog();
                }

            if (!DlgLicenseAgreement.CheckLicenseAgreement())
                return;

            // Show Aboutbox until Timer runs out, only once
            // Not for Pay!
            if (MainForm.ShowDemoDialog())
                return;

            if (Mandator.CountMandators() == 0)
            {
                // Show dialog to the user for selecting the import type.
                bool showPMImport = !setupCreated; // offer the import only when no new database was created
                using (DlgImportDataSwitch dlgImportDataSwitch = new DlgImportDataSwitch(true, false, true, true, showPMImport))
                {
                    // if this dlg wasnt shown (no import possibilities)-> skip the import/migration part
                    if (dlgImportDataSwitch.ImportAvailable)
                    {
                        // show dialog if any import is available
                        if (dlgImportDataSwitch.ShowDialog() == DialogResult.Cancel)
                        {
                            return;  // User has clicked Cancel -> nothing to do
                        }

                        // actual import is started
                        switch (dlgImportDataSwitch.SelectedDataImportType)
                        {
                            case DlgImportDataSwitch.DataImportType.NoImport:
                                break;
                            case DlgImportDataSwitch.DataImportType.PaymaterDbMigration:
                                // Try to import payment studio data, but ignore it when import is not successful.
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, "Start TryToMigratePayMaker32");
                                TryToMigratePayMaker32(dlgImportDataSwitch.SelectedProductName, dlgImportDataSwitch.SelectedProductIcon);
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, "End TryToMigratePayMaker32");
                                break;
                            case DlgImportDataSwitch.DataImportType.EbankOldDataImport:
                                PaymentstudioDataImport importer = new PaymentstudioDataImport(dlgImportDataSwitch.PMImportInfo.dataDir,
                                                                                        showInTaskbar: true);
                                ExclusiveDBLockArea lockArea = new ExclusiveDBLockArea();
                                using (Lock tmpLock = UserContext.Instance.LockManager.LockWithRetry(null, TimeSpan.FromSeconds(1), lockArea))
                                    if (tmpLock == null)
                                        return;

                                    else if (importer.StartImport())
                                    {
                                        if (!DatabaseEnvironment.EnsureDatabaseFiles(out setupCreated))
                                            return;

                                        if (!DBMigration.MigrateDatabase(KindOfDB.PayMaker32))
                                            return;

                                        if (!PaymentstudioDataImport.ImportCmBmLsvDatabases(PayMaker32Tools.GetUserDataPath()))
                                            return;
                                    }
                                    else
                                        return;
                                break;
                            default:
                                // unsupported import type -> log occurence
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, "Invalid selection from DlgImportDataSwitch. Unsupported ImportType.");
                                break;
                        }
                    }
                }
            }
            // Create new Mandator
            int mandanr = Mandator.AddDefaultMandator();
            if (mandanr > 0)
            {
                Category.AddDefaultCategories(mandanr);
            }

            PayMaker32Integration.ValidateInstallation(setupCreated);

            StartLoginProcess();
        }

        private static void StartLoginProcess()
        {
            DlgLoginUser dlgUser = new DlgLoginUser(false, true);
            DlgLoginUser.PrepareResult lastUserMode = dlgUser.PrepareStartupLogin();
            switch (lastUserMode)
            {
                case DlgLoginUser.PrepareResult.Continue:
                    if (dlgUser.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    break;
                case DlgLoginUser.PrepareResult.HasError:
                    return;
            }

            if (!DefaultLockEnv.ValidateConcurrentInstallLicense())
                return;

            DlgLoginMandator dlgMandator = new DlgLoginMandator(false, true);
            DlgLoginMandator.PrepareResult lastMandatorLoginMode = dlgMandator.PrepareStartupLogin();
            switch (lastMandatorLoginMode)
            {
                case DlgLoginMandator.PrepareResult.Continue:
                    if (dlgMandator.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    break;
                case DlgLoginMandator.PrepareResult.HasError:
                    return;
            }

            UserContext.Instance.MainWindowTitle = ProductInformation.GetMainWindowTitle();
            MainForm.InitSplash();
            mainForm = new MainForm();
            UserContext.Instance.MainWindow = mainForm;
            Application.Run(mainForm);
        }


        private static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            try
            {
                if (!(args.LoadedAssembly is System.Reflection.Emit.AssemblyBuilder))
                {
                    SecurityTest test = new SecurityTest();
                    if (!test.IsStrongNameValidOK(args.LoadedAssembly))
                    {
                        throw new Exception(args.LoadedAssembly.Location, new Exception(DlgIntegrityWarning.IntegrityWarningType.AssemblySignatureInvalid.ToString()));
                    }
                    if (args.LoadedAssembly.ManifestModule.Name.StartsWith("ZalroRix") || args.LoadedAssembly.ManifestModule.Name.StartsWith("Config") || args.LoadedAssembly.ManifestModule.Name.StartsWith("PC"))
                    {
                        System.Security.Policy.StrongName MyOwnStrongName = Cryptor.GetMyStrongName();
                        if (!(Cryptor.GetStrongName(args.LoadedAssembly).PublicKey.Equals(MyOwnStrongName.PublicKey)))
                        {
                            throw new Exception(args.LoadedAssembly.Location, new Exception(DlgIntegrityWarning.IntegrityWarningType.WrongCertificate.ToString()));
                        }
                    }
                }
            }
            catch (Exception loaderr)
            {
                using (DlgIntegrityWarning dlg = new DlgIntegrityWarning((DlgIntegrityWarning.IntegrityWarningType)Enum.Parse(typeof(DlgIntegrityWarning.IntegrityWarningType), loaderr.InnerException.Message), loaderr.Message))
                {
                    dlg.ShowDialog();
                }
                Environment.Exit(1);
            }
        }


        /// <summary>
        /// Migriert alle Nutzerdaten welchen unter PaymentStudio durchgeführt wurden.
        /// Sofern kein Migrationstool vorhanden ist, wird abgebrochen.
        /// Wird keine Migration vorgenommen, so wird in PaymentStudio nichts angezeigt.
        /// Sobald eine Migration stattfand wird beim Klick auf "Abbrechen" der "PayMaker32-Import" nicht fort
        /// geführt und nur in PaymentStudio die ausgewählten Daten angelegt.
        /// </summary>
        private static void TryToMigratePayMaker32(string productName, Image productIcon)
        {
            // Acquire an exclusive lock so that nobody else will be able to use the database while the import is being performed.
            ExclusiveDBLockArea lockArea = new ExclusiveDBLockArea();
            using (Lock tmpLock = UserContext.Instance.LockManager.LockWithRetry(null, TimeSpan.FromSeconds(1), lockArea))
                if (tmpLock == null)
                    return;

                else
                    using (DlgMigratePayMaker32 dlg = new DlgMigratePayMaker32(true, productName, productIcon))
                    {
                        dlg.ShowDialog();
                    }
        }

        private static bool ConfigureEnvironment(CultureInfo defaultUiCulture)
        {
            try
            {
                InitEnvironment.CreateCoreEnv();
                LogSystemInfos(defaultUiCulture);
                DefaultLockEnv.InitLockManager();
            }
            catch (Exception ex)
            {
                GuiUtilities.LogAndShowException(null, ex);
                return false;
            }

            // Validate current version number
            Version maxVersion = LicenseKeyChecker.GetMaxVersion();
            if (maxVersion != null)
            {
                Version actualPrgVersion = new Version(UserContext.Instance.ProgramVersion);
                if (actualPrgVersion > maxVersion)
                {
                    if (MessageBox.Show(string.Format(Strings.LicenseWrongPrgVersion, maxVersion, UserContext.Instance.ProgramVersion), Strings.LicenseWrongPrgVersionTitle, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return false;
                }
            }
            return true;
        }

        private static void LogSystemInfos(CultureInfo defaultUICulture)
        {
            try
            {
                string progversion = UserContext.Instance.ProgramVersion;

                DateTime? maintenanceEnd = LicenseKeyChecker.GetMaintenanceEnd();

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.String1,
                                            progversion, OSVersion.Platform, OSVersion.ServicePack, OSVersion.VersionString, OSVersion.Name));
                if (maintenanceEnd != null && maintenanceEnd.Value < DateTime.UtcNow)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(Strings.LICENCEKEY_MAINTENANCE_END, maintenanceEnd.Value.ToShortDateString()));
                }

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.String2, UserContext.Instance.ProgramPath));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.String3, UserContext.Instance.RootDataPath));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.String4, UserContext.Instance.BaseDataPath));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.String5, UserContext.Instance.UserDataPath));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.String8, UserContext.Instance.PrinterTemplatesPath));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.String10,
                                            UserContext.Instance.PrinterWorkTemplatesPath));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.Languages,
                    CultureInfo.InstalledUICulture.EnglishName, defaultUICulture.EnglishName, CultureInfo.CurrentUICulture.EnglishName,
                    CultureInfo.CurrentCulture.EnglishName, TimeZone.CurrentTimeZone.StandardName));
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.OSInfo, Environment.Version, Environment.ProcessorCount, SystemInformation.TerminalServerSession, SystemInformation.BootMode, SystemInformation.DebugOS));
                StringBuilder bitsPerPixel = new StringBuilder();
                foreach (Screen scrn in Screen.AllScreens)
                {
                    if (bitsPerPixel.Length > 0)
                        bitsPerPixel.Append("/");
                    bitsPerPixel.Append(scrn.BitsPerPixel);
                    if (scrn.Primary)
                        bitsPerPixel.Append("(Primary)");
                }

                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, string.Format(LogMsg.ScreenInfo, SystemInformation.PrimaryMonitorSize,
                                            SystemInformation.VirtualScreen, SystemInformation.ScreenOrientation, bitsPerPixel));
            }
            catch (Exception ex)
            {
                ZalroRix.Shared.Core.Utilities.LogException("Logging System-Infos failed.", ex);
            }
        }

        private static void StartPen()
        {
            try
            {
                string filename = Environment.GetEnvironmentVariable("windir") ?? string.Empty;
                filename = Path.Combine(filename, "CCPen200.ini");

                if (File.Exists(filename))
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, "Found file " + filename);
                    using (Process process = new Process())
                    {
                        process.StartInfo.FileName = Kernel32.GetPrivateProfileString("StartOptions", "StartAtEntry", filename);
                        process.StartInfo.Arguments = "/CCWinPay";
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, "Start pen: " + (process?.StartInfo?.FileName ?? string.Empty) +
                                                  " Arguments: " + (process?.StartInfo?.Arguments ?? string.Empty));
                        process.Start();
                    }
                }
                else
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Normal, LogManager.LogType.File, "Could not start pen, because file " + filename + " is missing!");
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Exception, "Start of pen failed", ex);
            }
        }

        public static void ShowErrorMessage(string strMessage, string strDetail)
        {
            DlgErrorMessage dlg = new DlgErrorMessage(strMessage, strDetail, null);
            dlg.ShowDialog();
        }

        public static void HandleWindowsFormException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            GuiUtilities.LogAndShowException(null, e.Exception);
        }

        public static void HandleUnhandledThreadException(object sender, UnhandledExceptionEventArgs args)
        {
            // we want to log any unhandled exception except those caused by
            // the application being terminated.  These may be thrown to unmanaged code.
            if (!Environment.HasShutdownStarted)
                GuiUtilities.LogAndShowException(null, (Exception)args.ExceptionObject);
        }

        public static void FocusMainForm()
        {
            Form form = mainForm;

            if (form != null)
                if (form.InvokeRequired)
                {
                    form.Invoke(new MethodInvoker(FocusMainForm));
                }
                else
                {
                    form.Activate();
                }

        }
    }
}
