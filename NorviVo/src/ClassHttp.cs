/*
 * Sends HTTP GET and POST requests and returns the response body as a string. Get and Post are
 * thin instance wrappers over static helpers. Post hands start_post a retry counter of zero.
 * start_post builds the target URI, takes optional proxy settings from appSettings through
 * GetConfigProxyParameter, writes the body and reads the reply. When writing fails with a
 * WebException whose message contains "TLS", it calls itself again after a one-second pause.
 * Certificate checks go through ValidateRemoteCertificate, and start_post logs to
 * ClassLogger.WriteLog when a log name is given, otherwise to ClassLogger.DebugLog.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Configuration;
using System.IO;


namespace NorviVo
{
    /// <summary>
    /// Http Client
    /// </summary>
    internal class ClassHttp
    {
        /// <summary>
        /// Http Get
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="vars"></param>
        /// <param name="responseText"></param>
        public void Get(
            string URL,
            string vars,
            out string responseText
            )
        {
            start_get(URL, vars, out responseText);
        }//Get()

        /// <summary>
        /// Http POST
        /// </summary>
        /// <param name="protocol">Protocol to be used. Either http:// or https://</param>
        /// <param name="dns">Destination DNS</param>
        /// <param name="port">Destination port</param>
        /// <param name="pathValue">URI</param>
        /// <param name="buffer">String to be posted</param>
        /// <param name="responseText">Response</param>
        /// <param name="timeoutMilliSecs">Http timeout</param>
        public void Post(
            string protocol,
            string dns,
            int port,
            string pathValue,
            string buffer,
            out string responseText,
            int timeoutMilliSecs,
            string zvdfLog
            )
        {
            // The 0 is the starting retry counter that start_post raises on each TLS retry;
            // retries stop once it reaches 10.
            start_post(
                protocol,
                dns,
                port,
                pathValue,
                buffer,
                out responseText,
                timeoutMilliSecs,
                0,
                zvdfLog
            );
        }//Post()


        private static void start_get(
                    string strPage,
                    string strVars,
                    out string responseText
                )
        {
            System.Net.HttpWebRequest m_objRequest;
            System.Net.HttpWebResponse m_objResponse;
            System.IO.StreamReader sr;

            // The out parameter must be assigned on every path, so it starts empty and is only
            // replaced once the whole body has been read.
            responseText = string.Empty;

            m_objRequest = (HttpWebRequest)WebRequest
                            .Create(string.Format("{0}{1}", strPage, strVars));
            m_objRequest.Method = "GET";
            // The nested usings dispose the reader first and then the response, which releases the
            // connection even when reading throws.
            using (m_objResponse = (HttpWebResponse)m_objRequest.GetResponse())
            using (sr = new System.IO.StreamReader(m_objResponse.GetResponseStream()))
            {
                // The text is copied into a new string with the same characters that ReadToEnd
                // returned.
                responseText = new string(
                                    sr.ReadToEnd().ToCharArray()
                                );
            }
        }

        /// <summary>
        /// Make WebRequest
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="method"></param>
        /// <param name="proxy"></param>
        /// <returns></returns>
        static string MakeRequest(string uri, string method, WebProxy proxy)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.AllowAutoRedirect = true;
            request.Method = method;

            // The handler is added to the process-wide ServicePointManager callback, so it applies
            // to every later HTTPS connection in the process, not just this request.
            ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateRemoteCertificate);

            // With a null proxy the request keeps its default proxy setting.
            if (proxy != null)
            {
                request.Proxy = proxy;
            }

            HttpWebResponse response = null;

            // The return value is computed inside the try, and the finally still closes the
            // response afterwards, also when GetResponse or reading throws.
            try
            {
                response = (HttpWebResponse)request.GetResponse();

                using (var responseStream = response.GetResponseStream())
                {
                    using (var reader = new StreamReader(responseStream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        private static void start_post(
                        string protocol,
                        string dns,
                        int port,
                        string pathValue,
                        string strBuffer,
                        out string responseText,
                        int timeoutMilliSecs,
                        int instanz,
                        string zvdfLog
                        )
        {
            responseText = string.Empty;
            // Encoding.ASCII replaces every non-ASCII character with '?', so for example "ä" in
            // the buffer is sent as "?".
            byte[] encodedBytes = System.Text.Encoding.ASCII.GetBytes(strBuffer);
            UriBuilder ub = new UriBuilder(protocol, dns, port, pathValue);
            HttpWebRequest targetRequest = (HttpWebRequest)WebRequest.Create(ub.Uri);
            string loginfo = string.Format("Target URI: '{0}'", ub.Uri.ToString());

            // Every log line in this method follows the same rule: an empty or null log name sends
            // it to DebugLog, anything else passes the name to WriteLog.
            if (string.IsNullOrEmpty(zvdfLog))
                ClassLogger.DebugLog(loginfo);
            else
                ClassLogger.WriteLog(loginfo, zvdfLog);
            targetRequest.Method = "POST";
            System.Net.ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateRemoteCertificate);

            string pAddress;
            int    pPort;
            string pUser;
            string pPassword;
            bool   configProxyParameterOK;

            WebProxy proxy = null;

            // A proxy is set up only when GetConfigProxyParameter returns true, that is when a
            // non-blank address and a non-negative port are configured.
            configProxyParameterOK = GetConfigProxyParameter(out pAddress, out pPort, out pUser, out pPassword);

            if (configProxyParameterOK)
            {
                loginfo = string.Format("Proxy used: {0}:{1}", pAddress, pPort);
                if (string.IsNullOrEmpty(zvdfLog))
                    ClassLogger.DebugLog(loginfo);
                else
                    ClassLogger.WriteLog(loginfo, zvdfLog);
                proxy = new WebProxy(pAddress, pPort);

                // Credentials are attached only for a non-blank user name, which must have the
                // form Domain\User.
                if (!string.IsNullOrWhiteSpace(pUser))
                {
                    NetworkCredential myNetworkCredential = new NetworkCredential();
                    myNetworkCredential.Password = pPassword;

                    int indexFSlash = pUser.IndexOf('\\');
                    if (indexFSlash == -1)
                    {
                        myNetworkCredential.UserName = pUser;
                        throw new Exception("Invalid syntax of 'Proxy User Name'. Please use [Domain]\\[Username]. (Sample of invalid synthax: [Username]@[Domain])");
                    }
                    else
                    {
                        myNetworkCredential.UserName = pUser.Substring(indexFSlash + 1);
                        myNetworkCredential.Domain = pUser.Substring(0, indexFSlash);
                    }

                    proxy.Credentials = myNetworkCredential;
                }
            }

            if (proxy != null)
            {
                targetRequest.Proxy = proxy;
                loginfo = "Proxy used.";
                if (string.IsNullOrEmpty(zvdfLog))
                    ClassLogger.DebugLog(loginfo);
                else
                    ClassLogger.WriteLog(loginfo, zvdfLog);
            }
            else
            {
                loginfo = "No proxy used.";
                if (string.IsNullOrEmpty(zvdfLog))
                    ClassLogger.DebugLog(loginfo);
                else
                    ClassLogger.WriteLog(loginfo, zvdfLog);
            }

            // A zero or negative timeout keeps the HttpWebRequest default of 100 seconds.
            if (timeoutMilliSecs > 0)
                targetRequest.Timeout = timeoutMilliSecs;
            targetRequest.ContentType = "text/xml; charset=UTF-8";
            // ContentLength must match the number of bytes written below, or the request stream
            // rejects the write.
            targetRequest.ContentLength = encodedBytes.Length;

            bool retry = false;
            string webexcmess = string.Empty;
            try
            {
                // Opening the request stream is where the connection and the TLS handshake happen,
                // so TLS failures surface in this try.
                Stream out_stream = targetRequest.GetRequestStream();
                out_stream.Write(encodedBytes, 0, encodedBytes.Length);
                out_stream.Close();
            }
            catch (WebException webex)
            {
                // IndexOf must be greater than 0, so "TLS" at the very start of the message does
                // not count. With the counter starting at 0, there are at most 10 retries, 11
                // attempts in all, before the exception is wrapped and thrown.
                if (webex.Message.IndexOf("TLS") > 0
                    && instanz < 10)
                {
                    retry = true;
                    webexcmess = webex.ToString();
                }
                else
                    throw new Exception("Cannot post EBICS soap message", webex);
            }
            // The retry runs outside the catch. The recursive call fills responseText, and the
            // return keeps this failed request from reading a response.
            if (retry)
            {
                System.Threading.Thread.Sleep(1000);
                // The ++instanz inside the log text is the only increment, and exactly one of the
                // two branches runs, so each retry raises the counter by one.
                if (string.IsNullOrEmpty(zvdfLog))
                    ClassLogger.DebugLog(
                        string.Format("Got SSL/TLS WebException. Retry: {0}; WebException:\r\n{1}", ++instanz, webexcmess));
                else
                    ClassLogger.WriteLog(
                        string.Format("Got SSL/TLS WebException. Retry: {0}; WebException:\r\n{1}", ++instanz, webexcmess), zvdfLog);
                start_post(
                    protocol,
                    dns,
                    port,
                    pathValue,
                    strBuffer,
                    out responseText,
                    timeoutMilliSecs,
                    instanz,
                    zvdfLog
                );
                return;
            }

            try
            {
                HttpWebResponse response = (HttpWebResponse)targetRequest.GetResponse();
                // A status below 300 other than 200, such as 202, is only logged and its body is
                // still read; 300 and above is logged, the response is closed and an exception is
                // thrown.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    string msg = string.Format(
                        string.Format(
                            "HttpStatus: {0}: '{1}' (Content Length: {2})",
                            response.StatusCode,
                            response.StatusDescription,
                            response.ContentLength
                            )
                        );
                    if (string.IsNullOrEmpty(zvdfLog))
                        ClassLogger.DebugLog(msg);
                    else
                        ClassLogger.WriteLog(msg, zvdfLog);
                    if (300 <= (int)response.StatusCode)
                    {
                        response.Close();
                        // This exception is raised inside the try, so the general catch below
                        // wraps it as "Exception when reading response".
                        throw new Exception(msg);
                    }
                }
                StreamReader instr = new StreamReader(response.GetResponseStream());
                responseText = instr.ReadToEnd();
                // Closing hands the connection back; Mono keeps it busy until then, and the third
                // request to the same server would wait for a free connection until it times out.
                response.Close();
            }
            catch (WebException webex)
            {
                // GetResponse throws WebException itself for error statuses and timeouts, and this
                // catch is checked before the general one.
                throw new Exception("WebException when reading response", webex);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception when reading response", ex);
            }
        }//start_post()

        /// <summary>
        /// Config to ignore secure errors - only for development use
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="policyErrors"></param>
        /// <returns></returns>
        private static bool ValidateRemoteCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors policyErrors)
        {
            // appSettings values are strings. Convert.ToBoolean accepts "true" or "false" in any
            // case and throws FormatException for other text.
            object confSetting = ConfigurationManager.AppSettings["IgnoreSslErrors"];
            if (confSetting != null
                && Convert.ToBoolean(confSetting)
               )
            {
                // When the setting is true, every certificate is accepted whatever policy errors
                // were found.
                return true;
            }

            // Otherwise a certificate passes only with no name, chain or availability errors.
            return (policyErrors == SslPolicyErrors.None);
        }

        /// <summary>
        /// Read Proxy parameters from application config file
        /// </summary>
        /// <param name="proxyAddress"></param>
        /// <param name="proxyPort"></param>
        /// <param name="proxyUser"></param>
        /// <param name="proxyUserPwd"></param>
        /// <returns></returns>
        static bool GetConfigProxyParameter(out string proxyAddress, out int proxyPort, out string proxyUser, out string proxyUserPwd)
        {
            // Every out value gets a default first, so each early return leaves them assigned:
            // empty strings and port -1.
            proxyAddress = proxyUser = proxyUserPwd = string.Empty;
            proxyPort = -1;
            object configParam = ConfigurationManager.AppSettings["HttpProxy"];
            if (configParam == null)
                return false;
            else
            {
                proxyAddress = configParam.ToString().Trim();
                if (string.IsNullOrWhiteSpace(proxyAddress))
                    return false;
            }
            // A missing, non-numeric or negative port makes the result false even when an address
            // is set; port 0 passes.
            configParam = ConfigurationManager.AppSettings["HttpProxyPort"];
            if (configParam == null)
                return false;
            else
            {
                try
                {
                    // "8080" converts to 8080, while "abc" throws FormatException, which the catch
                    // turns into false.
                    proxyPort = Convert.ToInt32(configParam);
                    if (proxyPort < 0)
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            // User and password are optional. A missing entry still returns true, with that value
            // and any later one left empty.
            configParam = ConfigurationManager.AppSettings["HttpProxyUsr"];
            if (configParam == null)
                return true;
            else
            {
                proxyUser = configParam.ToString().Trim();
            }

            configParam = ConfigurationManager.AppSettings["HttpProxyPwd"];
            if (configParam == null)
                return true;
            else
            {
                proxyUserPwd = configParam.ToString().Trim();
            }

            return true;
        }

    }//ClassHttp


}//namespace NorviVo
