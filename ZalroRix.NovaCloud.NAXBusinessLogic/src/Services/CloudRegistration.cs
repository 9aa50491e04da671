/*
 * Keeps this installation's single cloud registration in step between the local database and the
 * remote maker connector registration service. Each remote operation resolves INovaWCFServices,
 * opens a disposable registration client for the call, and writes the outcome locally through
 * AddOrUpdateRegistration or DeleteRegistration only when the service answers Success. Register
 * and both recover methods mark the passed or rebuilt RegistrationDto Active and store the
 * technical user id the service returns. Failures are logged and their code goes back to the
 * caller. PayMakerRegistrationInfo is fetched on first read and kept for the life of the instance.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.Communication;
using ZalroRix.Shared.Core.Log;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class CloudRegistration : ServiceBase, ICloudRegistration
    {
        /// <summary>
        /// Null until PayMakerRegistrationInfo is first read; after that it holds either the
        /// fetched info or an empty DTO, so a failed fetch is not retried by this instance.
        /// </summary>
        private PayMakerRegistrationInfoDto _payMakerRegistrationInfo;

        internal CloudRegistration(IServiceLocator serviceLocator) : base(serviceLocator) { }

        /// <summary>
        /// straight proxy property, not singleton!
        /// </summary>
        public ICryptoService CryptoService => ServiceLocator.Resolve<ICryptoService>();

        public PayMakerRegistrationInfoDto PayMakerRegistrationInfo
        {
            get
            {
                // RetrievePayMakerRegistrationInfo never returns null, so the ?? calls it only on
                // the first read and every later read returns the cached object.
                _payMakerRegistrationInfo = _payMakerRegistrationInfo ?? RetrievePayMakerRegistrationInfo();
                return _payMakerRegistrationInfo;
            }
        }

        public RegistrationDto GetRegistration()
        {
            using (var repository = ServiceLocator.Resolve<IPersistenceService>().Resolve<IRegistrationRepository>())
                return repository.GetFirst().ToModel();
        }

        public void AddOrUpdateRegistration(RegistrationDto registration)
        {
            if (registration == null)
                throw new ArgumentNullException("registration");
            // The add-or-update and the Save both run inside one unit of work, which is disposed
            // when the block ends.
            using (var unitOfWork = UnitOfWork)
            {
                unitOfWork.Registrations.AddOrUpdate(registration.ToEntity());
                unitOfWork.Save();
            }
        }

        public void DeleteRegistration(RegistrationDto registration)
        {
            if (registration == null)
                throw new ArgumentNullException("registration");

            using (var unitOfWork = UnitOfWork)
            {
                var repository = unitOfWork.Registrations;
                // The entity is looked up again by Id inside this unit of work rather than built
                // from the DTO, so only the Id of the passed registration is used for the
                // deletion.
                var entity = repository.Get(registration.Id);
                repository.Remove(entity);
                unitOfWork.Save();
            }
        }

        public async Task<RegistrationTokenDTO> RequestRegistrationCode(string licenseKey)
        {
            var service = ServiceLocator.Resolve<INovaWCFServices>();

            using (var client = service.Resolve<IMakerConnectorCloudRegistrationService>())
            {
                // Awaiting inside the using block keeps the client open until the remote call
                // finishes; returning the task unawaited would dispose the client while the call
                // is still running.
                return await client.Methods.RequestRegistrationToken(licenseKey);
            }
        }

        public async Task<ReturnCode> Deregister(RegistrationDto registration)
        {
            var service = ServiceLocator.Resolve<INovaWCFServices>();

            using (var client = service.Resolve<IMakerConnectorCloudRegistrationService>())
            {
                // The stored code, license key and encrypted password are sent to the service, and
                // the fourth argument is passed as false.
                var returnCode = await client.Methods.Deregister(registration.Code, registration.LicenseKey, registration.EncryptedPassword, false);
                // Only a Success code removes the local record and clears the cached user token.
                // Any other code leaves local state as it was and is returned to the caller.
                if (returnCode == ReturnCode.Success)
                {
                    // we can remove everything from the DB at this state
                    DeleteRegistration(registration);
                    service.ClearCachedUserToken();                    
                }
                return returnCode;
            }
        }

        /// <summary>
        /// Blocks the calling thread on the service task through Result, because the property
        /// getter that calls this method is synchronous.
        /// </summary>
        private PayMakerRegistrationInfoDto RetrievePayMakerRegistrationInfo()
        {
            // Get returns no task at all when there is no licence key.
            var registrationInfo = ServiceLocator.Resolve<IPayMakerRegistrationInfoService>().Get()?.Result;

            // A missing task and a null result both become an empty DTO, so readers of
            // PayMakerRegistrationInfo never get null.
            if (registrationInfo == null) registrationInfo = new PayMakerRegistrationInfoDto();

            return registrationInfo;
        }

        public async Task<ReturnCode> Register(RegistrationDto registration)
        {
            var service = ServiceLocator.Resolve<INovaWCFServices>();

            using (var client = service.Resolve<IMakerConnectorCloudRegistrationService>())
            {
                // Email, FirstName, LastName and Phone become the contact person fields. The
                // PayMaker installation id and name become InstallationId and InstallationName,
                // and Code is sent as RegistrationToken.
                var model = new RegistrationRequestDTO()
                {
                    City = registration.City,
                    CompanyName = registration.CompanyName,
                    ContactPersonEmail = registration.Email,
                    ContactPersonFirstName = registration.FirstName,
                    ContactPersonLastName = registration.LastName,
                    ContactPersonPhone = registration.Phone,
                    Country = registration.Country,
                    Street = registration.Street,
                    HouseNumber = registration.HouseNumber,
                    PostalCode = registration.PostalCode,
                    EncryptedPassword = registration.EncryptedPassword,
                    InstallationId = registration.PayMakerInstallationId,
                    InstallationName = registration.PayMakerInstallationName,
                    LicenseKey = registration.LicenseKey,
                    RegistrationToken = registration.Code
                };

                var registrationDTO = await client.Methods.Register(model);

                // On Success the technical user id from the response is copied onto the caller's
                // own registration object, which is also set Active and then stored, so the caller
                // sees these changes.
                if (registrationDTO.ReturnCode == ReturnCode.Success)
                {
                    registration.TechnicalUserId = registrationDTO.TechnicalUserId;
                    registration.State = RegistrationStates.Active;
                    // everything went fine, we have all we need and can activate a registration
                    AddOrUpdateRegistration(registration);
                }
                else
                {
                    // A failure is logged at Fatal level and nothing is written locally.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal, LogManager.LogType.DB, $"CloudRegistration - ReturnCode: {registrationDTO.ReturnCode}");
                }
                return registrationDTO.ReturnCode;
            }
        }

        /// <summary>
        /// Tries a normal registration first and recovers the technical user id only if the service
        /// reports the user as already registered. Success from Register returns Success.
        /// UserAlreadyRegistered returns whatever the recovery call returns. Any other code is
        /// logged and Fail is returned in its place.
        /// </summary>
        public async Task<ReturnCode> RecoverRegistrationInfo(RegistrationDto registration)
        {
            var service = ServiceLocator.Resolve<INovaWCFServices>();

            using (var client = service.Resolve<IMakerConnectorCloudRegistrationService>())
            {
                var model = new RegistrationRequestDTO()
                {
                    City = registration.City,
                    CompanyName = registration.CompanyName,
                    ContactPersonEmail = registration.Email,
                    ContactPersonFirstName = registration.FirstName,
                    ContactPersonLastName = registration.LastName,
                    ContactPersonPhone = registration.Phone,
                    Country = registration.Country,
                    Street = registration.Street,
                    HouseNumber = registration.HouseNumber,
                    PostalCode = registration.PostalCode,
                    EncryptedPassword = registration.EncryptedPassword,
                    InstallationId = registration.PayMakerInstallationId,
                    InstallationName = registration.PayMakerInstallationName,
                    LicenseKey = registration.LicenseKey,
                    RegistrationToken = registration.Code
                };

                var registrationDTO = await client.Methods.Register(model);
                if (registrationDTO.ReturnCode != ReturnCode.Success)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal, LogManager.LogType.DB, $"CloudRegistration - ReturnCode: {registrationDTO.ReturnCode}");
                }
                if (registrationDTO.ReturnCode == ReturnCode.Success)
                {
                    registration.TechnicalUserId = registrationDTO.TechnicalUserId;
                    registration.State = RegistrationStates.Active;
                    // everything went fine, we have all we need and can activate a registration
                    AddOrUpdateRegistration(registration);
                    return ReturnCode.Success;
                }
                else if (registrationDTO.ReturnCode == ReturnCode.UserAlreadyRegistered)
                {
                    // customer already registered, we now need to recover our technical user id
                    var recoveredRegistrationResult = await client.Methods.RecoverRegistrationInfo(registration.Code, registration.LicenseKey);
                    // Recovery sends the local Code and LicenseKey; on success the recovered
                    // technical user id is set on the registration before it is stored.
                    if (recoveredRegistrationResult.ReturnCode == ReturnCode.Success)
                    {
                        registration.TechnicalUserId = recoveredRegistrationResult.TechnicalUserId;
                        registration.State = RegistrationStates.Active;

                        // everything went fine, we have all we need and can activate a registration
                        AddOrUpdateRegistration(registration);
                    }
                    else if (registrationDTO.ReturnCode != ReturnCode.Success)
                    {
                        // In this branch registrationDTO holds UserAlreadyRegistered, so every
                        // failed recovery reaches this log line.
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal, LogManager.LogType.DB, $"Cloud RecoverRegistrationInfo - ReturnCode: {recoveredRegistrationResult.ReturnCode}");
                    }
                    return recoveredRegistrationResult.ReturnCode;
                }

                // Reached only for codes other than Success and UserAlreadyRegistered; the
                // service's own code was already logged above.
                return ReturnCode.Fail;
            }
        }

        /// <summary>
        /// Unlike the DTO overload, this one does not call Register: the registration is rebuilt
        /// entirely from the recovery result.
        /// </summary>
        public async Task<ReturnCode> RecoverRegistrationInfo(string registrationCode, string licenseText)
        {
            // Empty strings are rejected the same way as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(registrationCode))
                throw new ArgumentNullException("registrationCode");

            if (string.IsNullOrEmpty(licenseText))
                throw new ArgumentNullException("licenseText");

            // Despite its name, this variable holds the INovaWCFServices instance, not the service
            // locator.
            var serviceLocator = ServiceLocator.Resolve<INovaWCFServices>();
            using (var client = serviceLocator.Resolve<IMakerConnectorCloudRegistrationService>())
            {
                var recoverRegistrationResult = await client.Methods.RecoverRegistrationInfo(registrationCode, licenseText);
                if (recoverRegistrationResult.ReturnCode == ReturnCode.Success)
                {
                    var registration = recoverRegistrationResult.ToRegistrationDto();
                    // The code passed in is set on the rebuilt registration so it is stored with
                    // it, since Deregister later sends registration.Code to the service.
                    registration.Code = registrationCode;
                    registration.State = RegistrationStates.Active;

                    // everything went fine, we have all we need and can activate a registration
                    AddOrUpdateRegistration(registration);
                    // After the registration is stored, all service registrations are recovered as
                    // well, and their result, not plain Success, becomes this method's return
                    // value.
                    return await ServiceLocator.Resolve<IServiceRegistration>().RecoverAllServiceRegistrations(ReturnCode.Success);
                }
                else
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Fatal, LogManager.LogType.DB, $"Cloud RecoverRegistrationInfo - ReturnCode: {recoverRegistrationResult.ReturnCode}");
                }
                // Reached only when recovery fails; the service's code is returned as it is.
                return recoverRegistrationResult.ReturnCode;
            }
        }
    }
}
