using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// CookieManager manages Cookies of a HttpWebRequest/Response
    /// </summary>
    public class CookieManager
    {
        /// <summary>
        /// Cookies dictionary (Cookie name, cookie
        /// </summary>
        private Dictionary<string, string> cookieDictonary;

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool InternetSetCookie(string lpszUrlName, string lpszCookieName, string lpszCookieData);

        public CookieManager()
        {
            cookieDictonary = new Dictionary<string, string>();
        }

        /// <summary>
        /// Get cookie value from cookie entry (MyKey=MyVal;expire=123)
        /// </summary>
        /// <param name="strCookieName">Cookie name</param>
        /// <param name="strCookieEntry">Cookie entry e.g. MyKey=MyVal;expire=123</param>
        /// <returns></returns>
        private string GetCookieValue(string strCookieName, string strCookieEntry)
        {
            string strTmp = strCookieEntry.Replace(strCookieName + "=", "");
            int nPos = strTmp.IndexOf(";");

            if (nPos >= 0)
            {
                strTmp = strTmp.Substring(0, nPos);
            }
            return strTmp;
        }

        /// <summary>
        /// Adds cookie values from repsonse headers.
        /// </summary>
        /// <param name="cookies">Cookie values from response headers</param>
        private void AddSetCookieHeader(Collection<string> cookies)
        {
            if ((cookies != null) && (cookies.Count > 0))
            {
                foreach (string strCookie in cookies)
                {
                    if (!string.IsNullOrEmpty(strCookie))
                  {
                        int n = strCookie.IndexOf("=");

                        if (n > 0)
                        {
                            string strCookieName = strCookie.Substring(0, n);

                            if (cookieDictonary.ContainsKey(strCookieName))
                            {
                                cookieDictonary[strCookieName] = strCookie; //update 
                            }
                            else
                            {
                                cookieDictonary.Add(strCookieName, strCookie); //create
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds cookie values from a "Set-Cookie-Header" response header.
        /// </summary>
        /// <param name="strSetCookieHeader">"Set-Cookie" response header string</param>
        public void AddSetCookieHeader(string strSetCookieHeader)
        {
            string strWorkCookie = strSetCookieHeader;
            Collection<string> cookies = new Collection<string>();
            string strTmp = string.Empty;

            if (!string.IsNullOrEmpty(strSetCookieHeader))
            {
                int nPos = strWorkCookie.IndexOf(",");
                int nLastPos = strWorkCookie.ToUpper().IndexOf("EXPIRES=");

                do
                {
            	    if (nPos > 0)
            	    {
                        strTmp = string.Empty;

                        if (nLastPos > 0 && nPos > nLastPos)
                        {
                            strTmp = strWorkCookie.Substring(nLastPos, nPos - nLastPos);
                        }

                        if (!string.IsNullOrEmpty(strTmp) && Regex.IsMatch(strTmp, @"^(EXPIRES=)[a-z]+$", RegexOptions.IgnoreCase)) //comma belongs to the expires date
                        {
                            nPos = strWorkCookie.IndexOf(",", nPos + 1); //search further
                        }
                        else
                        {
                            cookies.Add(strWorkCookie.Substring(0, nPos));
                            strWorkCookie = strWorkCookie.Substring(nPos + 1).TrimStart();
                            nPos = strWorkCookie.IndexOf(",");
                            nLastPos = strWorkCookie.ToUpper().IndexOf("EXPIRES=");
                        }
            	    }
                    else if (!string.IsNullOrEmpty(strWorkCookie))
                    {
                        cookies.Add(strWorkCookie);
                        strWorkCookie = string.Empty;
            	    }
                } while (!string.IsNullOrEmpty(strWorkCookie));

                AddSetCookieHeader(cookies);
            }
        }

        /// <summary>
        /// Gets Cookie header string for HTTP Cookie header
        /// </summary>
        /// <returns>Cookie header as string</returns>
        public string GetCookieHeader()
        {
            string strCookie = "";

            foreach (string key in cookieDictonary.Keys)
            {
                if (!string.IsNullOrEmpty(strCookie))
                {
                    strCookie = strCookie + " ";
                }

                string strCookieValue = GetCookieValue(key, cookieDictonary[key]);

                if (!string.IsNullOrEmpty(strCookieValue))
                   strCookie = strCookie + key + "=" + strCookieValue + ";";
            }

            return strCookie;
        }

        /// <summary>
        /// Retrieves CookieCollection with all cookies.
        /// </summary>
        /// <returns></returns>
        public CookieCollection GetCookies()
        {
            CookieCollection cookieCollection = new CookieCollection();

            foreach (string key in cookieDictonary.Keys)
            {
                string strCookieValue = GetCookieValue(key, cookieDictonary[key]);
                
                if (!string.IsNullOrEmpty(strCookieValue))
                {
                    Cookie cookie = new Cookie(key, strCookieValue);
                    cookieCollection.Add(cookie);
                }
            }

            return cookieCollection;
        }

        /// <summary>
        /// Removes cookies with a specified name
        /// </summary>
        /// <param name="strCookieName"></param>
        public void RemoveCookie(string strCookieName)
        {
            if (cookieDictonary.ContainsKey(strCookieName))
            {
                cookieDictonary.Remove(strCookieName);
            }
        }

        /// <summary>
        /// Stores current cookies for IE and external applications (only works if it is invoked locally)
        /// </summary>
        /// <param name="strGoOnlUrl">Logon Url</param>
        public void SetGoOnlCookies(string strGoOnlUrl)
        {
             foreach (string key in cookieDictonary.Keys)
             {
                 string strCookieValue = GetCookieValue(key, cookieDictonary[key]);

                 if (!string.IsNullOrEmpty(strCookieValue))
                 {
                     InternetSetCookie(strGoOnlUrl, key, strCookieValue);
                 }
             }
        }
    }
}
