/*
 * Declares auth token creation for an app version, plus database reads and writes of the license
 * input and the CM client id.
 */
using DataAccess.External.LanrelorIntermediateServer.Model;

namespace Applications.Services.AuthTokenGeneration
{
    public interface ITokenGeneratorService
    {
        string GenerateAuthenticationToken(string appVersion);
        AuthTokenInput GetLicenseKeyFromDB();
        string GetCMClientIDFromDB();
        void UpdateCMClientIDFromDB(string CMClientid);
    }
}
