/*
 * Read-only counterpart of INaxUnitOfWork that exposes the same seven areas through IReadOnly
 * repository interfaces, next to the inherited user-data read-only repositories.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using System;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    public interface INaxReadOnlyRepositories : IUserDataReadOnlyRepositories, IBaseRepositories, IDisposable
    {
        IReadOnlyRegistrationRepository Registrations { get; }
        IReadOnlyServiceRegistrationRepository ServiceRegistrations { get; }
        IReadOnlyNovaUserPermissionRepository NovaUserPermissions { get; }
        IReadOnlyNovaUserRepository NovaUsers { get; }
        /// <summary>
        /// The change-tracking repository is named ChangeTrackings here but NovaCloudSynMetas on
        /// INaxUnitOfWork, and both serve NovaCloudChangeTracking entities.
        /// </summary>
        IReadOnlyNovaCloudChangeTrackingRepository ChangeTrackings { get; }
        IReadOnlyNovaCloudCurrentMandatorSettingRepository NovaCloudCurrentMandatorSettings { get; }
        IReadOnlyNovaCloudSyncHistoryRepository NovaCloudSyncHistories { get; }
    }
}
