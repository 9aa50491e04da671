using System.Collections.Generic;
using Newtonsoft.Json;

namespace DataAccess.External.LanrelorIntermediateServer.Model
{
    public class ContactDetailsOutput
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }

        public string message { get; set; }

        public ContactErrorResponse ErrorDetails { get; set; }
    }

    /// <summary>
    /// Body of a refused contact request.
    /// </summary>
    public class ContactErrorResponse
    {
        public string status { get; set; }
        public int errorCode { get; set; }
        public string message { get; set; }
    }

    public class RegistrationDetailsOutput
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }

        public string message { get; set; }

        public RegistrationErrorResponse ErrorDetails { get; set; }
    }

    /// <summary>
    /// Body of a refused registration; data lists the refused clubs.
    /// </summary>
    public class RegistrationErrorResponse
    {
        public string status { get; set; }
        public int errorCode { get; set; }
        public string message { get; set; }
        public List<RegistrationErrorData> data { get; set; }
    }

    public class RegistrationErrorData
    {
        public string club_identifier { get; set; }
    }

    public class PackagesAndModules
    {
        public string message { get; set; }
        public List<Package> Packages { get; set; }
        public List<Module> Modules { get; set; }
    }

    public class Package
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Price { get; set; }
        public int Setup_Fee { get; set; }
    }

    public class Module
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Price { get; set; }
        public int Setup_Price { get; set; }
    }

    public class VersionDetailsOutput
    {
        public string app_version { get; set; }
        public string app_location { get; set; }
        public string api_version { get; set; }
        public string db_version { get; set; }
        public string updater_version { get; set; }
        public List<string> db_query { get; set; }
        public string message { get; set; }
    }

    public class ClientAppStatusOutput
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }

        public string message { get; set; }
    }

    /// <summary>
    /// Answer to a migration file upload: the status and the migration state of the mandators.
    /// </summary>
    public class MigrateDataServerOutput
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }

        public string message { get; set; }

        public MigrationDetailsOutput data { get; set; }
    }

    /// <summary>
    /// Migration state per mandator; status is "clear" when the server has none.
    /// </summary>
    public class MigrationDetailsOutput
    {
        public string status { get; set; }
        public MigrationData contact { get; set; }
        public MigrationData finance { get; set; }
    }

    public class MigrationData
    {
        public List<Mandator> mandator { get; set; }
        public List<Cddf> cddf { get; set; }
    }

    public class Mandator
    {
        public int mandator { get; set; }
        public string uploaded_at { get; set; }
        public string status { get; set; }
    }

    /// <summary>
    /// State of the published data form (CDDF) of one mandator.
    /// </summary>
    public class Cddf
    {
        public int mandator_id { get; set; }
        public string status { get; set; }
        public string link { get; set; }
        public string customer_filledon { get; set; }
        public string admin_filledon { get; set; }
    }
}
