/*
 * Runs the contact-details screen of a WPF client. At start it checks connectivity, applies
 * server-side database updates and checks prerequisites, then builds one accordion item per club
 * from the cached application state or from IBasicDataService. Each item hosts a ClubDetailsView
 * bound to a BasicDetailsViewModel, and the submit, copy and language paths read combo selections
 * back into these models before mapping them to ClubContactDetailsDto. LoadData must run first,
 * because it resolves the services, and LoadDataInternal calls InitializeComponent. The fields
 * workFlowstatus, flag, basicDataDtoList and applicationState are shared across all these paths.
 */
using ClientApp.NinjectModules;
using DataAccess.External.LanrelorIntermediateServer.Model;
using Ninject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Xml;
using Infrastructure.Cache.Contract;
using Applications.Services;
using Applications.Services.Migration.Contract;
using Infrastructure.Encryption;
using NLog;
using System.Configuration;
using Applications.Services.VersionControl.Contract;
using Applications.DTO.Version;
using System.Windows.Media.Animation;
using Applications.DTO.ErrorHandlers;
using MaterialDesignThemes.Wpf;
using System.IO.Compression;
using Applications.DTO;
using System.Collections.ObjectModel;
using ComboBox = System.Windows.Controls.ComboBox;
using Button = System.Windows.Controls.Button;
using Application = System.Windows.Application;
using System.ComponentModel.Design;
using Applications.Services.ServerData.Contract;

namespace ClientApp.View
{
    /// <summary>
    /// Interaction logic for BasicDataView.xaml
    /// </summary>
    public partial class BasicDataView : UserControl
    {
        #region Property

        /// <summary>
        /// Workflow step shared by SetWorkFlowStatus, SetMigrationStatus and the hashed-ID choice.
        /// It starts at 0 and is first set from the first club's WorkflowStatusId in
        /// SetWorkFlowStatus. SetMigrationStatus can then only raise it. From 3 upward the display
        /// ID switches to the club ID and the contact step is locked.
        /// </summary>
        int workFlowstatus = 0;
        /// <summary>
        /// Number of contact-migration entries whose workflow_status is 10 or more;
        /// SetMigrationStatus resets it and counts again.
        /// </summary>
        int contacts = 0;
        /// <summary>
        /// Reset to 0 by SetMigrationStatus together with contacts.
        /// </summary>
        int finances = 0;
        /// <summary>
        /// Scratch reference to the view model of the item being processed. Every loop reassigns it
        /// for each accordion item, so after a loop it points to the last one. LoadDataInternal
        /// binds the control's DataContext to it after SetClubDetails.
        /// </summary>
        public BasicDetailsViewModel basicDataViewModel;
        /// <summary>
        /// During CopyMandates, holds the first accordion item's view model, whose values are
        /// copied onto every other item.
        /// </summary>
        public BasicDetailsViewModel basicDataViewModel1;
        /// <summary>
        /// Resolved in LoadData. LoadDataInternal, SetLists, SetHasehdID and the save path all need
        /// it to be set first.
        /// </summary>
        public IBasicDataService _basicDataService;
        /// <summary>
        /// Assigned in LoadDataInternal. The non-init path of LoadData uses a local variable of the
        /// same name instead of this field.
        /// </summary>
        public IServerDataService _serverDataService;
        /// <summary>
        /// Resolved in LoadData. LoadDataInternal and SetWorkFlowStatus use it to read the contact
        /// and finance migration statuses.
        /// </summary>
        IMigrationService _migrationService;
        /// <summary>
        /// Current club list. It is filled from the cache or the service at load, and replaced by
        /// the mapped view models when edits are harvested or submitted. Its count decides the
        /// empty-data exit and whether the copy controls are hidden.
        /// </summary>
        public List<ClubContactDetailsDto> basicDataDtoList = new List<ClubContactDetailsDto>();
        /// <summary>
        /// Snapshot of the edited clubs, written to the application state under contactmedata when
        /// the control unloads.
        /// </summary>
        private List<ClubContactDetailsDto> basicDataDtoListChanged = new List<ClubContactDetailsDto>();
        /// <summary>
        /// Server version reply from the last CheckForUpdation; a null reply skips every update
        /// step.
        /// </summary>
        public ServerVersionDTO versionDetails;
        private List<Applications.DTO.Registration.ClubIDDTO> mandateIdDTOList;
        /// <summary>
        /// Contact migration entries last read by SetMigrationStatus.
        /// </summary>
        private List<Applications.DTO.Registration.ClubIDDTO> contactClubDTOList;
        private List<Applications.DTO.Registration.ClubIDDTO> financeClubDTOList;
        string appVersion = string.Concat("api/V", Assembly.GetExecutingAssembly().GetName().Version.ToString());
        public string clientApp = "";
        /// <summary>
        /// Path of VersionData.xml next to the executable, set by CheckForUpdation when the server
        /// returns version details.
        /// </summary>
        public string xmlVersionPath;
        public System.Version serverAppVersion;
        public System.Version localAppVersion;
        public System.Version serverDbVersion;
        public System.Version localDbVersion;
        public string serverdbconfigversion;
        public string[] cmdArgs = Environment.GetCommandLineArgs();
        /// <summary>
        /// Shared converter that turns hex colour strings into brushes on the submit path;
        /// SetWorkFlowStatus creates its own.
        /// </summary>
        private BrushConverter converter = new BrushConverter();
        /// <summary>
        /// Confirmation gate for submitting. With 0, SaveBasicDetailsAsync opens the Yes/No dialog
        /// and stops. With 1, set by btnYes_Click or a successful submit, it sends the data
        /// straight away.
        /// </summary>
        private int flag = 0;

        /// <summary>
        /// These three events are raised by btnMigration_Click, btnRegistration_Click and the
        /// Loaded handler respectively. Each passes this control as sender and empty arguments, and
        /// the host decides what happens next.
        /// </summary>
        public event EventHandler MigrationClick;
        public event EventHandler RegistrationClick;
        public event EventHandler WindowTitleChange;
        private static Logger log = LogManager.GetCurrentClassLogger();

        #endregion Property



        #region Constructor
        /// <summary>
        /// Application state store, resolved in LoadDataInternal. ContactMe_Unloaded and
        /// SetHasehdID read it, so LoadDataInternal must have run before they do.
        /// </summary>
        IApplicationState applicationState;
        /// <summary>
        /// Only removes a leftover ClientApp_NewVersion folder, with its contents, under the
        /// application path. The XAML is loaded in LoadDataInternal, not here, so named controls
        /// are still null after construction.
        /// </summary>
        public BasicDataView()
        {
            if (Directory.Exists(Settings.EnvironMentVariables.APPPath + "\\ClientApp_NewVersion"))
                Directory.Delete(Settings.EnvironMentVariables.APPPath + "\\ClientApp_NewVersion", true);
        }
        #endregion Constructor
        #region Method

        #region Internal
        /// <summary>
        /// Startup sequence: resolve the state and server services, require a connection (exit code
        /// 1 otherwise), run CheckForUpdation, then require server prerequisites (exit code 0 with
        /// the returned code otherwise). After loading the XAML it reports migration status, takes
        /// the club list from the contactmedata cache or the service, builds the accordion and
        /// navigates the browser. Any exception shows a message and exits with code 0.
        /// _basicDataService and _migrationService must already be set, which LoadData does.
        /// </summary>
        public void LoadDataInternal()
        {
            try
            {
                applicationState = NinjectBootstrapper.kernel.Get<IApplicationState>();
                _serverDataService = NinjectBootstrapper.GetConfiguredKernel().Get<IServerDataService>();

                // Checked before InitializeComponent, so the process can quit before any UI is
                // built; the message shows only a fixed error code.
                if (!CheckForInternetConnection())
                {
                    MessageBox.Show(ClientApp.LanguageResource.LanguageResource.AppGlobalExceptionEx + " (ERRORCODE-55555)", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    log.Fatal("Unable to connect to internet - In Contact Me(1)");
                    Environment.Exit(1);
                }

                log.Debug("basic - Loaddatainternal");
                // Runs before the XAML is loaded. It may apply server database queries and can
                // open the update dialog modally.
                CheckForUpdation();
                string ErrorCode = string.Empty;
                // The service fills ErrorCode through ref, and the message shows it when
                // prerequisites are not available.
                bool isPrerequisitedAvailable = _serverDataService.IsPrerequisitesAvailable(ref ErrorCode);
                if (!isPrerequisitedAvailable)
                {
                    MessageBox.Show(ClientApp.LanguageResource.LanguageResource.AppGlobalExceptionEx + " (ERROR CODE- " + ErrorCode + ")", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    log.Fatal("Prerequisities Error", ErrorCode);
                    Environment.Exit(0);
                }



                // Creates the named controls. Every later step that touches accClubDetails,
                // wbrLanreLor or the buttons depends on this call.
                InitializeComponent();
                this.Loaded += OnBasicDataViewLoaded;
                string language = String.Empty;

                // Falls back to de when the stored language is missing, blank or cannot be read.
                try
                {
                    language = applicationState.GetValue<string>("language");
                    if (string.IsNullOrWhiteSpace(language))
                        language = "de";
                }
                catch
                {
                    language = "de";
                }

                // Second connection check. The update and prerequisite steps have run between the
                // two checks.
                if (CheckForInternetConnection())
                {
                    var serverDataDetails = new ServerDataDetails();
                    int contactMigrationStatus = _migrationService.GetContactMigrationStatus();
                    int financeMigrationStatus = _migrationService.GetFinanceMigrationStatus();
                    _basicDataService.UpdateServerdata(appVersion);
                    ClientAppStatusInput clientAppStatus = _serverDataService.GetClientAppMigrationStatus();
                    // Contact status 10 and finance status 22 are each reported with the client
                    // status fetched just above. Each match sends its own request, so when both
                    // match two requests go out, and the second carries both changed fields.
                    if (contactMigrationStatus == 10)
                    {
                        clientAppStatus.contactmigration_status = contactMigrationStatus.ToString();
                        _serverDataService.SendMigrationStatus(clientAppStatus, appVersion);
                    }
                    if (financeMigrationStatus == 22)
                    {
                        clientAppStatus.financemigration_status = financeMigrationStatus.ToString();
                        _serverDataService.SendMigrationStatus(clientAppStatus, appVersion);
                    }
                }
                else
                {
                    MessageBox.Show(ClientApp.LanguageResource.LanguageResource.AppGlobalExceptionEx + " (ERRORCODE-55555)", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    log.Fatal("Unable to connect to internet - In Contact Me(2)");
                    Environment.Exit(1);
                }
                // Cached edits saved by ContactMe_Unloaded take priority over a fresh read, so
                // unsent changes survive leaving and re-entering the view. A null cache entry
                // falls back to the service. A failure while reading the cache returns without
                // building the accordion.
                basicDataDtoList = new List<ClubContactDetailsDto>();
                if (!applicationState.IsKeyAvailable("contactmedata"))
                {
                    basicDataDtoList = _basicDataService.GetBasicDataDTOList();
                }
                else
                {
                    try
                    {
                        if (applicationState.GetValue<List<ClubContactDetailsDto>>("contactmedata") != null)
                            basicDataDtoList = applicationState.GetValue<List<ClubContactDetailsDto>>("contactmedata");
                        else
                            basicDataDtoList = _basicDataService.GetBasicDataDTOList();
                    }
                    catch (Exception ex)
                    {
                        return;
                    }
                }

                // An empty list is treated as a missing database. The error log target is switched
                // to Debug, the loggers are reconfigured and the process exits with code 0.
                if (basicDataDtoList.Count > 0)
                {
                    SetClubDetails(basicDataDtoList);
                    this.DataContext = basicDataViewModel;
                }
                else
                {
                    log.Error("No data found in the database.");
                    LogManager.Configuration.Variables["errorLog"] = "Debug";
                    LogManager.ReconfigExistingLoggers();
                    log.Error("Database directory do not exist");
                    MessageBox.Show(ClientApp.LanguageResource.LanguageResource.AppGlobalExceptionEx + "(ERRORCODE-99999)", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    Environment.Exit(0);
                }
                // The portal address carries the chosen language as a query parameter. The
                // Navigated handler applies script-error suppression after every page load.
                wbrLanreLor.Source = new Uri("https://portal.example/?lang=" + language);
                wbrLanreLor.Navigated += wbrLanreLor_Navigated;
            }
            catch (Exception ex)
            {
                log.Fatal("System Error", ex.ToString());
                MessageBox.Show(ClientApp.LanguageResource.LanguageResource.AppGlobalExceptionEx + "(ERRORCODE-99999)", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                Environment.Exit(0);
            }
        }

        #endregion internal
        /// <summary>
        /// Lowercases the code first, so EN becomes en, then navigates only for en, fr or de. Any
        /// other code leaves the current page unchanged.
        /// </summary>
        public void ShowWebpage(string language)
        {
            language = language.ToLower();

            switch (language)
            {
                case "en":
                    wbrLanreLor.Navigate(new Uri("https://portal.example/?lang=en"));
                    break;

                case "fr":
                    wbrLanreLor.Navigate(new Uri("https://portal.example/?lang=fr"));
                    break;

                case "de":
                    wbrLanreLor.Navigate(new Uri("https://portal.example/?lang=de"));
                    break;
            }
        }

        private void WbrLanreLor_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            wbrLanreLor.Source = new Uri("https://www.google.com");
        }

        /// <summary>
        /// Entry point for the view. It resolves the services, fetches migration data and, when the
        /// service reports an init row, sends the basic configuration to the server. With isInit it
        /// runs the full LoadDataInternal. Otherwise it reloads only when IsServerDataChanged
        /// returns details; when that returns null it just refreshes the stored workflowstatus.
        /// SetWorkFlowStatus runs last, so the button states reflect whatever list is now loaded.
        /// </summary>
        public void LoadData(bool isInit)
        {
            _basicDataService = NinjectBootstrapper.GetConfiguredKernel().Get<IBasicDataService>();
            _migrationService = NinjectBootstrapper.GetConfiguredKernel().Get<IMigrationService>();
            // This local hides the _serverDataService field for the rest of the method; the field
            // itself is assigned inside LoadDataInternal.
            IServerDataService _serverDataService = NinjectBootstrapper.GetConfiguredKernel().Get<IServerDataService>();
            _migrationService.GetMigrationData(appVersion);


            if (_basicDataService.ISInitRowAvailableInCientApp())
            {
                _basicDataService.SendBasciCMDetails(appVersion, _basicDataService.GetClubmakerConfig());
            }

            if (isInit)
            {
                LoadDataInternal();
            }
            else
            {
                ServerDataDetails serverDataDetails = _serverDataService.IsServerDataChanged(appVersion);
                if (serverDataDetails == null)
                {
                    int clientAppWorkflowStatus = CheckAppStatus();
                    IApplicationState appsstate = NinjectBootstrapper.kernel.Get<IApplicationState>();
                    // The key is removed before it is set again. Every place that stores
                    // workflowstatus or contactmedata uses the same remove-then-set order.
                    if (appsstate.IsKeyAvailable("workflowstatus"))
                        appsstate.RemoveValue("workflowstatus");
                    appsstate.SetValue("workflowstatus", clientAppWorkflowStatus);
                }
                else
                    LoadDataInternal();
            }
            SetWorkFlowStatus();
        }

        /// <summary>
        /// Raises WindowTitleChange once the control has loaded, so the host can update the window
        /// title.
        /// </summary>
        private void OnBasicDataViewLoaded(object sender, RoutedEventArgs e)
        {
            WindowTitleChange?.Invoke(this, new EventArgs());
        }


        #endregion Method

        #region Eventhandler
        /// <summary>
        /// Keeps unsent edits. Below workflow step 3 the harvested list is stored under
        /// contactmedata, which LoadDataInternal prefers over the service on the next load; from
        /// step 3 on the cache entry is removed. A missing or unreadable workflowstatus counts as
        /// 1, so edits are kept. State-store failures are swallowed, so unloading does not throw
        /// from them.
        /// </summary>
        private void ContactMe_Unloaded(object sender, EventArgs e)
        {
            int workflowstatus = 1;
            try
            {
                workflowstatus = applicationState.GetValue<int>("workflowstatus");
            }
            catch
            { }


            if (workflowstatus < 3)
            {
                basicDataDtoListChanged = GetChangedDataDtoList();
                try
                {
                    applicationState.RemoveValue("contactmedata");
                }
                catch
                { }
                applicationState.SetValue("contactmedata", basicDataDtoListChanged);
            }
            else
            {
                try
                {
                    if (applicationState.IsKeyAvailable("contactmedata"))
                        applicationState.RemoveValue("contactmedata");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Reads each accordion item's combo selections back into its view model, because here
        /// these fields come from SelectedItem rather than from bindings. Nothing selected becomes
        /// 0 for IDs and an empty string for text, which keeps the ToLower calls in
        /// MapChangedDataDtoList working. The result also replaces basicDataDtoList.
        /// </summary>
        private List<ClubContactDetailsDto> GetChangedDataDtoList()
        {
            List<BasicDetailsViewModel> basicDataViewModelList = new List<BasicDetailsViewModel>();
            foreach (AccordionItem accItem in accClubDetails.Items)
            {
                ClubDetailsView clubDetailsView = (ClubDetailsView)accItem.Content;
                basicDataViewModel = (BasicDetailsViewModel)clubDetailsView.DataContext;
                Countries selectedCountry = (Countries)clubDetailsView.cmbCountry.SelectedItem;
                Applications.DTO.CountryDTO selectedRegion = (Applications.DTO.CountryDTO)clubDetailsView.cmbRegion.SelectedItem;
                OccupationClass selectedOccupation = (OccupationClass)clubDetailsView.cmbOccupation.SelectedItem;
                CorrespondenceLanguageClass selectedLanguage = (CorrespondenceLanguageClass)clubDetailsView.cmbLanguage.SelectedItem;
                SalutaionClass selectedSalutation = (SalutaionClass)clubDetailsView.cmbSalutation.SelectedItem;
                GenderClass selectedGender = (GenderClass)clubDetailsView.cmbGender.SelectedItem;
                if (selectedCountry != null) basicDataViewModel.CountryId = selectedCountry.Id; else basicDataViewModel.CountryId = 0;
                if (selectedRegion != null) basicDataViewModel.RegionId = selectedRegion.Id; else basicDataViewModel.RegionId = 0;
                if (selectedOccupation != null) basicDataViewModel.OccupationId = selectedOccupation.OccupationId; else basicDataViewModel.OccupationId = 0;

                if (selectedLanguage != null) basicDataViewModel.CorrespondenceLanguage = selectedLanguage.LanguageCulture; else basicDataViewModel.CorrespondenceLanguage = "";
                if (selectedSalutation != null) basicDataViewModel.Salutation = selectedSalutation.SalutationType; else basicDataViewModel.Salutation = "";
                if (selectedGender != null) basicDataViewModel.Gender = selectedGender.GenderType; else basicDataViewModel.Gender = "";

                basicDataViewModelList.Add(basicDataViewModel);
            }
            basicDataDtoList = MapChangedDataDtoList(basicDataViewModelList);
            return basicDataDtoList;
        }

        /// <summary>
        /// Maps for caching and keeps the plain ClubId, unlike MapViewIntoDtoList, which sends the
        /// hashed ID. Salutation and Gender are lowercased, and cm_mandate_id and the desired date
        /// and time are not carried over. Any exception during mapping returns an empty list.
        /// </summary>
        private List<ClubContactDetailsDto> MapChangedDataDtoList(List<BasicDetailsViewModel> basicDataViewModel)
        {
            try
            {

                return basicDataViewModel.Select(x => new ClubContactDetailsDto
                {
                    Id = x.Id,
                    ClubName = x.ClubName,
                    Numberofmembers = x.Numberofmembers,
                    FirstName = x.FirstName,
                    LastName = x.LastName,
                    Website = x.Website,
                    Salutation = x.Salutation.ToLower(),
                    Gender = x.Gender.ToLower(),
                    Email = x.Email,
                    Mobile = x.Mobile,
                    Message = x.Message,
                    CountryId = x.CountryId,
                    OccupationId = x.OccupationId,
                    ClubId = x.ClubId,
                    ClubFoundingYear = x.ClubFoundingYear,
                    CareOf = x.CareOf,
                    CorrespondenceLanguage = x.CorrespondenceLanguage,
                    Location = x.Location,
                    Street = x.Street,
                    POBox = x.POBox,
                    ZipCode = x.ZipCode,
                    Region = x.RegionId,
                    AddressID = x.AddressID,
                    ContactID = x.ContactID,
                    WorkflowStatusId = x.WorkflowStatusId
                }).ToList();
            }
            catch (Exception ex)
            { }
            return new List<ClubContactDetailsDto>();
        }

        private void wbrLanreLor_Navigated(object sender, NavigationEventArgs e)
        {
            HideJsScriptErrors((WebBrowser)sender);
        }
        /// <summary>
        /// Uses reflection to read the private _axIWebBrowser2 field of the WPF WebBrowser, then
        /// sets the native browser's Silent property to true, which suppresses script error
        /// dialogs. If either lookup gives null, the method does nothing. It runs again on every
        /// Navigated event.
        /// </summary>
        public void HideJsScriptErrors(WebBrowser wb)
        {
            FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (fiComWebBrowser == null)
                return;
            object objComWebBrowser = fiComWebBrowser.GetValue(wb);
            if (objComWebBrowser == null)
                return;
            objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty,
                                                    null, objComWebBrowser, new object[] { true });
        }

        #endregion Eventhandler

        #region Version
        /// <summary>
        /// Asks the server for version data. When the server's db_version is newer than the local
        /// one, it runs the queries the server supplies. The local version comes from the
        /// fg_seltedor_meta table when that exists, otherwise from VersionData.xml beside the
        /// executable. The meta row is then rewritten with the server's db_version, and a newer
        /// server app version opens the update dialog. Any failure shows error code 10002 and exits
        /// with code 1.
        /// </summary>
        private void CheckForUpdation()
        {
            try
            {
                // GetVersionAndUpdate contains no await, so its task is already complete and
                // .Result returns at once. A null reply skips every update step.
                versionDetails = GetVersionAndUpdate().Result;

                if (versionDetails != null)
                {
                    string[] cmdArgs = Environment.GetCommandLineArgs();
                    // The first command-line argument is the executable path, so its parent
                    // directory is the folder that holds VersionData.xml.
                    if (cmdArgs.Length > 0)
                        xmlVersionPath = Directory.GetParent(cmdArgs[0])?.ToString() + "\\VersionData.xml";
                    else
                        xmlVersionPath = "./VersionData.xml";
                    IVersionControlService versionState = NinjectBootstrapper.GetConfiguredKernel().Get<IVersionControlService>();
                    string q = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name='fg_seltedor_meta'";
                    // A count above zero means the meta table exists and holds the local db
                    // version; otherwise the XML file is the source.
                    int count = versionState.IsTableAvailable(q);
                    bool flag = false;
                    System.Version serverVersion = new System.Version(versionDetails.db_version);
                    if (count > 0)
                    {
                        System.Version localdb_version = new System.Version(versionState.GetDbVersion());

                        // CompareTo returns 1 only when the server version is greater; server
                        // 2.1.0 against local 2.0.5 runs the queries, while equal or older
                        // versions run nothing.
                        if (serverVersion.CompareTo(localdb_version) == 1)
                        {
                            flag = true;
                            List<string> str = versionDetails.db_query;
                            foreach (string qry in str)
                            {

                                try
                                {
                                    // A server entry may hold several statements separated by
                                    // semicolons, and they run in order. A failure is logged and
                                    // stops only the rest of that entry; the next entry still
                                    // runs.
                                    string[] val = qry.Split(';');
                                    foreach (string strqry in val)
                                    {
                                        int id = versionState.ExecuteQueryFromServer(strqry);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(ex, "Updating database to new vesion failed");
                                }
                            }
                        }

                    }
                    else if (File.Exists(xmlVersionPath))
                    {
                        // Reached when the meta table does not exist. Without the XML file no
                        // queries run, but the meta row is still rewritten below.
                        string xmlText = File.ReadAllText(xmlVersionPath);
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(xmlText);
                        System.Version localdb_version = new System.Version(xmlDocument.SelectSingleNode("Version/Db_Version").InnerText);
                        if (serverVersion.CompareTo(localdb_version) == 1)
                        {
                            flag = true;
                            List<string> str = versionDetails.db_query;
                            foreach (string qry in str)
                            {
                                try
                                {
                                    string[] val = qry.Split(';');
                                    foreach (string strqry in val)
                                    {
                                        int id = versionState.ExecuteQueryFromServer(strqry);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(ex, "Updating database to new vesion failed");
                                }
                            }
                        }


                    }
                    // The server's app version is stored in the global settings before it is
                    // compared with the running assembly's version.
                    var serverAppVersion = new System.Version(versionDetails.app_version);
                    var clientAppVersion = Assembly.GetExecutingAssembly().GetName().Version;
                    Settings.EnvironMentVariables.AppVersion = serverAppVersion.ToString();
                    string param = versionDetails.db_version;

                    // This delete-then-insert pair records the server's db_version as the local
                    // one, even when no queries ran. Single quotes are doubled so that a quote in
                    // the value stays inside the SQL literal.
                    string deletequery = " delete from fg_seltedor_meta where param = 'db_version'";
                    string addquery = " insert into fg_seltedor_meta (param,value) values ('db_version','" + param.Replace("'", "''") + "')";

                    IVersionControlService versionControlService = NinjectBootstrapper.GetConfiguredKernel().Get<IVersionControlService>();
                    versionControlService.ExecuteQueryFromServer(deletequery);
                    versionControlService.ExecuteQueryFromServer(addquery);


                    // Only a strictly newer server app version opens the modal update dialog,
                    // after any ClientApp_NewVersion folder in the temp path has been cleared.
                    if (serverAppVersion.CompareTo(clientAppVersion) == 1)
                    {
                        string tempWorkingDirectory = Path.GetTempPath() + "ClientApp_NewVersion";
                        if (Directory.Exists(tempWorkingDirectory))
                            Directory.Delete(tempWorkingDirectory, true);
                        UpdateDialog updtnDlg = new UpdateDialog();
                        updtnDlg.Owner = Application.Current.MainWindow;
                        updtnDlg.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ClientApp.LanguageResource.LanguageResource.AppGlobalExceptionEx + " (ERRORCODE-10002)", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);

                log.Error(ex, "ClientApp updation checking failed" + ex.Message);
                Environment.Exit(1);
            }
        }
        /// <summary>
        /// Sends the running assembly version, a fixed api_version and the local db version, and
        /// returns the server's version data. Errors, including an absent VersionData.xml, are
        /// logged and yield null.
        /// </summary>
        private async Task<ServerVersionDTO> GetVersionAndUpdate()
        {
            try
            {
                IVersionControlService versionState = NinjectBootstrapper.kernel.Get<IVersionControlService>();
                VersionDetailsDTO model = new VersionDetailsDTO();
                model.app_version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                model.api_version = "1.0.0";
                model.db_version = GetLocalDBVersion();

                return versionState.GetVersionData(model, appVersion);

            }
            catch (Exception ex)
            {
                log.Error(ex, "Getting version details from server failed");
                return null;
            }
        }
        /// <summary>
        /// Uses the same source rule as CheckForUpdation: the meta table when present, otherwise
        /// the Version/Db_Version node of VersionData.xml beside the executable. An absent file or
        /// node throws to the caller.
        /// </summary>
        private string GetLocalDBVersion()
        {
            IVersionControlService versionState = NinjectBootstrapper.GetConfiguredKernel().Get<IVersionControlService>();
            string q = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name='fg_seltedor_meta'";
            int count = versionState.IsTableAvailable(q);
            if (count > 0)
            {
                return versionState.GetDbVersion();
            }
            else
            {
                string[] cmdArgs = Environment.GetCommandLineArgs();
                string file = string.Empty;
                if (cmdArgs.Length > 0)
                    file = Directory.GetParent(cmdArgs[0])?.ToString() + "\\VersionData.xml";
                else
                    file = "./VersionData.xml";
                string xmlText = File.ReadAllText(file);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xmlText);
                string localdb_version = xmlDocument.SelectSingleNode("Version/Db_Version").InnerText;
                return localdb_version;
            }

        }

        #endregion Version

        #region Logic
        /// <summary>
        /// Recolours the three step buttons. workFlowstatus is taken from the first club and may be
        /// raised by SetMigrationStatus, and migration starts disabled and grey. Below step 3 only
        /// Contact Me is active. From 3, Contact Me is marked done and locked; from 4, registration
        /// is marked done as well. Contact status 10 or finance status 22 marks that migration as
        /// to be done in red and turns the migration button blue. Higher values mark it done in
        /// green and leave the button enabled but grey. Later blocks win, so contact 10 with
        /// finance 23 ends grey.
        /// </summary>
        private void SetWorkFlowStatus()
        {
            try
            {
                // With a single club there is nothing to copy, so the copy controls are hidden.
                if (basicDataDtoList.Count == 1)
                {
                    bdrcopy.Visibility = Visibility.Hidden;
                    CopymandateData.Visibility = Visibility.Hidden;
                    CopymandateAlbel.Visibility = Visibility.Hidden;
                }
                BrushConverter converter = new BrushConverter();
                if (basicDataDtoList.Count > 0)
                {
                    // All status reads and control updates below run through the control's
                    // dispatcher.
                    this.Dispatcher.Invoke(() =>
                    {

                        workFlowstatus = basicDataDtoList[0].WorkflowStatusId;
                        SetMigrationStatus();
                        btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = false, System.Windows.Threading.DispatcherPriority.Background);
                        btnMigration.Dispatcher.Invoke(() => btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd"), System.Windows.Threading.DispatcherPriority.Background);
                        btnMigration.Dispatcher.Invoke(() => btnMigration.Foreground = (Brush)converter.ConvertFromString("#303030"), System.Windows.Threading.DispatcherPriority.Background);

                        if (workFlowstatus >= 3)
                        {
                            CopymandateData.Dispatcher.Invoke(() => CopymandateData.IsEnabled = false, System.Windows.Threading.DispatcherPriority.Background);
                            tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Foreground = Brushes.Green, System.Windows.Threading.DispatcherPriority.Background);
                            tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = ClientApp.LanguageResource.LanguageResource.Done, System.Windows.Threading.DispatcherPriority.Background);
                            btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = false, System.Windows.Threading.DispatcherPriority.Background);
                            btnContactMe.Dispatcher.Invoke(() => btnContactMe.Background = (Brush)converter.ConvertFromString("#dddddd"), System.Windows.Threading.DispatcherPriority.Background);
                            btnContactMe.Dispatcher.Invoke(() => btnContactMe.Foreground = (Brush)converter.ConvertFromString("#303030"), System.Windows.Threading.DispatcherPriority.Background);


                            if (workFlowstatus >= 4)
                            {
                                tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Foreground = Brushes.Green, System.Windows.Threading.DispatcherPriority.Background);
                                tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = ClientApp.LanguageResource.LanguageResource.Done, System.Windows.Threading.DispatcherPriority.Background);
                                btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = true, System.Windows.Threading.DispatcherPriority.Background);
                                btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd"), System.Windows.Threading.DispatcherPriority.Background);
                                btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030"), System.Windows.Threading.DispatcherPriority.Background);

                            }
                            if (workFlowstatus >= 3)
                            {

                                int contactstatus = _migrationService.GetContactMigrationStatus();
                                int financeStatus = _migrationService.GetFinanceMigrationStatus();

                                // Migration can be enabled only when the contact status is at
                                // least 10 or the finance status at least 22. In every other case
                                // it keeps the disabled grey state set at the top.
                                if (contactstatus >= 10 || financeStatus >= 22)
                                {
                                    if (contactstatus == 10)
                                    {
                                        tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Red, System.Windows.Threading.DispatcherPriority.Background);
                                        tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = ClientApp.LanguageResource.LanguageResource.ToBeDone, System.Windows.Threading.DispatcherPriority.Background);
                                        btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, System.Windows.Threading.DispatcherPriority.Background);
                                        btnMigration.Background = (Brush)converter.ConvertFromString("#085394");
                                        btnMigration.Foreground = (Brush)converter.ConvertFromString("#ffffff");
                                    }
                                    if (financeStatus == 22)
                                    {
                                        tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Red, System.Windows.Threading.DispatcherPriority.Background);
                                        tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = ClientApp.LanguageResource.LanguageResource.ToBeDone, System.Windows.Threading.DispatcherPriority.Background);
                                        btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, System.Windows.Threading.DispatcherPriority.Background);
                                        btnMigration.Background = (Brush)converter.ConvertFromString("#085394");
                                        btnMigration.Foreground = (Brush)converter.ConvertFromString("#ffffff");
                                    }
                                    if (contactstatus > 10)
                                    {
                                        tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Green, System.Windows.Threading.DispatcherPriority.Background);
                                        tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = ClientApp.LanguageResource.LanguageResource.Done, System.Windows.Threading.DispatcherPriority.Background);
                                        btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, System.Windows.Threading.DispatcherPriority.Background);
                                        btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd");
                                        btnMigration.Foreground = (Brush)converter.ConvertFromString("#000000");
                                    }
                                    if (financeStatus > 22)
                                    {
                                        tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Green, System.Windows.Threading.DispatcherPriority.Background);
                                        tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = ClientApp.LanguageResource.LanguageResource.Done, System.Windows.Threading.DispatcherPriority.Background);
                                        btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, System.Windows.Threading.DispatcherPriority.Background);
                                        btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd");
                                        btnMigration.Foreground = (Brush)converter.ConvertFromString("#000000");
                                    }
                                }
                                else if (_migrationService.GetContactMigrationStatus() == -1)
                                {
                                    btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = false, System.Windows.Threading.DispatcherPriority.Background);
                                    btnMigration.Dispatcher.Invoke(() => btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd"), System.Windows.Threading.DispatcherPriority.Background);
                                    btnMigration.Dispatcher.Invoke(() => btnMigration.Foreground = (Brush)converter.ConvertFromString("#303030"), System.Windows.Threading.DispatcherPriority.Background);
                                }
                            }
                            else
                            {
                                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = false, System.Windows.Threading.DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd"), System.Windows.Threading.DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.Foreground = (Brush)converter.ConvertFromString("#303030"), System.Windows.Threading.DispatcherPriority.Background);
                            }

                        }

                        else
                        {
                            tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Foreground = Brushes.Red, System.Windows.Threading.DispatcherPriority.Background);
                            tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = ClientApp.LanguageResource.LanguageResource.ToBeDone, System.Windows.Threading.DispatcherPriority.Background);
                            btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = true, System.Windows.Threading.DispatcherPriority.Background);
                            btnContactMe.Background = (Brush)converter.ConvertFromString("#085394");
                            btnContactMe.Foreground = (Brush)converter.ConvertFromString("#ffffff");

                            btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = false, System.Windows.Threading.DispatcherPriority.Background);
                            btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd");
                            btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030");

                            btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = false, System.Windows.Threading.DispatcherPriority.Background);
                            btnMigration.Dispatcher.Invoke(() => btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd"), System.Windows.Threading.DispatcherPriority.Background);
                            btnMigration.Dispatcher.Invoke(() => btnMigration.Foreground = (Brush)converter.ConvertFromString("#303030"), System.Windows.Threading.DispatcherPriority.Background);

                        }
                    });

                }
            }
            catch (Exception ex)
            {
                log.Debug("Exception in setworkflow -> " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the first club's contact and address data onto every other club, then rebuilds
        /// the accordion from the edited view models. The first item's combo selections are read
        /// into its view model first (nothing selected becomes 0 or null), so the copied values
        /// match the screen. Club name and ClubId are not copied, and each copied item's hashed ID
        /// is recomputed.
        /// </summary>
        public void CopyMandates()
        {
            try
            {

                List<object> list = new List<object>();
                int i = 0;
                foreach (AccordionItem accItem in accClubDetails.Items)
                {
                    ClubDetailsView clubDetailsView = (ClubDetailsView)accItem.Content;

                    Countries selectedCountry = (Countries)clubDetailsView.cmbCountry.SelectedItem;
                    Applications.DTO.CountryDTO selectedRegion = (Applications.DTO.CountryDTO)clubDetailsView.cmbRegion.SelectedItem;
                    OccupationClass selectedOccupation = (OccupationClass)clubDetailsView.cmbOccupation.SelectedItem;
                    CorrespondenceLanguageClass selectedLanguage = (CorrespondenceLanguageClass)clubDetailsView.cmbLanguage.SelectedItem;
                    SalutaionClass selectedSalutation = (SalutaionClass)clubDetailsView.cmbSalutation.SelectedItem;
                    GenderClass selectedGender = (GenderClass)clubDetailsView.cmbGender.SelectedItem;


                    if (i == 0)
                    {

                        basicDataViewModel1 = (BasicDetailsViewModel)clubDetailsView.DataContext;
                        if (selectedCountry != null) basicDataViewModel1.CountryId = selectedCountry.Id; else basicDataViewModel1.CountryId = 0;
                        if (selectedRegion != null) basicDataViewModel1.RegionId = selectedRegion.Id; else basicDataViewModel1.RegionId = 0;
                        if (selectedOccupation != null) basicDataViewModel1.OccupationId = selectedOccupation.OccupationId; else basicDataViewModel1.OccupationId = 0;

                        if (selectedLanguage != null) basicDataViewModel1.CorrespondenceLanguage = selectedLanguage.LanguageCulture; else basicDataViewModel1.CorrespondenceLanguage = null;
                        if (selectedSalutation != null) basicDataViewModel1.Salutation = selectedSalutation.SalutationType; else basicDataViewModel1.Salutation = null;
                        if (selectedGender != null) basicDataViewModel1.Gender = selectedGender.GenderType; else basicDataViewModel1.Gender = null;

                        list.Add(basicDataViewModel1);
                        i++;

                    }
                    else
                    {
                        basicDataViewModel = (BasicDetailsViewModel)clubDetailsView.DataContext;
                        basicDataViewModel.HashedCmClubID = SetHasehdID(basicDataViewModel);
                        basicDataViewModel.Numberofmembers = basicDataViewModel1.Numberofmembers;
                        basicDataViewModel.Website = basicDataViewModel1.Website;
                        basicDataViewModel.ClubFoundingYear = basicDataViewModel1.ClubFoundingYear;
                        basicDataViewModel.Street = basicDataViewModel1.Street;
                        basicDataViewModel.POBox = basicDataViewModel1.POBox;
                        basicDataViewModel.CareOf = basicDataViewModel1.CareOf;
                        basicDataViewModel.ZipCode = basicDataViewModel1.ZipCode;
                        basicDataViewModel.CorrespondenceLanguage = basicDataViewModel1.CorrespondenceLanguage;
                        basicDataViewModel.CountryId = basicDataViewModel1.CountryId;
                        basicDataViewModel.RegionId = basicDataViewModel1.RegionId;
                        basicDataViewModel.OccupationId = basicDataViewModel1.OccupationId;
                        basicDataViewModel.FirstName = basicDataViewModel1.FirstName;
                        basicDataViewModel.LastName = basicDataViewModel1.LastName;
                        basicDataViewModel.Salutation = basicDataViewModel1.Salutation;
                        basicDataViewModel.Gender = basicDataViewModel1.Gender;
                        basicDataViewModel.Email = basicDataViewModel1.Email;
                        basicDataViewModel.Mobile = basicDataViewModel1.Mobile;
                        basicDataViewModel.desired_date = basicDataViewModel1.desired_date;
                        basicDataViewModel.desired_time = basicDataViewModel1.desired_time;
                        basicDataViewModel.Message = basicDataViewModel1.Message;
                        basicDataViewModel.Location = basicDataViewModel1.Location;

                        // Sets the six-character display ID. From step 3 on it is the first six
                        // characters of ClubId, so ABCDEFGH gives ABCDEF, and a shorter ClubId
                        // keeps the previous HashedID. Before step 3 it is the first six
                        // characters of the encrypted HashedCmClubID.
                        if (workFlowstatus >= 3)
                        {
                            if (basicDataViewModel.ClubId.Length > 6)
                            {
                                basicDataViewModel.HashedID = basicDataViewModel.ClubId.Substring(0, 6);
                            }
                            else basicDataViewModel.HashedID = basicDataViewModel.HashedID; 
                        }
                        else
                            basicDataViewModel.HashedID = basicDataViewModel.HashedCmClubID.Substring(0, 6);
                        list.Add(basicDataViewModel);

                    }



                }

                // Items are rebuilt with new ClubDetailsView instances. SetLists reloads each
                // item's option lists and selections before the item is added.
                accClubDetails.Items.Clear();
                foreach (var item in list)
                {
                    BasicDetailsViewModel itemViewModel = item as BasicDetailsViewModel;
                    ClubDetailsView clubDetailsView = new ClubDetailsView();
                    clubDetailsView.DataContext = itemViewModel;
                    SetLists(itemViewModel);
                    AccordionItem accActiItem = new AccordionItem { Header = itemViewModel.ClubName, Content = clubDetailsView };
                    accClubDetails.Items.Add(accActiItem);
                }


            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Rebuilds every accordion item after a language change. SetWorkFlowStatus runs first, so
        /// workFlowstatus is current for the hashed-ID choice. Each item's combo selections are
        /// read back (nothing selected becomes 0 or null) and the view model is replaced by a new
        /// one built from it. The hashed IDs are recomputed, and SetLists refetches the option
        /// lists and restores the selections. Failures are logged.
        /// </summary>
        public void SetClubDetails_Lang()
        {

            List<object> list = new List<object>();
            SetWorkFlowStatus();
            int flag = 0;
            try
            {
                foreach (AccordionItem accItem in accClubDetails.Items)
                {
                    ClubDetailsView clubDetailsView = (ClubDetailsView)accItem.Content;
                    basicDataViewModel = (BasicDetailsViewModel)clubDetailsView.DataContext;

                    Countries selectedCountry = (Countries)clubDetailsView.cmbCountry.SelectedItem;
                    Applications.DTO.CountryDTO selectedRegion = (Applications.DTO.CountryDTO)clubDetailsView.cmbRegion.SelectedItem;
                    OccupationClass selectedOccupation = (OccupationClass)clubDetailsView.cmbOccupation.SelectedItem;
                    CorrespondenceLanguageClass selectedLanguage = (CorrespondenceLanguageClass)clubDetailsView.cmbLanguage.SelectedItem;
                    SalutaionClass selectedSalutation = (SalutaionClass)clubDetailsView.cmbSalutation.SelectedItem;
                    GenderClass selectedGender = (GenderClass)clubDetailsView.cmbGender.SelectedItem;

                    basicDataViewModel = (BasicDetailsViewModel)clubDetailsView.DataContext;
                    if (selectedCountry != null) basicDataViewModel.CountryId = selectedCountry.Id; else basicDataViewModel.CountryId = 0;
                    if (selectedRegion != null) basicDataViewModel.RegionId = selectedRegion.Id; else basicDataViewModel.RegionId = 0;
                    if (selectedOccupation != null) basicDataViewModel.OccupationId = selectedOccupation.OccupationId; else basicDataViewModel.OccupationId = 0;

                    if (selectedLanguage != null) basicDataViewModel.CorrespondenceLanguage = selectedLanguage.LanguageCulture; else basicDataViewModel.CorrespondenceLanguage = null;
                    if (selectedSalutation != null) basicDataViewModel.Salutation = selectedSalutation.SalutationType; else basicDataViewModel.Salutation = null;
                    if (selectedGender != null) basicDataViewModel.Gender = selectedGender.GenderType; else basicDataViewModel.Gender = null;

                    basicDataViewModel = MapDtoToView_Lang(basicDataViewModel);
                    basicDataViewModel.HashedCmClubID = SetHasehdID(basicDataViewModel);
                    if (workFlowstatus >= 3)
                    {
                        if (basicDataViewModel.ClubId.Length > 6)
                        {
                            basicDataViewModel.HashedID = basicDataViewModel.ClubId.Substring(0, 6);
                        }
                        else basicDataViewModel.HashedID = basicDataViewModel.HashedID;
                    }
                    else
                        basicDataViewModel.HashedID = basicDataViewModel.HashedCmClubID.Substring(0, 6);
                    list.Add(basicDataViewModel);
                    // Sorting and grouping of the item collection follow the current thread
                    // culture.
                    accClubDetails.Items.Culture = Thread.CurrentThread.CurrentCulture;

                }

                accClubDetails.Items.Clear();
                foreach (var item in list)
                {
                    BasicDetailsViewModel itemViewModel = item as BasicDetailsViewModel;
                    ClubDetailsView clubDetailsView = new ClubDetailsView();
                    clubDetailsView.DataContext = itemViewModel;
                    SetLists(itemViewModel);

                    AccordionItem accActiItem = new AccordionItem { Header = itemViewModel.ClubName, Content = clubDetailsView };

                    accClubDetails.Items.Add(accActiItem);
                }


            }
            catch (Exception ex)
            {
                log.Error(ex, "Contact details display failed");
            }
        }


        /// <summary>
        /// Builds one accordion item per DTO, headed by the club name. Each view model gets an
        /// encrypted HashedCmClubID and a six-character HashedID chosen by workFlowstatus, as last
        /// set by SetWorkFlowStatus or SetMigrationStatus. At step 3 or above, a ClubId of six
        /// characters or fewer is used whole. A null or empty list leaves the accordion empty.
        /// After an exception the items built so far stay and the error is logged.
        /// </summary>
        public void SetClubDetails(List<ClubContactDetailsDto> basicDataDtoList)
        {
            accClubDetails.Items.Clear();
            try
            {
                if (basicDataDtoList != null && basicDataDtoList.Count > 0)
                {
                    foreach (var item in basicDataDtoList)
                    {
                        ClubDetailsView clubDetailsView = new ClubDetailsView();


                        basicDataViewModel = MapDtoToView(item);
                        basicDataViewModel.HashedCmClubID = SetHasehdID(basicDataViewModel);

                        if (workFlowstatus >= 3)
                        {
                            if (basicDataViewModel.ClubId.Length > 6)
                                basicDataViewModel.HashedID = basicDataViewModel.ClubId.Substring(0, 6);
                            else basicDataViewModel.HashedID = basicDataViewModel.ClubId;
                        }
                        else {
                            basicDataViewModel.HashedID = basicDataViewModel.HashedCmClubID.Substring(0, 6); ;

                        }

                        SetLists(basicDataViewModel);
                        clubDetailsView.DataContext = basicDataViewModel;




                        AccordionItem accActiItem = new AccordionItem { Header = item.ClubName, Content = clubDetailsView };

                        accClubDetails.Items.Add(accActiItem);
                        accClubDetails.Items.Culture = Thread.CurrentThread.CurrentCulture;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Contact details display failed");
            }
        }

        /// <summary>
        /// Joins the service's mandate ID and the club ID with ##__## and encrypts the result with
        /// the installation_id from the application state. Mandate M1 and club C7 give the
        /// plaintext M1##__##C7. It needs applicationState, so LoadDataInternal must have run.
        /// </summary>
        private string SetHasehdID(BasicDetailsViewModel basicDataViewModel)
        {
            string cmMandateId = _basicDataService.SetHasehdID();
            return Security.Encrypt(cmMandateId + "##__##" + basicDataViewModel.ClubId, applicationState.GetValue<string>("installation_id"));
        }

        /// <summary>
        /// Copies every DTO field into a new view model, with the DTO's Region becoming RegionId.
        /// The caller fills the hashed IDs and option lists afterwards.
        /// </summary>
        public BasicDetailsViewModel MapDtoToView(ClubContactDetailsDto basicDataDto)
        {
            return new BasicDetailsViewModel
            {
                ClubName = basicDataDto.ClubName,
                Numberofmembers = basicDataDto.Numberofmembers,
                FirstName = basicDataDto.FirstName,
                LastName = basicDataDto.LastName,
                Website = basicDataDto.Website,
                Salutation = basicDataDto.Salutation,
                Gender = basicDataDto.Gender,
                Email = basicDataDto.Email,
                Mobile = basicDataDto.Mobile,
                Message = basicDataDto.Message,
                OccupationId = basicDataDto.OccupationId,
                Location = basicDataDto.Location,
                POBox = basicDataDto.POBox,
                Street = basicDataDto.Street,
                ZipCode = basicDataDto.ZipCode,
                CareOf = basicDataDto.CareOf,
                ClubFoundingYear = basicDataDto.ClubFoundingYear,
                ClubId = basicDataDto.ClubId,
                CorrespondenceLanguage = basicDataDto.CorrespondenceLanguage,
                CountryId = basicDataDto.CountryId,
                Id = basicDataDto.Id,
                AddressID = basicDataDto.AddressID,
                ContactID = basicDataDto.ContactID,
                RegionId = basicDataDto.Region,
                WorkflowStatusId = basicDataDto.WorkflowStatusId,
                cm_mandate_id = basicDataDto.cm_mandate_id,
                desired_date = basicDataDto.desired_date,
                desired_time = basicDataDto.desired_time,
            };
        }

        /// <summary>
        /// Returns a new BasicDetailsViewModel built by its constructor from the given one, so the
        /// rebuilt item is bound to a different instance than before.
        /// </summary>
        public BasicDetailsViewModel MapDtoToView_Lang(BasicDetailsViewModel viewModel)
        {
            return new BasicDetailsViewModel(viewModel);
        }

        #endregion Logic

        #region Event Handler
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            dlhContactMe.IsOpen = false;
        }

        /// <summary>
        /// Confirms the submission. It runs the version check again, sets flag so
        /// SaveBasicDetailsAsync skips the prompt, and submits through btnContactMe_Click.
        /// </summary>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            CheckForUpdation();
            flag = 1;
            dlhContactMe.IsOpen = false;
            btnContactMe_Click(sender, e);
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            dlhContactMe.IsOpen = false;
        }

        /// <summary>
        /// Reads every item's combo selections back into its view model. A missing ID becomes 0,
        /// and a missing language, salutation or gender becomes the string 0, the marker the error
        /// listing in SaveBasicDetailsAsync checks for. The view models are mapped, with the hashed
        /// club ID, into basicDataDtoList, which SaveBasicDetailsAsync sends. Any exception resets
        /// Contact Me to to-be-done, hides the progress bar and shows the failure message.
        /// </summary>
        private async void btnContactMe_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<BasicDetailsViewModel> basicDataViewModelList = new List<BasicDetailsViewModel>();
                foreach (AccordionItem accItem in accClubDetails.Items)
                {
                    ClubDetailsView clubDetailsView = (ClubDetailsView)accItem.Content;
                    Countries selectedCountry = (Countries)clubDetailsView.cmbCountry.SelectedItem;
                    CountryDTO selectedRegion = (CountryDTO)clubDetailsView.cmbRegion.SelectedItem;
                    OccupationClass selectedOccupation = (OccupationClass)clubDetailsView.cmbOccupation.SelectedItem;
                    CorrespondenceLanguageClass selectedLanguage = (CorrespondenceLanguageClass)clubDetailsView.cmbLanguage.SelectedItem;
                    SalutaionClass selectedSalutation = (SalutaionClass)clubDetailsView.cmbSalutation.SelectedItem;
                    GenderClass selectedGender = (GenderClass)clubDetailsView.cmbGender.SelectedItem;

                    basicDataViewModel = (BasicDetailsViewModel)clubDetailsView.DataContext;
                    if (selectedCountry != null) basicDataViewModel.CountryId = selectedCountry.Id; else basicDataViewModel.CountryId = 0;
                    if (selectedRegion != null) basicDataViewModel.RegionId = selectedRegion.Id; else basicDataViewModel.RegionId = 0;
                    if (selectedOccupation != null) basicDataViewModel.OccupationId = selectedOccupation.OccupationId; else basicDataViewModel.OccupationId = 0;

                    if (selectedLanguage != null) basicDataViewModel.CorrespondenceLanguage = selectedLanguage.LanguageCulture; else basicDataViewModel.CorrespondenceLanguage = "0";
                    if (selectedSalutation != null) basicDataViewModel.Salutation = selectedSalutation.SalutationType; else basicDataViewModel.Salutation = "0";
                    if (selectedGender != null) basicDataViewModel.Gender = selectedGender.GenderType; else basicDataViewModel.Gender = "0";

                    basicDataViewModelList.Add(basicDataViewModel);
                }

                basicDataDtoList = MapViewIntoDtoList(basicDataViewModelList);

                // SaveBasicDetailsAsync contains no await, so it runs to completion on the calling
                // thread before the next line. Dispatcher.Invoke is used either way.
                await SaveBasicDetailsAsync().ConfigureAwait(false);


                progressBarContactMe.Dispatcher.Invoke(() =>
                        progressBarContactMe.Visibility = Visibility.Hidden, System.Windows.Threading.DispatcherPriority.Background);

            }
            catch (Exception ex)
            {
                progressBarContactMe.Dispatcher.Invoke(() =>
                        progressBarContactMe.Visibility = Visibility.Hidden, System.Windows.Threading.DispatcherPriority.Background);
                tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Foreground = Brushes.Red, System.Windows.Threading.DispatcherPriority.Background);
                tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = ClientApp.LanguageResource.LanguageResource.ToBeDone, System.Windows.Threading.DispatcherPriority.Background);
                btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = true, System.Windows.Threading.DispatcherPriority.Background);
                ShowDialog(tbkFailed);
                log.Error(ex, "Contact details submission failed");
            }

        }

        /// <summary>
        /// Validates every item, but submits only on the last item and only when no earlier item
        /// failed. With three valid items mandatorCount falls 2, 1, 0, and the third pass submits;
        /// one invalid earlier item sets isError and blocks submission. Invalid items turn red and
        /// their missing fields go into the error dialog. With flag 0 it opens the confirmation
        /// instead. Online, the list goes to the server; offline, it is saved locally.
        /// SetWorkFlowStatus runs at the end unless the method returns early.
        /// </summary>
        private async Task SaveBasicDetailsAsync()
        {
            int isError = 0;
            int mandatorCount = accClubDetails.Items.Count;
            StringBuilder errors = new StringBuilder();
            int MandatorIndex = 0;

            string erMandators = string.Empty;
            bool mobflag = true;
            foreach (AccordionItem accItem in accClubDetails.Items)
            {
                MandatorIndex++;
                // Clears a red background left by an earlier failed validation before the item is
                // checked again.
                accItem.ClearValue(BackgroundProperty);
                ClubDetailsView clubDetailsView = (ClubDetailsView)accItem.Content;
                basicDataViewModel = (BasicDetailsViewModel)clubDetailsView.DataContext;

                mandatorCount--;

                if (((BasicDetailsViewModel)clubDetailsView.DataContext).Validate())
                {
                    // Valid items that are not last, or that come after an invalid one, fall to
                    // the continue below.
                    if (mandatorCount == 0 && isError == 0)
                    {

                        clubDetailsView.tbkLanguageError.Visibility = Visibility.Hidden;
                        clubDetailsView.tbkOccupationError.Visibility = Visibility.Hidden;
                        clubDetailsView.tbkGenderError.Visibility = Visibility.Hidden;
                        clubDetailsView.tbkSalutationError.Visibility = Visibility.Hidden;
                        clubDetailsView.tbkCountryError.Visibility = Visibility.Hidden;
                        clubDetailsView.tbkRegionError.Visibility = Visibility.Hidden;

                        // First valid attempt: show the confirmation and return. btnYes_Click then
                        // sets flag and calls btnContactMe_Click again.
                        if (flag == 0)
                        {
                            dlhContactMe.IsOpen = true;
                            tbkConfirm.Visibility = Visibility.Visible;
                            btnYes.Visibility = Visibility.Visible;
                            btnNo.Visibility = Visibility.Visible;
                            tbkErrors.Visibility = Visibility.Hidden;
                            tbkFailed.Visibility = Visibility.Hidden;
                            tbkSuccess.Visibility = Visibility.Hidden;
                            tbkSupport.Visibility = Visibility.Hidden;
                            btnOk.Visibility = Visibility.Hidden;
                            return;
                        }
                        else
                        {

                            if (CheckForInternetConnection())
                            {
                                tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Foreground = Brushes.Orange, System.Windows.Threading.DispatcherPriority.Background);
                                tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = ClientApp.LanguageResource.LanguageResource.StartedNotFinished, System.Windows.Threading.DispatcherPriority.Background);
                                btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = false, System.Windows.Threading.DispatcherPriority.Background);


                                log.SetProperty("user", basicDataViewModel.FirstName + " " + basicDataViewModel.LastName);
                                log.Debug("Basic contact details are fetched from clubmaker information");
                                // Desired dates entered as day-first en-GB text are rewritten in
                                // the round-trip ISO 8601 O format before sending; blank dates
                                // stay as they are.
                                var culture = new CultureInfo("en-GB");

                                foreach (var item in basicDataDtoList)
                                {
                                    if (item.desired_date.Trim().Length != 0)
                                    {
                                        item.desired_date = DateTime.Parse(item.desired_date, culture, DateTimeStyles.None).ToString("O");
                                    }
                                }
                                // A non-empty message in the reply queues the update dialog on the
                                // dispatcher and stops here. Otherwise an empty Status means
                                // failure and any other Status means success.
                                var result = _basicDataService.SaveBasicDetailsList(basicDataDtoList, appVersion);
                                if (!String.IsNullOrEmpty(result.message))
                                {
                                    this.Dispatcher.BeginInvoke((Action)(() =>
                                    {
                                        UpdateDialog updtnDlg = new UpdateDialog();
                                        updtnDlg.Owner = Application.Current.MainWindow;
                                        updtnDlg.ShowDialog();
                                    }), System.Windows.Threading.DispatcherPriority.Background);
                                    return;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(result.Status))
                                    {
                                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Foreground = Brushes.Red, System.Windows.Threading.DispatcherPriority.Background);
                                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = ClientApp.LanguageResource.LanguageResource.ToBeDone, System.Windows.Threading.DispatcherPriority.Background);
                                        btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = true, System.Windows.Threading.DispatcherPriority.Background);
                                        log.Error("Contact details submission failed");

                                        ShowDialog(tbkFailed);
                                    }
                                    else
                                    {
                                        progressBarContactMe.Dispatcher.Invoke(() =>
                                            progressBarContactMe.Visibility = Visibility.Hidden, System.Windows.Threading.DispatcherPriority.Background);
                                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Foreground = Brushes.Green, System.Windows.Threading.DispatcherPriority.Background);
                                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = ClientApp.LanguageResource.LanguageResource.Done, System.Windows.Threading.DispatcherPriority.Background);
                                        btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = false, System.Windows.Threading.DispatcherPriority.Background);

                                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = true, System.Windows.Threading.DispatcherPriority.Background);
                                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#085394"), System.Windows.Threading.DispatcherPriority.Background);
                                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#ffffff"), System.Windows.Threading.DispatcherPriority.Background);


                                        // On success, the stored workflowstatus is refreshed from
                                        // CheckAppStatus, which yields 1 if reading the status
                                        // fails. The local applicationState here hides the field
                                        // of the same name.
                                        int status = CheckAppStatus();
                                        IApplicationState applicationState = NinjectBootstrapper.kernel.Get<IApplicationState>();
                                        if (applicationState.IsKeyAvailable("workflowstatus"))
                                            applicationState.RemoveValue("workflowstatus");
                                        applicationState.SetValue("workflowstatus", status);
                                        _serverDataService.UpdateLastAccessed();
                                        log.Info("Contact details has been submitted to the server");

                                        ShowDialog(tbkSuccess);
                                        flag = 1;
                                    }
                                }


                            }
                            else
                            {
                                // Offline, the list is stored locally through
                                // SaveBasicDetailsToDB, and the support message is shown in place
                                // of the success one.
                                string result = _basicDataService.SaveBasicDetailsToDB(basicDataDtoList);
                                _serverDataService.UpdateLastAccessed();
                                log.Info("Contact details submission failed - no internet connection");
                                ShowDialog(tbkSupport);
                            }
                        }
                    }
                    else
                        continue;
                }
                else
                {
                    // Builds one line per invalid item: the club name, or Mandator plus the item's
                    // 1-based position when the name is empty, followed by the missing fields.
                    string mandatError = string.Empty;

                    if (basicDataViewModel.ClubName.Length == 0)
                    {
                        erMandators = erMandators + "\r\n Mandator" + MandatorIndex.ToString();
                    }
                    else
                    {
                        erMandators = erMandators + "\r\n" + basicDataViewModel.ClubName;
                    }

                    if (basicDataViewModel.ClubName.Length == 0)
                    {
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.ClubTitle;
                    }
                    if (basicDataViewModel.FirstName.Length == 0)
                    {
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.FirstName;
                    }
                    if (basicDataViewModel.LastName.Length == 0)
                    {
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.LastName;
                    }
                    if (basicDataViewModel.ZipCode.Length == 0)
                    {
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.ZipCode;
                    }
                    if (basicDataViewModel.Email.Length == 0)
                    {
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.Email;
                    }
                    if (basicDataViewModel.Location.Length == 0)
                    {
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.City;
                    }
                    if (basicDataViewModel.Street.Length == 0)
                    {
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.Street;
                    }
                    // The string 0 is the marker btnContactMe_Click writes for an empty selection.
                    // These three fields also show their own error text inside the item.
                    if (basicDataViewModel.CorrespondenceLanguage == "0")
                    {
                        clubDetailsView.tbkLanguageError.Visibility = Visibility.Visible;
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.CorresLanguage;
                    }
                    if (basicDataViewModel.Salutation == "0")
                    {
                        clubDetailsView.tbkSalutationError.Visibility = Visibility.Visible;
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.SalutationType;
                    }
                    if (basicDataViewModel.Gender == "0")
                    {
                        clubDetailsView.tbkGenderError.Visibility = Visibility.Visible;
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.Gender;
                    }
                    if (!(basicDataViewModel.OccupationId > 0))
                    {
                        clubDetailsView.tbkOccupationError.Visibility = Visibility.Visible;
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.Occupation;
                    }
                    if (!(basicDataViewModel.CountryId > 0))
                    {
                        clubDetailsView.tbkCountryError.Visibility = Visibility.Visible;
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.Country;
                    }
                    // A region is required only while the region combo is enabled.
                    if (clubDetailsView.cmbRegion.IsEnabled == true)
                    {
                        if (!(basicDataViewModel.RegionId > 0))
                        {
                            clubDetailsView.tbkRegionError.Visibility = Visibility.Visible;
                            mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.Region;
                        }
                    }
                    if (basicDataViewModel.Mobile.Length == 0)
                    {
                        mandatError = mandatError + " , " + ClientApp.LanguageResource.LanguageResource.Mobile;
                    }

                    // Each field name was appended with a leading separator, so Substring(2) drops
                    // the first two characters: " , A , B" becomes " A , B". mobflag goes false
                    // whenever any named field is missing.
                    if (mandatError.Length != 0)
                    {
                        mandatError = mandatError.Substring(2);
                        mobflag = false;
                    }
                    erMandators = erMandators + " -> " + mandatError;

                    isError = 1;
                    accItem.Background = Brushes.Firebrick;
                }
                _serverDataService.UpdateLastAccessed();
            }
            // The detailed list is shown only when some named field was missing. If Validate
            // failed for other reasons, the generic ErrorMessage text is shown. Substring(1) drops
            // the carriage return that begins the first entry.
            if (isError == 1)
            {
                if (!mobflag)
                {
                    erMandators = erMandators.Substring(1);
                    log.Warn("Contact Me - Mandatory fields are missing" + erMandators);
                    tbkErrors.Text = ClientApp.LanguageResource.LanguageResource.ContactMeErrors + erMandators;
                }
                else
                    tbkErrors.Text = ClientApp.LanguageResource.LanguageResource.ErrorMessage;
                ShowDialog(tbkErrors);
            }
            SetWorkFlowStatus();

        }
        /// <summary>
        /// Empty input counts as valid. Otherwise the text must match the current culture's short
        /// date pattern exactly (dd/MM/yyyy under en-GB) and must not be before today. Today
        /// passes; text that cannot be parsed, or an earlier day, returns false.
        /// </summary>
        public bool ValidateDesiredDate(string desired_dateInt)
        {
            if (string.IsNullOrEmpty(desired_dateInt))
                return true;

            try
            {
                var date = DateTime.ParseExact(desired_dateInt, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, null);

                if (date.Date < DateTime.Now.Date)
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the shared message dialog showing only the given text block and the OK button; all
        /// other message blocks and the Yes/No buttons are hidden first. Every change goes through
        /// the dispatcher, so callers need not be on the UI thread.
        /// </summary>
        private void ShowDialog(TextBlock tbkControl)
        {
            tbkErrors.Dispatcher.Invoke(() => tbkErrors.Visibility = Visibility.Hidden);
            tbkFailed.Dispatcher.Invoke(() => tbkFailed.Visibility = Visibility.Hidden);
            tbkSuccess.Dispatcher.Invoke(() => tbkSuccess.Visibility = Visibility.Hidden);
            tbkSupport.Dispatcher.Invoke(() => tbkSupport.Visibility = Visibility.Hidden);
            tbkConfirm.Dispatcher.Invoke(() => tbkConfirm.Visibility = Visibility.Hidden);
            btnYes.Dispatcher.Invoke(() => btnYes.Visibility = Visibility.Hidden);
            btnNo.Dispatcher.Invoke(() => btnNo.Visibility = Visibility.Hidden);
            dlhContactMe.Dispatcher.Invoke(() => dlhContactMe.IsOpen = true);
            btnOk.Dispatcher.Invoke(() => btnOk.Visibility = Visibility.Visible);
            tbkControl.Dispatcher.Invoke(() => tbkControl.Visibility = Visibility.Visible);
        }

        /// <summary>
        /// Counts the network as up when the configured intermediate-server URL opens; opening the
        /// stream is enough and nothing is read. Any exception falls back to
        /// CheckforInterConnectionEx, including one from first removing the ClientApp_NewVersion
        /// folder without its contents. The method is static, so it works before the view has
        /// loaded.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                if (Directory.Exists(Settings.EnvironMentVariables.APPPath + "\\ClientApp_NewVersion"))
                    Directory.Delete(Settings.EnvironMentVariables.APPPath + "\\ClientApp_NewVersion");
                string url = ConfigurationManager.AppSettings["LanreLorIntermediateServer:DomainUrl"];
                using (var client = new WebClient())
                {
                    using (var stream = client.OpenRead(url))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return CheckforInterConnectionEx();
            }
        }
        /// <summary>
        /// Fallback probe against a fixed public site; it returns true only if that stream opens.
        /// </summary>
        private static bool CheckforInterConnectionEx()
        {
            try
            {
                using (var client = new WebClient())
                using (var stream = client.OpenRead("https://google.com"))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the workflow status from the local database through the server data service; on
        /// failure it logs and returns 1.
        /// </summary>
        int CheckAppStatus()
        {
            try
            {
                int status = _serverDataService.GetStatusFromDB();
                return status;
            }
            catch (Exception ex)
            {
                log.Error("Status check failed", ex.ToString());
            }
            return 1;
        }

        /// <summary>
        /// Maps for submission. ClubId carries the encrypted HashedCmClubID instead of the plain
        /// club ID, and cm_mandate_id and the desired date and time are included. Salutation and
        /// Gender are lowercased. Any exception returns an empty list.
        /// </summary>
        private List<ClubContactDetailsDto> MapViewIntoDtoList(List<BasicDetailsViewModel> basicDataViewModel)
        {
            try
            {

                return basicDataViewModel.Select(x => new ClubContactDetailsDto
                {
                    Id = x.Id,
                    ClubName = x.ClubName,
                    Numberofmembers = x.Numberofmembers,
                    FirstName = x.FirstName,
                    LastName = x.LastName,
                    Website = x.Website,
                    Salutation = x.Salutation.ToLower(),
                    Gender = x.Gender.ToLower(),
                    Email = x.Email,
                    Mobile = x.Mobile,
                    Message = x.Message,
                    CountryId = x.CountryId,
                    OccupationId = x.OccupationId,
                    ClubId = x.HashedCmClubID,
                    ClubFoundingYear = x.ClubFoundingYear,
                    CareOf = x.CareOf,
                    CorrespondenceLanguage = x.CorrespondenceLanguage,
                    Location = x.Location,
                    Street = x.Street,
                    POBox = x.POBox,
                    ZipCode = x.ZipCode,
                    Region = x.RegionId,
                    AddressID = x.AddressID,
                    ContactID = x.ContactID,
                    WorkflowStatusId = x.WorkflowStatusId,
                    cm_mandate_id = x.cm_mandate_id,
                    desired_date = x.desired_date,
                    desired_time = x.desired_time
                }).ToList();
            }
            catch (Exception ex)
            { }
            return new List<ClubContactDetailsDto>();
        }

        /// <summary>
        /// Deactivates the snackbar through its dispatcher; the snackbar's action button calls
        /// this.
        /// </summary>
        private void HideSnackBar()
        {
            MessageViewer.Dispatcher.Invoke(() => MessageViewer.IsActive = false, System.Windows.Threading.DispatcherPriority.Background);
        }
        private void btnRegistration_Click(object sender, RoutedEventArgs e)
        {
            RegistrationClick?.Invoke(this, new EventArgs());
        }
        private void btnMigration_Click(object sender, RoutedEventArgs e)
        {
            MigrationClick?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Raises workFlowstatus to the highest workflow_status among the contact migration entries
        /// and counts the entries at 10 or above in contacts. Entries 3, 10 and 12 with a starting
        /// value of 4 give workFlowstatus 12 and contacts 2. It never lowers workFlowstatus.
        /// </summary>
        private void SetMigrationStatus()
        {
            contacts = 0;
            finances = 0;
            contactClubDTOList = _migrationService.GetContactMigrationData();
            if (contactClubDTOList.Count > 0)
            {
                foreach (var item in contactClubDTOList)
                {
                    if (item.workflow_status > workFlowstatus)
                        workFlowstatus = item.workflow_status;
                    if (item.workflow_status >= 10)
                        contacts = contacts + 1;

                }
            }
        }

        /// <summary>
        /// Fills an item's option lists and restores its selections from the stored IDs and codes.
        /// Region options load only for a selected country, and a region is selected only when that
        /// country has regions. Occupations are grouped by OccupationGroup for the combo. Each
        /// Single call needs exactly one match; if a stored value matches none, the exception is
        /// swallowed and the remaining steps are skipped, leaving later selections unset.
        /// </summary>
        private void SetLists(BasicDetailsViewModel basicDataViewModel)
        {
            try
            {
                List<Applications.DTO.CountryDTO> CountryDTOList = _basicDataService.GetCountryListWithLanguage();
                List<Applications.DTO.OccupationClassDTO> OccupationDTOList = _basicDataService.GetOccupations();
                if (CountryDTOList != null)
                {
                    basicDataViewModel.Countrylist = CountryDTOList.Select(x => new Countries { Id = x.Id, CountryName = x.CountryName, RegionId = x.RegionId }).ToList();
                    basicDataViewModel.CountriesCollection = new ObservableCollection<Countries>(basicDataViewModel.Countrylist);

                    // The stored country must appear in the fetched list, and its ID also drives
                    // the region query.
                    if (basicDataViewModel.CountryId > 0)
                    {
                        basicDataViewModel.SelectedCountry = basicDataViewModel.Countrylist.Single(x => x.Id == basicDataViewModel.CountryId);
                        List<Applications.DTO.CountryDTO> RegionDTOList = _basicDataService.GetRegionListWithLanguage(basicDataViewModel.CountryId);

                        if (RegionDTOList != null)
                        {
                            basicDataViewModel.RegionsList = RegionDTOList.Select(x => new Countries { Id = x.Id, CountryName = x.CountryName, RegionId = x.RegionId }).ToList();
                            if (basicDataViewModel.RegionsList.Count > 0)
                            {
                                basicDataViewModel.RegionCollection = new ObservableCollection<Countries>(basicDataViewModel.RegionsList);
                                if (basicDataViewModel.RegionId > 0)
                                    basicDataViewModel.SelectedRegion = basicDataViewModel.RegionsList.Single(x => x.Id == basicDataViewModel.RegionId);
                            }
                        }
                    }
                }
                if (OccupationDTOList != null)
                {
                    basicDataViewModel.OccupationList = OccupationDTOList.Select(x => new OccupationClass { OccupationId = x.OccupationId, OccupationName = x.OccupationNmae, OccupationGroup = x.OccupationGroup }).ToList();
                    basicDataViewModel.OccupationGrouping = new ListCollectionView(basicDataViewModel.OccupationList);
                    basicDataViewModel.OccupationGrouping.GroupDescriptions.Add(new PropertyGroupDescription("OccupationGroup"));

                    basicDataViewModel.OccupationCollection = new ObservableCollection<OccupationClass>(basicDataViewModel.OccupationList);

                    CollectionViewSource itemCollectionViewSource = new CollectionViewSource();
                    itemCollectionViewSource.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
                    itemCollectionViewSource.Source = basicDataViewModel.OccupationCollection;

                    if (basicDataViewModel.OccupationId > 0)
                        basicDataViewModel.OccupationPosition = basicDataViewModel.OccupationList.Single(x => x.OccupationId == basicDataViewModel.OccupationId);
                }

                // A null or empty language, gender or salutation leaves its combo without a
                // selection.
                if (!String.IsNullOrEmpty(basicDataViewModel.CorrespondenceLanguage))
                    basicDataViewModel.SelectedLanguage = basicDataViewModel.Languages.Single(x => x.LanguageCulture == basicDataViewModel.CorrespondenceLanguage);
                if (!String.IsNullOrEmpty(basicDataViewModel.Gender))
                    basicDataViewModel.SelectedGender = basicDataViewModel.GenderList.Single(x => x.GenderType == basicDataViewModel.Gender);
                if (!String.IsNullOrEmpty(basicDataViewModel.Salutation))
                    basicDataViewModel.SelectedSalutation = basicDataViewModel.SalutationList.Single(x => x.SalutationType == basicDataViewModel.Salutation);
            }
            catch (Exception ex)
            {

            }
        }

        private void SnackbarMessage_ActionClick(object sender, RoutedEventArgs e)
        {
            HideSnackBar();
        }

        #endregion Event Handler

        #region Test
        /// <summary>
        /// Any mouse press on the control raises the bubbling CloseParentSideMenu event for its
        /// ancestors to handle.
        /// </summary>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(CloseParentSideMenuEvent));
        }

        /// <summary>
        /// Registered with bubbling routing, so the event travels from this control up through its
        /// ancestors.
        /// </summary>
        public static readonly RoutedEvent CloseParentSideMenuEvent = EventManager.RegisterRoutedEvent(
  "CloseParentSideMenuEvent", RoutingStrategy.Bubble,
  typeof(RoutedEventHandler), typeof(BasicDataView));

        /// <summary>
        /// CLR event wrapper that adds and removes handlers for CloseParentSideMenuEvent on this
        /// element.
        /// </summary>
        public event RoutedEventHandler CloseParentSideMenu
        {
            add { AddHandler(CloseParentSideMenuEvent, value); }
            remove { RemoveHandler(CloseParentSideMenuEvent, value); }
        }
        protected void OnPropertyChanged(string name = null)
        {
            string test = string.Empty;
        }

        private void accClubDetails_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion Test

        /// <summary>
        /// Opens the copy confirmation with its Yes/No buttons and hides the result texts; the copy
        /// itself runs only in btnCopymandateYes_Click.
        /// </summary>
        private void CopymandateData_Click(object sender, RoutedEventArgs e)
        {
            copyMandate.IsOpen = true;
            copymandateconfirm.Visibility = Visibility.Visible;

            btnCopymandateYes.Visibility = Visibility.Visible;
            btnCopymandateNo.Visibility = Visibility.Visible;

            tbkErrors1.Visibility = Visibility.Hidden;
            tbkFailed1.Visibility = Visibility.Hidden;
            tbkSuccess1.Visibility = Visibility.Hidden;
            tbkSupport1.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Closes the dialog before CopyMandates rebuilds the accordion.
        /// </summary>
        private void btnCopymandateYes_Click(object sender, RoutedEventArgs e)
        {
            copyMandate.IsOpen = false;
            CopyMandates();
        }

        private void btnCopymandateNo_Click(object sender, RoutedEventArgs e)
        {
            copyMandate.IsOpen = false;
        }
    }
}
