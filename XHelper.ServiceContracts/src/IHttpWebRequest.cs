/*
 * HTTP client contract. The async Get, Post, Put, Delete and PostFormFile calls take an
 * XHttpWebRequestPar and return an XHttpWebResponse. Two synchronous overloads return the body
 * through an out string instead.
 */
using System.Net;
using System.Threading.Tasks;
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    public interface IHttpWebRequest
    {
        Task<XHttpWebResponse> Post(XHttpWebRequestPar request);

        Task<XHttpWebResponse> PostWithCustomHttpCodes(XHttpWebRequestPar request, bool addSecurityProtocol = false);

        void Get(string URL, string vars, out string responseText);

        Task<XHttpWebResponse> Get(string url, string vars);

        Task<XHttpWebResponse> Get(XHttpWebRequestPar request);

        /// <summary>
        /// Sets a cookie collection on the client and reports the outcome as a bool.
        /// </summary>
        bool SetCookieCollection(CookieCollection cookies);

        /// <summary>
        /// Builds the target from protocol, DNS name, port and path instead of a full URL.
        /// </summary>
        void Post(
            string protocol,
            string dns,
            int port,
            string pathValue,
            string buffer,
            out string responseText);

        Task<XHttpWebResponse> Put(XHttpWebRequestPar request);

        Task<XHttpWebResponse> Delete(string url);

        Task<XHttpWebResponse> Delete(XHttpWebRequestPar request);

        Task<XHttpWebResponse> PostFormFile(XHttpWebRequestPar request, string fileName);
    }
}
