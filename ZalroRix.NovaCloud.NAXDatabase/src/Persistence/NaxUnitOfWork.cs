/*
 * Unit of work for the NAX database that hands out one shared instance of each repository, all
 * bound to this unit. Each repository property creates its repository on first use by resolving it
 * through PersistenceService with AutoDetectChanges and this unit, then caches it in a field.
 * Later reads of the same property return the cached instance, so every repository shares this
 * unit's context. Save commits through DBContext, and Dispose releases only the repositories that
 * were actually created before the base class runs its own disposal.
 */
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Implementation;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using System;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    internal class NaxUnitOfWork : UserDataUnitOfWork, INaxUnitOfWork
    {
        /// <summary>
        /// Each field stays null until its property is first read, so an unused repository is never
        /// resolved or disposed.
        /// </summary>
        private IRegistrationRepository _registrationRepo;
        private IServiceRegistrationRepository _serviceRegistrationRepo;
        private INovaUserPermissionRepository _novaUserPermissionRepo;
        private INovaUserRepository _novaUserRepo;
        /// <summary>
        /// Backs NovaCloudSynMetas, which exposes the change-tracking repository.
        /// </summary>
        private INovaCloudChangeTrackingRepository _novaCloudSyncMetaRepo;
        private INovaCloudSyncHistoryRepository _novaCloudSyncHistoryRepo;
        private INovaCloudCurrentMandatorSettingRepository _novaCloudCurrentMandatorSettingRepo;

        public NaxUnitOfWork(IPersistenceService persistenceService, IDatabaseContext databaseContext) : base(persistenceService, databaseContext)
        {
        }

        public IRegistrationRepository Registrations
        {
            get
            {
                if (_registrationRepo == null)
                {
                    // Passing this binds the repository to this unit; the same lazy pattern
                    // repeats in each property below.
                    _registrationRepo = PersistenceService.Resolve<IRegistrationRepository>(AutoDetectChanges, this);
                }
                return _registrationRepo;
            }
        }

        public IServiceRegistrationRepository ServiceRegistrations
        {
            get
            {
                if (_serviceRegistrationRepo == null)
                {
                    _serviceRegistrationRepo = PersistenceService.Resolve<IServiceRegistrationRepository>(AutoDetectChanges, this);
                }
                return _serviceRegistrationRepo;
            }
        }


        public INovaUserPermissionRepository NovaUserPermissions
        {
            get
            {
                if (_novaUserPermissionRepo == null)
                {
                    _novaUserPermissionRepo = PersistenceService.Resolve<INovaUserPermissionRepository>(AutoDetectChanges, this);
                }
                return _novaUserPermissionRepo;
            }
        }

        public INovaUserRepository NovaUsers
        {
            get
            {
                if (_novaUserRepo == null)
                {
                    _novaUserRepo = PersistenceService.Resolve<INovaUserRepository>(AutoDetectChanges, this);
                }
                return _novaUserRepo;
            }
        }

        public INovaCloudChangeTrackingRepository NovaCloudSynMetas
        {
            get
            {
                if (_novaCloudSyncMetaRepo == null)
                {
                    _novaCloudSyncMetaRepo = PersistenceService.Resolve<INovaCloudChangeTrackingRepository>(AutoDetectChanges, this);
                }
                return _novaCloudSyncMetaRepo;
            }
        }

        public INovaCloudSyncHistoryRepository NovaCloudSyncHistories
        {
            get
            {
                if (_novaCloudSyncHistoryRepo == null)
                {
                    _novaCloudSyncHistoryRepo = PersistenceService.Resolve<INovaCloudSyncHistoryRepository>(AutoDetectChanges, this);
                }
                return _novaCloudSyncHistoryRepo;
            }
        }

        public INovaCloudCurrentMandatorSettingRepository NovaCloudCurrentMandatorSettings
        {
            get
            {
                if (_novaCloudCurrentMandatorSettingRepo == null)
                {
                    _novaCloudCurrentMandatorSettingRepo = PersistenceService.Resolve<INovaCloudCurrentMandatorSettingRepository>(AutoDetectChanges, this);
                }
                return _novaCloudCurrentMandatorSettingRepo;
            }
        }

        /// <summary>
        /// Writes all pending changes tracked by the shared context in one call.
        /// </summary>
        public void Save()
        {
            try
            {
                DBContext.Save();
            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown with a bare throw, which keeps the
                // original stack trace for the caller.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.BE, "Could not save unit of work", ex);
                throw;
            }
        }

        /// <summary>
        /// Repositories are released only on the first explicit disposal; the finalizer path
        /// (disposing false) skips them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The _isDisposed flag comes from the base class, so the guard depends on the base
            // setting it during its own Dispose.
            if (!this._isDisposed)
            {
                if (disposing)
                {
                    // Each field is set to null after disposal, so a repeated call cannot dispose
                    // the same repository twice.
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
            }
            // Called in every case so the base class can clean up its own resources after the
            // repositories are gone.
            base.Dispose(disposing);
        }
    }
}
