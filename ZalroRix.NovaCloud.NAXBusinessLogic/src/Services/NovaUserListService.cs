/*
 * Deletes users together with their permissions, and builds a sorted display list of users. The
 * list joins service registrations, users and permissions from the NAX unit of work with the user
 * and mandator lookups from a read-only repository set resolved through IPersistenceService. Each
 * source is read into dictionaries inside its own using block before the per-user join runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class NovaUserListService : ServiceBase, INovaUserListService
    {
        internal NovaUserListService(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {
        }

        /// <summary>
        /// All removals go through one unit of work and are committed by a single Save at the end.
        /// Any exception is logged and rethrown, so Save is never reached after a failure.
        /// </summary>
        public void DeleteUsers(List<Guid> novaUserIds)
        {
            // A null list throws before a unit of work is opened. An empty list only runs Save
            // with nothing removed.
            if (novaUserIds == null)
            {
                throw new ArgumentNullException(nameof(novaUserIds));
            }

            try
            {
                using (INaxUnitOfWork unitOfWork = UnitOfWork)
                {
                    foreach (Guid novaUserId in novaUserIds)
                    {
                        // Permissions for an id are removed whether or not a user row exists for
                        // it.
                        foreach (NovaUserPermission userPermission in unitOfWork.NovaUserPermissions.FindByNovaUserId(novaUserId))
                        {
                            unitOfWork.NovaUserPermissions.Remove(userPermission);
                        }

                        NovaUser user = unitOfWork.NovaUsers.Get(novaUserId);
                        // Ids with no stored user are skipped without error.
                        if (user != null)
                        {
                            unitOfWork.NovaUsers.Remove(user);
                        }
                    }

                    unitOfWork.Save();
                }
            }
            catch (Exception e)
            {
                LogManager.Instance.WriteLogMsg(
                    LogManager.LogLevel.Error,
                    LogManager.LogType.Database,
                    "NovaUserListService.DeleteUsers() failed",
                    e);
                // The bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Returns one entry per user that has at least one permission, ordered by NovaUserName.
        /// Users without permissions are left out.
        /// </summary>
        public List<NovaUserListDto> GetUsers()
        {
            var userListDto = new List<NovaUserListDto>();

            Dictionary<Guid, ServiceRegistration> serviceRegistrationById;
            IEnumerable<NovaUser> novaUsers = new List<NovaUser>();
            Dictionary<Guid, List<NovaUserPermission>> novaUserPermissions;
            using (INaxUnitOfWork unitOfWork = UnitOfWork)
            {
                // ToDictionary throws on duplicate Ids, and no try block covers this, so such an
                // exception leaves GetUsers.
                serviceRegistrationById = unitOfWork.ServiceRegistrations.GetAll().ToDictionary(r => r.Id, r => r);

                novaUsers = unitOfWork.NovaUsers.GetAll();
                // Grouping by user id turns each user's permission lookup in the loop into a
                // single dictionary access.
                novaUserPermissions = unitOfWork.NovaUserPermissions.GetAll()
                    .GroupBy(p => p.NovaUserId)
                    .ToDictionary(g => g.Key, g => g.ToList());
            }

            Dictionary<Guid, User> paymakerUserById;
            IDictionary<Guid, Mandator> mandatorById;
            using (INaxReadOnlyRepositories paymakerUnitOfWork = ServiceLocator.Resolve<IPersistenceService>().Resolve<INaxReadOnlyRepositories>(true, null))
            {
                paymakerUserById = paymakerUnitOfWork.Users.GetAll().ToDictionary(u => u.Id, u => u);
                mandatorById = paymakerUnitOfWork.Mandators.GetAll().ToDictionary(m => m.Id, m => m);
            }

            if (novaUsers != null && novaUserPermissions != null && paymakerUserById != null && mandatorById != null)
            {
                foreach (NovaUser novaUser in novaUsers.OrderBy(r => r.NovaUserName))
                {
                    // The try block covers one user. If building that user's entry throws, the
                    // error is logged and the loop moves on, so the other users are still listed.
                    try
                    {
                        List<NovaUserPermission> permissions = novaUserPermissions.ContainsKey(novaUser.Id)
                            ? novaUserPermissions[novaUser.Id]
                            : new List<NovaUserPermission>();

                        // A user counts as admin when any one of their permissions satisfies
                        // IsServiceAdmin.
                        bool isAdmin = permissions.FirstOrDefault(p => p.Permission.IsServiceAdmin()) != null;

                        // Permissions whose registration id is unknown are dropped. Service types
                        // are deduplicated before translation, so two registrations of the same
                        // type yield one name.
                        string services = string.Join(
                            ", ",
                            permissions
                                .Where(r => serviceRegistrationById.ContainsKey(r.ServiceRegistrationId))
                                .Select(r => serviceRegistrationById[r.ServiceRegistrationId].ServiceType)
                                .Distinct()
                                .Select(t => t.GetTranslation()));

                        // Mandator ids are deduplicated, not names. An id missing from
                        // mandatorById throws KeyNotFoundException, which the per-user catch logs,
                        // and the user is then left out of the list.
                        string mandators = string.Join(
                            ", ",
                            permissions
                                .Where(r => serviceRegistrationById.ContainsKey(r.ServiceRegistrationId))
                                .Select(r => serviceRegistrationById[r.ServiceRegistrationId].PayMakerMandatorId)
                                .Distinct()
                                .Select(m => mandatorById[m].Name));

                        // Both strings are built before this check, so a user without permissions
                        // still runs through the joins.
                        if (permissions.Any())
                        {
                            // PayMakerUserName is an empty string when the user has no linked id
                            // (Guid.Empty) or the id is not found in paymakerUserById.
                            var userListEntry = new NovaUserListDto
                            {
                                Id = novaUser.Id,
                                NovaUserId = novaUser.NovaUserId,
                                UserName = novaUser.NovaUserName,
                                IsAdmin = isAdmin,
                                PayMakerUserName = novaUser.PayMakerUserId == Guid.Empty || !paymakerUserById.ContainsKey(novaUser.PayMakerUserId)
                                    ? ""
                                    : paymakerUserById[novaUser.PayMakerUserId].Name,
                                Services = services,
                                Mandators = mandators
                            };

                            userListDto.Add(userListEntry);
                        }
                    }
                    catch (Exception e)
                    {
                        LogManager.Instance.WriteLogMsg(
                            LogManager.LogLevel.Error,
                            LogManager.LogType.Database,
                            $"NovaUserListService.GetUsers() failed for NovaUser {novaUser.NovaUserName}",
                            e);
                    }
                }
            }

            // The list can be empty but is never null.
            return userListDto;
        }
    }
}
