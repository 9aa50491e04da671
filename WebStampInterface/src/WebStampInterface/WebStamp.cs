/*
 * Exposes the stamp web service to COM clients: ordering a stamp image, listing products and
 * reading the account balance through the v6 SOAP client. The constructor reads an ini file beside
 * the assembly for the endpoint, application id, a logging switch and the allowed product numbers,
 * which later calls use. Each service call builds a fresh client and an identification holding the
 * application id and an MD5-hashed password, then returns a status code with error text in out
 * parameters. Failures are logged with the serialized request, application id and password masked,
 * once SetLogFileName has supplied a log path.
 */
namespace WebStampInterface
{
    using SELLAZA.Logger;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
    using WebStampInterface.ch.post.wsredesignint21;

    /// <summary>
    /// ClassInterfaceType.None exposes only the _WebStamp interface to COM, and the ProgId is the
    /// name COM clients use to create the object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("WebStampInterface.WebStamp")]
    public class WebStamp : _WebStamp
    {
        /// <summary>
        /// Upper bound for the Product001 to Product999 keys read from the Products section.
        /// </summary>
        private const int _MAX_PRODUCT_ITEMS = 999;
        private const string _WEBSTAMP_CONFIG_FILE_NAME = "WebStampSettings.sellaza";
        private const string _WEBSTAMP = "WebStamp";
        private const string _LOG_PRODUCT_LIST = "LogGetProductList";

        /// <summary>
        /// Built-in endpoint, replaced by a URL entry in the ini file; GetURL returns it for
        /// version 6 and every service call points its client at it.
        /// </summary>
        private string _urlV6 = "https://webstamp.post.ch/wsws/soap/v6";
        private string _appId = "YOUR_APP_ID";
        private bool _testMode;
        /// <summary>
        /// Product numbers let through by GetProducts5; filled once by the constructor, and the set
        /// drops duplicate entries.
        /// </summary>
        private HashSet<int> _productList = new HashSet<int>();
        private LogFile _logFile;
        /// <summary>
        /// Static, so a path set through any instance applies to every instance that has not yet
        /// opened its log file.
        /// </summary>
        private static string theLogFileName;
        private bool _logGetProcutList;

        #region Sender Information
        private string _senderName = string.Empty;
        private string _senderKontakt = string.Empty;
        private string _senderStrasse = string.Empty;
        private string _senderPLZ = string.Empty;
        private string _senderOrt = string.Empty;
        #endregion

        /// <summary>
        /// Setting ServicePointManager.SecurityProtocol changes HTTP connections for the whole
        /// process, not just this object, and happens before any ini value is read.
        /// </summary>
        public WebStamp()
        {
            _testMode = false;

            // Support TLSv1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // The ini file is looked up in the folder of this assembly, not in the process's
            // working directory.
            string configFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            configFilePath = Path.Combine(configFilePath, _WEBSTAMP_CONFIG_FILE_NAME);

            string webStampURL = Kernel32.GetPrivateProfileString(_WEBSTAMP, "URL", configFilePath);
            string logGetProductListResult = Kernel32.GetPrivateProfileString(_WEBSTAMP, _LOG_PRODUCT_LIST, configFilePath);
            _logGetProcutList = !string.IsNullOrEmpty(logGetProductListResult) && logGetProductListResult.ToLower() == "true";

            // Any non-empty URL entry both replaces the endpoint and marks the instance as test
            // mode; without it the built-in endpoint is used and IsTestMode returns 0.
            if (!string.IsNullOrEmpty(webStampURL))
            {
                _urlV6 = webStampURL;
                _testMode = true;
            }

            string webStampAppId = Kernel32.GetPrivateProfileString(_WEBSTAMP, "APPID", configFilePath);
            if (!string.IsNullOrEmpty(webStampAppId))
            {
                _appId = webStampAppId;
            }

            ReadPreconfiguredProductItems(configFilePath);
        }

        /// <summary>
        /// Only version 6 is known; any other number yields an empty string.
        /// </summary>
        public string GetURL(int versionNumber)
        {
            String endpointUrl = "";

            if (versionNumber == 6)
                endpointUrl = _urlV6;

            return endpointUrl;
        }

        /// <summary>
        /// Reports the flag as an integer, 1 when a URL entry was found in the ini file.
        /// </summary>
        public int IsTestMode()
        {
            int retVal = 0; // 0 = false, 1 = true

            if (_testMode)
                retVal = 1;

            return retVal;
        }

        /// <summary>
        /// Splits the combined postcode and town at the first space: "3000 Bern" gives postcode
        /// 3000 and town Bern. With no space, or a space at the very start, the postcode becomes
        /// "." and the whole string is the town. Returns 1 in every case.
        /// </summary>
        public int SetSender(string senderName, string senderKontakt, string senderStrasse, string senderPLZOrt)
        {
            _senderName = senderName;
            _senderKontakt = senderKontakt;
            _senderStrasse = senderStrasse;

            if (senderPLZOrt.IndexOf(' ') > 0)
            {
                _senderPLZ = senderPLZOrt.Substring(0, senderPLZOrt.IndexOf(' '));
                // The town part starts at the space itself, so Trim removes it together with any
                // surrounding blanks.
                _senderOrt = senderPLZOrt.Substring(senderPLZOrt.IndexOf(' '), senderPLZOrt.Length - senderPLZOrt.IndexOf(' ')).Trim();
            }
            else
            {
                _senderPLZ = ".";
                _senderOrt = senderPLZOrt;
            }
            return 1;
        }

        public int OrderStamp5(bool preview,
                               string userid,
                               string password,
                               string language,
                               string firma,
                               string firmazusatz,
                               string anrede,
                               string name,
                               string vorname,
                               string adresse,
                               string zusatz,
                               string zip,
                               string city,
                               string kontakt,
                               string senderName,
                               string senderStrasse,
                               string senderPLZ,
                               string senderOrt,
                               int product,
                               out String message,
                               out String exception,
                               out String image64, out int width, out int height)
        {
            // Out values are set before the try so a failed call still hands back empty strings
            // and a zero size.
            message = String.Empty;
            exception = String.Empty;
            image64 = String.Empty;
            width = 0;
            height = 0;

            // Created outside the try so the catch can log whatever was filled in before the
            // failure.
            order_request request = new order_request();
            try
            {
                using (wsws_soap_api_v6Service soapService = new wsws_soap_api_v6Service())
                {
                    soapService.Url = _urlV6;

                    request.identification = CreateIdentification(language, userid, password);

                    //recipients
                    List<wsws_recipient_address> listAddresses = new List<wsws_recipient_address>();
                    wsws_recipient_address oneAddress = new wsws_recipient_address();
                    oneAddress.organization = firma;
                    oneAddress.company_addition = firmazusatz;
                    oneAddress.title = anrede;
                    oneAddress.firstname = vorname;
                    oneAddress.lastname = name;
                    oneAddress.addition = zusatz;
                    oneAddress.street = adresse;
                    oneAddress.zip = zip;
                    oneAddress.city = city;
                    oneAddress.reference = kontakt;
                    listAddresses.Add(oneAddress);
                    request.a_addresses = listAddresses.ToArray();

                    //sender
                    request.sender = new wsws_sender_address();
                    // The sender organization is the sender's own name, not the recipient's
                    // firma; both sender name fields are cut to 30 characters.
                    request.sender.organization = StringWithMaxLength(senderName, 30);
                    request.sender.lastname = StringWithMaxLength(senderName, 30);
                    request.sender.street = senderStrasse;
                    request.sender.zip = senderPLZ;
                    request.sender.city = senderOrt;

                    //product and print settings
                    request.product = product;
                    // Every order uses the same fixed settings: one PNG stamp, a constant print
                    // zone, media and start position, and fixed reference and comment texts.
                    request.single = false;
                    request.file_type = order_request_file_type.png;
                    request.print_zone = order_request_print_zone.Item2;
                    request.media = 1;
                    request.quantity = 1;
                    request.media_startpos = 0;
                    request.image = null;
                    request.post_product = false;
                    request.reference = "reference";
                    request.order_comment = "Kommentar";

                    //call service and fetch response
                    wsws_order responseOne;
                    // preview selects new_order_preview instead of new_order; both responses are
                    // read the same way.
                    if (preview) responseOne = soapService.new_order_preview(request);
                    else responseOne = soapService.new_order(request);

                    // Only the first stamp of the response is used; its print data is returned as
                    // Base64 together with its pixel size.
                    image64 = Convert.ToBase64String(responseOne.stamps[0].print_data);
                    width = responseOne.stamps[0].image_width_px;
                    height = responseOne.stamps[0].image_height_px;
                }
            }
            catch (Exception ex)
            {
                exception = ex.ToString();
                message = ex.Message;
                // Logs the operation name and endpoint, then the message, the full exception and
                // the masked request; nothing is written while no log file name is set.
                Log("WebService call {0} to the endpoint {1} caused an exception", preview ? "new_order_preview" : "new_order", _urlV6);
                Log(ex.Message);
                Log(ex.ToString());
                Log(Serialize(request));
                // Failure is 0 here, while GetProducts5 and GetBalance5 report -1.
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Returns how many offered products have a post_product_number in the configured list,
        /// with one line per match in productString, or -1 on failure. With no Product entries in
        /// the ini file the count is 0.
        /// </summary>
        public int GetProducts5(string userid,
                                string password,
                                string language,
                                out String message,
                                out String exception,
                                out String productString)
        {
            message = string.Empty;
            exception = string.Empty;
            productString = string.Empty;

            get_products_request request = new get_products_request();

            try
            {
                int numberOfProducts = 0;

                using (wsws_soap_api_v6Service soapService = new wsws_soap_api_v6Service())
                {
                    soapService.Url = _urlV6;
                    request.identification = CreateIdentification(language, userid, password);
                    // The masked request is logged before every call, not only after a failure.
                    Log(Serialize(request));
                    wsws_product[] products = soapService.get_products(request);
                    if (_logGetProcutList)
                    {
                        Log(Serialize(products));
                    }

                    foreach (wsws_product product in products)
                    {
                        // The filter checks post_product_number, while the output line reports the
                        // number field.
                        if (_productList.Contains(product.post_product_number))
                        {
                            // Example: a product named A with number 12 and size C5 adds the line
                            // "A|12|C5\n".
                            string productString2 = string.Format("{0}|{1}|{2}", product.name, product.number, product.size_din);
                            numberOfProducts++;
                            productString = productString + productString2 + "\n";
                            Log(string.Format("ProductUpdate: {0}", productString2));
                        }
                    }
                }

                return numberOfProducts;
            }
            catch (Exception ex)
            {
                exception = ex.ToString();
                message = ex.Message;
                Log("WebService call {0} to the endpoint {1} caused an exception", "get_products_request", _urlV6);
                Log(ex.Message);
                Log(ex.ToString());
                Log(Serialize(request));
                return -1;
            }
        }

        /// <summary>
        /// Returns 1 with the balance rendered by ToString on success, or -1 with the error text on
        /// failure.
        /// </summary>
        public int GetBalance5(string userid,
                               string password,
                               string language,
                               out String message,
                               out String exception,
                               out String balanceString)
        {
            message = string.Empty;
            exception = string.Empty;
            balanceString = string.Empty;

            get_info_billing_request request = new get_info_billing_request();

            try
            {
                using (wsws_soap_api_v6Service soapService = new wsws_soap_api_v6Service())
                {
                    soapService.Url = _urlV6;
                    request.identification = CreateIdentification(language, userid, password);
                    wsws_billing wsws_billingResult =  soapService.get_info_billing(request);
                    balanceString = wsws_billingResult.balance.ToString();
                }

                return 1;
            }
            catch (Exception ex)
            {
                exception = ex.ToString();
                message = ex.Message;
                Log("WebService call {0} to the endpoint {1} caused an exception", "get_info_billing_request", _urlV6);
                Log(ex.Message);
                Log(ex.ToString());
                Log(Serialize(request));
                return -1;
            }
        }

        /// <summary>
        /// Without both a user id and a password the identification carries only the application id
        /// and language. With them, the password is sent as its lowercase MD5 hex digest and
        /// encryption_typeSpecified is set so the XML serializer emits the encryption type.
        /// </summary>
        private wsws_identification CreateIdentification(string language, string userid, string password)
        {
            wsws_identification identification = new wsws_identification();
            identification.application = _appId;
            identification.language = GetWsLanguage5(language);
            if (!string.IsNullOrEmpty(userid) && !string.IsNullOrEmpty(password))
            {
                identification.userid = userid;
                identification.password = GetMd5Hash(password);
                identification.encryption_type = wsws_identification_encryption_type.md5;
                identification.encryption_typeSpecified = true;
            }

            return identification;
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "fr" and "it" map to their values, and anything
        /// else, including "FR" or null, falls back to German.
        /// </summary>
        private wsws_identification_language GetWsLanguage5(string language)
        {
            switch (language)
            {
                case "fr":
                    return wsws_identification_language.fr;
                case "it":
                    return wsws_identification_language.it;
                default:
                    return wsws_identification_language.de;
            }
        }

        /// <summary>
        /// Reads Product001, Product002 and so on until the first key that is missing or empty, so
        /// a gap in the numbering ends the list. A value that is not an integer is skipped without
        /// ending the loop.
        /// </summary>
        private void ReadPreconfiguredProductItems(string path)
        {
            //read settings from configuration File
            for (int index = 1; index <= _MAX_PRODUCT_ITEMS; index++)
            {
                string key = string.Format("Product{0:000}", index);
                string keyResult = Kernel32.GetPrivateProfileString("Products", key, path);
                if (string.IsNullOrEmpty(keyResult))
                    break;
                int product;
                if (int.TryParse(keyResult, out product))
                {
                    _productList.Add(product);
                }
            }
        }

        /// <summary>
        /// Null or empty messages are dropped, as is everything while no log file is available.
        /// </summary>
        void Log(string logMsg)
        {
            if (LogFile != null && !string.IsNullOrEmpty(logMsg))
            {
                LogFile.Append(logMsg);
            }
        }

        /// <summary>
        /// Writes only when a non-empty format string and at least one parameter are passed.
        /// </summary>
        void Log(string formatString, params object[] parameters)
        {
            if (LogFile != null && !string.IsNullOrEmpty(formatString) && parameters != null && parameters.Length > 0)
            {
                LogFile.Append(formatString, parameters);
            }
        }

        /// <summary>
        /// Takes effect only for instances whose log file has not been opened yet, since LogFile
        /// creates it once and keeps it.
        /// </summary>
        public void SetLogFileName(string logFileName)
        {
            theLogFileName = logFileName;
        }

        /// <summary>
        /// Creates the log file on first use from the static path, naming the writer after the
        /// assembly and class, for an assembly named X that is X.WebStamp. Returns null while no
        /// path is set.
        /// </summary>
        private LogFile LogFile
        {
            get
            {
                if (_logFile == null && !string.IsNullOrEmpty(theLogFileName))
                {
                    _logFile = new LogFile(theLogFileName, string.Format("{0}.{1}", typeof(WebStamp).Assembly.GetName().Name, typeof(WebStamp).Name));
                }

                return _logFile;
            }
        }

        private string Serialize(order_request request)
        {
            if (request != null)
            {
                XmlSerializer ser = new XmlSerializer(typeof(order_request));
                return GetString(request, ser);
            }
            return string.Empty;
        }

        private string Serialize(get_info_billing_request request)
        {
            if (request != null)
            {
                XmlSerializer ser = new XmlSerializer(typeof(get_info_billing_request));
                return GetString(request, ser);
            }
            return string.Empty;
        }

        private string Serialize(get_products_request request)
        {
            if (request != null)
            {
                XmlSerializer ser = new XmlSerializer(typeof(get_products_request));
                return GetString(request, ser);
            }
            return string.Empty;
        }

        /// <summary>
        /// Each Serialize overload returns an empty string for null input, and this one also for an
        /// empty array, which Log then drops.
        /// </summary>
        private string Serialize(wsws_product[] products)
        {
            if (products != null && products.Length > 0)
            {
                XmlSerializer ser = new XmlSerializer(typeof(wsws_product[]));
                return GetString(products, ser);
            }
            return string.Empty;
        }

        private string GetString(object request, XmlSerializer ser)
        {
            if (request != null && ser != null)
            {
                try
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        ser.Serialize(stream, request);
                        stream.Position = 0;
                        using (var sr = new StreamReader(stream))
                        {
                            string result = sr.ReadToEnd();
                            // Masks every occurrence of the application id and replaces
                            // lowercase-letter or digit content of a password element with
                            // PASSWORT; the digest from GetMd5Hash always fits that pattern.
                            result = result.Replace(_appId, "APPID");
                            result = Regex.Replace(result, @"(?<=<password>)[a-z\d]+(?=</password>)", "PASSWORT");
                            return result;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A serialization failure becomes a message for the log instead of a new
                    // exception inside the catch block that called it.
                    return string.Format("Serialization of {0} failed: {1}", request.GetType(), ex.Message);
                }
            }
            return string.Empty;
        }

        private void LogProductDetailsForDebug(wsws_product[] products)
        {
        }

        /// <summary>
        /// Produces the 32-character lowercase hex form of the 16-byte MD5 digest of the UTF-8
        /// bytes.
        /// </summary>
        private static string GetMd5Hash(string input)
        {
            // Bytes to store MD5 hash
            byte[] hash;

            using (MD5 md5Hash = MD5.Create())
            {
                // Convert our input string to a byte array
                byte[] unhashed = Encoding.UTF8.GetBytes(input);

                // Get our MD5 hash
                hash = md5Hash.ComputeHash(unhashed);
            }

            // Used to format our hex string
            StringBuilder sbHash = new StringBuilder();

            // Iterate through each byte of our MD5 hash    
            for (int i = 0; i < hash.Length; i++)
            {
                // Convert current byte to hex string and append to our StringBuilder
                sbHash.Append(hash[i].ToString("x2"));
            }

            // Return the String
            return sbHash.ToString();
        }

        /// <summary>
        /// Returns null or empty input unchanged and cuts longer strings to their first
        /// maxStringLength characters: a 35-character name becomes its first 30.
        /// </summary>
        private string StringWithMaxLength(string inputString, int maxStringLength)
        {
            if (!string.IsNullOrEmpty(inputString))
            {
                if (inputString.Length < maxStringLength)
                {
                    return inputString;
                }
                else
                    return inputString.Substring(0, maxStringLength);
            }
            return inputString;
        }

    }
}
