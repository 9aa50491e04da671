// Stand-in for the NovaCloud services: cloud registration of an installation, its login and the service registrations of
// its mandators.
using System;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using Sellaza.Welletro.SystemAccess.Service.ServiceContracts;

namespace NovaCloudServer
{
    internal class CloudRegistrationService : IMakerConnectorCloudRegistrationService
    {
        /// <summary>
        /// Issues a registration code for the licence; it is written to the console, which stands in for the mail to the
        /// licence holder. The licence itself is not checked here.
        /// </summary>
        public Task<RegistrationTokenDTO> RequestRegistrationToken(string licenseKey)
        {
            lock (CloudStore.Lock)
            {
                if (string.IsNullOrEmpty(licenseKey))
                {
                    return Task.FromResult(new RegistrationTokenDTO { ReturnCode = ReturnCode.LicenseNotFound });
                }

                string code = CloudStore.NewCode();
                CloudStore.Codes[licenseKey] = code;
                Console.WriteLine("Registration code for licence {0}: {1}", licenseKey, code);
                return Task.FromResult(new RegistrationTokenDTO { ReturnCode = ReturnCode.Success });
            }
        }

        public Task<RegistrationDTO> Register(RegistrationRequestDTO registration)
        {
            lock (CloudStore.Lock)
            {
                ReturnCode code = CheckCode(registration.RegistrationToken, registration.LicenseKey);
                if (code == ReturnCode.Success && CloudStore.Installations.Any(i => i.Request.LicenseKey == registration.LicenseKey))
                {
                    code = ReturnCode.UserAlreadyRegistered;
                }

                if (code != ReturnCode.Success)
                {
                    return Task.FromResult(new RegistrationDTO { ReturnCode = code });
                }

                var installation = new Installation { Request = registration, TechnicalUserId = "technical-" + Guid.NewGuid().ToString("N"), UserId = Guid.NewGuid() };
                CloudStore.Installations.Add(installation);
                return Task.FromResult(new RegistrationDTO { ReturnCode = ReturnCode.Success, TechnicalUserId = installation.TechnicalUserId });
            }
        }

        public Task<RegistrationInfoDTO> RecoverRegistrationInfo(string registrationToken, string licenseKey)
        {
            lock (CloudStore.Lock)
            {
                var installation = Find(registrationToken, licenseKey);
                if (installation == null)
                {
                    return Task.FromResult(new RegistrationInfoDTO { ReturnCode = CheckCode(registrationToken, licenseKey) == ReturnCode.Success ? ReturnCode.CantFindRegistration : CheckCode(registrationToken, licenseKey) });
                }

                var r = installation.Request;
                return Task.FromResult(new RegistrationInfoDTO
                {
                    ReturnCode = ReturnCode.Success, TechnicalUserId = installation.TechnicalUserId, CompanyName = r.CompanyName, PostalCode = r.PostalCode,
                    City = r.City, Country = r.Country, Street = r.Street, HouseNumber = r.HouseNumber, ContactPersonLastName = r.ContactPersonLastName,
                    ContactPersonFirstName = r.ContactPersonFirstName, ContactPersonEmail = r.ContactPersonEmail, ContactPersonPhone = r.ContactPersonPhone,
                    PayMakerInstallationId = r.InstallationId ?? Guid.Empty, LicenseKey = r.LicenseKey, PayMakerInstallationName = r.InstallationName,
                    EncryptedPassword = r.EncryptedPassword
                });
            }
        }

        public Task<ReturnCode> Deregister(string registrationToken, string licenseKey, string encryptedPassword, bool force)
        {
            lock (CloudStore.Lock)
            {
                var installation = Find(registrationToken, licenseKey);
                if (installation == null)
                {
                    return Task.FromResult(ReturnCode.CantFindRegistration);
                }

                if (!CloudStore.SamePassword(installation.Request.EncryptedPassword, encryptedPassword, true))
                {
                    return Task.FromResult(ReturnCode.InvalidCredentials);
                }

                if (installation.ServiceRegistrations.Any() && !force)
                {
                    return Task.FromResult(ReturnCode.ActiveServiceRegistrations);
                }

                CloudStore.Installations.Remove(installation);
                return Task.FromResult(ReturnCode.Success);
            }
        }

        private static ReturnCode CheckCode(string registrationToken, string licenseKey)
        {
            if (string.IsNullOrEmpty(licenseKey) || !CloudStore.Codes.ContainsKey(licenseKey))
            {
                return CloudStore.Codes.ContainsValue(registrationToken ?? string.Empty) ? ReturnCode.WrongLicenseKey : ReturnCode.RegistrationTokenNotFound;
            }

            return CloudStore.Codes[licenseKey] == registrationToken ? ReturnCode.Success : ReturnCode.WrongRegistrationToken;
        }

        private static Installation Find(string registrationToken, string licenseKey) =>
            CheckCode(registrationToken, licenseKey) == ReturnCode.Success
                ? CloudStore.Installations.FirstOrDefault(i => i.Request.LicenseKey == licenseKey)
                : null;
    }

    internal class LoginService : ISystemLoginService
    {
        /// <summary>
        /// The technical user of a registered installation logs in with the password it registered; the token then goes
        /// with its calls to the other services.
        /// </summary>
        public Task<UserTokenDTO> Login(string loginDomain, string userName, string password, string communityId, string uniqueDeviceId,
            string deviceName, string culture)
        {
            lock (CloudStore.Lock)
            {
                var installation = CloudStore.Installations.FirstOrDefault(i => i.TechnicalUserId == userName);
                if (installation == null || !CloudStore.SamePassword(installation.Request.EncryptedPassword, password, false))
                {
                    return Task.FromResult<UserTokenDTO>(null);
                }

                string token = Guid.NewGuid().ToString("N");
                CloudStore.Sessions[token] = installation;
                return Task.FromResult(new UserTokenDTO { UserId = installation.UserId, Token = token, TimeStamp = DateTime.Now, ExpirationWait = 3600 });
            }
        }
    }

    internal class ServiceRegistrationService : IMakerConnectorServiceRegistrationService
    {
        /// <summary>
        /// Registers a mandator for a service with its administrator (a cloud user per e-mail address of the
        /// installation), who gets the service's administrator permission.
        /// </summary>
        public Task<ServiceRegistrationDTO> Register(ServiceRegistrationRequestDTO registration)
        {
            lock (CloudStore.Lock)
            {
                var installation = CloudStore.Caller();
                if (installation.ServiceRegistrations.Any(r => r.MandatorId == registration.MandatorId && r.ServiceType == registration.ServiceType))
                {
                    return Task.FromResult(new ServiceRegistrationDTO { ReturnCode = ReturnCode.ServiceRegistrationAlreadyExists });
                }

                var users = CloudStore.Table(registration.MandatorId, ObjectType.User);
                var user = users.Values.Select(o => (UserDTO)o.Dto).FirstOrDefault(u => u.NovaUserName == registration.NovaUserEmail)
                    ?? new UserDTO { MakerId = Guid.NewGuid(), NovaId = Guid.NewGuid(), NovaUserName = registration.NovaUserEmail, CreationDate = DateTime.Now, Operation = DatabaseOperationType.Added };
                var info = new ServiceRegistrationInfoDTO
                {
                    ServiceRegistrationId = Guid.NewGuid(), ServiceType = registration.ServiceType, MandatorId = registration.MandatorId,
                    MandatorDescription = registration.MandatorDescription, NovaUserEmail = registration.NovaUserEmail,
                    EncryptedPassword = registration.EncryptedPassword, NovaUserId = user.NovaId,
                    UserFriendlymandatorId = registration.MandatorId.ToString("N").Substring(0, 8).ToUpperInvariant()
                };
                var permission = new PermissionDTO
                {
                    MakerId = Guid.NewGuid(), ServiceRegistrationId = info.ServiceRegistrationId, NovaUserId = user.MakerId, CreationDate = DateTime.Now,
                    Permission = registration.ServiceType == ServiceType.Address ? Permissions.AddressServiceAdmin : Permissions.PaymentServiceAdmin,
                    Operation = DatabaseOperationType.Added
                };
                installation.ServiceRegistrations.Add(info);
                users[user.MakerId] = new StoredObject { Dto = user, ModifiedUtc = DateTime.UtcNow, Synchronized = true };
                CloudStore.Table(registration.MandatorId, ObjectType.Permission)[permission.MakerId] = new StoredObject { Dto = permission, ModifiedUtc = DateTime.UtcNow, Synchronized = true };
                return Task.FromResult(new ServiceRegistrationDTO
                {
                    ReturnCode = ReturnCode.Success, ServiceRegistrationId = info.ServiceRegistrationId, NovaUserId = user.NovaId, MakerUserId = user.MakerId,
                    PermissionId = permission.MakerId
                });
            }
        }

        public Task<ReturnCode> Deregister(Guid mandatorId, ServiceType serviceType, string novaUserEmail, string encryptedPassword)
        {
            lock (CloudStore.Lock)
            {
                var installation = CloudStore.Caller();
                var info = installation.ServiceRegistrations.FirstOrDefault(r => r.MandatorId == mandatorId && r.ServiceType == serviceType);
                if (info == null)
                {
                    return Task.FromResult(ReturnCode.NoServiceRegistrationFound);
                }

                if (info.NovaUserEmail != novaUserEmail || !CloudStore.SamePassword(info.EncryptedPassword, encryptedPassword, true))
                {
                    return Task.FromResult(ReturnCode.InvalidCredentials);
                }

                installation.ServiceRegistrations.Remove(info);
                return Task.FromResult(ReturnCode.Success);
            }
        }

        public Task<ServiceRegistrationInfosDTO> GetRegistrationInfos(int skip, int take)
        {
            lock (CloudStore.Lock)
            {
                var all = CloudStore.Caller().ServiceRegistrations;
                return Task.FromResult(new ServiceRegistrationInfosDTO { TotalNumberInfos = all.Count, Infos = all.Skip(skip).Take(take).ToList() });
            }
        }
    }
}
