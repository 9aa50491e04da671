/*
 * Entity Framework context for the Valnerel entities. Its constructors pass a connection name or
 * connection string, user info and a logger to CommonDbContext. It exposes one DbSet per entity
 * and registers the mapping classes when the model is built.
 */
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using Sellaza.Welletro.Valnerel.Data.Mapping;
using Sellaza.Welletro.Valnerel.Data.Entities;
using System.Data.Entity;

namespace Sellaza.Welletro.Valnerel.Data {
    public class ValnerelDbContext: CommonDbContext<ValnerelDbContext>, IValnerelDbContext {
        /// <summary>
        /// Uses the connection named LoginDomainDbContext with no user info and no logger.
        /// </summary>
        public ValnerelDbContext()
            : base("LoginDomainDbContext", null, null){
        }

        public ValnerelDbContext(UserInfoContent ui, ILogger logger)
            : base("LoginDomainDbContext", ui, logger) {
        }

        /// <summary>
        /// Only this overload lets a caller choose a connection other than LoginDomainDbContext.
        /// </summary>
        public ValnerelDbContext(string nameOrConnectionString, UserInfoContent ui, ILogger logger)
            : base(nameOrConnectionString, ui, logger) {
        }

        public DbSet<AttachedFile> AttachedFileSet { get; set; }
        public DbSet<BatchLog> BatchLogSet { get; set; }
        public DbSet<BatchLogItem> BatchLogItemSet { get; set; }
        public DbSet<CommProcess> CommProcessSet { get; set; }
        public DbSet<Contract> ContractSet { get; set; }
        public DbSet<FileReference> FileReferenceSet { get; set; }
        public DbSet<MetaData> MetaDataSet { get; set; }
        public DbSet<MetaXchange> MetaXchangeSet { get; set; }
        public DbSet<Proxy> ProxySet { get; set; }
        public DbSet<SecuredFile> SecuredFileSet { get; set; }
        public DbSet<Session> SessionSet { get; set; }


        /// <summary>
        /// The base configuration runs first, and the Valnerel maps are then added on top of it.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder) {
            base.OnModelCreating(modelBuilder);
            GetModelConfiguration(modelBuilder);
        }

        /// <summary>
        /// Because it is public and static, it can register these eleven maps, one per DbSet
        /// entity, on any DbModelBuilder and not only on this context's own builder.
        /// </summary>
        public static void GetModelConfiguration(DbModelBuilder modelBuilder) {
            modelBuilder.Configurations.Add(new AttachedFileMap());
            modelBuilder.Configurations.Add(new BatchLogMap());
            modelBuilder.Configurations.Add(new BatchLogItemMap());
            modelBuilder.Configurations.Add(new CommProcessMap());
            modelBuilder.Configurations.Add(new ContractMap());
            modelBuilder.Configurations.Add(new FileReferenceMap());
            modelBuilder.Configurations.Add(new MetaDataMap());
            modelBuilder.Configurations.Add(new MetaXchangeMap());
            modelBuilder.Configurations.Add(new ProxyMap());
            modelBuilder.Configurations.Add(new SecuredFileMap());
            modelBuilder.Configurations.Add(new SessionMap());
        }

        /// <summary>
        /// Hides the inherited Database member with one of the same name that returns
        /// base.Database, so reads through a ValnerelDbContext reference get that same object.
        /// </summary>
        public new Database Database {
            get {return base.Database; }
        }
    }
}
