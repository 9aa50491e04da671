/*
 * Gives read access to mandators and to two lookup tables built from stored data: translated
 * service types per old PayMaker mandator id, and mandator ids per user. The single-lookup methods
 * resolve a repository from the persistence service for each call and dispose it afterward. Both
 * tables are built on first access by LoadTranslatedMandatorServices and LoadMandatorUser and then
 * kept for the life of the instance, so later database changes do not show until a new instance is
 * created.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using Mandator = ZalroRix.Shared.DAL.Database.PmUserData.Entity.Mandator;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using ZalroRix.Shared.DAL.DalUserData;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class MandatorService : ServiceBase, IMandatorService
    {
        /// <summary>
        /// Null means not yet loaded; once built, the same dictionary is returned on every read.
        /// </summary>
        private Dictionary<int, List<string>> _translatedServiceTypesByMandatorId;

        /// <summary>
        /// Gets a mapping of payMakerOldMandatorId -> List of services as localized terms. 
        /// </summary>
        public Dictionary<int, List<string>> TranslatedServiceTypesByMandatorId
        {
            get
            {
                if (_translatedServiceTypesByMandatorId == null)
                {
                    _translatedServiceTypesByMandatorId = LoadTranslatedMandatorServices();
                }
                return _translatedServiceTypesByMandatorId;
            }
        }

        /// <summary>
        /// Filled once by LoadMandatorUser; an empty result is kept too, so a failed load is not
        /// retried.
        /// </summary>
        private Dictionary<int, HashSet<int>> _mandatorIdsByUserId;

        /// <summary>
        /// Gets a mapping of userIds -> mandatorIds this user has access to.
        /// </summary>
        public Dictionary<int, HashSet<int>> MandatorIdsByUserId
        {
            get
            {
                if (_mandatorIdsByUserId == null)
                {
                    _mandatorIdsByUserId = LoadMandatorUser();
                }
                return _mandatorIdsByUserId;
            }
        }

        internal MandatorService(IServiceLocator serviceLocator) : base(serviceLocator) { }

        public Mandator Get(Guid id)
        {
            using (var repository = ServiceLocator.Resolve<IPersistenceService>().Resolve<IReadOnlyMandatorRepository>())
                return repository.Get(id);
        }

        public Mandator FindByName(string name)
        {
            using (var repository = ServiceLocator.Resolve<IPersistenceService>().Resolve<IReadOnlyMandatorRepository>())
                return repository.FindByName(name);
        }

        public IEnumerable<Mandator> GetAllMandators()
        {
            using (var repository = ServiceLocator.Resolve<IPersistenceService>().Resolve<IReadOnlyMandatorRepository>())
                return repository.GetAll();
        }

        public Model.NovaMandatorDto GetNovaMandatorDto(int payMakerOldId)
        {
            using (var repository = ServiceLocator.Resolve<IPersistenceService>().Resolve<IReadOnlyServiceRegistrationRepository>())
            {
                // Takes the first service registration whose old PayMaker mandator id matches;
                // null is returned when none does.
                var registration = repository.FindFirstOrDefault(s => s.PayMakerOldMandatorId == payMakerOldId);
                if (registration != null)
                {
                    return registration.ToNovaMandatorDto();
                }
            }

            return null;
        }

        private Dictionary<int, HashSet<int>> LoadMandatorUser()
        {
            var result = new Dictionary<int, HashSet<int>>();
            // Reads the mandator-user links from the UserData database; when LoadAll returns
            // false, the dictionary comes back empty.
            var collection = new MandatorUserCollection(KindOfDB.UserData);
            if (collection.LoadAll())
            {
                for (int i = 0; i < collection.Count; i++)
                {
                    MandatorUser item = collection[i];
                    // Groups mandator ids by user id, and the HashSet drops repeats. For example,
                    // rows (user 5, mandator 1), (5, 2), (5, 1) give {5: {1, 2}}.
                    if (!result.ContainsKey(item.UserId.Value))
                    {
                        result[item.UserId.Value] = new HashSet<int>();
                    }

                    result[item.UserId.Value].Add(item.MandatorId.Value);
                }
            }

            return result;
        }

        private Dictionary<int, List<string>> LoadTranslatedMandatorServices()
        {
            var result = new Dictionary<int, List<string>>();
            using (var repository = ServiceLocator.Resolve<IPersistenceService>().Resolve<IServiceRegistrationRepository>())
            {
                foreach (var serviceRegistrationEntity in repository.GetAll())
                {
                    // Groups every service registration by its old PayMaker mandator id and stores
                    // the translated service type. A List keeps duplicates in repository order, so
                    // two registrations of the same type for id 7 give two equal entries under 7.
                    if (!result.ContainsKey(serviceRegistrationEntity.PayMakerOldMandatorId))
                    {
                        result[serviceRegistrationEntity.PayMakerOldMandatorId] = new List<string>();
                    }

                    result[serviceRegistrationEntity.PayMakerOldMandatorId].Add(serviceRegistrationEntity.ServiceType.GetTranslation());
                }
            }

            return result;
        }
    }
}
