using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.ServiceContracts
{
    /// <summary>
    /// Partners, proxies, contracts, sessions and the file store shared by the VALNEREL services. Each operation reports failure as a fault carrying ServiceExceptionDTO.
    /// </summary>
    [ServiceContract]
    public interface IValnerelBaseService
    {
        /// <summary>
        /// Get and Find pairs exist for partners, proxies, contracts and file info; both report
        /// failure as a ServiceExceptionDTO fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<PartnerDTO> GetPartner(string id);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<PartnerDTO> FindPartner(string id);

        /// <summary>
        /// NeedsLocalValnerel and NeedsSecureClient take the same triple of partner id, contract
        /// type and authentication mode.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<bool> NeedsLocalValnerel(string partnerId, ContractTypeDTO type, AuthModeDTO auth);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<bool> NeedsSecureClient(string partnerId, ContractTypeDTO type, AuthModeDTO auth);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ProxyDTO> GetProxyById(Guid proxyId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ProxyDTO> FindProxyById(Guid proxyId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<bool> ExistsProxyWithId(Guid proxyId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ProxyDTO> GetProxyByName(string name);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ProxyDTO> FindProxyByName(string name);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ContractDetailDTO> GetContractById(Guid contractId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ContractDetailDTO> FindContractById(Guid contractId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<bool> ExistsContractWithId(Guid contractId);

        /// <summary>
        /// FindContractByNo takes userId and bic, while the contract provider looks up by number
        /// and bankId.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ContractDetailDTO> FindContractByNo(string contractNo, string userId, string bic);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<MetaDataPageDTO>> GetMetaData(Guid contractId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<SessionDTO>> GetSessions();

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<SessionDTO>> GetSessionsByContract(Guid contractId);

        /// <summary>
        /// StartUploadFile sends the first chunk and returns a Guid. ContinueUploadFile sends
        /// further chunks for that file id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<Guid> StartUploadFile(Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, bool secure, byte[] data, int dataLen);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task ContinueUploadFile(Guid fileId, byte[] data, int dataLen);

        /// <summary>
        /// Content is read by start and take, so a file can be fetched in several calls.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<byte[]> DownloadFile(Guid fileId, int start, int take);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task DeleteFile(Guid fileId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<FileInfoDTO> GetFileInfo(Guid fileId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<FileInfoDTO> FindFileInfo(Guid fileId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task AttachFile(Guid parent, Guid fileId, string tag);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task DetachFile(Guid parent, Guid fileId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<FileInfoDTO>> GetAttachedFiles(Guid parent);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<FileInfoDTO>> GetAttachedFilesByTag(Guid parent, string tag);

        /// <summary>
        /// One tag applies to every id in fileIds.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task AttachFiles(Guid parent, IEnumerable<Guid> fileIds, string tag);

        /// <summary>
        /// Takes a due date and whether orphan files are deleted too; the batch log provider's
        /// QueryObsolete is also bounded by a due date.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task Reorganize(DateTime dueDate, bool deleteOrphanFiles);
    }
}
