/*
 * Finds, verifies, launches and waits for an external executable, and supplies the HTTP settings
 * for requests routed through it. StartAndWaitUntilReady runs the steps in order: FindExe tries a
 * direct lookup, then falls back to a modal wait dialog. Next come a certificate check on the
 * found file and StartExe, then either WaitUntilSentinelReady or a start dialog that also brings
 * the program's window forward. Each step runs only if every earlier step succeeded. One
 * SentinelWaitDlg is created lazily and shared by both waiting steps, and the static helpers
 * rewrite request URIs and set HTTP options, some of them for the whole process.
 */
#region Using Directives

using System; 
using System.Diagnostics;
using System.Net;
using System.Net.Configuration;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Windows.Forms; 

using ZalroRix.Shared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL;
using ZalroRix.Shared.SDK; 

#endregion

namespace ZalroRix.Shared.FinancialBusinessFunctions.MelbetraSentinel
{
    public class SentinelHandling
    {
        /// <summary>
        /// Set only by the public constructor and stays null with the internal one. GetTitle
        /// returns it as the wait dialog title, and it is also passed to the start and password
        /// dialogs.
        /// </summary>
        private string bankName = null;
        /// <summary>
        /// Set only by the internal constructor; it stays -1 when the public constructor is used.
        /// </summary>
        private int bankId = -1; 
        /// <summary>
        /// Display wording inserted into every log title and dialog; GetContractName returns it.
        /// </summary>
        private string wordingSentinel = null;
        /// <summary>
        /// Created on first use by either waiting step and then reused, so both steps show the same
        /// dialog instance.
        /// </summary>
        private SentinelWaitDlg sentinelWaitDlg = null;
        private IntPtr parentWindow = IntPtr.Zero;
        /// <summary>
        /// Owner for the modal dialogs; null when the handle does not belong to a Windows Forms
        /// control of this process, and the dialogs are then shown without an explicit owner.
        /// </summary>
        private IWin32Window win32ParentWindow = null;

        internal static string LoginType = "MelbetraSentinel";

        /// <summary>
        /// Before anything else, turns on lenient HTTP header parsing for the whole process. The
        /// wording comes from bank-specific settings chosen by bankConnectionType and bankId.
        /// </summary>
        internal SentinelHandling(int bankConnectionType, int bankId, IntPtr parentWindow)
        {
            SetUseUnsafeHeaderParsing(true);

            this.bankId = bankId;
            this.wordingSentinel = BankWording.GetSpecificWording("SellazaSentinel", bankConnectionType, bankId);
            this.parentWindow = parentWindow;
            this.win32ParentWindow = null;

            try
            {
                // Control.FromHandle yields null for a handle that no control of this process
                // owns, and the catch keeps a failing lookup from aborting construction.
                this.win32ParentWindow = Control.FromHandle(parentWindow);
            }
            catch (Exception)
            {
                this.win32ParentWindow = null;
            }
        }

        /// <summary>
        /// Uses a fixed wording and leaves both bankId and the header-parsing setting untouched.
        /// </summary>
        public SentinelHandling(string bankName, IntPtr parentWindow)
        {
            this.bankName = bankName;
            this.wordingSentinel = "SELLAZA.Sentinel";
            this.parentWindow = parentWindow;
            this.win32ParentWindow = null;

            try
            {
                this.win32ParentWindow = Control.FromHandle(parentWindow);
            }
            catch (Exception)
            {
                this.win32ParentWindow = null;
            }
        }

        /// <summary>
        /// Returns true only when every step succeeded. With waitUntilReady true the call blocks in
        /// WaitUntilSentinelReady. With false it shows a modal start dialog after launching, then
        /// brings the program's login window forward instead of waiting.
        /// </summary>
        public bool StartAndWaitUntilReady(bool waitUntilReady)
        {
            bool isOK = true;
            string fileName = null;
            string commandLineParameter = null;

            {
                fileName = SentinelExe;
                commandLineParameter = SentinelModeGoOnline;
            }

            string exePathFilename = null;
            string workingDirectory = null;

            if (isOK)
            {
                isOK = FindExe(fileName, ref exePathFilename, ref workingDirectory);

                // Both values are needed later: the path for the certificate check and the launch,
                // and the folder as the process working directory.
                if (string.IsNullOrEmpty(exePathFilename))
                {
                    isOK = false;
                }

                if (string.IsNullOrEmpty(workingDirectory))
                {
                    isOK = false;
                }
            }

            if (isOK)
            {
                string msgTitle = string.Format(SentinelResource.VerifySentinel, this.wordingSentinel);
                string msgText = string.Format("ExeFile = \"{0}\"", exePathFilename);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Text, msgTitle, msgText);

                string errorTitle = null;
                string errorText = null;

                // The found file must carry a certificate matching
                // SentinelCertificate_SubjectName. If it does not, nothing is started and the
                // error title and text filled in by the check are logged.
                isOK = X509Certificate2Util.VerifyExeCertificate(exePathFilename, wordingSentinel, SentinelCertificate_SubjectName, ref errorTitle, ref errorText, null, null);

                if (isOK)
                {
                    msgTitle = string.Format(SentinelResource.VerifySentinelOk, this.wordingSentinel);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Text, msgTitle, (string)null);
                }
                else
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Error, errorTitle, errorText);
                }
            }

            if (isOK)
            {
                isOK = StartExe(workingDirectory, exePathFilename, commandLineParameter);

                // The start dialog is modal, so the window lookup in ShowSentinelWindow only runs
                // after the user closes it.
                if (false == waitUntilReady)
                {
                    SentinelStartDlg sentinelStartDlg = new SentinelStartDlg(this.bankName, wordingSentinel);
                    sentinelStartDlg.ShowDialog();
                }
            }

            if (isOK)
            {
                if (waitUntilReady)
                {
                    isOK = WaitUntilSentinelReady();
                }
                else
                {
                    ShowSentinelWindow();
                }
            }

            return isOK;
        }

        private void ShowSentinelWindow()
        {
            // Tries four fixed window titles in order and stops at the first one found; if none
            // exists, nothing else happens. On a found window, ShowWindow is called twice with two
            // different command values, in that order.
            int hWnd = User32.FindWindow(null, "Login");

            if (0 == hWnd)
            {
                hWnd = User32.FindWindow(null, "Login (not top window)");
            }

            if (0 == hWnd)
            {
                hWnd = User32.FindWindow(null, "Offline-Tool Zugriff");
            }

            if (0 == hWnd)
            {
                hWnd = User32.FindWindow(null, "Offline-Tool Zugriff (not top window)");
            }

            if (0 != hWnd)
            {
                IntPtr nativeWindow = new IntPtr(hWnd);
                User32.ShowWindow(nativeWindow, 6);
                User32.ShowWindow(nativeWindow, 9);
            }
        }

        /// <summary>
        /// proxyUserName is always ProxyUserName. proxyPassword stays null and the result is false
        /// when the dialog is cancelled or returns an empty password. showError is passed through
        /// to the dialog.
        /// </summary>
        internal bool GetProxyAccess(bool showError, out string proxyUserName, out string proxyPassword)
        {
            proxyUserName = SentinelHandling.ProxyUserName;
            proxyPassword = null;
            bool isOK = false;

            SentinelPasswordDlg sentinelPasswordDlg = new SentinelPasswordDlg(this.bankName, wordingSentinel, showError);

            if (sentinelPasswordDlg.ShowDialog(win32ParentWindow) == DialogResult.OK)
            {
                if (false == string.IsNullOrEmpty(sentinelPasswordDlg.Password))
                {
                    proxyPassword = sentinelPasswordDlg.Password;
                    isOK = true;
                }
            }

            return isOK;
        }

        internal static Uri GetRequestUri(Uri uri)
        {
            Uri uriNew = new Uri(UrlPrefix + HttpUtility.UrlEncode(uri.OriginalString, Encoding.Default));

            return uriNew;
        }

        internal static void SetHttpSettings(ref HttpWebRequest httpWebRequest)
        {
            httpWebRequest.ProtocolVersion = HttpVersion.Version11;
            // The ServicePointManager settings apply to every later connection in the process, not
            // only to this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.DefaultConnectionLimit = 2000;
            ServicePointManager.Expect100Continue = false;
            httpWebRequest.ServicePoint.Expect100Continue = false;
            // 20 × 1000 × 60 = 1,200,000 ms, so both the request timeout and the read/write
            // timeout are 20 minutes.
            httpWebRequest.Timeout = 20 * 1000 * 60;
            httpWebRequest.ReadWriteTimeout = 20 * 1000 * 60;
            httpWebRequest.KeepAlive = true;
        }

        internal string GetContractName()
        {
            return this.wordingSentinel;
        }

        private const string ProxyUserName = "offlinetool";
        private const string UrlPrefix = "https://localhost/?";
        private const string DialogObject_LabelId = "ProxyPassword";

        /// <summary>
        /// Expected certificate subject passed to the verification in StartAndWaitUntilReady.
        /// </summary>
        private const string SentinelCertificate_SubjectName = "EISST Limited";
        private const string SentinelExe = "Sentinel.exe";
        /// <summary>
        /// Passed unchanged as the process arguments when StartExe launches the file.
        /// </summary>
        private const string SentinelModeGoOnline = " -browser";

        /// <summary>
        /// Resets both ref outputs first. The result is true only when one of the two lookups
        /// succeeds and both outputs are non-empty, and the modal wait dialog appears only when the
        /// direct lookup fails.
        /// </summary>
        private bool FindExe(string exeFilename, ref string exePathFilename, ref string workingDirectory)
        {
            exePathFilename = null;
            workingDirectory = null;
            bool isOK = false;

            string msgTitle = string.Format(SentinelResource.SearchSentinel, wordingSentinel);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Text, msgTitle, (string)null);

            if (SentinelWaitDlg.FindExe(exeFilename, ref exePathFilename, ref workingDirectory))
            {
                isOK = true;
            }
            else if (WaitUntilSentinelConnected(exeFilename, ref exePathFilename, ref workingDirectory))
            {
                isOK = true;
            }

            if (isOK)
            {
                isOK = false == string.IsNullOrEmpty(exePathFilename) && false == string.IsNullOrEmpty(workingDirectory);

                if (isOK)
                {
                    msgTitle = string.Format(SentinelResource.FoundSentinel, wordingSentinel);
                    string msgText = string.Format("ExeFile = \"{0}\"", exePathFilename);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Text, msgTitle, msgText); 
                }
            }

            return isOK;
        }

        /// <summary>
        /// Puts the shared dialog into its connect-waiting mode for exeFilename before showing it.
        /// Only DialogResult.OK fills the two paths; any other result leaves them unchanged and
        /// returns false.
        /// </summary>
        private bool WaitUntilSentinelConnected(string exeFilename, ref string exePathFilename, ref string workingDirectory)
        {
            bool isOK = false;

            string msgTitle = string.Format(SentinelResource.ConnectSentinel, wordingSentinel);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Text, msgTitle, (string)null);

            if (null == sentinelWaitDlg)
            {
                sentinelWaitDlg = new SentinelWaitDlg(
                    GetTitle(),
                    parentWindow); 
            }

            sentinelWaitDlg.SetEvent_WaitUntilSentinelConnected(msgTitle, exeFilename);

            if (sentinelWaitDlg.ShowDialog(win32ParentWindow) == DialogResult.OK)
            {
                sentinelWaitDlg.GetSentinelExe(out exePathFilename, out workingDirectory);
                isOK = true;
            }

            return isOK;
        }

        private string GetTitle()
        {
            return bankName; 
        }

        /// <summary>
        /// With UseShellExecute the file is started through the shell, with workingDirectory as its
        /// current folder. The result is false when Process.Start returns false or throws;
        /// exceptions are logged, not rethrown.
        /// </summary>
        private bool StartExe(string workingDirectory, string exePathFilename, string commandLineParameter)
        {
            string msgTitle = string.Format(SentinelResource.StartSentinel, wordingSentinel);
            string msgText = string.Format("Command = \"{0} {1}\"", exePathFilename, commandLineParameter);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Text, msgTitle, msgText);

            bool isOK = false;

            try
            {
                Process process = new Process();
                
                ProcessStartInfo info = new ProcessStartInfo();
                info.WorkingDirectory = workingDirectory; 
                info.FileName = exePathFilename;
                info.Arguments = commandLineParameter;
                info.UseShellExecute = true;
                process.StartInfo = info;

                isOK = process.Start();
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Error, win32Exception);
            }
            catch (Exception exception)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Error, exception);
            }

            return isOK;
        }

        private bool WaitUntilSentinelReady()
        {
            // Checks readiness once without any UI, and shows the shared wait dialog only when
            // that check fails. A ready message is logged whichever way readiness was reached.
            bool isOK = SentinelWaitDlg.CheckSentinelReady();

            if (isOK == false)
            {
                string msgTitle = string.Format(SentinelResource.WaitUntilReady, wordingSentinel);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Text, msgTitle, (string)null);

                if (null == sentinelWaitDlg)
                {
                    sentinelWaitDlg = new SentinelWaitDlg(
                        GetTitle(),
                        parentWindow);
                }

                sentinelWaitDlg.SetEvent_WaitUntilSentinelReady(msgTitle);

                if (sentinelWaitDlg.ShowDialog(win32ParentWindow) == DialogResult.OK)
                {
                    isOK = true;
                }
            }

            if (isOK)
            {
                string msgTitle = string.Format(SentinelResource.SentinelReady, wordingSentinel);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Text, msgTitle, (string)null);
            }

            return isOK;
        }

        /// <summary>
        /// Returns true once the private field on the framework's internal settings instance is
        /// set, which changes HttpWebRequest header parsing for the running process. Returns false
        /// when any reflection lookup yields null.
        /// </summary>
        static bool SetUseUnsafeHeaderParsing(bool useUnsafeHeaderParsing)
        {
            // Get the assembly that contains the internal class
            Assembly assembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));

            if (null != assembly)
            {
                // Use the assembly in order to get the internal type for the internal class
                Type settingsSectionType = assembly.GetType("System.Net.Configuration.SettingsSectionInternal");

                if (null != settingsSectionType)
                {
                    // Use the internal static property to get an instance of the internal settings class
                    // If the static instance isn't created allready the property will create it for us.
                    object anInstance = settingsSectionType.InvokeMember("Section",
                      BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });

                    if (null != anInstance)
                    {
                        // Locate the private bool field that tells the framework is unsafe header parsing should be allowed or not
                        FieldInfo fieldInfo = settingsSectionType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);

                        if (null != fieldInfo)
                        {
                            fieldInfo.SetValue(anInstance, useUnsafeHeaderParsing);

                            // Also writes the setting into the configuration of the running
                            // executable and of a second named executable. Any failure here is
                            // logged and does not change the result.
                            try
                            {
                                System.Configuration.Configuration aConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                                SettingsSection section = (SettingsSection)aConfig.GetSection("system.net/settings");
                                section.HttpWebRequest.UseUnsafeHeaderParsing = true;
                                aConfig.Save(); 

                                System.Configuration.Configuration aConfig1 = System.Configuration.ConfigurationManager.OpenExeConfiguration("PaymentStudio.exe");
                                NetSectionGroup sctGrp = (NetSectionGroup)aConfig1.GetSectionGroup("system.net");
                                sctGrp.Settings.HttpWebRequest.UseUnsafeHeaderParsing = true;
                                aConfig1.Save(System.Configuration.ConfigurationSaveMode.Modified);
                            }
                            catch (Exception exception)
                            {
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Level2, LogManager.LogType.Error, exception);
                            }

                            HttpWebRequestElement httpWebRequestElement = new HttpWebRequestElement();
                            httpWebRequestElement.UseUnsafeHeaderParsing = true;

                            return true;
                        }
                    }
                }
            }

            // Something went wrong
            return false;
        }
    }
}
