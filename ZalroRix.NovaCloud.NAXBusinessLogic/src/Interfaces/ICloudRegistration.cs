/*
 * Contract for the installation's cloud registration. It reads the current registration and
 * installation info and requests a registration code for a license key. Register, deregister and
 * two recovery overloads run asynchronously and return a ReturnCode; it also exposes an
 * ICryptoService.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface ICloudRegistration
    {
        PayMakerRegistrationInfoDto PayMakerRegistrationInfo { get; }
        RegistrationDto GetRegistration();
        Task<RegistrationTokenDTO> RequestRegistrationCode(string licenseKey);
        Task<ReturnCode> Register(RegistrationDto registration);
        Task<ReturnCode> Deregister(RegistrationDto registration);
        Task<ReturnCode> RecoverRegistrationInfo(RegistrationDto registration);
        Task<ReturnCode> RecoverRegistrationInfo(string registrationCode, string licenseText);
        ICryptoService CryptoService { get; }
    }
}
