/*
 * Contract for registering services of the installation's users in the cloud. It has flags for any
 * service, payment and address registrations and builds the registration info for a user, service
 * type and registration type. Register, deregister and recover-all run asynchronously and return a
 * ReturnCode, and the recover-all call is given the code for the case of no service registration.
 * It also checks whether an old user id belongs to a cloud user.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IServiceRegistration
    {
        bool HasServiceRegistration { get; }
        bool HasPaymentServiceRegistration { get; }
        bool HasAddressServiceRegistration { get; }
        ICryptoService CryptoService { get; }
        ServiceRegistrationInfoDto GetRegistrationInfo(int userId, ServiceType serviceType, RegistrationTypes registrationType);
        Task<ReturnCode> Register(int userId, ServiceType serviceType, ServiceRegistrationInfoDto registrationInfo);
        Task<ReturnCode> Deregister(int userId, ServiceType serviceType, ServiceRegistrationInfoDto registrationInfo);
        Task<ReturnCode> RecoverAllServiceRegistrations(ReturnCode returnCodeOnNoServiceRegistration);
        bool IsANovaUser(int payMakerOldUserId);
    }
}
