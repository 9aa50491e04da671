/*
 * Talks to the intermediate server over HTTP through IExternalProvider. Each public method builds
 * its URL from the domain, a slash, the caller's version segment and an endpoint path, then posts
 * or gets a model. The domain is fixed once in the constructor. After a successful contact,
 * registration or migration submission, the code fetches /data and stores the result through
 * IStatusDetailRepository, so local state follows the server. GetAuthToken posts with an empty
 * token, and its AuthTokenOutput has a Token field of the kind the other methods take as a
 * parameter. The model classes below define the JSON shapes sent and received.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace DataAccess.External.LanrelorIntermediateServer
{
    #region supress warnings
    #pragma warning disable IDE1006 
    #pragma warning disable IDE0044 
    #endregion

    using DataAccess.External.Contract;
    using DataAccess.External.Core.Contract;
    using DataAccess.External.LanrelorIntermediateServer.Model;
    using DataAccess.Model;
    using DataAccess.Model.Version;
    using DataAccess.SQLite;
    using DataAccess.SQLite.Status.Contract;
    using Infrastructure.Encryption;
    using Newtonsoft.Json;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Threading.Tasks;

    public class LanrelorIntermediateServerClient : ILanrelorIntermediateServerClient
    {
        private readonly IExternalProvider _externalProvider;
        private readonly IStatusDetailRepository _statusDetailRepository;
        private Configuration _configuration;
        /// <summary>
        /// Set only in the constructor and placed in front of every request URL. For example,
        /// domain D with version segment v2 gives the contact URL D/v2/contact.
        /// </summary>
        private string _domainUrl;
        /// <summary>
        /// Endpoint paths that follow the version segment. The code puts a slash only between the
        /// domain and the version, so each path carries its own leading slash.
        /// </summary>
        private const string TokenGenerateApiUrl = "/install";
        private const string ContactApiUrl = "/contact";
        private const string RegisterApiUrl = "/register";
        private const string PackagesAndModulesApiUrl = "/_meta";
        private const string GetDataApiUrl = "/data";
        private const string VersionApiUrl = "/version";
        private const string ContactMigrationApiUrl = "/contact-migrate";
        private const string FinanceMigrationApiUrl = "/finance-migrate";
        private const string MigrationDataApiUrl = "/migration";
        private const string StatusUpdateApiUrl = "/status";
        private const string V1Correction = "/v1correction";
        private string appVersion = "api/V" + Assembly.GetExecutingAssembly().GetName().Version.ToString();



        #region logging
        /// <summary>
        /// Static, so every client instance shares it. The "data" property set through SetProperty
        /// stays on this logger for later entries until it is set again.
        /// </summary>
        private static Logger log = LogManager.GetCurrentClassLogger();
        #endregion
        /// <summary>
        /// Picks the domain once. It uses the first line of FG_Debug/_url.txt under APPPath when
        /// that file exists, and otherwise the app setting LanreLorIntermediateServer:DomainUrl.
        /// </summary>
        public LanrelorIntermediateServerClient(IExternalProvider externalProvider, ITokenDetailsRepository tokenDetailsRepository, IStatusDetailRepository statusDetailRepository, Configuration configuration)
        {
            _externalProvider = externalProvider;
            _configuration = configuration;
            _statusDetailRepository = statusDetailRepository;
            // The debug file wins over configuration, so its presence alone redirects every
            // request; only its first line is read.
            if (File.Exists(Settings.EnvironMentVariables.APPPath + "//FG_Debug//_url.txt"))
            {
                StreamReader sr = new StreamReader(Settings.EnvironMentVariables.APPPath + "//FG_Debug//_url.txt");
                _domainUrl = sr.ReadLine();
            }
            else
            {
                _domainUrl = _configuration.AppSettings.Settings["LanreLorIntermediateServer:DomainUrl"].Value;
            }
        }

        /// <summary>
        /// Posts the mandator list to the correction endpoint and returns the server's answer
        /// mapped as for the contact list.
        /// </summary>
        public async Task<ContactDetailsOutput> SendBasciCMDetails(string appVersion, CMDTO CMBasics, string token)
        {
            var contactApiRelativeUrl = _domainUrl + "/" + appVersion + "/v1correction";
            log.Debug("Submitting Data");
            // PostWithErrorResponseAsync returns the raw body with a bool status instead of a
            // typed object, which lets Map pick between the success shape and the error shape.
            var contactResponse = await _externalProvider.PostWithErrorResponseAsync(contactApiRelativeUrl, token, CMBasics).ConfigureAwait(false);

            return Map(contactResponse);
        }
        private void WriteLogEx(string message)
        {
            var str = new StreamWriter(@"C:\FGLOg.txt");
            str.WriteLine(message);
            str.Close();
        }
        /// <summary>
        /// Fills the payload before posting: first client_identifier from GetCMClubId, then the
        /// mandator titles from the repository. It posts with string.Empty as the token and
        /// deserializes the reply as AuthTokenOutput.
        /// </summary>
        public async Task<AuthTokenOutput> GetAuthToken(AuthTokenInput authTokenInput, string appversion)

        {
            authTokenInput.client_identifier = GetCMClubId(authTokenInput.license_id);
            // The reassignment matters, because whatever instance the repository returns is the
            // one that gets posted.
            authTokenInput = GetMamndatorTitles(authTokenInput);
            string tokenGenerateApiRelativeUrl = _domainUrl + "/" + appversion + TokenGenerateApiUrl;
            log.SetProperty("data", tokenGenerateApiRelativeUrl);
            log.Debug("Token Generation ");

            return await _externalProvider.PostAsync<AuthTokenOutput>(tokenGenerateApiRelativeUrl, string.Empty, authTokenInput).ConfigureAwait(false);
        }

        public AuthTokenInput GetMamndatorTitles(AuthTokenInput input)
        {
            return _statusDetailRepository.GetClientAppMandatorTitles(input);
        }

        /// <summary>
        /// The parameter receives license_id. If the database already holds a non-empty id, that id
        /// is returned unchanged. Otherwise the method hashes the license id, a colon and the first
        /// MAC address, stores the hash and returns it, so later calls read the stored value.
        /// Example: license L1 with MAC 001A2B3C4D5E hashes the text L1:001A2B3C4D5E. Any exception
        /// inside is replaced by a new Exception that has no message.
        /// </summary>
        private string GetCMClubId(string authTokenInput)
        {
            try
            {
                var ID = _statusDetailRepository.GetCMClientIDFromDB();
                if (!string.IsNullOrEmpty(ID))
                    return ID;
                var MacAddress = GetMACAddress();
                var SecureID = EncryptionProvider.SHA256ToString(authTokenInput + ":" + MacAddress);
                _statusDetailRepository.UpdateCMClientIDFromDB(SecureID);
                return SecureID;
            }
            catch
            {
                throw new Exception();
            }

        }
        /// <summary>
        /// Walks the adapters in the order the OS reports them and keeps the first non-empty
        /// physical address. PhysicalAddress.ToString formats it as hex digits with no separators.
        /// If no adapter has an address, the result is an empty string, and the hash input then
        /// ends in a bare colon.
        /// </summary>
        public string GetMACAddress()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            String sMacAddress = string.Empty;
            foreach (NetworkInterface adapter in nics)
            {
                if (sMacAddress == String.Empty)// only return MAC Address from first card  
                {
                    IPInterfaceProperties properties = adapter.GetIPProperties();
                    sMacAddress = adapter.GetPhysicalAddress().ToString();
                }
            }
            return sMacAddress;
        }
        /// <summary>
        /// Single-contact variant. It posts the object unwrapped through the typed PostAsync, with
        /// no logging, no Map step and no /data refresh afterwards.
        /// </summary>
        public async Task<ContactDetailsOutput> SendContactDetails(ContactDetailsInput contactDetailsInput, string token, string appVersion)
        {
            var contactApiRelativeUrl = _domainUrl + "/" + appVersion + ContactApiUrl;

            return await _externalProvider.PostAsync<ContactDetailsOutput>(contactApiRelativeUrl, token, contactDetailsInput).ConfigureAwait(false);
        }
        /// <summary>
        /// Wraps the list in ContactDetailsInputDataModel.Data before posting. The log gets the URL
        /// followed by the bare list's JSON, not the wrapper's.
        /// </summary>
        public async Task<ContactDetailsOutput> SendContactDetailsList(List<ContactDetailsInput> contactDetailsInput, string token, string appVersion)
        {
            var contactApiRelativeUrl = _domainUrl + "/" + appVersion + ContactApiUrl;
            var InputDataModel = new ContactDetailsInputDataModel();
            InputDataModel.Data = contactDetailsInput;

            log.SetProperty("data", contactApiRelativeUrl + JsonConvert.SerializeObject(contactDetailsInput).ToString());
            log.Debug("Submitting Data");

            var contactResponse = await _externalProvider.PostWithErrorResponseAsync(contactApiRelativeUrl, token, InputDataModel).ConfigureAwait(false);
            // On success, the server's full data set is fetched and written locally before the
            // reply is mapped. If that fetch or insert throws, the exception propagates and Map is
            // not reached.
            if (contactResponse.Status == true)
            {
                var response = await GetDataFromServer(token, appVersion).ConfigureAwait(false);
                var update = _statusDetailRepository.InsertData(response);
            }

            return Map(contactResponse);
        }
        /// <summary>
        /// Same flow as SendContactDetailsList but with the register path and wrapper. The reply
        /// still goes through Map into ContactDetailsOutput, so error bodies are parsed as
        /// ContactErrorResponse.
        /// </summary>
        public async Task<ContactDetailsOutput> SendRegistrationDetailsList(List<RegistrationDetailsInput> registrationDetailsInputsList, string token, string appVersion)
        {
            var registerApiRelativeUrl = _domainUrl + "/" + appVersion + RegisterApiUrl;
            var registerDetailsInputDataModel = new RegisterDetailsInputDataModel();
            registerDetailsInputDataModel.Data = registrationDetailsInputsList;

            log.SetProperty("data", registerApiRelativeUrl + JsonConvert.SerializeObject(registrationDetailsInputsList).ToString());
            log.Debug("Submitting Registration Data");

            var registrationResponse = await _externalProvider.PostWithErrorResponseAsync(registerApiRelativeUrl, token, registerDetailsInputDataModel).ConfigureAwait(false);

            if (registrationResponse.Status == true)
            {
                var response = await GetDataFromServer(token, appVersion).ConfigureAwait(false);
                var update = _statusDetailRepository.InsertData(response);
            }
            return Map(registrationResponse);
        }

        /// <summary>
        /// Posts one registration unwrapped and, unlike the list variant, maps the reply through
        /// MapRegistration into RegistrationDetailsOutput.
        /// </summary>
        public async Task<RegistrationDetailsOutput> SendRegistrationDetails(RegistrationDetailsInput registrationDetailsInputsList, string token, string appVersion)
        {
            var registerApiRelativeUrl = _domainUrl + "/" + appVersion + RegisterApiUrl;

            log.SetProperty("data", registerApiRelativeUrl + JsonConvert.SerializeObject(registrationDetailsInputsList).ToString());
            log.Debug("Submitting Registration Data");

            var registrationResponse = await _externalProvider.PostWithErrorResponseAsync(registerApiRelativeUrl, token, registrationDetailsInputsList).ConfigureAwait(false);
            if (registrationResponse.Status == true)
            {
                var response = await GetDataFromServer(token, appVersion).ConfigureAwait(false);
                var update = _statusDetailRepository.InsertData(response);
            }
            return MapRegistration(registrationResponse);
        }

        /// <summary>
        /// Turns a raw response into a typed result without throwing. With status false, Content is
        /// parsed as RegistrationErrorResponse into ErrorDetails, which stays null if parsing
        /// fails. With status true, the whole object is replaced by Content parsed as
        /// RegistrationDetailsOutput. A null response or an unparsable success body yields the
        /// empty object created first.
        /// </summary>
        private RegistrationDetailsOutput MapRegistration(APIResponse response)
        {
            RegistrationDetailsOutput registrationOutDetail = new RegistrationDetailsOutput();
            try
            {
                if (response.Status == false)
                {
                    try
                    {
                        RegistrationErrorResponse errDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<RegistrationErrorResponse>(response.Content);
                        registrationOutDetail.ErrorDetails = errDetails;

                    }
                    catch (Exception e)
                    {

                    }
                }
                else
                    registrationOutDetail = Newtonsoft.Json.JsonConvert.DeserializeObject<RegistrationDetailsOutput>(response.Content);


                return registrationOutDetail;
            }
            catch (Exception e)
            {

            }
            return registrationOutDetail;
        }


        /// <summary>
        /// Same rules as MapRegistration, applied to the contact shapes. Callers get either a
        /// parsed output, an output holding only ErrorDetails, or the empty output; they never get
        /// an exception from mapping.
        /// </summary>
        private ContactDetailsOutput Map(APIResponse response)
        {
            ContactDetailsOutput contactDetailOut = new ContactDetailsOutput();
            try
            {
                if (response.Status == false)
                {
                    try
                    {
                        ContactErrorResponse errDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<ContactErrorResponse>(response.Content);
                        contactDetailOut.ErrorDetails = errDetails;

                    }
                    catch (Exception e)
                    {

                    }
                }

                else
                    contactDetailOut = Newtonsoft.Json.JsonConvert.DeserializeObject<ContactDetailsOutput>(response.Content);



                return contactDetailOut;
            }
            catch (Exception e)
            {

            }
            return contactDetailOut;
        }

        /// <summary>
        /// Lowercases Language and appends it as the lang query parameter, so DE gives a URL ending
        /// in /_meta?lang=de. A null Language throws before any request is made.
        /// </summary>
        public async Task<PackagesAndModules> GetPackagesAndModules(string token, string appVersion,string Language)
        {
            var packagesAndModulesApiRelativeUrl = _domainUrl + "/" + appVersion + PackagesAndModulesApiUrl;
            Language = Language.ToLower();
            packagesAndModulesApiRelativeUrl = packagesAndModulesApiRelativeUrl + "?lang=" + Language;

            var packageResponse = await _externalProvider.GetAsync<PackagesAndModules>(packagesAndModulesApiRelativeUrl, token).ConfigureAwait(false);

            return packageResponse;
        }

        /// <summary>
        /// Plain GET of /data. The submit methods call it after a successful post and pass the
        /// result to InsertData.
        /// </summary>
        public async Task<ServerDataDetails> GetDataFromServer(string token, string appVersion)
        {
            var serverDataApiRelativeUrl = _domainUrl + "/" + appVersion + GetDataApiUrl;

            var serverDataResponse = await _externalProvider.GetAsync<ServerDataDetails>(serverDataApiRelativeUrl, token).ConfigureAwait(false);

            return serverDataResponse;
        }

        /// <summary>
        /// Uses the same /data path, but as a POST whose body carries only lastupdated. The reply
        /// is read into the same ServerDataDetails shape as GetDataFromServer.
        /// </summary>
        public async Task<ServerDataDetails> GetDataFromServerEX(string token, string appVersion,string lastUpdatedtime)
        {
            VersionDetailsInput versionDetailsInput = new VersionDetailsInput();
            versionDetailsInput.lastupdated = lastUpdatedtime;
            var serverDataApiRelativeUrl = _domainUrl + "/" + appVersion + GetDataApiUrl;

            var serverDataResponse = await _externalProvider.PostAsync<ServerDataDetails>(serverDataApiRelativeUrl, token, versionDetailsInput).ConfigureAwait(false);

            return serverDataResponse;
        }

        /// <summary>
        /// Logs the URL together with the JSON payload, then posts to /version.
        /// </summary>
        public async Task<VersionDetailsOutput> SendVersionDetails(VersionDetailsInput versionDetailsInputData, string token, string appVersion)
        {
            var versionApiRelativeUrl = _domainUrl + "/" + appVersion + VersionApiUrl;
            log.SetProperty("data", versionApiRelativeUrl + JsonConvert.SerializeObject(versionDetailsInputData).ToString());
            log.Debug("Submitting Version Details ");

            var versionResponse = await _externalProvider.PostAsync<VersionDetailsOutput>(versionApiRelativeUrl, token, versionDetailsInputData).ConfigureAwait(false);

            return versionResponse;
        }

        /// <summary>
        /// Wraps the status in ClientAPPStatus2Server.clientapp, so the JSON nests it under that
        /// property, and posts it to /status.
        /// </summary>
        public async Task<ClientAppStatusOutput> SendMigrationStatus(ClientAppStatusInput clientapp, string token, string appversion)
        {
            ClientAPPStatus2Server clientAPP = new ClientAPPStatus2Server();
            clientAPP.clientapp = clientapp;
            var versionApiRelativeUrl = _domainUrl + "/" + appversion + StatusUpdateApiUrl;

            log.Debug("Submitting Migration status details ");

            var versionResponse = await _externalProvider.PostAsync<ClientAppStatusOutput>(versionApiRelativeUrl, token, clientAPP).ConfigureAwait(false);

            return versionResponse;
        }

        /// <summary>
        /// Uploads a migration file through CallRestNotesAttachment and acts on the string Status
        /// in the reply. A null reply returns null. A null Status with the message "token expired"
        /// shows a dialog and ends the process with exit code 1. "success" refreshes /data into the
        /// local store. "205" shows a reset dialog and exits the same way. Any other status is
        /// returned unchanged, and any exception ends in a null return.
        /// </summary>
        public async Task<MigrateDataServerOutput> SendContactsDataFilesToServer(MigrateDataServerInput migrateDataServerInput, string LicenseKey, string token, string fileName, string appVersion)
        {
            try
            {
                var migrationApiRelativeUrl = _domainUrl + "/" + appVersion + ContactMigrationApiUrl;
                log.SetProperty("data", migrationApiRelativeUrl + JsonConvert.SerializeObject(migrateDataServerInput).ToString());
                log.Debug("Migrating data to server");

                var migrationResponse = await _externalProvider.CallRestNotesAttachment(migrateDataServerInput, migrationApiRelativeUrl, token, fileName).ConfigureAwait(false);
                if (migrationResponse == null)
                    return null;
                if (migrationResponse.Status == null)
                {
                    // ToLower makes the match case-insensitive, so "Token Expired" also matches. A
                    // null message throws here, and the catch below turns that into a null result.
                    if (migrationResponse.message.ToLower().Equals("token expired"))
                    {
                        System.Windows.Forms.MessageBox.Show("Session timeout . Please restart the application");
                        System.Environment.Exit(1);
                    }
                }

                if (migrationResponse.Status == "success")
                {
                    var response = await GetDataFromServer(token, appVersion).ConfigureAwait(false);
                    var update = _statusDetailRepository.InsertData(response);

                }
                else if (migrationResponse.Status == "205")
                {
                    WriteLog("Reset from External provider - ");
                    WriteLog("External provider- URL --  SendContactsDataFilesToServer");
                    System.Windows.Forms.MessageBox.Show("The migration Process is being reset. Please restart the application");
                    log.Info("Migration proces is being reset from the server");
                    System.Environment.Exit(1);
                }
                return migrationResponse;
            }
            catch (Exception ex) { }
            return null;
        }
        private void WriteLog(string message)
        {
        }
        /// <summary>
        /// Finance counterpart of SendContactsDataFilesToServer, posting to /finance-migrate with
        /// the same status handling. Here the 205 check is a separate if, which behaves the same
        /// because Status cannot equal both strings.
        /// </summary>
        public async Task<MigrateDataServerOutput> SendFinancesDataFilesToServer(MigrateDataServerInput migrateDataServerInput, string LicenseKey, string token, string fileName, string appVersion)
        {
            try
            {
                var migrationApiRelativeUrl = _domainUrl + "/" + appVersion + FinanceMigrationApiUrl;
                log.SetProperty("data", migrationApiRelativeUrl + JsonConvert.SerializeObject(migrateDataServerInput).ToString());
                log.Debug("Migrating data to server");

                var migrationResponse = await _externalProvider.CallRestNotesAttachment(migrateDataServerInput, migrationApiRelativeUrl, token, fileName).ConfigureAwait(false);
                if (migrationResponse == null)
                {
                    return null;
                }
                if (migrationResponse.Status == null)
                {
                    if (migrationResponse.message.ToLower().Equals("token expired"))
                    {
                        System.Windows.Forms.MessageBox.Show("Session timeout . Please restart the application");
                        System.Environment.Exit(1);
                    }
                }

                if (migrationResponse.Status == "success")
                {
                    var response = await GetDataFromServer(token, appVersion).ConfigureAwait(false);
                    var update = _statusDetailRepository.InsertData(response);
                }
                if (migrationResponse.Status == "205")
                {
                    WriteLog("Reset from External provider - ");
                    WriteLog("External provider- URL --  SendContactsDataFilesToServer");
                    System.Windows.Forms.MessageBox.Show("The migration Process is being reset. Please restart the application");
                    log.Info("Migration proces is being reset from the server");
                    System.Environment.Exit(1);
                }
                return migrationResponse;
            }
            catch (Exception ex) { }
            return null;
        }
        /// <summary>
        /// GETs /migration through the provider's GetAsyncForMigration instead of GetAsync and
        /// returns its result unchanged.
        /// </summary>
        public async Task<MigrationDetailsOutput> GetMigrationData(string token, string appVersion)
        {
            var registerApiRelativeUrl = _domainUrl + "/" + appVersion + MigrationDataApiUrl;
            var migrationDataResponse = await _externalProvider.GetAsyncForMigration<MigrationDetailsOutput>(registerApiRelativeUrl, token).ConfigureAwait(false);
            return migrationDataResponse;
        }

    }
}

namespace DataAccess.External.LanrelorIntermediateServer.Model
{
    /// <summary>
    /// Raw reply from PostWithErrorResponseAsync. Map and MapRegistration choose the target type
    /// from Status and parse Content as JSON.
    /// </summary>
    public class APIResponse
    {
        public string Content { get; set; }
        public bool Status { get; set; }
    }

    /// <summary>
    /// Body of the /install post. Json.NET writes untagged properties under their own names, so
    /// license_id, clientId and mandators keep those keys, while the tagged properties are renamed.
    /// </summary>
    public class AuthTokenInput
    {
        public string license_id { get; set; }
        public int clientId { get; set; }
        public string mandators { get; set; }

        /// <summary>
        /// Filled by GetAuthToken from GetCMClubId before the request is sent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cm_client_id")]
        public string client_identifier { get; set; }

        [Newtonsoft.Json.JsonProperty("installation_id")]
        public string client_app_id { get; set; }

        [Newtonsoft.Json.JsonProperty("contact")]
        public ContactData ContactData { get; set; }

        [Newtonsoft.Json.JsonProperty("club_address")]
        public ClubContactData ClubContactData { get; set; }

        [Newtonsoft.Json.JsonProperty("clientInfo")]
        public ClientAppInfo clientInfo { get; set; }

    }
    /// <summary>
    /// Public fields rather than properties. Json.NET serializes public fields by default, and each
    /// attribute repeats its field's name, so the JSON keys equal the field names.
    /// </summary>
    public class ClientAppInfo
    {
        [Newtonsoft.Json.JsonProperty("APPConnectionString")]
        public string APPConnectionString;

        [Newtonsoft.Json.JsonProperty("AppVersion")]
        public string AppVersion;

        [Newtonsoft.Json.JsonProperty("CMVersion")]
        public string CMVersion;

        [Newtonsoft.Json.JsonProperty("OSInfo")]
        public string OSInfo;

        [Newtonsoft.Json.JsonProperty("AppInstallPath")]
        public string AppInstallPath;
    }

    public class MandatorTitle
    {
        public string title { get; set; }
    }

    /// <summary>
    /// Reply from /install. Json.NET matches keys to members without regard to case when reading,
    /// so Token, RefreshToken and message bind either way; status and errorCode are named
    /// explicitly.
    /// </summary>
    public class AuthTokenOutput
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }

        [Newtonsoft.Json.JsonProperty("status")]
        public string Status { get; set; }

        [Newtonsoft.Json.JsonProperty("errorCode")]
        public string ErrorCode { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// One contact submission item, sent alone by SendContactDetails or inside
    /// ContactDetailsInputDataModel.Data. The nested club, contact and club_address objects go out
    /// under those renamed keys, and the other properties under their own names.
    /// </summary>
    public class ContactDetailsInput
    {
        public int Id { get; set; }
        public int ContactId { get; set; }
        public int AddressId { get; set; }

        public int MandateId { get; set; }
        [Newtonsoft.Json.JsonProperty("club")]
        public ClubData ClubData { get; set; }

        [Newtonsoft.Json.JsonProperty("contact")]
        public ContactData ContactData { get; set; }

        [Newtonsoft.Json.JsonProperty("club_address")]
        public ClubContactData ClubContactData { get; set; }
        public string cm_mandate_id { get; set; }
        public string Desired_Date { get; set; }
        public string Desired_Time { get; set; }
    }
}
