/*
 * The writing side of the current mandator setting: UpdateSetting removes each row that GetAll
 * returns, then adds one new row built from its arguments, so the settings are replaced as a whole
 * rather than edited in place. Both constructors pass their argument straight to the read-only
 * base class.
 */
using System;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    internal class NovaCloudCurrentMandatorSettingRepository : ReadOnlyNovaCloudCurrentMandatorSettingRepository, INovaCloudCurrentMandatorSettingRepository
    {
        internal NovaCloudCurrentMandatorSettingRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal NovaCloudCurrentMandatorSettingRepository(IBaseRepositories readOnly) : base(readOnly)
        {
        }

        public void UpdateSetting(int mandatorId, int userId, bool requiresSChangeTracking1, bool requiresChangeTracking2 = false, bool requiresSyncMetaData3 = false, bool requiresChangeTracking4 = false, bool requiresChangeTracking5 = false)
        {
            var settings = GetAll();
            foreach (var setting in settings)
            {
                Remove(setting);
            }

            // Each call sets a fresh Guid and the local time from DateTime.Now. The third flag
            // argument fills RequiresChangeTrackingData3, and any flag left out defaults to false.
            var s = new NovaCloudCurrentMandatorSetting
            {
                Id = Guid.NewGuid(),
                CreationDate = DateTime.Now,
                MandatorId = mandatorId,
                UserId = userId,
                RequiresChangeTrackingData1 = requiresSChangeTracking1,
                RequiresChangeTrackingData2 = requiresChangeTracking2,
                RequiresChangeTrackingData3 = requiresSyncMetaData3,
                RequiresChangeTrackingData4 = requiresChangeTracking4,
                RequiresChangeTrackingData5 = requiresChangeTracking5
            };

            Add(s);
        }
    }
}
