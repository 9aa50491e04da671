using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;

namespace Sellaza.Welletro.SystemAccess.Service.ServiceContracts
{
    /// <summary>
    /// Logs a user of a login domain in and returns the user token (its Token goes with every later call).
    /// </summary>
    [ServiceContract]
    public interface ISystemLoginService
    {
        [OperationContract]
        Task<UserTokenDTO> Login(string loginDomain, string userName, string password, string communityId, string uniqueDeviceId,
            string deviceName, string culture);
    }
}
