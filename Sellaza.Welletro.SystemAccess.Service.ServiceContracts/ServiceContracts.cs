using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.Administration.Service.DataContracts;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;

namespace Sellaza.Welletro.SystemAccess.Service.ServiceContracts
{
    /// <summary>
    /// Checks a session token id and returns the user token with the connection strings of its login domain.
    /// </summary>
    [ServiceContract]
    public interface ISystemTokenService
    {
        [OperationContract]
        Task<AuthenticationTokenDTO> Authenticate(string tokenId);
    }

    /// <summary>
    /// The licences and features of the caller's login domain.
    /// </summary>
    [ServiceContract]
    public interface ISystemAccessService
    {
        [OperationContract]
        Task<LicenseInfosDTO> GetLicenseInfos();
    }
}
