using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService
{
    /// <summary>
    /// Downloads one object kind from the cloud and applies the merged changes to the local database.
    /// </summary>
    public interface IAccountDownloadService : IObjectDownloadServiceBase<Account>
    {
    }

    public interface IAccountTransactionDownloadService : IObjectDownloadServiceBase<AccountTransaction>
    {
    }

    public interface IPaymentDownloadService : IObjectDownloadServiceBase<Payment>
    {
    }

    public interface INovaUserDownloadService : IObjectDownloadServiceBase<NovaUser>
    {
    }

    public interface INovaUserPermissionDownloadService : IObjectDownloadServiceBase<NovaUserPermission>
    {
    }

    public interface ICustomerDownloadService : IObjectDownloadServiceBase<Customer>
    {
    }
}
