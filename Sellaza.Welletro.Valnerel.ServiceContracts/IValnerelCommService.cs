using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.ServiceContracts
{
    /// <summary>
    /// Batch execution: batch logs and items, user input while a job runs, and the sessions a contract offers. Each operation reports failure as a fault carrying ServiceExceptionDTO.
    /// </summary>
    [ServiceContract]
    public interface IValnerelCommService : IValnerelBaseService
    {
        /// <summary>
        /// skip and take page the result, and the list comes back wrapped in ListResult, as with
        /// the other list operations here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<BatchLogDTO>> GetBatchLogList(string sort, int skip, int take);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<BatchLogDTO> GetBatchLogById(Guid batchLogId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<BatchLogDTO> FindBatchLogById(Guid batchLogId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task ExecuteBatchLog(BatchLogDTO batchLog, ICollection<BatchLogItemDTO> items);

        /// <summary>
        /// Unlike ExecuteBatchLog, which takes a batch log the caller has already built, this
        /// returns a Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<Guid> ExecuteBatch(Guid contractId, string callbackUrl, bool keepOpen, ICollection<BatchLogItemDTO> items);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task EndBatchlog(Guid batchLogId);

        /// <summary>
        /// The bank is named by a string here, while every other operation takes Guid ids.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task EndBatchlogs(string bankId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task EndAllBatchlogs();

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task DeleteBatchLog(Guid batchLogId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task RepairBatchLog(Guid batchLogId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task RepairAllBatchLogs();

        /// <summary>
        /// Either bound may be passed as null.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<BatchLogItemDTO>> GetBatchLogItemList(DateTime? from, DateTime? to, string sort, int skip, int take);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<BatchLogItemDTO>> GetBatchLogItemListByBatchLog(Guid batchLogId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<BatchLogItemDTO> GetBatchLogItemById(Guid batchLogItemId);

        /// <summary>
        /// The example host calls this repeatedly, waiting after each failure, until a question
        /// comes back. It then answers through SaveUserInput with the same batch log id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<MetaXchangeDTO> GetUserInput(Guid batchLogId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<bool> SaveUserInput(Guid batchLogId, MetaXchangeDTO mx);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<SessionDTO>> GetSendPaymentSessions(Guid contractId, bool isExpress, bool isSalary, int numberOfPayments, decimal totalAmount);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<SessionDTO>> GetSendDataSessions(Guid contractId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<SessionDTO>> GetReceiveDataSessions(Guid contractId);

        /// <summary>
        /// Takes a list of batch item ids and returns a single FileInfoDTO for all of them.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<FileInfoDTO> GetReceivedData(List<Guid> batchItems);
    }
}
