using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService
{
    /// <summary>
    /// Collects the local changes of one object kind and uploads the merged ones to the cloud.
    /// </summary>
    public interface IAccountUploadService : IObjectUploadServiceBase<Account>
    {
    }

    public interface IAccountTransactionUploadService : IObjectUploadServiceBase<AccountTransaction>
    {
    }

    public interface IPaymentUploadService : IObjectUploadServiceBase<Payment>
    {
    }

    public interface INovaUserUploadService : IObjectUploadServiceBase<NovaUser>
    {
    }

    public interface INovaUserPermissionUploadService : IObjectUploadServiceBase<NovaUserPermission>
    {
    }

    public interface ICustomerUploadService : IObjectUploadServiceBase<Customer>
    {
    }
}
