/*
 * Groups the read-only NAX repositories behind one container that owns their lifetime. Each
 * property resolves its repository through the persistence service on first use, passing this
 * container as the parent. The factory in NaxPersistenceService then builds the repository on the
 * container instead of on the read-only context. Resolved repositories are cached in fields and
 * disposed together with the container.
 */
namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
   using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
   using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
   using ZalroRix.Shared.DAL.Database.PmUserData.Implementation;

   internal class NaxReadOnlyRepositories : UserDataReadOnlyRepositories, INaxReadOnlyRepositories
   {
      /// <summary>
      /// Each field stays null until its property is first read, which lets Dispose skip
      /// repositories that were never used.
      /// </summary>
      private IReadOnlyRegistrationRepository _registrationRepo;
      private IReadOnlyServiceRegistrationRepository _serviceRegistrationRepo;
      private IReadOnlyNovaUserPermissionRepository _novaUserPermissionRepo;
      private IReadOnlyNovaUserRepository _novaUserRepo;
      /// <summary>
      /// Backs the ChangeTrackings property.
      /// </summary>
      private IReadOnlyNovaCloudChangeTrackingRepository _novaCloudSyncMetaRepo;
      private IReadOnlyNovaCloudSyncHistoryRepository _novaCloudSyncHistoryRepo;
      private IReadOnlyNovaCloudCurrentMandatorSettingRepository _novaCloudCurrentMandatorSettingRepo;

      public NaxReadOnlyRepositories(IPersistenceService factory, IDatabaseContext databaseContext) : base(factory, databaseContext)
      {
      }

      public IReadOnlyRegistrationRepository Registrations
      {
         get
         {
            // The ?? assignment resolves once and caches, so later reads return the same instance
            // until Dispose clears the field.
            return _registrationRepo ?? (_registrationRepo = PersistenceService.Resolve<IReadOnlyRegistrationRepository>(AutoDetectChanges, this));
         }
      }

      public IReadOnlyServiceRegistrationRepository ServiceRegistrations
      {
         // Same lazy pattern as Registrations; AutoDetectChanges is passed through, but the
         // read-only factories in NaxPersistenceService ignore it.
         get { return _serviceRegistrationRepo ?? (_serviceRegistrationRepo = PersistenceService.Resolve<IReadOnlyServiceRegistrationRepository>(AutoDetectChanges, this)); }
      }

      public IReadOnlyNovaUserPermissionRepository NovaUserPermissions
      {
         get { return _novaUserPermissionRepo ?? (_novaUserPermissionRepo = PersistenceService.Resolve<IReadOnlyNovaUserPermissionRepository>(AutoDetectChanges, this)); }
      }

      public IReadOnlyNovaUserRepository NovaUsers
      {
         get { return _novaUserRepo ?? (_novaUserRepo = PersistenceService.Resolve<IReadOnlyNovaUserRepository>(AutoDetectChanges, this)); }
      }

      public IReadOnlyNovaCloudChangeTrackingRepository ChangeTrackings
      {
         get { return _novaCloudSyncMetaRepo ?? (_novaCloudSyncMetaRepo = PersistenceService.Resolve<IReadOnlyNovaCloudChangeTrackingRepository>(AutoDetectChanges, this)); }
      }
      public IReadOnlyNovaCloudSyncHistoryRepository NovaCloudSyncHistories
      {
         get { return _novaCloudSyncHistoryRepo ?? (_novaCloudSyncHistoryRepo = PersistenceService.Resolve<IReadOnlyNovaCloudSyncHistoryRepository>(AutoDetectChanges, this)); }
      }
      public IReadOnlyNovaCloudCurrentMandatorSettingRepository NovaCloudCurrentMandatorSettings
      {
         get { return _novaCloudCurrentMandatorSettingRepo ?? (_novaCloudCurrentMandatorSettingRepo = PersistenceService.Resolve<IReadOnlyNovaCloudCurrentMandatorSettingRepository>(AutoDetectChanges, this)); }
      }

      protected override void Dispose(bool disposing)
      {
         // Child repositories are released only on the first call with disposing true; on a
         // finalizer call or a repeated call only the base dispose runs.
         if (!this._isDisposed && disposing)
         {
            if (_serviceRegistrationRepo != null)
            {
               _serviceRegistrationRepo.Dispose();
               _serviceRegistrationRepo = null;
            }

            if (_registrationRepo != null)
            {
               _registrationRepo.Dispose();
               _registrationRepo = null;
            }

            if (_novaUserPermissionRepo != null)
            {
               _novaUserPermissionRepo.Dispose();
               _novaUserPermissionRepo = null;
            }

            if (_novaUserRepo != null)
            {
               _novaUserRepo.Dispose();
               _novaUserRepo = null;
            }

            if (_novaCloudSyncMetaRepo != null)
            {
               _novaCloudSyncMetaRepo.Dispose();
               _novaCloudSyncMetaRepo = null;
            }

            if (_novaCloudSyncHistoryRepo != null)
            {
               _novaCloudSyncHistoryRepo.Dispose();
               _novaCloudSyncHistoryRepo = null;
            }

            if (_novaCloudCurrentMandatorSettingRepo != null)
            {
               _novaCloudCurrentMandatorSettingRepo.Dispose();
               _novaCloudCurrentMandatorSettingRepo = null;
            }
         }

         // The base dispose runs in every case, after the child repositories have been released.
         base.Dispose(disposing);
      }
   }
}
