/*
 * Base for the REST commands. The caller fills in both cookies, the endpoint path and the logger.
 * BuildRequest then creates a handler holding those cookies, and a subclass's ExecuteCommand sends
 * the request on an HttpClient made from that handler.
 */
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using XHelper.ServiceContracts;

namespace XHelper.Avaloq.Commands
{
    public abstract class BaseCommand
    {
        public Cookie AuthenticationCookie;
        public Cookie XRSFCookie;
        public string COMMAND_URL;
        public ILogger Logger;

        public abstract Task<IAvaloqResult> ExecuteCommand(HttpClient client);

        /// <summary>
        /// Adds a client certificate to the handler from the single-argument overload, including
        /// any override of it in a subclass.
        /// </summary>
        public virtual WebRequestHandler BuildRequest (string baseUrl, X509Certificate2 certificate)
        {
            WebRequestHandler handler = this.BuildRequest(baseUrl);
            handler.ClientCertificates.Add(certificate);
            return handler;
        }

        /// <summary>
        /// AuthenticationCookie must be non-null, because CookieContainer.Add rejects null; the
        /// XSRF cookie is optional and skipped when missing.
        /// </summary>
        public virtual WebRequestHandler BuildRequest(string baseUrl)
        {
            WebRequestHandler handler = new WebRequestHandler();
            handler.CookieContainer = new CookieContainer();
            handler.CookieContainer.Add(AuthenticationCookie);
            if (XRSFCookie != null)
            {
                handler.CookieContainer.Add(XRSFCookie);
            }
            return handler;
        }

        /// <summary>
        /// HttpWebRequest variant for the given URL, carrying the same cookies as BuildRequest plus
        /// the certificate.
        /// </summary>
        public virtual HttpWebRequest BuildHttpRequest(string baseUrl, X509Certificate2 certificate)
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(baseUrl);
            request.CookieContainer = new CookieContainer();
            request.CookieContainer.Add(AuthenticationCookie);
            if (XRSFCookie != null)
            {
                request.CookieContainer.Add(XRSFCookie);
            }
            request.ClientCertificates.Add(certificate);
            return request;
        }
    }
}
