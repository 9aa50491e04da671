/*
 * Registers the AutoMapper maps between the local database entities, the cloud's data contracts
 * and the business models for the partial ObjectMapper class. ConfigureMappings adds each map to
 * the given configuration expression. It covers enum conversions by number, renamed keys for
 * accounts, transactions, payments, users and permissions, registration conversions, customer
 * change rows, and the address tables. MapHelpTable builds, for each address table, the maps
 * between entity and member DTO with renamed members, and between entity and sync DTO, which wraps
 * the member. The customer maps it returns are then extended with the MemberFields pairs and the
 * additional-data split.
 */
using AutoMapper;
using AutoMapper.Configuration;
using AutoMapper.Internal;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    using Sellaza.Welletro.MakerConnector.Service.DataContracts;
    using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
    using ZalroRix.Shared.DAL.Database.PmUserData.Entity;

    public static partial class ObjectMapper
    {
        /// <summary>
        /// Member fields of the address database's customer (right) and of the cloud member (left); the other customer
        /// fields go by the same name into the member's additional data.
        /// </summary>
        private static readonly string[,] MemberFields =
        {
            { "MemberNo", "MEM" }, { "LastName", "LN" }, { "FirstName", "FN" }, { "Address1", "AD1" }, { "Address2", "AD2" },
            { "Address3", "AD3" }, { "Address4", "AD4" }, { "PostalCode", "ZIP" }, { "City", "CTY" }, { "Country", "CNT" },
            { "Language", "LAN" }, { "Gender", "SEX" }, { "EntryDate", "ENT" }, { "ExitDate", "QUI" }, { "PhoneNo", "TLP" },
            { "Notes", "COM" }, { "Fax", "FAX" }, { "Homepage", "HPG" }, { "Email", "EML" }, { "Birthday", "BIR" },
            { "OptionBool1", "OPYN01" }, { "OptionBool2", "OPYN02" }, { "OptionBool3", "OPYN03" }, { "OptionBool4", "OPYN04" },
            { "OptionBool5", "OPYN05" }, { "OptionBool6", "OPYN06" }, { "OptionBool7", "OPYN07" }, { "OptionBool8", "OPYN08" },
            { "OptionBool9", "OPYN09" }, { "OptionBool10", "OPYN10" }, { "OptionText1", "OPTXT01" }, { "OptionText2", "OPTXT02" },
            { "OptionText3", "OPTXT03" }, { "OptionText4", "OPTXT04" }, { "OptionText5", "OPTXT05" }, { "OptionText6", "OPTXT06" },
            { "OptionText7", "OPTXT07" }, { "OptionText8", "OPTXT08" }, { "OptionText9", "OPTXT09" }, { "OptionText10", "OPTXT10" },
        };

        /// <summary>
        /// The mappings between the entities of the local databases and the cloud's data contracts and the models. Members
        /// of the same name are taken over; the renamed ones are listed. The enums of the entities and the contracts hold
        /// the same values under other names, so they are converted by value.
        /// </summary>
        private static void ConfigureMappings(IMapperConfigurationExpression cfg)
        {
            // ConvertUsing replaces member-wise mapping with a cast through int, so a value with
            // no counterpart in the target enum passes through as an unnamed number.
            cfg.CreateMap<Shared.Core.DebitAccountType, AccountType>().ConvertUsing(s => (AccountType)(int)s);
            cfg.CreateMap<AccountType, Shared.Core.DebitAccountType>().ConvertUsing(s => (Shared.Core.DebitAccountType)(int)s);
            cfg.CreateMap<Shared.Core.StructuredAddress.AddressType, AddressType>().ConvertUsing(s => (AddressType)(int)s);
            cfg.CreateMap<AddressType, Shared.Core.StructuredAddress.AddressType>().ConvertUsing(s => (Shared.Core.StructuredAddress.AddressType)(int)s);

            // Payment service: accounts, their transactions and payments (the mandators are translated by the callers).
            cfg.CreateMap<Account, AccountDTO>().ForMember(d => d.AccountId, o => o.MapFrom(s => s.Id)).ForMember(d => d.Mandators, o => o.Ignore());
            // The reverse map only renames the key; every other DTO member goes to the account by
            // name.
            cfg.CreateMap<AccountDTO, Account>().ForMember(d => d.Id, o => o.MapFrom(s => s.AccountId));
            cfg.CreateMap<AccountTransaction, AccountTransactionDTO>().ForMember(d => d.AccountTransactionId, o => o.MapFrom(s => s.Id));
            cfg.CreateMap<AccountTransactionDTO, AccountTransaction>().ForMember(d => d.Id, o => o.MapFrom(s => s.AccountTransactionId));
            // MandatorId is ignored in both directions, so the destination keeps whatever
            // MandatorId it already holds.
            cfg.CreateMap<Payment, PaymentDTO>().ForMember(d => d.PaymentId, o => o.MapFrom(s => s.Id)).ForMember(d => d.MandatorId, o => o.Ignore());
            cfg.CreateMap<PaymentDTO, Payment>().ForMember(d => d.Id, o => o.MapFrom(s => s.PaymentId)).ForMember(d => d.MandatorId, o => o.Ignore());

            // Cloud users, their permissions and the registrations.
            cfg.CreateMap<NovaUser, UserDTO>().ForMember(d => d.MakerId, o => o.MapFrom(s => s.Id)).ForMember(d => d.NovaId, o => o.MapFrom(s => s.NovaUserId));
            // Each user key is renamed both ways: the local Id is the contract's MakerId, and
            // NovaUserId is NovaId.
            cfg.CreateMap<UserDTO, NovaUser>().ForMember(d => d.Id, o => o.MapFrom(s => s.MakerId)).ForMember(d => d.NovaUserId, o => o.MapFrom(s => s.NovaId));
            cfg.CreateMap<NovaUserPermission, PermissionDTO>().ForMember(d => d.MakerId, o => o.MapFrom(s => s.Id));
            cfg.CreateMap<PermissionDTO, NovaUserPermission>().ForMember(d => d.Id, o => o.MapFrom(s => s.MakerId));
            // NovaUserPermission has two targets: PermissionDTO with the key renamed, and
            // NovaUserPermissionDto, whose ReverseMap builds the opposite map by the same member
            // names.
            cfg.CreateMap<NovaUserPermission, NovaUserPermissionDto>().ReverseMap();
            cfg.CreateMap<Mandator, MandatorDto>().ReverseMap();
            cfg.CreateMap<Registration, RegistrationDto>().ReverseMap();
            // Only this direction exists; the contact person's name, email and phone fill the
            // registration's plain LastName, FirstName, Email and Phone.
            cfg.CreateMap<RegistrationInfoDTO, RegistrationDto>()
                .ForMember(d => d.LastName, o => o.MapFrom(s => s.ContactPersonLastName))
                .ForMember(d => d.FirstName, o => o.MapFrom(s => s.ContactPersonFirstName))
                .ForMember(d => d.Email, o => o.MapFrom(s => s.ContactPersonEmail))
                .ForMember(d => d.Phone, o => o.MapFrom(s => s.ContactPersonPhone));
            // The contract's ServiceRegistrationId becomes the entity's Id, and MandatorId becomes
            // PayMakerMandatorId.
            cfg.CreateMap<ServiceRegistrationInfoDTO, ServiceRegistration>()
                .ForMember(d => d.Id, o => o.MapFrom(s => s.ServiceRegistrationId))
                .ForMember(d => d.PayMakerMandatorId, o => o.MapFrom(s => s.MandatorId));
            cfg.CreateMap<PayMakerRegistrationInfoDto, ContactInfoDto>();
            cfg.CreateMap<PayMakerRegistrationInfoDto, RegistrationInfoDto>();
            cfg.CreateMap<RegistrationDto, ContactInfoDto>();
            // Password and RepeatPassword both receive the stored EncryptedPassword, so the two
            // start out equal; the installation id and name and the code are renamed.
            cfg.CreateMap<RegistrationDto, RegistrationInfoDto>()
                .ForMember(d => d.Id, o => o.MapFrom(s => s.PayMakerInstallationId))
                .ForMember(d => d.RegistrationCode, o => o.MapFrom(s => s.Code))
                .ForMember(d => d.InstallationName, o => o.MapFrom(s => s.PayMakerInstallationName))
                .ForMember(d => d.Password, o => o.MapFrom(s => s.EncryptedPassword))
                .ForMember(d => d.RepeatPassword, o => o.MapFrom(s => s.EncryptedPassword));

            // The address database's changed customers read as recorded changes (0 created, 1 updated, 2 deleted).
            cfg.CreateMap<CustomerCloudDirty, NovaCloudChangeTracking>()
                .ForMember(d => d.Id, o => o.Ignore())
                .ForMember(d => d.CreationDate, o => o.MapFrom(s => s.TimeStamp))
                .ForMember(d => d.TableName, o => o.MapFrom(s => SyncTableNames.Customer.ToString()))
                .ForMember(d => d.FieldDescriptions, o => o.MapFrom(s => s.DisplayText))
                .ForMember(d => d.AdditionalField1, o => o.MapFrom(s => s.MEMBERNUMMER.ToString()))
                .ForMember(d => d.DatabaseOperation, o => o.MapFrom(s => s.DIRTY_TYPE == 0 ? DatabaseOperations.Added : s.DIRTY_TYPE == 2 ? DatabaseOperations.Deleted : DatabaseOperations.Modified));
            // Ids are ignored both ways, so each row keeps its own key. When read, DIRTY_TYPE 0 is
            // Added, 2 is Deleted and any other value is Modified; written back, Added is 0,
            // Deleted is 2 and anything else is 1, so a DIRTY_TYPE of 5 returns as 1. The table
            // name is the Customer sync table, and AdditionalField1 holds the member number as
            // text.
            cfg.CreateMap<NovaCloudChangeTracking, CustomerCloudDirty>()
                .ForMember(d => d.Id, o => o.Ignore())
                .ForMember(d => d.TimeStamp, o => o.MapFrom(s => s.CreationDate))
                .ForMember(d => d.DisplayText, o => o.MapFrom(s => s.FieldDescriptions))
                .ForMember(d => d.DIRTY_TYPE, o => o.MapFrom(s => (short)(s.DatabaseOperation == DatabaseOperations.Added ? 0 : s.DatabaseOperation == DatabaseOperations.Deleted ? 2 : 1)));

            // Address service: the customers and their tables of the address database and the cloud's members.
            MapHelpTable<CustomerSalutation, MemberSalutationDto, MemberSalutationSyncDto>(cfg, "MemberSalutation", "AddressSalutation", "LetterSalutation");
            // Each string pair gives the cloud member's name first and the entity's second. The
            // member type's Type, Fee, Sammel and KstCode come from the entity's Kind, Amount,
            // Collect and CostCenterCode.
            MapHelpTable<CustomerType, MemberTypeDto, MemberTypeSyncDto>(cfg, "MemberType", "Type", "Kind", "Fee", "Amount", "Sammel", "Collect", "KstCode", "CostCenterCode");
            // No renamed pairs are given, so every member maps by name.
            MapHelpTable<CustomerOption, MemberOptionDto, MemberOptionSyncDto>(cfg, "MemberOption");
            MapHelpTable<CustomerFunction, MemberFunctionDto, MemberFunctionSyncDto>(cfg, "MemberFunction", "Active", "IsActive");
            MapHelpTable<CustomerFee, MemberFeeDto, MemberFeeSyncDto>(cfg, "MemberFee", "Fee", "Amount", "KstCode", "CostCenterCode");
            // For Customer, MapHelpTable leaves out the entity-to-member map and returns the
            // member-to-entity map, which the loop below extends.
            var memberToEntity = MapHelpTable<Customer, MemberDto, MemberSyncDto>(cfg, "Member");
            // The Customer-to-MemberDto map is built only here, and AdditionalData is filled from
            // the whole customer entity.
            var entityToMember = cfg.CreateMap<Customer, MemberDto>().ForMember(d => d.AdditionalData, o => o.MapFrom(s => s));
            // Each of the 40 rows renames both directions. For example, the row LastName/LN makes
            // MemberDto.LastName come from Customer.LN, and Customer.LN come from
            // MemberDto.LastName.
            for (int i = 0; i < MemberFields.GetLength(0); i++)
            {
                entityToMember.ForMember(MemberFields[i, 0], o => o.MapFrom(MemberFields[i, 1]));
                memberToEntity.ForMember(MemberFields[i, 1], o => o.MapFrom(MemberFields[i, 0]));
            }

            // IncludeMembers lets the customer also take values from the member's AdditionalData
            // by name, so the fields that went into the additional data return to the customer.
            memberToEntity.IncludeMembers(s => s.AdditionalData);
            cfg.CreateMap<Customer, MemberAdditionalDataDto>();
            // MemberList.None turns off the unmapped-member check for this map, so customer
            // members that the additional data lacks do not fail configuration validation.
            cfg.CreateMap<MemberAdditionalDataDto, Customer>(MemberList.None);
        }

        /// <summary>
        /// Maps an address database table to its cloud member record (Dsn and Id by name, the renamed members given as
        /// pairs of member and entity name) and the entity to the sync record that holds it; returns the member's map to
        /// the entity.
        /// </summary>
        private static IMappingExpression<TDto, TEntity> MapHelpTable<TEntity, TDto, TSyncDto>(IMapperConfigurationExpression cfg,
            string member, params string[] renamed)
        {
            // toDto is null for Customer, and the null-conditional call below then skips the
            // renames in that direction.
            var toDto = typeof(TEntity) == typeof(Customer) ? null : cfg.CreateMap<TEntity, TDto>();
            var toEntity = cfg.CreateMap<TDto, TEntity>();
            // renamed is read two at a time: [i] is the cloud member's name and [i + 1] the
            // entity's. For example, Active/IsActive makes MemberFunctionDto.Active come from
            // CustomerFunction.IsActive and the reverse.
            for (int i = 0; i < renamed.Length; i += 2)
            {
                toDto?.ForMember(renamed[i], o => o.MapFrom(renamed[i + 1]));
                toEntity.ForMember(renamed[i + 1], o => o.MapFrom(renamed[i]));
            }

            // The sync DTO's member named by the member argument is filled from the whole entity,
            // and MemberSyncOperation is left unset.
            cfg.CreateMap<TEntity, TSyncDto>().ForMember(member, o => o.MapFrom(s => s)).ForMember("MemberSyncOperation", o => o.Ignore());
            // The property name is known only as a string, so the lambda s => s.<member> is built
            // as an expression tree at run time and passed to IncludeMembers. The entity then
            // takes its values from the member DTO inside the sync DTO.
            var sync = System.Linq.Expressions.Expression.Parameter(typeof(TSyncDto));
            cfg.CreateMap<TSyncDto, TEntity>().IncludeMembers(
                System.Linq.Expressions.Expression.Lambda<System.Func<TSyncDto, object>>(System.Linq.Expressions.Expression.Property(sync, member), sync));
            // The member-to-entity map is returned so the Customer caller can add the field
            // renames.
            return toEntity;
        }
    }
}
