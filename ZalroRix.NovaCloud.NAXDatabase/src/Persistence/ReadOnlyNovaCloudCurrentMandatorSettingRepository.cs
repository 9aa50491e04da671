/*
 * A read-only repository for current mandator settings. All of its query members come from the
 * generic Repository base, and the writing subclass reuses both of its constructors.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    internal class ReadOnlyNovaCloudCurrentMandatorSettingRepository : Repository<NovaCloudCurrentMandatorSetting>, IReadOnlyNovaCloudCurrentMandatorSettingRepository
    {
        /// <summary>
        /// This constructor passes true as the base's second argument, which the IBaseRepositories
        /// overload does not pass.
        /// </summary>
        internal ReadOnlyNovaCloudCurrentMandatorSettingRepository(IDatabaseContext dbContext) : base(dbContext, true)
        {
        }

        internal ReadOnlyNovaCloudCurrentMandatorSettingRepository(IBaseRepositories readOnly) : base(readOnly)
        {
        }
    }
}
