using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.ServiceContracts
{
    /// <summary>
    /// Set-up: protocols, authentication methods, partners, proxies, contracts and the contract wizard pages. Each operation reports failure as a fault carrying ServiceExceptionDTO.
    /// </summary>
    [ServiceContract]
    public interface IValnerelAdminService : IValnerelBaseService
    {
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<ProtocolDTO>> GetProtocolList();

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<AuthenticationMethodDTO>> GetAuthenticationMethodList();

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<PartnerDTO>> GetPartnerList();

        /// <summary>
        /// Proxies and contracts are listed with explicit paging (sort, skip, take); protocols,
        /// authentication methods and partners come unpaged.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<ProxyDTO>> GetProxyList(string sort, int skip, int take);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task DeleteProxy(Guid proxyId);

        /// <summary>
        /// DeleteProxyIfExists is an operation separate from DeleteProxy and takes the same Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task DeleteProxyIfExists(Guid proxyId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task SaveProxy(ProxyDTO proxy);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ListResult<ContractDTO>> GetContractList(string sort, int skip, int take);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task DeleteContract(Guid contractId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task DeleteContractIfExists(Guid contractId);

        /// <summary>
        /// Returns an InitStateDTO rather than the saved contract; overwriteDoubles is passed by
        /// the caller on every save.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<InitStateDTO> SaveContract(ContractDetailDTO contract, bool overwriteDoubles);

        /// <summary>
        /// Like SaveContract, but it also takes the wizard pages as a list of MetaDataPageDTO.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<InitStateDTO> SaveContractExt(ContractDetailDTO contract, List<MetaDataPageDTO> metaData, bool overwriteDoubles);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<ContractDetailDTO> CreateContract(string partnerId, ContractTypeDTO type, AuthModeDTO mode);

        /// <summary>
        /// The wizard runs page by page: GetFirstMetaDataPage starts from a contract, and
        /// GetNextMetaDataPage continues from the previous page's data.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<EditMetaDataPageDTO> GetFirstMetaDataPage(ContractDetailDTO contract);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<EditMetaDataPageDTO> GetNextMetaDataPage(EditMetaDataPageDTO data);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<EditMetaDataPageDTO> DoActivity(EditMetaDataPageDTO data, MetaDataActivityDTO act);

        /// <summary>
        /// Initialisation takes two steps. StartInitContract comes first, then ContinueInitContract
        /// with the page, choice and activity the user answered.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<InitContractDTO> StartInitContract(Guid contractId);

        [OperationContract]
        [FaultContract(typeof(ServiceExceptionDTO))]
        Task<InitContractDTO> ContinueInitContract(Guid contractId, MetaDataPageDTO metaPage, MetaDataChoiceDTO buttons, MetaDataActivityDTO act);
    }
}
