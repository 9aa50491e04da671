/*
 * Persists a bank contract whose Number, UniqueNumber and Parameter are plaintext in memory. These
 * are mapped to columns through Encrypted* properties that encrypt on read and decrypt on write
 * via CryptographerFactory.Instance. The three enum properties are also unmapped: Saving copies
 * them into string columns and Materialized parses them back, so enum changes reach the database
 * only once Saving has run. Deleting a contract first removes its MetaData, Session and
 * AttachedFile rows with raw SQL, then either flags the contract or removes it, depending on the
 * static UseSoftDelete switch. Lookups by number encrypt the search value and compare ciphertexts.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using System.Text.RegularExpressions;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Common;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Attributes;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using IQueryable = System.Linq.IQueryable;

namespace Sellaza.Welletro.Valnerel.Data.Entities
{
    public class Contract : EditableEntity, IContract
    {
        /// <summary>
        /// Shared by all contracts in the process: when true, Delete only sets IsDeleted and keeps
        /// the row; when false, it removes the entity from the set.
        /// </summary>
        [NotMapped] public static bool UseSoftDelete;

        [NotMapped]
        [StringLength(128)]
        public string Number { get; set; }

        /// <summary>
        /// Mapped column for Number. Reading it for saving encrypts the current plaintext, and
        /// writing it on load decrypts into Number, so setting it directly also replaces Number.
        /// </summary>
        [Column("Number")]
        public string EncryptedNumber
        {
            get => CryptographerFactory.Instance.Encrypt(Number);
            set => Number = CryptographerFactory.Instance.Decrypt(value);
        }

        [NotMapped]
        [StringLength(256)]
        public string UniqueNumber { get; set; }

        /// <summary>
        /// Same encrypt-on-read, decrypt-on-write round trip as EncryptedNumber, for UniqueNumber.
        /// </summary>
        [Column("UniqueNumber")]
        public string EncryptedUniqueNumber
        {
            get => CryptographerFactory.Instance.Encrypt(UniqueNumber);
            set => UniqueNumber = CryptographerFactory.Instance.Decrypt(value);
        }

        /// <summary>
        /// Not stored itself; Saving writes it to TypeString and Materialized restores it from
        /// there, as with AuthMode and InitState.
        /// </summary>
        [NotMapped]
        [Required]
        [IsStringEnum]
        public virtual ContractType Type { get; set; }

        [NotMapped]
        [Required]
        [IsStringEnum]
        public virtual AuthenticationMode AuthMode { get; set; }

        public string Description { get; set; }

        [NotMapped]
        [Required]
        [IsStringEnum]
        public virtual InitState InitState { get; set; }

        /// <summary>
        /// Interface-typed access to Proxy; the setter casts, so only Proxy instances or null can
        /// be assigned.
        /// </summary>
        public virtual IProxy ProxyProxy
        {
            get => Proxy;
            set => Proxy = (Proxy) value;
        }

        public virtual Proxy Proxy { get; set; }

        [Required]
        [StringLength(32)]
        public string BankId { get; set; }

        [Required]
        [StringLength(256)]
        public string BankName { get; set; }

        [Required]
        [StringLength(256)]
        public string BankOrt { get; set; }

        [StringLength(int.MaxValue)]
        public string ModuleState { get; set; }

        [NotMapped]
        public string Parameter { get; set; }

        /// <summary>
        /// Encrypted column for Parameter, with the same round trip as EncryptedNumber.
        /// </summary>
        [StringLength(int.MaxValue)]
        [Column("Parameter")]
        public string EncryptedParameter
        {
            get => CryptographerFactory.Instance.Encrypt(Parameter);
            set => Parameter = CryptographerFactory.Instance.Decrypt(value);
        }

        public DateTime LastConnection { get; set; }
        public string LastMessage { get; set; }
        public bool LastMessageRead { get; set; }

        public static Contract Get(IValnerelDbContext context, Guid id)
        {
            Contract contract;
            try
            {
                contract = context.ContractSet.Find(id);
            }
            catch (Exception e)
            {
                throw new ObjectNotFoundException(id, e, "Contract {0}");
            }

            if (contract == null)
            {
                throw new ObjectNotFoundException(id, "Contract {0}");
            }

            return contract;
        }

        public static IQueryable<Contract> Query(IValnerelDbContext context, string sort = "", int skip = 0,
            int take = int.MaxValue)
        {
            // A blank sort falls back to ordering by bank name, then description.
            if (string.IsNullOrWhiteSpace(sort))
            {
                sort = "BankName, Description";
            }

            // Soft-deleted contracts are hidden here, unlike QueryAll and Exists, which also
            // return them.
            return context
                .ContractSet
                .Cast<Contract>()
                .Where(contract => !contract.IsDeleted)
                .OrderBy(sort)
                .Skip(skip)
                .Take(take);
        }

        public static Contract Find(IValnerelDbContext context, Guid id)
        {
            return context.ContractSet.FindWithoutException(id);
        }

        public static Contract FindOrCreate(IValnerelDbContext context, Guid id)
        {
            Contract result = null;
            // An empty id skips the lookup, so a new contract with that id is always created and
            // added.
            if (id != Guid.Empty)
            {
                result = context.ContractSet.FindWithoutException(id);
            }

            if (result == null)
            {
                result = Contract.Create(context, id);
            }

            return result;
        }

        public static Contract Create(IValnerelDbContext context, Guid id = new Guid())
        {
            var contract = new Contract {Id = id};
            context.ContractSet.Add(contract);
            return contract;
        }

        public static void Delete(IValnerelDbContext context, Guid id)
        {
            Get(context, id).Delete(context);
        }

        public override void Delete(ICommonDbContext context)
        {
            var valnerelContext = (IValnerelDbContext) context;
            // Dependent rows are deleted before the soft or hard decision, so they are gone even
            // when the contract itself is only flagged.
            DeleteExtension(valnerelContext);
            if (UseSoftDelete)
            {
                // This path sets only IsDeleted; SoftDelete() additionally archives the contract
                // and clears Proxy.
                IsDeleted = true;
                return;
            }

            valnerelContext.ContractSet.Remove(this);
        }

        public void Delete(IValnerelDbContext context)
        {
            Delete((ICommonDbContext) context);
        }

        private void DeleteExtension(IValnerelDbContext context)
        {
            // Each statement embeds the Id as a quoted string; AttachedFile has no parent-column
            // constant, so its Parent column is written literally.
            context.ExecuteSqlCommand($"delete from {MetaData.TableName} where {MetaData.FkContract} = '{Id}'");
            context.ExecuteSqlCommand($"delete from {Session.TableName} where {Session.FkContract} = '{Id}'");
            context.ExecuteSqlCommand($"delete from {AttachedFile.TableName} where Parent = '{Id}'");
        }

        public void LoadAllLazyProperties()
        {
            // Reads the enum values and the lazily loaded Proxy navigation, so they are available
            // without further loading.
            _ = Type;
            _ = AuthMode;
            _ = InitState;
            _ = Proxy;
        }

        /// <summary>
        /// Stored string form of Type, AuthMode and InitState; in the shown code only Saving
        /// assigns them, besides loading from the database.
        /// </summary>
        [Column("Type")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TypeString { get; private set; }

        [Column("AuthMode")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string AuthModeString { get; private set; }

        [Column("InitState")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string InitStateString { get; private set; }

        #region Database-Handling

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Saving()
        {
            // Base saving logic runs first, then each enum is converted to its database string.
            base.Saving();
            TypeString = DbEnums.GetDbString(Type);
            AuthModeString = DbEnums.GetDbString(AuthMode);
            InitStateString = DbEnums.GetDbString(InitState);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Materialized()
        {
            base.Materialized();
            // Inverse of Saving: restores the enums from the strings filled in on load, passing
            // this entity to each parse.
            Type = DbEnums.Parse<ContractType>(TypeString, this);
            AuthMode = DbEnums.Parse<AuthenticationMode>(AuthModeString, this);
            InitState = DbEnums.Parse<InitState>(InitStateString, this);
        }

        public override void Accept(IEntityVisitor v, object[] args = null)
        {
            if (!(v is IValnerelEntityVisitor visitor))
            {
                throw new Exception($"Visitor '{nameof(IValnerelEntityVisitor)}' expected but '{v.GetType().Name}' found.");
            }
            
            visitor.VisitContract(this);
        }

        #endregion

        public Contract MemberwiseClone()
        {
            return base.MemberwiseClone() as Contract;
        }

        public static void SoftDelete(IValnerelDbContext context, Guid id)
        {
            // Loads through Get, so a missing id throws ObjectNotFoundException; unlike Delete, no
            // dependent rows are removed.
            Get(context, id).SoftDelete();
        }

        public void SoftDelete()
        {
            IsDeleted = true;
            IsArchived = true;
            // Clearing the navigation detaches the contract from its proxy, so QueryByProxy no
            // longer returns it.
            Proxy = null;
        }

        public static bool Exists(IValnerelDbContext context, Guid id)
        {
            // Checks every row, soft-deleted ones included.
            return context.ContractSet.Any(c => c.Id == id);
        }

        public static IQueryable<Contract> QueryAll(IValnerelDbContext context, string sort = "")
        {
            if (string.IsNullOrWhiteSpace(sort))
            {
                sort = "EncryptedNumber, Description";
            }
            else
            {
                // Number and UniqueNumber are not mapped, so sorting has to use the column properties.
                // Only whole sort terms are replaced, so terms that already name a column stay as
                // they are.
                sort = Regex.Replace(sort, @"\b(Unique)?Number\b", "Encrypted$1Number");
            }

            // No IsDeleted filter and no paging, so deleted and archived contracts are all
            // included.
            return context
                .ContractSet.Cast<Contract>()
                .Select(contract => contract)
                .OrderBy(sort);
        }

        public static IQueryable<IContract> QueryObsolete(IValnerelDbContext context)
        {
            // Obsolete means soft-deleted and not referenced by any batch log; the BatchLogSet
            // subquery is composed into the same query.
            return context.ContractSet.Cast<Contract>().Where(contract =>
                contract.IsDeleted && context.BatchLogSet.Select(b => b.Contract.Id).Contains(contract.Id) == false);
        }

        public static IQueryable<IContract> QueryByProxy(IValnerelDbContext context, Guid proxyId)
        {
            // The null check excludes contracts without a proxy before their proxy Id is compared.
            return context.ContractSet.Cast<Contract>()
                .Where(contract => contract.Proxy != null && contract.Proxy.Id == proxyId);
        }

        public static IContract FindByNumber(IValnerelDbContext context, string contractNo, string bankId)
        {
            // Matching compares ciphertexts, so it finds the contract only if encrypting the same
            // number yields the stored value. Deleted contracts are skipped and the bank must
            // match. For example, the same number under two bank ids returns only the one for
            // bankId, or null when none matches.
            var encryptedNumber = CryptographerFactory.Instance.Encrypt(contractNo);
            var contract = context.ContractSet.FirstOrDefault(c =>
                !c.IsDeleted && c.EncryptedNumber == encryptedNumber && c.BankId == bankId);
            return contract;
        }

        public static Contract FindByUniqueNumber(IValnerelDbContext context, string uniqueNo, string bankId)
        {
            var encryptedNumber = CryptographerFactory.Instance.Encrypt(uniqueNo);
            var contract = context.ContractSet.FirstOrDefault(c =>
                !c.IsDeleted && c.EncryptedUniqueNumber == encryptedNumber && c.BankId == bankId);
            return contract;
        }

        #region MetaData & Session-Handling

        public static void DeleteAllSessions(IValnerelDbContext ctx, Guid contractId)
        {
            // Removes the contract's sessions without touching the contract, using the same
            // statement Delete runs; DeleteAllMetaDatas does the same for metadata.
            ctx.ExecuteSqlCommand($"delete from {Session.TableName} where {Session.FkContract} = '{contractId}'");
        }

        public static void DeleteAllMetaDatas(IValnerelDbContext ctx, Guid contractId)
        {
            ctx.ExecuteSqlCommand($"delete from {MetaData.TableName} where {MetaData.FkContract} = '{contractId}'");
        }

        #endregion

        #region IEditableEntity Implementation

        /// <summary>
        /// Explicit IEditableEntity and IEntity members forward to the base class, so interface
        /// callers read and write the same values.
        /// </summary>
        DateTime IEditableEntity.CreatedAt
        {
            get => base.CreatedAt;
            set => base.CreatedAt = value;
        }

        Guid IEditableEntity.CreatedByUserId
        {
            get => base.CreatedByUserId;
            set => base.CreatedByUserId = value;
        }

        bool IEditableEntity.IsArchived
        {
            get => base.IsArchived;
            set => base.IsArchived = value;
        }

        bool IEditableEntity.IsDeleted
        {
            get => base.IsDeleted;
            set => base.IsDeleted = value;
        }

        DateTime IEditableEntity.ModifiedAt
        {
            get => base.ModifiedAt;
            set => base.ModifiedAt = value;
        }

        Guid IEditableEntity.ModifiedByUserId
        {
            get => base.ModifiedByUserId;
            set => base.ModifiedByUserId = value;
        }

        #endregion

        #region IEntity

        byte[] IEntity.ConcurrencyTimestamp
        {
            get => base.ConcurrencyTimestamp;
            set => base.ConcurrencyTimestamp = value;
        }

        Guid IEntity.Id
        {
            get => base.Id;
            set => base.Id = value;
        }

        #endregion
    }
}
