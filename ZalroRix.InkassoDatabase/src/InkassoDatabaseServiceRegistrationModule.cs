/*
 * Autofac module that wires the database layer: the SQLite and Access connection managers, the
 * SQLite command and creator, both database contexts, one shared AutoMapper mapper, the converter,
 * both repositories and the migration manager. IoCContainer loads it through its module list when
 * the container is first built.
 */
#region namespaces

using Autofac;
using ZalroRix.InkassoDatabase.AccessDb;
using ZalroRix.InkassoDatabase.Interfaces;
using ZalroRix.InkassoDatabase.Interfaces.AccessDb;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.InkassoDatabase.Sqlite;

#endregion

namespace ZalroRix.InkassoDatabase
{
    public class InkassoDatabaseServiceRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // A single SqliteConnectionManager instance is registered, so every resolve shares it;
            // the types registered with RegisterType get a new instance on each resolve.
            builder.RegisterInstance<ISqliteConnectionManager>(new SqliteConnectionManager());
            builder.RegisterType<SqliteDatabaseCmd>().As<ISqliteDatabaseCommand>();
            builder.RegisterType<SqliteDatabaseCreater>().As<ISqliteDatabaseCreater>();
            builder.RegisterType<AccessDbConnectionManager>().As<IAccessDbConnectionManager>();
            builder.RegisterType<InkassoAccessDbContext>();
            builder.RegisterType<InkassoSqliteDbContext>();
            // The mapper is built once, when this module loads, from the profiles registered in
            // ObjectMappingManager at that moment; profiles registered later are not in it until
            // the module loads again.
            builder.RegisterInstance(ObjectMappingManager.CreateMapper());
            builder.RegisterType<ObjectConverter>().As<IObjectConverter>();
            builder.RegisterType<InkassoAccessDbRepository>().As<IInkassoAccessDbRepository>();
            // One registration serves the SQLite repository interface and all six entity-specific
            // interfaces; each resolve of any of them creates its own repository with its own
            // context.
            builder.RegisterType<InkassoSqliteDbRepository>().As<IInkassoSqliteDbRepository>()
                                                             .As<IDatabaseVersionRepository>()
                                                             .As<ILsvBillerRepository>()
                                                             .As<ILsvPayerRepository>()
                                                             .As<ILsvListRepository>()
                                                             .As<ILsvPayerListRepository>()
                                                             .As<ILsvOrderRepository>();
            builder.RegisterType<DatabaseMigrationManager>().As<IDatabaseMigrationManager>();
        }
    }
}
