// Stand-in for the NovaCloud services: synchronisation of a mandator's members (address service) and of their related
// tables (fees, functions, types, salutations, options).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using Sellaza.Welletro.Mitabex.Service.ServiceContracts;

namespace NovaCloudServer
{
    internal class NaxMemberService : INaxMemberSynchronizationService
    {
        private static readonly Dictionary<Guid, MemberUploadRelatedInformationRequest> RelatedInformation =
            new Dictionary<Guid, MemberUploadRelatedInformationRequest>();

        private static StatusDto Ok => new StatusDto { StatusCode = StatusCode.Success };

        public Task<MemberDownloadResponse> DownloadMembers(MemberDownloadRequest request)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                var all = CloudStore.Table(request.MandatorId, ObjectType.Customer).Values
                    .Where(o => request.IsAll ? !ObjectSyncService<object>.Deleted(o.Dto) : !o.Synchronized)
                    .OrderBy(o => o.ModifiedUtc).Select(o => (MemberSyncDto)o.Dto).ToList();
                return Task.FromResult(new MemberDownloadResponse
                {
                    Status = Ok, Members = all.Skip(request.Skip).Take(request.Take).ToList(), IsLastResult = request.Skip + request.Take >= all.Count
                });
            }
        }

        public Task<BaseResponse> ConfirmDownloadMembers(MemberDownloadConfirmationRequest request)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                var table = CloudStore.Table(request.MandatorId, ObjectType.Customer);
                foreach (var id in request.MemberIds ?? Enumerable.Empty<Guid>())
                {
                    if (table.TryGetValue(id, out var stored))
                    {
                        stored.Synchronized = true;
                    }
                }

                return Task.FromResult(new BaseResponse { Status = Ok });
            }
        }

        public Task<MemberUploadConfirmationResponse> UploadMembers(MemberUploadRequest request)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                var table = CloudStore.Table(request.MandatorId, ObjectType.Customer);
                foreach (var member in request.Members ?? Enumerable.Empty<MemberSyncDto>())
                {
                    table[member.Member.Id] = new StoredObject { Dto = member, ModifiedUtc = DateTime.UtcNow, Synchronized = true };
                }

                return Task.FromResult(new MemberUploadConfirmationResponse { Status = Ok, MemberUploadConfirmationErrors = new List<MemberUploadConfirmationErrorDto>() });
            }
        }

        public Task<MemberRelatedInformationResponse> DownloadMemberRelatedInformation(Guid mandatorId)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                RelatedInformation.TryGetValue(mandatorId, out var stored);
                return Task.FromResult(new MemberRelatedInformationResponse
                {
                    Status = Ok, Fees = stored?.MemberFeeUploads?.ToList() ?? new List<MemberFeeSyncDto>(),
                    Functions = stored?.MemberFunctionUploads?.ToList() ?? new List<MemberFunctionSyncDto>(),
                    Types = stored?.MemberTypeUploads?.ToList() ?? new List<MemberTypeSyncDto>(),
                    Salutations = stored?.MemberSalutationUploads?.ToList() ?? new List<MemberSalutationSyncDto>(),
                    Options = stored?.MemberOptionUploads?.ToList() ?? new List<MemberOptionSyncDto>()
                });
            }
        }

        /// <summary>The related tables are kept as the last upload sent them.</summary>
        public Task<MemberUploadConfirmationResponse> UploadMemberRelatedInformation(MemberUploadRelatedInformationRequest request)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                RelatedInformation[request.MandatorId] = request;
                return Task.FromResult(new MemberUploadConfirmationResponse { Status = Ok, MemberUploadConfirmationErrors = new List<MemberUploadConfirmationErrorDto>() });
            }
        }

        public Task<MemberStatisticsResponse> GetSynchronizationStatistics(Guid mandatorId)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                var table = CloudStore.Table(mandatorId, ObjectType.Customer);
                return Task.FromResult(new MemberStatisticsResponse
                {
                    Status = Ok,
                    StatisticsDto = new MemberStatisticsDto
                    {
                        ServerTimeStampUtc = DateTime.UtcNow, TotalNumberOfRows = table.Values.Count(o => !ObjectSyncService<object>.Deleted(o.Dto)),
                        NumberOfUnsynchronizedRows = table.Values.Count(o => !o.Synchronized)
                    }
                });
            }
        }
    }
}
