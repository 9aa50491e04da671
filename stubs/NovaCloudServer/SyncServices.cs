// Stand-in for the NovaCloud services: synchronisation of a mandator's users, permissions, accounts, payments and account
// transactions. Uploads are kept and handed back by the downloads (all objects, or the changes the installation has not
// yet confirmed), and the statistics count them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;

namespace NovaCloudServer
{
    internal abstract class ObjectSyncService<TDto>
    {
        protected abstract ObjectType Kind { get; }

        protected abstract Guid IdOf(TDto dto);

        protected abstract DatabaseOperationType OperationOf(TDto dto);

        /// <summary>The page the request asks for, of all present objects or of the changes not yet confirmed.</summary>
        protected List<TDto> Page(DownloadRequestBaseDTO request, out bool isLast, Func<TDto, bool> filter = null)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                var all = CloudStore.Table(request.MandatorId, this.Kind).Values
                    .Where(o => request.Option == SynchronizationOptionCode.All ? this.OperationOf((TDto)o.Dto) != DatabaseOperationType.Deleted : !o.Synchronized)
                    .OrderBy(o => o.ModifiedUtc).Select(o => (TDto)o.Dto).Where(filter ?? (d => true)).ToList();
                isLast = request.Skip + request.Take >= all.Count;
                return all.Skip(request.Skip).Take(request.Take).ToList();
            }
        }

        public Task ConfirmDownload(DownloadConfirmationDTO confirmation)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                var table = CloudStore.Table(confirmation.MandatorId, this.Kind);
                foreach (var confirmed in confirmation.Confirmations ?? new List<SynchronizationConfirmationDTO>())
                {
                    if (table.TryGetValue(confirmed.MakerId, out var stored))
                    {
                        stored.Synchronized = true;
                    }
                }

                return Task.FromResult(0);
            }
        }

        protected UploadConfirmationDTO Store(Guid mandatorId, IEnumerable<TDto> dtos)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                var table = CloudStore.Table(mandatorId, this.Kind);
                var confirmations = new List<SynchronizationConfirmationDTO>();
                foreach (var dto in dtos ?? Enumerable.Empty<TDto>())
                {
                    table[this.IdOf(dto)] = new StoredObject { Dto = dto, ModifiedUtc = DateTime.UtcNow, Synchronized = true };
                    confirmations.Add(new SynchronizationConfirmationDTO { MakerId = this.IdOf(dto), NovaId = this.NovaIdOf(dto) });
                }

                return new UploadConfirmationDTO(this.Kind) { Confirmations = confirmations };
            }
        }

        protected virtual Guid NovaIdOf(TDto dto) => this.IdOf(dto);

        /// <summary>Counts the present objects of each kind and the changes the installation has not yet confirmed.</summary>
        public Task<List<SynchronizationStatisticsDTO>> GetSynchronizationStatistics(Guid mandatorId, ObjectType[] objectTypes)
        {
            lock (CloudStore.Lock)
            {
                CloudStore.Caller();
                return Task.FromResult((objectTypes ?? new ObjectType[0]).Select(type =>
                {
                    var table = CloudStore.Table(mandatorId, type);
                    return new SynchronizationStatisticsDTO
                    {
                        ServerTimeStampUTC = DateTime.UtcNow, ObjectType = type,
                        TotalNumberOfRows = table.Values.Count(o => !Deleted(o.Dto)),
                        NumberOfUnsynchronizedRows = table.Values.Count(o => !o.Synchronized),
                        LastModificationUtcByTechnialUser = table.Values.Any() ? table.Values.Max(o => o.ModifiedUtc) : (DateTime?)null
                    };
                }).ToList());
            }
        }

        internal static bool Deleted(object dto) =>
            dto is Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization.MemberSyncDto member
                ? member.MemberSyncOperation == Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization.MemberSyncOperation.IsDeleted
                : (DatabaseOperationType)dto.GetType().GetProperty("Operation").GetValue(dto) == DatabaseOperationType.Deleted;
    }

    internal class UsersService : ObjectSyncService<UserDTO>, IMakerConnectorUsersSynchronizationService
    {
        protected override ObjectType Kind => ObjectType.User;

        protected override Guid IdOf(UserDTO dto) => dto.MakerId;

        protected override DatabaseOperationType OperationOf(UserDTO dto) => dto.Operation;

        /// <summary>A user new to the cloud gets its cloud id here.</summary>
        protected override Guid NovaIdOf(UserDTO dto) => dto.NovaId == Guid.Empty ? dto.NovaId = Guid.NewGuid() : dto.NovaId;

        public Task<DownloadUsersResultDTO> Download(DownloadUsersRequestDTO request) =>
            Task.FromResult(new DownloadUsersResultDTO { Users = this.Page(request, out var last), IsLastResult = last });

        public Task<UploadConfirmationDTO> Upload(UploadUsersRequestDTO request) => Task.FromResult(this.Store(request.MandatorId, request.Users));
    }

    internal class PermissionsService : ObjectSyncService<PermissionDTO>, IMakerConnectorPermissionsSynchronizationService
    {
        protected override ObjectType Kind => ObjectType.Permission;

        protected override Guid IdOf(PermissionDTO dto) => dto.MakerId;

        protected override DatabaseOperationType OperationOf(PermissionDTO dto) => dto.Operation;

        /// <summary>The permissions of the requested service's registrations.</summary>
        public Task<DownloadPermissionsResultDTO> Download(DownloadPermissionsRequestDTO request)
        {
            var registrations = CloudStore.Caller().ServiceRegistrations
                .Where(r => request.ServiceType == ServiceType.None || r.ServiceType == request.ServiceType).Select(r => r.ServiceRegistrationId).ToList();
            var page = this.Page(request, out var last, p => registrations.Contains(p.ServiceRegistrationId));
            return Task.FromResult(new DownloadPermissionsResultDTO { Permissions = page, IsLastResult = last });
        }

        public Task<UploadConfirmationDTO> Upload(UploadPermissionsRequestDTO request) => Task.FromResult(this.Store(request.MandatorId, request.Permissions));
    }

    internal class AccountsService : ObjectSyncService<AccountDTO>, IMakerConnectorAccountsSynchronizationService
    {
        protected override ObjectType Kind => ObjectType.Account;

        protected override Guid IdOf(AccountDTO dto) => dto.AccountId;

        protected override DatabaseOperationType OperationOf(AccountDTO dto) => dto.Operation;

        public Task<DownloadAccountsResultDTO> Download(DownloadAccountsRequestDTO request) =>
            Task.FromResult(new DownloadAccountsResultDTO { Accounts = this.Page(request, out var last), IsLastResult = last });

        public Task<UploadConfirmationDTO> Upload(UploadAccountsRequestDTO request) => Task.FromResult(this.Store(request.MandatorId, request.Accounts));
    }

    internal class PaymentsService : ObjectSyncService<PaymentDTO>, IMakerConnectorPaymentsSynchronizationService
    {
        protected override ObjectType Kind => ObjectType.Payment;

        protected override Guid IdOf(PaymentDTO dto) => dto.PaymentId;

        protected override DatabaseOperationType OperationOf(PaymentDTO dto) => dto.Operation;

        public Task<DownloadPaymentsResultDTO> Download(DownloadPaymentsRequestDTO request) =>
            Task.FromResult(new DownloadPaymentsResultDTO { Payments = this.Page(request, out var last), IsLastResult = last });

        public Task<UploadConfirmationDTO> Upload(UploadPaymentsRequestDTO request) => Task.FromResult(this.Store(request.MandatorId, request.Payments));
    }

    internal class AccountTransactionsService : ObjectSyncService<AccountTransactionDTO>, IMakerConnectorAccountTransactionsSynchronizationService
    {
        protected override ObjectType Kind => ObjectType.AccountTransaction;

        protected override Guid IdOf(AccountTransactionDTO dto) => dto.AccountTransactionId;

        protected override DatabaseOperationType OperationOf(AccountTransactionDTO dto) => dto.Operation;

        public Task<DownloadAccountTransactionsResultDTO> Download(DownloadAccountTransactionsRequestDTO request) =>
            Task.FromResult(new DownloadAccountTransactionsResultDTO { AccountTransactions = this.Page(request, out var last), IsLastResult = last });

        public Task<UploadConfirmationDTO> Upload(UploadAccountTransactionsRequestDTO request) =>
            Task.FromResult(this.Store(request.MandatorId, request.AccountTransactions));
    }
}
