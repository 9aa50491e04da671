/*
 * Result of an IHttpWebRequest call: status code, body text, raw bytes, redirect target, request
 * and response dumps, and cookies.
 */
using System.Net;

namespace XHelper.ServiceContracts.Data
{
    public class XHttpWebResponse
    {
        public XHttpWebResponse()
        {
            // Cookies starts empty rather than null, so readers can enumerate it directly.
            Cookies = new CookieCollection();
        }

        public string XmlData { get; set; }
        public string RedirectUrl { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string HttpDump { get; set; }
        public string RequestDump { get; set; }
        public string ResponseDump { get; set; }
        public CookieCollection Cookies { get; set; }
        public byte[] ByteContents { get; set; }
    }
}
