/*
 * Collects local database objects of one object type that changed since a timestamp, so that
 * derived sync services can build merge records from them. The constructor stores its arguments,
 * then loads the current user's mandator, the change-tracking metadata for the object type and the
 * sync history, in that order. Each GetModifiedOrNew...FromLocalDB helper works in one of two
 * modes. When forced, it returns every object belonging to the current mandator; otherwise it
 * loads only the ids that SyncMetaDtos lists as modified or new. Either way it can also copy that
 * table's deleted ids into a set the caller passes in. GetMergeDtos caches the result of the
 * abstract CreateMergeDtos.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.Database;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using Enumerables = ZalroRix.Shared.Core.IEnumerables;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal abstract class ObjectSyncServiceBase<T> : ServiceBase, IObjectSyncServiceBase<T>
        where T : class
    {
        #region ctor
        /// <summary>
        /// The order of assignments matters: ObjectType and LocalTimeStamp must be set before
        /// GetSyncMetaDtos, which reads both, and NovaMandator must be set before it too, because a
        /// null mandator yields an empty metadata list. GetSyncMetaDtos is virtual and is called
        /// here, so an override runs before the derived class's constructor body.
        /// </summary>
        protected ObjectSyncServiceBase(IServiceLocator serviceLocator, ObjectType objectType, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
            : base(serviceLocator)
        {
            HistoryService = historyService;
            ForceSyncAllObjects = forceSyncAllObjects;
            ServiceType = serviceType;
            // Starting with an empty list means GetErros returns a list rather than null, unless a
            // derived class replaces it.
            Errors = new List<string>();
            ObjectType = objectType;
            LocalTimeStamp = timeStamp;
            LocalSyncTableNames = ObjectType.ToSyncTableNames();
            // If this yields null, GetSyncMetaDtos returns an empty list instead of querying
            // change tracking, and GetPaymentsOfTheCurrentMandator and
            // GetModifiedOrNewPaymentsFromLocalDB dereference this property.
            NovaMandator = GetNovaMandatorDtoOfCurrentUser();
            SyncMetaDtos = GetSyncMetaDtos(ServiceType);
            // historyService is dereferenced here, so a null argument makes the constructor throw
            // a NullReferenceException.
            History = HistoryService.Get(ObjectType);
        }
        #endregion

        #region Properties
        public ServiceType ServiceType { get; private set; }
        protected NovaCloudSyncHistory History { get; set; }
        protected bool ForceSyncAllObjects { get; set; }
        protected List<SyncTableNames> LocalSyncTableNames { get; set; }

        protected NovaMandatorDto NovaMandator { get; set; }
        /// <summary>
        /// Holds one metadata entry per tracked table. The helpers below read it, and
        /// GetModifiedOrNewAccountsFromLocalDB also adds ids to the Account entry's
        /// DeletedObjectIds, so later readers see those additions.
        /// </summary>
        protected List<ChangeTrackingMetaDto> SyncMetaDtos { get; set; }
        protected List<string> Errors { get; set; }
        /// <summary>
        /// Stays null until the first GetMergeDtos call fills it.
        /// </summary>
        protected List<MergeDto> MergeDtos { get; set; }
        public ObjectType ObjectType { get; private set; }
        public INovaCloudSyncHistoryService HistoryService { get; protected set; }
        public DateTime LocalTimeStamp { get; private set; }
        #endregion

        #region Methods

        public List<string> GetErros()
        {
            return Errors;
        }

        /// <summary>
        /// Caches lazily: CreateMergeDtos runs on the first call and its list is reused afterwards.
        /// If it returns null, the next call runs it again.
        /// </summary>
        public List<MergeDto> GetMergeDtos()
        {
            if (MergeDtos == null)
                MergeDtos = CreateMergeDtos();
            return MergeDtos;
        }

        /// <summary>
        /// Supplied by each derived service; GetMergeDtos is its only caller here.
        /// </summary>
        protected abstract List<MergeDto> CreateMergeDtos();


        /// <summary>
        /// Queries change tracking with both the old and the current mandator id, the object type
        /// and the local timestamp. It returns an empty list rather than null when no mandator is
        /// known, so callers can use Any directly.
        /// </summary>
        protected virtual List<ChangeTrackingMetaDto> GetSyncMetaDtos(ServiceType serviceType = ServiceType.Nax)
        {
            if (NovaMandator != null)
            {
                return ServiceLocator.Resolve<IChangeTrackingManagerService>().GetByObjectType(NovaMandator.PayMakerOldMandatorId, NovaMandator.PayMakerMandatorId, ObjectType, LocalTimeStamp, serviceType);
            }
            return new List<ChangeTrackingMetaDto>();
        }



        /// <summary>
        /// Resolves users in three steps: the mandator's service registrations, then the
        /// permissions of those registrations, then the distinct user ids on those permissions. A
        /// null or empty result at any step ends the lookup with an empty list.
        /// </summary>
        protected IEnumerable<NovaUser> GetNovaUsersOfTheCurrentMandator()
        {
            using (var repos = ReadOnlyRepos)
            {
                var serviceRegistries = repos.ServiceRegistrations.FindByPaymakerMandatorId(UserContext.Instance.CurrentMandatorId);
                if (serviceRegistries != null && serviceRegistries.Any())
                {
                    var novaUserPermissions = repos.NovaUserPermissions.FindByServiceRegistrationIds(serviceRegistries.Select(r => r.Id));

                    if (novaUserPermissions != null && novaUserPermissions.Any())
                    {
                        // Distinct keeps a user holding permissions on several registrations from
                        // being requested more than once.
                        var novaUsers = repos.NovaUsers.Get(novaUserPermissions.Select(p => p.NovaUserId).Distinct());

                        if (novaUsers != null && novaUsers.Any())
                        {
                            return novaUsers;
                        }
                    }
                }
            }
            return new List<NovaUser>();
        }

        /// <summary>
        /// Returns the first of the current mandator's registrations whose ServiceType matches. It
        /// returns null when the mandator has no registrations or none of that type.
        /// </summary>
        protected ServiceRegistration GetServiceRegistrationOfTheCurrentMandator(ServiceType serviceType)
        {
            using (var repos = ReadOnlyRepos)
            {
                var serviceRegistries = repos.ServiceRegistrations.FindByPaymakerMandatorId(UserContext.Instance.CurrentMandatorId);
                if (serviceRegistries != null && serviceRegistries.Any())
                {
                    return serviceRegistries.FirstOrDefault(sr=>sr.ServiceType == serviceType);
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the same chain as GetNovaUsersOfTheCurrentMandator but stops at the permissions,
        /// which therefore span every service type the mandator is registered for.
        /// </summary>
        protected IEnumerable<NovaUserPermission> GetNovaUserPermissionsOfTheCurrentMandator()
        {
            using (var repos = ReadOnlyRepos)
            {
                var serviceRegistries = repos.ServiceRegistrations.FindByPaymakerMandatorId(UserContext.Instance.CurrentMandatorId);
                if (serviceRegistries != null && serviceRegistries.Any())
                {
                    var novaUserPermissions = repos.NovaUserPermissions.FindByServiceRegistrationIds(serviceRegistries.Select(r => r.Id));

                    if (novaUserPermissions != null && novaUserPermissions.Any())
                    {
                        return novaUserPermissions;
                    }
                }
            }
            return new List<NovaUserPermission>();
        }

        /// <summary>
        /// Maps the current mandator to its accounts through the AccountPerMandator relation,
        /// removing duplicate account ids before loading them. An empty relation or empty load
        /// gives an empty list.
        /// </summary>
        protected IEnumerable<Account> GetAccountsOfTheCurrentMandator()
        {
            using (var repos = ReadOnlyRepos)
            {
                var accountperMandators = repos.AccountPerMandators.GetByMandatorId(UserContext.Instance.CurrentMandatorId);
                if (accountperMandators != null && accountperMandators.Any())
                {
                    var accounts = repos.Accounts.Get(accountperMandators.Select(m => m.AccountId).Distinct());

                    if (accounts != null && accounts.Any())
                    {
                        return accounts;
                    }
                }
            }
            return new List<Account>();
        }

        /// <summary>
        /// Loads every account without filtering by mandator, and returns an empty list when there
        /// are none.
        /// </summary>
        protected IEnumerable<Account> GetAllAccounts() {
            using (var repos = ReadOnlyRepos)
            {
                var accounts = repos.Accounts.GetAll();

                if (accounts != null && accounts.Any())
                {
                    return accounts;
                }
            }
            return new List<Account>();
        }

        /// <summary>
        /// Ids that the repository does not find are simply absent from the result; an empty or
        /// null lookup gives an empty dictionary.
        /// </summary>
        protected Dictionary<Guid, string> GetNovaUserNames(List<Guid> novaUserIds)
        {
            using (var repos = ReadOnlyRepos)
            {
                var novaUsers = repos.NovaUsers.Get(novaUserIds);
                if (novaUsers != null && novaUsers.Any())
                {
                    // ToDictionary throws if the repository returns two users with the same Id.
                    return novaUsers.ToDictionary(u => u.Id, u => u.NovaUserName);
                }
            }
            return new Dictionary<Guid, string>();
        }

        /// <summary>
        /// Keys each item by its IEntity Id, and a null or empty list gives an empty dictionary.
        /// Only the first item is type-checked, but every item is cast below. With duplicate ids
        /// the later item wins, for example items A and B sharing one id leave only B.
        /// </summary>
        protected Dictionary<Guid, T> ToDictionary(List<T> objectList)
        {
            var dictionary = new Dictionary<Guid, T>();
            if (objectList == null || !objectList.Any())
            {
                return dictionary;
            }

            if (!(objectList.First() is IEntity))
            {
                throw new InvalidArgumentException("The items in the object list must implment IEntity interface");
            }

            foreach (var item in objectList)
            {
                dictionary[((IEntity)item).Id] = item;
            }

            return dictionary;
        }

        /// <summary>
        /// When forced, returns all users of the current mandator. Otherwise it loads the modified
        /// ids, then the new ids, from the single metadata entry flagged NeedsDatabaseLoad, so an
        /// id in both lists is added twice. Deleted ids are copied from the NovaUser entry in both
        /// modes.
        /// </summary>
        protected List<NovaUser> GetModifiedOrNewNovaUsersFromLocalDB(bool forceAllObjects, HashSet<Guid> deletedNovaUserIds = null)
        {
            var novaUsers = new List<NovaUser>();
            if (forceAllObjects)
            {
                foreach (var user in GetNovaUsersOfTheCurrentMandator())
                {
                    novaUsers.Add(user);
                }
            }
            else
            {
                // No entry needing a database load means nothing changed that must be read, so the
                // list stays empty.
                if (SyncMetaDtos.Any(m => (m.NeedsDatabaseLoad)))
                {
                    // Single requires exactly one flagged entry; two or more flagged entries throw
                    // InvalidOperationException. The entry is not checked to be the NovaUser
                    // table.
                    var syncMetaDataNovaUser = SyncMetaDtos.Single(m => (m.NeedsDatabaseLoad));
                    using (var repos = ReadOnlyRepos)
                    {
                        if (syncMetaDataNovaUser.ModifiedObjectIds.Any())
                        {
                            foreach (var serivceRegistry in repos.NovaUsers.Get(syncMetaDataNovaUser.ModifiedObjectIds))
                            {
                                novaUsers.Add(serivceRegistry);
                            }
                        }
                        if (syncMetaDataNovaUser.NewObjectIds.Any())
                        {
                            foreach (var serivceRegistry in repos.NovaUsers.Get(syncMetaDataNovaUser.NewObjectIds))
                            {
                                novaUsers.Add(serivceRegistry);
                            }
                        }
                    }
                }
            }

            // This runs in both modes; the caller's set is filled only when one is passed in and
            // the NovaUser entry lists deletions.
            if (deletedNovaUserIds != null && this.SyncMetaDtos != null)
            {
                var tmpDeletedUserIds = this.SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.NovaUser);
                if (tmpDeletedUserIds != null && tmpDeletedUserIds.DeletedObjectIds != null && tmpDeletedUserIds.DeletedObjectIds.Any())
                {
                    // Each deleted id arrives as object and is unboxed to Guid; the HashSet
                    // ignores ids already present.
                    Enumerables.ForEach(tmpDeletedUserIds.DeletedObjectIds, delegate (object id) { deletedNovaUserIds.Add((Guid)id); });
                }
            }
            return novaUsers;
        }

        /// <summary>
        /// Keeps only permissions of the current mandator's registration for serviceType. Without
        /// such a registration it returns at once, before the deletion step, so the caller's
        /// deleted set stays untouched.
        /// </summary>
        protected List<NovaUserPermission> GetModifiedOrNewNovaUserPermissionsFromLocalDB(bool forceAllObjects, ServiceType serviceType, HashSet<Guid> deletedPermissionIds = null)
        {
            var novaUserPermissions = new List<NovaUserPermission>();
            ServiceRegistration serviceRegistration = this.GetServiceRegistrationOfTheCurrentMandator(serviceType);
            if (serviceRegistration == null)
            {
                return novaUserPermissions;
            }
            if (forceAllObjects)
            {
                // The mandator's permissions cover all its registrations, so each one is filtered
                // down to the chosen registration.
                foreach (var permission in GetNovaUserPermissionsOfTheCurrentMandator())
                {
                    if (permission.ServiceRegistrationId == serviceRegistration.Id)
                    {
                        novaUserPermissions.Add(permission);
                    }
                }
            }
            else
            {
                if (SyncMetaDtos.Any(m => (m.NeedsDatabaseLoad)))
                {
                    // As with users, Single throws unless exactly one entry needs a database load,
                    // and the entry's table is not checked.
                    var syncMetaData = SyncMetaDtos.Single(m => (m.NeedsDatabaseLoad));
                    using (var repos = ReadOnlyRepos)
                    {
                        if (syncMetaData.ModifiedObjectIds.Any())
                        {
                            foreach (var permission in repos.NovaUserPermissions.Get(syncMetaData.ModifiedObjectIds))
                            {
                                if (permission.ServiceRegistrationId == serviceRegistration.Id)
                                {
                                    novaUserPermissions.Add(permission);
                                }
                            }
                        }
                        if (syncMetaData.NewObjectIds.Any())
                        {
                            foreach (var permission in repos.NovaUserPermissions.Get(syncMetaData.NewObjectIds))
                            {
                                if (permission.ServiceRegistrationId == serviceRegistration.Id)
                                {
                                    novaUserPermissions.Add(permission);
                                }
                            }
                        }
                    }
                }
            }
            // Deleted permission ids are copied without the registration filter applied to loaded
            // permissions.
            if (deletedPermissionIds != null && this.SyncMetaDtos != null)
            {
                var tmpDeletedPermissionIds = this.SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.NovaUserPermission);
                if (tmpDeletedPermissionIds != null && tmpDeletedPermissionIds.DeletedObjectIds != null && tmpDeletedPermissionIds.DeletedObjectIds.Any())
                {
                    Enumerables.ForEach(tmpDeletedPermissionIds.DeletedObjectIds, delegate (object id) { deletedPermissionIds.Add((Guid)id); });
                }
            }
            return novaUserPermissions;
        }

        /// <summary>
        /// Scopes the query by the mandator's old id and the given account ids. NovaMandator must
        /// be non-null here.
        /// </summary>
        private List<Payment> GetPaymentsOfTheCurrentMandator(IEnumerable<Guid> accountIds)
        {
            using (var repos = ReadOnlyRepos)
            {
                var payments = repos.Payments.GetByAccountIds(this.NovaMandator.PayMakerOldMandatorId, accountIds).ToList();
                if (payments != null && payments.Any())
                {
                    return payments;
                }
            }
            return new List<Payment>();
        }

        /// <summary>
        /// Loads nothing unless the mandator owns at least one account, though deletions are still
        /// copied afterwards. Incrementally, it merges the Payment entry's modified and new ids
        /// into one set. For example, modified {a, b} and new {b, c} give one load of {a, b, c}.
        /// </summary>
        protected List<Payment> GetModifiedOrNewPaymentsFromLocalDB(bool forceAllObjects, HashSet<Guid> deletedPaymentIds = null)
        {
            var accounts = this.GetAccountsOfTheCurrentMandator();
            var payments = new List<Payment>();

            if (accounts != null && accounts.Any())
            {
                if (forceAllObjects)
                {
                    foreach (var payment in GetPaymentsOfTheCurrentMandator(accounts.Select(a => a.Id)))
                    {
                        payments.Add(payment);
                    }
                }
                else
                {
                    if (SyncMetaDtos.Any(m => (m.NeedsDatabaseLoad)))
                    {
                        var touchedPaymentIds = new System.Collections.Generic.HashSet<Guid>();

                        // Unlike the user and customer helpers, this picks the entry by table
                        // name, so other flagged tables do not interfere.
                        var syncMetaDataPayment = SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.Payment && m.NeedsDatabaseLoad);
                        if (syncMetaDataPayment != null)
                        {
                            if (syncMetaDataPayment.ModifiedObjectIds.Any() || syncMetaDataPayment.NewObjectIds.Any())
                            {
                                if (syncMetaDataPayment.ModifiedObjectIds.Any())
                                {
                                    foreach (var id in syncMetaDataPayment.ModifiedObjectIds)
                                    {
                                        touchedPaymentIds.Add(id);
                                    }
                                }

                                if (syncMetaDataPayment.NewObjectIds.Any())
                                {
                                    foreach (var id in syncMetaDataPayment.NewObjectIds)
                                    {
                                        touchedPaymentIds.Add(id);
                                    }
                                }

                                using (var repos = ReadOnlyRepos)
                                {
                                    // This query is scoped by the old mandator id and the touched
                                    // ids, not by the mandator's account list.
                                    foreach (var payment in repos.Payments.Get(this.NovaMandator.PayMakerOldMandatorId, touchedPaymentIds).ToList())
                                    {
                                        payments.Add(payment);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Deleted payment ids come from the Payment entry whether or not it needs a database
            // load.
            if (deletedPaymentIds != null && this.SyncMetaDtos != null)
            {
                var tmpDeletedPaymentIds = this.SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.Payment);
                if (tmpDeletedPaymentIds != null && tmpDeletedPaymentIds.DeletedObjectIds != null && tmpDeletedPaymentIds.DeletedObjectIds.Any())
                {
                    Enumerables.ForEach(tmpDeletedPaymentIds.DeletedObjectIds, delegate (object id) { deletedPaymentIds.Add((Guid)id); });
                }
            }
            return payments;
        }

        /// <summary>
        /// Reads customers through AccessDBUnitOfWork rather than ReadOnlyRepos. The forced path
        /// returns every customer there without a mandator filter, and the count check skips GetAll
        /// when the table is empty.
        /// </summary>
        protected List<Customer> GetModifiedOrNewCustomersFromLocalDB(bool forceAllObjects, HashSet<Guid> deletedCustomerIds = null)
        {
            var customers = new List<Customer>();

            if (forceAllObjects)
            {
                using (var repos = AccessDBUnitOfWork)
                {
                    if (repos.Customers.GetCount() > 0)
                    {
                        customers.AddRange(repos.Customers.GetAll().ToList());
                    }
                }
            }
            else
            {
                if (SyncMetaDtos.Any(m => (m.NeedsDatabaseLoad)))
                {
                    // Single again requires exactly one flagged entry of any table, and modified
                    // and new lists are loaded separately, so an id in both appears twice.
                    var syncMetaDataCustomer = SyncMetaDtos.Single(m => (m.NeedsDatabaseLoad));

                    using (var repos = AccessDBUnitOfWork)
                    {
                        if (syncMetaDataCustomer.ModifiedObjectIds.Any())
                        {
                            foreach (var customer in repos.Customers.Get(syncMetaDataCustomer.ModifiedObjectIds))
                            {
                                customers.Add(customer);
                            }
                        }
                        if (syncMetaDataCustomer.NewObjectIds.Any())
                        {
                            foreach (var customer in repos.Customers.Get(syncMetaDataCustomer.NewObjectIds))
                            {
                                customers.Add(customer);
                            }
                        }
                    }
                }
            }

            if (deletedCustomerIds != null && this.SyncMetaDtos != null)
            {
                var tmpDeletedCustomertIds = this.SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.Customer);
                if (tmpDeletedCustomertIds != null && tmpDeletedCustomertIds.DeletedObjectIds != null && tmpDeletedCustomertIds.DeletedObjectIds.Any())
                {
                    Enumerables.ForEach(tmpDeletedCustomertIds.DeletedObjectIds, delegate (object id) { deletedCustomerIds.Add((Guid)id); });
                }
            }
            return customers;
        }

        /// <summary>
        /// Every account returned here must belong to the current mandator, because ids are looked
        /// up in accountMapping. Beyond the Account entry, changed AccountPerMandator rows also
        /// pull in the accounts they point to, and deleted relation rows add their account ids to
        /// the Account entry's deletions.
        /// </summary>
        protected List<Account> GetModifiedOrNewAccountsFromLocalDB(bool forceAllObjects, HashSet<Guid> deletedAccountIds = null)
        {
            var accountsInMandator = GetAccountsOfTheCurrentMandator();
            var accounts = new List<Account>();
            if (accountsInMandator != null && accountsInMandator.Any())
            {
                if (forceAllObjects)
                {
                    foreach (var account in accountsInMandator)
                    {
                        accounts.Add(account);
                    }
                }
                else
                {
                    if (SyncMetaDtos.Any(m => (m.NeedsDatabaseLoad)))
                    {
                        // Built from the mandator's accounts, this map both filters incoming ids
                        // and supplies the loaded objects without another query.
                        var accountMapping = accountsInMandator.ToDictionary(a => a.Id, a => a);

                        // When the Account entry is not flagged for a database load, this stays
                        // null and only the relation changes below can add accounts.
                        var syncMetaDataAccount = SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.Account && m.NeedsDatabaseLoad);
                        if (syncMetaDataAccount != null)
                        {
                            if (syncMetaDataAccount.ModifiedObjectIds.Any())
                            {
                                foreach (var id in syncMetaDataAccount.ModifiedObjectIds)
                                {
                                    if (accountMapping.ContainsKey(id))
                                    {
                                        accounts.Add(accountMapping[id]);
                                    }
                                }
                            }

                            if (syncMetaDataAccount.NewObjectIds.Any())
                            {
                                foreach (var id in syncMetaDataAccount.NewObjectIds)
                                {
                                    if (accountMapping.ContainsKey(id))
                                    {
                                        accounts.Add(accountMapping[id]);
                                    }
                                }
                            }
                        }


                        // Changes in the account-per-mandator relation can change an account's id, so the affected accounts are loaded as well.
                        var syncMetaDataAccountPerMandator = SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.AccountPerMandator);
                        if (syncMetaDataAccountPerMandator != null)
                        {
                            var touchedAccountIds = new System.Collections.Generic.HashSet<Guid>();

                            if (syncMetaDataAccountPerMandator.ModifiedObjectIds.Any())
                            {
                                // MetaDataList rows describe the relation's changed objects; only
                                // rows whose ObjectId is among the modified relation ids are used.
                                var tmpObjectDatas = syncMetaDataAccountPerMandator.MetaDataList.Where(m => syncMetaDataAccountPerMandator.ModifiedObjectIds.Contains(m.ObjectId)).ToList(); 
                                if(tmpObjectDatas != null && tmpObjectDatas.Any())
                                {
                                    // AdditionalField1 holds the related account id as text, and
                                    // new Guid throws if it is null or malformed. Accounts already
                                    // collected are excluded, and ToList fixes the result before
                                    // anything is added from touchedAccountIds.
                                    var tmpObjectIds = tmpObjectDatas.Select(m => new Guid(m.AdditionalField1)).Distinct().Where(i => accounts.Any(a=>a.Id == i) == false).ToList();
                                    if(tmpObjectIds != null && tmpObjectIds.Any()) {
                                        tmpObjectIds.ForEach(i => { touchedAccountIds.Add(i); });
                                    }
                                }
                            }

                            if (syncMetaDataAccountPerMandator.NewObjectIds.Any())
                            {
                                // Same extraction for new relation rows; the HashSet absorbs an
                                // account referenced by both modified and new rows.
                                var tmpObjectDatas = syncMetaDataAccountPerMandator.MetaDataList.Where(m => syncMetaDataAccountPerMandator.NewObjectIds.Contains(m.ObjectId)).ToList();
                                if (tmpObjectDatas != null && tmpObjectDatas.Any())
                                {
                                    var tmpObjectIds = tmpObjectDatas.Select(m => new Guid(m.AdditionalField1)).Distinct().Where(i => accounts.Any(a => a.Id == i) == false).ToList();
                                    if (tmpObjectIds != null && tmpObjectIds.Any()) {
                                        tmpObjectIds.ForEach(i => { touchedAccountIds.Add(i); });
                                    }
                                }
                            }

                            // An id that is touched but not in accountMapping belongs to another
                            // mandator and is skipped. For example, a relation row naming account
                            // X of this mandator, not yet collected, adds X once here.
                            if(touchedAccountIds != null && touchedAccountIds.Any())
                            {
                                foreach(var id in touchedAccountIds)
                                {
                                    if (accountMapping.ContainsKey(id))
                                    {
                                        accounts.Add(accountMapping[id]);
                                    }
                                }
                            }

                            // Account ids of deleted relation rows become account deletions,
                            // except accounts already collected as modified or new in this run.
                            System.Collections.Generic.HashSet<Guid> tmpDeletedAccountIds = new HashSet<Guid>();
                            if (syncMetaDataAccountPerMandator.DeletedObjectIds.Any())
                            {
                                var tmpObjectDatas = syncMetaDataAccountPerMandator.MetaDataList.Where(m => syncMetaDataAccountPerMandator.DeletedObjectIds.Contains(m.ObjectId)).ToList();
                                if (tmpObjectDatas != null && tmpObjectDatas.Any())
                                {
                                    var tmpObjectIds = tmpObjectDatas.Select(m => new Guid(m.AdditionalField1)).Distinct().Where(i => accounts.Any(a => a.Id == i) == false).ToList();
                                    if (tmpObjectIds != null && tmpObjectIds.Any()) {
                                        tmpObjectIds.ForEach(i => { tmpDeletedAccountIds.Add(i); });
                                    }
                                }
                            }

                            if (tmpDeletedAccountIds != null && tmpDeletedAccountIds.Any())
                            {
                                // If the Account entry was not flagged for a load, any Account
                                // entry is used instead; without one, these relation-derived
                                // deletions are dropped.
                                if (syncMetaDataAccount == null) {
                                    syncMetaDataAccount = SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.Account);
                                }
                                if (syncMetaDataAccount != null) {
                                    foreach (var id in tmpDeletedAccountIds) {
                                        // This changes the shared metadata entry itself, so the
                                        // deletion copy below, and any later reader of
                                        // SyncMetaDtos, sees these ids.
                                        syncMetaDataAccount.DeletedObjectIds.Add(id);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // This must run after the relation handling above, because it reads the Account
            // entry's DeletedObjectIds including ids appended there.
            if (deletedAccountIds != null && this.SyncMetaDtos != null)
            {
                var tmpDeletedIds = this.SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.Account);
                if (tmpDeletedIds != null && tmpDeletedIds.DeletedObjectIds != null && tmpDeletedIds.DeletedObjectIds.Any())
                {
                    Enumerables.ForEach(tmpDeletedIds.DeletedObjectIds, delegate (object id) { deletedAccountIds.Add((Guid)id); });
                }
            }
            return accounts;
        }

        /// <summary>
        /// Scoped by account ids only, not by a mandator id as payments are.
        /// </summary>
        private List<AccountTransaction> GetAccountTransactionsOfTheCurrentMandator(IEnumerable<Guid> accountIds)
        {
            using (var repos = ReadOnlyRepos)
            {
                var accountTransactions = repos.AccountTransactions.GetByAccountIds(accountIds).ToList();
                if (accountTransactions != null && accountTransactions.Any())
                {
                    return accountTransactions;
                }
            }
            return new List<AccountTransaction>();
        }

        /// <summary>
        /// Follows the payment pattern: nothing is loaded unless the mandator owns accounts.
        /// Incrementally, the AccountTransaction entry's modified and new ids are merged into one
        /// set and loaded in a single query, and deleted ids are copied in both modes.
        /// </summary>
        protected List<AccountTransaction> GetModifiedOrNewAccountTransactionsFromLocalDB(bool forceAllObjects, HashSet<Guid> deletedAccountTransactionIds = null)
        {
            var accounts = this.GetAccountsOfTheCurrentMandator();
            var accountTransactions = new List<AccountTransaction>();

            if (accounts != null && accounts.Any())
            {
                if (forceAllObjects)
                {
                    foreach (var transaction in GetAccountTransactionsOfTheCurrentMandator(accounts.Select(a => a.Id)))
                    {
                        accountTransactions.Add(transaction);
                    }
                }
                else
                {
                    if (SyncMetaDtos.Any(m => (m.NeedsDatabaseLoad)))
                    {
                        var touchedAccountTransactionIds = new HashSet<Guid>();

                        var syncMetaDataAccountTransaction = SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.AccountTransaction && m.NeedsDatabaseLoad);
                        if (syncMetaDataAccountTransaction != null)
                        {
                            if (syncMetaDataAccountTransaction.ModifiedObjectIds.Any() || syncMetaDataAccountTransaction.NewObjectIds.Any())
                            {
                                if (syncMetaDataAccountTransaction.ModifiedObjectIds.Any())
                                {
                                    foreach (var id in syncMetaDataAccountTransaction.ModifiedObjectIds)
                                    {
                                        touchedAccountTransactionIds.Add(id);
                                    }
                                }

                                if (syncMetaDataAccountTransaction.NewObjectIds.Any())
                                {
                                    foreach (var id in syncMetaDataAccountTransaction.NewObjectIds)
                                    {
                                        touchedAccountTransactionIds.Add(id);
                                    }
                                }

                                using (var repos = ReadOnlyRepos)
                                {
                                    // The touched ids are not checked against the mandator's
                                    // accounts before loading.
                                    foreach (var accountTransaction in repos.AccountTransactions.Get(touchedAccountTransactionIds).ToList())
                                    {
                                        accountTransactions.Add(accountTransaction);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Deleted transaction ids come from the AccountTransaction entry even when the
            // mandator has no accounts.
            if (deletedAccountTransactionIds != null && this.SyncMetaDtos != null)
            {
                ChangeTrackingMetaDto tmpDeletedIds = this.SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.AccountTransaction);
                if (tmpDeletedIds != null && tmpDeletedIds.DeletedObjectIds != null && tmpDeletedIds.DeletedObjectIds.Any())
                {
                    Enumerables.ForEach(tmpDeletedIds.DeletedObjectIds, delegate (object id) { deletedAccountTransactionIds.Add((Guid)id); });
                }
            }
            return accountTransactions;
        }
        #endregion
    }
}
