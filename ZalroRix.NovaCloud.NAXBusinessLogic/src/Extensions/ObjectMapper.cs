using AutoMapper;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    /// <summary>
    /// This class encapsulates the object mapping between DB entities and DTOs for services.
    /// </summary>
    public static partial class ObjectMapper
    {
        #region private state
        /// <summary>
        /// One mapper instance is shared by every conversion in this class, so all mapping rules
        /// come from its single configuration.
        /// </summary>
        private static CoreObjectMapper _mapper = new CoreObjectMapper(ConfigureMappings);
        #endregion

        #region public methods

        /// <summary>
        /// Converts a database CustomerSalutation entity to a MemberSalutationSyncDto for service synchronization.
        /// </summary>
        /// <param name="customerSalutation">The database CustomerSalutation entity to convert</param>
        /// <param name="synOperation">The operation to apply for synchronization</param>
        public static MemberSalutationSyncDto ToMemberSalutationDto(this CustomerSalutation customerSalutation, MemberSyncOperation synOperation = MemberSyncOperation.Upsert)
        {
            // A null entity yields null rather than an empty DTO, so callers can convert optional
            // records without a separate check.
            if (customerSalutation != null)
            {
                var dto = _mapper.Map<MemberSalutationSyncDto>(customerSalutation);
                // The mapper does not set the operation; it is stamped on afterwards, so the
                // default Upsert applies unless the caller passes another value such as a delete.
                dto.MemberSyncOperation = synOperation;
                return dto;
            }
            return null;
        }

        /// <summary>
        /// Converts a MemberSalutationSyncDto fetched from the service to a database CustomerSalutation entity.
        /// </summary>
        /// <param name="memberSalutationDto">The MemberSalutationSyncDto instance fetched from the service</param>
        /// <returns>A database CustomerSalutation entity</returns>
        public static CustomerSalutation ToCustomerSalutation(this MemberSalutationSyncDto memberSalutationDto)
        {
            // A null DTO yields null, and no operation flag is read back into the entity.
            if (memberSalutationDto != null)
            {
                return _mapper.Map<CustomerSalutation>(memberSalutationDto);
            }
            return null;
        }

        /// <summary>
        /// Converts a CustomerType database entity to a MemberTypeSyncDto for service synchronization.
        /// </summary>
        /// <param name="customerType">The database CustomerType entity to convert</param>
        /// <param name="synOperation">The operation to apply for synchronization</param>
        public static MemberTypeSyncDto ToMemberTypeDto(this CustomerType customerType, MemberSyncOperation synOperation = MemberSyncOperation.Upsert)
        {
            // A null entity yields null; otherwise the operation is applied after mapping, as for
            // salutations.
            if (customerType != null)
            {
                var dto = _mapper.Map<MemberTypeSyncDto>(customerType);
                dto.MemberSyncOperation = synOperation;
                return dto;
            }
            return null;
        }

        /// <summary>
        /// Converts a MemberTypeSyncDto fetched from the service to a database CustomerType entity.
        /// </summary>
        /// <param name="memberTypeDto">The MemberTypeSyncDto instance fetched from the service</param>
        /// <returns>A database CustomerType entity</returns>
        public static CustomerType ToCustomerType(this MemberTypeSyncDto memberTypeDto)
        {
            // A null DTO yields null.
            if (memberTypeDto != null)
            {
                return _mapper.Map<CustomerType>(memberTypeDto);
            }
            return null;
        }

        /// <summary>
        /// Converts a CustomerOption database entity to a MemberOptionSyncDto for service synchronization.
        /// </summary>
        /// <param name="customerOption">The database CustomerOption entity to convert</param>
        /// <param name="synOperation">The operation to apply for synchronization</param>
        public static MemberOptionSyncDto ToMemberOptionDto(this CustomerOption customerOption, MemberSyncOperation synOperation = MemberSyncOperation.Upsert)
        {
            // A null entity yields null; the operation is set after mapping.
            if (customerOption != null)
            {
                var dto = _mapper.Map<MemberOptionSyncDto>(customerOption);
                dto.MemberSyncOperation = synOperation;
                return dto;
            }
            return null;
        }

        /// <summary>
        /// Converts a MemberOptionSyncDto fetched from the service to a database CustomerOption entity.
        /// </summary>
        /// <param name="memberOptionDto">The MemberOptionSyncDto instance fetched from the service</param>
        /// <returns>A database CustomerOption entity</returns>
        public static CustomerOption ToCustomerOption(this MemberOptionSyncDto memberOptionDto)
        {
            // A null DTO yields null.
            if (memberOptionDto != null)
            {
                return _mapper.Map<CustomerOption>(memberOptionDto);
            }
            return null;
        }

        /// <summary>
        /// Converts a CustomerFunction database entity to a MemberFunctionSyncDto for service synchronization.
        /// </summary>
        /// <param name="customerFunction">The database CustomerFunction entity to convert</param>
        /// <param name="synOperation">The operation to apply for synchronization</param>
        public static MemberFunctionSyncDto ToMemberFunctionDto(this CustomerFunction customerFunction, MemberSyncOperation synOperation = MemberSyncOperation.Upsert)
        {
            // A null entity yields null; the operation is set after mapping.
            if (customerFunction != null)
            {
                var dto = _mapper.Map<MemberFunctionSyncDto>(customerFunction);
                dto.MemberSyncOperation = synOperation;
                return dto;
            }
            return null;
        }

        /// <summary>
        /// Converts a MemberFunctionSyncDto fetched from the service to a database CustomerFunction entity.
        /// </summary>
        /// <param name="memberFunctionDto">The MemberFunctionSyncDto instance fetched from the service</param>
        /// <returns>A database CustomerFunction entity</returns>
        public static CustomerFunction ToCustomerFunction(this MemberFunctionSyncDto memberFunctionDto)
        {
            // A null DTO yields null.
            if (memberFunctionDto != null)
            {
                return _mapper.Map<CustomerFunction>(memberFunctionDto);
            }
            return null;
        }

        /// <summary>
        /// Converts a CustomerFee database entity to a MemberFeeSyncDto for service synchronization.
        /// </summary>
        /// <param name="customerFee">The database CustomerFee entity to convert</param>
        /// <param name="synOperation">The operation to apply for synchronization</param>
        public static MemberFeeSyncDto ToMemberFeeDto(this CustomerFee customerFee, MemberSyncOperation synOperation = MemberSyncOperation.Upsert)
        {
            // A null entity yields null; the operation is set after mapping.
            if (customerFee != null)
            {
                var dto = _mapper.Map<MemberFeeSyncDto>(customerFee);
                dto.MemberSyncOperation = synOperation;
                return dto;
            }
            return null;
        }

        /// <summary>
        /// Converts a MemberFeeSyncDto fetched from the service to a database CustomerFee entity.
        /// </summary>
        /// <param name="memberFeeDto">The MemberFeeSyncDto instance fetched from the service</param>
        /// <returns>A database CustomerFee entity</returns>
        public static CustomerFee ToCustomerFee(this MemberFeeSyncDto memberFeeDto)
        {
            // A null DTO yields null.
            if (memberFeeDto != null)
            {
                return _mapper.Map<CustomerFee>(memberFeeDto);
            }
            return null;
        }

        /// <summary>
        /// Converts a Customer database entity to a MemberSyncDto for service synchronization.
        /// </summary>
        /// <param name="customer">The database Customer entity to convert</param>
        /// <returns>A model representation instance</returns>
        public static MemberSyncDto ToMemberDto(this Customer customer, Dictionary<int, System.Guid> memberTypeIdLookup, Dictionary<int, System.Guid> salutationIdLookup, Dictionary<int, System.Guid> feeIdLookup, Dictionary<int, System.Guid> functionIdLookup)
        {
            // The lookups translate local integer keys into the cloud Guid ids; each related key
            // is resolved separately after the plain field mapping.
            if (customer != null)
            {
                // Related ids are written into dto.Member below, so this mapping must produce a
                // non-null Member for the lookups to be stored.
                var dto = _mapper.Map<MemberSyncDto>(customer);

                // A foreign key is replaced only when it is set and present in its lookup; an
                // unset key or one missing from the table leaves whatever value the mapper
                // produced. Example: DSN_MemberType = 3 with memberTypeIdLookup {3 -> G} gives
                // MemberTypeId = G.
                if (customer.DSN_MemberType.HasValue && memberTypeIdLookup != null)
                {
                    System.Guid memberTypeId;
                    if (memberTypeIdLookup.TryGetValue(customer.DSN_MemberType.Value, out memberTypeId))
                    {
                        dto.Member.MemberTypeId = memberTypeId;
                    }
                }

                // The customer title key is resolved against the salutation table, keeping the
                // same rule: a missing entry is skipped silently, not reported.
                if (customer.DSN_CustomerTitle.HasValue && salutationIdLookup != null)
                {
                    System.Guid salutationId;
                    if (salutationIdLookup.TryGetValue(customer.DSN_CustomerTitle.Value, out salutationId))
                    {
                        dto.Member.SalutationId = salutationId;
                    }
                }

                // A null fee lookup skips all six fee slots at once; a non-null one resolves each
                // slot on its own, so some slots can be filled while others stay untouched.
                if (feeIdLookup != null)
                {
                    // Slot n of DSN_CO maps to FeeIdn; keep the numbering aligned with ToCustomer,
                    // which reverses it. Example: DSN_CO2 = 7 with {7 -> G} sets FeeId2 = G.
                    if (customer.DSN_CO1.HasValue)
                    {
                        System.Guid id;
                        if (feeIdLookup.TryGetValue(customer.DSN_CO1.Value, out id))
                        {
                            dto.Member.FeeId1 = id;
                        }
                    }
                    // The same key may appear in several slots; each slot then receives the same
                    // Guid.
                    if (customer.DSN_CO2.HasValue)
                    {
                        System.Guid id;
                        if (feeIdLookup.TryGetValue(customer.DSN_CO2.Value, out id))
                        {
                            dto.Member.FeeId2 = id;
                        }
                    }
                    if (customer.DSN_CO3.HasValue)
                    {
                        System.Guid id;
                        if (feeIdLookup.TryGetValue(customer.DSN_CO3.Value, out id))
                        {
                            dto.Member.FeeId3 = id;
                        }
                    }
                    if (customer.DSN_CO4.HasValue)
                    {
                        System.Guid id;
                        if (feeIdLookup.TryGetValue(customer.DSN_CO4.Value, out id))
                        {
                            dto.Member.FeeId4 = id;
                        }
                    }
                    if (customer.DSN_CO5.HasValue)
                    {
                        System.Guid id;
                        if (feeIdLookup.TryGetValue(customer.DSN_CO5.Value, out id))
                        {
                            dto.Member.FeeId5 = id;
                        }
                    }
                    if (customer.DSN_CO6.HasValue)
                    {
                        System.Guid id;
                        if (feeIdLookup.TryGetValue(customer.DSN_CO6.Value, out id))
                        {
                            dto.Member.FeeId6 = id;
                        }
                    }
                }

                // A null function lookup skips all six function slots; otherwise each slot is
                // resolved independently, as for fees.
                if (functionIdLookup != null)
                {
                    // Slot n of DSN_FU maps to FunctionIdn, mirrored by the reverse conversion.
                    if (customer.DSN_FU1.HasValue)
                    {
                        System.Guid id;
                        if (functionIdLookup.TryGetValue(customer.DSN_FU1.Value, out id))
                        {
                            dto.Member.FunctionId1 = id;
                        }
                    }
                    if (customer.DSN_FU2.HasValue)
                    {
                        System.Guid id;
                        if (functionIdLookup.TryGetValue(customer.DSN_FU2.Value, out id))
                        {
                            dto.Member.FunctionId2 = id;
                        }
                    }
                    if (customer.DSN_FU3.HasValue)
                    {
                        System.Guid id;
                        if (functionIdLookup.TryGetValue(customer.DSN_FU3.Value, out id))
                        {
                            dto.Member.FunctionId3 = id;
                        }
                    }
                    if (customer.DSN_FU4.HasValue)
                    {
                        System.Guid id;
                        if (functionIdLookup.TryGetValue(customer.DSN_FU4.Value, out id))
                        {
                            dto.Member.FunctionId4 = id;
                        }
                    }
                    if (customer.DSN_FU5.HasValue)
                    {
                        System.Guid id;
                        if (functionIdLookup.TryGetValue(customer.DSN_FU5.Value, out id))
                        {
                            dto.Member.FunctionId5 = id;
                        }
                    }
                    if (customer.DSN_FU6.HasValue)
                    {
                        System.Guid id;
                        if (functionIdLookup.TryGetValue(customer.DSN_FU6.Value, out id))
                        {
                            dto.Member.FunctionId6 = id;
                        }
                    }
                }

                return dto;
            }
            return null;
        }

        /// <summary>
        /// Converts a MemberSyncDto fetched from the service to a database Customer entity.
        /// </summary>
        /// <param name="memberSyncDto">The MemberSyncDto instance fetched from the service</param>
        /// <returns>A database Customer entity</returns>
        public static Customer ToCustomer(this MemberSyncDto memberSyncDto, Dictionary<System.Guid, int> memberTypeIdLookup, Dictionary<System.Guid, int> salutationIdLookup, Dictionary<System.Guid, int> feeIdLookup, Dictionary<System.Guid, int> functionIdLookup)
        {
            // The lookups here run the other way, from cloud Guid ids back to local integer keys,
            // and must be the inverses of those used by ToMemberDto for a round trip to keep its
            // keys.
            if (memberSyncDto != null)
            {
                // Plain fields come from the mapper; related keys are overridden below only when
                // they can be resolved.
                var entity = _mapper.Map<Customer>(memberSyncDto);

                // Take care of DSN: If it's -1 that means it has not been set, so we set it to null to be able to assign a value with AccessDB-autoincrement
                if (entity != null && entity.DSN != null && entity.DSN == -1)
                {
                    // With DSN null the record is treated as new, so the database assigns its key
                    // on insert; any other value, including 0, is kept as an existing key.
                    entity.DSN = null;
                }

                // Without a Member part no related keys are resolved, and the entity keeps only
                // what the mapper produced.
                if (memberSyncDto.Member != null)
                {
                    // A Guid not found in the lookup leaves DSN_MemberType as mapped; it is not
                    // cleared.
                    if (memberTypeIdLookup != null)
                    {
                        if (memberSyncDto.Member.MemberTypeId.HasValue)
                        {
                            int memberTypeId;
                            if (memberTypeIdLookup.TryGetValue(memberSyncDto.Member.MemberTypeId.Value, out memberTypeId))
                            {
                                entity.DSN_MemberType = memberTypeId;
                            }
                        }
                    }

                    // The salutation Guid resolves to the local customer title key; an unknown
                    // Guid is skipped.
                    if (salutationIdLookup != null)
                    {
                        if (memberSyncDto.Member.SalutationId.HasValue)
                        {
                            int salutationId;
                            if (salutationIdLookup.TryGetValue(memberSyncDto.Member.SalutationId.Value, out salutationId))
                            {
                                entity.DSN_CustomerTitle = salutationId;
                            }
                        }
                    }

                    // A null fee lookup skips all six slots; otherwise FeeIdn resolves to DSN_COn,
                    // slot by slot.
                    if (feeIdLookup != null)
                    {
                        // Example: FeeId1 = G with feeIdLookup {G -> 7} sets DSN_CO1 = 7; an
                        // unknown G leaves DSN_CO1 unchanged.
                        if (memberSyncDto.Member.FeeId1.HasValue)
                        {
                            int id;
                            if (feeIdLookup.TryGetValue(memberSyncDto.Member.FeeId1.Value, out id))
                            {
                                entity.DSN_CO1 = id;
                            }
                        }
                        if (memberSyncDto.Member.FeeId2.HasValue)
                        {
                            int id;
                            if (feeIdLookup.TryGetValue(memberSyncDto.Member.FeeId2.Value, out id))
                            {
                                entity.DSN_CO2 = id;
                            }
                        }
                        if (memberSyncDto.Member.FeeId3.HasValue)
                        {
                            int id;
                            if (feeIdLookup.TryGetValue(memberSyncDto.Member.FeeId3.Value, out id))
                            {
                                entity.DSN_CO3 = id;
                            }
                        }
                        if (memberSyncDto.Member.FeeId4.HasValue)
                        {
                            int id;
                            if (feeIdLookup.TryGetValue(memberSyncDto.Member.FeeId4.Value, out id))
                            {
                                entity.DSN_CO4 = id;
                            }
                        }
                        if (memberSyncDto.Member.FeeId5.HasValue)
                        {
                            int id;
                            if (feeIdLookup.TryGetValue(memberSyncDto.Member.FeeId5.Value, out id))
                            {
                                entity.DSN_CO5 = id;
                            }
                        }
                        if (memberSyncDto.Member.FeeId6.HasValue)
                        {
                            int id;
                            if (feeIdLookup.TryGetValue(memberSyncDto.Member.FeeId6.Value, out id))
                            {
                                entity.DSN_CO6 = id;
                            }
                        }
                    }

                    // A null function lookup skips all six slots; otherwise FunctionIdn resolves
                    // to DSN_FUn, slot by slot.
                    if (functionIdLookup != null)
                    {
                        // An unset FunctionIdn never clears the matching DSN_FUn; it keeps the
                        // mapped value.
                        if (memberSyncDto.Member.FunctionId1.HasValue)
                        {
                            int id;
                            if (functionIdLookup.TryGetValue(memberSyncDto.Member.FunctionId1.Value, out id))
                            {
                                entity.DSN_FU1 = id;
                            }
                        }
                        if (memberSyncDto.Member.FunctionId2.HasValue)
                        {
                            int id;
                            if (functionIdLookup.TryGetValue(memberSyncDto.Member.FunctionId2.Value, out id))
                            {
                                entity.DSN_FU2 = id;
                            }
                        }
                        if (memberSyncDto.Member.FunctionId3.HasValue)
                        {
                            int id;
                            if (functionIdLookup.TryGetValue(memberSyncDto.Member.FunctionId3.Value, out id))
                            {
                                entity.DSN_FU3 = id;
                            }
                        }
                        if (memberSyncDto.Member.FunctionId4.HasValue)
                        {
                            int id;
                            if (functionIdLookup.TryGetValue(memberSyncDto.Member.FunctionId4.Value, out id))
                            {
                                entity.DSN_FU4 = id;
                            }
                        }
                        if (memberSyncDto.Member.FunctionId5.HasValue)
                        {
                            int id;
                            if (functionIdLookup.TryGetValue(memberSyncDto.Member.FunctionId5.Value, out id))
                            {
                                entity.DSN_FU5 = id;
                            }
                        }
                        if (memberSyncDto.Member.FunctionId6.HasValue)
                        {
                            int id;
                            if (functionIdLookup.TryGetValue(memberSyncDto.Member.FunctionId6.Value, out id))
                            {
                                entity.DSN_FU6 = id;
                            }
                        }

                    }
                }

                return entity;
            }
            return null;
        }


        /// <summary>
        /// Converts a database AccountTransaction entity to a AccountTransactionDTO.
        /// </summary>
        /// <param name="accountTransaction">The database entity to convert</param>
        /// <returns>A model representation instance</returns>
        public static AccountTransactionDTO ToAccountTransactionDto(this AccountTransaction accountTransaction)
        {
            // A null transaction yields null; no keys are translated for transactions.
            if (accountTransaction != null)
            {
                return _mapper.Map<AccountTransactionDTO>(accountTransaction);
            }
            return null;
        }



        /// <summary>
        /// Converts a model representation instance to a database entity instance AccountTransaction.
        /// </summary>
        /// <param name="dto">The model representation instance to convert</param>
        /// <returns>A database entity instance</returns>
        public static AccountTransaction ToAccountTransaction(this AccountTransactionDTO dto)
        {
            // A null DTO yields null.
            if (dto != null)
            {
                return _mapper.Map<AccountTransaction>(dto);
            }
            return null;
        }



        /// <summary>
        /// Converts a database Account entity to a AccountDTO.
        /// </summary>
        /// <param name="account">The database entity to convert</param>
        /// <returns>A model representation instance</returns>
        public static AccountDTO ToAccountDto(this Account account, Dictionary<int, System.Guid> mandatorIdLookup, List<AccountPerMandator> mandators)
        {
            // A null account yields null; for any other account the Mandators list is never null,
            // even when no mandator matches.
            if (account != null)
            {
                var accountDto = _mapper.Map<AccountDTO>(account);
                // The list is built here rather than by the mapper, so only the mandator links
                // from the lookup below appear in the DTO.
                accountDto.Mandators = new List<AccountMandatorDTO>();

                // Only links belonging to this account are used, and each needs all three inputs;
                // a null list or lookup gives an empty Mandators list.
                if (mandators != null && mandatorIdLookup != null && mandators.Any(m => m.AccountId == account.Id))
                {
                    foreach (var mandator in mandators.Where(m => m.AccountId == account.Id))
                    {
                        System.Guid mandatorId;
                        // A link whose local mandator key is not in the lookup is dropped without
                        // notice, so the DTO can hold fewer entries than the local table.
                        // Duplicate links for the same mandator are kept as duplicates.
                        if (mandatorIdLookup.TryGetValue(mandator.MandatorId, out mandatorId))
                        {
                            // Example: link (AccountId 5, MandatorId 2, Active true) with lookup
                            // {2 -> G} adds (G, true) to account 5.
                            accountDto.Mandators.Add(new AccountMandatorDTO() { MandatorId = mandatorId, Active = mandator.Active });
                        }
                    }
                }

                return accountDto;
            }
            return null;
        }

        /// <summary>
        /// Converts a model representation instance to a database entity instance Account.
        /// </summary>
        /// <param name="accountDto">The model representation instance to convert</param>
        /// <param name="mandators">OUT: List of tuples (MandatorId, Active) for all assigned Mandators</param>
        /// <returns>A database entity instance</returns>
        public static Account ToAccount(this AccountDTO accountDto, Dictionary<System.Guid, int> mandatorIdLookup, out List<System.Tuple<int, bool>> mandators)
        {
            // The out list is created before the null check, so callers always get a non-null
            // list, empty when the DTO is null or no mandator resolves.
            mandators = new List<System.Tuple<int, bool>>();

            if (accountDto != null)
            {
                // Mandator links are returned through the out parameter, not on the entity, so the
                // caller must store them separately.
                var entity = _mapper.Map<Account>(accountDto);

                // The Any test only skips the loop when nothing would resolve; it does not change
                // which entries are added.
                if (accountDto.Mandators != null && mandatorIdLookup != null && accountDto.Mandators.Any(m => mandatorIdLookup.ContainsKey(m.MandatorId)))
                {
                    foreach (var mandator in accountDto.Mandators)
                    {
                        int accMandatorId;
                        // Unknown mandator Guids are dropped; the order of the out list follows
                        // the DTO order of the resolvable entries.
                        if (mandatorIdLookup.TryGetValue(mandator.MandatorId, out accMandatorId))
                        {
                            mandators.Add(new System.Tuple<int, bool>(accMandatorId, mandator.Active));
                        }
                    }
                }

                return entity;
            }
            return null;
        }




        /// <summary>
        /// Converts a database Payment entity to a PaymentDTO.
        /// </summary>
        /// <param name="payment">The database entity to convert</param>
        /// <returns>A model representation instance</returns>
        public static PaymentDTO ToPaymentDto(this Payment payment, Dictionary<int, System.Guid> mandatorIdLookup)
        {
            // A null lookup or payment yields null without logging; only an unresolvable mandator
            // is treated as an error.
            if (mandatorIdLookup != null && payment != null)
            {
                System.Guid mandatorId;
                // A payment must always carry a resolvable mandator, so mapping happens only after
                // the lookup succeeds.
                if (mandatorIdLookup.TryGetValue(payment.MandatorId, out mandatorId))
                {
                    var paymentDto = _mapper.Map<PaymentDTO>(payment);
                    // The mapper cannot produce the cloud mandator id, so it is set from the
                    // lookup after mapping.
                    paymentDto.MandatorId = mandatorId;
                    return paymentDto;
                }
                else
                {
                    // The message carries both the local payment id and the unresolved mandator
                    // key so the failing record can be found in the log.
                    string errorMsg = string.Format("ObjectMapper.ToPaymentDto(PaymentId = {0}) failed: Could not find Mandator with MandatorId == {1}", payment.Id, payment.MandatorId);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, errorMsg);
                    // The error is logged to file before throwing, so it is recorded even if a
                    // caller swallows the exception.
                    throw new System.Exception(errorMsg);
                }
            }
            return null;
        }

        /// <summary>
        /// Converts a model representation instance to a database entity instance Payment.
        /// </summary>
        /// <param name="paymentDto">The model representation instance to convert</param>
        /// <returns>A database entity instance</returns>
        public static Payment ToPayment(this Sellaza.Welletro.MakerConnector.Service.DataContracts.PaymentDTO paymentDto, Dictionary<System.Guid, int> mandatorIdLookup)
        {
            // A null lookup or DTO yields null; an unknown mandator Guid logs and throws, as in
            // the outgoing direction.
            if (mandatorIdLookup != null && paymentDto != null)
            {
                int mandatorId;
                if (mandatorIdLookup.TryGetValue(paymentDto.MandatorId, out mandatorId))
                {
                    var entity = _mapper.Map<Payment>(paymentDto);
                    // The local mandator key replaces whatever the mapper set, so the stored
                    // payment always points to a mandator known in the lookup.
                    entity.MandatorId = mandatorId;
                    return entity;
                }
                else
                {
                    string errorMsg = string.Format("ObjectMapper.ToPaymentDto(PaymentId = {0}) failed: Could not find Mandator with MandatorId == {1}", paymentDto.PaymentId, paymentDto.MandatorId);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, errorMsg);
                    // Throwing stops the payment from being stored with an unresolved mandator.
                    throw new System.Exception(errorMsg);
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Converts a RegistrationInfoDTO to a model representation instance RegistrationDto.
        /// </summary>
        /// <param name="registrationInfoDto">The RegistrationInfoDTO instance to convert</param>
        /// <returns>A model representation instance</returns>
        public static RegistrationDto ToRegistrationDto(this Sellaza.Welletro.MakerConnector.Service.DataContracts.RegistrationInfoDTO registrationInfoDto)
        {
            // No null check is done here, unlike the sync conversions above; null handling is left
            // to the mapper.
            return _mapper.Map<RegistrationDto>(registrationInfoDto);
        }



        /// <summary>
        /// Converts a model representation instance to a database entity instance ServiceRegistration.
        /// </summary>
        /// <param name="serviceRegistrationDto">The model representation instance to convert</param>
        /// <returns>A database entity instance</returns>
        public static ZalroRix.NovaCloud.NAXDatabase.Entities.ServiceRegistration ToServiceRegistration(this Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceRegistrationInfoDTO serviceRegistrationDto)
        {
            // No null check is done here; the result depends on the mapper configuration for null
            // input.
            return _mapper.Map<ZalroRix.NovaCloud.NAXDatabase.Entities.ServiceRegistration>(serviceRegistrationDto);
        }



        /// <summary>
        /// Converts a database NovaUser entity to a UserDTO.
        /// </summary>
        /// <param name="novaUser">The database entity to convert</param>
        /// <returns>A model representation instance</returns>
        public static Sellaza.Welletro.MakerConnector.Service.DataContracts.UserDTO ToUserDTO(this NovaUser novaUser)
        {
            // No null check is done here, and no keys are translated for users.
            return _mapper.Map<Sellaza.Welletro.MakerConnector.Service.DataContracts.UserDTO>(novaUser);
        }

        /// <summary>
        /// Converts a model representation instance to a database entity instance NovaUser.
        /// </summary>
        /// <param name="user">The model representation instance to convert</param>
        /// <returns>A database entity instance</returns>
        public static NovaUser ToNovaUser(this Sellaza.Welletro.MakerConnector.Service.DataContracts.UserDTO user)
        {
            // No null check is done here.
            return _mapper.Map<ZalroRix.NovaCloud.NAXDatabase.Entities.NovaUser>(user);
        }


        /// <summary>
        /// Converts a database NovaUserPermission entity to a PermissionDTO.
        /// </summary>
        /// <param name="novaUserPermission">The database entity to convert</param>
        /// <returns>A model representation instance</returns>
        public static Sellaza.Welletro.MakerConnector.Service.DataContracts.PermissionDTO ToPermissionDto(this NovaUserPermission novaUserPermission)
        {
            // No null check is done here, and permissions are mapped without key translation.
            return _mapper.Map<Sellaza.Welletro.MakerConnector.Service.DataContracts.PermissionDTO>(novaUserPermission);
        }

        /// <summary>
        /// Converts a model representation instance to a database entity instance NovaUserPermission.
        /// </summary>
        /// <param name="permissionDto">The model representation instance to convert</param>
        /// <returns>A database entity instance</returns>
        public static NovaUserPermission ToNovaUserPermission(this Sellaza.Welletro.MakerConnector.Service.DataContracts.PermissionDTO permissionDto)
        {
            // No null check is done here.
            return _mapper.Map<ZalroRix.NovaCloud.NAXDatabase.Entities.NovaUserPermission>(permissionDto);
        }





        /// <summary>
        /// Converts a PayMakerRegistrationInfoDto to a model representation instance ContactInfoDto.
        /// </summary>
        /// <param name="pmInfo">The PayMakerRegistrationInfoDto instance to convert</param>
        /// <returns>A model representation instance</returns>
        public static ContactInfoDto ToContactInfo(this PayMakerRegistrationInfoDto pmInfo)
        {
            // No null check is done here; only the contact fields configured in the mapper are
            // taken over.
            return _mapper.Map<ContactInfoDto>(pmInfo);
        }

        /// <summary>
        /// Converts a PayMakerRegistrationInfoDto to a model representation instance RegistrationInfoDto.
        /// </summary>
        /// <param name="pmInfo">The PayMakerRegistrationInfoDto instance to convert</param>
        /// <returns>A model representation instance</returns>
        public static RegistrationInfoDto ToRegistrationInfo(this PayMakerRegistrationInfoDto pmInfo)
        {
            // No null check is done here.
            return _mapper.Map<RegistrationInfoDto>(pmInfo);
        }

        /// <summary>
        /// Converts a RegistrationDto to a model representation instance ContactInfoDto.
        /// </summary>
        /// <param name="model">The RegistrationDto instance to convert</param>
        /// <returns>A model representation instance</returns>
        public static ContactInfoDto ToContactInfo(this RegistrationDto model)
        {
            // No null check is done here.
            return _mapper.Map<ContactInfoDto>(model);
        }

        /// <summary>
        /// Converts a database entity instance Registration to a model representation instance RegistrationDto.
        /// </summary>
        /// <param name="registration">The entity instance to convert</param>
        /// <returns>A model representation instance RegistrationDto</returns>
        public static RegistrationDto ToModel(this Registration registration)
        {
            // No null check is done here.
            return _mapper.Map<RegistrationDto>(registration);
        }

        /// <summary>
        /// Converts a model representation instance to a database entity instance Registration.
        /// </summary>
        /// <param name="model">The model representation instance RegistrationDto to convert</param>
        /// <returns>A database entity instance Registration</returns>
        public static Registration ToEntity(this RegistrationDto model)
        {
            // No null check is done here.
            return _mapper.Map<Registration>(model);
        }

        /// <summary>
        /// Converts a RegistrationDto to a model representation instance RegistrationInfoDto.
        /// </summary>
        /// <param name="model">The RegistrationDto instance to convert</param>
        /// <returns>A model representation instance</returns>
        public static RegistrationInfoDto ToRegistrationInfo(this RegistrationDto model)
        {
            // No null check is done here.
            return _mapper.Map<RegistrationInfoDto>(model);
        }

        /// <summary>
        /// Converts a MandatorDto model representation instance to a database entity instance.
        /// </summary>
        /// <param name="model">The model representation instance to convert</param>
        /// <returns>A database entity instance</returns>
        public static Mandator ToEntity(this MandatorDto model)
        {
            // No null check is done here, and no mandator key is translated.
            return _mapper.Map<Mandator>(model);
        }

        /// <summary>
        /// Converts a database entity instance Mandator to a model representation instance MandatorDto.
        /// </summary>
        /// <param name="entity">The entity instance Mandator to convert</param>
        /// <returns>A model representation instance MandatorDto</returns>
        public static MandatorDto ToModel(this Mandator entity)
        {
            // No null check is done here.
            return _mapper.Map<MandatorDto>(entity);
        }

        /// <summary>
        /// Converts a NovaUserPermission database entity to a NovaUserPermissionDto model representation instance.
        /// </summary>
        /// <param name="entity">The NovaUserPermission database instance to convert</param>
        /// <returns>A NovaUserPermissionDto model representation instance</returns>
        public static NovaUserPermissionDto ToModel(this NovaUserPermission entity)
        {
            // No null check is done here.
            return _mapper.Map<NovaUserPermissionDto>(entity);
        }

        /// <summary>
        /// Converts a NovaUserPermissionDto model representation instance to a NovaUserPermission database entity instance.
        /// </summary>
        /// <param name="model">The NovaUserPermissionDto model representation instance to convert</param>
        /// <returns>A NovaUserPermission database entity instance</returns>
        public static NovaUserPermission ToEntity(this NovaUserPermissionDto model)
        {
            // No null check is done here.
            return _mapper.Map<NovaUserPermission>(model);
        }

        /// <summary>
        /// Converts a NovaCloudChangeTracking database entity instance to a CustomerCloudDirty database entity instance.
        /// </summary>
        /// <param name="entity">The NovaCloudChangeTracking database instance to convert</param>
        /// <returns>A CustomerCloudDirty database entity instance</returns>
        public static CustomerCloudDirty ToEntity(this NovaCloudChangeTracking entity)
        {
            // Both types are database entities; this converts between the two change tables rather
            // than to a service DTO.
            return _mapper.Map<CustomerCloudDirty>(entity);
        }

        /// <summary>
        /// Converts a CustomerCloudDirty database entity instance to a NovaCloudChangeTracking database entity instance.
        /// </summary>
        /// <param name="entity">The CustomerCloudDirty database entity instance to convert</param>
        /// <returns>A NovaCloudChangeTracking database instance</returns>
        public static NovaCloudChangeTracking ToEntity(this CustomerCloudDirty entity)
        {
            // This is the reverse of the conversion above; a round trip keeps only the fields both
            // mappings cover.
            return _mapper.Map<NovaCloudChangeTracking>(entity);
        }

        /// <summary>
        /// Unlike the other conversions, a null registration throws instead of returning null, so
        /// callers must check for null first.
        /// </summary>
        public static NovaMandatorDto ToNovaMandatorDto(this ZalroRix.NovaCloud.NAXDatabase.Entities.ServiceRegistration serviceRegistration)
        {
            if (serviceRegistration == null)
            {
                throw new ArgumentedException(nameof(serviceRegistration));
            }
            // The object is built by hand, not by the mapper, and copies only the current and old
            // mandator ids; no other registration field is carried over.
            return new NovaMandatorDto()
            {
                PayMakerMandatorId = serviceRegistration.PayMakerMandatorId,
                PayMakerOldMandatorId = serviceRegistration.PayMakerOldMandatorId
            };
        }
    }

}
