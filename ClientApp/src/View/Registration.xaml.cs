/*
 * Shows, edits and submits a club's registration form in a WPF user control, and runs the version,
 * database and migration checks around it. LoadData is the entry point: it checks for updates and
 * resolves the migration service, then LoadDataInternal picks the club record from a stored draft,
 * the local service or linked data and passes it to SetRegistrationDetails. That method maps the
 * record to a RegistrationViewModel, builds the module checkboxes and dropdown lists, and sets the
 * model as DataContext, while SetWorkFlowStatus colours the step buttons from WorkflowStatusId and
 * the migration statuses. Edits flow back through GetChangedDataDto into IApplicationState drafts
 * keyed "registrationdata" plus a club id, and btnRegistration_Click gathers the form for
 * SaveRegistrationAsync, which asks for confirmation once (field fl) before sending. The fields
 * workFlowStatus, flagFGClub and flag carry state between these handlers, so the order in which
 * they are updated matters.
 */
using Applications.DTO;
using Applications.DTO.ErrorHandlers;
using Applications.DTO.Registration;
using Applications.DTO.Version;
using Applications.Services;
using Applications.Services.Migration.Contract;
using Applications.Services.Registration;
using Applications.Services.ServerData.Contract;
using Applications.Services.VersionControl.Contract;
using ClientApp.NinjectModules;
using ClientApp.ViewModel;
using DataAccess.External.LanrelorIntermediateServer.Model;
using Infrastructure.Cache.Contract;
using Infrastructure.Encryption;
using Ninject;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;

namespace ClientApp.View
{
    /// <summary>
    /// Interaction logic for Registration.xaml
    /// </summary>
    public partial class Registration : UserControl
    {
        #region Logger
        /// <summary>
        /// One logger shared by all instances; SaveRegistrationAsync attaches the entered user name
        /// to it as the "user" property, so later entries from any instance carry it.
        /// </summary>
        private static Logger log = LogManager.GetCurrentClassLogger();
        #endregion

        #region Variables
        /// <summary>
        /// Service references are resolved in the constructor and resolved again in SetLists, which
        /// replaces these instances each time the form is rebuilt.
        /// </summary>
        public IRegistrationSevice _registrationService;
        public IBasicDataService _basicDataService;
        public IServerDataService _serverDataService;
        /// <summary>
        /// Resolved only in LoadData, not in the constructor; LoadDataInternal, SetWorkFlowStatus
        /// and SetMigrationStatus all dereference it, so LoadData must run before any of them.
        /// </summary>
        private IMigrationService _migrationService;
        /// <summary>
        /// The view model last read back from DataContext by GetChangedDataDto or
        /// btnRegistration_Click; SetRegistrationDetails builds a fresh one each time it runs.
        /// </summary>
        private RegistrationViewModel registrationViewModel;
        /// <summary>
        /// registrationDTO is the record currently shown and is read by SetWorkFlowStatus for its
        /// WorkflowStatusId; registrationDTOChanged holds the latest snapshot of edits that is
        /// written to the application state as a draft.
        /// </summary>
        private RegistrationDTO registrationDTO, registrationDTOChanged;
        string appVersion = "api/V" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Turns the hex colour strings used for button styling into brushes.
        /// </summary>
        private BrushConverter converter = new BrushConverter();
        public int visibility;
        /// <summary>
        /// Status that decides the step display. It starts from the record's WorkflowStatusId,
        /// SetMigrationStatus raises it to the highest migration entry status, and
        /// SetWorkFlowStatus may replace it with a matching contact entry. The values 3 and 4 are
        /// the thresholds compared throughout, and MapViewToDTO copies this field into
        /// WorkflowStatusId.
        /// </summary>
        private int workFlowStatus;
        /// <summary>
        /// mandateIdDTOList is the full club list whose first entry LoadDataInternal loads;
        /// clubIDDTOList holds the linked entries of the current club, and a non-empty list means
        /// linked data is shown; the two migration lists feed SetMigrationStatus.
        /// </summary>
        private List<ClubIDDTO> clubIDDTOList, mandateIdDTOList, contactClubDTOList, financeClubDTOList;
        /// <summary>
        /// Shared key-value store holding drafts under "registrationdata" plus a club id, the last
        /// status under "workflowstatus", and "username".
        /// </summary>
        private IApplicationState applicationState;
        /// <summary>
        /// Language argument sent with GetPackagesAndModules; it stays empty unless set from
        /// outside.
        /// </summary>
        public string curLanguage = string.Empty;
        /// <summary>
        /// flag holds the id of the club last loaded from cmbClubMakerClubs, so selecting it again
        /// does nothing. flaglinked does the same for the linked-club combo. flagFGClub is 1 while
        /// the shown club has linked data or a status of 4 or more, and that blocks address
        /// copying, draft saving and enabling the registration button.
        /// </summary>
        public int flag = 0; public int flaglinked = 0; public int flagFGClub = 0;
        /// <summary>
        /// update becomes 1 when the package call returns a message, which makes the next Loaded
        /// event run CheckForUpdation. contacts and finances count migration entries at status 10
        /// or more. flagclubChnage records the answer given in the club-change dialog.
        /// </summary>
        public int update = 0; private int contacts = 0; private int finances = 0; public bool flagclubChnage = false;
        /// <summary>
        /// Set after the first non-initial LoadData has run LoadDataInternal, so later calls only
        /// refresh the migration state and reload when the server reports changes.
        /// </summary>
        public bool InitLoaded = false;
        public bool isInitLoad = true;
        /// <summary>
        /// Selected index of cmbClubMakerClubs after the last selection change.
        /// </summary>
        private int lastIndex = -1;
        #endregion
        #region Constractor  
        /// <summary>
        /// Resolves three services and hooks Loaded, leaving the migration service for LoadData.
        /// applicationState comes from NinjectBootstrapper.kernel, while the other services come
        /// from GetConfiguredKernel.
        /// </summary>
        public Registration()
        {
            applicationState = NinjectBootstrapper.kernel.Get<IApplicationState>();
            _basicDataService = NinjectBootstrapper.GetConfiguredKernel().Get<IBasicDataService>();
            _serverDataService = NinjectBootstrapper.GetConfiguredKernel().Get<IServerDataService>();
            _registrationService = NinjectBootstrapper.GetConfiguredKernel().Get<IRegistrationSevice>();
            InitializeComponent();
            this.Loaded += OnRegistrationLoaded;
        }
        /// <summary>
        /// Stores the current form as a draft when the view is left, so LoadDataInternal or the
        /// club combo can restore the club's edits later. For records at status 4 or more the draft
        /// is removed instead, so the next load fetches them from the service.
        /// </summary>
        private void Registration_Unloaded(object sender, EventArgs e)
        {
            registrationDTOChanged = GetChangedDataDto();
            if (registrationDTOChanged.WorkflowStatusId < 4)
            {
                // Errors from RemoveValue are swallowed so the SetValue that follows still runs,
                // whether or not an old draft existed.
                try
                {
                    applicationState.RemoveValue("registrationdata" + registrationDTOChanged.MandateId.ToString());
                }
                catch
                {
                }
                applicationState.SetValue("registrationdata" + registrationDTOChanged.MandateId.ToString(), registrationDTOChanged);

            }
            else
            {
                try
                {
                    applicationState.RemoveValue("registrationdata" + registrationDTOChanged.MandateId.ToString());
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Asks the server for the app's availability status through a freshly resolved service.
        /// Any exception is logged and reported as 1, so only a successful 0 makes LoadDataInternal
        /// stop.
        /// </summary>
        private int CheckAppStatus()
        {
            try
            {
                IServerDataService _serverDataService = NinjectBootstrapper.GetConfiguredKernel().Get<IServerDataService>();
                int isAvailable = _serverDataService.GetStatusFromDB();
                return isAvailable;
            }
            catch (Exception ex)
            {
                log.Error(ex, "Status Check Failed");
            }
            return 1;
        }
        /// <summary>
        /// Loads the first club of the mandate list into the form. Steps run in this order:
        /// connectivity check (the process exits when offline), availability check, migration
        /// status reporting, record selection, then SetWorkFlowStatus before
        /// SetRegistrationDetails. Any exception after the connectivity check is logged and leaves
        /// the form as it was.
        /// </summary>
        public void LoadDataInternal()
        {
            try
            {
                if (!CheckForInternetConnection())
                {
                    MessageBox.Show(LanguageResource.LanguageResource.AppGlobalExceptionEx + " (ERRORCODE-55555)", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    log.Fatal("Unable to connect to internet - In Registration(1)");
                    // Ends the whole process with exit code 1 once the message box is closed, so
                    // nothing below runs.
                    Environment.Exit(1);
                }
                else
                {
                    int status = CheckAppStatus();
                    // A status of 0 returns before any data is loaded and leaves the form empty.
                    if (status == 0)
                        return;

                    int cntMigStatus = _migrationService.GetContactMigrationStatus();
                    int finMigStatus = _migrationService.GetFinanceMigrationStatus();
                    // Server data is refreshed before the migration status object is read, so the
                    // status sent below starts from current values.
                    _basicDataService.UpdateServerdata(appVersion);
                    ClientAppStatusInput cntStatus = _serverDataService.GetClientAppMigrationStatus();
                    // Contact status 10 and finance status 22 are the values that trigger a
                    // report, and only the matching field of the status object is overwritten.
                    // Finance status 22 also has the finance database created.
                    if (cntMigStatus == 10)
                    {
                        cntStatus.contactmigration_status = cntMigStatus.ToString();
                        _serverDataService.SendMigrationStatus(cntStatus, appVersion);
                    }
                    if (finMigStatus == 22)
                    {
                        cntStatus.financemigration_status = finMigStatus.ToString();
                        _serverDataService.SendMigrationStatus(cntStatus, appVersion);
                        _basicDataService.CreateFinanceDB();
                    }
                }
                mandateIdDTOList = new List<ClubIDDTO>();
                mandateIdDTOList = _registrationService.GetClubIDDataDTO();
                clubIDDTOList = new List<ClubIDDTO>();
                // Only the first club in the list is loaded, and an empty list throws here into
                // the catch below. The club's linked entries decide the source: with none the
                // local record is used, otherwise the first linked record.
                clubIDDTOList = _registrationService.GetLinkedClubIDDataDTO(mandateIdDTOList[0].Id);
                registrationDTO = new RegistrationDTO();
                if (clubIDDTOList.Count < 1)
                {
                    try
                    {
                        // A stored draft takes precedence over the service copy; if reading the
                        // draft throws, the service copy is used instead.
                        if (applicationState.GetValue<RegistrationDTO>("registrationdata" + mandateIdDTOList[0].Id.ToString()) != null)
                        {
                            registrationDTO = applicationState.GetValue<RegistrationDTO>("registrationdata" + mandateIdDTOList[0].Id.ToString());
                        }
                        else
                            registrationDTO = _registrationService.GetRegistrationData(mandateIdDTOList[0].Id);
                    }
                    catch
                    {
                        registrationDTO = _registrationService.GetRegistrationData(mandateIdDTOList[0].Id);
                    }
                    // A draft that already reached status 4 or more is replaced by the service
                    // record, matching what Registration_Unloaded keeps.
                    if ((registrationDTO.WorkflowStatusId) >= 4)
                        registrationDTO = _registrationService.GetRegistrationData(mandateIdDTOList[0].Id);
                }
                else
                    registrationDTO = _registrationService.GetRegistrationLinkedData(clubIDDTOList[0].Id);
                // SetWorkFlowStatus reads registrationDTO, so the record must be assigned before
                // it is called.
                workFlowStatus = registrationDTO.WorkflowStatusId;
                SetWorkFlowStatus();
                if ((workFlowStatus) >= 4)
                    flagFGClub = 1;
                SetRegistrationDetails(registrationDTO);
                // Editable clubs start with the invoice address copied from the correspondence
                // address.
                if (flagFGClub == 0)
                    chkAddress.IsChecked = true;
            }
            catch (Exception ex)
            {
                log.Error(ex, "Registration details display failed");
            }
        }
        /// <summary>
        /// Rebuilds the form from the current record, so module names and lists are fetched again
        /// with curLanguage.
        /// </summary>
        public void Change_Lang()
        {
            SetRegistrationDetails(registrationDTO);
        }

        /// <summary>
        /// Entry point for showing the view. With isInit true it fetches migration data and loads
        /// everything. With false it loads only when the stored "workflowstatus" is 3 or more:
        /// fully on the first such call, and afterwards only when IsServerDataChanged returns
        /// non-null.
        /// </summary>
        public void LoadData(bool isInit)
        {
            log.Debug("Inside Loadata from registraion");
            CheckForUpdation();
            // Must come before LoadDataInternal and SetWorkFlowStatus, which both use this
            // service.
            _migrationService = NinjectBootstrapper.GetConfiguredKernel().Get<IMigrationService>();
            if(isInit)
            {
                _migrationService.GetMigrationData(appVersion);
                LoadDataInternal();
            }
            else
            {
                // This local shadows the field flag, so the field holding the last club id is
                // untouched. SetWorkFlowStatus stores this key only for statuses of 3 or more.
                int flag= applicationState.GetValue<int>("workflowstatus");
                if(flag>=3)
                {
                    if (!InitLoaded)
                    {
                        LoadDataInternal();
                        InitLoaded = true;
                    }
                    else
                    {
                        int cntMigStatus = _migrationService.GetContactMigrationStatus();
                        int finMigStatus = _migrationService.GetFinanceMigrationStatus();
                        // Read before the status report but only used after SetWorkFlowStatus; a
                        // null result means nothing changed, and the record is not reloaded.
                        var serverData = _serverDataService.IsServerDataChanged(appVersion);
                        ClientAppStatusInput cntStatus = _serverDataService.GetClientAppMigrationStatus();
                        if (cntMigStatus == 10)
                        {
                            cntStatus.contactmigration_status = cntMigStatus.ToString();
                            _serverDataService.SendMigrationStatus(cntStatus, appVersion);
                        }
                        if (finMigStatus == 22)
                        {
                            cntStatus.financemigration_status = finMigStatus.ToString();
                            _serverDataService.SendMigrationStatus(cntStatus, appVersion);
                            _basicDataService.CreateFinanceDB();
                        }
                        SetWorkFlowStatus();
                        if (serverData == null)
                            return;
                        LoadDataInternal();
                    }
                }
                // The club selection handler is attached here on each non-initial call rather than
                // in the constructor.
                cmbClubMakerClubs.SelectionChanged += new SelectionChangedEventHandler(cmbClubMakerClubs_SelectionChanged);
            }
        }

        /// <summary>
        /// Takes a snapshot of the form as a DTO for drafts. Checked module boxes become a comma
        /// list of the ids in their names; for example, chkModule4 and chkModule12 give "4,12".
        /// Unselected combos map to 0 or an empty language. Returns null when DataContext does not
        /// yet hold a view model.
        /// </summary>
        public RegistrationDTO GetChangedDataDto()
        {
            string strModules = "";
            foreach (UIElement child in stkModules.Children)
            {
                if (child is CheckBox)
                {
                    if (((CheckBox)child).IsChecked == true)
                        strModules = strModules + ((CheckBox)child).Name.Replace("chkModule", "") + ",";
                }
            }
            // With the same-address box checked, the invoice fields are refreshed first so the
            // snapshot carries the copied values.
            if (chkAddress.IsChecked == true)
                SetSameAddress();

            registrationViewModel = (RegistrationViewModel)this.DataContext;
            if (registrationViewModel != null)
            {
                registrationViewModel.BookedModules = strModules.TrimEnd(',');
                // Whichever of the masked and plain password boxes is shown holds the current
                // text; the imgShow and imgHide handlers copy text between them.
                if (txtPassword.IsVisible)
                    registrationViewModel.Password = txtPassword.Password;
                else
                    registrationViewModel.Password = txtVisiblePassword.Text;
                CorrespondenceLanguageClass selectedLanguage = (CorrespondenceLanguageClass)cmbLanguage.SelectedItem;
                OccupationClass selectedOccupation = (OccupationClass)cmbOccupation.SelectedItem;
                Countries selectedCountry = (Countries)cmbCountry.SelectedItem;
                // The region combos are bound to List<CountryDTO> by the country handlers, so
                // their items are cast to CountryDTO, while the country combos hold Countries.
                CountryDTO selectedRegion = (CountryDTO)cmbRegion.SelectedItem;
                Countries selectedInvoiceCountry = (Countries)cmbInvoiceCountry.SelectedItem;
                CountryDTO selectedInvoiceRegion = (CountryDTO)cmbInvoiceRegion.SelectedItem;
                PackageViewModel selectedPackage = (PackageViewModel)cmbPackages.SelectedItem;

                if (selectedOccupation != null) registrationViewModel.OccupationId = selectedOccupation.OccupationId;
                else registrationViewModel.OccupationId = 0;
                if (selectedLanguage != null) registrationViewModel.CorrespondenceLanguage = selectedLanguage.LanguageCulture;
                else registrationViewModel.CorrespondenceLanguage = "";
                if (selectedCountry != null) registrationViewModel.CountryId = selectedCountry.Id;
                else registrationViewModel.CountryId = 0;
                if (selectedRegion != null) registrationViewModel.RegionId = selectedRegion.Id;
                else registrationViewModel.RegionId = 0;
                if (selectedInvoiceCountry != null) registrationViewModel.InvoiceCountryId = selectedInvoiceCountry.Id;
                else registrationViewModel.InvoiceCountryId = 0;
                if (selectedInvoiceRegion != null) registrationViewModel.InvoiceRegionId = selectedInvoiceRegion.Id;
                else registrationViewModel.InvoiceRegionId = 0;
                if (selectedPackage != null) registrationViewModel.BookedPackage = selectedPackage.Id;
                else registrationViewModel.BookedPackage = 0;
                // WorkflowStatusId in the result comes from the workFlowStatus field, not from the
                // view model.
                RegistrationDTO registrationDTO = MapViewToDTO(registrationViewModel);
                return registrationDTO;
            }
            else
                return null;
        }
        /// <summary>
        /// Same as GetChangedDataDto, except that MapViewToDTO_Lang leaves BookedPackage out of the
        /// result.
        /// </summary>
        public RegistrationDTO GetChangedDataDto_Lang()
        {
            string strModules = "";
            foreach (UIElement child in stkModules.Children)
            {
                if (child is CheckBox)
                {
                    if (((CheckBox)child).IsChecked == true)
                        strModules = strModules + ((CheckBox)child).Name.Replace("chkModule", "") + ",";
                }
            }
            if (chkAddress.IsChecked == true)
                SetSameAddress();

            registrationViewModel = (RegistrationViewModel)this.DataContext;
            if (registrationViewModel != null)
            {
                registrationViewModel.BookedModules = strModules.TrimEnd(',');
                if (txtPassword.IsVisible)
                    registrationViewModel.Password = txtPassword.Password;
                else
                    registrationViewModel.Password = txtVisiblePassword.Text;
                CorrespondenceLanguageClass selectedLanguage = (CorrespondenceLanguageClass)cmbLanguage.SelectedItem;
                OccupationClass selectedOccupation = (OccupationClass)cmbOccupation.SelectedItem;
                Countries selectedCountry = (Countries)cmbCountry.SelectedItem;
                CountryDTO selectedRegion = (CountryDTO)cmbRegion.SelectedItem;
                Countries selectedInvoiceCountry = (Countries)cmbInvoiceCountry.SelectedItem;
                CountryDTO selectedInvoiceRegion = (CountryDTO)cmbInvoiceRegion.SelectedItem;
                PackageViewModel selectedPackage = (PackageViewModel)cmbPackages.SelectedItem;

                if (selectedOccupation != null) registrationViewModel.OccupationId = selectedOccupation.OccupationId;
                else registrationViewModel.OccupationId = 0;
                if (selectedLanguage != null) registrationViewModel.CorrespondenceLanguage = selectedLanguage.LanguageCulture;
                else registrationViewModel.CorrespondenceLanguage = "";
                if (selectedCountry != null) registrationViewModel.CountryId = selectedCountry.Id;
                else registrationViewModel.CountryId = 0;
                if (selectedRegion != null) registrationViewModel.RegionId = selectedRegion.Id;
                else registrationViewModel.RegionId = 0;
                if (selectedInvoiceCountry != null) registrationViewModel.InvoiceCountryId = selectedInvoiceCountry.Id;
                else registrationViewModel.InvoiceCountryId = 0;
                if (selectedInvoiceRegion != null) registrationViewModel.InvoiceRegionId = selectedInvoiceRegion.Id;
                else registrationViewModel.InvoiceRegionId = 0;
                if (selectedPackage != null) registrationViewModel.BookedPackage = selectedPackage.Id;
                else registrationViewModel.BookedPackage = 0;
                RegistrationDTO registrationDTO = MapViewToDTO_Lang(registrationViewModel);
                return registrationDTO;
            }
            else
                return null;
        }
        /// <summary>
        /// Sends the running assembly version, a fixed api version of "1.0.0" and the local
        /// database version to the version service. Any exception, including a missing
        /// VersionData.xml, is logged and gives null, which CheckForUpdation treats as nothing to
        /// do. The body contains no await, so it runs to completion on the calling thread before
        /// .Result is read.
        /// </summary>
        private async Task<ServerVersionDTO> GetVersionAndUpdate()
        {
            try
            {
                IVersionControlService versionState;
                VersionDetailsDTO versionDetailsDTO = new VersionDetailsDTO();
                versionState = NinjectBootstrapper.kernel.Get<IVersionControlService>();
                versionDetailsDTO.app_version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                versionDetailsDTO.api_version = "1.0.0";
                versionDetailsDTO.db_version = GetLocalDBVersion();
                ServerVersionDTO serverVersionDTO = versionState.GetVersionData(versionDetailsDTO, appVersion);
                return serverVersionDTO;
            }
            catch (Exception ex)
            {
                log.Error(ex, "Getting version details from server failed");
                return null;
            }
        }

        /// <summary>
        /// Returns the database version from the fg_seltedor_meta table when that table exists, and
        /// otherwise from the Db_Version element of VersionData.xml. The count query returns 0 when
        /// the table is absent.
        /// </summary>
        private string GetLocalDBVersion()
        {
            IVersionControlService versionState = NinjectBootstrapper.GetConfiguredKernel().Get<IVersionControlService>();
            string tableExist = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name='fg_seltedor_meta'";
            int isTableExist = versionState.IsTableAvailable(tableExist);
            if (isTableExist > 0)
            {
                return versionState.GetDbVersion();
            }
            else
            {
                string xmlFilePath;
                string[] args = System.Environment.GetCommandLineArgs();
                // The first command-line argument is the program path, so the XML file is looked
                // up in the program's folder; the relative path is used only when there are no
                // arguments. A missing file makes ReadAllText throw.
                if (args.Length > 0)
                    xmlFilePath = Directory.GetParent(args[0]) + @"\VersionData.xml";
                else
                    xmlFilePath = @"./VersionData.xml";
                string xmlText = File.ReadAllText(xmlFilePath);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xmlText);
                string dbVersion = xmlDocument.SelectSingleNode("Version/Db_Version").InnerText;
                return dbVersion;
            }
        }

        /// <summary>
        /// Applies server-side database changes and offers an application update. When the server's
        /// db_version is newer than the local one, each entry of db_query is split on ';' and the
        /// pieces run one by one; a failing piece is logged and skips only the rest of its own
        /// entry. The db_version meta row is then rewritten with the server value, and a newer
        /// server app version opens UpdateDialog modally. Any exception is shown in a message box
        /// and logged.
        /// </summary>
        private void CheckForUpdation()
        {
            try
            {
                var serverVersionDTO = GetVersionAndUpdate().Result;
                if (serverVersionDTO != null)
                {
                    string xmlFilePath;
                    string[] args = System.Environment.GetCommandLineArgs();
                    if (args.Length > 0)
                        xmlFilePath = Directory.GetParent(args[0]) + @"\VersionData.xml";
                    else
                        xmlFilePath = @"./VersionData.xml";
                    IVersionControlService versionState = NinjectBootstrapper.GetConfiguredKernel().Get<IVersionControlService>();
                    string tableExist = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name='fg_seltedor_meta'";
                    int isTableExist = versionState.IsTableAvailable(tableExist);
                    bool flag = false;
                    // Parsing a malformed server version throws and ends the method in the outer
                    // catch. CompareTo returns 1 only when the server version is greater; for
                    // example, 1.2 against 1.1.5 gives 1.
                    var serverDB = new Version(serverVersionDTO.db_version);
                    if (isTableExist > 0)
                    {
                        var localDB = new Version(versionState.GetDbVersion());
                        if (serverDB.CompareTo(localDB) == 1)
                        {
                            flag = true;
                            List<string> queryList = serverVersionDTO.db_query;
                            foreach (string query in queryList)
                            {
                                try
                                {
                                    // For example, "A;B;" yields "A", "B" and an empty last piece,
                                    // and all three are passed to ExecuteQueryFromServer.
                                    string[] queries = query.Split(';');
                                    foreach (string item in queries)
                                    {
                                        int status = versionState.ExecuteQueryFromServer(item);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(ex, "Updating database to new vesion failed");
                                }

                            }
                        }
                    }
                    else if (File.Exists(xmlFilePath))
                    {
                        string xmlText = File.ReadAllText(xmlFilePath);
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(xmlText);
                        var localDB = new Version(xmlDocument.SelectSingleNode("Version/Db_Version").InnerText);
                        if (serverDB.CompareTo(localDB) == 1)
                        {
                            flag = true;
                            List<string> queryList = serverVersionDTO.db_query;
                            foreach (string query in queryList)
                            {
                                try
                                {
                                    string[] queries = query.Split(';');
                                    foreach (string item in queries)
                                    {
                                        int status = versionState.ExecuteQueryFromServer(item);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(ex, "Updating database to new vesion failed");
                                }

                            }
                        }
                    }
                    var serverApp = new Version(serverVersionDTO.app_version);
                    var clientApp = Assembly.GetExecutingAssembly().GetName().Version;
                    // Records the server's app version for the rest of the application.
                    Settings.EnvironMentVariables.AppVersion = serverApp.ToString();
                    // Single quotes are doubled so the version stays inside the SQL literal. The
                    // row is replaced by a delete followed by an insert, whether or not any
                    // queries ran above.
                    string param = serverVersionDTO.db_version.Replace("'", "''");
                    string del = " delete from fg_seltedor_meta where param = 'db_version'";
                    string ins = " insert into fg_seltedor_meta (param,value) values ('db_version','" + param + "')";
                    IVersionControlService iversionControlService = NinjectBootstrapper.GetConfiguredKernel().Get<IVersionControlService>();
                    iversionControlService.ExecuteQueryFromServer(del);
                    iversionControlService.ExecuteQueryFromServer(ins);

                    // A previously downloaded copy in the temp folder is deleted before the dialog
                    // opens, and ShowDialog blocks until UpdateDialog closes.
                    if (serverApp.CompareTo(clientApp) == 1)
                    {
                        string tempPath = System.IO.Path.GetTempPath() + "ClientApp_NewVersion";
                        if (System.IO.Directory.Exists(tempPath))
                            System.IO.Directory.Delete(tempPath, true);
                        UpdateDialog updateDialog = new UpdateDialog();
                        updateDialog.Owner = Application.Current.MainWindow;
                        updateDialog.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Update exception : " + ex.Message);
                log.Error(ex, "ClientApp updation checking failed");
            }
        }

        /// <summary>
        /// Copies the server's packages and modules into view models. A null DTO or a null list
        /// throws inside the projection and yields an empty PackageAndModukesViewModel, which is
        /// why SetModules and SetLists test Modules and Packages for null before using them.
        /// </summary>
        private PackageAndModukesViewModel MapPackageAndModule(PackagesAndModulesDTO packagAndModule)
        {
            try
            {
                return new PackageAndModukesViewModel
                {
                    message = packagAndModule.message,
                    Modules = packagAndModule.Modules.Select(x => new ModuleViewModel()
                    {
                        Id = x.Id,
                        Name = x.Name,
                        Price = x.Price,
                        SetupPrice = x.SetupPrice
                    }).ToList(),
                    Packages = packagAndModule.Packages.Select(x => new PackageViewModel()
                    {
                        Id = x.Id,
                        Name = x.Name,
                        Price = x.Price,
                        SetupPrice = x.SetupPrice
                    }).ToList()
                };
            }
            catch (Exception)
            {
                return new PackageAndModukesViewModel();
            }
        }
        #endregion

        #region Events          
        /// <summary>
        /// UserControlLoaded Event to manage Initializing the form
        /// </summary>
        private void OnRegistrationLoaded(object sender, RoutedEventArgs e)
        {
            // Lets the host window update its title each time the view is loaded.
            WindowTitleChange?.Invoke(this, new EventArgs());
            visibility = 0;
            if (CheckForInternetConnection())
            {
                // update was set by the last package fetch; a server message there means the
                // version check runs again.
                if (update == 1)
                    CheckForUpdation();
            }
            else
            {
                // Without connectivity the view cannot load its data, so the message is shown and
                // the process exits with code 1.
                MessageBox.Show(LanguageResource.LanguageResource.AppGlobalExceptionEx + " (ERRORCODE-55555)", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                log.Fatal("Unable to connect to internet - In Registration(2)");
                Environment.Exit(1);
            }
        }
    


    /// <summary>
    /// Rebuilds the whole form from a record: it maps the record, recreates the module boxes, fills
    /// all lists and sets DataContext last, so bindings see a fully filled view model. A null
    /// record leaves the form unchanged. Any exception is logged, and DataContext keeps the old
    /// model.
    /// </summary>
    public void SetRegistrationDetails(RegistrationDTO registrationDTO)
        {
            try
            {
                if (registrationDTO != null)
                {
                    RegistrationViewModel registrationViewModel = new RegistrationViewModel();
                    registrationViewModel = MapDtoToView(registrationDTO);
                    SetModules(registrationViewModel);
                    SetLists(registrationViewModel);
                    this.DataContext = registrationViewModel;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Registration details display failed");
            }
        }
        /// <summary>
        /// Stores the record's status for LoadData and restyles the step buttons. workFlowStatus
        /// restarts from the record, SetMigrationStatus may raise it, and at 3 or more a contact
        /// migration entry whose Clubtitle equals ClubName replaces it, with the last match
        /// winning. Status 4 or more marks registration done. Contact status 10 or finance status
        /// 22 marks that migration as to do and enables the migration button; higher values mark it
        /// done.
        /// </summary>
        public void SetWorkFlowStatus()
        {
            int cntMigrationSttaus = _migrationService.GetContactMigrationStatus();
            int finMigrationStatus = _migrationService.GetFinanceMigrationStatus();
            if ((registrationDTO.WorkflowStatusId) >= 3)
            {
                // Removing and then setting replaces the value, so the stored status always
                // matches the current record.
                if(applicationState.IsKeyAvailable("workflowstatus"))
                {
                    applicationState.RemoveValue("workflowstatus");
                }
                applicationState.SetValue("workflowstatus", registrationDTO.WorkflowStatusId);
            }
            contactClubDTOList = _migrationService.GetContactMigrationData();
            // Runs the UI changes on the control's dispatcher thread, whichever thread calls this
            // method.
            this.Dispatcher.Invoke(() =>
            {
                workFlowStatus = registrationDTO.WorkflowStatusId;
                SetMigrationStatus();

                // Default state: migration disabled with the grey colour pair; the branches below
                // may enable it.
                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = false, DispatcherPriority.Background);
                btnMigration.Dispatcher.Invoke(() => btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                btnMigration.Dispatcher.Invoke(() => btnMigration.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                if ((workFlowStatus) >= 3)
                {
                    tbkContactMe.Dispatcher.Invoke(() => { return tbkContactMe.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                    tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                    btnContactMe.Dispatcher.Invoke(() => btnContactMe.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                    btnContactMe.Dispatcher.Invoke(() => btnContactMe.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                    // In both branches the label reads to be done; the legal checkbox only decides
                    // whether the registration button is enabled, and here both branches use the
                    // #085394 background.
                    if (chkAcceptLegal.IsChecked == false)
                    {
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = false, DispatcherPriority.Background);
                        tbkRegistration.Dispatcher.Invoke(() => { return tbkRegistration.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                        tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#085394") , DispatcherPriority.Background);
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#ffffff"), DispatcherPriority.Background);
                    }
                    else
                    {
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = true, DispatcherPriority.Background);
                        tbkRegistration.Dispatcher.Invoke(() => { return tbkRegistration.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                        tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#085394"), DispatcherPriority.Background);
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#ffffff"), DispatcherPriority.Background);
                    }
                    // Contact entries can override the status for the shown club. For example, a
                    // record at status 3 with an entry of the same club title at status 2 leads to
                    // the else branch below.
                    if (contactClubDTOList.Count > 0)
                    {
                        foreach (ClubIDDTO item in contactClubDTOList)
                        {
                            if (item.Clubtitle == registrationDTO.ClubName)
                                workFlowStatus = item.workflow_status;
                        }
                    }
                    if ((workFlowStatus) >= 3)
                    {
                        if ((workFlowStatus) >= 4)
                        {
                            bdrSupportMessage.Visibility = Visibility.Visible;
                            chkAcceptLegal.IsChecked = true;
                            btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = false, DispatcherPriority.Background);
                            tbkRegistration.Dispatcher.Invoke(() => { return tbkRegistration.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                            tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                        }
                        // The four tests are independent and run in order, so a later one
                        // overwrites the button colours set by an earlier one. With contact status
                        // 11 and finance status 22, the button ends up enabled with the #dddddd
                        // background set by the contact test.
                        if (cntMigrationSttaus >= 10 || finMigrationStatus >= 10)
                        {
                            if (cntMigrationSttaus == 10)
                            {
                                tbkContacts.Dispatcher.Invoke(() => { return tbkContacts.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, DispatcherPriority.Background);
                                btnMigration.Background = (Brush)converter.ConvertFromString("#085394");
                                btnMigration.Foreground = (Brush)converter.ConvertFromString("#ffffff");
                            }
                            if (finMigrationStatus == 22)
                            {
                                tbkFinances.Dispatcher.Invoke(() => { return tbkFinances.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, DispatcherPriority.Background);
                                btnMigration.Background = (Brush)converter.ConvertFromString("#085394");
                                btnMigration.Foreground = (Brush)converter.ConvertFromString("#ffffff");
                            }
                            if (cntMigrationSttaus > 10)
                            {
                                tbkContacts.Dispatcher.Invoke(() => { return tbkContacts.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, DispatcherPriority.Background);
                                btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd");
                                btnMigration.Foreground = (Brush)converter.ConvertFromString("#000000");
                            }
                            if (finMigrationStatus > 22)
                            {
                                tbkFinances.Dispatcher.Invoke(() => { return tbkFinances.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, DispatcherPriority.Background);
                                btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd");
                                btnMigration.Foreground = (Brush)converter.ConvertFromString("#000000");
                            }
                        }
                    }
                    else
                    {
                        // Reached when the contact override dropped the status below 3: the
                        // migration step returns to its default text and the button is disabled.
                        tbkContactsMigration.Dispatcher.Invoke(() => { return tbkContactsMigration.Foreground = Brushes.Black; }, DispatcherPriority.Background);
                        tbkContactsMigration.Dispatcher.Invoke(() => tbkContactsMigration.Text = LanguageResource.LanguageResource.ContactsMigration, DispatcherPriority.Background);
                        tbkContacts.Dispatcher.Invoke(() => { return tbkContacts.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                        tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                        btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = false, DispatcherPriority.Background);
                        btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd");
                        btnMigration.Foreground = (Brush)converter.ConvertFromString("#303030");
                    }
                }
            });
        }

        /// <summary>
        /// Same styling as SetWorkFlowStatus, but without the contact-entry override, and the
        /// disabled registration button uses the grey colours when the legal box is unchecked.
        /// </summary>
        public void SetWorkFlowStatusEx()
        {
            int cntMigrationSttaus = _migrationService.GetContactMigrationStatus();
            int finMigrationStatus = _migrationService.GetFinanceMigrationStatus();
            if ((registrationDTO.WorkflowStatusId) >= 3)
            {
                if (applicationState.IsKeyAvailable("workflowstatus"))
                {
                    applicationState.RemoveValue("workflowstatus");
                }
                applicationState.SetValue("workflowstatus", registrationDTO.WorkflowStatusId);
            }
            this.Dispatcher.Invoke(() =>
            {
                workFlowStatus = registrationDTO.WorkflowStatusId;
                SetMigrationStatus();

                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = false, DispatcherPriority.Background);
                btnMigration.Dispatcher.Invoke(() => btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                btnMigration.Dispatcher.Invoke(() => btnMigration.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                if ((workFlowStatus) >= 3)
                {
                    tbkContactMe.Dispatcher.Invoke(() => { return tbkContactMe.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                    tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                    btnContactMe.Dispatcher.Invoke(() => btnContactMe.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                    btnContactMe.Dispatcher.Invoke(() => btnContactMe.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                    if (chkAcceptLegal.IsChecked == false)
                    {
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = false, DispatcherPriority.Background);
                        tbkRegistration.Dispatcher.Invoke(() => { return tbkRegistration.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                        tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                    }
                    else
                    {
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = true, DispatcherPriority.Background);
                        tbkRegistration.Dispatcher.Invoke(() => { return tbkRegistration.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                        tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#085394"), DispatcherPriority.Background);
                        btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#ffffff"), DispatcherPriority.Background);
                    }
                    if ((workFlowStatus) >= 3)
                    {
                        if ((workFlowStatus) >= 4)
                        {
                            bdrSupportMessage.Visibility = Visibility.Visible;
                            chkAcceptLegal.IsChecked = true;
                            btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = false, DispatcherPriority.Background);
                            tbkRegistration.Dispatcher.Invoke(() => { return tbkRegistration.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                            tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                        }
                        if (cntMigrationSttaus >= 10 || finMigrationStatus >= 10)
                        {
                            if (cntMigrationSttaus == 10)
                            {
                                tbkContacts.Dispatcher.Invoke(() => { return tbkContacts.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, DispatcherPriority.Background);
                                btnMigration.Background = (Brush)converter.ConvertFromString("#085394");
                                btnMigration.Foreground = (Brush)converter.ConvertFromString("#ffffff");
                            }
                            if (finMigrationStatus == 22)
                            {
                                tbkFinances.Dispatcher.Invoke(() => { return tbkFinances.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, DispatcherPriority.Background);
                                btnMigration.Background = (Brush)converter.ConvertFromString("#085394");
                                btnMigration.Foreground = (Brush)converter.ConvertFromString("#ffffff");
                            }
                            if (cntMigrationSttaus > 10)
                            {
                                tbkContacts.Dispatcher.Invoke(() => { return tbkContacts.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, DispatcherPriority.Background);
                                btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd");
                                btnMigration.Foreground = (Brush)converter.ConvertFromString("#000000");
                            }
                            if (finMigrationStatus > 22)
                            {
                                tbkFinances.Dispatcher.Invoke(() => { return tbkFinances.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = true, DispatcherPriority.Background);
                                btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd");
                                btnMigration.Foreground = (Brush)converter.ConvertFromString("#000000");
                            }
                        }
                    }
                    else
                    {
                        tbkContactsMigration.Dispatcher.Invoke(() => { return tbkContactsMigration.Foreground = Brushes.Black; }, DispatcherPriority.Background);
                        tbkContactsMigration.Dispatcher.Invoke(() => tbkContactsMigration.Text = LanguageResource.LanguageResource.ContactsMigration, DispatcherPriority.Background);
                        tbkContacts.Dispatcher.Invoke(() => { return tbkContacts.Foreground = Brushes.Green; }, DispatcherPriority.Background);
                        tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                        btnMigration.Dispatcher.Invoke(() => btnMigration.IsEnabled = false, DispatcherPriority.Background);
                        btnMigration.Background = (Brush)converter.ConvertFromString("#dddddd");
                        btnMigration.Foreground = (Brush)converter.ConvertFromString("#303030");
                    }
                }
            });
        }
        /// <summary>
        /// Refetches both migration lists, resets the counters and raises workFlowStatus to the
        /// highest entry status, counting entries at 10 or more. For example, workFlowStatus 3 with
        /// contact statuses 5 and 12 ends at 12 with contacts set to 1.
        /// </summary>
        private void SetMigrationStatus()
        {
            contacts = 0;
            finances = 0;
            contactClubDTOList = _migrationService.GetContactMigrationData();
            financeClubDTOList = _migrationService.GetFinanceMigrationData();
            if (contactClubDTOList.Count > 0)
            {
                foreach (ClubIDDTO item in contactClubDTOList)
                {
                    if (item.workflow_status > workFlowStatus)
                        workFlowStatus = item.workflow_status;
                    if (item.workflow_status >= 10)
                        contacts++;
                }

            }
            if (financeClubDTOList.Count > 0)
            {
                foreach (ClubIDDTO item in financeClubDTOList)
                {
                    if (item.workflow_status > workFlowStatus)
                        workFlowStatus = item.workflow_status;
                    if (item.workflow_status >= 10)
                        finances++;
                }
            }
        }
        private RegistrationViewModel MapDtoToView(RegistrationDTO basicDataDto)
        {
            string identifier = string.Empty;
            if (string.IsNullOrEmpty(basicDataDto.Iidentifier))
            {
                if (!string.IsNullOrEmpty(basicDataDto.Website))
                {
                    int indexNumber = basicDataDto.Website.IndexOf("www.");
                    if (indexNumber >= 0)
                    {
                        identifier = basicDataDto.Website.Remove(0, indexNumber + 4);
                        int lastDot = identifier.LastIndexOf(".");
                        identifier = identifier.Remove(lastDot, identifier.Length - lastDot);
                    }
                    else
                    {
                        if (basicDataDto.Website.Contains("."))
                        {
                            identifier = basicDataDto.Website;
                            int lastDot = identifier.LastIndexOf(".");
                            identifier = identifier.Remove(lastDot, identifier.Length - lastDot);
                        }
                        else
                            identifier = basicDataDto.Website;
                    }
                }
                else
                    identifier = "";
            }
            else
                identifier = basicDataDto.Iidentifier;
            // The record's Region and InvoiceRegion map onto RegionId and InvoiceRegionId;
            // Password and the list properties are not set here but come from SetLists and the
            // form.
            return new RegistrationViewModel
            {
                Id = basicDataDto.Id,
                FGClubId = basicDataDto.FGClubId,
                MandateId = basicDataDto.MandateId,
                ClubId = basicDataDto.ClubId,
                ClubName = basicDataDto.ClubName,
                Identifier = identifier,
                CorrespondenceLanguage = basicDataDto.CorrespondenceLanguage,
                OccupationId = basicDataDto.OccupationId,
                Website = basicDataDto.Website,
                ClubFoundingYear = basicDataDto.ClubFoundingYear,
                Street = basicDataDto.Street,
                POBox = basicDataDto.POBox,
                CareOf = basicDataDto.CareOf,
                ZipCode = basicDataDto.ZipCode,
                Location = basicDataDto.Location,
                CountryId = basicDataDto.CountryId,
                RegionId = basicDataDto.Region,
                InvoiceStreet = basicDataDto.InvoiceStreet,
                InvoicePOBox = basicDataDto.InvoicePOBox,
                InvoiceCareOf = basicDataDto.InvoiceCareOf,
                InvoiceZipCode = basicDataDto.InvoiceZipCode,
                InvoiceLocation = basicDataDto.InvoiceLocation,
                InvoiceCountryId = basicDataDto.InvoiceCountryId,
                InvoiceRegionId = basicDataDto.InvoiceRegion,
                AddressID = basicDataDto.AddressID,
                BookedModules = basicDataDto.BookedModules,
                BookedPackage = basicDataDto.BookedPackage,
                ContactID = basicDataDto.ContactID,
                Email = basicDataDto.Email,
                FaxNumber = basicDataDto.FaxNumber,
                FirstName = basicDataDto.FirstName,
                LastName = basicDataDto.LastName,
                Gender = basicDataDto.Gender,
                HashedID = basicDataDto.HashedID,
                Message = basicDataDto.Message,
                Mobile = basicDataDto.Mobile,
                Salutation = basicDataDto.Salutation,
                VoucherCode = basicDataDto.VoucherCode,
                Numberofmembers = basicDataDto.Numberofmembers,
                LinkedClubId = basicDataDto.LinkedClubId
            };
        }
        ///Builds the module checkboxes from the available packages and modules
        private void SetModules(RegistrationViewModel registrationViewModel)
        {
            try
            {
                // Module checkboxes are rebuilt from the server on every call. Each is named
                // chkModule plus the module id, and GetChangedDataDto, btnRegistration_Click and
                // the checkbox handlers all rely on that name.
                stkModules.Children.Clear();
                PackageAndModukesViewModel packageAndModukes = new PackageAndModukesViewModel();
                PackagesAndModulesDTO packagesAndModulesDTO = _registrationService.GetPackagesAndModules(appVersion, curLanguage);
                packageAndModukes = MapPackageAndModule(packagesAndModulesDTO);
                // A non-empty server message sets update to 1, which makes the next Loaded event
                // run CheckForUpdation.
                if (!string.IsNullOrEmpty(packageAndModukes.message))
                    update = 1;
                else
                    update = 0;
                if (packageAndModukes.Modules != null)
                {
                    foreach (ModuleViewModel item in packageAndModukes.Modules)
                    {
                        CheckBox chk = new CheckBox();
                        chk.Name = "chkModule" + item.Id.ToString();
                        chk.Content = item.Name.ToString();
                        // Handlers are attached before IsChecked is set, so pre-checking a booked
                        // module can raise Checked; the handler ignores it while the control is
                        // not loaded.
                        chk.Checked += new RoutedEventHandler(chkModule_Checked);
                        chk.Unchecked += new RoutedEventHandler(chkModule_Unchecked);
                        if (registrationViewModel.BookedModules != null)
                        {
                            // Matching exact ids after the split means "12" does not mark module 1
                            // as booked.
                            if (registrationViewModel.BookedModules.Split(',').Contains(item.Id.ToString()))
                                chk.IsChecked = true;
                        }
                        chk.Height = 30;
                        chk.FontSize = 13;
                        stkModules.Children.Add(chk);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Module data listing failed");
            }
        }

        /// <summary>
        /// Checking module 5, 12 or 13 also checks module 4, which is found by name in the visual
        /// tree. The handler does nothing before the control is loaded.
        /// </summary>
        private void chkModule_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded)
                return;
            try
            {
                CheckBox chk = (CheckBox)sender;
                if (chk.Name == "chkModule5" || chk.Name == "chkModule12" || chk.Name == "chkModule13")
                {
                    CheckBox child = FindChild<CheckBox>(this, "chkModule4");
                    if (child != null)
                        child.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Module selection failed");
            }
        }

        /// <summary>
        /// Unchecking module 4 is undone while module 5, 12 or 13 is still checked. If any of those
        /// boxes is not found, the null access throws and is logged, and module 4 stays unchecked.
        /// </summary>
        private void chkModule_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded)
                return;
            try
            {
                CheckBox chk = (CheckBox)sender;
                if (chk.Name == "chkModule4")
                {
                    CheckBox child1 = FindChild<CheckBox>(this, "chkModule5");
                    CheckBox child2 = FindChild<CheckBox>(this, "chkModule12");
                    CheckBox child3 = FindChild<CheckBox>(this, "chkModule13");
                    if (child1.IsChecked == true || child2.IsChecked == true || child3.IsChecked == true)
                        chk.IsChecked = true;
                    else
                        chk.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Module selection failed");
            }
        }

        /// <summary>
        /// Searches the visual tree depth-first for the first T with the given name, or the first T
        /// of any name when the name is empty. A child that is a T but carries another name is
        /// skipped without searching its children. Returns null for a null parent or when nothing
        /// matches.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
              where T : DependencyObject
        {
            // Confirm parent and childName are valid.
            if (parent == null) return null;

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                T childType = child as T;
                if (childType == null)
                {
                    // recursively drill down the tree
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    // If the child's name is set for search
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    // child element found.
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }

        /// <summary>
        /// Fills the view model's list and selection properties from the services before it becomes
        /// DataContext. Selections use Single, which throws when the saved id is absent or
        /// repeated; the catch logs this, and every list after that point stays unfilled. Also
        /// recomputes update, flagFGClub and the six-character HashedID.
        /// </summary>
        private void SetLists(RegistrationViewModel registrationViewModel)
        {
            try
            {
                // Services are resolved again here, replacing the instances from the constructor.
                _registrationService = NinjectBootstrapper.GetConfiguredKernel().Get<IRegistrationSevice>();
                _basicDataService = NinjectBootstrapper.GetConfiguredKernel().Get<IBasicDataService>();
                List<CountryDTO> countryDTOList = _basicDataService.GetCountryListWithLanguage();
                List<OccupationClassDTO> occupationsList = _basicDataService.GetOccupations();
                // mandateIdDTOList is refreshed on every rebuild, so the club combo follows the
                // server each time.
                mandateIdDTOList = _registrationService.GetClubIDDataDTO();
                if (mandateIdDTOList != null)
                {
                    registrationViewModel.ClubIDList = mandateIdDTOList.Select(x => new ClubIDClass()
                    {
                        Id = x.Id,
                        Clubtitle = x.Clubtitle,
                        Status=x.status
                    }).ToList();
                    registrationViewModel.ClubIDs = new ObservableCollection<ClubIDClass>(registrationViewModel.ClubIDList);
                    if (registrationViewModel.MandateId > 0)
                        registrationViewModel.SelectedClubID = registrationViewModel.ClubIDList.Single(x => x.Id == registrationViewModel.MandateId);
                }
                // Linked entries are looked up for the club selected from MandateId.
                clubIDDTOList = _registrationService.GetLinkedClubIDDataDTO(registrationViewModel.SelectedClubID.Id);
                if (clubIDDTOList != null)
                {
                    registrationViewModel.MandateIDList = clubIDDTOList.Select(x => new ClubIDClass()
                    {
                        Id = x.Id,
                        Clubtitle = x.Clubtitle,
                        Status=x.status
                    }).ToList();
                    registrationViewModel.MandateIDs = new ObservableCollection<ClubIDClass>(registrationViewModel.MandateIDList);
                    if (registrationViewModel.MandateIDs.Count > 0)
                    {
                        if (registrationViewModel.FGClubId > 0)
                            registrationViewModel.SelectedMandateID = registrationViewModel.MandateIDList.Single(x => x.Id == registrationViewModel.FGClubId);
                        // A club with linked entries counts as registered once the status has
                        // reached 4.
                        if (workFlowStatus >= 4)
                            flagFGClub = 1;
                    }
                }
                PackageAndModukesViewModel packageAndModulesList = new PackageAndModukesViewModel();
                // Packages are fetched again through the same service call as in SetModules, with
                // the same effect on update.
                PackagesAndModulesDTO packageAndModulesListDTO = _registrationService.GetPackagesAndModules(appVersion, curLanguage);
                packageAndModulesList = MapPackageAndModule(packageAndModulesListDTO);
                if (!string.IsNullOrEmpty(packageAndModulesList.message))
                    update = 1;
                else
                    update = 0;
                List<PackageViewModel> packageAndModulesDTOList = packageAndModulesList.Packages;
                if (packageAndModulesDTOList != null)
                {
                    // Only the id and name are copied into the package list shown in cmbPackages.
                    registrationViewModel.PackageList = packageAndModulesDTOList.Select(x => new PackageViewModel()
                    {
                        Id = x.Id,
                        Name = x.Name
                    }).ToList();
                    if (registrationViewModel.PackageList.Count > 0)
                    {
                        registrationViewModel.PackageCollection = new ObservableCollection<PackageViewModel>(registrationViewModel.PackageList);
                        if (registrationViewModel.BookedPackage > 0)
                            registrationViewModel.SelectedPackage = registrationViewModel.PackageList.Single(x => x.Id == registrationViewModel.BookedPackage);

                    }

                }

                if (countryDTOList != null)
                {
                    registrationViewModel.Countrylist = countryDTOList.Select(x => new Countries()
                    {
                        Id = x.Id,
                        CountryName = x.CountryName,
                        RegionId = x.RegionId
                    }).ToList();
                    registrationViewModel.CountriesCollection = new ObservableCollection<Countries>(registrationViewModel.Countrylist);
                    // Regions are loaded only when a country is saved; without one, the region
                    // combo loses its items.
                    if (registrationViewModel.CountryId > 0)
                    {
                        registrationViewModel.SelectedCountry = registrationViewModel.Countrylist.Single(x => x.Id == registrationViewModel.CountryId);

                        List<CountryDTO> regionsList = _basicDataService.GetRegionListWithLanguage(registrationViewModel.CountryId);
                        if (regionsList != null)
                        {
                            registrationViewModel.RegionsList = regionsList.Select(x => new Countries()
                            {
                                Id = x.Id,
                                CountryName = x.CountryName,
                                RegionId = x.RegionId
                            }).ToList();
                            if (registrationViewModel.RegionsList.Count > 0)
                            {
                                registrationViewModel.RegionCollection = new ObservableCollection<Countries>(registrationViewModel.RegionsList);
                                if (registrationViewModel.RegionId > 0)
                                    registrationViewModel.SelectedRegion = registrationViewModel.RegionsList.Single(x => x.Id == registrationViewModel.RegionId);
                            }
                        }
                    }
                    else
                        cmbRegion.ItemsSource = null;
                }

                // The invoice country list is built from the same countryDTOList, so both combos
                // list countries in the same order, which SetSameAddress relies on when it copies
                // SelectedIndex.
                if (countryDTOList != null)
                {
                    registrationViewModel.InvoiceCountrylist = countryDTOList.Select(x => new Countries()
                    {
                        Id = x.Id,
                        CountryName = x.CountryName,
                        RegionId = x.RegionId
                    }).ToList();
                    registrationViewModel.InvoiceCountriesCollection = new ObservableCollection<Countries>(registrationViewModel.InvoiceCountrylist);
                    if (registrationViewModel.InvoiceCountryId > 0)
                    {
                        registrationViewModel.SelectedInvoiceCountry = registrationViewModel.InvoiceCountrylist.Single(x => x.Id == registrationViewModel.InvoiceCountryId);
                        List<CountryDTO> invoiceRegionsList = _basicDataService.GetRegionListWithLanguage(registrationViewModel.InvoiceCountryId);
                        if (invoiceRegionsList != null)
                        {
                            registrationViewModel.InvoiceRegionsList = invoiceRegionsList.Select(x => new Countries()
                            {
                                Id = x.Id,
                                CountryName = x.CountryName,
                                RegionId = x.RegionId
                            }).ToList();

                            if (registrationViewModel.InvoiceRegionsList.Count > 0)
                            {
                                registrationViewModel.InvoiceRegionCollection = new ObservableCollection<Countries>(registrationViewModel.InvoiceRegionsList);
                                if (registrationViewModel.InvoiceRegionId > 0)
                                    registrationViewModel.SelectedInvoiceRegion = registrationViewModel.InvoiceRegionsList.Single(x => x.Id == registrationViewModel.InvoiceRegionId);
                            }
                        }
                    }
                    else
                        cmbInvoiceRegion.ItemsSource = null;
                }

                if (occupationsList != null)
                {
                    registrationViewModel.OccupationList = occupationsList.Select(x => new OccupationClass()
                    {
                        OccupationId = x.OccupationId,
                        OccupationName = x.OccupationNmae,
                        OccupationGroup = x.OccupationGroup
                    }).ToList();
                    // The grouped view groups occupations by OccupationGroup for the dropdown.
                    registrationViewModel.OccupationGrouping = new ListCollectionView(registrationViewModel.OccupationList);
                    registrationViewModel.OccupationGrouping.GroupDescriptions.Add(new PropertyGroupDescription("OccupationGroup"));
                    registrationViewModel.OccupationCollection = new ObservableCollection<OccupationClass>(registrationViewModel.OccupationList);
                    CollectionViewSource cvs = new CollectionViewSource();
                    cvs.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
                    cvs.Source = registrationViewModel.OccupationCollection;
                    if (registrationViewModel.OccupationId > 0)
                        registrationViewModel.OccupationPosition = registrationViewModel.OccupationList.Single(x => x.OccupationId == registrationViewModel.OccupationId);
                }

                // The saved culture has to be in Languages; otherwise Single throws and the error
                // is logged.
                if (!string.IsNullOrEmpty(registrationViewModel.CorrespondenceLanguage))
                    registrationViewModel.SelectedLanguage = registrationViewModel.Languages.Single(x => x.LanguageCulture == registrationViewModel.CorrespondenceLanguage);

                // A hash string longer than six characters is cut to its first six; shorter
                // strings are kept whole.
                string hashID = SetHasehdID(registrationViewModel);
                if (hashID.Length > 6)
                    registrationViewModel.HashedID = hashID.Substring(0, 6);
                else
                    registrationViewModel.HashedID = hashID;
            }
            catch (Exception ex)
            {
                log.Error(ex, "Dropdown data listing failed");
            }
        }

        /// <summary>
        /// Hashes the string from _basicDataService.SetHasehdID joined with the club id, using
        /// EncryptionProvider.SHA256ToString.
        /// </summary>
        private string SetHasehdID(RegistrationViewModel registrationViewModel)
        {
            string mac = _basicDataService.SetHasehdID();
            return EncryptionProvider.SHA256ToString(mac + registrationViewModel.ClubId);
        }

        /// <summary>
        /// Opens the support address with the system's mail handler; a failure is only logged.
        /// </summary>
        private void Email_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                Process.Start("mailto:" + e.Uri.ToString());
            }
            catch (Exception ex)
            {
                log.Error(ex, "Registration: Support Email Navigation");
            }
        }

        /// <summary>
        /// Runs before the user can pick another club. The current club's edits are stored as its
        /// draft, or, for a club flagged by flagFGClub, any draft is removed, so
        /// cmbClubMakerClubs_SelectionChanged finds the right draft when the user returns to that
        /// club.
        /// </summary>
        private void cmbClubMakerClubs_DropDownOpened(object sender, EventArgs e)
        {
            if (cmbClubMakerClubs.SelectedItem != null)
            {
                ClubIDClass club = (ClubIDClass)cmbClubMakerClubs.SelectedItem;
                int id = club.Id;
                if (flagFGClub == 1)
                {
                    try
                    {
                        applicationState.RemoveValue("registrationdata" + id.ToString());
                    }
                    catch
                    {
                    }
                }
                else
                {
                    registrationDTOChanged = GetChangedDataDto();
                    try
                    {
                        applicationState.RemoveValue("registrationdata" + id.ToString());
                    }
                    catch
                    {
                    }
                    applicationState.SetValue("registrationdata" + id.ToString(), registrationDTOChanged);
                }
            }
        }

        /// <summary>
        /// Loads the newly selected club, with flag preventing a reload of the same club. A club
        /// with linked entries shows its first linked record in the finished state; otherwise the
        /// draft or service record is shown as editable. The handler is detached during
        /// SetRegistrationDetails so that rebinding the club list does not re-enter it.
        /// </summary>
        private void cmbClubMakerClubs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cmbClubMakerClubs.SelectedItem != null)
                {
                    // Each new selection brings the correspondence tab to the front and recolours
                    // the tabs.
                    tabCorrespondence.IsSelected = true;
                    SetTabSelection();
                    ClubIDClass club = (ClubIDClass)cmbClubMakerClubs.SelectedItem;
                    int id = club.Id;
                    if (flag != club.Id)
                    {
                        flag = club.Id;
                        clubIDDTOList = _registrationService.GetLinkedClubIDDataDTO(id);
                        registrationDTO = new RegistrationDTO();
                        if (clubIDDTOList.Count > 0)
                        {
                            flagFGClub = 1;
                            // Linked data is shown read-only: the legal box is ticked and
                            // registration is shown as done, with the button disabled.
                            registrationDTO = _registrationService.GetRegistrationLinkedData(clubIDDTOList[0].Id);
                            bdrSupportMessage.Visibility = Visibility.Visible;
                            chkAddress.IsChecked = false;
                            chkAcceptLegal.IsChecked = true;
                            btnRegistration.IsEnabled = false;
                            tbkRegistration.Foreground = Brushes.Green;
                            tbkRegistration.Text = LanguageResource.LanguageResource.Done;
                            btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd");
                            btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030");
                        }
                        else
                        {
                            try
                            {
                                // The draft is used first; the service record is used when there
                                // is no draft or reading it throws.
                                if (applicationState.GetValue<RegistrationDTO>("registrationdata" + id.ToString()) != null)
                                    registrationDTO = applicationState.GetValue<RegistrationDTO>("registrationdata" + id.ToString());
                                else
                                    registrationDTO = _registrationService.GetRegistrationData(id);
                            }
                            catch
                            {
                                registrationDTO = _registrationService.GetRegistrationData(id);
                            }
                            // Editable state: address copying is on, and the legal terms must be
                            // accepted again before the button is enabled.
                            flagFGClub = 0;
                            bdrSupportMessage.Visibility = Visibility.Collapsed;
                            chkAddress.IsChecked = true;
                            chkAcceptLegal.IsChecked = false;
                            btnRegistration.IsEnabled = false;
                            tbkRegistration.Foreground = Brushes.Red;
                            tbkRegistration.Text = LanguageResource.LanguageResource.ToBeDone;
                            btnRegistration.Background = (Brush)converter.ConvertFromString("#085394");
                            btnRegistration.Foreground = (Brush)converter.ConvertFromString("#ffffff");
                        }
                        cmbClubMakerClubs.SelectionChanged -= cmbClubMakerClubs_SelectionChanged;
                        SetRegistrationDetails(registrationDTO);
                        flagclubChnage = false;
                        cmbClubMakerClubs.SelectionChanged += cmbClubMakerClubs_SelectionChanged;
                    }
                }
                lastIndex = cmbClubMakerClubs.SelectedIndex;
            }
            catch (Exception ex)
            {
                log.Error(ex, "ClubMakerClubs dropdown change failed");
            }
        }

        private void chkAddress_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                SetSameAddress();
            }
            catch (Exception ex)
            {
                log.Error(ex, "Same address checkbox checked failed");
            }
        }

        /// <summary>
        /// Copies the correspondence address into the invoice fields and locks them. Skipped for
        /// clubs flagged by flagFGClub and while txtStreet is still null.
        /// </summary>
        private void SetSameAddress()
        {
            if (txtStreet != null && flagFGClub == 0)
            {
                txtInvoiceStreet.Text = txtStreet.Text;
                txtInvoiceStreetNo.Text = txtStreetNo.Text;
                txtInvoicePostBox.Text = txtPostBox.Text;
                txtInvoiceCareOf.Text = txtCareOf.Text;
                txtInvoiceZipCode.Text = txtZipCode.Text;
                txtInvoiceCity.Text = txtCity.Text;
                // Copying indexes works because both country combos list the same countries in the
                // same order. Setting the invoice country also rebinds the invoice regions through
                // its SelectionChanged handler, using the same service call that fills the
                // correspondence regions.
                cmbInvoiceCountry.SelectedIndex = cmbCountry.SelectedIndex;
                cmbInvoiceRegion.SelectedIndex = cmbRegion.SelectedIndex;
                txtInvoiceStreet.IsEnabled = false;
                txtInvoiceStreetNo.IsEnabled = false;
                txtInvoicePostBox.IsEnabled = false;
                txtInvoiceCareOf.IsEnabled = false;
                txtInvoiceZipCode.IsEnabled = false;
                txtInvoiceCity.IsEnabled = false;
                cmbInvoiceCountry.IsEnabled = false;
                cmbInvoiceRegion.IsEnabled = false;
                tbkInvoiceCountryError.Visibility = Visibility.Collapsed;
                tbkInvoiceRegionError.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Unlocks the invoice fields and refills the invoice countries, keeping the saved invoice
        /// country or falling back to the first country in the list. An empty country list, or an
        /// id that is not in it, throws, and chkAddress_UnChecked logs the error.
        /// </summary>
        private void UnsetSameAddress()
        {
            txtInvoiceStreet.IsEnabled = true;
            txtInvoiceStreetNo.IsEnabled = true;
            txtInvoicePostBox.IsEnabled = true;
            txtInvoiceCareOf.IsEnabled = true;
            txtInvoiceZipCode.IsEnabled = true;
            txtInvoiceCity.IsEnabled = true;
            cmbInvoiceCountry.IsEnabled = true;
            cmbInvoiceRegion.IsEnabled = true;
            List<CountryDTO> countryDTOList = _basicDataService.GetCountryListWithLanguage();
            RegistrationViewModel registrationViewModel = (RegistrationViewModel)this.DataContext;
            if (registrationViewModel != null)
            {
                var invoiceCountryId = registrationViewModel.InvoiceCountryId > 0 ? registrationViewModel.InvoiceCountryId : countryDTOList[0].Id;
                registrationViewModel.InvoiceCountrylist = countryDTOList.Select(x => new Countries() { Id = x.Id, CountryName = x.CountryName, RegionId = x.RegionId }).ToList();
                if (registrationViewModel.InvoiceCountrylist.Count > 0)
                {
                    registrationViewModel.InvoiceCountriesCollection = new ObservableCollection<Countries>(registrationViewModel.InvoiceCountrylist);
                    registrationViewModel.SelectedInvoiceCountry = registrationViewModel.InvoiceCountrylist.Single(x => x.Id == invoiceCountryId);
                }
            }
            tbkInvoiceCountryError.Visibility = Visibility.Collapsed;
            tbkInvoiceRegionError.Visibility = Visibility.Collapsed;
        }

        private void chkAddress_UnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                UnsetSameAddress();
            }
            catch (Exception ex)
            {
                log.Error(ex, "Same address checkbox unchecked failed");
            }
        }

        /// <summary>
        /// Reloads the regions for the chosen country and reselects the saved region. The combo is
        /// bound directly to the service's List&lt;CountryDTO&gt;; a saved RegionId that is not in
        /// the list makes First throw, and index 0 is chosen instead. An empty region list disables
        /// the combo.
        /// </summary>
        private void cmbCountry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                tbkCountryError.Visibility = Visibility.Collapsed;
                tbkRegionError.Visibility = Visibility.Collapsed;
                Countries registrationViewModel = (Countries)cmbCountry.SelectedItem;
                if (registrationViewModel != null)
                {
                    int countryId = registrationViewModel.Id;
                    RegistrationViewModel registrationViewModel1 = (RegistrationViewModel)this.DataContext;
                    if (countryId > 0)
                    {
                        List<CountryDTO> regionsList = _basicDataService.GetRegionListWithLanguage(countryId);
                        if (regionsList.Count != 0)
                        {
                            cmbRegion.IsEnabled = true;
                            cmbRegion.SetBinding(ItemsControl.ItemsSourceProperty, new Binding { Source = regionsList });
                            try
                            {
                                int index = regionsList.Select((x, i) => new { x, i }).First(y => y.x.Id == registrationViewModel1.RegionId).i;
                                cmbRegion.SelectedIndex = index;
                            }
                            catch (Exception)
                            {
                                cmbRegion.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            cmbRegion.SetBinding(ItemsControl.ItemsSourceProperty, new Binding { Source = regionsList });
                            cmbRegion.IsEnabled = false;
                        }
                        // For country ids up to 4, the view model's region list and selection are
                        // set as well. Before cmbCountry is loaded the saved RegionId is
                        // preferred, and after that the first region is used. An empty region list
                        // makes regionsList[0] throw, which is logged.
                        if (countryId <= 4)
                        {
                            int regionId = regionsList[0].Id;
                            if (!cmbCountry.IsLoaded)
                            {
                                if (registrationViewModel1.RegionId > 0)
                                    regionId = registrationViewModel1.RegionId;
                                else
                                    regionId = regionsList[0].Id;
                            }
                            registrationViewModel1.RegionsList = regionsList.Select(x => new Countries() { Id = x.Id, CountryName = x.CountryName, RegionId = x.RegionId }).ToList();
                            if (registrationViewModel1.RegionsList.Count > 0)
                            {
                                registrationViewModel1.RegionCollection = new ObservableCollection<Countries>(registrationViewModel1.RegionsList);
                                registrationViewModel1.SelectedRegion = registrationViewModel1.RegionsList.Single(x => x.Id == regionId);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Correspondence address country dropdown change failed");
            }

        }

        /// <summary>
        /// Invoice counterpart of cmbCountry_SelectionChanged, working on InvoiceRegionId and the
        /// invoice combos.
        /// </summary>
        private void cmbInvoiceCountry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                tbkInvoiceCountryError.Visibility = Visibility.Collapsed;
                tbkInvoiceRegionError.Visibility = Visibility.Collapsed;
                Countries registrationViewModel = (Countries)cmbInvoiceCountry.SelectedItem;
                if (registrationViewModel != null)
                {
                    int countryId = registrationViewModel.Id;
                    RegistrationViewModel registrationViewModel1 = (RegistrationViewModel)this.DataContext;

                    if (countryId > 0)
                    {
                        List<CountryDTO> regionsList = _basicDataService.GetRegionListWithLanguage(countryId);
                        if (regionsList.Count != 0)
                        {
                            cmbInvoiceRegion.IsEnabled = true;
                            cmbInvoiceRegion.SetBinding(ItemsControl.ItemsSourceProperty, new Binding { Source = regionsList });
                            try
                            {
                                int index = regionsList.Select((x, i) => new { x, i }).First(y => y.x.Id == registrationViewModel1.InvoiceRegionId).i;
                                cmbInvoiceRegion.SelectedIndex = index;
                            }
                            catch
                            {
                                cmbInvoiceRegion.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            cmbInvoiceRegion.SetBinding(ItemsControl.ItemsSourceProperty, new Binding { Source = regionsList });
                            cmbInvoiceRegion.IsEnabled = false;
                        }
                        if (countryId <= 4)
                        {
                            int invoiceRegionId = regionsList[0].Id;
                            if (!cmbInvoiceCountry.IsLoaded)
                            {
                                if (registrationViewModel1.InvoiceRegionId > 0)
                                    invoiceRegionId = registrationViewModel1.InvoiceRegionId;
                                else
                                    invoiceRegionId = regionsList[0].Id;
                            }
                            registrationViewModel1.InvoiceRegionsList = regionsList.Select(x => new Countries() { Id = x.Id, CountryName = x.CountryName, RegionId = x.RegionId }).ToList();
                            if (registrationViewModel1.InvoiceRegionsList.Count > 0)
                            {
                                registrationViewModel1.InvoiceRegionCollection = new ObservableCollection<Countries>(registrationViewModel1.InvoiceRegionsList);
                                registrationViewModel1.SelectedInvoiceRegion = registrationViewModel1.InvoiceRegionsList.Single(x => x.Id == invoiceRegionId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                log.Error(ex, "Invoice address country dropdown change failed");
            }
        }

        private void chkAcceptLegal_Checked(object sender, RoutedEventArgs e)
        {
            Enable_disableActionButton();
        }

        /// <summary>
        /// Enables the button only when the legal terms are accepted, the status is at least 3 and
        /// the club is not flagged by flagFGClub. Nothing is disabled here; the UnChecked handler
        /// does that.
        /// </summary>
        public void Enable_disableActionButton()
        {

            // A null IsChecked converts to false, so an indeterminate box counts as not accepted.
            if (Convert.ToBoolean(chkAcceptLegal.IsChecked))
            {
                if (workFlowStatus >= 3 && flagFGClub == 0)
                {
                    btnRegistration.IsEnabled = true;
                    btnRegistration.Foreground = (Brush)converter.ConvertFromString("#ffffff");
                    btnRegistration.Background = (Brush)converter.ConvertFromString("#085394");
                }
            }
        }

        private void chkAcceptLegal_UnChecked(object sender, RoutedEventArgs e)
        {
            btnRegistration.IsEnabled = false;
        }

        /// <summary>
        /// Shows the masked box and fills both password boxes with a generated 15-character
        /// password. Candidates are drawn until one has a digit, an upper-case and a lower-case
        /// letter, no character three times in a row, and no three-character run rejected by
        /// isValid. Any exception leaves both boxes unchanged.
        /// </summary>
        private void btnPassword_Click(object sender, RoutedEventArgs e)
        {
            imgShow.Visibility = Visibility.Visible;
            txtPassword.Visibility = Visibility.Visible;
            imgHide.Visibility = Visibility.Collapsed;
            txtVisiblePassword.Visibility = Visibility.Collapsed;
            txtPassword.Focus();
            try
            {
                string pool = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ([!#$%&*@]):;<>|=.,_-~?£€°^§+ ";
                string password = string.Empty;
                // Equal bounds give a fixed length: GetSecureRandom(rnd, 15, 16) always returns
                // 15.
                int minLength = 15;
                int maxLength = 15;
                RandomNumberGenerator rnd = RandomNumberGenerator.Create();
                bool digitFlag = false;
                bool upperCaseFlag = false;
                bool lowerCaseFlag = false;
                bool charFlag = true;
                bool sequenceFlag = true;
                while (!(digitFlag && upperCaseFlag && lowerCaseFlag && charFlag && sequenceFlag))
                {
                    digitFlag = false;
                    upperCaseFlag = false;
                    lowerCaseFlag = false;
                    charFlag = true;
                    sequenceFlag = true;
                    // Each position takes an independent character from the pool through
                    // GetSecureRandom.
                    password = string.Join("", Enumerable.Repeat(pool, GetSecureRandom(rnd, minLength, maxLength + 1)).Select(s => s[GetSecureRandom(rnd, 0, s.Length)]).ToArray());

                    for (int i = 0; i < password.Length; i++)
                    {
                        if (!digitFlag)
                            digitFlag = char.IsDigit(password[i]);
                        if (!upperCaseFlag)
                            upperCaseFlag = char.IsUpper(password[i]);
                        if (!lowerCaseFlag)
                            lowerCaseFlag = char.IsLower(password[i]);
                        // The whole password is checked on every pass, so sequenceFlag ends as
                        // isValid of the full candidate.
                        sequenceFlag = isValid(password);
                        if (i < password.Length - 2 && charFlag)
                        {
                            // This is false only when three neighbouring characters are equal, as
                            // in "aaa", and once false it stays false for this candidate.
                            charFlag = (password[i] != password[i + 1]) || (password[i] != password[i + 2]);
                        }
                    }
                }
                rnd.Dispose();
                txtPassword.Password = password;
                txtVisiblePassword.Text = password;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a uniform integer in [minValue, maxValue) by rejection sampling. limit is the
        /// largest multiple of range not above uint.MaxValue, and draws at or above it are repeated
        /// so every remainder is equally likely. For example, range 10 gives limit 4294967290, and
        /// draws from 4294967290 to 4294967295 are redrawn. Equal bounds return minValue without
        /// drawing.
        /// </summary>
        private static int GetSecureRandom(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            uint range = (uint)(maxValue - minValue);
            if (range == 0)
                return minValue;
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            byte[] buffer = new byte[4];
            uint value;
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            // For example, minValue 0, range 10 and a draw of 37 return 7.
            return minValue + (int)(value % range);
        }

        /// <summary>
        /// Rejects a password that contains any three consecutive characters of the
        /// ascending-then-descending alphabet and digit string, such as "abc", "CBA" or "789".
        /// Windows spanning the joins count too, for example "YZY" and "Aab".
        /// </summary>
        public bool isValid(string password)
        {
            string lettersToCheck = "ABCDEFGHIJKLMNOPQRSTUVWXYZYXWVUTSRQPONMLKJIHGFEDCBAabcdefghijklmnopqrstuvwxyzyxwvutsrqponmlkjihgfedcba0123456789876543210";
            for (int i = 0; i < (lettersToCheck.Length - 2); i++)
            {
                string substr = lettersToCheck.Substring(i, 3);
                int pwIndex = password.IndexOf(substr);
                if (pwIndex != -1)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// The visible plain box is copied into the masked one first, so the clipboard receives the
        /// text the user sees; an empty password is not copied.
        /// </summary>
        private void btnClipBoard_Click(object sender, RoutedEventArgs e)
        {
            if (txtVisiblePassword.Visibility == Visibility.Visible)
                txtPassword.Password = txtVisiblePassword.Text;
            string pwd = txtPassword.Password;
            if (!string.IsNullOrEmpty(pwd))
                Clipboard.SetDataObject(pwd);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            dlhRegistration.IsOpen = false;
        }
        /// <summary>
        /// At 0, the next submit only opens the confirmation dialog; btnYes_Click sets it to 1 and
        /// submits again. A successful save also sets it to 1, so later submissions skip the
        /// confirmation.
        /// </summary>
        int fl = 0;
        /// <summary>
        /// The short delay returns control to the dispatcher, so the progress bar can appear before
        /// btnRegistration_Click does its work.
        /// </summary>
        private async  void btnYes_Click(object sender, RoutedEventArgs e)
        {
            fl = 1;
            dlhRegistration.IsOpen = false;
            progressBarRegistration.Dispatcher.Invoke(() => { return progressBarRegistration.Visibility = Visibility.Visible; }, DispatcherPriority.Background);
            await Task.Delay(50);
            btnRegistration_Click(sender, e);
            
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            dlhRegistration.IsOpen = false;
        }

        private void btnClubChangeNo_Click(object sender, RoutedEventArgs e)
        {
            dlhClubChange.IsOpen = false;
            flagclubChnage = false;
        }

        /// <summary>
        /// Switches to the chosen club in the same way as cmbClubMakerClubs_SelectionChanged, but
        /// without drafts; for linked clubs, flagFGClub is set only when the current status is 4 or
        /// more.
        /// </summary>
        private void btnClubChangeYes_Click(object sender, RoutedEventArgs e)
        {
            dlhClubChange.IsOpen = false;
            flagclubChnage = true;
            try
            {
                if (cmbClubMakerClubs.SelectedItem != null)
                {
                    ClubIDClass club = (ClubIDClass)cmbClubMakerClubs.SelectedItem;
                    int id = club.Id;
                    if (flag != club.Id)
                    {
                        flag = club.Id;
                        clubIDDTOList = _registrationService.GetLinkedClubIDDataDTO(id);
                        registrationDTO = new RegistrationDTO();
                        if (clubIDDTOList.Count > 0)
                        {
                            if ((workFlowStatus) >= 4)
                                flagFGClub = 1;
                            registrationDTO = _registrationService.GetRegistrationLinkedData(clubIDDTOList[0].Id);
                            bdrSupportMessage.Visibility = Visibility.Visible;
                            chkAcceptLegal.IsChecked = true;
                            btnRegistration.IsEnabled = false;
                            tbkRegistration.Foreground = Brushes.Green;
                            tbkRegistration.Text = LanguageResource.LanguageResource.Done;
                            btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd");
                            btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030");
                        }
                        else
                        {
                            flagFGClub = 0;
                            registrationDTO = _registrationService.GetRegistrationData(id);
                            bdrSupportMessage.Visibility = Visibility.Collapsed;
                            chkAddress.IsChecked = true;
                            chkAcceptLegal.IsChecked = false;
                            btnRegistration.IsEnabled = false;
                            tbkRegistration.Foreground = Brushes.Red;
                            tbkRegistration.Text = LanguageResource.LanguageResource.ToBeDone;
                            btnRegistration.Background = (Brush)converter.ConvertFromString("#085394");
                            btnRegistration.Foreground = (Brush)converter.ConvertFromString("#ffffff");
                        }
                        SetRegistrationDetails(registrationDTO);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "ClubMakerClubs dropdown change failed");
            }
        }

        /// <summary>
        /// Walks up the logical tree to the hosting Window so LegalTerms opens as a dialog owned by
        /// it.
        /// </summary>
        private void btnReadLegal_Click(object sender, RoutedEventArgs e)
        {
            DependencyObject dep = this.Parent;
            while (!(dep is Window)) { dep = LogicalTreeHelper.GetParent(dep); } 
            LegalTerms legalTerms = new LegalTerms();
            legalTerms.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            legalTerms.Owner = (Window)dep;
            legalTerms.ShowDialog();
        }

        private void btnContactMe_Click(object sender, RoutedEventArgs e)
        {
            ContactMeClick?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Collects the form into the view model and saves it. Unlike GetChangedDataDto, an empty
        /// module selection keeps the old BookedModules, invoice fields are overwritten only when
        /// non-empty, the identifier is taken only from a visible box, and a missing language
        /// becomes "0", which SaveRegistrationAsync reports as an error.
        /// </summary>
        private async void btnRegistration_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strModules = "";
                foreach (UIElement child in stkModules.Children)
                {
                    if (child is CheckBox)
                    {
                        if (((CheckBox)child).IsChecked == true)
                            strModules = strModules + ((CheckBox)child).Name.Replace("chkModule", "") + ",";
                    }
                }
                if (chkAddress.IsChecked == true)
                    SetSameAddress();

                // The DataContext view model is edited in place, so the form's bindings show the
                // values written below.
                registrationViewModel = (RegistrationViewModel)this.DataContext;

                if (!string.IsNullOrWhiteSpace(strModules))
                    registrationViewModel.BookedModules = strModules.TrimEnd(',');

                if (txtPassword.IsVisible)
                    registrationViewModel.Password = txtPassword.Password;
                else
                    registrationViewModel.Password = txtVisiblePassword.Text;
                // Both password boxes are aligned with the chosen text, because
                // SaveRegistrationAsync reads txtPassword again.
                txtPassword.Password = registrationViewModel.Password;

                if (txtRepeatPassword.IsVisible)
                    registrationViewModel.RepeatPassword = txtRepeatPassword.Password;
                else
                    registrationViewModel.RepeatPassword = txtVisibleRepeat.Text;
                txtRepeatPassword.Password = registrationViewModel.RepeatPassword;

                if (txtIdentifiers.IsVisible)
                    registrationViewModel.Identifier = txtIdentifiers.Text;

                if (!string.IsNullOrEmpty(txtInvoiceCareOf.Text))
                    registrationViewModel.InvoiceCareOf = txtInvoiceCareOf.Text;
                if (!string.IsNullOrEmpty(txtInvoiceCity.Text))
                    registrationViewModel.InvoiceLocation = txtInvoiceCity.Text;
                if (!string.IsNullOrEmpty(txtInvoicePostBox.Text))
                    registrationViewModel.InvoicePOBox = txtInvoicePostBox.Text;
                if (!string.IsNullOrEmpty(txtInvoiceStreet.Text))
                    registrationViewModel.InvoiceStreet = txtInvoiceStreet.Text;
                if (!string.IsNullOrEmpty(txtInvoiceZipCode.Text))
                    registrationViewModel.InvoiceZipCode = txtInvoiceZipCode.Text;

                CorrespondenceLanguageClass selectedLanguage = (CorrespondenceLanguageClass)cmbLanguage.SelectedItem;
                OccupationClass selectedOccupation = (OccupationClass)cmbOccupation.SelectedItem;
                Countries selectedCountry = (Countries)cmbCountry.SelectedItem;
                CountryDTO selectedRegion = (CountryDTO)cmbRegion.SelectedItem;
                Countries selectedInvoiceCountry = (Countries)cmbInvoiceCountry.SelectedItem;
                CountryDTO selectedInvoiceRegion = (CountryDTO)cmbInvoiceRegion.SelectedItem;
                PackageViewModel selectedPackage = (PackageViewModel)cmbPackages.SelectedItem;

                if (selectedOccupation != null) registrationViewModel.OccupationId = selectedOccupation.OccupationId;
                else registrationViewModel.OccupationId = 0;
                if (selectedLanguage != null) registrationViewModel.CorrespondenceLanguage = selectedLanguage.LanguageCulture;
                else registrationViewModel.CorrespondenceLanguage = "0";
                if (selectedCountry != null) registrationViewModel.CountryId = selectedCountry.Id;
                else registrationViewModel.CountryId = 0;
                if (selectedRegion != null) registrationViewModel.RegionId = selectedRegion.Id;
                else registrationViewModel.RegionId = 0;
                if (selectedInvoiceCountry != null) registrationViewModel.InvoiceCountryId = selectedInvoiceCountry.Id;
                else registrationViewModel.InvoiceCountryId = 0;
                if (selectedInvoiceRegion != null) registrationViewModel.InvoiceRegionId = selectedInvoiceRegion.Id;
                else registrationViewModel.InvoiceRegionId = 0;
                if (selectedPackage != null) registrationViewModel.BookedPackage = selectedPackage.Id;
                else registrationViewModel.BookedPackage = 0;
                progressBarRegistration.Dispatcher.Invoke(() => { return progressBarRegistration.Visibility = Visibility.Visible; }, DispatcherPriority.Background);
                // ConfigureAwait(false) lets the rest of the method run off the UI thread, which
                // is why the progress bar below is hidden through its dispatcher.
                await SaveRegistrationAsync(registrationViewModel).ConfigureAwait(false);
                progressBarRegistration.Dispatcher.Invoke(() => { return progressBarRegistration.Visibility = Visibility.Collapsed; }, DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                // On failure the registration step returns to to-do and the button is enabled
                // again, so the user can retry.
                progressBarRegistration.Dispatcher.Invoke(() => { return progressBarRegistration.Visibility = Visibility.Collapsed; }, DispatcherPriority.Background);
                tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                tbkRegistration.Dispatcher.Invoke(() => { return tbkRegistration.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = true, DispatcherPriority.Background);
                ShowDialog(tbkFailed);
                log.Error(ex, "Registration details submission failed");
            }
        }

        /// <summary>
        /// Variant of MapViewToDTO used by GetChangedDataDto_Lang; it does not copy BookedPackage.
        /// </summary>
        private RegistrationDTO MapViewToDTO_Lang(RegistrationViewModel registrationViewModel)
        {
            try
            {
                if (registrationViewModel.SelectedCountry != null)
                {
                    if (registrationViewModel.SelectedCountry.Id > 4)
                        registrationViewModel.SelectedRegion.Id = 0;
                }
                if (registrationViewModel.SelectedInvoiceCountry != null)
                {
                    if (registrationViewModel.SelectedInvoiceCountry.Id > 4)
                        registrationViewModel.SelectedInvoiceRegion.Id = 0;
                }
            }
            catch { }
            return new RegistrationDTO()
            {
                Id = registrationViewModel.Id,
                ClubName = registrationViewModel.ClubName,
                Iidentifier = registrationViewModel.Identifier,
                CorrespondenceLanguage = registrationViewModel.CorrespondenceLanguage,
                OccupationId = registrationViewModel.OccupationId,
                Password = registrationViewModel.Password,
                Website = registrationViewModel.Website,
                ClubFoundingYear = registrationViewModel.ClubFoundingYear,
                Street = registrationViewModel.Street,
                POBox = registrationViewModel.POBox,
                CareOf = registrationViewModel.CareOf,
                ZipCode = registrationViewModel.ZipCode,
                Location = registrationViewModel.Location,
                CountryId = registrationViewModel.CountryId,
                Region = registrationViewModel.RegionId,
                InvoiceStreet = registrationViewModel.InvoiceStreet,
                InvoicePOBox = registrationViewModel.InvoicePOBox,
                InvoiceCareOf = registrationViewModel.InvoiceCareOf,
                InvoiceZipCode = registrationViewModel.InvoiceZipCode,
                InvoiceLocation = registrationViewModel.InvoiceLocation,
                InvoiceCountryId = registrationViewModel.InvoiceCountryId,
                InvoiceRegion = registrationViewModel.InvoiceRegionId,
                BookedModules = registrationViewModel.BookedModules,
                FirstName = registrationViewModel.FirstName,
                LastName = registrationViewModel.LastName,
                Numberofmembers = registrationViewModel.Numberofmembers,
                VoucherCode = registrationViewModel.VoucherCode,
                Email = registrationViewModel.Email,
                Gender = registrationViewModel.Gender,
                Mobile = registrationViewModel.Mobile,
                FaxNumber = registrationViewModel.FaxNumber,
                Salutation = registrationViewModel.Salutation,
                Message = registrationViewModel.Message,
                LinkedClubId = registrationViewModel.LinkedClubId,
                FGClubId = registrationViewModel.FGClubId,
                MandateId = registrationViewModel.MandateId,
                WorkflowStatusId = workFlowStatus
            };
        }
        /// <summary>
        /// Builds the DTO that is sent to the server or stored as a draft. For country ids above 4,
        /// the selected region objects get Id 0; a null region makes this throw, and the exception
        /// is ignored. Region and InvoiceRegion still come from RegionId and InvoiceRegionId, and
        /// ClubId, AddressID, ContactID and HashedID are not copied.
        /// </summary>
        private RegistrationDTO MapViewToDTO(RegistrationViewModel registrationViewModel)
        {
            try
            {
                if (registrationViewModel.SelectedCountry != null)
                {
                    if (registrationViewModel.SelectedCountry.Id > 4)
                        registrationViewModel.SelectedRegion.Id = 0;
                }
                if (registrationViewModel.SelectedInvoiceCountry != null)
                {
                    if (registrationViewModel.SelectedInvoiceCountry.Id > 4)
                        registrationViewModel.SelectedInvoiceRegion.Id = 0;
                }
            }
            catch { }
            return new RegistrationDTO()
            {
                Id = registrationViewModel.Id,
                ClubName = registrationViewModel.ClubName,
                Iidentifier = registrationViewModel.Identifier,
                CorrespondenceLanguage = registrationViewModel.CorrespondenceLanguage,
                OccupationId = registrationViewModel.OccupationId,
                Password = registrationViewModel.Password,
                Website = registrationViewModel.Website,
                ClubFoundingYear = registrationViewModel.ClubFoundingYear,
                Street = registrationViewModel.Street,
                POBox = registrationViewModel.POBox,
                CareOf = registrationViewModel.CareOf,
                ZipCode = registrationViewModel.ZipCode,
                Location = registrationViewModel.Location,
                CountryId = registrationViewModel.CountryId,
                Region = registrationViewModel.RegionId,
                InvoiceStreet = registrationViewModel.InvoiceStreet,
                InvoicePOBox = registrationViewModel.InvoicePOBox,
                InvoiceCareOf = registrationViewModel.InvoiceCareOf,
                InvoiceZipCode = registrationViewModel.InvoiceZipCode,
                InvoiceLocation = registrationViewModel.InvoiceLocation,
                InvoiceCountryId = registrationViewModel.InvoiceCountryId,
                InvoiceRegion = registrationViewModel.InvoiceRegionId,
                BookedModules = registrationViewModel.BookedModules,
                BookedPackage = registrationViewModel.BookedPackage,
                FirstName = registrationViewModel.FirstName,
                LastName = registrationViewModel.LastName,
                Numberofmembers = registrationViewModel.Numberofmembers,
                VoucherCode = registrationViewModel.VoucherCode,
                Email = registrationViewModel.Email,
                Gender = registrationViewModel.Gender,
                Mobile = registrationViewModel.Mobile,
                FaxNumber = registrationViewModel.FaxNumber,
                Salutation = registrationViewModel.Salutation,
                Message = registrationViewModel.Message,
                LinkedClubId = registrationViewModel.LinkedClubId,
                FGClubId = registrationViewModel.FGClubId,
                MandateId = registrationViewModel.MandateId,
                WorkflowStatusId = workFlowStatus

            };
        }

        ///Sets the data for registration to DTO then Validate fields and then save the registration details
        private async Task SaveRegistrationAsync(RegistrationViewModel registrationViewModel)
        {
            // With fl at 0, a valid form only opens the confirmation dialog. With fl at 1, the
            // user name is stored, the DTO is sent and the result is handled: a message leads to a
            // version check, an empty Status means failure with optional identifier errors, and
            // anything else means success. An invalid form shows per-field error labels, switches
            // to the tab that needs attention and opens the errors dialog.
            int isError = 0;
            StringBuilder errors = new StringBuilder();
            try
            {
                if (registrationViewModel.Validate())
                {
                    tbkPackageError.Visibility = Visibility.Collapsed;
                    tbkCountryError.Visibility = Visibility.Collapsed;
                    tbkRegionError.Visibility = Visibility.Collapsed;
                    tbkInvoiceCountryError.Visibility = Visibility.Collapsed;
                    tbkInvoiceRegionError.Visibility = Visibility.Collapsed;
                    tbkLanguageError.Visibility = Visibility.Collapsed;
                    tbkOccupationError.Visibility = Visibility.Collapsed;
                    if (fl == 0)
                    {
                        dlhRegistration.IsOpen = true;
                        tbkConfirm.Visibility = Visibility.Visible;
                        btnYes.Visibility = Visibility.Visible;
                        btnNo.Visibility = Visibility.Visible;
                        tbkErrors.Visibility = Visibility.Collapsed;
                        tbkFailed.Visibility = Visibility.Collapsed;
                        tbkSuccess.Visibility = Visibility.Collapsed;
                        tbkSupport.Visibility = Visibility.Collapsed;
                        btnOk.Visibility = Visibility.Collapsed;
                        return;
                    }
                    else
                    {
                        // The stored name is also attached to log entries from this class.
                        IApplicationState applicationState = NinjectBootstrapper.kernel.Get<IApplicationState>();
                        try
                        {
                            applicationState.RemoveValue("username");
                        }
                        catch
                        {
                        }
                        applicationState.SetValue("username", registrationViewModel.FirstName + " " + registrationViewModel.LastName);
                        log.SetProperty("user", applicationState.GetValue<string>("username"));
                        registrationViewModel.Password = txtPassword.Password;
                        RegistrationDTO registrationDTO = new RegistrationDTO();
                        registrationDTO = MapViewToDTO(registrationViewModel);
                        // A failed first check ends the process; the offline branch further down
                        // is reached only when this check passes and the next one fails.
                        if (!CheckForInternetConnection())
                        {
                            MessageBox.Show(LanguageResource.LanguageResource.AppGlobalExceptionEx+" (ERRORCODE-55555)", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            log.Fatal("Unable to connect to internet - In Registration(3)");
                            Environment.Exit(1);
                        }
                        if (CheckForInternetConnection())
                        {
                            // The orange label and disabled button mark the submission as in
                            // progress until the result arrives.
                            tbkRegistration.Foreground = Brushes.Orange;
                            tbkRegistration.Text = LanguageResource.LanguageResource.StartedNotFinished;
                            btnRegistration.IsEnabled = false;
                            ErrorHandlerDTO result = await _registrationService.SaveRegistrationDetails(registrationDTO, appVersion);

                            // A server message is answered with a queued CheckForUpdation, and the
                            // method returns before UpdateLastAccessed.
                            if (!string.IsNullOrEmpty(result.message))
                            {
                                this.Dispatcher.BeginInvoke((Action)(() =>
                                {
                                    CheckForUpdation();
                                }), DispatcherPriority.Background);
                                return;
                            }
                            else if (string.IsNullOrEmpty(result.Status))
                            {
                                // Each error with a club_identifier is shown on the identifier
                                // field. If ErrorDetails is null, no dialog opens and the label
                                // keeps the started-not-finished text.
                                if (result.ErrorDetails != null)
                                {
                                    foreach (var item in result.ErrorDetails.data)
                                    {
                                        if (!string.IsNullOrEmpty(item.club_identifier))
                                            registrationViewModel.ShowIdentifierError(item.club_identifier);
                                    }
                                    tbkRegistration.Foreground = Brushes.Red;
                                    tbkRegistration.Text = LanguageResource.LanguageResource.ToBeDone;
                                    btnRegistration.IsEnabled = true;
                                    ShowDialog(tbkFailed);
                                    log.Error("Registration details submission failed");
                                }
                            }
                            else
                            {
                                fl = 1;
                                // Queued on the dispatcher because this continuation may run on
                                // another thread. It reloads the saved club's linked record,
                                // rebinds the form with the club handler detached and refreshes
                                // the step display.
                                this.Dispatcher.BeginInvoke((Action)(() =>
                                {
                                    clubIDDTOList = _registrationService.GetLinkedClubIDDataDTO(registrationViewModel.MandateId);
                                    registrationDTO = new RegistrationDTO();
                                    if (clubIDDTOList.Count > 0)
                                        registrationDTO = _registrationService.GetRegistrationLinkedData(clubIDDTOList[0].Id);
                                    cmbClubMakerClubs.SelectionChanged -= cmbClubMakerClubs_SelectionChanged;
                                    SetRegistrationDetails(registrationDTO);
                                    workFlowStatus = registrationDTO.WorkflowStatusId;
                                    SetWorkFlowStatus();
                                    cmbClubMakerClubs.SelectionChanged += cmbClubMakerClubs_SelectionChanged;
                                    if ((workFlowStatus) >= 4)
                                        flagFGClub = 1;
                                    ShowDialog(tbkSuccess);
                                    _serverDataService.UpdateLastAccessed();
                                    log.Info("Registration details has been submitted to the server");
                                }), DispatcherPriority.Background);
                            }
                        }
                        else
                        {
                            // Offline path: the record is kept in the local store and the form is
                            // reloaded in the same way.
                            _registrationService.SaveRegistrationDetailsToDB(registrationDTO);
                            _serverDataService.UpdateLastAccessed();
                            this.Dispatcher.BeginInvoke((Action)(() =>
                            {
                                clubIDDTOList = _registrationService.GetLinkedClubIDDataDTO(registrationViewModel.MandateId);
                                registrationDTO = new RegistrationDTO();
                                if (clubIDDTOList.Count > 0)
                                    registrationDTO = _registrationService.GetRegistrationLinkedData(clubIDDTOList[0].Id);
                                cmbClubMakerClubs.SelectionChanged -= cmbClubMakerClubs_SelectionChanged;
                                SetRegistrationDetails(registrationDTO);
                                SetWorkFlowStatus();
                                cmbClubMakerClubs.SelectionChanged += cmbClubMakerClubs_SelectionChanged;
                                ShowDialog(tbkSuccess);
                                log.Info("Registration details submission failed - no internet connection");
                            }), DispatcherPriority.Background);
                        }
                    }
                    // Reached after the online and offline saves, but not after the
                    // confirmation-dialog return or the server-message return.
                    _serverDataService.UpdateLastAccessed();
                }
                else
                {
                    isError = 1;
                    if (registrationViewModel.BookedPackage > 0)
                    {
                        tbkPackageError.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        tbkPackageError.Visibility = Visibility.Visible;
                    }
                    // "0" is the placeholder btnRegistration_Click stores when no language is
                    // selected.
                    if (registrationViewModel.CorrespondenceLanguage == "0")
                        tbkLanguageError.Visibility = Visibility.Visible;
                    if (registrationViewModel.OccupationId <= 0)
                        tbkOccupationError.Visibility = Visibility.Visible;
                    if (registrationViewModel.CountryId <= 0)
                        tbkCountryError.Visibility = Visibility.Visible;
                    // Region errors apply only while the region combo is enabled, that is, while
                    // the country has regions.
                    if (cmbRegion.IsEnabled && registrationViewModel.RegionId <= 0)
                        tbkRegionError.Visibility = Visibility.Visible;
                    if (registrationViewModel.InvoiceCountryId <= 0)
                        tbkInvoiceCountryError.Visibility = Visibility.Visible;
                    if (cmbInvoiceRegion.IsEnabled && registrationViewModel.InvoiceRegionId <= 0)
                        tbkInvoiceRegionError.Visibility = Visibility.Visible;
                    // Picks the tab that needs attention. The invoice tab is chosen when the
                    // correspondence zip and city are both filled and the invoice zip, city or
                    // country is absent, or a required invoice region is unselected. In the next
                    // test && binds tighter than ||, so an empty correspondence zip alone selects
                    // the correspondence tab; every other case selects it too.
                    if (!string.IsNullOrEmpty(txtZipCode.Text) && !string.IsNullOrEmpty(txtCity.Text) && (!(!string.IsNullOrEmpty(txtInvoiceZipCode.Text) && !string.IsNullOrEmpty(txtInvoiceCity.Text) && cmbInvoiceCountry.SelectedIndex != -1) || (cmbInvoiceRegion.SelectedIndex == -1 && cmbInvoiceRegion.IsEnabled)))
                    {
                        tabInvoice.IsSelected = true;
                        SetTabSelection();
                    }
                    else if (string.IsNullOrEmpty(txtZipCode.Text) || string.IsNullOrEmpty(txtCity.Text) && (!(!string.IsNullOrEmpty(txtInvoiceZipCode.Text) && !string.IsNullOrEmpty(txtInvoiceCity.Text) && cmbInvoiceCountry.SelectedIndex != -1) || (cmbInvoiceRegion.SelectedIndex == -1 && cmbInvoiceRegion.IsEnabled)))
                    {
                        tabCorrespondence.IsSelected = true;
                        SetTabSelection();
                    }
                    else
                    {
                        tabCorrespondence.IsSelected = true;
                        SetTabSelection();
                    }
                    _serverDataService.UpdateLastAccessed();
                }
                if (isError == 1)
                {
                    ShowDialog(tbkErrors);
                    log.Warn("Mandatory fields are missing for Mandator - " + registrationViewModel.ClubName);

                }
            }
            catch (Exception ex)
            {
                progressBarRegistration.Dispatcher.Invoke(() => { return progressBarRegistration.Visibility = Visibility.Collapsed; }, DispatcherPriority.Background);
                tbkRegistration.Dispatcher.Invoke(() => { return tbkRegistration.Foreground = Brushes.Red; }, DispatcherPriority.Background);
                tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = true, DispatcherPriority.Background);
                ShowDialog(tbkFailed);
                log.Error(ex, "Registration details submission failed");
            }
        }

        /// <summary>
        /// Recolours the tabs and refreshes the copied invoice address when the user clicks the tab
        /// control.
        /// </summary>
        private void tabAddress_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (!tabAddress.IsLoaded) return;
                SetTabSelection();
                if (chkAddress.IsChecked == true)
                    SetSameAddress();

            }
            catch
            {
            }
        }

        /// <summary>
        /// Highlights whichever of the two address tabs is selected by recolouring the bdrTab
        /// border in each tab's template; a template without that border is left alone.
        /// </summary>
        private void SetTabSelection()
        {
            var invoiceTab = (TabItem)tabAddress.ItemContainerGenerator.ContainerFromItem(tabInvoice);
            var invoiceBorderTab = (Border)invoiceTab.Template.FindName("bdrTab", invoiceTab);
            var correspTab = (TabItem)tabAddress.ItemContainerGenerator.ContainerFromItem(tabCorrespondence);
            var correspBorderTab = (Border)correspTab.Template.FindName("bdrTab", correspTab);
            if (invoiceBorderTab != null)
            {
                if (tabInvoice.IsSelected)
                    invoiceBorderTab.Background = Brushes.LightSkyBlue;
                else
                    invoiceBorderTab.Background = Brushes.GhostWhite;
            }
            if (correspBorderTab != null)
            {
                if (tabCorrespondence.IsSelected)
                    correspBorderTab.Background = Brushes.LightSkyBlue;
                else
                    correspBorderTab.Background = Brushes.GhostWhite;
            }
        }

        /// <summary>
        /// Returns true when the configured server address can be opened; opening the stream is
        /// enough, and nothing is read. Any failure falls back to CheckforInterConnectionEx.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                var domainURL = ConfigurationManager.AppSettings["LanreLorIntermediateServer:DomainUrl"];
                using (var client = new WebClient())
                {
                    using (client.OpenRead(domainURL))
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
        /// Second check against a fixed public site; any failure counts as offline.
        /// </summary>
        private static bool CheckforInterConnectionEx()
        {
            try
            {
                using (var client = new WebClient())
                {
                    using (client.OpenRead("https://google.com"))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the message dialog with only the given text block and the OK button visible. Every
        /// change goes through the dispatcher, so it can be called from the continuation threads of
        /// the save.
        /// </summary>
        private void ShowDialog(TextBlock tbkControl)
        {
            tbkErrors.Dispatcher.Invoke(() => tbkErrors.Visibility = Visibility.Collapsed);
            tbkFailed.Dispatcher.Invoke(() => tbkFailed.Visibility = Visibility.Collapsed);
            tbkSuccess.Dispatcher.Invoke(() => tbkSuccess.Visibility = Visibility.Collapsed);
            tbkSupport.Dispatcher.Invoke(() => tbkSupport.Visibility = Visibility.Collapsed);
            tbkConfirm.Dispatcher.Invoke(() => tbkConfirm.Visibility = Visibility.Collapsed);
            btnYes.Dispatcher.Invoke(() => btnYes.Visibility = Visibility.Collapsed);
            btnNo.Dispatcher.Invoke(() => btnNo.Visibility = Visibility.Collapsed);
            dlhRegistration.Dispatcher.Invoke(() => dlhRegistration.IsOpen = true);
            btnOk.Dispatcher.Invoke(() => btnOk.Visibility = Visibility.Visible);
            tbkControl.Dispatcher.Invoke(() => tbkControl.Visibility = Visibility.Visible);

        }

        /// <summary>
        /// Loads the linked record when a different entry is chosen in the linked-club combo, with
        /// flaglinked holding the last id. Does nothing before the control is loaded.
        /// </summary>
        private void cmbLanreLorClubs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!this.IsLoaded) return;

                if (cmbLanreLorClubs.SelectedItem != null)
                {
                    ClubIDClass club = (ClubIDClass)cmbLanreLorClubs.SelectedItem;
                    int id = club.Id;
                    if (flaglinked != club.Id)
                    {
                        flaglinked = club.Id;
                        registrationDTO = new RegistrationDTO();
                        registrationDTO = _registrationService.GetRegistrationLinkedData(id);
                        SetRegistrationDetails(registrationDTO);

                    }

                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Linked club dropdown change failed");
            }
        }

        /// <summary>
        /// The four image handlers switch between the masked and plain boxes of a password and copy
        /// the text across, so whichever box is visible holds the current value.
        /// </summary>
        private void imgShow_MouseUp(object sender, MouseButtonEventArgs e)
        {
            imgHide.Visibility = Visibility.Visible;
            txtVisiblePassword.Visibility = Visibility.Visible;
            imgShow.Visibility = Visibility.Collapsed;
            txtPassword.Visibility = Visibility.Collapsed;
            txtVisiblePassword.Text = txtPassword.Password;
        }

        private void imgHide_MouseUp(object sender, MouseButtonEventArgs e)
        {
            imgShow.Visibility = Visibility.Visible;
            txtPassword.Visibility = Visibility.Visible;
            imgHide.Visibility = Visibility.Collapsed;
            txtVisiblePassword.Visibility = Visibility.Collapsed;
            txtPassword.Password = txtVisiblePassword.Text;
            txtPassword.Focus();
        }

        private void imgShowRepeat_MouseUp(object sender, MouseButtonEventArgs e)
        {
            imgHideRepeat.Visibility = Visibility.Visible;
            txtVisibleRepeat.Visibility = Visibility.Visible;
            imgShowRepeat.Visibility = Visibility.Collapsed;
            txtRepeatPassword.Visibility = Visibility.Collapsed;
            txtVisibleRepeat.Text = txtRepeatPassword.Password;
        }

        private void imgHideRepeat_MouseUp(object sender, MouseButtonEventArgs e)
        {
            imgShowRepeat.Visibility = Visibility.Visible;
            txtRepeatPassword.Visibility = Visibility.Visible;
            imgHideRepeat.Visibility = Visibility.Collapsed;
            txtVisibleRepeat.Visibility = Visibility.Collapsed;
            txtRepeatPassword.Password = txtVisibleRepeat.Text;
            txtRepeatPassword.Focus();
        }

        //Event Handler for to close the parennt Side Menu in Main Window
        public static readonly RoutedEvent CloseParentSideMenuEvent = EventManager.RegisterRoutedEvent("CloseParentSideMenuEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Registration));
        /// <summary>
        /// Bubbling routed event raised on any mouse press in this control, so a parent can close
        /// its side menu.
        /// </summary>
        public event RoutedEventHandler CloseParentSideMenu
        {
            add { this.AddHandler(CloseParentSideMenuEvent, value); }
            remove { this.RemoveHandler(CloseParentSideMenuEvent, value); }
        }
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //Raise event to close the side menu in the parent window
            this.RaiseEvent((new RoutedEventArgs(CloseParentSideMenuEvent)));
        }
        /// <summary>
        /// Plain events for the host: the migration and contact buttons forward their clicks, and
        /// WindowTitleChange fires on every Loaded.
        /// </summary>
        public event EventHandler MigrationClick,ContactMeClick, WindowTitleChange;
        private void btnMigration_Click(object sender, RoutedEventArgs e)
        {
            MigrationClick?.Invoke(this, new EventArgs());
        }
        #endregion

        /// <summary>
        /// Opening the package list clears the package error label.
        /// </summary>
        private void cmbPackages_DropDownOpened(object sender, EventArgs e)
        {
            tbkPackageError.Visibility = Visibility.Collapsed;
        }
    }
}
