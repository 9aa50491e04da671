/*
 * Contract for one update keyed by mandator id and user id.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface INovaCloudCurrentMandatorSettingService
    {
        void UpdateRequiresNovaCloudSyncMeta(int payMakerOldMandatorId, int userId);
    }
}
