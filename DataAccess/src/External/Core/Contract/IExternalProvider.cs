namespace DataAccess.External.Core.Contract
{
    using System.Net.Http;
    using System.Threading.Tasks;
   
    /// <summary>
    /// Defines the core methods to be used for making API call
    /// </summary>
    public interface IExternalProvider
    {
        /// <summary>
        /// Get will trigger the API call to the external http resource
        /// </summary>
        /// <typeparam name="T">Response type </typeparam>
        /// <param name="uri">url to call</param>
        /// <param name="token">The authentication token to use for accessing the external resource</param>
        Task<T> GetAsync<T>(string uri, string token);

        /// <summary>
        /// Differs from GetAsync in one way: a successful body that cannot be deserialized into T
        /// does not throw, and T is filled from a fixed body whose status is "clear".
        /// </summary>
        Task<T> GetAsyncForMigration<T>(string uri, string token);

        /// <summary>
        /// Post will trigger the API call to the external http resource
        /// </summary>
        /// <param name="relativeUrl">URI which needs to be posted</param>
        /// <param name="token">The authentication token to use for accessing the external resource</param>
        /// <param name="payload">Object which include data to post</param>
        Task<HttpResponseMessage> PostAsync(string relativeUrl, string token, object payload);

        /// <summary>
        /// Post will trigger the API call to the external http resource
        /// </summary>
        /// <param name="relativeUrl">URI which needs to be posted</param>
        /// <param name="token">The authentication token to use for accessing the external resource</param>
        /// <param name="payload">Object which include data to post</param>
        Task<T> PostAsync<T>(string relativeUrl, string token, object payload);

        /// <summary>
        /// Post will trigger the API call to the external http resource
        /// </summary>
        /// <param name="relativeUrl">URI which needs to be posted</param>
        /// <param name="token">The authentication token to use for accessing the external resource</param>
        /// <param name="payload">Object which include data to post</param>
        Task<LanrelorIntermediateServer.Model.APIResponse> PostWithErrorResponseAsync(string relativeUrl, string token, object payload);

        /// <summary>
        /// Uploads the file at fileName as multipart field dbexport. Retries only after a 401, with
        /// a refreshed token. Returns Status "205" when the server answers 205, and null when every
        /// attempt got 401.
        /// </summary>
        Task<LanrelorIntermediateServer.Model.MigrateDataServerOutput> CallRestNotesAttachment(LanrelorIntermediateServer.Model.MigrateDataServerInput migrateDataServerInput, string relativeUrl, string token, string fileName);

    }
}
