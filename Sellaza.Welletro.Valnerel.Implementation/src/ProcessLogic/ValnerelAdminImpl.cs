/*
 * Serves the administrative side of Valnerel. It lists protocols, authentication methods and
 * partners, stores and deletes proxies and contracts, and drives the step-by-step contract setup.
 * Each data method opens its own entity provider from the helper factory in a using block, does
 * its queries and changes there, and calls SaveChanges on that same provider before it is
 * disposed. Contract editing first builds a contract object with ContractFactory.GetContract from
 * the DTO and the stored entity. It then gets a handler from HandlerFactory.CreateHandler that
 * serves metadata pages, actions and init steps. When a handler returns a batch, the user's login
 * token is attached, the entity changes are saved, and only then is the batch run through
 * ExecuteBatchLog.
 */
using System.Threading.Tasks;

using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.Implementation.Converters;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using Sellaza.Welletro.Valnerel.Implementation.Contracts;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Sellaza.Welletro.Valnerel.EntityContracts;
    using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
    using Sellaza.Welletro.Valnerel.InternalContracts;
    using Sellaza.Welletro.Valnerel.Implementation.MetaData;
    using Sellaza.Welletro.Valnerel.Implementation.Resources;

    using InitStateDTO = Sellaza.Welletro.Valnerel.DataContracts.InitStateDTO;

    /// <summary>
    /// Takes the helper factory, helper manager and user token from ValnerelBaseImpl, since none of
    /// these fields is declared here; every method gets its provider from that shared factory.
    /// </summary>
    public class ValnerelAdminImpl : ValnerelBaseImpl, IValnerelAdminService
    {
        /// <summary>
        /// Only passes the factory to the base; this class adds no state of its own.
        /// </summary>
        public ValnerelAdminImpl(IValnerelHelperFactory valnerelHelperFactory)
            : base(valnerelHelperFactory)
        {
        }

        /// <summary>
        /// Returns the supported protocol list.
        /// </summary>
        /// <returns>Returns the protocol list.</returns>
        public async Task<ListResult<ProtocolDTO>> GetProtocolList()
        {
            // StringResource.Culture is set through the type, so it is shared by all calls;
            // setting it from the user's token makes later resource lookups in this call follow
            // the user's culture.
            StringResource.Culture = new CultureInfo(this._userToken.Culture);
            var result = new ListResult<ProtocolDTO>();
            // Every value of ContractTypeDTO becomes one entry, in ascending order of the
            // underlying enum values, so a new enum member shows up here with no other change.
            var names = Enum.GetValues(typeof(ContractTypeDTO));
            result.List = new List<ProtocolDTO>();
            foreach (ContractTypeDTO name in names)
            {
                // Name is the enum identifier, not a localized text, so for example
                // ContractTypeDTO.EPS is listed as "EPS".
                result.List.Add(
                    new ProtocolDTO() 
                        { 
                            Type = name,
                            Name = name.ToString()
                        });
            }
            // There is no await in this method, so the returned task is already complete.
            return result;
        }

        /// <summary>
        /// Returns the supported authentication modes.
        /// </summary>
        /// <returns>Returns the authentication modes.</returns>
        public async Task<ListResult<AuthenticationMethodDTO>> GetAuthenticationMethodList()
        {
            StringResource.Culture = new CultureInfo(this._userToken.Culture);
            // The list is fixed in code, and the order of the Add calls below is the order the
            // caller receives.
            var result = new ListResult<AuthenticationMethodDTO>()
                             {
                                 List = new List<AuthenticationMethodDTO>()
                             };
            // The flags describe each mode. NeedsHardwareToken is true only for HardToken.
            // NeedsPersonalData is true for MTan, Matrix, HardToken, HardTokenNotConnected and
            // PhotoTan. HasKeys is true for SoftCertificate, both key file modes and EMatrix.
            result.List.Add(
                new AuthenticationMethodDTO()
                    {
                        Type = AuthModeDTO.SoftCertificate,
                        Name = StringResource.AuthSoftCert,
                        NeedsHardwareToken = false,
                        NeedsPersonalData = false,
                        HasKeys = true
                    });
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.MTan,
                    Name = StringResource.AuthMTan,
                    NeedsHardwareToken = false,
                    NeedsPersonalData = true,
                    HasKeys = false
                });
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.Matrix,
                    Name = StringResource.AuthMatrix,
                    NeedsHardwareToken = false,
                    NeedsPersonalData = true,
                    HasKeys = false
                });
            // HardToken and HardTokenNotConnected differ only in their names and in
            // NeedsHardwareToken, which is true for the connected mode alone.
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.HardToken,
                    Name = StringResource.AuthHardwareTokenConnected,
                    NeedsHardwareToken = true,
                    NeedsPersonalData = true,
                    HasKeys = false
                });
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.HardTokenNotConnected,
                    Name = StringResource.AuthHardwareTokenNotConnected,
                    NeedsHardwareToken = false,
                    NeedsPersonalData = true,
                    HasKeys = false
                });
            // The two key file modes carry the same flags and differ only in Type and Name.
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.KeyFileTemporary,
                    Name = StringResource.AuthKeyFileNotPersistent,
                    NeedsHardwareToken = false,
                    NeedsPersonalData = false,
                    HasKeys = true
                });
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.KeyFilePersistent,
                    Name = StringResource.AuthKeyFilePersistent,
                    NeedsHardwareToken = false,
                    NeedsPersonalData = false,
                    HasKeys = true
                });
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.UserPassword,
                    Name = StringResource.AuthUserIdPass,
                    NeedsHardwareToken = false,
                    NeedsPersonalData = false,
                    HasKeys = false
                });
            // UserPasswordCertPin and the Anonymous entry below get the same display name, so a
            // caller can tell them apart only by Type.
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.UserPasswordCertPin,
                    Name = StringResource.AuthEbics,
                    NeedsHardwareToken = false,
                    NeedsPersonalData = false,
                    HasKeys = false
                });
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.Anonymous,
                    Name = StringResource.AuthEbics,
                    NeedsHardwareToken = false,
                    NeedsPersonalData = false,
                    HasKeys = false
                });
            result.List.Add(
                new AuthenticationMethodDTO()
                            {
                                Type = AuthModeDTO.EMatrix,
                                Name = StringResource.AuthEMatrix,
                                NeedsHardwareToken = false,
                                NeedsPersonalData = false,
                                HasKeys = true
                            });
            result.List.Add(
                new AuthenticationMethodDTO()
                {
                    Type = AuthModeDTO.PhotoTan,
                    Name = StringResource.AuthPhotoTan,
                    NeedsHardwareToken = false,
                    NeedsPersonalData = true,
                    HasKeys = false
                });
            return result;
        }

        /// <summary>
        /// Get the list of partners from the configuration.
        /// </summary>
        /// <returns>Returns the list of available partners.</returns>
        public async Task<ListResult<PartnerDTO>> GetPartnerList()
        {
            StringResource.Culture = new CultureInfo(this._userToken.Culture);
            var result = new ListResult<PartnerDTO>();
            // The config provider is built on the helper manager and disposed as soon as the
            // partner list has been awaited.
            using (var cfg = new ConfigProvider(this._helperManager))
            {
                // The list comes straight from configuration; nothing is filtered or sorted here.
                result.List = await cfg.GetPartnerList();
            }
            return result;
        }
        /// <summary>
        /// Get a list of all proxy definitions.
        /// </summary>
        /// <param name="sort">sort order</param>
        /// <param name="skip">skip the given entrys</param>
        /// <returns>a list of proxies</returns>
        public async Task<ListResult<ProxyDTO>> GetProxyList(string sort, int skip, int take)
        {
            // The empty result is constructed with the same sort, skip and take on a thread-pool
            // task while the proxy query is being built.
            Task<ListResult<ProxyDTO>> result = Task.Run(() => new ListResult<ProxyDTO>(sort, skip, take));
            using (IEntityProvider provider = this._valnerelHelperFactory.GetEntityProvider())
            {
                // The provider does the sorting and paging; the IQueryable is only enumerated in
                // the loop below, while the provider is still open.
                IQueryable<IProxy> proxies = provider.ProxyProvider.Query(sort, skip, take);
                // After this wait result.Result is set, so the loop can read it without blocking.
                await Task.WhenAll(new Task<ListResult<ProxyDTO>>[] {result});
                foreach (IProxy proxy in proxies)
                {
                    // Each proxy entity is mapped to its DTO, so the list holds at most the page
                    // the provider returned.
                    result.Result.List.Add(ConvertFromEntity.Convert(proxy));
                }
                // Returning inside the using block disposes the provider only after every row has
                // been read.
                return result.Result;
            }
        }
        /// <summary>
        /// delete a proxy definition
        /// </summary>
        /// <param name="proxyId">id of the proxy</param>
        public async Task DeleteProxy(Guid proxyId)
        {
            using (IEntityProvider provider = this._valnerelHelperFactory.GetEntityProvider())
            {
                // A proxy still referenced by any contract is refused with ErrorProxyInUse, and
                // nothing is deleted or saved in that case.
                if (provider.ContractProvider.QueryByProxy(proxyId).Any())
                {
                    throw new Exception(StringResource.ErrorProxyInUse);
                }
                // Delete is called with the given id without first looking the proxy up;
                // DeleteProxyIfExists differs in that it checks with Find first.
                provider.ProxyProvider.Delete(proxyId);
                provider.SaveChanges();
            }
        }

        /// <summary>
        /// delete a proxy if it exists
        /// </summary>
        /// <param name="proxyId">the proxy id</param>
        public async Task DeleteProxyIfExists(Guid proxyId)
        {
            using (IEntityProvider provider = this._valnerelHelperFactory.GetEntityProvider())
            {
                // An unknown id is a silent no-op: no check, delete or save happens.
                IProxy proxy = provider.ProxyProvider.Find(proxyId);
                if (proxy != null)
                {
                    if (provider.ContractProvider.QueryByProxy(proxyId).Any())
                    {
                        throw new Exception(StringResource.ErrorProxyInUse);
                    }
                    provider.ProxyProvider.Delete(proxy.Id);
                    provider.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Saves the proxy.
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        public async Task SaveProxy(ProxyDTO proxy)
        {
            using (IEntityProvider provider = this._valnerelHelperFactory.GetEntityProvider())
            {
                // Convert writes the DTO into the provider's entities, and SaveChanges on the same
                // provider then persists what Convert put there.
                ConvertToEntity.Convert(proxy, provider);
                provider.SaveChanges();
            }
        }
        /// <summary>
        /// Gets the contract list.
        /// </summary>
        /// <param name="sort">The sort.</param>
        /// <param name="skip">The skip.</param>
        /// <param name="take">The take.</param>
        public async Task<ListResult<ContractDTO>> GetContractList(string sort, int skip, int take)
        {
            // cfg is assigned inside the task below, so it may be read only after that task has
            // been awaited.
            ConfigProvider cfg = null;
            // The config provider and the empty result are created on a thread-pool task while the
            // contract query is set up.
            Task<ListResult<ContractDTO>> result = Task.Run(() =>
            {
                cfg = new ConfigProvider(this._helperManager);
                return new ListResult<ContractDTO>(sort, skip, take);
            }
            );
            using (IEntityProvider provider = _valnerelHelperFactory.GetEntityProvider())
            {
                IQueryable<IContract> contracts;
                // A skip of 0 with a take of -1 asks for every contract, which QueryAll returns in
                // the given sort order. Any other pair is a page request; for example, skip 20 and
                // take 10 give the third page of ten.
                if (skip == 0 && take == -1)
                {
                    contracts = provider.ContractProvider.QueryAll(sort);
                }
                else
                {
                    contracts = provider.ContractProvider.Query(sort, skip, take);
                }
                // After this wait both cfg and result.Result are set.
                await Task.WhenAll(new Task<ListResult<ContractDTO>>[] {result});
                // Makes SaveChanges run at most once, after the loop, and only when FixContract
                // reported a change.
                bool  changed = false;
                foreach (IContract contract in contracts)
                {
                    // Archived contracts are never passed to FixContract; for the others, a true
                    // return marks the provider for the single save below.
                    if (!contract.IsArchived && ContractFactory.FixContract(this._helperManager, provider, contract, cfg))
                    {
                        changed = true;
                    }
                    // Every contract is listed, archived or not, and it is converted after any
                    // fix, so the DTO is built from the fixed entity.
                    result.Result.List.Add(ConvertFromEntity.Convert(contract, cfg));
                }
                if (changed) provider.SaveChanges();
                return result.Result;
            }
        }
        /// <summary>
        /// deletes a contract by id
        /// </summary>
        /// <param name="contractId">id of the contract</param>
        public async Task DeleteContract(Guid contractId)
        {
            using (IEntityProvider provider = this._valnerelHelperFactory.GetEntityProvider())
            {
                // A contract with any active batch log cannot be deleted, and the whole set of
                // active logs for this contract is checked.
                var active = provider.BatchLogProvider.QueryActiveByContract(contractId, string.Empty, 0, int.MaxValue);
                if (active.Any())
                {
                    throw new Exception(StringResource.ErrorModifyContractPending);
                }
                // Contracts are soft-deleted, unlike proxies, which go through Delete.
                provider.ContractProvider.SoftDelete(contractId);
                provider.SaveChanges();
            }
        }

        /// <summary>
        /// deletes a contract by id if it exists
        /// </summary>
        /// <param name="contractId">id of the contract</param>
        public async Task DeleteContractIfExists(Guid contractId)
        {
            using (IEntityProvider provider = this._valnerelHelperFactory.GetEntityProvider())
            {
                // Same rule as DeleteContract, but an unknown id returns without checking or
                // saving anything.
                IContract contract = provider.ContractProvider.Find(contractId);
                if (contract != null)
                {
                    var active = provider.BatchLogProvider.QueryActiveByContract(contractId, string.Empty, 0, int.MaxValue);
                    if (active.Any())
                    {
                        throw new Exception(StringResource.ErrorModifyContractPending);
                    }
                    provider.ContractProvider.SoftDelete(contract.Id);
                    provider.SaveChanges();
                }
            }
        }
        /// <summary>
        /// Saves the contract base data. (used for wizard)
        /// </summary>
        public async Task<InitStateDTO> SaveContract(ContractDetailDTO contract, bool overwriteDoubles)
        {
            using (var provider = this._valnerelHelperFactory.GetEntityProvider())
            {

                // The duplicate check runs only when a number is given; a blank or whitespace
                // number skips it, and the contract is saved as it is.
                if (!string.IsNullOrWhiteSpace(contract.Number))
                {
                    // Looks for a stored contract with the same number at the same bank.
                    var c2 = provider.ContractProvider.FindByNumber(contract.Number, contract.BankId);
                    if (c2 != null)
                    {
                        // There are three outcomes. A different contract with this number is
                        // soft-deleted when overwriteDoubles is true; otherwise the save fails
                        // with ErrorDuplicateContract, which names the number and the bank. A
                        // match with the same id passes unless it is marked deleted, in which case
                        // the save fails with ErrorMarkedDeleted.
                        if (c2.Id != contract.Id)
                        {
                            if (overwriteDoubles)
                            {
                                // The replaced contract stays in the store as soft-deleted and is
                                // written together with the new data by the single SaveChanges
                                // below.
                                provider.ContractProvider.SoftDelete(c2.Id);
                            }
                            else
                            {
                                throw new Exception(string.Format(StringResource.ErrorDuplicateContract,
                                                                  contract.Number, contract.BankId));
                            }
                        }
                        else if (c2.IsDeleted)
                        {
                            throw new Exception(StringResource.ErrorMarkedDeleted);
                        }
                    }
                }
                // The possible soft delete and this conversion are persisted by one SaveChanges
                // call on the same provider.
                ConvertToEntity.Convert(contract, provider);
                provider.SaveChanges();
                // Returns the InitState the caller sent; this method does not change it.
                return contract.InitState;
            }
        }

        /// <summary>
        /// Saves the contract.
        /// </summary>
        /// <param name="contract">The contract.</param>
        /// <param name="metaData">The meta data.</param>
        /// <param name="overwriteDoubles">When true, then use this contractData</param>
        public async Task<InitStateDTO> SaveContractExt(ContractDetailDTO contract, List<MetaDataPageDTO> metaData, bool overwriteDoubles)
        {
            // Starts as the incoming state and is replaced by the contract object's state only
            // after a successful save.
            InitStateDTO result = contract.InitState;
            using (var provider = this._valnerelHelperFactory.GetEntityProvider())
            {
                // con is the entity produced from the DTO, and c is the contract object built from
                // the DTO and that entity, which the handler then fills from the metadata pages.
                var con = ConvertToEntity.Convert(contract, provider);
                var c = ContractFactory.GetContract(contract, con, this._helperManager, provider);
                // ReadMetaData runs before the entity fields below are set, so the values copied
                // from c take in the metadata pages.
                HandlerFactory.CreateHandler(this._helperManager, provider, c).ReadMetaData(metaData);
                con.Number = contract.Number;
                con.Description = contract.Description;
                // Parameter holds c serialized by ToString; DoActivity and both init methods
                // rewrite it the same way after the handler has worked on c.
                con.Parameter = c.ToString();
                con.UniqueNumber = c.GetUniqueNumber();
                // To<InitState> maps the DTO enum onto the entity enum.
                con.InitState = c.Contract.InitState.To<InitState>();
                // Here the duplicate check depends on the computed UniqueNumber being non-blank,
                // while the lookup itself uses the DTO's Number and BankId; the outcomes are the
                // same as in SaveContract.
                if (!string.IsNullOrWhiteSpace(con.UniqueNumber))
                {
                    var c2 = provider.ContractProvider.FindByNumber(contract.Number, contract.BankId);
                    if (c2 != null)
                    {
                        if (c2.Id != contract.Id)
                        {
                            if (overwriteDoubles)
                            {
                                provider.ContractProvider.SoftDelete(c2.Id);
                            }
                            else
                            {
                                throw new Exception(string.Format(StringResource.ErrorDuplicateContract,
                                                                  contract.Number, contract.BankId));
                            }
                        }
                        else if (c2.IsDeleted)
                        {
                            throw new Exception(StringResource.ErrorMarkedDeleted);
                        }
                    }
                }

                // Builds the pages to store. Null pages are dropped, RemoveSystemElem is applied
                // to each page's Items, and a page is kept only if items remain after that.
                var mdp2 = new List<MetaDataPageDTO>();
                foreach (var m in metaData)
                {
                    if (m != null)
                    {
                        MetaDataHandler.RemoveSystemElem(m.Items);
                        if (m.Items.Any()) mdp2.Add(m);
                    }
                }
                // All stored metadata of the contract is deleted and rewritten from the filtered
                // pages, so the saved set matches this call's input and any page not sent is
                // removed.
                provider.ContractProvider.DeleteAllMetaDatas(con.Id);
                MetaDataHandler.ToEntity(mdp2, provider.MetaDataProvider, con);
                provider.SaveChanges();
                // The contract object's state is returned, which can differ from the state the
                // caller sent.
                result = c.Contract.InitState;
            }
            return result;
        }

        /// <summary>
        /// Creates a new contract.
        /// </summary>
        /// <param name="partnerId">partner's bank code to use for initial config</param>
        /// <param name="type">type of contract</param>
        /// <param name="mode">type of authentication</param>
        /// <returns>the new created DTO</returns>
        public async Task<ContractDetailDTO> CreateContract(string partnerId, ContractTypeDTO type, AuthModeDTO mode)
        {
            StringResource.Culture = new CultureInfo(this._userToken.Culture);
            // The DTO is built in memory only with a fresh Id, and nothing is written to the store
            // by this method.
            ContractDetailDTO result = new ContractDetailDTO();
            result.Id = Guid.NewGuid();
            result.Type = type;
            using (ConfigProvider cfg = new ConfigProvider(this._helperManager))
            {
                // The three lookups run in parallel on the thread pool, and each sets different
                // properties of result. The WhenAll inside the using block keeps cfg open until
                // all three have finished.
                Task t1 = Task.Run(() => result.Sessions = cfg.GetSessionList(type, partnerId));
                Task t2 = Task.Run(() =>
                {
                    result.AuthMethod = cfg.GetAuthMethodByType(type, mode, partnerId);
                    // GetHardwareToken reads the AuthMethod set on the line before, so these two
                    // steps share one task and keep this order.
                    result.HardwareToken = cfg.GetHardwareToken(result.AuthMethod, partnerId);
                });
                Task t3 = Task.Run(async () =>
                {
                    // A missing partner makes t3 fail; WhenAll then rethrows, and CreateContract
                    // ends with that exception instead of a DTO.
                    var p = await cfg.FindPartner(partnerId);
                    if (p == null)
                    {
                        throw new Exception(string.Format("Partner {0} not found", partnerId));
                    }
                    result.BankName = p.Name;
                    result.BankOrt = p.City;
                    result.BankId = p.Id;
                });

                await Task.WhenAll(new Task[] { t1, t2 , t3 });
                result.LastMessageRead = true;
            }
            // InitState depends on the contract type. EPS and Mbsip start as Created.
            // MiroTroBanking starts as Created, with CanRetryInit set, when its method is
            // SoftCertificate, and as Created_EP otherwise. Every other type starts as Created_EP,
            // so MiroTroBanking with MTan, for example, gives Created_EP.
            switch (type)
            {
                case ContractTypeDTO.EPS:
                case ContractTypeDTO.Mbsip:
                    result.InitState = InitStateDTO.Created;
                    break;
                case ContractTypeDTO.MiroTroBanking:
                    if (result.AuthMethod.Type == AuthModeDTO.SoftCertificate)
                    {
                        result.InitState = InitStateDTO.Created;
                        result.CanRetryInit = true;
                    }
                    else
                    {
                        result.InitState = InitStateDTO.Created_EP;
                    }
                    break;
                default:
                    result.InitState = InitStateDTO.Created_EP;
                    break;
            }
            return result;
        }
        /// <summary>
        /// read the first meta data
        /// </summary>
        /// <returns>the meta data</returns>
        public async Task<EditMetaDataPageDTO> GetFirstMetaDataPage(ContractDetailDTO contract)
        {
            StringResource.Culture = new CultureInfo(this._userToken.Culture);
            // Checked after the culture is set, so the ErrorNullParam message is in the user's
            // culture.
            if (contract == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "contract");
            }
            EditMetaDataPageDTO result;
            using (IEntityProvider pv = this._valnerelHelperFactory.GetEntityProvider())
            {
                // entity is null for a contract not yet stored, which is allowed; only a stored
                // contract marked deleted is refused.
                var entity = pv.ContractProvider.Find(contract.Id);
                if (entity != null && entity.IsDeleted)
                {
                    throw new Exception(StringResource.ErrorContractUnusable);
                }
                var c = ContractFactory.GetContract(contract, entity, this._helperManager, pv);
                // Starts with an empty page list and no current page, so the handler builds the
                // first page from nothing.
                result = new EditMetaDataPageDTO() { Contract = contract, MetaData = new List<MetaDataPageDTO>(), CurrentPage = null };
                var handler = HandlerFactory.CreateHandler(this._helperManager, pv, c);
                // FixContract runs only when there is a stored entity.
                if (entity != null)
                {
                    handler.FixContract(entity);
                }
                // The second argument is true exactly when the contract has no stored entity.
                handler.GetNextMetaDataPage(result, entity == null);
            }
            return result;
        }
        /// <summary>
        /// read the next meta data
        /// </summary>
        /// <returns>the meta data</returns>
        public async Task<EditMetaDataPageDTO> GetNextMetaDataPage(EditMetaDataPageDTO data)
        {
            StringResource.Culture = new CultureInfo(this._userToken.Culture);
            if (data == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "data");
            }
            if (data.Contract == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "data.Contract");
            }
            // Unlike GetFirstMetaDataPage, this call needs a current page; DoActivity sets one
            // from the last page before asking for the next page.
            if (data.CurrentPage == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "data.CurrentPage");
            }
            using (IEntityProvider pv = this._valnerelHelperFactory.GetEntityProvider())
            {
                var entity = pv.ContractProvider.Find(data.Contract.Id);
                if (entity != null && entity.IsDeleted)
                {
                    throw new Exception(StringResource.ErrorContractUnusable);
                }
                ContractBaseDTO c = ContractFactory.GetContract(data.Contract, entity, this._helperManager, pv);
                var handler = HandlerFactory.CreateHandler(this._helperManager, pv, c);
                // There is no FixContract call and no SaveChanges here; data is passed to the
                // handler and the same object is returned.
                handler.GetNextMetaDataPage(data, entity == null);
            }
            return data;
        }

        /// <summary>
        /// Runs one metadata action for a contract being edited. The handler performs act and may
        /// return a batch. The stored parameters are then saved, the last page becomes the current
        /// page again, the next page is computed, and any batch is executed last.
        /// </summary>
        public async Task<EditMetaDataPageDTO> DoActivity(EditMetaDataPageDTO data, MetaDataActivityDTO act)
        {
            StringResource.Culture = new CultureInfo(this._userToken.Culture);
            if (data == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "data");
            }
            if (data.Contract == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "data.Contract");
            }
            if (act == null)
            {
                throw new ArgumentException(StringResource.ErrorNullParam, "act");
            }
            using (IEntityProvider pv = this._valnerelHelperFactory.GetEntityProvider())
            {
                var entity = pv.ContractProvider.Find(data.Contract.Id);
                if (entity != null && entity.IsDeleted)
                {
                    throw new Exception(StringResource.ErrorContractUnusable);
                }
                ContractBaseDTO c = ContractFactory.GetContract(data.Contract, entity, this._helperManager, pv);
                var handler = HandlerFactory.CreateHandler(this._helperManager, pv, c);
                if (entity != null)
                {
                    handler.FixContract(entity);
                }
                // A null batch means the action needs no batch to be executed.
                var batch = handler.DoAction(data, act);
                if (batch != null)
                {
                    // provide the login token for the current user
                    batch.LoginToken = this._userToken.Token;
                }
                // Only a stored contract gets its Parameter rewritten from c; an unsaved contract
                // has no entity to update.
                if (entity != null)
                {
                    entity.Parameter = c.ToString();
                }
                // Saved before the batch runs, so the stored parameters already hold the action's
                // result when the batch is executed.
                pv.SaveChanges();
                // Resets the page cursor. The last page in MetaData is taken out of the list and
                // made CurrentPage; with no pages, or with a null list, CurrentPage becomes null.
                // For example, pages [A, B] become MetaData [A] with CurrentPage B.
                if (data.MetaData == null) data.CurrentPage = null;
                else
                {
                    data.CurrentPage = data.MetaData.LastOrDefault();
                    if (data.CurrentPage != null) data.MetaData.Remove(data.CurrentPage);
                }
                // Passes false whether or not a stored entity was found, unlike the two page
                // methods, which pass entity == null.
                handler.GetNextMetaDataPage(data, false);
                if (batch != null)
                {
                    // Runs the batch with a new ValnerelCommImpl on the same factory and the still
                    // open provider, after the page data is ready.
                    ExecuteBatchLog(new ValnerelCommImpl(this._valnerelHelperFactory), pv, batch);
                }
            }
            return data;
        }
        /// <summary>
        /// perform the init process..
        /// </summary>
        /// <param name="contractId">the contract</param>
        /// <returns>init data</returns>
        public async Task<DataContracts.InitContractDTO> StartInitContract(Guid contractId)
        {
            StringResource.Culture = new CultureInfo(this._userToken.Culture);
            InitContractDTO result = null;
            using (IEntityProvider pv = this._valnerelHelperFactory.GetEntityProvider())
            {
                // Uses Get rather than Find and has no null check, so it expects a stored
                // contract; a deleted one is refused.
                var entity = pv.ContractProvider.Get(contractId);
                if (entity.IsDeleted)
                {
                    throw new Exception(StringResource.ErrorContractUnusable);
                }
                // The detail DTO is rebuilt from the stored entity rather than taken from the
                // caller, so init starts from what is saved.
                ContractDetailDTO contract = ConvertFromEntity.ConvertDetailed(entity, new ConfigProvider(this._helperManager), pv.SessionProvider);
                ContractBaseDTO c = ContractFactory.GetContract(contract, entity, this._helperManager, pv);
                var handler = HandlerFactory.CreateHandler(this._helperManager, pv, c);
                // The entity is fixed before StartInit, and those fixes are saved together with
                // the init state below.
                handler.FixContract(entity);
                // res.result carries the data for the caller, and res.batch an optional batch to
                // execute.
                HandlerBase.InitResult res = await handler.StartInit(c.Contract);
                if (res.batch != null)
                {
                    // provide the login token for the current user
                    res.batch.LoginToken = this._userToken.Token;
                }
                // The state comes from the detail DTO and the parameters from c. Both are saved
                // before the batch runs, so they are stored even if the batch then fails.
                entity.InitState = contract.InitState.To<InitState>();
                entity.Parameter = c.ToString();
                pv.SaveChanges();
                if (res.batch != null)
                {
                    // If the batch throws and there is a result, the result's current process is
                    // cleared. Unless the stored state is ManualInit, both the result and the
                    // entity are then set to ErrorInit and saved. In every case the original
                    // exception is rethrown.
                    try
                    {
                        ExecuteBatchLog(new ValnerelCommImpl(this._valnerelHelperFactory), pv, res.batch);
                    }
                    catch
                    {
                        if (res.result != null)
                        {
                            res.result.CurrentProcess = null;
                            // A contract in ManualInit keeps that state, and a failed batch does
                            // not turn it into ErrorInit.
                            if (entity.InitState != Sellaza.Welletro.Valnerel.EntityContracts.InitState.ManualInit)
                            {
                                res.result.Contract.InitState = Sellaza.Welletro.Valnerel.DataContracts.InitStateDTO.ErrorInit;
                                entity.InitState = Sellaza.Welletro.Valnerel.EntityContracts.InitState.ErrorInit;
                                pv.SaveChanges();
                            }
                        }
                        // A bare throw keeps the original exception and its stack trace for the
                        // caller.
                        throw;
                    }
                }
                result = res.result;
            }
            return result;
        }
        /// <summary>
        /// perform the init process..
        /// </summary>
        /// <param name="contractId">the contract</param>
        /// <returns>init data</returns>
        public async Task<DataContracts.InitContractDTO> ContinueInitContract(Guid contractId, MetaDataPageDTO metaPage, MetaDataChoiceDTO buttons, MetaDataActivityDTO act)
        {
            // Same flow as StartInitContract, except that the handler continues the init with the
            // page, choice and activity the caller sent.
            StringResource.Culture = new CultureInfo(this._userToken.Culture);
            InitContractDTO result = null;
            using (IEntityProvider pv = this._valnerelHelperFactory.GetEntityProvider())
            {
                var entity = pv.ContractProvider.Get(contractId);
                if (entity.IsDeleted)
                {
                    throw new Exception(StringResource.ErrorContractUnusable);
                }
                ContractDetailDTO contract = ConvertFromEntity.ConvertDetailed(entity, new ConfigProvider(this._helperManager), pv.SessionProvider);
                ContractBaseDTO c = ContractFactory.GetContract(contract, entity, this._helperManager, pv);
                var handler = HandlerFactory.CreateHandler(this._helperManager, pv, c);
                handler.FixContract(entity);
                // The result has the same shape as the one from StartInit, and the rest of the
                // method treats it the same way.
                HandlerBase.InitResult res = await handler.ContinueInit(c.Contract, metaPage, buttons, act);
                if (res.batch != null)
                {
                    // provide the login token for the current user
                    res.batch.LoginToken = this._userToken.Token;
                }
                entity.InitState = contract.InitState.To<InitState>();
                entity.Parameter = c.ToString();
                pv.SaveChanges();
                if (res.batch != null)
                {
                    try
                    {
                        // Failure handling matches StartInitContract: the current process is
                        // cleared, ErrorInit is set unless the state is ManualInit, and the
                        // exception is rethrown.
                        ExecuteBatchLog(new ValnerelCommImpl(this._valnerelHelperFactory), pv, res.batch);
                    }
                    catch
                    {
                        if (res.result != null)
                        {
                            res.result.CurrentProcess = null;
                            if (entity.InitState != Sellaza.Welletro.Valnerel.EntityContracts.InitState.ManualInit)
                            {
                                res.result.Contract.InitState = Sellaza.Welletro.Valnerel.DataContracts.InitStateDTO.ErrorInit;
                                entity.InitState = Sellaza.Welletro.Valnerel.EntityContracts.InitState.ErrorInit;
                                pv.SaveChanges();
                            }
                        }
                        throw;
                    }
                }
                result = res.result;
            }
            return result;
        }
    }
}
