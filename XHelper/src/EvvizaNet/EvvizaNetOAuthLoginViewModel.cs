/*
 * Drives an embedded WebBrowser through an OAuth login and returns the resulting cookies in
 * EvvizaResponse. On Loaded the flow optionally visits the init page, then the authentication
 * page, and WebBrowser_LoadCompleted advances LoginStep after each page load. Once the browser
 * reaches the login page on the Url host, that page is loaded once more, its WinINet cookies
 * (HttpOnly included) are copied into EvvizaResponse.Cookies, and the window closes.
 * CanceledByUser stays true unless that path finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using XHelper.Crypto;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;


namespace XHelper.EvvizaNet
{
    public class EvvizaNetOAuthLoginViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private ILogger _logger;

        public const string INIT_PATH = "/EVVIZA-NetBanking/init";
        public const string LOGIN_PATH = "/EVVIZA-NetBanking";
        /// <summary>
        /// Format arguments are the language and user id; for example "de" and "u1" give
        /// "/authentication/login?APPLICATION=EVVIZA-mobile&amp;LANGUAGE=de&amp;userid=u1", which
        /// is appended to the Url_OAuth host.
        /// </summary>
        public const string AUTHENTICATION_PATH = "/authentication/login?APPLICATION=EVVIZA-mobile&LANGUAGE={0}&userid={1}";
        #region P/Invoke

        /// <summary>
        /// Flag for InternetGetCookieEx so that cookies marked HttpOnly are returned as well.
        /// </summary>
        private const int InternetCookieHttponly = 0x2000;

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern bool InternetGetCookieEx(string url, string cookieName, StringBuilder cookieData,
            ref int size, Int32 dwFlags, IntPtr lpReserved);

        #endregion

        #region Properties
        public EvvizaNetOAuthLogin EvvizaWindow { get; set; }
        public EvvizaOAuthRequestPar EvvizaParameter { get; set; }
        public EvvizaOAuthResponse EvvizaResponse { get; set; }

        private LoginSteps LoginStep { get; set; }

        #endregion

        #region Construtors
        public EvvizaNetOAuthLoginViewModel(EvvizaOAuthRequestPar param, EvvizaOAuthResponse response, Window window, ILogger logger)
        {
            _logger = logger;

            _logger.Debug("EvvizaOAuthLogin: ViewModel loaded");

            // Throws InvalidCastException unless the window is a EvvizaNetOAuthLogin.
            EvvizaWindow = (EvvizaNetOAuthLogin)window;
            EvvizaParameter = param;
            EvvizaResponse = response;
            // Defaults to cancelled; only the successful end of the flow in
            // WebBrowser_LoadCompleted clears it.
            EvvizaResponse.CanceledByUser = true;

            EvvizaWindow.webBrowser.Visibility = Visibility.Hidden;

            EvvizaWindow.Loaded += EvvizaWindow_Loaded;
            EvvizaWindow.Closed += EvvizaWindow_Closed;
            EvvizaWindow.Closing += EvvizaWindow_Closing;
            EvvizaWindow.webBrowser.LoadCompleted += WebBrowser_LoadCompleted;
            EvvizaWindow.cancelCommand.Click += CancelCommand_Click;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true after starting navigation to the init page, leaving LoginStep at Init so
        /// the next page load calls LoginFirstStep; otherwise it returns false with LoginStep at
        /// Login, and the caller starts LoginFirstStep directly.
        /// </summary>
        private async Task<bool> LoginInit()
        {
            LoginStep = LoginSteps.Init;

            if (EvvizaParameter.OAuthInit)
            {
                await _logger.Debug(String.Format("EvvizaOAuthLogin: LoginStep '{0}'", LoginStep.ToString()));

                var url = String.Format("https://{0}{1}", EvvizaParameter.Url_OAuth, INIT_PATH);

                await _logger.Debug(String.Format("EvvizaOAuthLogin: Navigate '{0}'", url));

                EvvizaWindow.webBrowser.Navigate(url);

                return true;
            }

            LoginStep = LoginSteps.Login;

            return false;
        }


        private async Task LoginFirstStep()
        {
            // Init and authentication use the Url_OAuth host, while the login page that ends the
            // flow uses the Url host.
            var url = String.Format("https://{0}{1}", EvvizaParameter.Url_OAuth, String.Format(AUTHENTICATION_PATH, EvvizaParameter.AcceptLanguage, EvvizaParameter.UserId));

            await _logger.Debug(String.Format("EvvizaOAuthLogin: LoginStep '{0}'", LoginStep.ToString()));
            await _logger.Debug(String.Format("EvvizaOAuthLogin: Navigate '{0}'", url));


            EvvizaWindow.webBrowser.Navigate(url);

            LoginStep = LoginSteps.Login;
        }

        private async Task LoginCompleted()
        {
            // Set before navigating so that the load of this same page is handled by the Completed
            // branch, which reads the cookies.
            LoginStep = LoginSteps.Completed;

            await _logger.Debug(String.Format("EvvizaOAuthLogin: LoginStep '{0}'", LoginStep.ToString()));

            var url = String.Format("https://{0}{1}", EvvizaParameter.Url, LOGIN_PATH);

            await _logger.Debug(String.Format("EvvizaOAuthLogin: Navigate '{0}'", url));

            EvvizaWindow.webBrowser.Navigate(url);

        }

        #endregion

        #region Events

        private void CancelCommand_Click(object sender, RoutedEventArgs e)
        {
            EvvizaResponse.CanceledByUser = true;
            EvvizaWindow.Close();
        }

        /// <summary>
        /// Runs for every page load and acts on LoginStep: Init moves on to the authentication
        /// page; Login waits until the document URL is the login page on the Url host, staying put
        /// otherwise so the user can keep entering credentials; Completed copies the cookies and
        /// closes.
        /// </summary>
        private async void WebBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            if (LoginStep == LoginSteps.Init)
            {
                await LoginFirstStep();
                return;
            }

            EvvizaWindow.webBrowser.Visibility = Visibility.Visible;
            if (LoginStep == LoginSteps.Login)
            {

                var doc = (mshtml.IHTMLDocument2)EvvizaWindow.webBrowser.Document;

                // The comparison is an exact string match, so an extra query string or trailing
                // slash keeps the flow in the Login step.
                if (doc != null && doc.url == String.Format("https://{0}{1}", EvvizaParameter.Url, LOGIN_PATH))
                {
                    await LoginCompleted();
                    return;
                }
            }
            if (LoginStep == LoginSteps.Completed)
            {

                // Disabled so the user cannot cancel while the cookies are being copied.
                EvvizaWindow.cancelCommand.IsEnabled = false;

                var url = String.Format("https://{0}{1}", EvvizaParameter.Url, LOGIN_PATH);

                await _logger.Debug(String.Format("EvvizaOAuthLogin: GetCookies from '{0}'", url));

                var cookieCollection = GetAllCookies(GetUriCookieContainer(new Uri(url)));

                // A fresh collection replaces any earlier one; each cookie is recreated with path
                // "/" and its original domain, so other attributes such as expiry and HttpOnly are
                // dropped.
                EvvizaResponse.Cookies = new CookieCollection();
                foreach (var cookie in cookieCollection)
                {
                    // replacement path '//' so that it is accepted by HttpClient
                    var newCookie = new System.Net.Cookie(cookie.Name, cookie.Value, path: "/", domain: cookie.Domain);

                    EvvizaResponse.Cookies.Add(newCookie);
                }

                EvvizaResponse.LoggedIn = true;

                await _logger.Debug("EvvizaOAuthLogin: Login successfully finished");

                EvvizaResponse.CanceledByUser = false;
                EvvizaWindow.Close();
            }
        }
        private async void EvvizaWindow_Loaded(object sender, RoutedEventArgs e)
        {
            EvvizaWindow.webBrowser.Visibility = Visibility.Hidden;
            if (!await LoginInit())
            {
                await LoginFirstStep();
            }
        }

        private void EvvizaWindow_Closed(object sender, EventArgs e)
        {
        }

        private void EvvizaWindow_Closing(object sender, CancelEventArgs e)
        {

        }

        #endregion
        /// <summary>
        /// Reads the WinINet cookies for uri, first with a 131072-character buffer (8192 * 16). If
        /// that call fails, datasize holds the size WinINet reports and the call is repeated once
        /// with a buffer of that size. Returns null on a second failure, when datasize is negative,
        /// or when no cookie text comes back.
        /// </summary>
        public static CookieContainer GetUriCookieContainer(Uri uri)
        {
            CookieContainer cookies = null;
            var datasize = 8192 * 16;
            var cookieData = new StringBuilder(datasize);
            if (!InternetGetCookieEx(uri.ToString(), null, cookieData, ref datasize, InternetCookieHttponly, IntPtr.Zero))
            {
                if (datasize < 0)
                    return null;
                // Allocate stringbuilder large enough to hold the cookie
                cookieData = new StringBuilder(datasize);
                if (!InternetGetCookieEx(
                    uri.ToString(),
                    null, cookieData,
                    ref datasize,
                    InternetCookieHttponly,
                    IntPtr.Zero))
                    return null;
            }
            if (cookieData.Length > 0)
            {
                cookies = new CookieContainer();
                // WinINet returns the Cookie-header form "a=1; b=2", but SetCookies expects
                // comma-separated cookies, so the separators are rewritten to give "a=1, b=2".
                cookies.SetCookies(uri, cookieData.ToString().Replace(';', ','));
            }
            return cookies;
        }

        /// <summary>
        /// Enumerates every cookie in the container by reading its private fields through
        /// reflection. Because this is an iterator, nothing runs until enumeration starts, and a
        /// null container yields nothing.
        /// </summary>
        public static IEnumerable<Cookie> GetAllCookies(CookieContainer c)
        {
            if (c == null)
                yield break;

            // m_domainTable maps each domain to an object whose m_list SortedList maps paths to
            // CookieCollections; if GetField finds no such field it returns null, and the GetValue
            // call then throws NullReferenceException.
            var table = (Hashtable)c.GetType().GetField("m_domainTable", BindingFlags.NonPublic
                | BindingFlags.Instance).GetValue(c);

            foreach (DictionaryEntry domainEntry in table)
            {
                // Use reflection to get each cookie in the container since there's no "GetAllCookies" method
                var pathList = (SortedList)domainEntry.Value.GetType().GetField("m_list", BindingFlags.NonPublic
                    | BindingFlags.Instance).GetValue(domainEntry.Value);

                foreach (DictionaryEntry pathEntry in pathList)
                {
                    var cookies = (CookieCollection)pathEntry.Value;

                    foreach (Cookie cookie in cookies)
                    {
                        yield return cookie;
                    }
                }
            }
        }

        private void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private enum LoginSteps
        {
            Init,
            Login,
            Completed,
            Failed
        }
    }
}
