namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    /// <summary>
    /// The objects of the payment service (users, permissions, accounts, transactions, payments) and of the address
    /// service (users, permissions, customers), downloaded from or uploaded to the cloud together.
    /// </summary>
    public interface IPaymentServiceModifiedObjectsDownloadService : IDownloadModifiedObjectsService
    {
    }

    public interface IPaymentServiceModifiedObjectsUploadService : IUploadModifiedObjectsService
    {
    }

    public interface IAddressServiceModifiedObjectsDownloadService : IDownloadModifiedObjectsService
    {
    }

    public interface IAddressServiceModifiedObjectsUploadService : IUploadModifiedObjectsService
    {
    }

    /// <summary>
    /// The synchronisation wizard's steps for the payment service and for the address service.
    /// </summary>
    public interface IPaymentServiceSyncWizardManager : ISynchronizationServiceWizardManager
    {
    }

    public interface IAddressServiceSyncWizardManager : ISynchronizationServiceWizardManager
    {
    }
}
