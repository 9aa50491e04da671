namespace DataAccess.External.Contract
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DataAccess.External.LanrelorIntermediateServer.Model;
    /// <summary>
    /// Defines the contracts for lanrelor intermediate server
    /// </summary>
    public interface ILanrelorIntermediateServerClient
    {
        /// <summary>
        /// Launch the Third party user account
        /// </summary>
        /// <param name="authTokenInput">Input required to request the authentication token</param>
        /// <param name="appVersion">Client app version</param>
        Task<AuthTokenOutput> GetAuthToken(AuthTokenInput authTokenInput, string appVersion);

        /// <summary>
        /// Transfer features activated in current CLUB client to external intermediate server
        /// The intermediate server will then update the lanrelor(by recording , user and date of alteration)
        /// </summary>
        /// <param name="contactDetailsInput">Input required to send the activated packages to the server</param>
        /// <param name="token">Authentication token</param>
        /// <param name="appVersion">Client app version</param>
        Task<ContactDetailsOutput> SendContactDetails(ContactDetailsInput contactDetailsInput, string token, string appVersion);

        /// <summary>
        /// Transfer features activated in current CLUB client to external intermediate server
        /// The intermediate server will then update the lanrelor(by recording , user and date of alteration)
        /// </summary>
        /// <param name="contactDetailsInput">Input required to send the activated packages to the server</param>
        /// <param name="token">Authentication token</param>
        /// <param name="appVersion">Client app version</param>
        Task<ContactDetailsOutput> SendContactDetailsList(List<ContactDetailsInput> contactDetailsInput, string token, string appVersion);

        /// <summary>
        /// Transfer telephone area of all the CLUBS in current CLUB client to external intermediate server
        /// The intermediate server will then update the lanrelor(by recording , user and date of alteration)
        /// </summary>
        /// <param name="registrationDetailsInputsList">Input required to send the activated packages to the server</param>
        /// <param name="token">Authentication token</param>
        /// <param name="appVersion">Client app version</param>
        Task<ContactDetailsOutput> SendRegistrationDetailsList(List<RegistrationDetailsInput> registrationDetailsInputsList, string token, string appVersion);

        /// <summary>
        /// Transfer telephone area of single CLUB in current CLUB client to external intermediate server
        /// The intermediate server will then update the lanrelor(by recording , user and date of alteration)
        /// </summary>
        /// <param name="registrationDetails">Input required to send the activated packages to the server</param>
        /// <param name="token">Authentication token</param>
        /// <param name="appVersion">Client app version</param>
        Task<RegistrationDetailsOutput> SendRegistrationDetails(RegistrationDetailsInput registrationDetails, string token, string appVersion);

        /// <summary>
        /// Get the activated packages in current CLUB client to external intermediate server
        /// The intermediate server will then update the lanrelor(by recording , user and date of alteration)
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <param name="appVersion">Client app version</param>
        /// <param name="Language">Language</param>
        Task<PackagesAndModules> GetPackagesAndModules(string token, string appVersion, string Language);

        /// <summary>
        /// Get updated data from intermediate server 
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <param name="appVersion">Client app version</param>
        Task<ServerDataDetails> GetDataFromServer(string token, string appVersion);

        /// <summary>
        /// Get updated data from intermediate server 
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <param name="appversion">Client app version</param>
        /// <param name="lastUpdatedtime">Last Updated time</param>
        Task<ServerDataDetails> GetDataFromServerEX(string token, string appversion,  string lastUpdatedtime);

        /// <summary>
        /// Unlike every other member here, this is synchronous and takes no token or app version,
        /// so it can be called before a token exists.
        /// </summary>
        string GetMACAddress();

        /// <summary>
        /// Transfer Versions of packages available in the checked-out client to external intermediate server
        /// </summary>
        /// <param name="versionDetailsInputData">Input required to send the activated packages to the server</param>
        /// <param name="token">Authentication token</param>
        /// <param name="appVersion">Client app version</param>
        Task<VersionDetailsOutput> SendVersionDetails(VersionDetailsInput versionDetailsInputData, string token, string appVersion);

        /// <summary>
        /// Transfer migration details to external intermediate server
        /// </summary>
        /// <param name="clientapp">Input required to send the activated packages to the server</param>
        /// <param name="token">Authentication token</param>
        /// <param name="veersiondetails">Client app version</param>
        Task<ClientAppStatusOutput> SendMigrationStatus(ClientAppStatusInput clientapp, string token, string veersiondetails);

        /// <summary>
        /// Send extracted migration file from client to server DB
        /// </summary>
        /// <param name="migrateDataServerInput">Input required to send the file to write to server DB</param>
        /// <param name="LicenseKey">License number of the client club</param>
        /// <param name="token">Authentication token</param>
        /// <param name="fileName">File which is uploaded</param>
        /// <param name="appVersion">Client app version</param>
        Task<MigrateDataServerOutput> SendContactsDataFilesToServer(MigrateDataServerInput migrateDataServerInput, string LicenseKey, string token, string fileName, string appVersion);

        /// <summary>
        /// Send extracted migration file from client to server DB
        /// </summary>
        /// <param name="migrateDataServerInput">Input required to send the file to write to server DB</param>
        /// <param name="LicenseKey">License number of the client club</param>
        /// <param name="token">Authentication token</param>
        /// <param name="fileName">File which is uploaded</param>
        /// <param name="appVersion">Client app version</param>
        Task<MigrateDataServerOutput> SendFinancesDataFilesToServer(MigrateDataServerInput migrateDataServerInput, string LicenseKey, string token, string fileName, string appVersion);

        /// <summary>
        /// Get Migration details
        /// </summary>
        /// <param name="token">Authentication token</param>
        /// <param name="appVersion">Client app version</param>
        Task<MigrationDetailsOutput> GetMigrationData(string token, string appVersion);

        /// <summary>
        /// Transfer Basci CM details to external intermediate server
        /// </summary>
        /// <param name="appVersion">Client app version</param>
        /// <param name="CMBasics">Basic CM details to send to the server</param>
        /// <param name="token">Authentication token</param>
        Task<ContactDetailsOutput> SendBasciCMDetails(string appVersion, DataAccess.Model.CMDTO CMBasics, string token);
    }
}
