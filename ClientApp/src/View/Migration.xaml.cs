/*
 * Runs the migration screen, which has a contacts part and a finances part. LoadData first checks
 * for an app or database update and syncs the migration status with the server. It then downloads
 * the club lists, fills two grids and styles the step panels, upload buttons and CDDF texts from
 * numeric status codes. Each upload button walks the checked grid rows one at a time and runs that
 * club's upload on a worker thread beside a timed progress animation. Per-club status codes are
 * recorded, a summary dialog is shown, and the data is reloaded. Shared fields hold the lists, the
 * last upload result, the collected titles and the guard flags, and bubbling routed events lock
 * and unlock the parent menus.
 */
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
using Ninject;
using NLog;
using Settings;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Xml;

namespace ClientApp.View
{

    public partial class Migration : UserControl
    {
        #region Global variable declaration
        /// <summary>
        /// Resolved once in the constructor from the Ninject kernel. Every status read, club-list
        /// fetch, file check and upload in this view goes through it. Most methods call its status
        /// getters again each time instead of keeping the value in a local.
        /// </summary>
        private IMigrationService _migrationService;
        public IRegistrationSevice _registrationService;
        /// <summary>
        /// Used by LoadData to read the client app migration snapshot and send status changes. The
        /// send methods use it to reset the updated time when an upload returns no result.
        /// </summary>
        public IServerDataService _serverDataService;
        /// <summary>
        /// Refreshes server data with appVersion during LoadData and after a null upload result. It
        /// also creates the finance database when LoadData reads finance status 22.
        /// </summary>
        public IBasicDataService _basicDataService;
        /// <summary>
        /// Titles of the clubs uploaded during the current button click, joined with ", ". It is
        /// cleared when a click starts and appended by the migration methods, so the second club
        /// gives "A, B". A non-empty value after the loop builds the success message and triggers a
        /// full reload from the server.
        /// </summary>
        private string success = "";
        /// <summary>
        /// Titles of the clubs whose upload failed during the current click. The send methods set
        /// it to a single space when the service returns null, so a title appended afterwards gives
        /// " , A". Any non-empty value makes the click handler build the failure text and refresh
        /// the grid.
        /// </summary>
        private string failed = "";
        private int contacts = 0;
        private int contactsWorkFlowstatus = 0;
        /// <summary>
        /// Count of finance clubs whose workflow_status is 10 or more. SetFinancesWorkFlowStatus
        /// rebuilds it and compares it with the list length to choose the completed or the started
        /// styling.
        /// </summary>
        private int finances = 0;
        /// <summary>
        /// Highest workflow_status found across the finance clubs. SetFinancesWorkFlowStatus
        /// rebuilds it from zero before each scan.
        /// </summary>
        private int financesWorkFlowstatus = 0;
        /// <summary>
        /// Outcome of the most recent upload call. The send methods write it on a Parallel.Invoke
        /// worker, and the migration methods read it only after Parallel.Invoke has returned. Every
        /// send path assigns it, with null on an exception, so the next club never reads the
        /// previous club's result.
        /// </summary>
        private ErrorHandlerDTO result;
        /// <summary>
        /// Built once per instance as "api/V" followed by the four-part executing assembly version.
        /// It is passed to every server-facing service call in this view.
        /// </summary>
        private string appVersion = "api/V" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        private string contactsStarted = null;
        private string contactsCompleted = null;
        /// <summary>
        /// Start-date text in dd.MM.yyyy form, shared by both tabs. SetContactsWorkFlowStatus and
        /// SetFinanceWorkflowEx each overwrite it in their in-progress branch. Both button methods
        /// print it after StartedOn, so whichever tab's value was written last is the one shown.
        /// </summary>
        private string cntMgrStartedat = string.Empty;
        /// <summary>
        /// Earliest and latest migration_uploadedat across the finance clubs.
        /// SetFinancesWorkFlowStatus finds them and then reformats both to dd.MM.yyyy for the
        /// status texts.
        /// </summary>
        private string financesStarted = null;
        private string financesCompleted = null;
        /// <summary>
        /// Set to "contact" or "finance" when the tab selection changes. btnCDDF_Click reads it to
        /// choose which fragment to append to the CDDF link.
        /// </summary>
        public string selectedTab = string.Empty;
        /// <summary>
        /// CDDF rows from GetMandateClubData. The two SetCddfStatus methods filter this list by
        /// migration_type and choose one status, one link and two fill dates from it.
        /// </summary>
        private List<ClubIDDTO> mandateIdDTOList = null;
        /// <summary>
        /// Working values of the CDDF scan. The status and both dates are reset at the start of
        /// every scan. cddfUrl is cleared only by LoadData, so it carries over between scans and is
        /// what btnCDDF_Click opens.
        /// </summary>
        private string cddfStatus = null;
        private string cddfUrl = null;
        private string cddfCustomer = null;
        private string cddfAdmin = null;
        /// <summary>
        /// Contact clubs in grid order. dtgContacts is filled by projecting this list, so a row's
        /// position in the grid is the index that the upload methods use to find the club here.
        /// </summary>
        private List<ClubIDDTO> contactClubDTOList = null;
        /// <summary>
        /// Finance clubs in grid order. dtgFinances is projected from this list, and
        /// FinancesDataMigration looks up the club by the row position.
        /// </summary>
        private List<ClubIDDTO> financeClubDTOList = null;
        /// <summary>
        /// True from the start of a contacts upload click until its finally block runs. While it is
        /// set, Enable_DisableContactButton shows an invalid-action message and does not recompute
        /// the button.
        /// </summary>
        public bool contactUploadStarted = false;
        /// <summary>
        /// Guard flag for the finance upload. Enable_DisableFinanceButton refuses to recompute
        /// while it is set, and btnFinances_Click clears it in its finally block.
        /// </summary>
        public bool financeUploadStarted = false;



        // Routed Event related declaration's
        /// <summary>
        /// Event id to close parent left side menu
        /// </summary>
        public static readonly RoutedEvent CloseParentSideMenuEvent =
            EventManager.RegisterRoutedEvent("CloseParentSideMenuEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Migration));

        /// <summary>
        /// Adds a handler for the CloseParentSideMenu attached event
        /// </summary>
        /// <param name="value"></param>
        public event RoutedEventHandler CloseParentSideMenu
        {
            // Stores the handler on this element's routed-event store. Because the event bubbles,
            // ancestors can also receive it by registering for CloseParentSideMenuEvent
            // themselves.
            add { AddHandler(CloseParentSideMenuEvent, value); }
            remove { RemoveHandler(CloseParentSideMenuEvent, value); }
        }

        /// <summary>
        /// Event id to disable parent left side menu
        /// </summary>
        public static readonly RoutedEvent DisableParentLeftMenuEvent =
            EventManager.RegisterRoutedEvent("DisableParentLeftMenuEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Migration));

        /// <summary>
        /// Raised by both upload click handlers before any upload starts. It bubbles, so a
        /// containing element can lock its left menu for the whole run.
        /// </summary>
        public event RoutedEventHandler DisableParentLeftMenu
        {
            add { AddHandler(DisableParentLeftMenuEvent, value); }
            remove { RemoveHandler(DisableParentLeftMenuEvent, value); }
        }

        /// <summary>
        /// Event id to enable parent left side menu
        /// </summary>
        public static readonly RoutedEvent EnableParentLeftMenuEvent =
            EventManager.RegisterRoutedEvent("EnableParentLeftMenuEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Migration));

        /// <summary>
        /// Raised from each upload handler's finally block through BeginInvoke at Background
        /// priority, so it is queued rather than raised inline. It fires whether the run succeeded,
        /// failed or returned early.
        /// </summary>
        public event RoutedEventHandler EnableParentLeftMenu
        {
            add { AddHandler(EnableParentLeftMenuEvent, value); }
            remove { RemoveHandler(EnableParentLeftMenuEvent, value); }
        }
        /// <summary>
        /// Adds a handler for the ContactMeClick event
        /// </summary>
        public event EventHandler ContactMeClick;

        /// <summary>
        /// Adds a handler for the RegistrationClick event
        /// </summary>
        public event EventHandler RegistrationClick;


        /// <summary>
        /// Adds a handler for the WindowTitleChange event
        /// </summary>
        public event EventHandler WindowTitleChange;

        /// <summary>
        /// Logger
        /// </summary>
        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// For converting a string to Brushes format
        /// </summary>
        private BrushConverter converter = new BrushConverter();


        /// <summary>
        /// Migration constructor
        /// </summary>
        public Migration()
        {
            // Builds the XAML-defined controls first, because the methods below reach named
            // elements such as dtgContacts and tbkContacts directly.
            InitializeComponent();

            // The services come from the shared configured kernel, and the view keeps them for its
            // whole lifetime.
            _serverDataService = NinjectBootstrapper.GetConfiguredKernel().Get<IServerDataService>();

            // Get service
            _migrationService = NinjectBootstrapper.GetConfiguredKernel().Get<IMigrationService>();

            // Getting Service and Resolving dependency
            _basicDataService = NinjectBootstrapper.GetConfiguredKernel().Get<IBasicDataService>();

        }

        /// <summary>
        /// Loads the Migration view
        /// </summary>
        public void LoadData()
        {
            // LoadData must run before the user acts on this view. It checks for updates, syncs
            // the status with the server, downloads the club data, and then builds the contacts
            // part before the finance part. Clearing the link here means only links found during
            // this load can enable btnCDDF.
            cddfUrl = string.Empty;

            log.Debug("Inside Loadata from Migration");

            // Runs the version check to completion before any data is read. Server-sent schema
            // queries are therefore applied before the migration service queries the database.
            // When the server has a newer app version, the modal update dialog opens at this
            // point.
            CheckForUpdation();

            // Both statuses are read once here for the sync below. The later steps ask the service
            // again rather than reusing these values.
            int contactMigrationStatus = _migrationService.GetContactMigrationStatus();
            int financeMigrationStatus = _migrationService.GetFinanceMigrationStatus();

            // Refreshes local server data before the migration status snapshot is taken on the
            // next line.
            _basicDataService.UpdateServerdata(appVersion);
            ClientAppStatusInput clientAppStatusInput = _serverDataService.GetClientAppMigrationStatus();

            // Only a contact status of exactly 10 is sent back to the server here. The snapshot is
            // sent with only contactmigration_status replaced.
            if (contactMigrationStatus == 10)
            {
                clientAppStatusInput.contactmigration_status = contactMigrationStatus.ToString();
                _serverDataService.SendMigrationStatus(clientAppStatusInput, appVersion);
            }

            // Finance status 22 is sent the same way and also triggers CreateFinanceDB. When both
            // statuses match, SendMigrationStatus runs twice, and the second call carries both
            // replaced fields.
            if (financeMigrationStatus == 22)
            {
                clientAppStatusInput.financemigration_status = financeMigrationStatus.ToString();
                _serverDataService.SendMigrationStatus(clientAppStatusInput, appVersion);
                _basicDataService.CreateFinanceDB();
            }

            try
            {
                // Hooks the Loaded event so that the host hears about the title change once WPF
                // has loaded this control.
                this.Loaded += OnMigrationLoaded;

                // If neither the server nor the fallback site can be reached, the app shows an
                // error and ends the whole process with exit code 1. Nothing after this point runs
                // while offline.
                if (CheckForInternetConnection())
                {
                    // Getting club detials using mandate Id
                    _migrationService.GetMigrationData(appVersion);
                }
                else
                {
                    MessageBox.Show(LanguageResource.LanguageResource.AppGlobalExceptionEx + " (ERRORCODE-55555)", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    log.Fatal("Unable to connect to internet - In Migration(1)");
                    Environment.Exit(1);
                }

                // These three reads come after GetMigrationData, so they reflect what that call
                // fetched. The same fetch sequence runs again after every successful upload.
                mandateIdDTOList = _migrationService.GetMandateClubData(); // Contact Club Data
                contactClubDTOList = _migrationService.GetContactMigrationData(); // Contact Club Data
                financeClubDTOList = _migrationService.GetFinanceMigrationData(); // Finance Club Data - payment

                // The contacts part is built in a fixed order: workflow styling, then the grid
                // rows, then the button rules. The button rules read checkbox states from the grid
                // cells, so the rows must exist first.
                SetContactsWorkFlowStatus();
                DisplayContactsData();
                Enable_DisableContactButton();

                // Starts on the contacts tab with the finance upload button disabled, then loads
                // the contact CDDF texts and dates.
                tabContacts.IsSelected = true;
                btnFinances.IsEnabled = false;
                SetCddfStatus_Contact();


                tabContacts.IsSelected = true;
                btnFinances.IsEnabled = false;
                // The finance grid and its styling are prepared while the contacts tab stays
                // selected. Switching tabs later only reruns the styling and button rules.
                DisplayFinancesData();
                SetFinanceWorkflowEx();
                Enable_DisableFinanceButton();
                // The finance CDDF scan runs last. When the mandate list has rows, the cddf fields
                // and the btnCDDF state left after LoadData therefore come from this scan.
                SetCddfStatus_Finance();
            }
            catch (Exception ex)
            {
                // Any failure from the data fetch onward is only logged. Controls keep the state
                // that the steps before the failure gave them.
                log.Error(ex, "Error Fetching Migration Data");
            }
        }

        /// <summary>
        /// Called when migration component is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMigrationLoaded(object sender, RoutedEventArgs e)
        {
            // Tells the host that the window title should be refreshed. Nothing happens when no
            // handler is attached.
            WindowTitleChange?.Invoke(this, new EventArgs());
        }

        /// <summary>
        ///  Check Internet connection
        /// </summary>
        /// <returns>Return true when online else false</returns>
        public static bool CheckForInternetConnection()
        {
            try
            {
                // Opens a read stream to the configured intermediate server domain and treats any
                // exception as unreachable. The stream is disposed at once, so no body is read.
                string webSite = ConfigurationManager.AppSettings["LanreLorIntermediateServer:DomainUrl"];
                using (var client = new WebClient())
                using (client.OpenRead(webSite))
                {
                    return true;
                }
            }
            catch
            {
                // A failure on the configured server falls through to a second probe, so the
                // method returns false only when both probes fail.
                return CheckforInterConnectionEx();
            }
        }


        private static bool CheckforInterConnectionEx()
        {
            try
            {
                // Fallback probe against a fixed public site. It returns true as soon as a stream
                // opens.
                using (var client = new System.Net.WebClient())
                using (client.OpenRead("https://google.com"))
                {
                    return true;
                }
            }
            catch
            {
                // Every exception, including name-resolution and timeout errors, maps to false.
                return false;
            }
        }

        /// <summary>
        /// Calls CDDF status based on finance status details from Database
        /// </summary>
        private void SetCddfStatus_Finance()
        {

            // Resets the per-scan values. cddfUrl is left as it is, so a link from an earlier scan
            // stays unless a finance row replaces it.
            cddfStatus = null;
            cddfAdmin = null;
            cddfCustomer = null;

            // All three date and hint texts start hidden. With a null or empty mandate list they
            // stay hidden, and btnCDDF keeps its previous enabled state.
            tbkFinCustomer.Dispatcher.Invoke(() => tbkFinCustomer.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
            tbkFinAdmin.Dispatcher.Invoke(() => tbkFinAdmin.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
            tbkNotFinFilled.Dispatcher.Invoke(() => tbkNotFinFilled.Visibility = Visibility.Collapsed, DispatcherPriority.Background);

            if (mandateIdDTOList != null && mandateIdDTOList.Count > 0)
            {
                // The whole scan and its UI updates run in one dispatcher call. The inner
                // Dispatcher.Invoke calls target the same thread.
                this.Dispatcher.Invoke(() =>
                {
                    // Choice rule, traced with rows "published" then "finalized": the first row is
                    // taken by the second branch, then the finalized row replaces it through the
                    // first branch. With "finalized" first, a later row only reaches the last
                    // branch, which fills fields that are still null. A finalized row always wins,
                    // and a published row holds once taken. Each later row with another status
                    // replaces the earlier one, except not_published or null-status rows.
                    foreach (ClubIDDTO mandateIdDTO in mandateIdDTOList)
                    {
                        if (mandateIdDTO.migration_type == "finance")
                        {
                            // Takes all four fields from a finalized row, unless an earlier
                            // finalized row was already taken; later finalized rows are ignored.
                            if (mandateIdDTO.cddf_status != null && mandateIdDTO.cddf_status == "finalized" && cddfStatus != "finalized")
                            {
                                cddfStatus = mandateIdDTO.cddf_status;
                                cddfUrl = mandateIdDTO.cddf_link;
                                cddfAdmin = mandateIdDTO.cddf_admin_filledon;
                                cddfCustomer = mandateIdDTO.cddf_customer_filledon;
                            }
                            else if (mandateIdDTO.cddf_status != null && mandateIdDTO.cddf_status != "not_published" && cddfStatus != "finalized" && cddfStatus != "published")
                            {
                                cddfStatus = mandateIdDTO.cddf_status;
                                cddfUrl = mandateIdDTO.cddf_link;
                                cddfAdmin = mandateIdDTO.cddf_admin_filledon;
                                cddfCustomer = mandateIdDTO.cddf_customer_filledon;
                            }
                            else
                            {
                                // Gap-filling branch: each field is copied only while it is still
                                // null. An earlier row's values are never overwritten here.
                                if (cddfStatus == null && mandateIdDTO.cddf_status != null)
                                {
                                    cddfStatus = mandateIdDTO.cddf_status;
                                }
                                if (cddfUrl == null && mandateIdDTO.cddf_link != null)
                                {
                                    cddfUrl = mandateIdDTO.cddf_link;
                                }
                                if (cddfAdmin == null && mandateIdDTO.cddf_admin_filledon != null)
                                {
                                    cddfAdmin = mandateIdDTO.cddf_admin_filledon;
                                }
                                if (cddfCustomer == null && mandateIdDTO.cddf_customer_filledon != null)
                                {
                                    cddfCustomer = mandateIdDTO.cddf_customer_filledon;
                                }
                            }
                        }
                    }
                    // The button follows whether a link was found in this or an earlier scan. A
                    // link made only of spaces still counts as present.
                    if (!string.IsNullOrEmpty(cddfUrl))
                    {
                        btnCDDF.IsEnabled = true;
                    }
                    else
                    {
                        btnCDDF.IsEnabled = false;
                    }

                    // When both dates exist, the admin block runs second and hides the customer
                    // text, so only the admin line is shown.
                    if (cddfCustomer != null || cddfAdmin != null)
                    {

                        if (cddfCustomer != null)
                        {
                            tbkFinCustomer.Dispatcher.Invoke(() => tbkFinCustomer.Visibility = Visibility.Visible, DispatcherPriority.Background);
                            tbkNotFinFilled.Dispatcher.Invoke(() => tbkNotFinFilled.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                            // Reformats the stored value in place with the current culture into
                            // day, month and four-digit year separated by dots. A value that
                            // cannot be parsed throws out of the dispatcher call.
                            cddfCustomer = Convert.ToDateTime(cddfCustomer).ToString("dd.MM.yyyy");
                            tbkFinCustomer.Dispatcher.Invoke(() => tbkFinCustomer.Text = LanguageResource.LanguageResource.CustomerFinFilled + " " + cddfCustomer + " (" + LanguageResource.LanguageResource.Customer + ")", DispatcherPriority.Background);
                        }
                        if (cddfAdmin != null)
                        {
                            tbkFinCustomer.Dispatcher.Invoke(() => tbkFinCustomer.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                            tbkFinAdmin.Dispatcher.Invoke(() => tbkFinAdmin.Visibility = Visibility.Visible, DispatcherPriority.Background);
                            tbkNotFinFilled.Dispatcher.Invoke(() => tbkNotFinFilled.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                            // The admin date is reformatted the same way. Because the field now
                            // holds the formatted text, the label uses that text.
                            cddfAdmin = Convert.ToDateTime(cddfAdmin).ToString("dd.MM.yyyy");
                            tbkFinAdmin.Dispatcher.Invoke(() => tbkFinAdmin.Text = LanguageResource.LanguageResource.AdminFinFilled + " " + cddfAdmin + " (" + LanguageResource.LanguageResource.Lanrelor + ")", DispatcherPriority.Background);

                        }
                    }
                    else
                    {
                        tbkFinCustomer.Dispatcher.Invoke(() => tbkFinCustomer.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                        tbkFinAdmin.Dispatcher.Invoke(() => tbkFinAdmin.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                        tbkNotFinFilled.Dispatcher.Invoke(() => tbkNotFinFilled.Visibility = Visibility.Visible, DispatcherPriority.Background);


                        // When no fill date exists, the hint depends on the status. Any status
                        // other than not_published, and not null, shows the not-filled text.
                        // Otherwise the finance CDDF tooltip text is shown.
                        if (cddfStatus != null && cddfStatus != "not_published")
                        {
                            tbkNotFinFilled.Dispatcher.Invoke(() => tbkNotFinFilled.Text = LanguageResource.LanguageResource.NotFinFilled, DispatcherPriority.Background);
                        }
                        else
                        {
                            tbkNotFinFilled.Dispatcher.Invoke(() => tbkNotFinFilled.Text = LanguageResource.LanguageResource.TooltipFinCddf, DispatcherPriority.Background);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Calls CDDF status based on contact status details from Database
        /// </summary>
        private void SetCddfStatus_Contact()
        {

            // Same scan as the finance version, but it reads rows whose migration_type is
            // "contact" and writes to the contact text blocks. Both scans share the cddf fields
            // and btnCDDF, so whichever scan ran last decides the button.
            cddfStatus = null;
            cddfAdmin = null;
            cddfCustomer = null;



            tbkCustomer.Dispatcher.Invoke(() => tbkCustomer.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
            tbkAdmin.Dispatcher.Invoke(() => tbkAdmin.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
            tbkNotFilled.Dispatcher.Invoke(() => tbkNotFilled.Visibility = Visibility.Collapsed, DispatcherPriority.Background);

            if (mandateIdDTOList != null && mandateIdDTOList.Count > 0)
            {
                this.Dispatcher.Invoke(() =>
                {
                    foreach (ClubIDDTO mandateIdDTO in mandateIdDTOList)
                    {
                        // Finance rows are skipped here, so a finance link found earlier survives
                        // unless a contact row replaces it.
                        if (mandateIdDTO.migration_type == "contact")
                        {
                            if (mandateIdDTO.cddf_status != null && mandateIdDTO.cddf_status == "finalized" && cddfStatus != "finalized")
                            {
                                cddfStatus = mandateIdDTO.cddf_status;
                                cddfUrl = mandateIdDTO.cddf_link;
                                cddfAdmin = mandateIdDTO.cddf_admin_filledon;
                                cddfCustomer = mandateIdDTO.cddf_customer_filledon;
                            }
                            else if (mandateIdDTO.cddf_status != null && mandateIdDTO.cddf_status != "not_published" && cddfStatus != "finalized" && cddfStatus != "published")
                            {
                                cddfStatus = mandateIdDTO.cddf_status;
                                cddfUrl = mandateIdDTO.cddf_link;
                                cddfAdmin = mandateIdDTO.cddf_admin_filledon;
                                cddfCustomer = mandateIdDTO.cddf_customer_filledon;
                            }
                            else
                            {
                                if (cddfStatus == null && mandateIdDTO.cddf_status != null)
                                {
                                    cddfStatus = mandateIdDTO.cddf_status;
                                }
                                if (cddfUrl == null && mandateIdDTO.cddf_link != null)
                                {
                                    cddfUrl = mandateIdDTO.cddf_link;
                                }
                                if (cddfAdmin == null && mandateIdDTO.cddf_admin_filledon != null)
                                {
                                    cddfAdmin = mandateIdDTO.cddf_admin_filledon;
                                }
                                if (cddfCustomer == null && mandateIdDTO.cddf_customer_filledon != null)
                                {
                                    cddfCustomer = mandateIdDTO.cddf_customer_filledon;
                                }
                            }
                        }
                    }

                    // Same button rule as the finance scan. An empty list skips this whole block,
                    // so the button is not touched.
                    if (!string.IsNullOrEmpty(cddfUrl))
                    {
                        btnCDDF.IsEnabled = true;
                    }
                    else
                    {
                        btnCDDF.IsEnabled = false;
                    }

                    // With both dates present, only the admin line ends up visible, because its
                    // block hides the customer text.
                    if (cddfCustomer != null || cddfAdmin != null)
                    {
                        if (cddfCustomer != null)
                        {
                            tbkCustomer.Dispatcher.Invoke(() => tbkCustomer.Visibility = Visibility.Visible, DispatcherPriority.Background);
                            tbkNotFilled.Dispatcher.Invoke(() => tbkNotFilled.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                            cddfCustomer = Convert.ToDateTime(cddfCustomer).ToString("dd.MM.yyyy");
                            tbkCustomer.Dispatcher.Invoke(() => tbkCustomer.Text = LanguageResource.LanguageResource.CustomerFilled + " " + cddfCustomer + " (" + LanguageResource.LanguageResource.Customer + ")", DispatcherPriority.Background);

                        }
                        if (cddfAdmin != null)
                        {
                            tbkCustomer.Dispatcher.Invoke(() => tbkCustomer.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                            tbkAdmin.Dispatcher.Invoke(() => tbkAdmin.Visibility = Visibility.Visible, DispatcherPriority.Background);
                            tbkNotFilled.Dispatcher.Invoke(() => tbkNotFilled.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                            cddfAdmin = Convert.ToDateTime(cddfAdmin).ToString("dd.MM.yyyy");
                            tbkAdmin.Dispatcher.Invoke(() => tbkAdmin.Text = LanguageResource.LanguageResource.AdminFilled + " " + cddfAdmin + " (" + LanguageResource.LanguageResource.Lanrelor + ")", DispatcherPriority.Background);
                        }
                    }
                    else
                    {
                        tbkCustomer.Dispatcher.Invoke(() => tbkCustomer.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                        tbkAdmin.Dispatcher.Invoke(() => tbkAdmin.Visibility = Visibility.Collapsed, DispatcherPriority.Background);
                        tbkNotFilled.Dispatcher.Invoke(() => tbkNotFilled.Visibility = Visibility.Visible, DispatcherPriority.Background);

                        // Without fill dates, any published-type status shows the not-filled text.
                        // A null status or not_published shows the contact CDDF tooltip text.
                        if (cddfStatus != null && cddfStatus != "not_published")
                        {
                            tbkNotFilled.Dispatcher.Invoke(() => tbkNotFilled.Text = LanguageResource.LanguageResource.NotFilled, DispatcherPriority.Background);
                        }
                        else
                        {
                            tbkNotFilled.Dispatcher.Invoke(() => tbkNotFilled.Text = LanguageResource.LanguageResource.TooltipCddf, DispatcherPriority.Background);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// SetWorkFlowStatus - for tabFinances
        /// </summary>
        private void SetFinanceWorkflowEx()
        {
            int workFlow = 0;
            // workflowstatus comes from the application state and only gates whether the step
            // panels are styled at all. Below 3 this method changes nothing visible.
            IApplicationState appState = NinjectBootstrapper.kernel.Get<IApplicationState>();
            string cntMgrCancelledat = string.Empty;
            workFlow = appState.GetValue<int>("workflowstatus");

            // Only one date is read per call. Status 30 reads the aborted date and 31 the
            // completed date. Any other value above 22 overwrites the shared cntMgrStartedat, and
            // 22 or below reads none.
            int fncMigStatus = _migrationService.GetFinanceMigrationStatus();
            string cntMigraCompledtedAt = string.Empty;
            if (fncMigStatus == 30)
            {
                cntMgrCancelledat = _migrationService.GetFinamceMigrationAbortedAt().ToString("dd.MM.yyyy");
            }
            else if (fncMigStatus == 31)
            {
                cntMigraCompledtedAt = _migrationService.GetFinamceMigrationCompletedAt().ToString("dd.MM.yyyy");
            }
            else if (fncMigStatus > 22)
            {
                cntMgrStartedat = _migrationService.GetFinamceMigrationStartedAt().ToString("dd.MM.yyyy");
            }

            // Without finance rows the whole styling pass is skipped, whatever the statuses are.
            if (financeClubDTOList != null && financeClubDTOList.Count > 0)
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (contactsStarted != null)
                        contactsStarted = Convert.ToDateTime(contactsStarted).ToString("dd.MM.yyyy");
                    if (contactsCompleted != null)
                        contactsCompleted = Convert.ToDateTime(contactsCompleted).ToString("dd.MM.yyyy");
                    // workflow 3 marks the first step done. Values of 4 or more also mark
                    // registration done. Both values then enable the migration area and both
                    // grids.
                    if (workFlow >= 3)
                    {
                        // Step 1 - To contact Lanrelor (Customer Required)
                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Foreground = Brushes.Green, DispatcherPriority.Background);
                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                        btnContactMe.Dispatcher.Invoke(() => btnContactMe.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                        btnContactMe.Dispatcher.Invoke(() => btnContactMe.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);

                        if (workFlow >= 3)
                        {
                            // step 2 -- Registration Process (Customer Required)
                            if (workFlow >= 4)
                            {
                                // Step 3 - Migration I (Customer Required)
                                tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Foreground = Brushes.Green, DispatcherPriority.Background);
                                tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                                btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);

                            }

                            // Step 4 - Migration I (Actual)
                            bdrMigration.Dispatcher.Invoke(() => bdrMigration.IsEnabled = true, DispatcherPriority.Background);
                            dtgContacts.Dispatcher.Invoke(() => dtgContacts.IsEnabled = true, DispatcherPriority.Background);
                            dtgFinances.Dispatcher.Invoke(() => dtgFinances.IsEnabled = true, DispatcherPriority.Background);

                            // The final styling comes from successive ifs, not else-ifs, so later
                            // blocks override earlier ones. Traced for 30: the block for values
                            // above 26 first sets Done and a started text, then the block for 30
                            // replaces them with StartedNotFinished and the aborted date. Values
                            // 23 to 26 match no block and leave the finance texts unchanged.
                            if (fncMigStatus >= 22)
                            {
                                // In Progress
                                if (fncMigStatus == 22) // In Progress
                                {
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Red, DispatcherPriority.Background);
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                                    btnFinances.Dispatcher.Invoke(() => btnFinances.IsEnabled = true, DispatcherPriority.Background);
                                    // Colors are set directly, without Dispatcher.Invoke, because
                                    // this code already runs on the UI thread inside the outer
                                    // dispatcher call.
                                    btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd");
                                    btnFinances.Foreground = (Brush)converter.ConvertFromString("#000000");
                                }
                                // In Progress Continue
                                if (fncMigStatus > 26) // //In Progress Continue
                                {
                                    // This block also runs for 30 and 31. Its Done text survives
                                    // only for 31, since the block for 30 rewrites the texts
                                    // afterwards.
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Green, DispatcherPriority.Background);
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                    btnFinances.Dispatcher.Invoke(() => btnFinances.IsEnabled = false, DispatcherPriority.Background);
                                    btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd");
                                    btnFinances.Foreground = (Brush)converter.ConvertFromString("#303030");

                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Green, DispatcherPriority.Background);
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                    splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                    bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = Brushes.SandyBrown, DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = Brushes.Peru, DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.StartedOn + " " + cntMgrStartedat, DispatcherPriority.Background);
                                }
                                // Aborted
                                if (fncMigStatus == 30) // //Deny
                                {
                                    // The aborted styling uses cntMgrCancelledat, which was filled
                                    // above only because the status is 30.
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Orange, DispatcherPriority.Background);
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                                    splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                    splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = (Brush)converter.ConvertFromString("#ea9999"), DispatcherPriority.Background);
                                    bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.AbortedOn + " " + cntMgrCancelledat, DispatcherPriority.Background);
                                }
                                // In Finish(3.0 process complete)
                                if (fncMigStatus == 31) // //3.0 Process complete
                                {
                                    // The completed styling keeps the Done text and the disabled
                                    // button from the block for values above 26, and adds the
                                    // green panel with the completed date.
                                    btnFinances.Dispatcher.Invoke(() => btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                                    btnFinances.Dispatcher.Invoke(() => btnFinances.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                                    splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = (Brush)converter.ConvertFromString("#B6D7A8"), DispatcherPriority.Background);
                                    bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = Brushes.Green, DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = Brushes.Green, DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.CompletedOn + " " + cntMigraCompledtedAt, DispatcherPriority.Background);
                                }
                            }
                        }
                    }
                });
            }
        }
        /// <summary>
        /// SetWorkFlowStatus - for tabContcats
        /// </summary>
        private void SetContactsWorkFlowStatus()
        {
            int workFlow = 0;
            // The contact status codes follow the finance pattern at lower values. Status 18 reads
            // the aborted date, 19 the completed date, and any other value above 10 overwrites the
            // shared cntMgrStartedat.
            IApplicationState appState = NinjectBootstrapper.kernel.Get<IApplicationState>();
            string cntMgrCancelledat = string.Empty;
            workFlow = appState.GetValue<int>("workflowstatus");


            int cntMigstatus = _migrationService.GetContactMigrationStatus();
            string cntMigraCompledtedAt = string.Empty;
            if (cntMigstatus == 18)
            {
                cntMgrCancelledat = _migrationService.GetContactMigrationAbortedAt().ToString("dd.MM.yyyy");
            }
            else if (cntMigstatus == 19)
            {
                cntMigraCompledtedAt = _migrationService.GetContactMigrationCompletedAt().ToString("dd.MM.yyyy");
            }
            else if (cntMigstatus > 10)
            {
                cntMgrStartedat = _migrationService.GetContactMigrationStartedAt().ToString("dd.MM.yyyy");
            }
            // Without contact rows nothing is styled, even when the status is set.
            if (contactClubDTOList != null && contactClubDTOList.Count > 0)
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (contactsStarted != null)
                        contactsStarted = Convert.ToDateTime(contactsStarted).ToString("dd.MM.yyyy");
                    if (contactsCompleted != null)
                        contactsCompleted = Convert.ToDateTime(contactsCompleted).ToString("dd.MM.yyyy");
                    // Same step-panel rule as the finance version: 3 marks the first step done, 4
                    // or more also marks registration done, and both enable the grids.
                    if (workFlow >= 3)
                    {
                        // Step 1 - To contact Lanrelor (Customer Required)
                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Foreground = Brushes.Green, DispatcherPriority.Background);
                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                        btnContactMe.Dispatcher.Invoke(() => btnContactMe.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                        btnContactMe.Dispatcher.Invoke(() => btnContactMe.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);

                        if (workFlow >= 3)
                        {
                            // step 2 -- Registration Process (Customer Required)
                            if (workFlow >= 4)
                            {
                                // Step 3 - Migration I (Customer Required)
                                tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Foreground = Brushes.Green, DispatcherPriority.Background);
                                tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                                btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                            }

                            // Step 4 - Migration I (Actual)
                            bdrMigration.Dispatcher.Invoke(() => bdrMigration.IsEnabled = true, DispatcherPriority.Background);
                            dtgContacts.Dispatcher.Invoke(() => dtgContacts.IsEnabled = true, DispatcherPriority.Background);
                            dtgFinances.Dispatcher.Invoke(() => dtgFinances.IsEnabled = true, DispatcherPriority.Background);

                            // Migration second part starts here.. 10-Dec
                            if (cntMigstatus >= 10) // In Progress
                            {
                                // In Progress
                                if (cntMigstatus == 10) // In Progress
                                {
                                    // Status exactly 10 shows the to-be-done text and enables the
                                    // contacts button.
                                    tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Red, DispatcherPriority.Background);
                                    tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                                    btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = true, DispatcherPriority.Background);
                                    btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd");
                                    btnContacts.Foreground = (Brush)converter.ConvertFromString("#000000");
                                }
                                if (cntMigstatus > 10)
                                {
                                    // For any status above 10, a single club whose
                                    // contactmigration_status_id converts below 14 is enough to
                                    // show to-be-done and enable the button. Statuscheck is never
                                    // reset in the loop, so the styling is reapplied for every
                                    // later club. A null id converts to 0, and a non-numeric
                                    // string throws.
                                    int Statuscheck = 0;
                                    foreach (ClubIDDTO clubD in contactClubDTOList)
                                    {
                                        if (Convert.ToInt32(clubD.contactmigration_status_id) < 14)
                                        {
                                            Statuscheck = 1;
                                        }
                                        if (Statuscheck == 1)
                                        {
                                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Red, DispatcherPriority.Background);
                                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                                            btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = true, DispatcherPriority.Background);
                                            btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd");
                                            btnContacts.Foreground = (Brush)converter.ConvertFromString("#000000");
                                        }
                                    }
                                }
                                // In Progress Continue
                                if (cntMigstatus == 14) // //In Progress Continue
                                {
                                    // Status 14 is tested after the loop above, so it overrides
                                    // to-be-done with Done, disables the button and shows the
                                    // started panel with cntMgrStartedat.
                                    tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Green, DispatcherPriority.Background);
                                    tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                    btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = false, DispatcherPriority.Background);
                                    btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd");
                                    btnContacts.Foreground = (Brush)converter.ConvertFromString("#303030");

                                    tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Green, DispatcherPriority.Background);
                                    tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                    splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                    bdrContactsStatus.Dispatcher.Invoke(() => bdrContactsStatus.Background = Brushes.SandyBrown, DispatcherPriority.Background);
                                    tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Foreground = Brushes.Peru, DispatcherPriority.Background);
                                    tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Text = LanguageResource.LanguageResource.StartedOn + " " + cntMgrStartedat, DispatcherPriority.Background);
                                }
                                // Aborted
                                if (cntMigstatus == 18) // //Deny
                                {

                                    // Status 18 shows the aborted styling with the date read at
                                    // the top of this method. The loop above may already have
                                    // enabled the button, and this block does not change that.
                                    tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Orange, DispatcherPriority.Background);
                                    tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                                    splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                    splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = (Brush)converter.ConvertFromString("#ea9999"), DispatcherPriority.Background);
                                    bdrContactsStatus.Dispatcher.Invoke(() => bdrContactsStatus.Background = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                                    tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Foreground = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                                    tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Text = LanguageResource.LanguageResource.AbortedOn + " " + cntMgrCancelledat, DispatcherPriority.Background);
                                }
                                // In Finish(3.0 process complete) 
                                if (cntMigstatus == 19) // //3.0 Process complete
                                {

                                    // Status 19 shows the green completed panel with the date read
                                    // at the top. The button keeps whatever enabled state the loop
                                    // above gave it.
                                    btnContacts.Dispatcher.Invoke(() => btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                                    btnContacts.Dispatcher.Invoke(() => btnContacts.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                                    splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = (Brush)converter.ConvertFromString("#B6D7A8"), DispatcherPriority.Background);
                                    bdrContactsStatus.Dispatcher.Invoke(() => bdrContactsStatus.Background = Brushes.Green, DispatcherPriority.Background);
                                    tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Foreground = Brushes.Green, DispatcherPriority.Background);
                                    tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Text = LanguageResource.LanguageResource.CompletedOn + " " + cntMigraCompledtedAt, DispatcherPriority.Background);
                                }
                            }
                            else
                            {
                                //Initially
                                btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = false, DispatcherPriority.Background);
                                btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd");
                                btnContacts.Foreground = (Brush)converter.ConvertFromString("#303030");

                            }
                        }

                    }

                });
            }

        }

        /// <summary>
        /// Enable_DisableContactButton
        /// </summary>

        public void Enable_DisableContactButton()
        {
            // While an upload runs, every trigger, whether a checkbox, a grid click or a selection
            // change, only shows the invalid-action message and leaves the button alone.
            if (contactUploadStarted)
            {
                MessageBox.Show(LanguageResource.LanguageResource.InvalidAction, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

            }
            else
            {


                try
                {
                    // Below status 10 nothing is recomputed. Any exception in this body is caught
                    // and discarded, so a failure part-way leaves the controls as far as they got.
                    if (_migrationService.GetContactMigrationStatus() >= 10)
                    {
                        int getRowdata = 0; int SelectAndEnable = 0;
                        // getRowdata becomes 1 when any club still shows NeverStatus.
                        // DisplayContactsData writes that text only for a club with a valid file
                        // and no recorded upload. A null list throws into the discarding catch.
                        foreach (ClubIDDTO clubIDDTO in contactClubDTOList)
                        {

                            if (clubIDDTO.migration_uploadedat == LanguageResource.LanguageResource.NeverStatus)
                            {
                                getRowdata = 1;
                            }

                        }
                        if (dtgContacts != null)
                        {
                            // Columns are found by DisplayIndex, with 0 for the row checkbox and 4
                            // for the progress bar. Reordering the grid's columns changes which
                            // cells are read.
                            var firstCol = dtgContacts.Dispatcher.Invoke(() => dtgContacts.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 0), DispatcherPriority.Background);//Total Column
                            var lastCol = dtgContacts.Dispatcher.Invoke(() => dtgContacts.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 4), DispatcherPriority.Background);//Status Column
                            if (firstCol != null && lastCol != null && dtgContacts.Items != null)
                            {
                                // The button is disabled before the scan and is enabled again only
                                // by the rules below.
                                btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = false, DispatcherPriority.Background);
                                foreach (var item in dtgContacts.Items)
                                {


                                    // GetCellContent returns null for a row whose container has
                                    // not been generated. Such a row counts as selected through
                                    // the else branch.
                                    var cpFirstCol = firstCol.Dispatcher.Invoke(() => firstCol.GetCellContent(item) as ContentPresenter, DispatcherPriority.Background);//Total Column
                                    if (cpFirstCol != null)
                                    {
                                        DataTemplate ctFirstCol = cpFirstCol.Dispatcher.Invoke(() => cpFirstCol.ContentTemplate, DispatcherPriority.Background);//Total Column
                                        if (ctFirstCol != null)
                                        {
                                            var chkItem = ctFirstCol.FindName("chkContacts", cpFirstCol) as CheckBox;

                                            var cpLastCol = lastCol.Dispatcher.Invoke(() => lastCol.GetCellContent(item) as ContentPresenter, DispatcherPriority.Background);//Status Column
                                            DataTemplate ctLastCol = cpLastCol.Dispatcher.Invoke(() => cpLastCol.ContentTemplate, DispatcherPriority.Background);//Total Column
                                            var pbrItem = cpLastCol.Dispatcher.Invoke(() => ctLastCol.FindName("pbrContacts", cpLastCol) as ProgressBar, DispatcherPriority.Background);//Get Progress bar on datagrid
                                            //06/18/19 - select only clubs with file
                                            if (chkItem != null && pbrItem != null)
                                            {
                                                bool getIsEnable = chkItem.Dispatcher.Invoke(() => chkItem.IsEnabled, DispatcherPriority.Background);
                                                bool? getIsCheck = chkItem.Dispatcher.Invoke(() => chkItem.IsChecked, DispatcherPriority.Background);
                                                // An enabled, checked box counts as a selection. A
                                                // disabled box is forced to unchecked, and
                                                // btnContacts_Click also requires IsEnabled, so such
                                                // a row is never uploaded.
                                                if (Convert.ToBoolean(getIsEnable))
                                                {
                                                    if (Convert.ToBoolean(getIsCheck))
                                                        SelectAndEnable = 1;
                                                }
                                                else
                                                {
                                                    chkItem.Dispatcher.Invoke(() => chkItem.IsChecked = false, DispatcherPriority.Background);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        SelectAndEnable = 1;
                                    }
                                }
                            }
                        }


                        // Inside this block the status is already 10 or more, so this branch
                        // always runs. Status 10 enables the button with to-be-done, and above 10
                        // enables it with the started styling.
                        if (getRowdata == 1 || (_migrationService.GetContactMigrationStatus() >= 10))
                        {
                            if (_migrationService.GetContactMigrationStatus() == 10)
                            {
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Red, DispatcherPriority.Background);
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                                btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = true, DispatcherPriority.Background);
                                btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd");
                                btnContacts.Foreground = (Brush)converter.ConvertFromString("#000000");
                            }
                            // Migration second part starts here.. - contact & revoked status
                            if (_migrationService.GetContactMigrationStatus() > 10) // In Progress
                            {
                                btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = true, DispatcherPriority.Background);
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Orange, DispatcherPriority.Background);
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                                splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                bdrContactsStatus.Dispatcher.Invoke(() => bdrContactsStatus.Background = Brushes.SandyBrown, DispatcherPriority.Background);
                                tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Foreground = Brushes.Peru, DispatcherPriority.Background);
                                tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Text = LanguageResource.LanguageResource.StartedOn + " " + cntMgrStartedat, DispatcherPriority.Background);
                            }
                        }
                        // Where user select records(SelectAndEnable), user wants to upload (Start or continue), but before there is one error  - files not found (getRowdata) 
                        if (getRowdata == 0 || SelectAndEnable == 0)
                        {
                            // This rule overrides the enabling above: the button stays enabled
                            // only when some club is ready and some enabled row is checked. For
                            // example, status 11 with one ready club and nothing checked ends
                            // disabled with the started panel.
                            btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = false, DispatcherPriority.Background);
                            if (_migrationService.GetContactMigrationStatus() > 10) // In Progress
                            {
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Orange, DispatcherPriority.Background);
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                                splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                bdrContactsStatus.Dispatcher.Invoke(() => bdrContactsStatus.Background = Brushes.SandyBrown, DispatcherPriority.Background);
                                tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Foreground = Brushes.Peru, DispatcherPriority.Background);
                                tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Text = LanguageResource.LanguageResource.StartedOn + " " + cntMgrStartedat, DispatcherPriority.Background);
                            }
                        }
                        else if (getRowdata == 1 && SelectAndEnable == 1)
                        {
                            // Both conditions hold, so the button is enabled even if the status
                            // rules above left it disabled.
                            btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = true, DispatcherPriority.Background);
                        }
                        // Aborted
                        if (_migrationService.GetContactMigrationStatus() == 18) // //Deny
                        {
                            // Status 18 disables the button regardless of the selection and shows
                            // the aborted date read here.
                            string cntMgrCancelledat = _migrationService.GetContactMigrationAbortedAt().ToString("dd.MM.yyyy");
                            btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = false, DispatcherPriority.Background);
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Orange, DispatcherPriority.Background);
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                            splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                            splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = (Brush)converter.ConvertFromString("#ea9999"), DispatcherPriority.Background);
                            bdrContactsStatus.Dispatcher.Invoke(() => bdrContactsStatus.Background = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                            tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Foreground = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                            tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Text = LanguageResource.LanguageResource.AbortedOn + " " + cntMgrCancelledat, DispatcherPriority.Background);
                        }
                        int contactStat;
                        // Every code in this set gets the Done text and grey colors. Only colors
                        // change, so the enabled state decided above is kept. Code 15 is restyled
                        // again by the 11-or-15 block below and ends with StartedNotFinished and
                        // the Error subtitle.
                        contactStat = _migrationService.GetContactMigrationStatus();
                        if (contactStat == 14 || contactStat == 15 || contactStat == 16 ||
                            contactStat == 17 || contactStat == 20 || contactStat == 21)
                        {
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Green, DispatcherPriority.Background);
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            btnContacts.Dispatcher.Invoke(() => btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnContacts.Dispatcher.Invoke(() => btnContacts.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                        }
                        // Status 14 repeats the Done styling of the set above, so it changes
                        // nothing further.
                        if (_migrationService.GetContactMigrationStatus() == 14) // //In Progress Continue
                        {
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Green, DispatcherPriority.Background);
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            btnContacts.Dispatcher.Invoke(() => btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnContacts.Dispatcher.Invoke(() => btnContacts.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                        }
                        // Status 19 adds the completed panel and the date read from the service
                        // here.
                        if (_migrationService.GetContactMigrationStatus() == 19) // //3.0 Process complete
                        {
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Green, DispatcherPriority.Background);
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            string cntMigraCompledtedAt = _migrationService.GetContactMigrationCompletedAt().ToString("dd.MM.yyyy");
                            btnContacts.Dispatcher.Invoke(() => btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnContacts.Dispatcher.Invoke(() => btnContacts.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                            splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = (Brush)converter.ConvertFromString("#B6D7A8"), DispatcherPriority.Background);
                            bdrContactsStatus.Dispatcher.Invoke(() => bdrContactsStatus.Background = Brushes.Green, DispatcherPriority.Background);
                            tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Foreground = Brushes.Green, DispatcherPriority.Background);
                            tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Text = LanguageResource.LanguageResource.CompletedOn + " " + cntMigraCompledtedAt, DispatcherPriority.Background);
                        }

                        // Statuses 11 and 15 get the error styling. The button text turns black
                        // only when the selection rule has also enabled the button.
                        if (_migrationService.GetContactMigrationStatus() == 11 || _migrationService.GetContactMigrationStatus() == 15)
                        {
                            if (getRowdata == 1 && SelectAndEnable == 1)
                            {
                                btnContacts.Dispatcher.Invoke(() => btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                                btnContacts.Dispatcher.Invoke(() => btnContacts.Foreground = (Brush)converter.ConvertFromString("#000000"), DispatcherPriority.Background);
                            }
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Orange, DispatcherPriority.Background);
                            tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                            splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                            splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = (Brush)converter.ConvertFromString("#ea9999"), DispatcherPriority.Background);
                            bdrContactsStatus.Dispatcher.Invoke(() => bdrContactsStatus.Background = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                            tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Foreground = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                            tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Text = LanguageResource.LanguageResource.Error, DispatcherPriority.Background);
                        }
                        if (_migrationService.GetContactMigrationStatus() > 10)
                        {

                            // In Progress - outside 11 until 18
                            DateTime cntMgrStartedat = _migrationService.GetContactMigrationStartedAt();
                            string cntMgrStartedatdt = cntMgrStartedat.ToString("dd.MM.yyyy");
                            if (cntMgrStartedat.Year < 2020 || cntMgrStartedatdt.Trim().Length == 0)
                            {
                                if (getRowdata == 1 && SelectAndEnable == 1)
                                {
                                    btnContacts.Dispatcher.Invoke(() => btnContacts.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                                    btnContacts.Dispatcher.Invoke(() => btnContacts.Foreground = (Brush)converter.ConvertFromString("#000000"), DispatcherPriority.Background);
                                }
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Foreground = Brushes.Orange, DispatcherPriority.Background);
                                tbkContacts.Dispatcher.Invoke(() => tbkContacts.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                                splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                splContactsStatus.Dispatcher.Invoke(() => splContactsStatus.Background = (Brush)converter.ConvertFromString("#ea9999"), DispatcherPriority.Background);
                                bdrContactsStatus.Dispatcher.Invoke(() => bdrContactsStatus.Background = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                                tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Foreground = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                                tbkContactsSuccess.Dispatcher.Invoke(() => tbkContactsSuccess.Text = LanguageResource.LanguageResource.Error, DispatcherPriority.Background);
                            }
                        }


                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Enable_DisableFinanceButton
        /// </summary>
        public void Enable_DisableFinanceButton()
        {
            // Same guard as the contacts version. While a finance upload runs, only the
            // invalid-action message is shown.
            if (financeUploadStarted)
            {
                MessageBox.Show(LanguageResource.LanguageResource.InvalidAction, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

            }
            else
            {
                try
                {
                    // Same rules as the contacts version, with finance status 22 in place of 10.
                    // Only the checkbox column is read, because no progress bar is looked up here.
                    if (_migrationService.GetFinanceMigrationStatus() >= 22)
                    {
                        int getRowdata = 0; int SelectAndEnable = 0;
                        // getRowdata becomes 1 when any finance club shows NeverStatus.
                        // DisplayFinancesData writes that text only when the finance database was
                        // created and no upload is recorded.
                        foreach (ClubIDDTO financedata in financeClubDTOList)
                        {
                            if (financedata.migration_uploadedat == LanguageResource.LanguageResource.NeverStatus)
                            {
                                getRowdata = 1;
                            }
                        }
                        if (dtgFinances != null)
                        {
                            // The checkbox column is again found at DisplayIndex 0, and the lambda
                            // reads dtgFinances on the shared UI dispatcher.
                            var firstCol = dtgContacts.Dispatcher.Invoke(() => dtgFinances.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 0), DispatcherPriority.Background);//Total Column
                            if (firstCol != null && dtgFinances.Items != null)
                            {
                                btnFinances.Dispatcher.Invoke(() => btnFinances.IsEnabled = false, DispatcherPriority.Background);
                                foreach (var item in dtgFinances.Items)
                                {
                                    var cpFirstCol = firstCol.Dispatcher.Invoke(() => firstCol.GetCellContent(item) as ContentPresenter, DispatcherPriority.Background);//Total Column
                                    // Unlike the contacts scan, a row whose cell content is null
                                    // is skipped and does not count as selected.
                                    if (cpFirstCol != null)
                                    {
                                        DataTemplate ctFirstCol = cpFirstCol.Dispatcher.Invoke(() => cpFirstCol.ContentTemplate, DispatcherPriority.Background);//Total Column
                                        if (ctFirstCol != null)
                                        {
                                            var chkItem = ctFirstCol.FindName("chkFinances", cpFirstCol) as CheckBox;
                                            if (chkItem != null)
                                            {

                                                bool? getIsCheck = chkItem.Dispatcher.Invoke(() => chkItem.IsChecked, DispatcherPriority.Background);
                                                bool getIsEnable = chkItem.Dispatcher.Invoke(() => chkItem.IsEnabled, DispatcherPriority.Background);
                                                // An enabled, checked box counts as a selection. A
                                                // disabled box is forced to unchecked, so it is
                                                // never uploaded.
                                                if (Convert.ToBoolean(getIsEnable))
                                                {
                                                    if (Convert.ToBoolean(getIsCheck))
                                                        SelectAndEnable = 1;
                                                }
                                                else
                                                {
                                                    chkItem.Dispatcher.Invoke(() => chkItem.IsChecked = false, DispatcherPriority.Background);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Inside this block the status is already 22 or more, so this branch
                        // always runs. Status 22 enables the button with to-be-done, and higher
                        // values enable it with the started styling.
                        if (getRowdata == 1 || (_migrationService.GetFinanceMigrationStatus() >= 22))
                        {
                            if (_migrationService.GetFinanceMigrationStatus() == 22) // Upload certain data Blue Text
                            {
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Red, DispatcherPriority.Background);
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.ToBeDone, DispatcherPriority.Background);
                                btnFinances.Dispatcher.Invoke(() => btnFinances.IsEnabled = true, DispatcherPriority.Background);
                                btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd");
                                btnFinances.Foreground = (Brush)converter.ConvertFromString("#000000");
                            }
                            // Migration second part starts here..
                            if (_migrationService.GetFinanceMigrationStatus() > 22) // In Progress
                            {
                                btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd");
                                btnFinances.Foreground = (Brush)converter.ConvertFromString("#000000");
                                btnFinances.Dispatcher.Invoke(() => btnFinances.IsEnabled = true, DispatcherPriority.Background);
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Orange, DispatcherPriority.Background);
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                                splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = Brushes.SandyBrown, DispatcherPriority.Background);
                                tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = Brushes.Peru, DispatcherPriority.Background);
                                tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.StartedOn + " " + cntMgrStartedat, DispatcherPriority.Background);
                            }
                        }

                        if (getRowdata == 0 || SelectAndEnable == 0)
                        {
                            // The selection rule overrides the enabling above. Without a ready
                            // club and an enabled checked row, the button ends disabled.
                            btnFinances.Dispatcher.Invoke(() => btnFinances.IsEnabled = false, DispatcherPriority.Background);
                            if (_migrationService.GetFinanceMigrationStatus() > 22)
                            {
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Orange, DispatcherPriority.Background);
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                                splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = Brushes.SandyBrown, DispatcherPriority.Background);
                                tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = Brushes.Peru, DispatcherPriority.Background);
                                tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.StartedOn + " " + cntMgrStartedat, DispatcherPriority.Background);
                            }
                        }
                        else if (getRowdata == 1 && SelectAndEnable == 1)
                        {
                            btnFinances.Dispatcher.Invoke(() => btnFinances.IsEnabled = true, DispatcherPriority.Background);
                        }
                        // Aborted
                        if (_migrationService.GetFinanceMigrationStatus() == 30) // //Deny
                        {
                            // Status 30 shows the aborted styling and date. Unlike the contacts
                            // version, it does not disable the button here.
                            string cntMgrCancelledat = _migrationService.GetFinamceMigrationAbortedAt().ToString("dd.MM.yyyy");
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Orange, DispatcherPriority.Background);
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                            splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                            splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = (Brush)converter.ConvertFromString("#ea9999"), DispatcherPriority.Background);
                            bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                            tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                            tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.AbortedOn + " " + cntMgrCancelledat, DispatcherPriority.Background);
                        }
                        // Read once here for the code sets below. The other blocks query the
                        // service again.
                        int financeStat = _migrationService.GetFinanceMigrationStatus();
                        // 3.0 Process Complete <containd 28 and 30>
                        if (financeStat == 29)
                        {
                            // any time , case fail, case success
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Green, DispatcherPriority.Background);
                            // Statuses 29 and 26 only switch to the Done text and grey colors. The
                            // enabled state decided above is kept.
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            btnFinances.Dispatcher.Invoke(() => btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnFinances.Dispatcher.Invoke(() => btnFinances.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                        }
                        if (financeStat == 26) //// 3.0 Process Complete
                        {
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Green, DispatcherPriority.Background);
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            btnFinances.Dispatcher.Invoke(() => btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnFinances.Dispatcher.Invoke(() => btnFinances.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                        }
                        if (financeStat == 31)
                        {
                            // Status 31 also shows the green completed panel with the completed
                            // date read here.
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Green, DispatcherPriority.Background);
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            string cntMigraCompledtedAt = _migrationService.GetFinamceMigrationCompletedAt().ToString("dd.MM.yyyy");
                            btnFinances.Dispatcher.Invoke(() => btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnFinances.Dispatcher.Invoke(() => btnFinances.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                            splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = (Brush)converter.ConvertFromString("#B6D7A8"), DispatcherPriority.Background);
                            bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = Brushes.Green, DispatcherPriority.Background);
                            tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = Brushes.Green, DispatcherPriority.Background);
                            tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.CompletedOn + " " + cntMigraCompledtedAt, DispatcherPriority.Background);
                        }
                        // Statuses 23 and 27 get the error styling. The button text turns black
                        // only when the selection rule has enabled the button.
                        if (_migrationService.GetFinanceMigrationStatus() == 23 || _migrationService.GetFinanceMigrationStatus() == 27) // In Progress - Further, upto 30
                        {
                            if (getRowdata == 1 && SelectAndEnable == 1)
                            {
                                btnFinances.Dispatcher.Invoke(() => btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                                btnFinances.Dispatcher.Invoke(() => btnFinances.Foreground = (Brush)converter.ConvertFromString("#000000"), DispatcherPriority.Background);
                            }
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Orange, DispatcherPriority.Background);
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                            splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                            splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = (Brush)converter.ConvertFromString("#ea9999"), DispatcherPriority.Background);
                            bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                            tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                            tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.Error, DispatcherPriority.Background);
                        }
                        // Statuses 26, 28, 29, 32 and 33 are restyled as Done after the error
                        // block, so Done is final for them unless the start-date check below
                        // applies.
                        if (financeStat == 26 || financeStat == 28 || financeStat == 29 ||
                            financeStat == 32 || financeStat == 33)
                        {
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Green, DispatcherPriority.Background);
                            tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            btnFinances.Dispatcher.Invoke(() => btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnFinances.Dispatcher.Invoke(() => btnFinances.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);
                        }


                        // A finance start date with a year before 2020 forces the error styling.
                        // This runs last, so it overrides any Done or aborted styling above.
                        if (_migrationService.GetFinanceMigrationStatus() > 22)
                        {
                            // In Progress - outside 23 until 30
                            DateTime cntMgrStartedat = _migrationService.GetFinamceMigrationStartedAt();
                            string cntMgrStartedatdt = cntMgrStartedat.ToString("dd.MM.yyyy");
                            if (cntMgrStartedat.Year < 2020 || cntMgrStartedatdt.Trim().Length == 0)
                            {
                                if (getRowdata == 1 && SelectAndEnable == 1)
                                {
                                    btnFinances.Dispatcher.Invoke(() => btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                                    btnFinances.Dispatcher.Invoke(() => btnFinances.Foreground = (Brush)converter.ConvertFromString("#000000"), DispatcherPriority.Background);
                                }
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Orange, DispatcherPriority.Background);
                                tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                                splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = (Brush)converter.ConvertFromString("#ea9999"), DispatcherPriority.Background);
                                bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                                tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = (Brush)converter.ConvertFromString("#b25252"), DispatcherPriority.Background);
                                tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.Error, DispatcherPriority.Background);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Sets the workflow status of finances
        /// </summary>
        private void SetFinancesWorkFlowStatus()
        {
            // Derives the step styling from the club list itself rather than from the status
            // codes. It keeps the earliest and latest upload times, the highest workflow_status,
            // and the count of clubs at workflow_status 10 or more.
            if (financeClubDTOList != null && financeClubDTOList.Count > 0)
            {
                this.Dispatcher.Invoke(() =>
                {
                    // Both counters restart for each call, so the count always matches the current
                    // list.
                    financesWorkFlowstatus = 0;
                    finances = 0;
                    foreach (ClubIDDTO clubIDDTO in financeClubDTOList)
                    {
                        if (clubIDDTO.migration_uploadedat != null)
                        {
                            // The first non-null upload time seeds the value, and later rows
                            // replace it only when DateTime.Parse, using the current culture,
                            // shows they are earlier.
                            if (string.IsNullOrEmpty(financesStarted))
                                financesStarted = clubIDDTO.migration_uploadedat;
                            else
                            {
                                if (DateTime.Parse(clubIDDTO.migration_uploadedat) < DateTime.Parse(financesStarted))
                                    financesStarted = clubIDDTO.migration_uploadedat;
                            }

                            if (string.IsNullOrEmpty(financesCompleted))
                                financesCompleted = clubIDDTO.migration_uploadedat;
                            else
                            {
                                // Keeps the latest upload time by the same parsed comparison.
                                if (DateTime.Parse(clubIDDTO.migration_uploadedat) > DateTime.Parse(financesCompleted))
                                    financesCompleted = clubIDDTO.migration_uploadedat;
                            }
                        }
                        if (clubIDDTO.workflow_status > financesWorkFlowstatus)
                            financesWorkFlowstatus = clubIDDTO.workflow_status;

                        if (clubIDDTO.workflow_status >= 10)
                            finances++;
                    }

                    // Both values are reformatted to day.month.year text before they are placed
                    // into the status line.
                    if (financesStarted != null)
                        financesStarted = Convert.ToDateTime(financesStarted).ToString("dd.MM.yyyy");
                    if (financesCompleted != null)
                        financesCompleted = Convert.ToDateTime(financesCompleted).ToString("dd.MM.yyyy");

                    // The highest workflow_status gates the steps: 3 marks the first step done,
                    // and 4 or more also marks registration done and enables the grids.
                    if (financesWorkFlowstatus >= 3)
                    {
                        // Step 1 - To contact Lanrelor (Customer Required)
                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Foreground = Brushes.Green, DispatcherPriority.Background);
                        tbkContactMe.Dispatcher.Invoke(() => tbkContactMe.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                        btnContactMe.Dispatcher.Invoke(() => btnContactMe.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                        btnContactMe.Dispatcher.Invoke(() => btnContactMe.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);

                        if (financesWorkFlowstatus >= 4)
                        {
                            // step 2 -- Registration Process (Customer Required)
                            tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Foreground = Brushes.Green, DispatcherPriority.Background);
                            tbkRegistration.Dispatcher.Invoke(() => tbkRegistration.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                            btnRegistration.Dispatcher.Invoke(() => btnRegistration.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                            btnRegistration.Dispatcher.Invoke(() => btnRegistration.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);

                            // Step 3 - Migration I (Customer Required)
                            bdrMigration.Dispatcher.Invoke(() => bdrMigration.IsEnabled = true, DispatcherPriority.Background);
                            dtgContacts.Dispatcher.Invoke(() => dtgContacts.IsEnabled = true, DispatcherPriority.Background);
                            dtgFinances.Dispatcher.Invoke(() => dtgFinances.IsEnabled = true, DispatcherPriority.Background);

                            if (financesWorkFlowstatus >= 10)
                            {
                                // The tab shows completed only when every club is counted. For
                                // example, three clubs at 10, 12 and 4 give a count of 2 against
                                // 3. The tab then shows started-not-finished with the earliest
                                // upload time and enables the button.
                                if (financeClubDTOList.Count == finances)
                                {
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Green, DispatcherPriority.Background);
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.Done, DispatcherPriority.Background);
                                    btnFinances.Dispatcher.Invoke(() => btnFinances.Background = (Brush)converter.ConvertFromString("#dddddd"), DispatcherPriority.Background);
                                    btnFinances.Dispatcher.Invoke(() => btnFinances.Foreground = (Brush)converter.ConvertFromString("#303030"), DispatcherPriority.Background);

                                    splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = (Brush)converter.ConvertFromString("#B6D7A8"), DispatcherPriority.Background);
                                    bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = Brushes.Green, DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = Brushes.Green, DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.CompletedOn + " " + financesCompleted, DispatcherPriority.Background);
                                }
                                else
                                {
                                    btnFinances.Dispatcher.Invoke(() => btnFinances.IsEnabled = true, DispatcherPriority.Background);
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Foreground = Brushes.Orange, DispatcherPriority.Background);
                                    tbkFinances.Dispatcher.Invoke(() => tbkFinances.Text = LanguageResource.LanguageResource.StartedNotFinished, DispatcherPriority.Background);
                                    splFinancesStatus.Dispatcher.Invoke(() => splFinancesStatus.Background = Brushes.PeachPuff, DispatcherPriority.Background);
                                    bdrFinancesStatus.Dispatcher.Invoke(() => bdrFinancesStatus.Background = Brushes.SandyBrown, DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Foreground = Brushes.Peru, DispatcherPriority.Background);
                                    tbkFinancesSuccess.Dispatcher.Invoke(() => tbkFinancesSuccess.Text = LanguageResource.LanguageResource.StartedOn + " " + financesStarted, DispatcherPriority.Background);
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Displays the data in the contacts datagrid
        /// </summary>
        private void DisplayContactsData()
        {
            // Rows are built only from contact status 10 upward. Below that the grid keeps its
            // previous items.
            if (_migrationService.GetContactMigrationStatus() >= 10) // In Progress - outside 11 until 18
            {
                try
                {
                    if (contactClubDTOList != null && contactClubDTOList.Count > 0)
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            int notfound = 0;
                            // Only the first club's workflow_status is checked. If it is below 3,
                            // no row is evaluated and the grid is not refilled.
                            if (contactClubDTOList[0].workflow_status >= 3)
                            {
                                foreach (ClubIDDTO clubIDDTO in contactClubDTOList)
                                {
                                    string result = string.Empty;
                                    try
                                    {
                                        // A failure to get the file name is logged and leaves
                                        // result empty, which then takes the file-not-found branch
                                        // below.
                                        result = _migrationService.GetFileNameForSendingContacts(clubIDDTO.cm_mandate_id);
                                        log.Debug("The db name is - " + result);
                                    }
                                    catch (Exception exp)
                                    {
                                        log.Debug("Contacts Export ::  Contact file excpetion " + exp.Message);
                                    }
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        if (File.Exists(result))
                                        {
                                            try
                                            {
                                                // IsTableAvailable runs before the extension test,
                                                // so it is called on any existing file. An exception
                                                // from it is caught below and shown as file not
                                                // found.
                                                string extention = Path.GetExtension(result);  // file extention check
                                                int isTableexist = _migrationService.IsTableAvailable(result, "Customer"); // add new function to check table or not in database


                                                // The comparison is ordinal and case-sensitive, so
                                                // ".SQLITE" as well as other extensions take the
                                                // incorrect-file branch.
                                                if (!string.Equals(extention, ".sqlite"))
                                                {
                                                    notfound++;// incorrect extention, no table
                                                    clubIDDTO.CustomerCount = 0;
                                                    clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.IncorrectFileStatus;
                                                    log.Error("Contacts Export :: Display Contact -- Incorrect file extension " + clubIDDTO.Clubtitle);
                                                }

                                                else if (isTableexist < 1)
                                                {
                                                    notfound++;// wrong table
                                                    clubIDDTO.CustomerCount = 0;
                                                    clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.IncorrectDbStatus;
                                                    log.Error("Contacts Export :: Display Contact -- Table not found" + clubIDDTO.Clubtitle);
                                                }
                                                else
                                                {

                                                    // Only a file that passes both checks has its
                                                    // customers counted. Every failure branch sets the
                                                    // count to 0.
                                                    clubIDDTO.CustomerCount = _migrationService.GetCountOfCcustomers(result);
                                                    // A club with both migration_type and an upload time
                                                    // was uploaded before. Its time becomes
                                                    // day.month.year with a 12-hour clock and a
                                                    // culture-dependent AM/PM designator, and status
                                                    // "100" is set. Otherwise it gets NeverStatus, the
                                                    // text the button and checkbox rules treat as ready
                                                    // to upload.
                                                    if (clubIDDTO.migration_type != null && clubIDDTO.migration_uploadedat != null)
                                                    {
                                                        DateTime uploadDate = Convert.ToDateTime(clubIDDTO.migration_uploadedat);
                                                        clubIDDTO.migration_uploadedat = uploadDate.ToString("dd.MM.yyyy hh:mm tt");
                                                        clubIDDTO.status = "100";
                                                    }
                                                    else
                                                        clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.NeverStatus;
                                                    //</migrationUploadedat>
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                notfound = notfound + 1;
                                                clubIDDTO.CustomerCount = 0;
                                                clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.FileNotFoundStatus;
                                                log.Error(ex, "Contacts Export :: File not found for " + clubIDDTO.Clubtitle);
                                                log.Error("Contacts Export :: File not found for and the exception is ..." + ex.Message);
                                            }
                                        }
                                        else
                                        {
                                            // When the expected file is missing, the contact
                                            // migration folder under the app path is searched so
                                            // that a file with the wrong extension can be told
                                            // apart from no file at all.
                                            string path = Settings.EnvironMentVariables.APPPath + "\\Migrations\\contact\\";
                                            DirectoryInfo d = new DirectoryInfo(path);
                                            if (Directory.Exists(path))
                                            {
                                                // The search pattern is the mandate id followed by
                                                // ".*". Any match means a file with that name exists
                                                // under some other extension.
                                                FileInfo[] Filename = d.GetFiles(clubIDDTO.cm_mandate_id + ".*"); //Getting Text files
                                                if (Filename.Length > 0)
                                                {
                                                    notfound++; // incorrect extention, file found
                                                    clubIDDTO.CustomerCount = 0;
                                                    clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.IncorrectExtension;
                                                    log.Error("Contacts Export :: Display Contact -- Incorrect file extension " + clubIDDTO.Clubtitle);
                                                }
                                                else
                                                {
                                                    notfound = notfound + 1;// file not found, right file extention
                                                    clubIDDTO.CustomerCount = 0;
                                                    clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.FileNotFoundStatus;
                                                    log.Error("Contacts Export :: Display Contact -- File Not found " + clubIDDTO.Clubtitle);
                                                }
                                            }
                                            else
                                            {
                                                // Without the migration folder, the club gets the
                                                // same file-not-found text as a missing file.
                                                notfound = notfound + 1;// no data & no file
                                                clubIDDTO.CustomerCount = 0;
                                                clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.FileNotFoundStatus;
                                                log.Error("Contacts Export :: Contacts Directory not created " + clubIDDTO.Clubtitle);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        notfound = notfound + 1;
                                        clubIDDTO.CustomerCount = 0;
                                        clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.FileNotFoundStatus;
                                        log.Error("Display Contact -- File not found for " + clubIDDTO.Clubtitle);
                                    }
                                }
                                // The grid binds to fresh ClubIDClass copies, so later edits to
                                // the DTOs appear only after this projection runs again. The
                                // copies keep the list order, which the upload index depends on.
                                this.Dispatcher.Invoke(() =>
                                {
                                    dtgContacts.ItemsSource = contactClubDTOList.Select(x => new ClubIDClass()
                                    {
                                        Id = x.Id,
                                        Clubtitle = x.Clubtitle,
                                        Status = x.status,
                                        CMClubID = x.CMClubID,
                                        CustomerCount = x.CustomerCount,
                                        migrationUploadedAt = x.migration_uploadedat

                                    }).ToList();
                                });
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex, "Cotacts Migration Display Failed!");
                }
            }
        }
        /// <summary>
        /// Contact Data Check Uncheck : To check and uncheck the checkboxes in the contact grid
        /// </summary>

        public void CheckUnheckContactData()
        {
            // UpdateLayout forces the rows to be generated so that GetCellContent can return
            // cells. Rows whose content is still null are skipped.
            dtgContacts.UpdateLayout();

            foreach (var item in dtgContacts.Items)
            {
                var firstCol = dtgContacts.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 0);
                if (firstCol != null)
                {
                    var cpFirstCol = firstCol.GetCellContent(item) as ContentPresenter;
                    if (cpFirstCol != null)
                    {
                        DataTemplate ctFirstCol = cpFirstCol.ContentTemplate;
                        var chkItem = ctFirstCol.FindName("chkContacts", cpFirstCol) as CheckBox;

                        // The column at DisplayIndex 3 holds the text compared with NeverStatus. A
                        // row is checked exactly when that text equals it, so only ready,
                        // never-uploaded clubs start checked.
                        var clmStatus = dtgContacts.Columns.FirstOrDefault(c => c.DisplayIndex == 3);
                        var cntStatus = clmStatus.GetCellContent(item) as TextBlock;
                        var getStatusText = cntStatus.Text;

                        if (cntStatus.Text != LanguageResource.LanguageResource.NeverStatus)
                        {
                            chkItem.IsChecked = false;
                        }
                        else { chkItem.IsChecked = true; }

                    }
                }

            }

        }
        /// <summary>
        /// Displays the data in the finances datagrid
        /// </summary>
        private void DisplayFinancesData()
        {
            int checkboxVal = 0;
            // Finance rows are built only from finance status 22 upward. checkboxVal counts the
            // failing clubs.
            if (_migrationService.GetFinanceMigrationStatus() >= 22)
            {

                try
                {
                    if (financeClubDTOList != null && financeClubDTOList.Count > 0)
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            // As in the contacts grid, only the first club's workflow_status gates
                            // the whole pass.
                            if (financeClubDTOList[0].workflow_status >= 3)
                            {
                                foreach (ClubIDDTO clubIDDTO in financeClubDTOList)
                                {
                                    string result = string.Empty;
                                    try
                                    {
                                        // Failures here are discarded without logging. result
                                        // stays empty, and the row gets the fixed "File Not Found"
                                        // text.
                                        result = _migrationService.GetFileNameForSendingFinances(clubIDDTO.cm_mandate_id);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    if (!string.IsNullOrEmpty(result))
                                    {
                                        // CreateFinanceDBbyMandantID reports by code: "success",
                                        // or FNF, INEXT or INCDB, which are mapped to localized
                                        // texts. Any other code leaves migration_uploadedat as it
                                        // was.
                                        string resultString = _migrationService.CreateFinanceDBbyMandantID(clubIDDTO.cm_mandate_id);

                                        if (resultString != "success")
                                        {
                                            switch (resultString)
                                            {
                                                case "FNF":
                                                    log.Error("Finance Export :: " + LanguageResource.LanguageResource.FileNotFoundStatus + " for " + clubIDDTO.Clubtitle);
                                                    clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.FileNotFoundStatus;
                                                    break;
                                                case "INEXT":
                                                    log.Error("Finance Export :: " + LanguageResource.LanguageResource.IncorrectExtension + " for " + clubIDDTO.Clubtitle);
                                                    clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.IncorrectExtension;
                                                    break;
                                                case "INCDB":
                                                    log.Error("Finance Export :: " + LanguageResource.LanguageResource.TableNotFound + " for " + clubIDDTO.Clubtitle);
                                                    clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.TableNotFound;
                                                    break;
                                            }

                                            checkboxVal = checkboxVal + 1;
                                        }
                                        else if (File.Exists(result))
                                        {
                                            try
                                            {
                                                // Same rule as the contacts grid. A club with a
                                                // recorded upload gets the reformatted time and
                                                // status "100", and otherwise it gets NeverStatus.
                                                if (clubIDDTO.migration_type != null && clubIDDTO.migration_uploadedat != null)
                                                {
                                                    DateTime uploadDate = Convert.ToDateTime(clubIDDTO.migration_uploadedat);
                                                    clubIDDTO.migration_uploadedat = uploadDate.ToString("dd.MM.yyyy hh:mm tt");
                                                    clubIDDTO.status = "100";
                                                }
                                                else
                                                    clubIDDTO.migration_uploadedat = LanguageResource.LanguageResource.NeverStatus;
                                                //</migrationUploadedat>
                                            }
                                            catch (Exception ex)
                                            {
                                                clubIDDTO.CustomerCount = 0;
                                                // A conversion failure on the stored time is caught
                                                // here, and the row gets the fixed "File Not Found"
                                                // text with a count of 0.
                                                clubIDDTO.migration_uploadedat = "File Not Found";
                                                log.Error(ex, "Finance Export:: File not found for " + clubIDDTO.Clubtitle);

                                                checkboxVal = checkboxVal + 1;
                                            }
                                        }
                                        else
                                        {
                                            clubIDDTO.CustomerCount = 0;
                                            clubIDDTO.migration_uploadedat = "File Not Found";
                                            log.Error("Finance Export :: File not found for " + clubIDDTO.Clubtitle);

                                            checkboxVal = checkboxVal + 1;
                                        }
                                    }
                                    else
                                    {
                                        clubIDDTO.CustomerCount = 0;
                                        clubIDDTO.migration_uploadedat = "File Not Found";
                                        log.Error("Finance Export :: File not found for " + clubIDDTO.Clubtitle);

                                        checkboxVal = checkboxVal + 1;
                                    }
                                }
                                // Same projection as the contacts grid, so the finance row order
                                // matches financeClubDTOList for the upload index.
                                this.Dispatcher.Invoke(() =>
                                {
                                    dtgFinances.ItemsSource = financeClubDTOList.Select(x => new ClubIDClass()
                                    {
                                        Id = x.Id,
                                        Clubtitle = x.Clubtitle,
                                        Status = x.status,
                                        CMClubID = x.CMClubID,
                                        CustomerCount = x.CustomerCount,
                                        migrationUploadedAt = x.migration_uploadedat

                                    }).ToList();
                                });
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex, "Finances Migration Display Failed!");
                }
            }
        }
        /// <summary>
        /// Finance Data Check Uncheck : To check and uncheck the checkboxes in the finance grid
        /// </summary>

        public void CheckUncheckFinanceData()
        {
            // Same check-by-status rule as the contacts version. The compared text comes from the
            // column at DisplayIndex 5, and the checkbox is named chkFinances.
            dtgFinances.UpdateLayout();

            foreach (var item in dtgFinances.Items)
            {
                var firstCol = dtgFinances.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 0);
                if (firstCol != null)
                {
                    var cpFirstCol = firstCol.GetCellContent(item) as ContentPresenter;
                    if (cpFirstCol != null)
                    {
                        DataTemplate ctFirstCol = cpFirstCol.ContentTemplate;
                        var chkItem = ctFirstCol.FindName("chkFinances", cpFirstCol) as CheckBox;

                        var clmStatus = dtgFinances.Columns.FirstOrDefault(c => c.DisplayIndex == 5);
                        var cntStatus = clmStatus.GetCellContent(item) as TextBlock;
                        var getStatusText = cntStatus.Text;

                        // Only rows showing NeverStatus end up checked. Every other row is
                        // unchecked, whatever the user chose before.
                        if (cntStatus.Text != LanguageResource.LanguageResource.NeverStatus)
                        {
                            chkItem.IsChecked = false;
                        }
                        else { chkItem.IsChecked = true; }

                    }
                }

            }
        }
        /// <summary>
        /// Checkall
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSelectContacts_Click(object sender, RoutedEventArgs e)
        {
            // The header checkbox copies its state to every enabled row checkbox. Disabled rows
            // keep their value.
            if (dtgContacts.Items.Count > 0)
            {
                var chkSelect = sender as CheckBox;

                var firstCol = dtgContacts.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 0);

                if (chkSelect != null && firstCol != null)
                {
                    if (dtgContacts?.Items != null)
                    {
                        foreach (var item in dtgContacts.Items)
                        {
                            var cpFirstCol = firstCol.GetCellContent(item) as ContentPresenter;
                            DataTemplate ctFirstCol = cpFirstCol.ContentTemplate;
                            var chkItem = ctFirstCol.FindName("chkContacts", cpFirstCol) as CheckBox;
                            if (chkItem != null && chkItem.IsEnabled)
                                chkItem.IsChecked = chkSelect.IsChecked;
                        }
                        // Re-evaluates the upload button after the row boxes have changed.
                        Enable_DisableContactButton(); // 06-01-19
                    }
                }
            }
        }
        /// <summary>
        /// Check all 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSelectFinances_Click(object sender, RoutedEventArgs e)
        {

            // Handles the finance header checkbox: enabled row boxes take the header's state, and
            // the button is re-evaluated.
            if (dtgFinances.Items.Count > 0)
            {
                Enable_DisableFinanceButton(); // 06-01-19
                var chkSelect = sender as CheckBox;

                var firstCol = dtgFinances.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 0);

                if (chkSelect != null && firstCol != null)
                {
                    if (dtgFinances?.Items != null)
                    {
                        foreach (var item in dtgFinances.Items)
                        {
                            var cpFirstCol = firstCol.GetCellContent(item) as ContentPresenter;
                            DataTemplate ctFirstCol = cpFirstCol.ContentTemplate;
                            var chkItem = ctFirstCol.FindName("chkFinances", cpFirstCol) as CheckBox;
                            if (chkItem != null && (chkItem.IsEnabled))
                                chkItem.IsChecked = chkSelect.IsChecked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// navigate to email id
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Email_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // Puts "mailto:" in front of the link target and hands it to the shell's default
                // mail handler. A missing handler is only logged.
                Process.Start("mailto:" + e.Uri.ToString());
            }
            catch (Exception exp)
            {
                log.Error(exp, "Migration: Support Email Navigation");
            }
        }

        /// <summary>
        /// Launch or regain focus of cddf external url
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCDDF_Click(object sender, RoutedEventArgs e)
        {
            // Both fragments are stripped first because cddfUrl is a field changed in place.
            // Without this, repeated clicks would stack fragments on the stored link.
            if (cddfUrl.Contains("#cddf_contacts"))
            {
                cddfUrl = cddfUrl.Replace("#cddf_contacts", "");
            }
            if (cddfUrl.Contains("#cddf_finance"))
            {
                cddfUrl = cddfUrl.Replace("#cddf_finance", "");
            }

            if (!string.IsNullOrEmpty(cddfUrl))
            {
                // Appends "#cddf_contacts" when selectedTab equals "contacts" and "#cddf_finance"
                // when it equals "finance". Any other value opens the bare link.
                if (selectedTab == "contacts")
                {
                    if (!cddfUrl.EndsWith("#cddf_contacts")) cddfUrl += "#cddf_contacts";
                }
                else if (selectedTab == "finance")
                {
                    if (!cddfUrl.EndsWith("#cddf_finance")) cddfUrl += "#cddf_finance";
                }

                try
                {
                    // Process.Start opens the link with the default handler for its scheme, and a
                    // failure is only logged.
                    Process.Start(cddfUrl);
                }
                catch (Exception exp)
                {
                    log.Error(exp, "Migration: CDDF Button Navigation");
                }
            }
        }

        /// <summary>
        /// Connects to Lanrelor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnContactMe_Click(object sender, RoutedEventArgs e)
        {
            // Leaves the action to the host, which receives this control as the sender.
            ContactMeClick?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Re goto to registration page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRegistration_Click(object sender, RoutedEventArgs e)
        {
            // Leaves navigation back to registration to the host.
            RegistrationClick?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Get the latest version data from server
        /// </summary>
        /// <returns></returns>
        private async Task<ServerVersionDTO> GetVersionAndUpdate()
        {
            try
            {
                // Sends the running app version, a fixed API version string and the local database
                // version, and returns the server's answer. Nothing is awaited, so the task is
                // already complete on return, and any failure returns null.
                IVersionControlService versionState = NinjectBootstrapper.kernel.Get<IVersionControlService>();
                VersionDetailsDTO versionDetailsDTO = new VersionDetailsDTO()
                {
                    app_version = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    api_version = "1.0.0",
                    db_version = GetLocalDBVersion()
                };

                return versionState.GetVersionData(versionDetailsDTO, appVersion);
            }
            catch (Exception ex)
            {
                log.Error(ex, "Getting version details from server failed");
                return null;
            }

        }

        /// <summary>
        /// Get the current db version from app database
        /// </summary>
        /// <returns></returns>
        private string GetLocalDBVersion()
        {
            IVersionControlService versionState = NinjectBootstrapper.GetConfiguredKernel().Get<IVersionControlService>();
            //Check for version data table in app db
            string query = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name='fg_seltedor_meta'";
            // Asks the SQLite catalog whether the meta table exists. A count above 0 means the
            // version can be read from the database.
            int result = versionState.IsTableAvailable(query);
            if (result > 0)
            {
                return versionState.GetDbVersion();
            }
            //else read current db version from version.xml
            else
            {
                // The first command-line argument is the executable path, so VersionData.xml is
                // read from that executable's folder.
                string[] appPath = Environment.GetCommandLineArgs();
                string fileName = string.Empty;
                if (appPath.Length == 0)
                    fileName = "./VersionData.xml"; // app run in development mode
                else
                    fileName = Directory.GetParent(appPath[0]) + "\\VersionData.xml"; // app run in release mode , assuming version xml is in app startup path

                string vData = File.ReadAllText(fileName);
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(vData);
                // SelectSingleNode returns null when Version/Db_Version is absent, and InnerText
                // then throws to the caller.
                string db_version = xDoc.SelectSingleNode("Version/Db_Version").InnerText;
                return db_version;
            }
        }

        /// <summary>
        /// Check for application updation
        /// </summary>
        /// <returns></returns>
        private void CheckForUpdation()
        {
            try
            {
                // The task is already complete, so Result returns at once. A null answer skips the
                // whole update step.
                ServerVersionDTO result = GetVersionAndUpdate().Result;
                if (result != null)
                {
                    //Set the name of version file
                    string fileName;
                    string[] appPath = Environment.GetCommandLineArgs();
                    if (appPath.Length == 0)
                        fileName = "./VersionData.xml"; // app run in development mode
                    else
                        fileName = Directory.GetParent(appPath[0]) + "\\VersionData.xml"; // app run in release mode , assuming version xml is in app startup path

                    IVersionControlService versionState = NinjectBootstrapper.GetConfiguredKernel().Get<IVersionControlService>();
                    //Check for version data table in app db
                    string query = "SELECT count(name) FROM sqlite_master WHERE type='table' AND name='fg_seltedor_meta'";
                    int isTableExist = versionState.IsTableAvailable(query);
                    bool dbUpdated = false;
                    // new Version needs at least a major and a minor part. A string with only a
                    // major part throws ArgumentException, which lands in the outer catch and
                    // shows the update-exception message.
                    Version serverDBVersion = new Version(result.db_version);
                    //if table available
                    if (isTableExist > 0)
                    {
                        Version localDBVersion = new Version(versionState.GetDbVersion());
                        // Server queries run only when the server database version is strictly
                        // higher. CompareTo returns 1 only in that case, and equal or lower
                        // versions do nothing.
                        if (serverDBVersion.CompareTo(localDBVersion) == 1)
                        {
                            dbUpdated = true;
                            List<string> QueryFromServer = result.db_query;
                            foreach (string Query in QueryFromServer)
                            {
                                try
                                {
                                    // Each server query string is split on ';' and run piece by
                                    // piece, so "A;B;" gives "A", "B" and a trailing empty piece.
                                    // A failure stops the rest of that string but not the strings
                                    // after it.
                                    string[] multiQuery = Query.Split(';');
                                    foreach (var singleQuery in multiQuery)
                                    {
                                        versionState.ExecuteQueryFromServer(singleQuery);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(ex, "Updating database to new vesion failed");
                                }
                            }
                        }
                    }
                    //else read current db version from version.xml
                    else if (File.Exists(fileName))
                    {
                        // Without the meta table, the local version comes from VersionData.xml
                        // beside the executable. The server-version comparison is the same.
                        string vData = File.ReadAllText(fileName);
                        XmlDocument xDoc = new XmlDocument();
                        xDoc.LoadXml(vData);
                        Version localDBVersion = new Version(xDoc.SelectSingleNode("Version/Db_Version").InnerText);

                        if (serverDBVersion.CompareTo(localDBVersion) == 1)
                        {
                            dbUpdated = true;
                            List<string> QueryFromServer = result.db_query;
                            foreach (string Query in QueryFromServer)
                            {
                                try
                                {
                                    string[] multiQuery = Query.Split(';');
                                    foreach (var singleQuery in multiQuery)
                                    {
                                        versionState.ExecuteQueryFromServer(singleQuery);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(ex, "Updating database to new vesion failed");
                                }
                            }

                        }
                    }

                    //Version checking
                    Version serverVersion = new Version(result.app_version);
                    Version localVersion = Assembly.GetExecutingAssembly().GetName().Version;
                    // Stores the server's app version globally, even when no update follows.
                    EnvironMentVariables.AppVersion = serverVersion.ToString();
                    //Update fg_seltedor_meta table
                    string dbVersion = result.db_version;
                    // The db_version row is replaced with the server value after every version
                    // check that gets an answer, whether or not any queries ran. The value is
                    // joined into the SQL text as received.
                    string deleteQuery = " delete from fg_seltedor_meta where param = 'db_version'";
                    string insertQuery = " insert into fg_seltedor_meta (param,value) values ('db_version','" + dbVersion + "')";
                    IVersionControlService versionControlService = NinjectBootstrapper.GetConfiguredKernel().Get<IVersionControlService>();
                    versionControlService.ExecuteQueryFromServer(deleteQuery);
                    versionControlService.ExecuteQueryFromServer(insertQuery);
                    //If server version is greater than local version, call updation process
                    if (serverVersion.CompareTo(localVersion) == 1)
                    {

                        // Deletes any earlier ClientApp_NewVersion folder in the temp directory
                        // before the modal UpdateDialog opens. ShowDialog blocks its caller until
                        // the dialog closes.
                        string strCommand = Path.GetTempPath() + "ClientApp_NewVersion";

                        if (Directory.Exists(strCommand))
                            Directory.Delete(strCommand, true);

                        UpdateDialog update = new UpdateDialog();
                        update.Owner = Application.Current.MainWindow;
                        update.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the update step ends here: the user sees the raw exception
                // message, and the calling flow continues.
                MessageBox.Show("Update exception : " + ex.Message);
                log.Error(ex, "ClientApp updation checking failed");
            }
        }

        /// <summary>
        /// Migrate the data for contact
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnContacts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Disable all mouse events while uploading data
                contactUploadStarted = true;
                // contactUploadStarted is set first, so the checkbox and grid handlers refuse to
                // recompute during the run. The parent menu, both step buttons and both tabs are
                // then locked until the finally block.
                this.RaiseEvent(new RoutedEventArgs(DisableParentLeftMenuEvent));
                btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = false, DispatcherPriority.Background);
                btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = false, DispatcherPriority.Background);
                tabFinances.Dispatcher.Invoke(() => tabFinances.IsEnabled = false, DispatcherPriority.Background);
                tabContacts.Dispatcher.Invoke(() => tabContacts.IsEnabled = false, DispatcherPriority.Background);

                // index follows the grid row position. success and failed are cleared so the
                // summary covers only this click.
                int index = 0;
                success = "";
                failed = "";

                // The update check is queued at Background priority on the UI thread. It cannot
                // run before this handler reaches its first await.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CheckForUpdation(); // Update version check once again click submit
                }), DispatcherPriority.Background);

                var firstCol = dtgContacts.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 0);//Total Column
                var lastCol = dtgContacts.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 4);//Status Column
                // If the checkbox or progress column is missing, the handler returns early. The
                // finally block still runs and unlocks the UI.
                if (firstCol != null && lastCol != null && dtgContacts.Items != null)
                {

                    btnContacts.Dispatcher.Invoke(() => btnContacts.IsEnabled = false, DispatcherPriority.Background);
                    // Rows are uploaded strictly one at a time, because each upload is awaited
                    // inside the loop. index advances for every row, checked or not, so it stays
                    // equal to the row's position in contactClubDTOList.
                    foreach (var item in dtgContacts.Items)
                    {
                        var cpFirstCol = firstCol.Dispatcher.Invoke(() => firstCol.GetCellContent(item) as ContentPresenter, DispatcherPriority.Background);//Total Column
                        DataTemplate ctFirstCol = cpFirstCol.Dispatcher.Invoke(() => cpFirstCol.ContentTemplate, DispatcherPriority.Background);//Total Column
                        var chkItem = ctFirstCol.FindName("chkContacts", cpFirstCol) as CheckBox;

                        var cpLastCol = lastCol.Dispatcher.Invoke(() => lastCol.GetCellContent(item) as ContentPresenter, DispatcherPriority.Background);//Status Column
                        DataTemplate ctLastCol = cpLastCol.Dispatcher.Invoke(() => cpLastCol.ContentTemplate, DispatcherPriority.Background);//Total Column
                        var pbrItem = cpLastCol.Dispatcher.Invoke(() => ctLastCol.FindName("pbrContacts", cpLastCol) as ProgressBar, DispatcherPriority.Background);

                        // A row is uploaded only when both its checkbox and its progress bar are
                        // found, and the box is checked and enabled.
                        if (chkItem != null && pbrItem != null)
                            if (chkItem.Dispatcher.Invoke(() => chkItem.IsChecked == true && chkItem.IsEnabled, DispatcherPriority.Background))
                            {
                                // The Progress is created on the UI thread, so it captures that
                                // thread's synchronization context. Reports from the worker then
                                // update the bar on the UI thread.
                                Progress<int> progress = firstCol.Dispatcher.Invoke(() => new Progress<int>(value => pbrItem.Value = value), DispatcherPriority.Background);
                                // The migration runs on the thread pool, and this handler resumes
                                // on the UI thread after each club.
                                await Task.Run(() => ContactsDataMigration(progress, index));
                            }
                        index++;
                    }
                }
                else
                {
                    return;
                }
                // The flag is cleared before the summary, so the refresh calls below can recompute
                // the button.
                contactUploadStarted = false;
                string successMessage = "";
                string failedMessage = "";

                // Builds the success line from the titles joined in success, with the localized
                // success prefix.
                if (!string.IsNullOrEmpty(success))
                    successMessage += LanguageResource.LanguageResource.FileUploadSuccess + ' ' + success;

                if (!string.IsNullOrEmpty(failed))
                {
                    failedMessage += Environment.NewLine + LanguageResource.LanguageResource.FileUploadFailed + ' ' + failed;
                    failedMessage += Environment.NewLine + LanguageResource.LanguageResource.ErrorUploadTryAgain;
                    failedMessage += Environment.NewLine + LanguageResource.LanguageResource.ErrorUplaodContact;
                    // When anything failed, the grid and button are rebuilt from local data before
                    // the dialog opens.
                    DisplayContactsData();
                    Enable_DisableContactButton();
                }

                // The dialog opens only when at least one club was attempted and recorded.
                if (!string.IsNullOrEmpty(successMessage) || !string.IsNullOrEmpty(failedMessage))
                    ShowNotification(failedMessage, successMessage, "Message");

                // Any success triggers a full server reload and rebuilds the contacts part and the
                // finance grid. Failures alone do not reload.
                if (!string.IsNullOrEmpty(success))
                {
                    _migrationService.GetMigrationData(appVersion);
                    mandateIdDTOList = _migrationService.GetMandateClubData(); // Contact Club Data
                    contactClubDTOList = _migrationService.GetContactMigrationData(); // Contact Club Data
                    financeClubDTOList = _migrationService.GetFinanceMigrationData(); // Finance Club Data - payment
                    SetContactsWorkFlowStatus();
                    DisplayContactsData();
                    DisplayFinancesData();
                    Enable_DisableContactButton();
                    SetCddfStatus_Contact();
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the run, including a null cell lookup, skips the
                // remaining rows and shows a generic upload error.
                string tempMessage = LanguageResource.LanguageResource.FileUploadError;
                tempMessage += Environment.NewLine + LanguageResource.LanguageResource.ErrorUploadTryAgain;
                tempMessage += Environment.NewLine + LanguageResource.LanguageResource.ErrorUplaodContact;
                ShowNotification(tempMessage, "", "Error");
                log.Error(ex, "File Upload Error");
            }
            finally
            {
                // Always unlocks the tabs and step buttons and clears the flag. The parent menu is
                // re-enabled through a queued routed event.
                contactUploadStarted = false;
                tabFinances.Dispatcher.Invoke(() => tabFinances.IsEnabled = true, DispatcherPriority.Background);
                tabContacts.Dispatcher.Invoke(() => tabContacts.IsEnabled = true, DispatcherPriority.Background);
                btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = true, DispatcherPriority.Background);
                btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = true, DispatcherPriority.Background);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.RaiseEvent(new RoutedEventArgs(EnableParentLeftMenuEvent));
                }), DispatcherPriority.Background);
            }
        }
        /// <summary>
        /// Migrate the data for finance
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnFinances_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Disable all mouse events while uploading data
                financeUploadStarted = true;
                // Same locking sequence as the contacts upload, guarded by financeUploadStarted.
                this.RaiseEvent(new RoutedEventArgs(DisableParentLeftMenuEvent));
                btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = false, DispatcherPriority.Background);
                btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = false, DispatcherPriority.Background);
                tabFinances.Dispatcher.Invoke(() => tabFinances.IsEnabled = false, DispatcherPriority.Background);
                tabContacts.Dispatcher.Invoke(() => tabContacts.IsEnabled = false, DispatcherPriority.Background);


                int index = 0;
                success = "";
                failed = "";

                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CheckForUpdation(); // Update version check once again click submit

                }), DispatcherPriority.Background);

                var firstCol = dtgFinances.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 0);//Total Column
                // The finance progress bar sits in the column at DisplayIndex 6, unlike the
                // contacts grid, which uses 4.
                var lastCol = dtgFinances.Columns.OfType<DataGridTemplateColumn>().FirstOrDefault(c => c.DisplayIndex == 6);//Status Column
                if (firstCol != null && lastCol != null && dtgFinances.Items != null)
                {
                    btnFinances.Dispatcher.Invoke(() => btnFinances.IsEnabled = false, DispatcherPriority.Background);
                    // Finance rows are also uploaded one at a time, and index keeps matching the
                    // position in financeClubDTOList.
                    foreach (var item in dtgFinances.Items)
                    {
                        var cpFirstCol = firstCol.Dispatcher.Invoke(() => firstCol.GetCellContent(item) as ContentPresenter, DispatcherPriority.Background);//Total Column
                        DataTemplate ctFirstCol = cpFirstCol.Dispatcher.Invoke(() => cpFirstCol.ContentTemplate, DispatcherPriority.Background);//Total Column
                        var chkItem = ctFirstCol.FindName("chkFinances", cpFirstCol) as CheckBox;

                        var cpLastCol = lastCol.Dispatcher.Invoke(() => lastCol.GetCellContent(item) as ContentPresenter, DispatcherPriority.Background);//Status Column
                        DataTemplate ctLastCol = cpLastCol.Dispatcher.Invoke(() => cpLastCol.ContentTemplate, DispatcherPriority.Background);//Total Column
                        var pbrItem = cpLastCol.Dispatcher.Invoke(() => ctLastCol.FindName("pbrFinances", cpLastCol) as ProgressBar, DispatcherPriority.Background);

                        if (chkItem != null && pbrItem != null)
                            if (chkItem.Dispatcher.Invoke(() => chkItem.IsChecked == true && chkItem.IsEnabled, DispatcherPriority.Background))
                            {
                                // As with contacts, the Progress is created on the UI thread so
                                // the worker's reports move the bar on that thread.
                                Progress<int> progress = firstCol.Dispatcher.Invoke(() => new Progress<int>(value => pbrItem.Value = value), DispatcherPriority.Background);
                                await Task.Run(() => FinancesDataMigration(progress, index));
                            }
                        index++;
                    }
                }
                else
                {
                    return;
                }
                string successMessage = "";
                string failedMessage = "";
                // The flag is cleared before the refresh calls, so Enable_DisableFinanceButton can
                // recompute instead of showing the invalid-action message.
                financeUploadStarted = false;

                if (!string.IsNullOrEmpty(success))
                    successMessage += LanguageResource.LanguageResource.FileUploadSuccessFin + ' ' + success;

                if (!string.IsNullOrEmpty(failed))
                {
                    failedMessage += Environment.NewLine + LanguageResource.LanguageResource.FileUploadFailed + ' ' + failed;
                    failedMessage += Environment.NewLine + LanguageResource.LanguageResource.ErrorUploadTryAgain;
                    failedMessage += Environment.NewLine + LanguageResource.LanguageResource.ErrorUplaodContact;
                    DisplayFinancesData();
                    Enable_DisableFinanceButton();
                }

                if (!string.IsNullOrEmpty(successMessage) || !string.IsNullOrEmpty(failedMessage))
                    ShowNotification(failedMessage, successMessage, "Message");

                // A finance success reloads all data and rebuilds the finance styling, both grids
                // and the finance CDDF texts.
                if (!string.IsNullOrEmpty(success))
                {
                    _migrationService.GetMigrationData(appVersion);
                    mandateIdDTOList = _migrationService.GetMandateClubData(); // Contact Club Data
                    contactClubDTOList = _migrationService.GetContactMigrationData(); // Contact Club Data
                    financeClubDTOList = _migrationService.GetFinanceMigrationData(); // Finance Club Data - payment
                    SetFinanceWorkflowEx();
                    DisplayContactsData();
                    DisplayFinancesData();
                    Enable_DisableFinanceButton();
                    SetCddfStatus_Finance();
                }
            }
            catch (Exception ex)
            {
                // Unlike the contacts handler, the error dialog here shows only the generic
                // upload-error text.
                ShowNotification(LanguageResource.LanguageResource.FileUploadError, "", "Error");
                log.Error(ex, "File Upload Error");
            }
            finally
            {
                // The same unlock sequence runs on every exit path, including the early return.
                financeUploadStarted = false;
                tabFinances.Dispatcher.Invoke(() => tabFinances.IsEnabled = true, DispatcherPriority.Background);
                tabContacts.Dispatcher.Invoke(() => tabContacts.IsEnabled = true, DispatcherPriority.Background);
                btnContactMe.Dispatcher.Invoke(() => btnContactMe.IsEnabled = true, DispatcherPriority.Background);
                btnRegistration.Dispatcher.Invoke(() => btnRegistration.IsEnabled = true, DispatcherPriority.Background);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.RaiseEvent(new RoutedEventArgs(EnableParentLeftMenuEvent));

                }), DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Per-club codes written here: 12 before sending, 13 once
        /// the send and the animation have finished, then 14 on success or 15 on failure.
        /// </summary>
        private void ContactsDataMigration(IProgress<int> progress, int index)
        {
            try
            {
                _migrationService.SetMigrationStatusInDb(contactClubDTOList[index].CMClubID, 12);

                // Parallel.Invoke returns only when both the upload and the 0-to-60 animation have
                // finished. Each club therefore takes at least about nine seconds, 61 reports at
                // 150 ms.
                Parallel.Invoke(() => SendContactsDataFile(index), () => ProgressUpdate(progress));



                _migrationService.SetMigrationStatusInDb(contactClubDTOList[index].CMClubID, 13);
                                                                                                  //Getting Result
                if (result != null)
                {
                    if (result != null && result.Status.ToString() == "success")
                    {
                        // On success the bar continues from 61 to 100: 40 reports at 100 ms, about
                        // four more seconds.
                        for (int i = 61; i <= 100; i++)
                        {
                            System.Threading.Thread.Sleep(100);
                            progress.Report(i);
                        }
                        IApplicationState appState = NinjectBootstrapper.kernel.Get<IApplicationState>();
                        log.Info("Contact data successfully exported to server for " + contactClubDTOList[index].Clubtitle);
                        _migrationService.SetMigrationStatusInDb(contactClubDTOList[index].CMClubID, 14);
                        // After marking the club with 14, the service is asked to finalize the
                        // contact migration with 14 as both arguments.
                        _migrationService.CheckandFinalizeContactMigration(14, 14);

                        // Joins titles with ", ", so the second club gives "A, B".
                        if (!string.IsNullOrEmpty(success))
                            success += ", ";
                        success += contactClubDTOList[index].Clubtitle;
                    }
                    else
                    {
                        progress.Report(0);
                        log.Error("Contact data exported to server failed for " + contactClubDTOList[index].Clubtitle);
                        // A failed club is marked 15, and the service is passed 0 and 11 for the
                        // client app contact status.
                        _migrationService.SetMigrationStatusInDb(contactClubDTOList[index].CMClubID, 15);
                        if (!string.IsNullOrEmpty(failed))
                            failed += ", ";
                        failed += contactClubDTOList[index].Clubtitle;
                        _migrationService.UpdateClientAppContactMigrationStatus(0, 11);
                    }
                }
                else
                {
                    progress.Report(0);
                    log.Error("Contact data exported to server failed for " + contactClubDTOList[index].Clubtitle);
                    _migrationService.SetMigrationStatusInDb(contactClubDTOList[index].CMClubID, 15);
                    if (!string.IsNullOrEmpty(failed))
                        failed += ", ";
                    failed += contactClubDTOList[index].Clubtitle;
                    _migrationService.UpdateClientAppContactMigrationStatus(0, 11);

                    // Only the null-result branch re-evaluates the button from this worker thread.
                    Enable_DisableContactButton();
                }
            }
            catch (Exception ex)
            {
                log.Error("Contact data exported to server failed because of an exception " + contactClubDTOList[index].Clubtitle);
                log.Error("Contact data exported to server failed exception :; " + ex.Message);
                // A thrown exception records the same failure codes and resets the bar.
                _migrationService.SetMigrationStatusInDb(contactClubDTOList[index].CMClubID, 15);
                _migrationService.UpdateClientAppContactMigrationStatus(0, 11);
                progress.Report(0);
            }


        }

        private void FinancesDataMigration(IProgress<int> progress, int index)
        {
            // Status 24 is written before the try. An exception from this call is not handled here
            // and reaches the awaiting click handler, which shows the upload-error dialog.
            _migrationService.SetFinanceMigrationStatusInDb(financeClubDTOList[index].CMClubID, 24);
            try
            {
                //Start Working Threads in Parallel
                Parallel.Invoke(() => SendFinancesDataFile(index), () => ProgressUpdate(progress));

                // Status 25 is written once both branches of Parallel.Invoke have finished,
                // whatever the outcome.
                _migrationService.SetFinanceMigrationStatusInDb(financeClubDTOList[index].CMClubID, 25);
                //Getting Result
                if (result != null)
                {
                    if (result != null && result.Status.ToString() == "success")
                    {
                        for (int i = 61; i <= 100; i++)
                        {
                            System.Threading.Thread.Sleep(100);
                            progress.Report(i);
                        }
                        IApplicationState appState = NinjectBootstrapper.kernel.Get<IApplicationState>();
                        log.Info("Finance data successfully exported to server for " + financeClubDTOList[index].Clubtitle);
                        // A success is marked 26, and the service is asked to finalize the finance
                        // migration with 26 as both arguments.
                        _migrationService.SetFinanceMigrationStatusInDb(financeClubDTOList[index].CMClubID, 26);
                        _migrationService.CheckandFinalizeFinanceMigration(26, 26);

                        if (!string.IsNullOrEmpty(success))
                            success += ", ";
                        success += financeClubDTOList[index].Clubtitle;
                    }
                    else
                    {
                        progress.Report(0);
                        log.Error("Finance data exported to server failed for " + financeClubDTOList[index].Clubtitle);
                        // A failure is marked 27, its title is added to failed, and the service is
                        // passed 0 and 23 for the client app finance status.
                        _migrationService.SetFinanceMigrationStatusInDb(financeClubDTOList[index].CMClubID, 27);
                        if (!string.IsNullOrEmpty(failed))
                            failed += ", ";
                        failed += financeClubDTOList[index].Clubtitle;
                        _migrationService.UpdateClientAppFinanceMigrationStatus(0, 23);
                    }

                }
                else
                {
                    progress.Report(0);
                    log.Error("Finance data exported to server failed for " + financeClubDTOList[index].Clubtitle);
                    // A null result takes the same failure path as a non-success status.
                    _migrationService.SetFinanceMigrationStatusInDb(financeClubDTOList[index].CMClubID, 27);
                    if (!string.IsNullOrEmpty(failed))
                        failed += ", ";
                    failed += financeClubDTOList[index].Clubtitle;
                    _migrationService.UpdateClientAppFinanceMigrationStatus(0, 23);
                }

            }
            catch (Exception ex)
            {

                log.Error("Finance data exported to server failed because of an exception " + financeClubDTOList[index].Clubtitle);
                log.Error("Finance data exported to server failed exception :; " + ex.Message);
                // A thrown exception records the same failure codes and resets the bar.
                _migrationService.SetFinanceMigrationStatusInDb(financeClubDTOList[index].CMClubID, 27);
                _migrationService.UpdateClientAppFinanceMigrationStatus(0, 23);
                progress.Report(0);
            }
        }

        private void SendContactsDataFile(int index)
        {
            try
            {
                // Blocks this Parallel.Invoke worker with Result until the service call finishes.
                result = _migrationService.SendContactsDataFile(contactClubDTOList[index].CMClubID, contactClubDTOList[index].cm_mandate_id, appVersion).Result;
                if (result == null)
                {
                    // A null result sets failed to a single space, so the summary shows failure
                    // text, and refreshes server data. The club title is appended later by the
                    // caller.
                    failed = " ";
                    _serverDataService.ResetUpdatedTime();
                    _basicDataService.UpdateServerdata(appVersion);
                }
            }
            catch
            {
                // Any exception, including one wrapped by Result, leaves result null, which the
                // caller treats as a failure.
                result = null;
            }
        }

        private void SendFinancesDataFile(int index)
        {
            try
            {
                // Same pattern for finances. The call blocks the worker, and a null result or an
                // exception leaves result null.
                result = _migrationService.SendFinancesDataFile(financeClubDTOList[index].CMClubID, financeClubDTOList[index].cm_mandate_id, appVersion).Result;
                if (result == null)
                {
                    // As with contacts, a null result marks failed as non-empty and refreshes
                    // server data.
                    failed = " ";
                    _serverDataService.ResetUpdatedTime();
                    _basicDataService.UpdateServerdata(appVersion);
                }
            }
            catch { result = null; }
        }

        /// <summary>
        /// ProgressUpdate
        /// </summary>
        /// <param name="progress"></param>
        private void ProgressUpdate(IProgress<int> progress)
        {
            // The animation runs from 0 to 60 whatever the upload's speed. The remaining 61 to 100
            // are reported only on success.
            for (int i = 0; i <= 60; i++)
            {
                System.Threading.Thread.Sleep(150);
                progress.Report(i);
            }
        }

        #endregion

        /// <summary>
        /// Process parent left side menu using routed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Any mouse press on the control bubbles CloseParentSideMenuEvent upward.
            this.RaiseEvent(new RoutedEventArgs(CloseParentSideMenuEvent));
        }

        /// <summary>
        /// Show the dialog with error message and success message
        /// </summary>
        /// <param name="errorMessage">Content to display in error section</param>
        /// <param name="successMessage">Content to display in success section</param>
        private void ShowNotification(string errorMessage, string successMessage, string type)
        {
            // Opens the dialog host first, then fills the text blocks for the given type. An
            // unknown type opens the dialog with no new text.
            dlhMigration.Dispatcher.Invoke(() => dlhMigration.IsOpen = true);
            switch (type)
            {
                case "Error":
                    tbkError.Dispatcher.Invoke(() => tbkError.Visibility = Visibility.Visible);
                    tbkError.Dispatcher.Invoke(() => tbkError.Text = errorMessage);
                    tbkError.Dispatcher.Invoke(() => tbkError.Foreground = Brushes.Red);
                    break;
                case "Success":
                    tbkSuccess.Dispatcher.Invoke(() => tbkSuccess.Visibility = Visibility.Visible);
                    tbkSuccess.Dispatcher.Invoke(() => tbkSuccess.Text = successMessage);
                    tbkSuccess.Dispatcher.Invoke(() => tbkSuccess.Foreground = Brushes.Green);
                    break;
                case "Message":
                    // When both texts are present, each goes to its own block. When only one is
                    // present, it is placed in tbkError, red for failure and green for success,
                    // with a fixed margin.
                    if (!string.IsNullOrEmpty(errorMessage) && !string.IsNullOrEmpty(successMessage))
                    {
                        tbkSuccess.Dispatcher.Invoke(() => tbkSuccess.Text = successMessage);
                        tbkSuccess.Dispatcher.Invoke(() => tbkSuccess.Visibility = Visibility.Visible);
                        tbkSuccess.Dispatcher.Invoke(() => tbkSuccess.Foreground = Brushes.Green);
                        tbkError.Dispatcher.Invoke(() => tbkError.Text = errorMessage);
                        tbkError.Dispatcher.Invoke(() => tbkError.Visibility = Visibility.Visible);
                        tbkError.Dispatcher.Invoke(() => tbkError.Foreground = Brushes.Red);
                    }
                    else
                    {
                        // When every club in a run succeeded, errorMessage is empty, so the
                        // success text appears in green in tbkError. Failure text from the upload
                        // handlers starts with a line break, because they put Environment.NewLine
                        // in front of it.
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            tbkError.Dispatcher.Invoke(() => tbkError.Text = errorMessage);
                            tbkError.Dispatcher.Invoke(() => tbkError.Foreground = Brushes.Red);
                        }
                        else
                        {
                            tbkError.Dispatcher.Invoke(() => tbkError.Text = successMessage);
                            tbkError.Dispatcher.Invoke(() => tbkError.Foreground = Brushes.Green);
                        }
                        tbkError.Dispatcher.Invoke(() => tbkError.Visibility = Visibility.Visible);
                        tbkError.Dispatcher.Invoke(() => tbkError.Margin = new Thickness(30, 50, 30, 0));
                    }
                    break;
            }
        }

        /// <summary>
        /// Closes the dialog that shows success and failure message.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Only closes the dialog host. The text blocks keep their content and visibility until
            // the next notification.
            dlhMigration.IsOpen = false;
        }

        /// <summary>
        /// Loads the migration tab corresponding to the tabindex
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabMigration_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from the grids inside the tabs. Only events whose
            // source type is named TabControl are handled, and the rest are ignored.
            if (e.Source.GetType().Name != "TabControl")
            {
            }
            else if (tabContacts.IsSelected)
            {
                // The contacts tab disables the finance button, then reruns the contact styling,
                // the button rules and the CDDF scan.
                selectedTab = "contact";
                btnFinances.IsEnabled = false;
                SetContactsWorkFlowStatus();
                Enable_DisableContactButton();

                // btnCDDF is first set from IsContactCDDFPublished. SetCddfStatus_Contact then
                // overwrites it from the link whenever the mandate list has rows.
                if (_migrationService.IsContactCDDFPublished()) btnCDDF.IsEnabled = true;
                else btnCDDF.IsEnabled = false;

                SetCddfStatus_Contact();
            }
            else
            {
                selectedTab = "finance";
                // The finance tab disables the contacts button and reruns the finance styling and
                // button rules.
                btnContacts.IsEnabled = false;
                SetFinanceWorkflowEx();
                Enable_DisableFinanceButton();

                // The finance tab sets btnCDDF from the same IsContactCDDFPublished result, and
                // SetCddfStatus_Finance may then overwrite it.
                if (_migrationService.IsContactCDDFPublished()) btnCDDF.IsEnabled = true;
                else btnCDDF.IsEnabled = false;
                SetCddfStatus_Finance();
                // Rechecks the finance rows at the end, so only never-uploaded clubs stay checked
                // after the tab switch.
                CheckUncheckFinanceData();
            }
        }

        private void UserControl_LayoutUpdated(object sender, EventArgs e)
        {

        }

        private void chkContacts_Checked(object sender, RoutedEventArgs e)
        {
            // Every row checkbox change re-evaluates whether the contacts upload button may be
            // enabled.
            Enable_DisableContactButton(); // 06-01-19
        }

        private void chkFinances_Checked(object sender, RoutedEventArgs e)
        {
            // Every finance checkbox change re-evaluates the finance upload button.
            Enable_DisableFinanceButton(); // 06-01-19  
        }

        private void dtgContacts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes in the contacts grid re-evaluate the button. During an upload this
            // shows the invalid-action message instead.
            Enable_DisableContactButton();
        }

        private void dtgContacts_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A mouse press inside the contacts grid also re-evaluates the button before the click
            // is handled further.
            Enable_DisableContactButton();
        }

        private void dtgFinances_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Releasing the mouse inside the finance grid re-evaluates the finance upload button.
            Enable_DisableFinanceButton();
        }
    }
}
