/*
 * Talks to a licensing server over HTTP POST with JSON bodies for update checks, license status
 * and feature lists, customer address lookups and password resets. Every public call builds a URL
 * from the caller's server base address plus a REST path and fills a JSON template with
 * string.Format. It then sends the request through GetWebRequestResponseStream, which applies an
 * optional proxy taken from the application settings. Each response is read to the end and turned
 * into a result by Json.NET, either as a string dictionary or as one of the nested DTO classes.
 * Failures are logged through LogManager and become a fallback result (false, null or an empty
 * object) instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using ZalroRix.Shared.Core.Init;
using ZalroRix.Shared.Core.Log;
using WelleTro.SELLAZAUpdate.Shared;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Holds no mutable state: the only shared data are the read-only endpoint and template strings
    /// near the end of the class, so the public calls need no setup and may run in any order.
    /// </summary>
    public static class NovaClient
    {
        #region Public static methods

        /// <summary>
        /// Asks the IsUpdateAvailable endpoint whether a newer build exists for the given license
        /// key, product, operating system code and version triple. It never throws: any failure in
        /// the request or the parsing is logged and yields UpdatesAvailable false, with
        /// DownloadPath left null.
        /// </summary>
        public static UpdateInfos CheckLicenseServerForUpdate(
            string licenseServerUrl, 
            string productName, 
            string licenseKey,
            int majorVersion,
            int minorVersion,
            int buildNumber)
        {
            UpdateInfos updateInfos = new UpdateInfos();
            
            try
            {
                string responseText = string.Empty;

                // isUpdateAvailableEndpoint already starts with a slash, so a base URL that ends
                // with one produces a double slash in the path.
                string serviceUrl = licenseServerUrl + isUpdateAvailableEndpoint;

                // The six values fill placeholders {0} to {5} in this order, and all of them, the
                // numbers included, are sent as JSON strings; for example, major version 12
                // becomes "majorVersion":"12".
                string parameters =
                    string.Format(
                        isUpdateAvailableParameterExpression,
                        licenseKey,
                        productName,
                        OSVersion.LicensingOperatingSystemCode,
                        majorVersion,
                        minorVersion,
                        buildNumber);

                using (Stream respStream = GetWebRequestResponseStream(serviceUrl, parameters))
                {
                    // A null stream only comes from a blank URL or blank parameters; responseText
                    // then stays empty and the check below reports no update.
                    if (respStream != null)
                    {
                        using (StreamReader reader = new StreamReader(respStream))
                        {
                            responseText = reader.ReadToEnd();
                        }
                    }
                }

                // Only the exact, case-sensitive text "True" counts as available; a missing key,
                // an empty response or any other value falls to the else branch.
                if (GetJsonValue(responseText, "IsAvailable") == "True")
                {
                    updateInfos.DownloadPath = GetJsonValue(responseText, "DownloadPath");
                    updateInfos.UpdatesAvailable = true;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, "Update is available for download - " + updateInfos.DownloadPath);
                }
                else
                {
                    updateInfos.UpdatesAvailable = false;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, "No update found");
                }
            }
            catch (Exception e)
            {
                // This also catches exceptions that GetWebRequestResponseStream has already logged
                // and rethrown, so a network failure shows up in the log once with the URL and
                // once here.
                updateInfos.UpdatesAvailable = false;
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "The update check on the license server failed", e.Message);
            }
            
            return updateInfos;
        }

        #endregion 

        #region Private static methods

        /// <summary>
        /// Returns the value stored under key in a flat JSON object, or an empty string when key is
        /// empty or does not occur anywhere in source. The Contains test is plain substring
        /// matching on the raw text and only skips parsing for responses that cannot hold the key.
        /// The value itself always comes from the parsed dictionary, and source must not be null.
        /// </summary>
        private static string GetJsonValue(string source, string key)
        {
            if (!string.IsNullOrEmpty(key) && source.Contains(key))
            {
                Dictionary<string, string> values = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<String, string>>(source);
                return values[key];
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps a response body to LicenseInfoNovaObject; a null or empty body gives null without a
        /// parse attempt.
        /// </summary>
        private static LicenseInfoNovaObject GetJsonLicenseInfoNovaObject(string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<LicenseInfoNovaObject>(source);
            }

            return null;
        }

        /// <summary>
        /// Same empty-to-null mapping for the extended license object read by
        /// GetLicenseStatusExtendedNova.
        /// </summary>
        private static LicenseInfoExtendedNovaObject GetJsonLicenseInfoExtendedNovaObject(string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<LicenseInfoExtendedNovaObject>(source);
            }

            return null;
        }
        /// <summary>
        /// Same pattern for addresses. Returning null on an empty body is why
        /// GetAddressInfoForPayMaker can return null instead of the empty DTO it starts with.
        /// </summary>
        private static AddressInfoDTO GetJsonAddressInfoDTO(string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<AddressInfoDTO>(source);
            }

            return null;
        }

        /// <summary>
        /// Loads the license for licenseKey from GetLicenseInfoForPayMaker and copies the caller's
        /// product code, description, level and software product into the legacy PMV2 fields. It
        /// then returns the XML built by LicenseInfoNovaObject.GetXmlFeatures. Any exception,
        /// whether from the request, the deserialization, a feature id that does not parse or the
        /// XML build, is logged and null is returned.
        /// </summary>
        public static XmlDocument GetFeatures(string licenseServerUrl, string licenseKey, string product, int levelCurrent, string desc, int softwareProduct) {
            XmlDocument doc = new XmlDocument();

            try
            {
                string responseText = string.Empty;

                const string restEndPoint = "/Sellaza.Welletro.Licensing.Server/V1/PublicLicensingService.svc/Rest/";
                string serviceUrl = licenseServerUrl + restEndPoint + "GetLicenseInfoForPayMaker";

                string parameters = string.Format(getLicenseInfoParameterExpression, licenseKey);

                using (Stream respStream = GetWebRequestResponseStream(serviceUrl, parameters))
                {
                    if (respStream != null)
                    {
                        using (StreamReader reader = new StreamReader(respStream))
                        {
                            responseText = reader.ReadToEnd();
                        }
                    }
                }

                LicenseInfoNovaObject licenseStatusResponse = GetJsonLicenseInfoNovaObject(responseText);
                
#pragma warning disable 618
                // Warning 618 is the compiler warning for use of an [Obsolete] member; it is
                // switched off only around each write to the PMV2 properties, which carry that
                // attribute.
                licenseStatusResponse.PMV2ProdCode = product;
#pragma warning restore 618
                // Active is the inverse of the server's IsBlocked flag and ends up as the IsActive
                // attribute on the Product element.
                licenseStatusResponse.PMV2Active = !licenseStatusResponse.IsBlocked;
                
#pragma warning disable 618
                licenseStatusResponse.PMV2Description = desc;
#pragma warning restore 618

#pragma warning disable 618
                licenseStatusResponse.PMV2ProductLevel = levelCurrent;
#pragma warning restore 618

#pragma warning disable 618
                licenseStatusResponse.PMV2SoftwareProduct = softwareProduct;
#pragma warning restore 618

                // The product code set above decides the branch in GetXmlFeatures: a code starting
                // with "nb" takes the demo feature set instead of the server's Features list.
                return licenseStatusResponse.GetXmlFeatures();
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "The license info failed", e.Message);
            }

            return null;
        }

        /// <summary>
        /// Builds an extended license status in four steps: it fetches the license data, derives a
        /// LicenseStatus, computes expiry and start dates with their display text, and checks the
        /// server's supported version against the running program version. The outcome is attached
        /// as a LicenseInfo in LicenseStructurePMV2, and the product argument is replaced by the
        /// server's SoftwareCode. Null is returned when anything throws, including an unparsable
        /// local ProgramVersion.
        /// </summary>
        public static LicenseInfoExtendedNovaObject GetLicenseStatusExtendedNova(string licenseServerUrl, string licenseKey, string product)
        {
            XmlDocument doc = new XmlDocument();

            try
            {
                string responseText = string.Empty;

                const string restEndPoint = "/Sellaza.Welletro.Licensing.Server/V1/PublicLicensingService.svc/Rest/";
                string serviceUrl = licenseServerUrl + restEndPoint + "GetLicenseInfoForPayMaker";

                // The template has only the {0} placeholder, so the body carries just the license
                // key.
                string parameters = string.Format(getLicenseInfoParameterExpression, licenseKey, OSVersion.LicensingOperatingSystemCode);

                using (Stream respStream = GetWebRequestResponseStream(serviceUrl, parameters))
                {
                    if (respStream != null)
                    {
                        using (StreamReader reader = new StreamReader(respStream))
                        {
                            responseText = reader.ReadToEnd();
                        }
                    }
                }

                LicenseInfoExtendedNovaObject licenseStatusResponse = GetJsonLicenseInfoExtendedNovaObject(responseText);

                // A ValidUntil at or below DateTime.MinValue, which is the default left when the
                // JSON has no such field, is treated as a license without an end date and forced
                // valid.
                if (licenseStatusResponse.ValidUntil <= DateTime.MinValue)
                {
                    licenseStatusResponse.IsLicenseValid = true;
                }

                // check if license is valid in general
                string name = "";
                string desc = "";
                LicenseStatus licenseStatus = LicenseStatus.Undefined;

                // Valid wins first. Otherwise a ValidUntil before today means Expired, and a
                // ValidUntil of today or later with IsLicenseValid false gives Unknown.
                if (licenseStatusResponse.IsLicenseValid)
                {
                    licenseStatus = LicenseStatus.Valid;
                }
                else
                {
                    if (licenseStatusResponse.ValidUntil < DateTime.Today)
                    {
                        licenseStatus = LicenseStatus.Expired;
                    }
                    else
                    {
                        licenseStatus = LicenseStatus.Unknown;
                    }
                }

                // These tomorrow defaults survive only if the ValidUntil arithmetic below throws;
                // the else branch sets both dates to null for licenses without an end date.
                DateTime? expireDateOfBox = DateTime.Today + TimeSpan.FromDays(1);
                DateTime? startDate = DateTime.Today + TimeSpan.FromDays(1);
                if (licenseStatusResponse.ValidUntil > DateTime.MinValue)
                {
                    try
                    {
                        // Expiry is the day after ValidUntil, and start is one calendar month
                        // before that. For example, a ValidUntil on the 14th gives an expiry on
                        // the 15th and a start on the 15th of the previous month; AddMonths clamps
                        // the day when the previous month is shorter.
                        expireDateOfBox = licenseStatusResponse.ValidUntil + TimeSpan.FromDays(1);
                        startDate = (licenseStatusResponse.ValidUntil + TimeSpan.FromDays(1)).AddMonths(-1);
                    }
                    catch (Exception e)
                    {
                        // Adding a day past DateTime.MaxValue throws; the failure is only logged
                        // at Information level, and the tomorrow defaults stay in place.
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.Technical, "The license ValidUntil is not set", e.Message);
                    }
                }
                else
                {
                    expireDateOfBox = null;
                    startDate = null;
                }

                string startDateMsg = "";
                string expireDateOfBoxMsg = Strings.LicenseExpiryDate;

                // A blocked license overrides the dates: expiry becomes the current moment, the
                // start message becomes Strings.LicenseStatus3, and the expiry message keeps only
                // its label. Otherwise, when an expiry date exists, the label is followed by that
                // date in the current culture's short date format.
                if (licenseStatusResponse.IsBlocked)
                {
                    expireDateOfBox = DateTime.Now;
                    startDateMsg = Strings.LicenseStatus3;
                }
                else if (expireDateOfBox != null)
                    expireDateOfBoxMsg += expireDateOfBox.Value.ToShortDateString();

                // MaintenanceEnd is passed through unchanged as the renewal date, so it is
                // DateTime.MinValue when the server sent none.
                DateTime renewalDateOfBox = licenseStatusResponse.MaintenanceEnd;
                string extendedLicenseStatus = "";
                XmlElement root = null;
                MaintenanceEndMsg maintenanceEndMsg = new MaintenanceEndMsg(extendedLicenseStatus, root);
                Version errorVersion = null;
                // new Version throws when ProgramVersion is not a dotted number; that ends in the
                // outer catch and a null result.
                Version myVersion = new Version(UserContext.Instance.ProgramVersion);
                int yearVersion;
                int monthVersion;
                int dayVersion;
                // A missing or non-numeric field parses to 0. A server reply without version data
                // therefore marks every program version whose Major is above 0 as unsupported.
                int.TryParse(licenseStatusResponse.MajorVersion, out yearVersion);
                int.TryParse(licenseStatusResponse.MinorVersion, out monthVersion);
                int.TryParse(licenseStatusResponse.BuildNumber, out dayVersion);

                // The server's major.minor.build must not be lower than the program's, compared
                // field by field. For example, server 12.5.0 against program 12.6.1 fails on the
                // minor part, while 12.6.1 or 13.0.0 passes. Version.Build is -1 for a two-part
                // program version, so any build number passes then.
                bool isVersionOk = true;
                if (yearVersion < myVersion.Major)
                {
                    isVersionOk = false;
                }
                else if (yearVersion == myVersion.Major)
                {
                    if (monthVersion < myVersion.Minor) isVersionOk = false;
                    else if (monthVersion == myVersion.Minor)
                    {
                        if (dayVersion < myVersion.Build) isVersionOk = false;
                    }
                }

                // This replaces Valid, Expired or Unknown, so a version mismatch always reports
                // VersionNotSupported whatever the license dates say.
                if (!isVersionOk)
                {
                    licenseStatus = LicenseStatus.VersionNotSupported;
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "Version is not supported for this license");
                }

                // From here on the product code is the one the server reports, not the caller's
                // argument.
                product = licenseStatusResponse.SoftwareCode;
                LicenseInfo licenseInfo = new LicenseInfo(licenseKey, name, product, desc, licenseStatus, expireDateOfBox, startDate,
                    startDateMsg, expireDateOfBoxMsg, renewalDateOfBox, maintenanceEndMsg, errorVersion);

                // The extended object is returned with the legacy LicenseInfo attached, and
                // callers read the PMV2 structure from this property.
                licenseStatusResponse.LicenseStructurePMV2 = licenseInfo;

                return licenseStatusResponse;
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "The license info failed", e.Message);
            }

            return null;
        }
        /// <summary>
        /// Returns the two-letter code of the thread's UI culture, for example "en" for en-US. For
        /// the invariant culture, whose Name is empty, it returns "de".
        /// </summary>
        public static string GetCurrentLanguage()
        {
            var currentUI = Thread.CurrentThread.CurrentUICulture;
            string language = currentUI != null && currentUI.Name == "" ? "de" : Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            return language;
        }

        public static AddressInfoDTO GetAddressInfoForPayMaker(string licenseServerUrl, string licenseKey)
        {
            // The result stays this empty DTO when the stream is null or anything throws, and
            // becomes null when the server replies with an empty body.
            AddressInfoDTO addressInfo = new AddressInfoDTO();

            try
            {
                const string restEndPoint = "/Sellaza.Welletro.Licensing.Server/V1/PublicLicensingService.svc/Rest/";
                string serviceUrl = licenseServerUrl + restEndPoint + "GetAddressInfoForPayMaker";

                string parameters = string.Format(getGetAddressInfoForPayMakerParameterExpression, licenseKey);

                using (Stream respStream = GetWebRequestResponseStream(serviceUrl, parameters))
                {
                    if (respStream != null)
                    {
                        using (StreamReader reader = new StreamReader(respStream))
                        {
                            addressInfo = GetJsonAddressInfoDTO(reader.ReadToEnd());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "The AddressInfo failed", e.Message);
            }

            return addressInfo;
        }
        /// <summary>
        /// Fetches an address block, already formatted by the server in the UI language, as plain
        /// text with real line breaks. It returns an empty string on any failure.
        /// </summary>
        public static string GetFormattedAddressForPayMaker(string licenseServerUrl, string licenseKey)
        {
            string formattedAddress = "";
            try
            {

                const string restEndPoint = "/Sellaza.Welletro.Licensing.Server/V1/PublicLicensingService.svc/Rest/";
                string serviceUrl = licenseServerUrl + restEndPoint + "GetFormattedAddressForPayMaker";

                var languageId = GetCurrentLanguage();

                string parameters = string.Format(getFormattedAddressForPayMakerParameterExpression, licenseKey, languageId);

                using (Stream respStream = GetWebRequestResponseStream(serviceUrl, parameters))
                {
                    if (respStream != null)
                    {
                        using (StreamReader reader = new StreamReader(respStream))
                        {
                            string resp = reader.ReadToEnd();
                            // The body is a JSON string literal, so the first and last characters
                            // (the quotes) are cut off. A body shorter than two characters makes
                            // Substring throw, which is logged and leaves the empty result.
                            formattedAddress = resp.Substring(1, resp.Length - 2);
                            formattedAddress = formattedAddress.Replace("\\u000d\\u000a", "\r\n");
                            formattedAddress = !String.IsNullOrEmpty(formattedAddress) ? formattedAddress.Replace("\\r\\n", "\r\n") : "";
                            
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "The AddressInfo failed", e.Message);
            }
            return formattedAddress;
        }

        /// <summary>
        /// Sends a password reset request and returns true as soon as a response body has been
        /// read, without looking at its content. It returns false when there is no stream or when
        /// the request throws.
        /// </summary>
        public static bool PwResetForPayMaker(string licenseServerUrl, string userName, string passwordEncrypted, string licenseKey, string language, bool toDeveloperMail = false)
        {
#pragma warning disable CS0168 // Variable ist deklariert, wird aber nie verwendet.
            try
            {
                string responseText = string.Empty;
#pragma warning restore CS0168 // Variable ist deklariert, wird aber nie verwendet.

                const string restEndPoint = "/Sellaza.Welletro.Licensing.Server/V1/PublicLicensingService.svc/Rest/";
                string serviceUrl = licenseServerUrl + restEndPoint + "PwResetForPayMaker";

                var languageId = GetCurrentLanguage();

                // Placeholder order is user name, encrypted password, license key, language, then
                // the developer mail flag.
                string parameters = string.Format(pwResetForPayMakerParameterExpression, userName, passwordEncrypted, licenseKey, languageId, "false");

                using (Stream respStream = GetWebRequestResponseStream(serviceUrl, parameters))
                {
                    if (respStream != null)
                    {
                        using (StreamReader reader = new StreamReader(respStream))
                        {
                            reader.ReadToEnd();

                            return true;
                        }
                    }
                }
                
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "The PwResetForPayMaker failed", e.Message);
            }

            return false;

        }

        #endregion

        #region Private static methods

        /// <summary>
        /// Posts parameters as a UTF-8 JSON body to serviceUrl and returns the response stream,
        /// which the caller owns and disposes. It returns null without any network call when either
        /// argument is null, empty or whitespace. Exceptions from request creation, sending or the
        /// response, including HTTP error statuses that WebRequest raises as WebException, are
        /// logged with the URL and then rethrown to the caller.
        /// </summary>
        private static Stream GetWebRequestResponseStream(string serviceUrl, string parameters)
        {
            if (!string.IsNullOrWhiteSpace(serviceUrl) && !string.IsNullOrWhiteSpace(parameters))
            {
                try
                {
                    WebRequest request = WebRequest.Create(serviceUrl);
                    // The proxy is only set when one is configured; otherwise the request keeps
                    // the default proxy.
                    WebProxy proxy = GetWebProxy();
                    if (proxy != null)
                    {
                        request.Proxy = proxy;
                    }

                    request.Method = "POST";
                    request.ContentType = "application/json";

                    byte[] byteArray = UTF8Encoding.UTF8.GetBytes(parameters);

                    // ContentLength must be the UTF-8 byte count, not the string length; for
                    // example, "ä" is one character but two bytes.
                    request.ContentLength = byteArray.Length;
                    // The body has to be fully written and the request stream closed before
                    // GetResponse, which then waits for the server's reply.
                    using (Stream dataStream = request.GetRequestStream())
                    {
                        dataStream.Write(byteArray, 0, byteArray.Length);
                        dataStream.Close();
                    }

                    WebResponse response = request.GetResponse();

                    return response?.GetResponseStream();
                }
                catch (Exception exp)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Technical, "WebReqeuest to " + serviceUrl + " failed!", exp.Message);
                    throw;
                }

            }

            return null;
        }

        /// <summary>
        /// Builds a proxy from four appSettings entries, or returns null when WebProxyAddress is
        /// missing or empty.
        /// </summary>
        private static WebProxy GetWebProxy()
        {
            Tupel<string, string, string, string> webProxyTupel = new Tupel<string, string, string, string>(
                ConfigurationManager.AppSettings["WebProxyAddress"],
                ConfigurationManager.AppSettings["WebProxyUsername"],
                ConfigurationManager.AppSettings["WebProxyPassword"],
                ConfigurationManager.AppSettings["WebProxyIsBypassed"]
            );

            if (!string.IsNullOrEmpty(webProxyTupel.ProxyAddress))
            {
                // WebProxyIsBypassed accepts "1" or "true" in any letter case after trimming, so "
                // TRUE " counts as true, and anything else, unset included, is false. The flag is
                // WebProxy's bypassOnLocal argument, so when it is set, local addresses skip the
                // proxy.
                bool isBypassed = !String.IsNullOrWhiteSpace(webProxyTupel.IsBypassed) &&
                                   (webProxyTupel.IsBypassed.Trim() == "1" ||
                                    webProxyTupel.IsBypassed.Trim().ToLower() == "true");

                // The current user's default credentials are the fallback; explicit credentials
                // replace them only when both a user name and a password are given.
                WebProxy webProxy = new WebProxy(webProxyTupel.ProxyAddress, isBypassed) { UseDefaultCredentials = true };

                if (!string.IsNullOrEmpty(webProxyTupel.Username) && !String.IsNullOrWhiteSpace(webProxyTupel.Password))
                {
                    webProxy.Credentials = new NetworkCredential(webProxyTupel.Username, webProxyTupel.Password);
                }

                return webProxy;
            }
            return null;
        }

        #endregion

        #region private const strings

        /// <summary>
        /// Must stay above isUpdateAvailableEndpoint. Static field initializers run in text order,
        /// so if it moved below, the concatenation would see null and leave only
        /// "IsUpdateAvailable".
        /// </summary>
        private static readonly string RestEndPoint = "/Sellaza.Welletro.Licensing.Server/V1/PublicLicensingService.svc/Rest/";

        private static readonly string isUpdateAvailableEndpoint = RestEndPoint + "IsUpdateAvailable";

        /// <summary>
        /// Doubled braces are literal { and } for string.Format. Each {n} sits inside quotes, so
        /// every value is sent as a JSON string.
        /// </summary>
        private static readonly string isUpdateAvailableParameterExpression = @"{{""licenseKey"":""{0}"",""product"":""{1}"",""os"":""{2}"",""majorVersion"":""{3}"",""minorVersion"":""{4}"",""buildNumber"":""{5}""}}";

        /// <summary>
        /// With license key K this yields {"licenseKey":"K"}.
        /// </summary>
        private static readonly string getLicenseInfoParameterExpression = @"{{""licenseKey"":""{0}""}}";

        private static readonly string getGetAddressInfoForPayMakerParameterExpression = @"{{""licenseKey"":""{0}""}}";

        /// <summary>
        /// Filled with the license key and the two-letter language code from GetCurrentLanguage.
        /// </summary>
        private static readonly string getFormattedAddressForPayMakerParameterExpression = @"{{""licenseKey"":""{0}"",""language"":""{1}""}}";

        private static readonly string pwResetForPayMakerParameterExpression = @"{{""userName"":""{0}"",""passwordEncrypted"":""{1}"",""licenseKey"":""{2}"",""language"":""{3}"",""toDeveloperMail"":""{4}""}}";

        #endregion

        #region Nested classes
        /// <summary>
        /// Address record exchanged with the licensing server; Json.NET fills the properties whose
        /// names match keys in the response.
        /// </summary>
        public class AddressInfoDTO
        {
            public string Annex { get; set; }
            public string City { get; set; }
            public string EMail { get; set; }
            public string Enterprise { get; set; }
            public string Fax { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string LicenseKey { get; set; }
            public string LocalizedTitle { get; set; }
            public int? OxCustNr { get; set; }
            public string Street { get; set; }
            public string StreetNr { get; set; }
            public string Tel { get; set; }
            public string Title { get; set; }
            public string Zip { get; set; }

            /// <summary>
            /// Parses a semicolon-separated address in the order email;first name;last
            /// name;enterprise;street;street number;zip;city. With fewer than eight fields every
            /// property stays null, and extra fields are ignored. Annex, Tel, Fax and Title become
            /// empty strings, and a customerNumber that does not parse sets OxCustNr to 0.
            /// </summary>
            public static AddressInfoDTO FromString(string addressInfo, string customerNumber)
            {
                AddressInfoDTO retVal = new AddressInfoDTO();

                if (addressInfo != null)
                {
                    string[] value = addressInfo.Split(new[] { ';' });
                    if (value.Length >= 8)
                    {
                        retVal.EMail = value[0];
                        retVal.Enterprise = value[3];
                        retVal.FirstName = value[1];
                        retVal.LastName = value[2];
                        retVal.Street = value[4];
                        retVal.StreetNr = value[5];
                        retVal.Annex = "";
                        retVal.City = value[7];
                        retVal.Zip = value[6];
                        retVal.Tel = "";
                        retVal.Fax = "";
                        retVal.Title = "";
                
                        int newOxCustNr = 0;
                        int.TryParse(customerNumber, out newOxCustNr);
                        retVal.OxCustNr = newOxCustNr;
                    }
                }

                return retVal;
            }
        }
        
        /// <summary>
        /// Result of CheckLicenseServerForUpdate; DownloadPath is only set when UpdatesAvailable is
        /// true.
        /// </summary>
        public class UpdateInfos
        {
            public bool UpdatesAvailable { get; set; }
            public string DownloadPath { get; set;  }
        }

        /// <summary>
        /// License data as returned by GetLicenseInfoForPayMaker, plus the PMV2 fields that
        /// GetFeatures fills in before it calls GetXmlFeatures.
        /// </summary>
        public class LicenseInfoNovaObject
        {
            public Guid LicenseId { get; set; }
            public string LicenseKey { get; set; }
            public List<string> Features { get; set; }
            public bool IsLicenseValid { get; set; }
            public DateTime ValidFrom { get; set; }
            public DateTime ValidUntil { get; set; }
            public DateTime MaintenanceEnd { get; set; }
            public bool HasMaintenanceAbo { get; set; }
            public bool HasMaintenanceContract { get; set; }
            public bool IsTestLicense { get; set; }
            public bool IsBlocked { get; set; }
            public int MaximumNumberOfAllowedInstallations { get; set; }
            public int NumberOfCurrentInstallations { get; set; }
            public int MaximumNumberOfAllowedMandators { get; set; }
            public int MaximumNumberOfAllowedNamedUsers { get; set; }
            public int MaximumDatabaseSizeInMB { get; set; }

            public LicenseInfo OldLicenseModel { get; set; }

            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public string PMV2ProdCode { get; set; }
            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public string PMV2Description { get; set; }
            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public int PMV2SoftwareProduct { get; set; }
            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public int PMV2ProductLevel { get; set; }
            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public bool PMV2Active { get; set; }

            /// <summary>
            /// Renders the license as a Product element with Product, Description, SoftwareProduct,
            /// ProductLevel and IsActive attributes and one Features child. A null product code or
            /// description leaves that attribute out, since AddAttribute skips null values.
            /// </summary>
            public XmlDocument GetXmlFeatures()
            {
                XmlDocument doc = new XmlDocument();
                XmlElement element = doc.CreateElement("Product");
                doc.AppendChild(element);
                this.AddAttribute(doc, element, "Product", this.PMV2ProdCode);
                this.AddAttribute(doc, element, "Description", this.PMV2Description);
                this.AddAttribute(doc, element, "SoftwareProduct", this.PMV2SoftwareProduct.ToString());
                this.AddAttribute(doc, element, "ProductLevel", this.PMV2ProductLevel.ToString());
                this.AddAttribute(doc, element, "IsActive", this.PMV2Active.ToString());

                XmlElement elementFeatures = doc.CreateElement("Features");
                element.AppendChild(elementFeatures);
                // The prefix test is case-sensitive, so a code starting with "NB" takes the server
                // feature branch.
                if (!String.IsNullOrEmpty(this.PMV2ProdCode) && this.PMV2ProdCode.StartsWith("nb"))
                {
                    // Alle Demos haben volle Features!
                    string demoFeatutres = InitEnvironment.GetDemoFeatures();
                    XmlDocument demoDoc = new XmlDocument();
                    // LoadXml throws on malformed demo XML. Only the inner XML of the first
                    // Features element is copied, and if there is none, Features stays empty.
                    demoDoc.LoadXml(demoFeatutres);
                    XmlNodeList features = demoDoc.GetElementsByTagName("Features");
                    if (features.Count > 0)
                    {
                        elementFeatures.InnerXml = features.Item(0).InnerXml;
                    }
                    // AppendChild on a node that is already a child moves it to the end, so
                    // Features still appears only once.
                    element.AppendChild(elementFeatures);
                }
                else
                {
                    // Each entry must be a decimal integer string, because Int32.Parse throws on
                    // anything else and aborts the whole document. The enum's ToString gives the
                    // member name, or the plain digits for a value without a member, and that text
                    // becomes the Feature name.
                    foreach (String nova_f_id in this.Features)
                    {
                        Feature id = (Feature)Int32.Parse(nova_f_id);
                        // Type, Active, the version limits and the bindings written below are read
                        // back from this Feature object; null limits are dropped by AddAttribute.
                        WelleTro.SELLAZAUpdate.Shared.Feature feature = new WelleTro.SELLAZAUpdate.Shared.Feature(id.ToString(), (int)id, true, null, null, null);

                        XmlElement featureElement = doc.CreateElement("Feature");
                        elementFeatures.AppendChild(featureElement);
                        this.AddAttribute(doc, featureElement, "Feature", feature.Name);
                        this.AddAttribute(doc, featureElement, "FeatureType", feature.Type.ToString());
                        this.AddAttribute(doc, featureElement, "IsActive", feature.Active.ToString());
                        this.AddAttribute(doc, featureElement, "MinProdVersion", feature.MinProdVersion);
                        this.AddAttribute(doc, featureElement, "MaxProdVersion", feature.MaxProdVersion);
                        // Bindings is created lazily on the first non-null binding, so a feature
                        // without bindings gets no empty Bindings element.
                        XmlElement bindingsElement = null;
                        var bindings = feature.GetBindings();
                        while (bindings.MoveNext())
                        {
                            FeatureBinding binding = bindings.Current;
                            if (binding != null)
                            {
                                if (bindingsElement == null)
                                {
                                    bindingsElement = doc.CreateElement("Bindings");
                                    featureElement.AppendChild(bindingsElement);
                                }
                                bool include = binding.Include;
                                // Bindings with Include set become Include elements and all others
                                // become Exclude. Type is written only when it is non-empty, and
                                // null version limits are dropped by AddAttribute.
                                XmlElement bindingElement = doc.CreateElement(include ? "Include" : "Exclude");
                                bindingsElement.AppendChild(bindingElement);
                                this.AddAttribute(doc, bindingElement, "Name", binding.Name);
                                if (!String.IsNullOrEmpty(binding.Type))
                                {
                                    this.AddAttribute(doc, bindingElement, "Type", binding.Type);
                                }
                                this.AddAttribute(doc, bindingElement, "MinProdVersion", binding.MinProdVersion);
                                this.AddAttribute(doc, bindingElement, "MaxProdVersion", binding.MaxProdVersion);
                            }
                        }
                    }
                }
                return doc;
            }

            /// <summary>
            /// Adds attrName=value to element. A null value adds nothing, while an empty string
            /// still adds an empty attribute.
            /// </summary>
            private void AddAttribute(XmlDocument doc, XmlElement element, string attrName, string value)
            {
                if (value != null)
                {
                    XmlAttribute xmlAttribute = doc.CreateAttribute(attrName);
                    xmlAttribute.Value = value;
                    element.Attributes.Append(xmlAttribute);
                }
            }

            /// <summary>
            /// Returns the named attribute's value, or null when the node, its attribute collection
            /// or the attribute itself is missing.
            /// </summary>
            private string GetAttribute(XmlNode element, string attrName)
            {
                XmlNode attribute = element != null && element.Attributes != null ? element.Attributes.GetNamedItem(attrName) : null;
                return attribute == null ? null : attribute.Value;
            }
        }

        /// <summary>
        /// Extended license data read by GetLicenseStatusExtendedNova. It adds the software code,
        /// the supported version parts and a customer id, and it carries the computed legacy
        /// LicenseInfo in LicenseStructurePMV2.
        /// </summary>
        public class LicenseInfoExtendedNovaObject
        {
            public Guid LicenseId { get; set; }
            public string LicenseKey { get; set; }
            public List<string> Features { get; set; }
            public bool IsLicenseValid { get; set; }
            public DateTime ValidFrom { get; set; }
            public DateTime ValidUntil { get; set; }
            public DateTime MaintenanceEnd { get; set; }
            public bool HasMaintenanceAbo { get; set; }
            public bool HasMaintenanceContract { get; set; }
            public bool IsTestLicense { get; set; }
            public bool IsBlocked { get; set; }
            public int MaximumNumberOfAllowedInstallations { get; set; }
            public int NumberOfCurrentInstallations { get; set; }
            public int MaximumNumberOfAllowedMandators { get; set; }
            public int MaximumNumberOfAllowedNamedUsers { get; set; }
            public int MaximumDatabaseSizeInMB { get; set; }
            public string SoftwareCode { get; set; }
            /// <summary>
            /// The version parts arrive as strings; GetLicenseStatusExtendedNova parses them with
            /// int.TryParse, so non-numeric text counts as 0.
            /// </summary>
            public string MajorVersion { get; set; }
            public string MinorVersion { get; set; }
            public string BuildNumber { get; set; }
            public string WebshopCustomerId { get; set; }

            public LicenseInfo LicenseStructurePMV2 { get; set; }

            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public string PMV2ProdCode { get; set; }
            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public string PMV2Description { get; set; }
            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public int PMV2SoftwareProduct { get; set; }
            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public int PMV2ProductLevel { get; set; }
            /// <summary>
            /// zur Umstellungsphase temporär Legacy Felder (PMV2)
            /// </summary>
            [Obsolete]
            public bool PMV2Active { get; set; }

            /// <summary>
            /// Builds the same Product and Features XML as LicenseInfoNovaObject.GetXmlFeatures but
            /// without the demo branch: every Features entry is rendered, whatever the product
            /// code.
            /// </summary>
            public XmlDocument GetXmlFeatures()
            {
                XmlDocument doc = new XmlDocument();
                XmlElement element = doc.CreateElement("Product");
                doc.AppendChild(element);
                this.AddAttribute(doc, element, "Product", this.PMV2ProdCode);
                this.AddAttribute(doc, element, "Description", this.PMV2Description);
                this.AddAttribute(doc, element, "SoftwareProduct", this.PMV2SoftwareProduct.ToString());
                this.AddAttribute(doc, element, "ProductLevel", this.PMV2ProductLevel.ToString());
                this.AddAttribute(doc, element, "IsActive", this.PMV2Active.ToString());

                XmlElement elementFeatures = doc.CreateElement("Features");
                element.AppendChild(elementFeatures);
                // Each id must parse as an integer, because one bad entry makes Int32.Parse throw
                // out of the whole method.
                foreach (String nova_f_id in this.Features)
                {
                    Feature id = (Feature)Int32.Parse(nova_f_id);
                    WelleTro.SELLAZAUpdate.Shared.Feature feature = new WelleTro.SELLAZAUpdate.Shared.Feature(id.ToString(), (int)id, true, null, null, null);

                    XmlElement featureElement = doc.CreateElement("Feature");
                    elementFeatures.AppendChild(featureElement);
                    this.AddAttribute(doc, featureElement, "Feature", feature.Name);
                    this.AddAttribute(doc, featureElement, "FeatureType", feature.Type.ToString());
                    this.AddAttribute(doc, featureElement, "IsActive", feature.Active.ToString());
                    this.AddAttribute(doc, featureElement, "MinProdVersion", feature.MinProdVersion);
                    this.AddAttribute(doc, featureElement, "MaxProdVersion", feature.MaxProdVersion);
                    XmlElement bindingsElement = null;
                    var bindings = feature.GetBindings();
                    while (bindings.MoveNext())
                    {
                        FeatureBinding binding = bindings.Current;
                        if (binding != null)
                        {
                            // As in the other class, the Bindings element is created only when the
                            // first non-null binding appears.
                            if (bindingsElement == null)
                            {
                                bindingsElement = doc.CreateElement("Bindings");
                                featureElement.AppendChild(bindingsElement);
                            }
                            bool include = binding.Include;
                            XmlElement bindingElement = doc.CreateElement(include ? "Include" : "Exclude");
                            bindingsElement.AppendChild(bindingElement);
                            this.AddAttribute(doc, bindingElement, "Name", binding.Name);
                            if (!String.IsNullOrEmpty(binding.Type))
                            {
                                this.AddAttribute(doc, bindingElement, "Type", binding.Type);
                            }
                            this.AddAttribute(doc, bindingElement, "MinProdVersion", binding.MinProdVersion);
                            this.AddAttribute(doc, bindingElement, "MaxProdVersion", binding.MaxProdVersion);
                        }
                    }
                }
                return doc;
            }

            /// <summary>
            /// Same null-skipping attribute helper as in LicenseInfoNovaObject.
            /// </summary>
            private void AddAttribute(XmlDocument doc, XmlElement element, string attrName, string value)
            {
                if (value != null)
                {
                    XmlAttribute xmlAttribute = doc.CreateAttribute(attrName);
                    xmlAttribute.Value = value;
                    element.Attributes.Append(xmlAttribute);
                }
            }

            /// <summary>
            /// Null when the node, its attributes or the named attribute is absent.
            /// </summary>
            private string GetAttribute(XmlNode element, string attrName)
            {
                XmlNode attribute = element != null && element.Attributes != null ? element.Attributes.GetNamedItem(attrName) : null;
                return attribute == null ? null : attribute.Value;
            }
        }

        #endregion
    }
}
