using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace Sellaza.Welletro.MakerConnector.Service.ServiceContracts
{
    /// <summary>
    /// Registers, recovers or removes a PayMaker installation in the cloud; a registration code (token) is first requested
    /// for the licence and then given with the registration.
    /// </summary>
    [ServiceContract]
    public interface IMakerConnectorCloudRegistrationService
    {
        [OperationContract]
        Task<RegistrationTokenDTO> RequestRegistrationToken(string licenseKey);

        [OperationContract]
        Task<RegistrationDTO> Register(RegistrationRequestDTO registration);

        [OperationContract]
        Task<RegistrationInfoDTO> RecoverRegistrationInfo(string registrationToken, string licenseKey);

        [OperationContract]
        Task<ReturnCode> Deregister(string registrationToken, string licenseKey, string encryptedPassword, bool force);
    }

    /// <summary>
    /// Registers or removes a mandator of the registered installation for a cloud service (payment or address service).
    /// </summary>
    [ServiceContract]
    public interface IMakerConnectorServiceRegistrationService
    {
        [OperationContract]
        Task<ServiceRegistrationDTO> Register(ServiceRegistrationRequestDTO registration);

        [OperationContract]
        Task<ReturnCode> Deregister(Guid mandatorId, ServiceType serviceType, string novaUserEmail, string encryptedPassword);

        [OperationContract]
        Task<ServiceRegistrationInfosDTO> GetRegistrationInfos(int skip, int take);
    }

    /// <summary>
    /// The cloud users of a mandator: download pages of changes, confirm what was taken over, upload local changes.
    /// </summary>
    [ServiceContract]
    public interface IMakerConnectorUsersSynchronizationService
    {
        [OperationContract]
        Task<DownloadUsersResultDTO> Download(DownloadUsersRequestDTO request);

        [OperationContract]
        Task ConfirmDownload(DownloadConfirmationDTO confirmation);

        [OperationContract]
        Task<UploadConfirmationDTO> Upload(UploadUsersRequestDTO request);
    }

    /// <summary>
    /// The cloud users' permissions per service, and the synchronisation statistics of a mandator's object types.
    /// </summary>
    [ServiceContract]
    public interface IMakerConnectorPermissionsSynchronizationService
    {
        [OperationContract]
        Task<DownloadPermissionsResultDTO> Download(DownloadPermissionsRequestDTO request);

        [OperationContract]
        Task ConfirmDownload(DownloadConfirmationDTO confirmation);

        [OperationContract]
        Task<UploadConfirmationDTO> Upload(UploadPermissionsRequestDTO request);

        [OperationContract]
        Task<List<SynchronizationStatisticsDTO>> GetSynchronizationStatistics(Guid mandatorId, ObjectType[] objectTypes);
    }

    [ServiceContract]
    public interface IMakerConnectorAccountsSynchronizationService
    {
        [OperationContract]
        Task<DownloadAccountsResultDTO> Download(DownloadAccountsRequestDTO request);

        [OperationContract]
        Task ConfirmDownload(DownloadConfirmationDTO confirmation);

        [OperationContract]
        Task<UploadConfirmationDTO> Upload(UploadAccountsRequestDTO request);
    }

    [ServiceContract]
    public interface IMakerConnectorPaymentsSynchronizationService
    {
        [OperationContract]
        Task<DownloadPaymentsResultDTO> Download(DownloadPaymentsRequestDTO request);

        [OperationContract]
        Task ConfirmDownload(DownloadConfirmationDTO confirmation);

        [OperationContract]
        Task<UploadConfirmationDTO> Upload(UploadPaymentsRequestDTO request);
    }

    [ServiceContract]
    public interface IMakerConnectorAccountTransactionsSynchronizationService
    {
        [OperationContract]
        Task<DownloadAccountTransactionsResultDTO> Download(DownloadAccountTransactionsRequestDTO request);

        [OperationContract]
        Task ConfirmDownload(DownloadConfirmationDTO confirmation);

        [OperationContract]
        Task<UploadConfirmationDTO> Upload(UploadAccountTransactionsRequestDTO request);
    }
}
