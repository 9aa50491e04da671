/*
 * Writable unit of work over the same seven areas as INaxReadOnlyRepositories, layered on
 * IUserDataUnitOfWork.
 */
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using System;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    public interface INaxUnitOfWork : IUserDataUnitOfWork, IDisposable, IBaseRepositories 
    {
        IRegistrationRepository Registrations { get; }
        IServiceRegistrationRepository ServiceRegistrations { get; }
        INovaUserPermissionRepository NovaUserPermissions { get; }
        INovaUserRepository NovaUsers { get; }
        /// <summary>
        /// The change-tracking, mandator-setting and sync-history repository interfaces each extend
        /// their read-only counterpart, so these properties also offer the read queries.
        /// </summary>
        INovaCloudChangeTrackingRepository NovaCloudSynMetas { get; }
        INovaCloudCurrentMandatorSettingRepository NovaCloudCurrentMandatorSettings { get; }
        INovaCloudSyncHistoryRepository NovaCloudSyncHistories { get; }
    }
}
