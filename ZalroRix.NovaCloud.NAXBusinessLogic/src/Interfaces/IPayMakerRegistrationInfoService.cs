/*
 * Contract for fetching the installation's registration info asynchronously.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using System.Threading.Tasks;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IPayMakerRegistrationInfoService
    {
        Task<PayMakerRegistrationInfoDto> Get();
    }
}
