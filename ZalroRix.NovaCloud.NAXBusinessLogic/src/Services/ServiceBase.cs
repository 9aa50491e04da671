/*
 * Serves as a common base class for business services that hold a service locator. It provides
 * shortcuts for persistence access: read-only repositories, units of work and lookups between
 * mandator ids and GUIDs. It also provides error logging and conversion of synchronization
 * confirmations. Each persistence property resolves its object again on every access, so each read
 * gets a separate object that the caller is responsible for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class ServiceBase
    {
        /// <summary>
        /// Public and static, so every service in the process shares this one list.
        /// </summary>
        public static List<ReturnCode> ErrorCodes = new List<ReturnCode>();

        protected static string CurrentAccessDatabasePath { get; set; }

        protected IServiceLocator ServiceLocator { get; set; }

        /// <summary>
        /// Resolves a new repository object on each access. Callers wrap it in using so it is
        /// disposed after their query.
        /// </summary>
        protected INaxReadOnlyRepositories ReadOnlyRepos
        {
            get
            {
                return ServiceLocator.Resolve<IPersistenceService>().Resolve<INaxReadOnlyRepositories>();
            }
        }

        /// <summary>
        /// Maps mandator GUIDs to integer ids. The repositories are disposed before the dictionary
        /// is returned, so the caller keeps only the dictionary.
        /// </summary>
        protected Dictionary<Guid, int> MandatorIdLookupTable
        {
            get
            {
                using (var repo = ReadOnlyRepos)
                {
                    return repo.Mandators.MandatorIdLookupTable;
                }
            }
        }

        /// <summary>
        /// The reverse mapping of MandatorIdLookupTable, from integer id to GUID, read in the same
        /// way.
        /// </summary>
        protected Dictionary<int, Guid> MandatorGuidIDLookupTable
        {
            get
            {
                using (var repo = ReadOnlyRepos)
                {
                    return repo.Mandators.IdLookupTable;
                }
            }
        }

        /// <summary>
        /// Each access resolves a unit of work again, so two reads of this property in one method
        /// do not share one.
        /// </summary>
        protected INaxUnitOfWork UnitOfWork
        {
            get
            {
                var unitOfWork = ServiceLocator
                              .Resolve<IPersistenceService>()
                              .Resolve<INaxUnitOfWork>();
                return unitOfWork;
            }
        }

        protected INaxAccessDBUnitOfWork AccessDBUnitOfWork
        {
            get
            {
                return ServiceLocator.Resolve<IPersistenceService>().Resolve<INaxAccessDBUnitOfWork>(string.Empty);
            }
        }

        protected ServiceBase(IServiceLocator serviceLocator)
        {
            // Rejecting null here means every property above can use ServiceLocator without
            // checking it.
            if (serviceLocator == null)
            {
                throw new ArgumentNullException("serviceLocator");
            }
            this.ServiceLocator = serviceLocator;
        }

        protected void WriteErrorLogMsg(string errorMsg, Exception ex = null)
        {
            // Chooses the log overload, so that an exception is attached only when one was given.
            if (ex == null)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, errorMsg);
            }
            else
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, errorMsg, ex);
            }
        }

        protected NovaMandatorDto GetNovaMandatorDtoOfCurrentUser()
        {
            // Ids of zero or below count as no current mandator, so the method returns null
            // instead of querying.
            if (UserContext.Instance.CurrentMandatorId > 0)
            {
                return ServiceLocator.Resolve<IMandatorService>().GetNovaMandatorDto(UserContext.Instance.CurrentMandatorId);
            }
            return null;
        }

        /// <summary>
        /// Maps each confirmation's MakerId to its NovaId. A null or empty list gives an empty
        /// dictionary, never null. A repeated MakerId keeps the last NovaId, because the indexer
        /// overwrites: with confirmations (A→X) and (A→Y), the result is A→Y.
        /// </summary>
        protected Dictionary<Guid, Guid> ToDictionary(List<SynchronizationConfirmationDTO> confirmations)
        {
            Dictionary<Guid, Guid> result = new Dictionary<Guid, Guid>();

            if (confirmations != null && (confirmations.Any()))
            {
                confirmations.ForEach(c => result[c.MakerId] = c.NovaId);
            }

            return result;
        }
    }
}
