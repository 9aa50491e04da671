namespace DataAccess.SQLite
{
    using DataAccess.External.LanrelorIntermediateServer.Model;
    using DataAccess.Model;

    /// <summary>
    /// Reprenets the repository to define the methods to retive the CRM token details
    /// </summary>
    public interface ITokenDetailsRepository
    {
        /// <summary>
        /// Retrive the token details from the client DB
        /// </summary>
        /// <returns>Returns the token and the headers to be passed</returns>
        AuthTokenInput GetLicenseKeyFromDB();

        /// <summary>
        /// Retrive the CLient ID(CLUBID) details from the client DB
        /// </summary>
        /// <returns>Returns the client ID(CLUB ID) </returns>
        string GetCMClientIDFromDB();

        /// <summary>
        /// Will update the database with the current time , so next time when app is launched the update from server component will work depending on the availability of network
        /// </summary>
        void UpdateLastAccessedTime();

        /// <summary>
        /// Update the CM client id in CMDB file
        /// </summary>
        /// <param name="CMClientId">Returns the client ID(CLUB ID) that is returned from the server</param>
        void UpdateCMClientIDFromDB(string CMClientId);

        /// <summary>
        /// Update the installation details in the CMDB file
        /// </summary>
        void UpdateInstallationId(int clientId, string licenseKey);
    }
}
