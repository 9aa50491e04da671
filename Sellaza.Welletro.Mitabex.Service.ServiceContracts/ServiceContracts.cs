using System;
using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;

namespace Sellaza.Welletro.Mitabex.Service.ServiceContracts
{
    /// <summary>
    /// The members (address service) of a mandator and their related tables (fees, functions, types, salutations,
    /// options): download pages of changes, confirm them, upload local changes, and the member statistics.
    /// </summary>
    [ServiceContract]
    public interface INaxMemberSynchronizationService
    {
        [OperationContract]
        Task<MemberDownloadResponse> DownloadMembers(MemberDownloadRequest request);

        [OperationContract]
        Task<BaseResponse> ConfirmDownloadMembers(MemberDownloadConfirmationRequest request);

        [OperationContract]
        Task<MemberUploadConfirmationResponse> UploadMembers(MemberUploadRequest request);

        [OperationContract]
        Task<MemberRelatedInformationResponse> DownloadMemberRelatedInformation(Guid mandatorId);

        [OperationContract]
        Task<MemberUploadConfirmationResponse> UploadMemberRelatedInformation(MemberUploadRelatedInformationRequest request);

        [OperationContract]
        Task<MemberStatisticsResponse> GetSynchronizationStatistics(Guid mandatorId);
    }
}
