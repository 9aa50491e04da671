/*
 * Declares fetching version data for given details, running one query, reading the db version, and
 * a table check that returns an int.
 */
using Applications.DTO.Version;

namespace Applications.Services.VersionControl.Contract
{
    public interface IVersionControlService
    {
        ServerVersionDTO GetVersionData(VersionDetailsDTO versionDetailsDTO, string appVersion);
        int ExecuteQueryFromServer(string query);
        string GetDbVersion();
        int IsTableAvailable(string query);
    }
}
