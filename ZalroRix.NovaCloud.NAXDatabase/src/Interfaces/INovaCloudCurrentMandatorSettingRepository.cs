/*
 * Writable NovaCloudCurrentMandatorSetting repository that inherits the read-only queries and adds
 * one update keyed by mandator id and user id.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    public interface INovaCloudCurrentMandatorSettingRepository : IRepository<NovaCloudCurrentMandatorSetting>, IReadOnlyNovaCloudCurrentMandatorSettingRepository
    {
        /// <summary>
        /// Only the first flag is required, and any omitted flag is passed as false.
        /// </summary>
        void UpdateSetting(int payMakerOldMandatorId, int userId, bool requiresSyncMetaData1, bool requiresSyncMetaData2 = false, bool requiresSyncMetaData3 = false, bool requiresSyncMetaData4 = false, bool requiresSyncMetaData5 = false);
    }
}
