/*
 * Fills an about-and-help window with the app version, build date, operating system, .NET version,
 * install folder, a shortened client ID and the last server contact time. All of these are
 * gathered once in the constructor from assembly metadata, the registry, WMI, app settings and the
 * injected about-and-help service. The constructor resolves its services from the Ninject kernel
 * before InitializeComponent and then fills named text blocks. Everything shares one try block, so
 * the first lookup that fails stops every later field and is only logged. On load the window sets
 * its minimum size from the primary screen and centres itself, while link and button handlers open
 * the browser or mail client and one click copies the full client ID.
 */
using Applications.Services.AboutAndHelp.Contract;
using ClientApp.NinjectModules;
using DataAccess.SQLite.Status.Contract;
using Ninject;
using NLog;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace ClientApp.View
{
    /// <summary>
    /// Interaction logic for AboutAndHelp.xaml
    /// </summary>
    public partial class AboutAndHelp : Window
    {
        /// <summary>
        /// Logger object to log the information
        /// </summary>
        private static Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Resolved from the Ninject kernel in the constructor; it supplies the client ID and the
        /// last contact time shown below.
        /// </summary>
        public IAboutAndHelpService _aboutAndHelpService;
        readonly IStatusDetailRepository _statusDetailRepository;

        /// <summary>
        /// Holds the full client ID: the text block shows a shortened copy, but the clipboard
        /// handler copies this whole value.
        /// </summary>
        string cliID = string.Empty;
        public AboutAndHelp()
        {
            _aboutAndHelpService = NinjectBootstrapper.GetConfiguredKernel().Get<IAboutAndHelpService>();
            _statusDetailRepository = NinjectBootstrapper.GetConfiguredKernel().Get<IStatusDetailRepository>();
            InitializeComponent();
            this.Loaded += AboutWindow_Loaded;

            try
            {
                string buildDate = ConfigurationManager.AppSettings["AppBuildDate"];

                if (!string.IsNullOrEmpty(buildDate))
                    buildDate = " (" + buildDate + ")";

                tbkVersion.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + buildDate;

                string OSName = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName", "").ToString();//Get from Registry

                string OSVer = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ReleaseId", "").ToString();

                ManagementObjectSearcher osInfo = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                // ManagementObject :Represents an instance of a Microsoft Windows Management Instrumentation (WMI) class.
                // ManagementObjectSearch inhered IEnumerable<Every Instance of Mangement Object
                string osName = null;
                // Reads the Caption of each WMI operating system instance; when several come back
                // the last one wins, and this caption replaces the registry product name read
                // above.
                foreach (ManagementObject os in osInfo.Get())
                {
                    osName = os["Caption"].ToString();
                }
                OSName = osName;
                tbkOS.Text = OSName + " " + OSVer;

                //Get .NET version
                Microsoft.Win32.RegistryKey installed_versions = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full");   //Full -> Original Folder

                // Uses the Version value under the v4 Full setup key with a ".NET " prefix; when
                // that key is absent it falls back to Environment.Version, the runtime version,
                // without the prefix.
                string _NETVersion = installed_versions != null ? ".NET " + installed_versions.GetValue("Version").ToString() : Environment.Version.ToString();

                string[] cmdArgs = Environment.GetCommandLineArgs();

                // The first command-line argument is the executable path, so its parent is the
                // install folder; GetExecutingDirectory is used only when the array is empty.
                if (cmdArgs.Length != 0)
                    tbkClientPath.Text = Directory.GetParent(cmdArgs[0]).ToString();
                else
                    tbkClientPath.Text = GetExecutingDirectory().FullName;

                tbkNET.Text = _NETVersion;


                string id = string.Empty;
            
                cliID = _aboutAndHelpService.GetClientID();

                // Example: a 50-character ID shows its first 40 characters plus five dots, 45 in
                // all; an ID of 40 or fewer characters is shown whole, and a null or empty ID
                // leaves the text block empty.
                if (!string.IsNullOrEmpty(cliID))
                {
                    // Show first 40 char of the Client ID , when it is too long
                    if (cliID.Length > 40)
                    {
                        id = cliID.Substring(0, 40);
                        id += ".....";
                    }
                    else
                    {
                        id = cliID;
                    }
                   
                }
              
                tbkClientId.Text = id;

                string date = _aboutAndHelpService.GetLastAccessedData();


                // DateTime.Parse throws on null or unreadable text; the outer catch then logs the
                // error and the server suffix in the title below is never set.
                DateTime dt = DateTime.Parse(date);

                date = dt.ToString("dd.MM.yyyy HH:mm:ss"); // 03.03.2020 20:20:23

                tbkLastContact.Text = date;

                // Adding Server Name - Not for Live URL
                if(File.Exists(Settings.EnvironMentVariables.APPPath + "//FG_Debug//_url.txt"))
                {
                    try
                    {
                        // A _url.txt file in the FG_Debug folder under the app path overrides the
                        // configured server address; only its first line is read, and any read
                        // error leaves the title unchanged.
                        var readfiletext = new System.IO.StreamReader(Settings.EnvironMentVariables.APPPath + @"//FG_Debug//_url.txt");
                        string url = readfiletext.ReadLine();
                        // The title gets the address in parentheses only when it differs from the
                        // fixed live server address.
                        if(url != "https://server.example")
                            Title= ClientApp.LanguageResource.LanguageResource.AboutAndHelp + $" ({url})";
                        readfiletext.Close();
                    }
                    catch
                    {
                        //Do Nothing
                    }
                }
                else
                {
                    // Without the debug file, the server address comes from the app setting and
                    // the same title rule applies.
                    string url = ConfigurationManager.AppSettings["LanreLorIntermediateServer:DomainUrl"];
                    if (url != "https://server.example")
                        Title = ClientApp.LanguageResource.LanguageResource.AboutAndHelp + $" ({url})";
                }
            }
            catch (Exception ex)
            {
                // Any failure above ends the whole detail fill, and fields not yet set stay as
                // they were.
                log.Error(ex, "About & Help: Client App Details");
            }
        }

        /// <summary>
        /// Sizing the window
        /// </summary>

        private void AboutWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Get Height and Width of Screen
            var screenHeight = (int)SystemParameters.PrimaryScreenHeight;
            int MinimumHeight, MinimumWidth;
            var screenWidth = (int)SystemParameters.PrimaryScreenWidth;

            // The minimum size is 70% of the primary screen height and 50% of its width, in
            // integer arithmetic: a 1920 by 1080 screen gives MinHeight 756 and MinWidth 960.
            MinimumHeight = screenHeight * 70 / 100;
            int width = screenWidth * 50 / 100;
            MinWidth = width;
            MinHeight = MinimumHeight;

            var screenWidth1 = System.Windows.SystemParameters.PrimaryScreenWidth;
            var screenHeight1 = System.Windows.SystemParameters.PrimaryScreenHeight;
            var windowWidth = this.Width;
            var windowHeight = this.Height;
            // Centres the window on the primary screen using its current Width and Height.
            this.Left = screenWidth1 / 2 - windowWidth / 2;
            this.Top = screenHeight1 / 2 - windowHeight / 2;
        }

        /// <summary>
        /// Get current template directory
        /// This works in Testing also, as the exe will always be compiled in bin folder of testing project
        /// </summary>
        /// <returns>current template directory</returns>
        public static DirectoryInfo GetExecutingDirectory()
        {
            // This one point to bin folder
            var location = new Uri(System.Reflection.Assembly.GetEntryAssembly().GetName().CodeBase);
            // CodeBase is a file URI and AbsolutePath keeps its escaping, so a folder with spaces
            // comes back with %20 in the path.
            return new FileInfo(location.AbsolutePath).Directory;
        }

        private void Contact_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                Process.Start("https://" + e.Uri.ToString());
            }
            catch (Exception ex)
            {
                log.Error(ex, "About & Help: Contact Website Navigation");
            }
        }

        private void Email_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Email_Request(e.Uri.ToString());
        }

        private void btnSalesRequest_Click(object sender, RoutedEventArgs e)
        {
            // The sales and support buttons both mail the address shown in their text blocks
            // through the same helper.
            Email_Request(tbkSalesEmail.Text.ToString());
        }

        private void btnSupportRequest_Click(object sender, RoutedEventArgs e)
        {
            Email_Request(tbkSupportEmail.Text.ToString());
        }

        private void Email_Request(string email)
        {
            try
            {
                // The mailto: prefix makes the shell open the default mail client with this
                // recipient; errors are logged, not shown.
                Process.Start("mailto:" + email);
            }
            catch (Exception ex)
            {
                log.Error(ex, "About & Help: Contact Email Navigation");
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copies the full, untruncated client ID; nothing is written to the clipboard when it is
        /// empty.
        /// </summary>
        private void tbkLastContact1_Click(object sender, RoutedEventArgs e)
        {
            //Copy to ClipBoard
            string currentClipBoard = cliID;
            if (!string.IsNullOrEmpty(currentClipBoard))
                Clipboard.SetDataObject(currentClipBoard);
        }
    }

}
