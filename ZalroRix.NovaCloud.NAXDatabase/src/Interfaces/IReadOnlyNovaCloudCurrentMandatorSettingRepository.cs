using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Read only repository over the current mandator settings.
    /// </summary>
    public interface IReadOnlyNovaCloudCurrentMandatorSettingRepository : IReadOnlyRepository<NovaCloudCurrentMandatorSetting>
    {
    }
}
