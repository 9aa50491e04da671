/*
 * Declares the WCF service contract that internal components use on top of IValnerelCommService.
 * Every operation returns a Task and declares ServiceExceptionDTO as its fault type, so
 * service-side failures reach clients as typed faults. The operations cover files identified by
 * Guid, contracts and their sessions, batch logs and their items, user input during a batch,
 * challenge signing, MBS synopsis output and pending batch logs. Several return the internal DTOs,
 * which carry the file path, session handle and idle semaphore that the public DTOs lack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts.DataContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    [ServiceContract]
    public interface IValnerelIntraService : IValnerelCommService
    {
        /// <summary>
        /// GetFileInfoInternal and FindFileInfoInternal share a signature and result type. The
        /// attached-files variants return a ListResult for a parent Guid, optionally filtered by
        /// tag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<FileInfoInternalDTO> GetFileInfoInternal(Guid fileId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<FileInfoInternalDTO> FindFileInfoInternal(Guid fileId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<FileInfoInternalDTO>> GetAttachedFilesInternal(Guid parent);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<FileInfoInternalDTO>> GetAttachedFilesInternalByTag(Guid parent, string tag);

        /// <summary>
        /// Long and short forms of the original name and path are passed separately, matching
        /// SetOrigName and SetOrigPath.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<Guid> RegisterFile(Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, FilePurposeDTO purpose, bool secure);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<Guid> CreateEmptyFile(Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, FilePurposeDTO purpose);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<string> GetFilePath(Guid fileId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task UpdateFile(Guid fileId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SetOrigName(Guid fileId, string origNameLong, string origNameShort);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SetOrigPath(Guid fileId, string origPathLong, string origPathShort);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<bool> ConvertToUtf8(string inputFilePath);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<Guid> CreateFileFromStream(Stream s, Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, FilePurposeDTO purpose);

        /// <summary>
        /// Returns the base type; callers reach the concrete contract and its fields by calling
        /// Accept with an IContractVisitor. SaveContract likewise accepts any subtype.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ContractBaseDTO> GetContract(Guid contractId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SaveContract(ContractBaseDTO cExt);

        /// <summary>
        /// FindSession narrows a contract's sessions to one SessionTypeDTO, while
        /// SaveContractSessions takes a whole sequence.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<SessionDTO>> GetContractSessions(Guid contractId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SaveContractSessions(Guid contractId, IEnumerable<SessionDTO> sessions);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<SessionDTO> FindSession(Guid contractId, SessionTypeDTO t);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SaveSession(Guid contractId, SessionDTO s);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SaveLastConnectionTime(Guid contractId, System.DateTime dtConn);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SaveLastMessage(Guid contractId, string msg);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<BatchLogInternalDTO> GetBatchLogInternalById(Guid batchLogId);

        /// <summary>
        /// The save methods take the public BatchLogDTO and BatchLogItemDTO, so a
        /// BatchLogInternalDTO can be passed as its base type, while the reads return the internal
        /// subtype.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SaveBatchLog(BatchLogDTO batchLog);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SaveBatchLogItem(BatchLogItemDTO batchLogItem);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task DeleteBatchLogItem(Guid batchLogItemId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ExecStateDTO> NeedUserInput(Guid batchId, MetaDataPageDTO pg, MetaDataButtonsDTO buttons, string semaphor);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task CloseDialogWindow(string dialogWindowTitle);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SaveCommResult(Guid batchItemId, CommResultDTO res);

        /// <summary>
        /// The two SignChallenge overloads take the certificate either as raw bytes or as a file
        /// path, each together with its password.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<string> SignChallenge(string challengeString, byte[] data, string certPwd);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<string> SignChallenge(string challengeString, string certFile, string certPwd);

        #region MBS Synopsis

        /// <summary>
        /// Returns the public FileInfoDTO, not FileInfoInternalDTO, so the result carries no
        /// FilePath.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<FileInfoDTO> WriteUnsignedMbsSynopsis(Guid contractId, IEnumerable<Guid> fileIds, MbsSynopsisParameterDTO param);

        #endregion


        /// <summary>
        /// GetPendingBatchLogList returns a contract's whole pending list as a ListResult;
        /// GetNextPendingBatchLog returns a single entry.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<BatchLogInternalDTO>> GetPendingBatchLogList(Guid contractId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<BatchLogInternalDTO> GetNextPendingBatchLog(Guid contractId);

        /// <summary>
        /// Takes the archive as a byte array plus the same owner, naming and purpose arguments as
        /// CreateFileFromStream, and reports the outcome as a bool.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<bool> StoreZipContent2BatchLogItem(byte[] zipByteArray, Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, FilePurposeDTO purpose);
    }
}
