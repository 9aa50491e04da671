/*
 * Sends HTTP requests and copies the status, body text, redirect URL and cookies of each reply
 * into an XHttpWebResponse. Most methods that take an XHttpWebRequestPar build their request
 * through initializeWebRequest, which copies the caller's settings and attaches this instance's
 * shared cookie container, so cookies persist across calls on the same object. Post and
 * PostWithCustomHttpCodes follow 301 and 302 replies themselves through RePost, which merges
 * stored and response cookies and posts again to the Location target. Web errors are mostly turned
 * into a response carrying the error body and status instead of being thrown. The string-based
 * Get/Post overloads, Delete(string) and the HttpClient-based methods do not use the shared cookie
 * container.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Net.Http;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using HttpMethod = XHelper.ServiceContracts.Data.HttpMethod;

namespace XHelper
{
    public class XHttpWebRequest : IHttpWebRequest
    {
        /// <summary>
        /// Shared by every request built in initializeWebRequest. SetCookieCollection and RePost
        /// replace it with a new container rather than editing it, so older cookies survive only
        /// when they are copied over.
        /// </summary>
        private CookieContainer _cookieContainer = new CookieContainer();
        private string _httpDump = String.Empty;

        private string _requestDump = String.Empty;

        private string _responseDump = String.Empty;

        /// <summary>
        /// Perform a POST to the given URL.
        /// </summary>
        /// <param name="request">All parameters for the necessary to recreate the request</param>
        /// <returns>XhttpWebResponse/Resonse Requested</returns>
        public async Task<XHttpWebResponse> Post(XHttpWebRequestPar request)
        {
            // The response object is filled in step by step; every exit below returns this same
            // instance, or the result of a redirected Post.
            var response = new XHttpWebResponse();

            // necessary for 'ssl negotiation' to succeed
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                              SecurityProtocolType.Tls11 |
                                                              SecurityProtocolType.Tls12;

            // do not modify this code.
            var httpWebRequest = initializeWebRequest(request);

            // If certificate trust ain't so perfect, this may be necessary (fingers crossed)
            if (request.TrustServerExplicitely)
            {
                httpWebRequest.ServerCertificateValidationCallback =
                    (sender, certificate, chain, sslPolicyErrors) => true;
            }

            ServicePoint sp = ServicePointManager.FindServicePoint(request.Url,null);

            try
            {
                // A body is written only for POST; for any other method the request goes out with
                // no content and Message is ignored.
                if (request.Method == HttpMethod.Post)
                {
                    // A non-empty Message takes precedence and is encoded with RequestEncoding;
                    // otherwise the raw MultipartFileContent bytes are sent. Example: Message
                    // "<a/>" in UTF-8 gives 4 bytes, so ContentLength becomes 4.
                    byte[] byteArrayData = !String.IsNullOrEmpty(request.Message) ? request.RequestEncoding.GetBytes(request.Message) : request.MultipartFileContent;

                    // With an empty Message and a null MultipartFileContent the length is 0, and
                    // the request stream is never opened.
                    httpWebRequest.ContentLength = byteArrayData?.Length ?? 0;

                    if (httpWebRequest.ContentLength != 0)
                    {
                        using (Stream stream = await httpWebRequest.GetRequestStreamAsync())
                        {
                            // write the xml content to the stream
                            stream.Write(byteArrayData, 0, byteArrayData.Length);
                        }
                    }
                }

                var requestTask = httpWebRequest.GetResponseAsync();
                // The using block disposes the response on every path, including after RePost has
                // already closed it to follow a redirect.
                using (HttpWebResponse wr = (HttpWebResponse)await requestTask)
                {
                    // Only 302 and 301 are followed here. Other redirect codes such as 303 or 307
                    // fall through to the non-200 check below and are thrown.
                    if (wr.StatusCode == HttpStatusCode.Found || wr.StatusCode == HttpStatusCode.MovedPermanently)
                    {
                        return await RePost(wr, request);
                    }
                    else
                    {
                        // Any status other than 200 is thrown and then caught below with no
                        // Response attached. For example, a 204 reply returns with the default
                        // StatusCode and XmlData holding "POST request to … failed, HttpStatus =
                        // NoContent".
                        if (wr.StatusCode != HttpStatusCode.OK)
                            throw new WebException(String.Format("POST request to {0} failed, HttpStatus = {1}",
                                request.Url, wr.StatusCode));

                        using (Stream resStream = wr.GetResponseStream())
                        {
                            // Only an exact ContentType of application/zip is kept as raw bytes in
                            // ByteContents; a value with a parameter, such as a charset suffix,
                            // goes through the text path instead.
                            if (wr.ContentType == "application/zip")
                            {
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    resStream.CopyTo(ms);
                                    response.ByteContents = ms.ToArray();
                                }
                            }
                            else
                            {
                                // The text is decoded with the caller's ResponseEncoding, not the
                                // charset the server declares.
                                using (StreamReader sr = new StreamReader(resStream, request.ResponseEncoding))
                                {
                                    response.XmlData = sr.ReadToEnd();
                                }
                            }

                            var responseDataUri = wr.ResponseUri.OriginalString;
                            response.RedirectUrl = responseDataUri.Substring(0, responseDataUri.Length - wr.ResponseUri.Query.Length);
                            response.StatusCode = wr.StatusCode;

                            response.HttpDump = _httpDump;
                            response.RequestDump = _requestDump;
                            response.ResponseDump = _responseDump;

                            // Only cookies from this reply are copied into the result; cookies
                            // already held in the shared container are not.
                            if (wr.Cookies.Count >0)
                            {
                                foreach (Cookie cookie in wr.Cookies)
                                {
                                    response.Cookies.Add(cookie);
                                }
                            }

                            return response;
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // For a timeout or a name-resolution failure Response is null, so StatusCode keeps
                // its default.
                var httpResponse = (HttpWebResponse) ex.Response;
                if (httpResponse != null)
                {
                    response.StatusCode = httpResponse.StatusCode;
                }

                // The server's error body is not read on this path, so XmlData ends up holding the
                // exception message.
                if (String.IsNullOrEmpty(response.XmlData))
                {
                    response.XmlData = ex.Message;
                }

                // XHelper 3.6.0: still not sure if this is good... 
                // but this way, on HTTP Statuscode 401 with Cookies, response.RedirectUrl will have the
                // correct "next URL", so login_handles will become possible...
                if (ex.Response != null && ex.Response.GetType() == typeof (HttpWebResponse) && ((HttpWebResponse) ex.Response).StatusCode == HttpStatusCode.Unauthorized && ((HttpWebResponse) ex.Response).Cookies.Count > 0)
                {
                    // This applies the same query-stripping rule as the success path, but to the
                    // URI of the 401 reply.
                    var responseDataUri = ((HttpWebResponse) ex.Response).ResponseUri.OriginalString;
                    response.RedirectUrl = responseDataUri.Substring(0, responseDataUri.Length - ((HttpWebResponse) ex.Response).ResponseUri.Query.Length);

                    response.HttpDump = _httpDump;
                    response.RequestDump = _requestDump;
                    response.ResponseDump = _responseDump;

                    foreach (Cookie cookie in ((HttpWebResponse) ex.Response).Cookies)
                    {
                        response.Cookies.Add(cookie);
                    }
                }

                // WebExceptions never leave Post; exceptions of any other type propagate to the
                // caller.
                return response;
            }

        }
        /// <summary>
        /// Set the CookieCollection (preferably IEnumerable from previous Resonse)
        /// </summary>
        /// <param name="cookies"></param>
        public bool SetCookieCollection(CookieCollection cookies)
        {
            try
            {
                // The container is replaced before any cookie is added. If a cookie fails
                // part-way, the method returns false and keeps only the cookies added before it. A
                // null collection throws inside the try, which yields false and an empty
                // container.
                this._cookieContainer = new CookieContainer();
                foreach (Cookie cookie in cookies)
                {
                    _cookieContainer.Add(cookie);
                }
                return true;
            }
            catch (Exception x)
            {
                return false;
            }
        }

        /// <summary>
        /// Get all cookies from the given cookiejar. Hacky. Works :)
        /// </summary>
        /// <param name="cookieJar"></param>
        /// <returns></returns>
        public CookieCollection GetAllCookies(CookieContainer cookieJar)
        {
            CookieCollection cookieCollection = new CookieCollection();

            // CookieContainer offers no way to list its cookies, so the private m_domainTable
            // field is read by reflection. The cast needs that field to exist on the runtime's
            // CookieContainer as a Hashtable.
            Hashtable table = (Hashtable)cookieJar.GetType().InvokeMember("m_domainTable",
                                       System.Reflection.BindingFlags.NonPublic |
                                       System.Reflection.BindingFlags.GetField |
                                       System.Reflection.BindingFlags.Instance,
                                       null,
                                       cookieJar,
                                       new object[] { });

            foreach (var tableKey in table.Keys)
            {
                String str_tableKey = (string)tableKey;

                // A leading dot is removed so the key can serve as a host name, for example
                // ".example.com" becomes "example.com".
                if (str_tableKey[0] == '.')
                {
                    str_tableKey = str_tableKey.Substring(1);
                }

                // Each domain entry holds a private m_list whose keys are the cookie paths stored
                // for that domain.
                SortedList list = (SortedList)table[tableKey].GetType().InvokeMember("m_list",
                                         System.Reflection.BindingFlags.NonPublic |
                                         System.Reflection.BindingFlags.GetField |
                                         System.Reflection.BindingFlags.Instance,
                                         null,
                                         table[tableKey],
                                         new object[] { });

                foreach (var listKey in list.Keys)
                {
                    String url = "https://" + str_tableKey + (string)listKey;
                    cookieCollection.Add(cookieJar.GetCookies(new Uri(url)));
                }
            }

            return cookieCollection;
        }

        public void Get(string URL, string vars, out string responseText)
        {
            start_get(URL, vars, out responseText);
        }
        
        /// <summary>
        /// A synchronous POST of buffer as text; start_post shows how the URL and body are built.
        /// </summary>
        public void Post(string protocol, string dns, int port, string pathValue,
                                  string buffer, out string responseText)
        {
            start_post(protocol, dns, port, pathValue, buffer, out responseText);
        }

        static private void start_get(string strPage, string strVars, out string responseText)
        {
            responseText = string.Empty;

            // Nothing here catches exceptions, so a network failure or an error status surfaces as
            // a WebException thrown from GetResponse.
            HttpWebRequest objReq = (HttpWebRequest)WebRequest.Create(string.Format("{0}{1}", strPage, strVars));
            objReq.Method = "GET";
            TextReader readStream = new StreamReader(((HttpWebResponse)(objReq.GetResponse())).GetResponseStream());
            responseText = readStream.ReadToEnd();
        }
        static private void start_post(string protocol, string dns, int port, string pathValue,
                                         string strBuffer, out string responseText)
        {
            responseText = string.Empty;

            // ASCII encoding turns each non-ASCII character into '?', so buffer must hold
            // ASCII-only text for the body to arrive unchanged.
            Byte[] buffer = Encoding.ASCII.GetBytes(strBuffer);
            UriBuilder uri = new UriBuilder(protocol, dns, port, pathValue);
            HttpWebRequest objReq = (HttpWebRequest)WebRequest.Create(uri.Uri);
            objReq.Method = "POST";
            // This callback lives on the static ServicePointManager, so it affects every
            // connection in the process that consults it, not just this request. It is added again
            // on every call.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
            objReq.ContentType = "text/xml; charset=UTF-8";
            objReq.ContentLength = buffer.Length;
            Stream PostData = objReq.GetRequestStream();
            PostData.Write(buffer, 0, buffer.Length);
            PostData.Close();

            TextReader readStream = new StreamReader(((HttpWebResponse)(objReq.GetResponse())).GetResponseStream());
            responseText = readStream.ReadToEnd();
        }



        /// <summary>
        /// Returns true when there are no SSL policy errors. The IgnoreSslErrors app setting is
        /// checked first and, when it parses as true, decides the result before the errors are
        /// looked at. A value that is not a boolean makes Convert.ToBoolean throw FormatException.
        /// </summary>
        private static bool ValidateRemoteCertificate(
          object sender,
          X509Certificate certificate,
          X509Chain chain,
          SslPolicyErrors policyErrors)
        {
            var ignoreDnsMisMatch = ConfigurationManager.AppSettings["IgnoreSslErrors"];

            if (ignoreDnsMisMatch != null && Convert.ToBoolean(ignoreDnsMisMatch))
            {
                return true;
            }
            else
            {
                if (policyErrors == SslPolicyErrors.None)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Perform a POST to the given URL, this call ignores the standard http return codes
        /// to assure that the custom Return code from the ASP sites are passed to the code
        /// </summary>
        /// <param name="request"></param>
        /// <param name="addSecurityProtocol"></param>
        public async Task<XHttpWebResponse> PostWithCustomHttpCodes(XHttpWebRequestPar request, bool addSecurityProtocol)
        {
            var response = new XHttpWebResponse();
            HttpWebRequest httpWebRequest;

            // When addSecurityProtocol is false, the process-wide protocol setting is left as it
            // is and the request's TrustServerExplicitely flag has no effect.
            if (addSecurityProtocol)
            {
                // necessary for 'ssl negotiation' to succeed
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                // do not modify this code.
                httpWebRequest = initializeWebRequest(request);

                // If certificate trust ain't so perfect, this may be necessary (fingers crossed)
                if (request.TrustServerExplicitely)
                {
                    httpWebRequest.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => true;
                }

                ServicePoint sp = ServicePointManager.FindServicePoint(request.Url, null);
            }
            else
            {
                httpWebRequest = initializeWebRequest(request);
            }

            if (request.Method == HttpMethod.Post)
            {
                // Unlike Post, only Message is sent, never MultipartFileContent, and a null
                // Message makes GetBytes throw. The body is written outside the try, so a failure
                // while sending propagates instead of becoming a response.
                var byteArrayData = request.RequestEncoding.GetBytes(request.Message);
                httpWebRequest.ContentLength = byteArrayData.Length;

                using (var stream = await httpWebRequest.GetRequestStreamAsync())
                {
                    // write the xml content to the stream
                    stream.Write(byteArrayData, 0, byteArrayData.Length);
                }
            }

            try
            {
                var webResponse = await httpWebRequest.GetResponseAsync();

                using (var httpWebResponse = (HttpWebResponse)webResponse)
                {
                    if (httpWebResponse.StatusCode == HttpStatusCode.Found || httpWebResponse.StatusCode == HttpStatusCode.MovedPermanently)
                    {
                        // Even when reached from here, a redirect continues through Post, so the
                        // stricter handling of non-200 replies in Post applies to the follow-up.
                        return await RePost(httpWebResponse, request);

                    }
                    else
                    {
                        // Every other status that GetResponseAsync returns without throwing is
                        // copied as it is, including 2xx codes other than 200.
                        webResponseToXwebResponse(response, httpWebResponse);
                    }
                }
            }
            catch (WebException ex)
            {
                // Error statuses arrive here with the server's body. A failure with no response
                // attached leaves the response empty and is not rethrown.
                extractExceptionDataToResponse(ex, response);
            }

            return response;
        }


        /// <summary>
        /// Uploads the contents using an HTTP-PUT
        /// </summary>
        /// <param name="myRequest"></param>
        public async Task<XHttpWebResponse> Put(XHttpWebRequestPar myRequest)
        {
           // create the datastring to put
            var buffer = System.Text.Encoding.UTF8.GetBytes(myRequest.Message);

            // The verb comes from myRequest.Method, so the caller must set it to the PUT value;
            // this method does not force it. The body is always UTF-8, whatever RequestEncoding
            // says. The request stream is opened synchronously before the try, so failures while
            // sending throw instead of being captured.
            HttpWebRequest httpWebRequest = initializeWebRequest(myRequest);

            Stream PostData = httpWebRequest.GetRequestStream();
            PostData.Write(buffer, 0, buffer.Length);
            PostData.Close();

            var response_ = new XHttpWebResponse();
            try
            {
                var httpWebResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync();
                webResponseToXwebResponse(response_, httpWebResponse);

            }
            catch (WebException ex)
            {
                extractExceptionDataToResponse(ex, response_);
            }
            return response_;

        }

        /// <summary>
        /// Sends an Http Get, will set Response.XMLData to the resonse.
        /// </summary>
        /// <param name="url">URL of site to get</param>
        /// <param name="vars">query appended to the url</param>
        /// <returns>XhttpWebResponse</returns>
        public async Task<XHttpWebResponse> Get(string url, string vars)
        {
            // A new HttpClient is used per call, with none of this instance's cookies or request
            // settings. HttpClient does not throw on error statuses, so a 404 comes back with
            // StatusCode 404 and the body in XmlData. Network failures raise HttpRequestException,
            // which is not a WebException, so they propagate to the caller.
            XHttpWebResponse response_ = new XHttpWebResponse();
            
            try
            {
                var client = new System.Net.Http.HttpClient();
                var responseMessage_ =
                    await client.GetAsync(string.Format("{0}{1}", url, vars));

                using (var content_ = responseMessage_.Content)
                {
                    response_.XmlData = await content_.ReadAsStringAsync();
                    response_.StatusCode = responseMessage_.StatusCode;
                }
            }

            catch (WebException ex)
            {
                extractExceptionDataToResponse(ex, response_);
            }
            return response_;

        }

        /// <summary>
        /// Builds the request without sending it. The method name is the enum name upper-cased,
        /// e.g. HttpMethod.Post becomes "POST".
        /// </summary>
        protected HttpWebRequest initializeWebRequest(XHttpWebRequestPar myRequest)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(myRequest.Url);
            httpWebRequest.Method = myRequest.Method.ToString().ToUpper();
            httpWebRequest.MediaType = "HTTP/1.1";
            httpWebRequest.ContentType = myRequest.ContentType;
            httpWebRequest.UserAgent = myRequest.UserAgent;


            // Work around default of only 2 parallel connections
            if (myRequest.KeepAlive.HasValue)
            {
                httpWebRequest.KeepAlive = myRequest.KeepAlive.Value;
            }
            // Only the exact string "Version10" switches to HTTP/1.0; any other value, including
            // null, keeps the default.
            if (myRequest.ProtocolVersion == "Version10")
            {
                httpWebRequest.ProtocolVersion = HttpVersion.Version10;
            }
            if (myRequest.ConnectionLimit.HasValue)
            {
                // The ConnectionLimit is set on the ServicePoint shared by every request to this
                // host, not only this one.
                httpWebRequest.ServicePoint.ConnectionLimit = myRequest.ConnectionLimit.Value;
            }
            if (!String.IsNullOrEmpty(myRequest.Accept))
            {
                httpWebRequest.Accept = myRequest.Accept;
            }
            

            // Caching is turned off and gzip or deflate bodies are decompressed automatically, so
            // readers always see the plain body.
            httpWebRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            httpWebRequest.AllowAutoRedirect = myRequest.AllowAutoRedirect;
            // Expect100Continue is also a ServicePoint setting, shared by all requests to the same
            // host.
            httpWebRequest.ServicePoint.Expect100Continue= myRequest.Expect100Continue;

            // Handle case where we only want to accept Accept-Language: de
            if (!String.IsNullOrEmpty(myRequest.AcceptLanguage))
            {
                httpWebRequest.Headers.Add("Accept-Language", myRequest.AcceptLanguage);
            }


            // optionally add additional headers 
            if (myRequest.Headers != null)
            {
                foreach (var item in myRequest.Headers)
                {
                    // Headers.Add throws ArgumentException for headers that HttpWebRequest
                    // controls through properties, such as Content-Type or User-Agent, so extra
                    // headers must use other names.
                    httpWebRequest.Headers.Add(item.Key, item.Value);
                }
            }


            // Proxy and HTTP credentials are mutually exclusive: when ProxyUrl is set,
            // HttpCredentials is never applied.
            if (!String.IsNullOrEmpty(myRequest.ProxyUrl))
            {
                httpWebRequest.Proxy = new WebProxy(myRequest.ProxyUrl);
                httpWebRequest.Proxy.Credentials = myRequest.ProxyCredentials;
            }
            else if (myRequest.HttpCredentials != null)
            {
                httpWebRequest.Credentials = myRequest.HttpCredentials;
            }

            if (myRequest.Timeout.HasValue)
            {
                // Timeout is given in milliseconds; without it the HttpWebRequest default applies.
                httpWebRequest.Timeout = myRequest.Timeout.Value;
            }

            // Every request shares the instance container, so cookies received on one call are
            // sent on the next call to the same domain.
            httpWebRequest.CookieContainer = this._cookieContainer;

            // Certificate holds raw certificate bytes, opened with CertificatePassword; a null or
            // empty array adds no client certificate.
            if (myRequest.Certificate != null && myRequest.Certificate.Length > 0)
                httpWebRequest.ClientCertificates.Add(new X509Certificate(myRequest.Certificate, myRequest.CertificatePassword));

            return httpWebRequest;
        }

        /// <summary>
        /// Perform a HTTP Method POST according to given parameters. Used when response status is 302 (Found) or 301 (Moved permanently)
        /// </summary>
        /// <param name="httpWebResponse"></param>
        protected async Task<XHttpWebResponse> RePost(HttpWebResponse httpWebResponse, XHttpWebRequestPar request)
        {
            // set new target url
            request.Url = new Uri(httpWebResponse.ResponseUri, httpWebResponse.GetResponseHeader("Location")).AbsoluteUri;

            // build the new cookie container from _cookieContainer and the prior response. this one will be injected into the new webrequest
            CookieContainer newCookieContainer_ = new CookieContainer();
            foreach (Cookie item in GetAllCookies(_cookieContainer))
            {
                var cookie = new Cookie(item.Name, item.Value, item.Path, item.Domain);
                newCookieContainer_.Add(cookie);
            }
            // Response cookies are added after the stored ones, so a cookie with the same name,
            // path and domain replaces the stored value.
            foreach (Cookie item in httpWebResponse.Cookies)
            {
                var cookie = new Cookie(item.Name, item.Value, item.Path, item.Domain);
                newCookieContainer_.Add(cookie);
            }

            // Swapping the field means every later request from this instance uses the merged set.
            _cookieContainer = newCookieContainer_;

            // close the previous response and make the new request to the responder
            httpWebResponse.Close();
            // The caller's request object now holds the new Url. The same method and body are sent
            // again, so a 302 after a POST repeats the POST, and each further 301 or 302 recurses
            // through Post once more.
            return await Post(request);
        }

        protected void extractExceptionDataToResponse(WebException webEx, XHttpWebResponse response)
        {
            // Returns without changing anything when no response is attached, e.g. for timeouts or
            // name-resolution failures.
            if (webEx.Response == null)
                return;

            using (Stream resStream = webEx.Response.GetResponseStream())
            {
                // The body is decoded with StreamReader's default UTF-8 and byte-order-mark
                // detection, not the request's ResponseEncoding.
                using (StreamReader sr = new StreamReader(resStream))
                {
                    response.XmlData = sr.ReadToEnd();
                    response.StatusCode = ((HttpWebResponse)webEx.Response).StatusCode;
                }
            }
        }

        /// <summary>
        /// Copies the body text, the query-stripped final URL, the status and the cookies.
        /// Disposing the response stream here also releases the response.
        /// </summary>
        protected void webResponseToXwebResponse(XHttpWebResponse xResponse, HttpWebResponse webResponse)
        {
            using (Stream resStream = webResponse.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(resStream))
                {
                    xResponse.XmlData = sr.ReadToEnd();
                    var responseDataUri = webResponse.ResponseUri.OriginalString;
                    xResponse.RedirectUrl = responseDataUri.Substring(0, responseDataUri.Length - webResponse.ResponseUri.Query.Length);
                    xResponse.StatusCode = webResponse.StatusCode;
                }
            }
            // Cookies is replaced by the reply's own collection object rather than filled in,
            // unlike Post, which adds each cookie to the existing collection.
            xResponse.Cookies = webResponse.Cookies;
        }

        public async Task<XHttpWebResponse> Delete(string url)
        {
           // The request is built with WebRequest.Create directly, so none of
           // initializeWebRequest's settings and no shared cookies apply. On success only the body
           // is copied, and StatusCode keeps its default.
           XHttpWebResponse xResponse_ = new XHttpWebResponse();
            try
            {
                WebRequest deleteReq = WebRequest.Create(url);
                deleteReq.Method = "DELETE";

                //Respuesta del delete
                using (var resp = await deleteReq.GetResponseAsync())
                {
                    using (Stream resStream = resp.GetResponseStream())
                    {
                        using (StreamReader sr = new StreamReader(resStream))
                        {
                            xResponse_.XmlData = sr.ReadToEnd();

                        }
                    }

                }


            }
            catch(WebException ex)
            {
                extractExceptionDataToResponse(ex, xResponse_);
            }

            return xResponse_;


        }

        public async Task<XHttpWebResponse> Delete(XHttpWebRequestPar myRequest)
        {
            // The verb comes from myRequest.Method, so the caller must set it to the DELETE value;
            // no body is written.
            HttpWebRequest httpWebRequest = initializeWebRequest(myRequest);
            var response_ = new XHttpWebResponse();
            // Respuesta del delete
           
            try
            {
                var httpWebResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync();
                webResponseToXwebResponse(response_, httpWebResponse);
            }

            catch (WebException ex)
            {
                extractExceptionDataToResponse(ex, response_);

            }
            return response_;

        }

        /// <summary>
        /// Perform a GET to the given URL, this call ignores the standard http return codes
        /// to assure that the custom Return code from the ASP sites are passed to the code
        /// </summary>
        /// <param name="request"></param>
        public async Task<XHttpWebResponse> Get(XHttpWebRequestPar request)
        {
            // necessary for 'ssl negotiation' to succeed
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; ;

            // This overwrites the caller's Method, so the request object stays set to GET after
            // the call.
            request.Method = HttpMethod.Get;
            HttpWebRequest httpWebRequest = initializeWebRequest(request);

            XHttpWebResponse response_ = new XHttpWebResponse();
            try
            {
                var httpWebResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync();
                webResponseToXwebResponse(response_, httpWebResponse);
            }

            catch (WebException ex)
            {
                if (ex.Response == null)
                {
                    // Failures with no HTTP response, such as connection or timeout errors, are
                    // rethrown here, unlike in the other methods; HTTP error statuses still become
                    // a response.
                    throw;
                }
                extractExceptionDataToResponse(ex, response_);

            }
            return response_;
        }

        /// <summary>
        /// Perform a HTTP Method POST according to given parameters.
        /// </summary>
        /// <param name="myRequest"></param>
        /// <param name="fileName"></param>
        public async Task<XHttpWebResponse> PostFormFile(XHttpWebRequestPar myRequest, string fileName)
        {
            // Uses HttpClient seeded only with the request's Cookies; the shared container, proxy,
            // timeout and certificate settings are not applied.
            var myHttpClient = initializeHttpClient(myRequest);
            var httpRequestMessage = new HttpRequestMessage(System.Net.Http.HttpMethod.Post, myRequest.Url);

            myHttpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            myHttpClient.DefaultRequestHeaders.AcceptLanguage.Add(new System.Net.Http.Headers.StringWithQualityHeaderValue("de"));

            // Headers must not be null here, whereas initializeWebRequest checks for null first.
            foreach(var h in myRequest.Headers)
            {
                myHttpClient.DefaultRequestHeaders.Add(h.Key, h.Value);
            }

            var formContent_ = new MultipartFormDataContent();


            // MultipartFileContent must not be null, because ByteArrayContent throws
            // ArgumentNullException on null.
            var filecontent_ = new ByteArrayContent(myRequest.MultipartFileContent);

            filecontent_.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("text/xml");
            // The part gets a fixed file name and the quoted field name, e.g. fileName "doc"
            // yields name="doc" with filename="text.xml".
            filecontent_.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data")
            {
                FileName = "\"text.xml\"",
                Name = "\""+ fileName+ "\""
            };
            formContent_.Add(filecontent_,fileName);

            httpRequestMessage.Method = System.Net.Http.HttpMethod.Post;
            httpRequestMessage.Content = formContent_;
            

            // The message built above serves only to carry the content into PostAsync. Non-success
            // statuses are returned, not thrown.
            var result =
              await myHttpClient.PostAsync(myRequest.Url, httpRequestMessage.Content);

            return await httpResponseToXHttpWebResponse(result);
        }
        /// <summary>
        /// A fresh cookie container is filled from myRequest.Cookies, so Cookies must not be null.
        /// Passing true makes the client dispose the handler along with itself.
        /// </summary>
        protected HttpClient initializeHttpClient(XHttpWebRequestPar myRequest)
        {
            var httpClientHandler = new WebRequestHandler();
            httpClientHandler.CookieContainer = new CookieContainer();
            if (myRequest.Cookies.Count > 0)
            {
                foreach (Cookie cookie in myRequest.Cookies)
                {
                    httpClientHandler.CookieContainer.Add(cookie);
                }
            }
            return new HttpClient(httpClientHandler,true);
        }
        /// <summary>
        /// Only the status and body text are copied; RedirectUrl and cookies stay unset.
        /// </summary>
        protected async Task<XHttpWebResponse> httpResponseToXHttpWebResponse(HttpResponseMessage result)
        { 
            var response_ = new XHttpWebResponse();
            response_.StatusCode = result.StatusCode;

            response_.XmlData = await result.Content.ReadAsStringAsync();

            return response_;
        }

    }
}
