/*
 * Decides whether a newer client build exists, downloads and unpacks it, and then hands over to a
 * separate updater program that finishes the update. The constructor fetches the server versions
 * through the version control service. It then reads the language, log, debug, documents-folder
 * and repair settings, either from command-line arguments or, on a plain start, from the cached
 * application state, and derives the temp folder from the documents path. Pressing update runs
 * UpdateClientApp, which rebuilds the temp folder, downloads the zip when the server app version
 * is higher, optionally writes an update-status JSON, and starts the elevated updater with all
 * those values as arguments. Two small converters turn bound values into booleans for the XAML.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Applications.DTO.Version;
using Applications.Services.VersionControl.Contract;
using ClientApp.NinjectModules;
using Infrastructure.Cache.Contract;
using Ninject;
using NLog;
using System.Net;

namespace ClientApp.View
{
    /// <summary>
    /// Returns true for zero and for positive integers; a bound value that is not a boxed int
    /// throws InvalidCastException. Only one-way binding is supported.
    /// </summary>
    public class IsGreaterThanZero : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)value >= 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Returns true when the bound string equals the localized never-status text; a null value
    /// gives false.
    /// </summary>
    public class IsNeverUpload : System.Windows.Data.IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((String)value == LanguageResource.LanguageResource.NeverStatus);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Interaction logic for UpdateDialog.xaml
    /// </summary>
    public partial class UpdateDialog : Window
    {
        /// <summary>
        /// To log the exceptions
        /// </summary>
        private static Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Element 0 is the executable path; more than one element means the app was restarted with
        /// settings to carry over.
        /// </summary>
        public string[] cmdArgs = Environment.GetCommandLineArgs();

        // Application Version Details
        public ServerVersionDTO versionDetails;
        private string appVersion = "api/V" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); // Get and Pass to Server, to enable the Force Update.
        public string tempAppFolder = string.Empty;
        private string logPath;
        public string localAppFolder;
        public string clientAppFolder;
        public string clientAppZip;
        public string clientApp;

        // App Update Version
        public Version localAppVersion;
        /// <summary>
        /// Filled from the server reply in the constructor; they stay null when the reply is null,
        /// and UpdateClientApp then fails at its first version comparison.
        /// </summary>
        public Version serverAppVersion;
        public Version serverApiVersion;
        public Version serverDbVersion;
        public Version updaterVersion;

        // App Language id
        private string language = string.Empty;

        // Include App Logs or not
        private string errorLog = "errorlog=true";
        /// <summary>
        /// These defaults are passed on to the updater unless a command-line argument with the same
        /// key replaces them, in which case the whole key=value text is kept.
        /// </summary>
        private string debug="debug=true";

        // Get documents folder path
        private string documentsPath = $"Documentspath={System.Configuration.ConfigurationManager.AppSettings["DBpath"]}";

        /// <summary>
        /// Set from a checkupdates= argument; the text "true" makes UpdateClientApp write the
        /// update-status file, and the value is also passed on to the updater.
        /// </summary>
        private string repairreqd = "false";
        public UpdateDialog()
        {
            InitializeComponent();

            // Blocks the constructor until the server reply arrives; a failed request yields null.
            versionDetails = GetVersionAndUpdate().Result;
            if (versionDetails != null)
            {
                localAppVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                serverAppVersion = new Version(versionDetails.app_version);
                serverApiVersion = new Version(versionDetails.api_version);
                serverDbVersion = new Version(versionDetails.db_version);
                updaterVersion = new Version(versionDetails.updater_version);
            }

            if (cmdArgs.Length > 1)
            {
                //  >= ClientApp.exe uilang=de errorlog=false | false

                // ccommand line arguments are used to check
                // when Updater App is restarted
                foreach (string argument in cmdArgs)
                {
                    // Matching is case-insensitive and by substring, so each argument is tested
                    // against every key and the full argument text is stored.
                    if (argument.ToLower().Contains("uilang="))
                    {
                        language = argument; // Used to maintain the same language
                        if (language == "it")
                        {
                            language = "de";
                        }
                    }

                    if (argument.ToLower().Contains("errorlog="))
                        errorLog = argument; // Used to maintain the same log setting

                    if (argument.ToLower().Contains("debug="))
                        debug = argument; // Used to maintain the same log setting


                    if (argument.ToLower().Contains("documentspath="))
                        documentsPath = argument; // Used to maintain the same Document path

                    if (argument.ToLower().Contains("checkupdates="))
                    {
                        // Takes the text after the first '=', so checkupdates=true sets the flag
                        // to "true".
                        string[] pathArray = argument.Split('=');
                        repairreqd = pathArray[1];
                    }
                }
            }
            else
            {
                // By Default first time we need to update the App
                // We are using cache to get the language and log preferences
                // By uninstalling and installation, these information can be
                // retried from cache as those are stored using sqllite
                try
                {
                    // On a plain start the language comes from the cached application state; an
                    // empty value or any exception falls back to uilang=de.
                    var appstate = NinjectBootstrapper.kernel.Get<IApplicationState>();
                    language =  $"uilang={appstate.GetValue<string>("language")}";
                    if (String.IsNullOrWhiteSpace(language) || language.Trim() == "uilang=") language = "uilang=de";
                }
                catch
                {
                    language = "uilang=de";
                }
            }

            // Updater Temp Folder Name is also created in server with ?Version of the App
            string docsPath = documentsPath;
            string tempPath = string.Empty;
            if (docsPath.Contains("="))
            {
                // Example: Documentspath=C:\Docs gives C:\Docs\ClientApp_NewVersion\, and a value
                // without '=' is used as the folder directly. Only the part between the first and
                // second '=' is kept.
                string[] pathArray = docsPath.Split('=');
                tempPath = pathArray[1];
            }
            else
            {
                tempPath = docsPath;
            }
            tempAppFolder = $"{tempPath}\\ClientApp_NewVersion\\";

        }

        /// <summary>The button exi t_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole process with exit code 0 rather than only closing the dialog.
            Environment.Exit(0);
        }

        private async void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
             // Invoking at background priority shows the updating text and the progress bar before
             // the update work starts.
             tbkUpdateMessage.Dispatcher.Invoke(() => tbkUpdateMessage.Text = LanguageResource.LanguageResource.Updating, System.Windows.Threading.DispatcherPriority.Background);
             splUpdate.Dispatcher.Invoke(() => splUpdate.Visibility = Visibility.Hidden, System.Windows.Threading.DispatcherPriority.Background);
             progressBarUpdating.Dispatcher.Invoke(() => progressBarUpdating.Visibility = Visibility.Visible, System.Windows.Threading.DispatcherPriority.Background);

            await UpdateClientApp().ConfigureAwait(false);
        }

        /// <summary>
        /// Updating Client App 
        /// </summary>

        private async Task UpdateClientApp()
        {
            try
            {
                // check whether temp folder already exists. if yes then delete
                // Create and Download latest version into temp folder
                logPath = tempAppFolder + "Log.txt";
                
                // Removes the old log and then the whole temp folder with any earlier download, so
                // each run starts from an empty folder.
                if (File.Exists(logPath))
                    File.Delete(logPath);

                // If directory already exists delete
                if (Directory.Exists(tempAppFolder))
                    Directory.Delete(tempAppFolder, true);

                Directory.CreateDirectory(tempAppFolder);

                using (StreamWriter sw = File.CreateText(logPath))
                {
                    sw.WriteLine($"{DateTime.Now.ToString()}: Temp folder created...");
                }

                // Uses the same rule as the about window: the parent of the executable path, or
                // the entry assembly folder when there are no arguments.
                if (cmdArgs.Length != 0)
                    localAppFolder = Directory.GetParent(cmdArgs[0]).ToString();
                else
                    localAppFolder = GetExecutingDirectory().FullName;


                // If server version is greater than the local version download the new zip
                if (serverAppVersion.CompareTo(localAppVersion) == 1)
                {
                    clientApp = versionDetails.app_location + "\\" + versionDetails.app_version + ".zip";
                    clientAppZip = tempAppFolder + serverAppVersion.ToString() + ".zip";
                    clientAppFolder = tempAppFolder + serverAppVersion.ToString();
                
                    // When the HEAD check fails, nothing is downloaded or extracted.
                    if (CheckFileExist(clientApp))
                    {
                        WebClient client = new WebClient();
                        client.DownloadFile(clientApp, clientAppZip);

                        // Extracts into the temp folder itself; the updater path below looks
                        // inside a subfolder named after the server version.
                        System.IO.Compression.ZipFile.ExtractToDirectory(clientAppZip, tempAppFolder);
                    }

                    using (StreamWriter sw = new StreamWriter(logPath, true))
                    {
                        sw.WriteLine($"{DateTime.Now.ToString()}: New version zip file downloaded...");
                    }

                    // wait for some time to check the zip is downloaded completely
                    System.Threading.Thread.Sleep(2000);

                }

                //Code to Check the server version has a forced DB Update
                if(repairreqd == "true")
                {
                    // Writes FGUpdateInfo.json under the app path, marking the update as in
                    // progress with the server database version.
                    UpdateStatus updateStatus = new UpdateStatus();
                    updateStatus.info = "INPROGRESS";
                    updateStatus.last_updatedat = DateTime.Now.ToString();
                    updateStatus.latest_db_version = versionDetails.db_version;
                    updateStatus.status = "OKAY";
                    WriteUpdateLog(Settings.EnvironMentVariables.APPPath, updateStatus);
                }


                string localAppFolder2pass = Uri.UnescapeDataString(GetExecutingDirectory().FullName + "\\");


                // When Updating, Start UpdateApp
                // Pass Local App and Server App Version

                localAppFolder2pass=localAppFolder.Replace(" ", "__^^__");

                // To Start Client app after Updation pass Local Folder Name
                string arguments = $"{serverAppVersion.ToString()} {serverApiVersion.ToString()} {serverDbVersion.ToString()} {errorLog} {debug} {language} \"{documentsPath.TrimEnd('\\')}\" {repairreqd} {updaterVersion.ToString()} {localAppFolder2pass}";

                // The arguments go in this order: server app, API and DB versions; the errorlog,
                // debug and uilang settings; the quoted documents setting with trailing
                // backslashes trimmed; the repair flag; the updater version; and finally the local
                // folder with spaces replaced by __^^__, so it stays one space-separated argument.
                var processInfo = new System.Diagnostics.ProcessStartInfo();
                string tempNewExe = updaterVersion.ToString().Replace(".", "_");
                processInfo.FileName = $"{tempAppFolder}{serverAppVersion.ToString()}\\UpdateApp_{tempNewExe}.exe";
                processInfo.WorkingDirectory = $"{tempAppFolder}\\\\{serverAppVersion.ToString()}";
                processInfo.Arguments = arguments;
                // runas asks Windows for elevation, which shows a consent prompt; declining it
                // throws, and the catch below handles that.
                processInfo.Verb = "runas";
                processInfo.ErrorDialog = true;
                processInfo.CreateNoWindow = true;

                // The updater is not waited on, so this app keeps running while the updater works.
                var proc = System.Diagnostics.Process.Start(processInfo);

                using (StreamWriter sw = new StreamWriter(logPath, true))
                {
                    sw.WriteLine($"{DateTime.Now.ToString()}: UpdateApp started...");
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a null version reply or refused elevation, is shown,
                // logged and ends the process.
                MessageBox.Show($" Cannot Update Client App - Exception ->{ex.Message}");
                log.Error(ex, "Updating ClientApp New Version ex - " + ex.Message);
                Environment.Exit(0);
            }
        }


        /// <summary>
        /// WriteUpdateLog
        /// </summary>

        static private void WriteUpdateLog(string FilePath, UpdateStatus updateStatus)
        {

            try
            {
                string json  = Newtonsoft.Json.JsonConvert.SerializeObject(updateStatus);
                //Create Files
                string dirPathv = FilePath;
                // The file is deleted first, so opening it in append mode still leaves only this
                // one JSON line.
                string versionfile = dirPathv + @"\FGUpdateInfo.json";

                if (File.Exists(versionfile))
                {
                    File.Delete(versionfile);
                }


                StreamWriter sWriter = new StreamWriter(versionfile, true);
                sWriter.WriteLine(json);
                sWriter.Close();


            }
            catch (Exception ex)
            {
                // Errors are only shown, and the caller goes on to launch the updater.
                MessageBox.Show(("Error while Updating - " + ex.Message));
            }
        }


        /// <summary>
        /// Get Version form Server 
        /// </summary>

        private async Task<ServerVersionDTO> GetVersionAndUpdate()
        {
            try
            {
                var versionState = NinjectBootstrapper.kernel.Get<IVersionControlService>();

                // The request carries fixed version values rather than the local ones; the local
                // build reaches the service only through the appVersion route text.
                VersionDetailsDTO versionDetailsDTO = new VersionDetailsDTO();
                // Fetching Version from Server  not the Local Version
                // send dummy data to API to get version details
                versionDetailsDTO.api_version = "1.0";
                versionDetailsDTO.app_version="1.0.0.0";
                versionDetailsDTO.db_version="1.0";

                // The service call finishes before the task is returned; any exception is logged
                // and yields null.
                return versionState.GetVersionData(versionDetailsDTO,appVersion);
            }
            catch (Exception ex)
            {
                log.Error(ex, "Get Version Details From Server");
                return null;
            }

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
            // Works the same as the about window helper: AbsolutePath keeps URI escaping, which is
            // why the caller unescapes the path.
            return new FileInfo(location.AbsolutePath).Directory;
        }


        /// <summary>
        ///  check whether the actual file is present or not
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private bool CheckFileExist(string url)
        {
            var fileExists = false;
            HttpWebResponse response = null;
            var request = (HttpWebRequest)WebRequest.Create(url);
            // A HEAD request fetches only headers, so existence is checked without downloading the
            // zip.
            request.Method = "HEAD";

            try
            {
                response = (HttpWebResponse)request.GetResponse();
                fileExists = true;
            }
            catch (WebException)
            {
                // Any WebException, such as a 404 or an unreachable host, counts as missing; other
                // exceptions reach the caller's catch.
                fileExists = false;
            }
            finally
            {
                // The response is closed in every case so that the connection is released.
                if (response != null)
                    response.Close();
            }
            return fileExists;
        }


    }
}
