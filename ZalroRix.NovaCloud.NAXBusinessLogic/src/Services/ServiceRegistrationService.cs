/*
 * Links local PayMaker mandators to the remote Nova Cloud service registration service, per
 * service type, and keeps the local registration, nova user, permission and sync metadata tables
 * in step with it. GetRegistrationInfo builds the list of mandators a user may register or
 * deregister. Register and Deregister take the mandator chosen by name from that list, call the
 * remote service first, and change local data only after it returns OK.
 * RecoverAllServiceRegistrations pages through every remote registration and re-creates the ones
 * missing locally. Repositories, units of work and remote clients are resolved from the service
 * locator inside each call and disposed there, so no state is kept between calls.
 */
using AutoMapper;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.Communication;
using ZalroRix.Shared.Core.Log;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// Holds no fields of its own. Every member resolves what it needs through ServiceLocator on
    /// each call.
    /// </summary>
    class ServiceRegistrationService : ServiceBase, IServiceRegistration
    {
        /// <summary>
        /// Passes the locator to the base class. Because the constructor is internal, instances can
        /// only be created inside this assembly.
        /// </summary>
        internal ServiceRegistrationService(IServiceLocator serviceLocator) : base(serviceLocator)
        {

        }

        /// <summary>
        /// Resolved again on every read; the service is never cached in this class.
        /// </summary>
        public ICryptoService CryptoService
        {
            get
            {
                return ServiceLocator.Resolve<ICryptoService>();
            }
        }

        public bool HasPaymentServiceRegistration
        {
            get
            {
                // Each read opens and disposes its own registration repository, so the answer
                // reflects the table at the moment of the call.
                using (var repo = ServiceLocator.Resolve<IPersistenceService>().Resolve<IServiceRegistrationRepository>())
                {
                    // True as soon as at least one stored registration has the payment service
                    // type, for any mandator.
                    return repo.Any(p => p.ServiceType == ServiceType.PaymentService);
                }
            }
        }

        public bool HasAddressServiceRegistration
        {
            get
            {
                using (var repo = ServiceLocator.Resolve<IPersistenceService>().Resolve<IServiceRegistrationRepository>())
                {
                    // Same query as the payment check, but for the address service type.
                    return repo.Any(p => p.ServiceType == ServiceType.AddressService);
                }
            }
        }

        public bool HasServiceRegistration
        {
            get
            {
                using (var repo = ServiceLocator.Resolve<IPersistenceService>().Resolve<IServiceRegistrationRepository>())
                {
                    // True when any registration of any type exists. An empty table gives false.
                    return repo.Any();
                }
            }
        }

        /// <summary>
        /// Returns null when the user is unknown, and also for deregistration when the user has no
        /// nova user or no permissions. Returns an empty DTO when the user has no mandator mapping
        /// or no mandators exist, or for any registration type other than the two handled. Callers
        /// must therefore handle both null and an empty list.
        /// </summary>
        public ServiceRegistrationInfoDto GetRegistrationInfo(int userId, Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType serviceType, RegistrationTypes registrationType)
        {
            var user = FindUserById(userId);
            if (user == null)
            {
                return null;
            }

            // Every registration, nova user and permission lookup in this method runs inside this
            // read-only scope.
            using (var repos = ServiceLocator.Resolve<IPersistenceService>().Resolve<INaxReadOnlyRepositories>())
            {
                var mandatorService = ServiceLocator.Resolve<IMandatorService>();
                // Mandators are fetched once and then searched in memory inside the loops below.
                var allPayMakerMandators = mandatorService.GetAllMandators();
                var mandatorIdsByUserId = mandatorService.MandatorIdsByUserId;

                var persistenceService = ServiceLocator.Resolve<IPersistenceService>();
                // Loaded once. All the Any and FirstOrDefault checks below run over this in-memory
                // list.
                var allServiceRegistrations = repos.ServiceRegistrations.GetAll();

                var result = new ServiceRegistrationInfoDto();
                // This guard ensures the user has an entry before the indexer on the next
                // statement runs. A user without an entry never reaches that lookup.
                if (mandatorIdsByUserId != null && mandatorIdsByUserId.Any(r => r.Key == userId) && allPayMakerMandators != null && allPayMakerMandators.Any())
                {
                    // These are the old integer mandator ids, which are matched against
                    // mandator.MandatorId. Registrations, by contrast, reference the mandator's
                    // Guid Id.
                    var mandatorIds = mandatorIdsByUserId[userId];

                    if (registrationType == RegistrationTypes.Registration)
                    {
                        // find available PayMaker mandators for given service type and user
                        foreach (var mandatorId in mandatorIds)
                        {
                            // Ids mapped to the user that have no matching mandator are skipped
                            // without notice.
                            var mandator = allPayMakerMandators.FirstOrDefault(r => r.MandatorId == mandatorId);
                            if (mandator != null)
                            {
                                // The address service needs a mandator with FIBUType set; every
                                // other service type passes. Example: a mandator with FIBUType
                                // null is offered for payment but not for address.
                                if ((mandator.FIBUType != null) || (serviceType != Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType.AddressService))
                                {
                                    // A mandator is excluded only if it is already registered for
                                    // this exact service type. A registration for a different type
                                    // does not exclude it.
                                    if (!allServiceRegistrations.Any(r => r.PayMakerMandatorId == mandator.Id && r.ServiceType == serviceType))
                                    {
                                        // The mandator name is what the dialog returns. Register
                                        // later looks the mandator up again with FindByName on
                                        // this name.
                                        result.PayMakerMandators.Add(mandator.Name);

                                        // we assign a nova  service registration to prevent conflicting uploads to Nova Cloud
                                        var serviceRegistration = allServiceRegistrations.FirstOrDefault(r => r.PayMakerMandatorId == mandator.Id);
                                        // If the mandator already has a registration of another
                                        // type, the nova user email of the first one found is
                                        // prefilled for that mandator name.
                                        if (serviceRegistration != null)
                                        {
                                            result.NovaUserNameByPayMakerMandatorName[mandator.Name] = serviceRegistration.NovaUserEmail;
                                        }
                                    }
                                }
                            }
                        }

                        // The lookup uses the user's Guid Id, not the integer userId parameter.
                        var novaUser = FindNovaUserByPayMakerUserId(user.Id);
                        if (novaUser != null)
                        {
                            result.NovaUserName = novaUser.NovaUserName;
                            // When the local user already has a nova user, its name is prefilled
                            // and marked read-only in the DTO.
                            result.NovaUserNameIsReadOnly = true;
                        }
                    }
                    else if (registrationType == RegistrationTypes.Deregistration)
                    {
                        // find registered PayMaker mandators for given service type and user
                        var novaUser = repos.NovaUsers.FindByPayMakerUserId(user.Id);
                        // Without a nova user there is nothing to deregister, so the method
                        // returns null rather than an empty DTO.
                        if (novaUser == null)
                        {
                            return null;
                        }

                        var novaUserPermissions = repos.NovaUserPermissions.FindByNovaUserId(novaUser.Id);
                        if (!novaUserPermissions.Any())
                        {
                            return null;
                        }

                        // Only mandators where the user is a service administrator are listed
                        // as deregistrable.
                        foreach (var novaUserPermission in novaUserPermissions.Where(r => r.Permission.IsServiceAdmin()))
                        {
                            // Matches the registration that this permission points to, and keeps
                            // it only if that registration has the requested service type.
                            var serviceRegistration = allServiceRegistrations.FirstOrDefault(r => r.Id == novaUserPermission.ServiceRegistrationId &&
                                                                                                    r.ServiceType == serviceType);
                            if (serviceRegistration != null)
                            {
                                var mandator = allPayMakerMandators.FirstOrDefault(r => r.Id == serviceRegistration.PayMakerMandatorId);
                                if (mandator != null)
                                {
                                    // Deregister reads the registration back from this dictionary
                                    // using the selected mandator name as the key.
                                    result.ServiceRegistrationByPayMakerMandatorName[mandator.Name] = serviceRegistration;
                                    result.PayMakerMandators.Add(mandator.Name);
                                }
                            }
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the remote code unchanged when it is not OK. Returns
        /// SERVER_NonExistingMandatorId when the mandator, user, product info or license key is
        /// missing. Otherwise it saves the registration, nova user and admin permission locally,
        /// uploads them, and returns OK.
        /// </summary>
        public async Task<ReturnCode> Register(int userId, Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType serviceType, ServiceRegistrationInfoDto registrationInfo)
        {
            if (registrationInfo == null)
            {
                throw new ArgumentNullException(nameof(registrationInfo));
            }

            ReturnCode result;
            // A null product info or an empty license key also falls through to the non-existing
            // mandator return code.
            var productInfo = ServiceLocator.Resolve<IProductInfoService>().Get();
            // The mandator is looked up by the display name chosen from the list
            // GetRegistrationInfo produced.
            var paymakerMandator = ServiceLocator.Resolve<IMandatorService>().FindByName(registrationInfo.SelectedPayMakerMandator);
            var user = FindUserById(userId);

            if (paymakerMandator != null && user != null && productInfo != null && !string.IsNullOrEmpty(productInfo.LicenseKey))
            {
                // preregister ServiceRegistration with the following values. the ids will be overwritten by wcf service return values
                var serviceRegistration = new ServiceRegistration
                {
                    Id = Guid.NewGuid(),
                    ServiceType = serviceType,
                    PayMakerMandatorId = paymakerMandator.Id,
                    PayMakerOldMandatorId = paymakerMandator.MandatorId,
                    MandatorDescription = registrationInfo.NovaMandatorName,
                    NovaUserEmail = registrationInfo.NovaUserName,
                    EncryptedPassword = registrationInfo.Password,
                    CreationDate = DateTime.Now
                };

                // The request copies its values from the preregistered entity, so both carry the
                // same mandator Guid (not the old integer id), description, email and password.
                var registrationRequest = new ServiceRegistrationRequestDTO
                {
                    ServiceType = serviceRegistration.ServiceType,
                    LicenseKey = productInfo.LicenseKey,
                    MandatorId = serviceRegistration.PayMakerMandatorId,
                    MandatorDescription = serviceRegistration.MandatorDescription,
                    NovaUserEmail = serviceRegistration.NovaUserEmail,
                    EncryptedPassword = serviceRegistration.EncryptedPassword,
                };

                // The client is disposed when the block ends, including on the early returns and
                // exceptions inside it.
                using (var client = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorServiceRegistrationService>())
                {
                    var registrationResult = await client.Methods.Register(registrationRequest);
                    if (registrationResult.ReturnCode != ReturnCode.OK)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, String.Format("Service Registration - ReturnCode: {0}", registrationResult.ReturnCode));
                    }

                    // Nothing has been written locally yet, so a remote failure leaves the local
                    // database unchanged.
                    if (registrationResult.ReturnCode != ReturnCode.OK)
                    {
                        return registrationResult.ReturnCode;
                    }

                    // An empty NovaUserId throws here instead of being stored.
                    if (registrationResult.NovaUserId == Guid.Empty)
                    {
                        // should never happen
                        throw new Exception("Empty NovaUserId in ServiceRegistrationDTO");
                    }

                    // Replaces the temporary Guid from the preregistration with the remote id. The
                    // admin permission created below references this replaced id.
                    serviceRegistration.Id = registrationResult.ServiceRegistrationId;
                    serviceRegistration.NovaUserId = registrationResult.NovaUserId;

                    // find existing nova user
                    var novaUser = FindNovaUserByNovaUserName(serviceRegistration.NovaUserEmail);
                    if (novaUser != null && registrationResult.ReturnCode == ReturnCode.SERVER_ErrorAdminUserSyncDisabled)
                    {
                        return registrationResult.ReturnCode; // don't save anything to local database!
                    }

                    // inconsistent data
                    if (novaUser != null && (novaUser.NovaUserId != Guid.Empty && novaUser.NovaUserId != registrationResult.NovaUserId))
                    {
                        // should never happen
                        throw new Exception("inconsistent nova user Id");
                    }
                
                    // Reuses the nova user found by email. Otherwise a new one is created with the
                    // remote MakerUserId, or a fresh Guid if the remote returned Guid.Empty.
                    // Example: MakerUserId empty gives a new random Id with NovaUserId set from
                    // the result.
                    NovaUser resultNovaUser = novaUser ?? new NovaUser
                    {
                        Id = registrationResult.MakerUserId != Guid.Empty ? registrationResult.MakerUserId : Guid.NewGuid(),
                        PayMakerUserId = user.Id,
                        NovaUserId = registrationResult.NovaUserId,
                        NovaUserName = registrationInfo.NovaUserName,
                    };
                    // Applies the remote id to a reused user as well. The check above allows this
                    // only if that user's id was empty or already equal.
                    resultNovaUser.NovaUserId = registrationResult.NovaUserId;

                    // create initial NovaUserPermission entry. AdminUser has all permissions on his registered service type.
                    var adminUserPermission = new NovaUserPermission
                    {
                        Id = registrationResult.PermissionId != Guid.Empty ? registrationResult.PermissionId : Guid.NewGuid(),
                        CreationDate = DateTime.Now,
                        Permission = PermissionsExtensions.GetServiceAdminPermission(serviceType),
                        PayMakerCustomerId = Guid.Empty,
                        ServiceRegistrationId = serviceRegistration.Id,
                        NovaUserId = resultNovaUser.Id
                    };

                    // save to db
                    using (var uow = UnitOfWork)
                    {
                        // The registration, the user (added or updated, since it may already
                        // exist) and the permission are committed by a single Save.
                        uow.ServiceRegistrations.Add(serviceRegistration);
                        uow.NovaUsers.AddOrUpdate(resultNovaUser);
                        uow.NovaUserPermissions.Add(adminUserPermission);
                        uow.Save();
                    }

                    // Only has an effect when this mandator is the one currently active in
                    // UserContext.
                    UpdateRequiresNovaCloudSyncMetaForCurrentMandatorId(paymakerMandator.MandatorId);

                    // sync nova administrator user and his permission to nova cloud for current mandator
                    TryUploadServiceAdminUserAndHisPermission(serviceRegistration.PayMakerMandatorId, paymakerMandator.MandatorId, registrationRequest.ServiceType, resultNovaUser.ToUserDTO(), adminUserPermission.ToPermissionDto());

                    // OK is returned even if an upload fails, because the upload helper catches
                    // and logs its own errors.
                    return ReturnCode.OK;
                }
            }

            // Reached only when one of the preconditions checked above was not met.
            result = ReturnCode.SERVER_NonExistingMandatorId;
            return result;
        }

        /// <summary>
        /// Uploads the user and the permission in separate try blocks. A failed user upload does
        /// not stop the permission upload, and failures are logged, not thrown. A null DTO skips
        /// its part.
        /// </summary>
        private void TryUploadServiceAdminUserAndHisPermission(Guid mandatorId, int oldMandatorId, Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType serviceType, UserDTO novaUserDto, PermissionDTO userPermissionDto)
        {
            if (novaUserDto != null)
            {
                // The user is always sent as an Update, even when Register has just created it.
                novaUserDto.Operation = DatabaseOperationType.Update;
                try
                {
                    var novaUserDtos = new List<UserDTO>();
                    novaUserDtos.Add(novaUserDto);

                    var synconfirmations = ServiceLocator.Resolve<ICloudUsersSynchronizationService>().Upload(null, mandatorId, novaUserDtos);
                    // The user metadata cleanup passes -1 as the mandator id. The permission
                    // cleanup below passes the old mandator id.
                    CleanupMetaData(-1, SyncTableNames.NovaUser, synconfirmations);
                }
                catch (Exception ex)
                {
                    WriteErrorLogMsg(string.Format("Uploading Service AdminUser {0} for ServiceType {1} failed!", novaUserDto.NovaUserName, serviceType), ex);
                }
            }

            if (userPermissionDto != null)
            {
                userPermissionDto.Operation = DatabaseOperationType.Create;
                try
                {
                    var permissionDtos = new List<PermissionDTO>();
                    permissionDtos.Add(userPermissionDto);

                    // Unlike the user upload, the permission upload also passes the service type.
                    var synconfirmations = ServiceLocator.Resolve<ICloudPermissionsSynchronizationService>().Upload(null, mandatorId, serviceType, permissionDtos);
                    CleanupMetaData(oldMandatorId, SyncTableNames.NovaUserPermission, synconfirmations);
                }
                catch (Exception ex)
                {
                    WriteErrorLogMsg(string.Format("Uploading Service AdminUser {0} Permission {1} for ServiceType {2} failed!", userPermissionDto.NovaUserId, userPermissionDto.Permission, serviceType), ex);
                }
            }
        }

        /// <summary>
        /// Deletes the sync metadata rows for the object ids that the upload confirmed, in the
        /// given table and for the given mandator id. A null list, or confirmations with only empty
        /// MakerIds, does nothing and opens no unit of work.
        /// </summary>
        private void CleanupMetaData(int oldMandatorId, SyncTableNames syncTable, List<SynchronizationConfirmationDTO> confirmations)
        {
            if (confirmations != null)
            {
                // clean meta data from our operation
                if (confirmations.Any(c => c.MakerId != Guid.Empty))
                {
                    // Example: MakerIds {A, A, Empty} become the list [A] before the delete.
                    var syncConfirmationMakerIds = confirmations.Where(c => c.MakerId != Guid.Empty).Select(c => c.MakerId).Distinct().ToList();
                    using (var uow = UnitOfWork)
                    {
                        uow.NovaCloudSynMetas.DeleteByObjectIds(syncTable, syncConfirmationMakerIds, oldMandatorId);
                        uow.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Signals refusal by throwing rather than returning a value. The caller must have a nova
        /// user and a service admin permission on this specific registration.
        /// </summary>
        private void CheckDeregistrationAuthorization(User user, Guid serviceRegistrationId)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // check if caller has PayMaker to Nova cloud permission
            using (var repos = ServiceLocator.Resolve<IPersistenceService>().Resolve<INaxReadOnlyRepositories>())
            {
                var novaUser = repos.NovaUsers.FindByPayMakerUserId(user.Id);
                if (novaUser == null)
                {
                    throw new Exception("Only a nova user is authorized to deregister a service");
                }

                // The permission must belong to this exact registration. Being admin of another
                // registration does not count.
                var userPermission = repos.NovaUserPermissions.FindByNovaUserIdAndServiceRegistrationId(novaUser.Id, serviceRegistrationId);
                if (userPermission == null || !userPermission.Permission.IsServiceAdmin())
                {
                    throw new Exception("Only a service administrator is authorized to deregister a service");
                }
            }
        }

        /// <summary>
        /// Takes the registration from the DTO dictionary, checks authorization, and calls the
        /// remote Deregister. Only if that returns OK does it delete the local permissions,
        /// orphaned users, sync metadata and the registration. If the dictionary entry is null, it
        /// returns SERVER_NonExistingMandatorId.
        /// </summary>
        public async Task<ReturnCode> Deregister(int userId, Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType serviceType, ServiceRegistrationInfoDto registrationInfo)
        {
            if (registrationInfo == null)
            {
                throw new ArgumentNullException(nameof(registrationInfo));
            }


            var selectedMandator = ServiceLocator.Resolve<IMandatorService>().FindByName(registrationInfo.SelectedPayMakerMandator);
            ReturnCode result;
            var user = FindUserById(userId);

            // The registration comes from the DTO built by GetRegistrationInfo, keyed by mandator
            // name, and is not reloaded from the database.
            var serviceRegistration = registrationInfo.ServiceRegistrationByPayMakerMandatorName[registrationInfo.SelectedPayMakerMandator];
            if (serviceRegistration != null)
            {
                // Runs before the remote call, so an unauthorized caller never reaches the remote
                // service.
                CheckDeregistrationAuthorization(user, serviceRegistration.Id);

                using (var client = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorServiceRegistrationService>())
                {
                    // Sends the stored mandator Guid, service type, email and password of the
                    // registration.
                    var deregistrationResult = await client.Methods.Deregister(serviceRegistration.PayMakerMandatorId, serviceRegistration.ServiceType, serviceRegistration.NovaUserEmail, serviceRegistration.EncryptedPassword);
                    if (deregistrationResult != ReturnCode.OK)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, String.Format("Service deregister - ReturnCode: {0}", deregistrationResult));
                    }

                    // On failure nothing local has changed yet.
                    if (deregistrationResult != ReturnCode.OK)
                    {
                        return deregistrationResult;
                    }

                    using (var uow = UnitOfWork)
                    {
                        // These sets collect the removed permission ids, their owning users, and
                        // the users actually deleted. They feed the metadata deletes below. The
                        // sets also remove duplicate owners.
                        var userPermissionIds = new HashSet<Guid>();
                        var novaUserIds = new HashSet<Guid>();
                        var removedNovaUserIds = new HashSet<Guid>();

                        // Together with the end marker taken after the first Save, this forms the
                        // creation-time window used for the final cleanup of NovaUser and
                        // NovaUserPermission metadata.
                        var preDeleteMarker = DateTime.Now.AddSeconds(-1);

                        // remove all associated nova user permissions
                        foreach (var userPermission in uow.NovaUserPermissions.FindByServiceRegistrationId(serviceRegistration.Id))
                        {
                            novaUserIds.Add(userPermission.NovaUserId);
                            userPermissionIds.Add(userPermission.Id);
                            uow.NovaUserPermissions.Remove(userPermission);
                        }

                        // remove all lonely users

                        foreach (var novaUserId in novaUserIds)
                        {
                            var novaUser = uow.NovaUsers.Get(novaUserId);
                            if (novaUser != null)
                            {
                                // The check accepts either no permissions or exactly one that is
                                // among those just removed. The user counts as orphaned whether or
                                // not this query already reflects the pending removal. Example: a
                                // user with this registration's permission plus one on another
                                // registration is kept.
                                var novaUserUserPermissions = uow.NovaUserPermissions.FindByNovaUserId(novaUser.Id); // find user permissions for this user (again)
                                if (novaUserUserPermissions.Count == 0 || (novaUserUserPermissions.Count == 1 && userPermissionIds.Contains(novaUserUserPermissions[0].Id)))
                                {
                                    // remove lonely nova user
                                    removedNovaUserIds.Add(novaUser.Id);

                                    uow.NovaUsers.Remove(novaUser);
                                }
                            }
                        }

                        // A payment registration also clears the mandator-wide sync metadata. An
                        // address registration clears only the user and permission rows.
                        if (serviceRegistration.ServiceType == Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType.PaymentService)
                        {
                            // clean up whole sync meta data
                            uow.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.NovaUserPermission, userPermissionIds, serviceRegistration.PayMakerOldMandatorId, serviceType);
                            uow.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.NovaUser, removedNovaUserIds, serviceRegistration.PayMakerOldMandatorId, serviceType);

                            // also clean up unreferenced nova cloud master data sync meta data
                            uow.NovaCloudSynMetas.DeleteByPayMakerMandatorId(SyncTableNames.SyncMandator, serviceRegistration.PayMakerOldMandatorId);
                            // The range runs from one hundred years ago to now, which covers every
                            // row of that table for the old mandator id.
                            uow.NovaCloudSynMetas.DeleteByCreationRange(SyncTableNames.SyncIdTranslation, DateTime.Now.AddYears(-100), DateTime.Now, serviceRegistration.PayMakerOldMandatorId);
                            uow.NovaCloudSynMetas.DeleteByCreationRange(SyncTableNames.SyncInvoice, DateTime.Now.AddYears(-100), DateTime.Now, serviceRegistration.PayMakerOldMandatorId);
                            uow.NovaCloudSynMetas.DeleteByCreationRange(SyncTableNames.SyncPackage, DateTime.Now.AddYears(-100), DateTime.Now, serviceRegistration.PayMakerOldMandatorId);
                            uow.NovaCloudSynMetas.DeleteByCreationRange(SyncTableNames.SyncIdTranslation, DateTime.Now.AddYears(-100), DateTime.Now, serviceRegistration.PayMakerOldMandatorId);
                            uow.NovaCloudSynMetas.DeleteByCreationRange(SyncTableNames.SyncPickup, DateTime.Now.AddYears(-100), DateTime.Now, serviceRegistration.PayMakerOldMandatorId);
                        }
                        else if (serviceRegistration.ServiceType == Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType.AddressService)
                        {
                            uow.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.NovaUserPermission, userPermissionIds, serviceRegistration.PayMakerOldMandatorId, serviceType);
                            uow.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.NovaUser, removedNovaUserIds, serviceRegistration.PayMakerOldMandatorId, serviceType);
                        }

                        // The registration removal and all the deletes above are committed by this
                        // first Save.
                        uow.ServiceRegistrations.Remove(serviceRegistration);
                        uow.Save();

                        // cleanup sync meta infos created by the deletion
                        var postDeleteMarker = DateTime.Now.AddSeconds(1);
                        uow.NovaCloudSynMetas.DeleteByCreationRange(SyncTableNames.NovaUser, preDeleteMarker, postDeleteMarker, serviceRegistration.PayMakerOldMandatorId);
                        uow.NovaCloudSynMetas.DeleteByCreationRange(SyncTableNames.NovaUserPermission, preDeleteMarker, postDeleteMarker, serviceRegistration.PayMakerOldMandatorId);
                        // The window cleanup is committed by a separate Save, after the first one
                        // has already been committed.
                        uow.Save();
                    }

                    // Uses the old integer id of the mandator selected by name.
                    UpdateRequiresNovaCloudSyncMetaForCurrentMandatorId(selectedMandator.MandatorId);

                    return ReturnCode.OK;
                }
            }

            result = ReturnCode.SERVER_NonExistingMandatorId;
            return result;
        }

        /// <summary>
        /// Updates the setting only if the mandator is the current one in UserContext; otherwise it
        /// does nothing.
        /// </summary>
        private void UpdateRequiresNovaCloudSyncMetaForCurrentMandatorId(int mandatorId)
        {
            if (mandatorId == UserContext.Instance.CurrentMandatorId)
            {
                ServiceLocator.Resolve<INovaCloudCurrentMandatorSettingService>().UpdateRequiresNovaCloudSyncMeta(UserContext.Instance.CurrentMandatorId, UserContext.Instance.UserId);
            }
        }

        /// <summary>
        /// Maps the integer user id to the User entity. That entity's Guid Id is the key used for
        /// nova user lookups.
        /// </summary>
        private User FindUserById(int userId)
        {
            using (var repo = ServiceLocator.Resolve<IPersistenceService>().Resolve<IReadOnlyUserRepository>())
            {
                return repo.FindByUserId(userId);
            }
        }

        private NovaUser FindNovaUserByPayMakerUserId(Guid payMakerUserId)
        {
            using (INovaUserRepository contextRep = ServiceLocator.Resolve<IPersistenceService>().Resolve<INovaUserRepository>())
            {
                return contextRep.FindByPayMakerUserId(payMakerUserId);
            }
        }

        private NovaUser FindNovaUserByNovaUserName(string novaUserName)
        {
            using (INovaUserRepository contextRep = ServiceLocator.Resolve<IPersistenceService>().Resolve<INovaUserRepository>())
            {
                return contextRep.FindByNovaUserName(novaUserName);
            }
        }

        /// <summary>
        /// False when the local user is unknown or has no nova user.
        /// </summary>
        public bool IsANovaUser(int payMakerOldUserId)
        {
            var payMakerUser = FindUserById(payMakerOldUserId);
            if (payMakerUser != null)
            {
                var userId = payMakerUser.Id;
                return FindNovaUserByPayMakerUserId(userId) != null;
            }

            return false;
        }

        /// <summary>
        /// Pages through all remote registrations and adds locally the ones whose mandator exists
        /// here but which are not yet registered. Returns OK if at least one is added; otherwise it
        /// returns the code the caller passed in.
        /// </summary>
        public async Task<ReturnCode> RecoverAllServiceRegistrations(ReturnCode returnCodeOnNoServiceRegistration)
        {
            int skip = 0;
            // Page size. A page shorter than this ends the paging loop.
            var take = 500;
            ServiceRegistrationInfosDTO serviceRegistrations = new ServiceRegistrationInfosDTO { Infos = new List<ServiceRegistrationInfoDTO>(), TotalNumberInfos = 0 };
            using (var client = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorServiceRegistrationService>())
            {
                // get all service registrations via paging
                ServiceRegistrationInfosDTO partialResult = null;
                do
                {
                    try
                    {
                        // A remote failure is logged and rethrown, so nothing is recovered.
                        partialResult = await client.Methods.GetRegistrationInfos(skip, take);
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, String.Format("Service get service registration info failed. Exception: {0}", ex));
                        throw ex;
                    }
                    
                    // Stops when a page is null or empty, or when the remote reports a total of
                    // zero.
                    if (partialResult == null || partialResult.Infos == null || partialResult.TotalNumberInfos == 0 || !partialResult.Infos.Any())
                    {
                        break;
                    }

                    serviceRegistrations.Infos.AddRange(partialResult.Infos);
                    // Each page overwrites the total with the latest value from the remote.
                    serviceRegistrations.TotalNumberInfos = partialResult.TotalNumberInfos;

                    // Example: with a total of 1200, the pages hold 500, 500 and 200. After the
                    // third page 1200 is not below 1200, and 200 is less than 500, so the loop
                    // ends.
                    skip += take;

                }
                while (serviceRegistrations.TotalNumberInfos > 0 && serviceRegistrations.Infos.Count() < serviceRegistrations.TotalNumberInfos && partialResult.Infos.Count() >= take);
            }

            // With no remote registrations, a warning is logged and the caller's code is returned.
            if (!serviceRegistrations.Infos.Any())
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, string.Format("Service get service registration info: No service registrations found!"));

                return returnCodeOnNoServiceRegistration;
            }

            List<ServiceRegistrationInfoDTO> infosToBeRecovered = null;
            var mandatorIdMapping = new Dictionary<Guid, int>();
            if (serviceRegistrations.Infos.Any())
            {
                using (var readOnlyPaymentRepo = ReadOnlyRepos)
                {
                    // Without local mandators, nothing is recovered and the caller's code is
                    // returned.
                    var mandators = readOnlyPaymentRepo.Mandators.GetAll();
                    if (mandators.Any())
                    {
                        var existingServiceRegistrations = readOnlyPaymentRepo.ServiceRegistrations.GetAll();
                        // Keeps an info when its mandator Guid exists locally and no local
                        // registration has the same mandator and type. Example: remote (M1,
                        // Payment) and (M1, Address), with local (M1, Payment), recovers only
                        // Address.
                        infosToBeRecovered = serviceRegistrations.Infos.Where(r => mandators.FirstOrDefault(m => m.Id == r.MandatorId) != null // we have a local match based on the mandator id (GUID)!
                                                                                     && (!existingServiceRegistrations.Any() || existingServiceRegistrations.FirstOrDefault(s => s.PayMakerMandatorId == r.MandatorId && s.ServiceType == r.ServiceType) == null)) // still missing
                                                                                     .ToList();
                    

                        // create mandator id mapping for our service registration restore
                        mandatorIdMapping = mandators.ToDictionary(k => k.Id, v => v.MandatorId);
                    
                        // log unrecovered service registrations
                        foreach (var mandator in serviceRegistrations.Infos.Where(r => mandators.FirstOrDefault(m => m.Id == r.MandatorId) == null
                                                                                       && (!existingServiceRegistrations.Any() || existingServiceRegistrations.FirstOrDefault(s => s.PayMakerMandatorId == r.MandatorId && s.ServiceType == r.ServiceType) == null)) // still missing
                                                                                       .ToList())
                        {
                            // Logged infos are those whose mandator Guid has no local mandator and
                            // which are not registered locally.
                            var logMsg = $"{mandator.MandatorDescription} ({mandator.ServiceType}) for Mandator with Id {mandator.MandatorId} could not be recovered, because no matching mandator exists in the local database";
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, logMsg);
                        }
                    }
                }
            }

            if (infosToBeRecovered != null && infosToBeRecovered.Any())
            {
                using (var uow = UnitOfWork)
                {
                    foreach (var registrationInfoDto in infosToBeRecovered)
                    {
                        var serviceRegistration = registrationInfoDto.ToServiceRegistration();
                        // The filter above guarantees the mandator exists locally, so the mapping
                        // supplies its old integer id.
                        serviceRegistration.PayMakerOldMandatorId = mandatorIdMapping[registrationInfoDto.MandatorId];

                        uow.ServiceRegistrations.Add(serviceRegistration);
                    }
                    // All recovered registrations are committed together by this one Save.
                    uow.Save();
                }

                return ReturnCode.OK;

            }

            // Remote registrations existed, but none could be matched to a local mandator or all
            // were already present locally.
            return returnCodeOnNoServiceRegistration;
        }
    }
}
