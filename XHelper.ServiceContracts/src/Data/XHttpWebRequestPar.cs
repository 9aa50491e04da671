/*
 * Request description handed to IHttpWebRequest's Get, Post, Put, Delete and PostFormFile calls,
 * with XHttpWebResponse carrying the result. HttpMethod selects the verb. The constructor turns on
 * AllowAutoRedirect and Expect100Continue and creates an empty cookie collection. Timeout,
 * KeepAlive and ConnectionLimit are nullable, so an implementation can tell a value that was never
 * set from one that was chosen.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace XHelper.ServiceContracts.Data
{
    public enum HttpMethod
    {
        Get,

        Post,

        Put,

        Delete,

        /// <summary>
        /// These upper-case names are aliases that share the values of Get to Delete, so
        /// HttpMethod.GET == HttpMethod.Get. ToString on such a value may return either spelling.
        /// </summary>
        GET = Get,
        POST = Post,
        PUT = Put,
        DELETE = Delete
    }

    public class XHttpWebRequestPar
    {
        public XHttpWebRequestPar()
        {
            AllowAutoRedirect = true;
            Expect100Continue = true;
            // Cookies starts non-null, so callers can Add to it without a check. Headers gets no
            // default and stays null until a caller sets it.
            Cookies = new CookieCollection();
        }

        public HttpMethod Method { get; set; }

        /// <summary>
        ///   Remote URL.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// ProxyCredentials applies to the proxy and HttpCredentials to the remote server. Both are
        /// left null unless set.
        /// </summary>
        public string ProxyUrl { get; set; }

        public ICredentials ProxyCredentials { get; set; }
        public ICredentials HttpCredentials { get; set; }

        /// <summary>
        ///  Sets the length of time, in milliseconds, for before the request times out (default 120,000 Milliseconds).
        /// </summary>
        public int? Timeout { get; set; }

        public string UserAgent { get; set; }

        public string Accept { get; set; }

        public string AcceptLanguage { get; set; }

        public string ContentType { get; set; }

        public string Message { get; set; }

        public byte[] Certificate { get; set; }

        public string CertificatePassword { get; set; }

        /// <summary>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.net.httpwebrequest.requestencoding?view=netcore-2.2
        /// </summary>
        public Encoding RequestEncoding { get; set; }

        /// <summary>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.text.encoding?view=netcore-3.1
        /// </summary>
        public Encoding ResponseEncoding { get; set; }

        /// <summary>
        ///  https://docs.microsoft.com/en-us/dotnet/api/system.net.httpwebrequest.allowautoredirect?view=netcore-3.1
        /// </summary>
        public bool AllowAutoRedirect { get; set; }

        /// <summary>
        /// KeepAlive - https://docs.microsoft.com/en-us/dotnet/api/system.net.httpwebrequest.keepalive?view=netcore-3.1
        /// </summary>
        public bool? KeepAlive { get; set; }

        public string ProtocolVersion { get; set; }

        public static class ProtocolVersionHttp
        {
            /// <summary>
            /// This is the only named protocol version value. ProtocolVersion is a plain string, so
            /// any other text is left to the implementation to handle.
            /// </summary>
            public const string Version10 = "Version10";
        }

        /// <summary>
        ///  https://docs.microsoft.com/en-us/dotnet/framework/network-programming/connection-management-and-pooling
        ///  https://docs.microsoft.com/de-ch/dotnet/api/system.net.servicepointmanager.defaultconnectionlimit?view=netcore-2.1
        /// </summary>
        public int? ConnectionLimit { get; set; }

        /// <summary>
        ///  https://docs.microsoft.com/en-us/dotnet/api/system.net.httpwebrequest.expect100continue?view=netcore-3.1
        /// </summary>
        public bool Expect100Continue { get; set; }

        public Dictionary<string, string> Headers { get; set; }

        public byte[] MultipartFileContent { get; set; }
        /// <summary>
        /// MultipartFileContent holds raw bytes for a form upload. Cookies are sent along with the
        /// request.
        /// </summary>
        public CookieCollection Cookies { get; set; }

        public bool TrustServerExplicitely { get; set; }

        public string TlsVersion { get; set; }
    }
}
