using System.Net;

namespace XHelper.ServiceContracts.Data
{
    /// <summary>
    /// Result of a EVVIZA OAuth login; Cookies carry the session for later requests.
    /// </summary>
    public class EvvizaOAuthResponse
    {
        public bool LoggedIn { get; set; }

        public bool CanceledByUser { get; set; }

        public CookieCollection Cookies { get; set; }
    }
}
