/*
 * Reads users from the read-only repositories and separates PayMaker users that have a NovaUser
 * record from those that do not. CloudPayMakerUserIds gives the int user ids of linked users,
 * built on first access by translating each NovaUser's Guid PayMakerUserId through the Users
 * lookup table. GetNonCloudPayMakerUsers returns the opposite group, users whose Guid Id matches
 * no NovaUser, keyed by name.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class UserService : ServiceBase, IUserService
    {
        /// <summary>
        /// Null until first read; filled once by LoadCloudPayMakerUserIds.
        /// </summary>
        private HashSet<int> _cloudPayMakerUserIds;

        internal UserService(IServiceLocator serviceLocator) : base(serviceLocator)
        {
        }

        /// <summary>
        /// Loaded on first read and reused for the life of this instance, so users linked or
        /// removed later are not reflected.
        /// </summary>
        public HashSet<int> CloudPayMakerUserIds
        {
            get
            {
                if (_cloudPayMakerUserIds == null)
                {
                    _cloudPayMakerUserIds = LoadCloudPayMakerUserIds();
                }
                return _cloudPayMakerUserIds;
            }
        }
        

        /// <summary>
        /// When two unlinked users share a Name, the later one in GetAll order overwrites the
        /// earlier entry.
        /// </summary>
        public Dictionary<string, PayMakerUserAsNovaUserDto> GetNonCloudPayMakerUsers()
        {
            var answer = new Dictionary<string, PayMakerUserAsNovaUserDto>();
            Dictionary<Guid, NovaUser> cloudPayMakerUsers = null;

            using (INaxReadOnlyRepositories repositories = ServiceLocator.Resolve<IPersistenceService>().Resolve<INaxReadOnlyRepositories>(true))
            {
                var users = repositories.NovaUsers.GetPayMakerUsers();
                // A null or empty result gives an empty lookup, so every user counts as unlinked;
                // ToDictionary throws if two NovaUsers share a PayMakerUserId.
                cloudPayMakerUsers = users != null && users.Any() ? users.ToDictionary(r => r.PayMakerUserId, r => r) : new Dictionary<Guid, NovaUser>();
                foreach (var user in repositories.Users.GetAll())
                {
                    if (!cloudPayMakerUsers.ContainsKey(user.Id))
                    {
                        var item = new PayMakerUserAsNovaUserDto()
                        {
                            Id = user.Id,
                            OldId = user.UserId,
                            Name = user.Name,
                        };
                        answer[item.Name] = item;
                    }
                }
            }

            return answer;
        }

        /// <summary>
        /// NovaUsers whose PayMakerUserId is not in the Users lookup table are skipped rather than
        /// failing, and the set removes duplicate int ids.
        /// </summary>
        private HashSet<int> LoadCloudPayMakerUserIds()
        {
            var answer = new HashSet<int>();
            Dictionary<Guid, int> userIdLookup = null;

            using (INaxReadOnlyRepositories repositories = ServiceLocator.Resolve<IPersistenceService>().Resolve<INaxReadOnlyRepositories>(true))
            {
                userIdLookup = repositories.Users.GetUserIdLookupTable();
                var list = repositories.NovaUsers.GetPayMakerUsers();
                foreach (var novaUser in list)
                {
                    if (userIdLookup.ContainsKey(novaUser.PayMakerUserId))
                    {
                        answer.Add(userIdLookup[novaUser.PayMakerUserId]);
                    }
                }
            }

            return answer;
        }
    }
}
