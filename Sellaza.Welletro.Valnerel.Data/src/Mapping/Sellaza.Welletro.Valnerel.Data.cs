/*
 * Configures the Entity Framework code-first table mappings for four Valnerel entities and defines
 * the BatchLog entity with its static data-access helpers. Each map class names its table, puts
 * the inherited base-class properties in that same table, keys on Id and gives the audit
 * timestamps the server date-time column type. BatchLog wraps the context's BatchLogSet in Get,
 * Find, FindOrCreate, Create and query helpers, and stores its State enum through a string column.
 * Deleting a BatchLog also removes its item rows, attached files, log file and process, and it can
 * be switched to a soft delete.
 */
namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class MetaDataMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Sellaza.Welletro.Valnerel.Data.Entities.MetaData> {
        public MetaDataMap() {
            base.Map(m => {
                // The table name comes from a constant on the entity, so the map and any raw SQL
                // that uses MetaData.TableName refer to the same table.
                m.ToTable(Sellaza.Welletro.Valnerel.Data.Entities.MetaData.TableName);
                // MapInheritedProperties puts the base-class columns, such as Id and the audit
                // fields, in this entity's own table instead of a shared base table.
                m.MapInheritedProperties();
            });
            base.HasKey(e => e.Id);
            base.Property(e => e.CreatedAt).HasColumnType(Sellaza.Welletro.Common.Database.CommonDbContextBase.DateTimeDataTypeOnServer);
            base.Property(e => e.ModifiedAt).HasColumnType(Sellaza.Welletro.Common.Database.CommonDbContextBase.DateTimeDataTypeOnServer);
            // The Contract link is required and has no back-collection on Contract. Its
            // foreign-key column is named by MetaData.FkContract, and with cascade off the
            // database will not delete MetaData rows when their contract is deleted.
            base.HasRequired(t => t.Contract).WithMany().Map(u => u.MapKey(Sellaza.Welletro.Valnerel.Data.Entities.MetaData.FkContract)).WillCascadeOnDelete(false);
        }
    }
}
namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class FileReferenceMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Sellaza.Welletro.Valnerel.Data.Entities.FileReference> {
        public FileReferenceMap() {
            base.Map(m => {
                // Unlike MetaData and Session, this table name is a literal here rather than a
                // constant on the entity.
                m.ToTable("Valnerel_FileReference");
                m.MapInheritedProperties();
            });
            base.HasKey(e => e.Id);
            base.Property(e => e.CreatedAt).HasColumnType(Sellaza.Welletro.Common.Database.CommonDbContextBase.DateTimeDataTypeOnServer);
            base.Property(e => e.ModifiedAt).HasColumnType(Sellaza.Welletro.Common.Database.CommonDbContextBase.DateTimeDataTypeOnServer);
            // OriginalLastModified gets the same server date-time column type as the audit
            // timestamps.
            base.Property(e => e.OriginalLastModified).HasColumnType(Sellaza.Welletro.Common.Database.CommonDbContextBase.DateTimeDataTypeOnServer);
        }
    }
}
namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class ProxyMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Sellaza.Welletro.Valnerel.Data.Entities.Proxy> {
        public ProxyMap() {
            base.Map(m => {
                // The table name is a literal, as in FileReferenceMap.
                m.ToTable("Valnerel_Proxy");
                m.MapInheritedProperties();
            });
            base.HasKey(e => e.Id);
            base.Property(e => e.CreatedAt).HasColumnType(Sellaza.Welletro.Common.Database.CommonDbContextBase.DateTimeDataTypeOnServer);
            base.Property(e => e.ModifiedAt).HasColumnType(Sellaza.Welletro.Common.Database.CommonDbContextBase.DateTimeDataTypeOnServer);
        }
    }
}
namespace Sellaza.Welletro.Valnerel.Data.Mapping {
    public class SessionMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Sellaza.Welletro.Valnerel.Data.Entities.Session> {
        public SessionMap() {
            base.Map(m => {
                m.ToTable(Sellaza.Welletro.Valnerel.Data.Entities.Session.TableName);
                m.MapInheritedProperties();
            });
            base.HasKey(e => e.Id);
            base.Property(e => e.CreatedAt).HasColumnType(Sellaza.Welletro.Common.Database.CommonDbContextBase.DateTimeDataTypeOnServer);
            base.Property(e => e.ModifiedAt).HasColumnType(Sellaza.Welletro.Common.Database.CommonDbContextBase.DateTimeDataTypeOnServer);
            // As with MetaData, Session requires a Contract through the foreign-key column
            // Session.FkContract, and cascade delete is off.
            base.HasRequired(t => t.Contract).WithMany().Map(u => u.MapKey(Sellaza.Welletro.Valnerel.Data.Entities.Session.FkContract)).WillCascadeOnDelete(false);
        }
    }
}
namespace Sellaza.Welletro.Valnerel.Data.Entities {
    using System.Linq;
    using Sellaza.Welletro.Common.Database;

    /// <summary>
    /// A batch log entry that belongs to a Contract and owns a log file and a process, and that
    /// records start and finish times, an execution state and session data.
    /// </summary>
    public class BatchLog : Sellaza.Welletro.Common.Database.Entities.EditableEntity, Sellaza.Welletro.Valnerel.EntityContracts.Entities.IBatchLog, Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEditableEntity, Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEntity {
        /// <summary>
        /// The explicit interface members from here down each forward straight to the inherited
        /// base property, so the contract interfaces and the base entity read and write the same
        /// values.
        /// </summary>
        System.DateTime Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEditableEntity.CreatedAt {
            get {
                return base.CreatedAt;
            }
            set {
                base.CreatedAt = value;
            }
        }
        System.Guid Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEditableEntity.CreatedByUserId {
            get {
                return base.CreatedByUserId;
            }
            set {
                base.CreatedByUserId = value;
            }
        }
        bool Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEditableEntity.IsArchived {
            get {
                return base.IsArchived;
            }
            set {
                base.IsArchived = value;
            }
        }
        bool Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEditableEntity.IsDeleted {
            get {
                return base.IsDeleted;
            }
            set {
                base.IsDeleted = value;
            }
        }
        System.DateTime Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEditableEntity.ModifiedAt {
            get {
                return base.ModifiedAt;
            }
            set {
                base.ModifiedAt = value;
            }
        }
        System.Guid Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEditableEntity.ModifiedByUserId {
            get {
                return base.ModifiedByUserId;
            }
            set {
                base.ModifiedByUserId = value;
            }
        }
        byte[] Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEntity.ConcurrencyTimestamp {
            get {
                return base.ConcurrencyTimestamp;
            }
            set {
                base.ConcurrencyTimestamp = value;
            }
        }
        System.Guid Sellaza.Welletro.Valnerel.EntityContracts.Entities.IEntity.Id {
            get {
                return base.Id;
            }
            set {
                base.Id = value;
            }
        }
        /// <summary>
        /// Static, so it applies to every BatchLog in the process. When true, Delete marks the row
        /// IsDeleted instead of removing it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
        public static bool UseSoftDelete;
        /// <summary>
        /// Interface-typed view of Contract. The setter casts, so assigning an IContract that is
        /// not a Contract throws InvalidCastException.
        /// </summary>
        public virtual Sellaza.Welletro.Valnerel.EntityContracts.Entities.IContract ProxyContract {
            get {
                return this.Contract;
            }
            set {
                this.Contract = ((Contract)(value));
            }
        }
        public virtual Contract Contract {
            get;
            set;
        }
        public System.Nullable<System.DateTime> StartedAt {
            get;
            set;
        }
        public System.Nullable<System.DateTime> FinishedAt {
            get;
            set;
        }
        /// <summary>
        /// State is not mapped itself. It is persisted through StateString, which Saving fills in
        /// and Materialized parses back.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required()]
        [Sellaza.Welletro.DotNetExtensions.Attributes.IsStringEnumAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
        public virtual Sellaza.Welletro.Valnerel.EntityContracts.ExecState State {
            get;
            set;
        }
        public string CallbackUrl {
            get;
            set;
        }
        public string LoginToken {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.MaxLength(127)]
        public string IdleSemaphore {
            get;
            set;
        }
        [System.ComponentModel.DataAnnotations.MaxLength(255)]
        public string SessionHandle {
            get;
            set;
        }
        /// <summary>
        /// Interface-typed view of Log. The setter casts to FileReference, so other IFileReference
        /// implementations are rejected with InvalidCastException.
        /// </summary>
        public virtual Sellaza.Welletro.Valnerel.EntityContracts.Entities.IFileReference ProxyLog {
            get {
                return this.Log;
            }
            set {
                this.Log = ((FileReference)(value));
            }
        }
        /// <summary>
        /// Marked as owned: Delete removes this file reference together with the batch log.
        /// </summary>
        [Sellaza.Welletro.DotNetExtensions.Attributes.IsOwnedAttribute()]
        public virtual FileReference Log {
            get;
            set;
        }
        /// <summary>
        /// Interface-typed view of Process. The setter casts to CommProcess.
        /// </summary>
        public virtual Sellaza.Welletro.Valnerel.EntityContracts.Entities.ICommProcess ProxyProcess {
            get {
                return this.Process;
            }
            set {
                this.Process = ((CommProcess)(value));
            }
        }
        [Sellaza.Welletro.DotNetExtensions.Attributes.IsOwnedAttribute()]
        public virtual CommProcess Process {
            get;
            set;
        }
        /// <summary>
        /// Unlike Find, this never returns null. A missing id and any exception from the lookup
        /// both become ObjectNotFoundException, and the original exception is kept as the inner
        /// one.
        /// </summary>
        public static Sellaza.Welletro.Valnerel.Data.Entities.BatchLog Get(IValnerelDbContext context, System.Guid id) {
            Sellaza.Welletro.Valnerel.Data.Entities.BatchLog entity;
            try {
                entity = context.BatchLogSet.Find(id);
            }
            catch (System.Exception ex) {
                throw new Sellaza.Welletro.DotNetExtensions.Exceptions.ObjectNotFoundException(id, ex, "BatchLog {0}");
            }
            if ((entity == null)) {
                throw new Sellaza.Welletro.DotNetExtensions.Exceptions.ObjectNotFoundException(id, "BatchLog {0}");
            }
            return entity;
        }
        /// <summary>
        /// Excludes soft-deleted rows. The default take of int.MaxValue means no page limit, and
        /// sort is passed as a string expression to OrderBy.
        /// </summary>
        public static System.Linq.IQueryable<Sellaza.Welletro.Valnerel.Data.Entities.BatchLog> Query(IValnerelDbContext context, string sort = "", int skip = 0, int take = 2147483647) {
            return context.BatchLogSet.Cast<Sellaza.Welletro.Valnerel.Data.Entities.BatchLog>().Where(batchLog => !batchLog.IsDeleted).OrderBy(sort).Skip(skip).Take(take);
        }
        /// <summary>
        /// Returns null when no entity has this id.
        /// </summary>
        public static Sellaza.Welletro.Valnerel.Data.Entities.BatchLog Find(IValnerelDbContext context, System.Guid id) {
            return Sellaza.Welletro.Common.Database.DbSets.FindWithoutException(context.BatchLogSet, id);
        }
        /// <summary>
        /// An empty Guid skips the lookup and always creates a new entity. Otherwise the entity is
        /// looked up first and only created when the lookup returns null.
        /// </summary>
        public static Sellaza.Welletro.Valnerel.Data.Entities.BatchLog FindOrCreate(IValnerelDbContext context, System.Guid id) {
            Sellaza.Welletro.Valnerel.Data.Entities.BatchLog entity = null;
            if ((id != System.Guid.Empty)) {
                entity = Sellaza.Welletro.Common.Database.DbSets.FindWithoutException(context.BatchLogSet, id);
            }
            if ((entity == null)) {
                entity = Create(context, id);
            }
            return entity;
        }
        /// <summary>
        /// Adds the new entity to BatchLogSet, so it is written when the context saves. With the
        /// default id, the entity's Id is Guid.Empty.
        /// </summary>
        public static Sellaza.Welletro.Valnerel.Data.Entities.BatchLog Create(IValnerelDbContext context, System.Guid id = default(System.Guid)) {
            Sellaza.Welletro.Valnerel.Data.Entities.BatchLog newBatchLog = new Sellaza.Welletro.Valnerel.Data.Entities.BatchLog();
            newBatchLog.Id = id;
            context.BatchLogSet.Add(newBatchLog);
            return newBatchLog;
        }
        /// <summary>
        /// Goes through Get, so a missing id throws ObjectNotFoundException before anything is
        /// deleted.
        /// </summary>
        public static void Delete(IValnerelDbContext context, System.Guid id) {
            Sellaza.Welletro.Valnerel.Data.Entities.BatchLog entity = Get(context, id);
            entity.Delete(context);
        }
        public override void Delete(Sellaza.Welletro.Common.Database.Interfaces.ICommonDbContext context) {
            // The cast throws InvalidCastException unless the context is an IValnerelDbContext.
            IValnerelDbContext castedContext = ((IValnerelDbContext)(context));
            // The child rows are removed first with raw SQL. They are removed even when
            // UseSoftDelete later keeps this row and only flags it.
            this.DeleteExtension(castedContext);
            // Log and Process are owned, so they are deleted with the batch log. Each is only
            // deleted when it is loaded or set, since a null reference is skipped.
            if ((this.Log != null)) {
                this.Log.Delete(context);
            }
            if ((this.Process != null)) {
                this.Process.Delete(context);
            }
            // With soft delete the row stays and only IsDeleted is set; Query then hides it.
            if (Sellaza.Welletro.Valnerel.Data.Entities.BatchLog.UseSoftDelete) {
                this.IsDeleted = true;
                return;
            }
            castedContext.BatchLogSet.Remove(this);
        }
        /// <summary>
        /// Overload for callers holding an IValnerelDbContext; it goes to the common override
        /// above.
        /// </summary>
        public void Delete(IValnerelDbContext context) {
            this.Delete(((Sellaza.Welletro.Common.Database.Interfaces.ICommonDbContext)(context)));
        }
        /// <summary>
        /// Deletes the BatchLogItem rows whose BatchLog foreign-key column holds this Id, and the
        /// AttachedFile rows whose Parent column holds it. The Id is written into the SQL as a
        /// quoted string.
        /// </summary>
        private void DeleteExtension(IValnerelDbContext context) {
            context.ExecuteSqlCommand(string.Format("delete from {0} where {1} = \'{2}\'", Sellaza.Welletro.Valnerel.Data.Entities.BatchLogItem.TableName, Sellaza.Welletro.Valnerel.Data.Entities.BatchLogItem.FkBatchLog, this.Id.ToString()));
            context.ExecuteSqlCommand(string.Format("delete from {0} where Parent = \'{1}\'", Sellaza.Welletro.Valnerel.Data.Entities.AttachedFile.TableName, this.Id.ToString()));
        }
        /// <summary>
        /// Reads each navigation property and State once. Where lazy loading is enabled, this
        /// fetches them while the context is still open; the local variables are otherwise unused.
        /// </summary>
        public void LoadAllLazyProperties() {
            Contract tmpContract = this.Contract;
            Sellaza.Welletro.Valnerel.EntityContracts.ExecState stateTmp = this.State;
            FileReference tmpLog = this.Log;
            CommProcess tmpProcess = this.Process;
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DataAnnotations.Schema.Column("State")]
        public System.String StateString {
            get;
            private set;
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public override void Saving() {
            base.Saving();
            this.StateString = Sellaza.Welletro.Common.Database.Common.DbEnums.GetDbString(this.State);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public override void Materialized() {
            base.Materialized();
            this.State = Sellaza.Welletro.Common.Database.Common.DbEnums.Parse<Sellaza.Welletro.Valnerel.EntityContracts.ExecState>(this.StateString, this);
        }
        /// <summary>
        /// Visitor dispatch. Only an IValnerelEntityVisitor is accepted; any other visitor type
        /// throws, and args is not used.
        /// </summary>
        public override void Accept(Sellaza.Welletro.Common.Database.IEntityVisitor v, object[] args = null) {
            Sellaza.Welletro.Valnerel.Data.IValnerelEntityVisitor entityVisitor = v as Sellaza.Welletro.Valnerel.Data.IValnerelEntityVisitor;
            if ((entityVisitor == null)) {
                throw new System.Exception(string.Format("Visitor \'{0}\' expected but \'{1}\' found.", "IValnerelEntityVisitor", v.GetType().Name));
            }
            entityVisitor.VisitBatchLog(this);
        }
        /// <summary>
        /// Hides object.MemberwiseClone with a public, typed version. The copy is shallow, so it
        /// shares the Contract, Log and Process objects with the original.
        /// </summary>
        public new Sellaza.Welletro.Valnerel.Data.Entities.BatchLog MemberwiseClone() {
            return (base.MemberwiseClone() as Sellaza.Welletro.Valnerel.Data.Entities.BatchLog);
        }
        /// <summary>
        /// Matches only logs that have finished strictly before dueDate; logs with no FinishedAt
        /// are never matched. For example, a dueDate of noon leaves out a log finished at exactly
        /// noon. There is no IsDeleted filter here.
        /// </summary>
        public static System.Linq.IQueryable<Sellaza.Welletro.Valnerel.EntityContracts.Entities.IBatchLog> QueryObsolete(IValnerelDbContext context, System.DateTime dueDate, string sort, int skip, int take) {
            return context.BatchLogSet.Cast<Sellaza.Welletro.Valnerel.Data.Entities.BatchLog>().Where(batchLog => ((batchLog.FinishedAt.HasValue && (batchLog.FinishedAt < dueDate)))).OrderBy(sort).Skip(skip).Take(take);
        }
        public static System.Linq.IQueryable<Sellaza.Welletro.Valnerel.EntityContracts.Entities.IBatchLog> QueryByContract(IValnerelDbContext context, System.Guid contractId, string sort, int skip, int take) {
            // Filters on the Contract's Id. Soft-deleted rows are not excluded.
            return context.BatchLogSet.Cast<Sellaza.Welletro.Valnerel.Data.Entities.BatchLog>().Where(batchLog => (batchLog.Contract.Id == contractId)).OrderBy(sort).Skip(skip).Take(take);
        }
        public static System.Linq.IQueryable<Sellaza.Welletro.Valnerel.EntityContracts.Entities.IBatchLog> QueryActiveByContract(IValnerelDbContext context, System.Guid contractId, string sort, int skip, int take) {
            // Active means Triggered, Processing or Delegated. The state names are compared with
            // the stored StateString column, because State itself is not mapped.
            string[] states = new string [] {
                    Sellaza.Welletro.Valnerel.EntityContracts.ExecState.Triggered.ToString(),
                    Sellaza.Welletro.Valnerel.EntityContracts.ExecState.Processing.ToString(),
                    Sellaza.Welletro.Valnerel.EntityContracts.ExecState.Delegated.ToString()};
            return context.BatchLogSet.Cast<Sellaza.Welletro.Valnerel.Data.Entities.BatchLog>().Where(batchLog => ((batchLog.Contract.Id == contractId) 
                        && states.Contains(batchLog.StateString))).OrderBy(sort).Skip(skip).Take(take);
        }
        public static System.Linq.IQueryable<Sellaza.Welletro.Valnerel.Data.Entities.BatchLog> QueryBySessionHandle(IValnerelDbContext context, string handle, string sort, int skip, int take) {
            // Exact match on SessionHandle.
            return context.BatchLogSet.Cast<Sellaza.Welletro.Valnerel.Data.Entities.BatchLog>().Where(batchLog => (batchLog.SessionHandle == handle)).OrderBy(sort).Skip(skip).Take(take);
        }
    }
}
