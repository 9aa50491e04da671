/*
 * Builds repositories and units of work for the NAX data store and for per-file Access databases,
 * keyed by interface type. Register fills two tables: the inherited LookupTable, whose factories
 * take an autoDetectChanges flag and an optional parent repository container, and
 * AccessDbLookupTable, whose factories take a database file path. The two-argument Resolve used by
 * NaxReadOnlyRepositories serves the first table, and the Resolve overload taking a string serves
 * the second. Common repositories fall back to the read-only context when no container is given.
 * Customer repositories need either a parent container or an Access path.
 */
namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
   using System;
   using System.Collections.Generic;
   using ZalroRix.NovaCloud.NAXDatabase.Entities;
   using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
   using ZalroRix.Shared.Core;
   using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
   using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
   using ZalroRix.Shared.DAL.Database.PmUserData.Implementation;
   using JetEntityFrameworkProvider;

   public class NaxPersistenceService : UserDataPersistenceService
   {
      /// <summary>
      /// Created once at type initialization through the private constructor, so the singleton
      /// always uses a new DatabaseConnectionFactory, and GetSingleton hands out this same instance
      /// every time.
      /// </summary>
      private static IPersistenceService _theSingleton = new NaxPersistenceService();
      /// <summary>
      /// Maps an interface to a factory that takes an Access database path; it is null until
      /// Register runs, and Resolve(string) depends on it being filled.
      /// </summary>
      private Dictionary<Type, Func<string, object>> AccessDbLookupTable { get; set; }

      public static IPersistenceService GetSingleton() => _theSingleton;

      private NaxPersistenceService() : this(new DatabaseConnectionFactory()) { }

      /// <summary>
      /// Passing null to Entity Framework's SetInitializer turns off database initialization for
      /// both context types, so opening a context neither creates nor checks the schema of the NAX
      /// database or an Access file.
      /// </summary>
      public NaxPersistenceService(IConnectionFactory conFactory) : base(conFactory)
      {
         global::System.Data.Entity.Database.SetInitializer<NaxDatabaseContext>(null);
         global::System.Data.Entity.Database.SetInitializer<NaxAccessDbContext>(null);
      }

      public override T Resolve<T>(string databasePath)
      {
         // Only types with an Access factory are served here, so a type registered only in
         // LookupTable, such as INaxUnitOfWork, ends in the InvalidOperationException below.
         var type = this.GetType<T>();
         if (AccessDbLookupTable.TryGetValue(type, out var valueFactory))
         {
            // A null or empty path falls back to the Access database path of the current user
            // context, so Resolve<ICustomerRepository>(null) opens the file named there.
            if (string.IsNullOrEmpty(databasePath))
            {
               databasePath = UserContext.Instance.CurrentAddressServiceAccessDatabasePath;
            }

            // Checked again after the fallback: if the user context has no path either, the call
            // fails here before any context is opened.
            if (string.IsNullOrEmpty(databasePath))
            {
               throw new InvalidArgumentException("null or empty is not a valid database path for access DB!");
            }

            // The factory result is cast with as, so a factory that returned something other than
            // T would give null rather than throw.
            return valueFactory(databasePath) as T;
         }

         // else we do not support it
         throw new InvalidOperationException($"{type.Name} is not supported!");
      }

      /// <summary>
      /// Each read of this property calls GetNaxDatabaseContext again with autoDetectChanges false;
      /// whether that yields a new or shared context is decided inside that method.
      /// </summary>
      protected override IDatabaseContext ReadOnlyDatabaseContext => NaxDatabaseContext.GetNaxDatabaseContext(ConnectionFactory, false, false);

      /// <summary>
      /// Unlike the read-only context, change detection here follows the caller's flag, which
      /// defaults to true.
      /// </summary>
      protected override IDatabaseContext GetWritableDatabaseContext(bool autoDetectChanges = true)
      {
         return NaxDatabaseContext.GetNaxDatabaseContext(ConnectionFactory, autoDetectChanges, false);
      }

      /// <summary>
      /// Every Access factory goes through here, so each resolved Access repository gets whatever
      /// GetContext returns for that path.
      /// </summary>
      private IDatabaseContext GetAccessDbContext(string databasePath)
      {
         return NaxAccessDbContext.GetContext(ConnectionFactory, databasePath);
      }

      protected override void Register()
      {
         // The base registrations run first, so any entry the base adds to LookupTable for the
         // same interface is overwritten by the assignments below rather than the reverse.
         base.Register();
         // The Access table is rebuilt on each call, replacing any earlier table.
         this.AccessDbLookupTable = new Dictionary<Type, Func<string, object>>();
         this.InitAccessDbLookupTable();



         //-- Common repositories

         LookupTable[typeof(INaxReadOnlyRepositories)] = (autoDetectChanges, repositories) =>
         {
            // Both lambda arguments are ignored, so the container is always built on the read-only
            // context; its repositories are then resolved lazily with the container passed as
            // repositories.
            return new NaxReadOnlyRepositories(this, ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(INaxUnitOfWork)] = (autoDetectChanges, repositories) =>
         {
            // The unit of work gets a writable context whose change detection follows
            // autoDetectChanges; the repositories argument is ignored.
            return new NaxUnitOfWork(this, GetWritableDatabaseContext(autoDetectChanges));
         };

         LookupTable[typeof(IRegistrationRepository)] = (autoDetectChanges, repositories) =>
         {
            // With a container the repository is built on it; otherwise it falls back to
            // ReadOnlyDatabaseContext, and the same pattern holds for every common repository
            // below, the writable interfaces included.
            return repositories != null ? new RegistrationRepository(repositories) : new RegistrationRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(IReadOnlyRegistrationRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new ReadOnlyRegistrationRepository(repositories) : new ReadOnlyRegistrationRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(IServiceRegistrationRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new ServiceRegistrationRepository(repositories) : new ServiceRegistrationRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(IReadOnlyServiceRegistrationRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new ReadOnlyServiceRegistrationRepository(repositories) : new ReadOnlyServiceRegistrationRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(INovaUserPermissionRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new NovaUserPermissionRepository(repositories) : new NovaUserPermissionRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(IReadOnlyNovaUserPermissionRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new ReadOnlyNovaUserPermissionRepository(repositories) : new ReadOnlyNovaUserPermissionRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(INovaUserRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new NovaUserRepository(repositories) : new NovaUserRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(IReadOnlyNovaUserRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new ReadOnlyNovaUserRepository(repositories) : new ReadOnlyNovaUserRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(INovaCloudChangeTrackingRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new NovaCloudChangeTrackingRepository(repositories) : new NovaCloudChangeTrackingRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(IReadOnlyNovaCloudChangeTrackingRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new ReadOnlyNovaCloudChangeTrackingRepository(repositories) : new ReadOnlyNovaCloudChangeTrackingRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(INovaCloudCurrentMandatorSettingRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new NovaCloudCurrentMandatorSettingRepository(repositories) : new NovaCloudCurrentMandatorSettingRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(IReadOnlyNovaCloudCurrentMandatorSettingRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new ReadOnlyNovaCloudCurrentMandatorSettingRepository(repositories) : new ReadOnlyNovaCloudCurrentMandatorSettingRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(INovaCloudSyncHistoryRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new NovaCloudSyncHistoryRepository(repositories) : new NovaCloudSyncHistoryRepository(ReadOnlyDatabaseContext);
         };

         LookupTable[typeof(IReadOnlyNovaCloudSyncHistoryRepository)] = (autoDetectChanges, repositories) =>
         {
            return repositories != null ? new ReadOnlyNovaCloudSyncHistoryRepository(repositories) : new ReadOnlyNovaCloudSyncHistoryRepository(ReadOnlyDatabaseContext);
         };


         //-- Customer repositories

         this.LookupTable[typeof(ICustomerCloudDirtyRepository)] = (autoDetectChanges, repositories) =>
         {
            // Customer repositories have no fallback context in this table: without a container
            // they can only be reached through the Access table via Resolve(string).
            if (repositories != null)
            {
               return new CustomerCloudDirtyRepository(repositories);
            }
            throw new InvalidOperationException($"Can not resolve ICustomerCloudDirtyRepository");
         };

         LookupTable[typeof(ICustomerRepository)] = (autoDetectChanges, repositories) =>
         {
            if (repositories != null)
            {
               return new CustomerRepository(repositories);
            }
            throw new InvalidOperationException($"Can not resolve ICustomerRepository");
         };

         this.LookupTable[typeof(ICustomerSalutationRepository)] = (autoDetectChanges, repositories) =>
         {
            if (repositories != null)
            {
               return new CustomerSalutationRepository(repositories);
            }

            throw new InvalidOperationException($"Can not resolve ICustomerSalutationRepository");
         };

         LookupTable[typeof(ICustomerFeeRepository)] = (autoDetectChanges, repositories) =>
         {
            if (repositories != null)
            {
               return new CustomerFeeRepository(repositories);
            }
            throw new InvalidOperationException($"Can not resolve ICustomerFeeRepository");
         };

         LookupTable[typeof(ICustomerFunctionRepository)] = (autoDetectChanges, repositories) =>
         {
            if (repositories != null)
            {
               return new CustomerFunctionRepository(repositories);
            }
            throw new InvalidOperationException($"Can not resolve ICustomerFunctionRepository");
         };

         LookupTable[typeof(ICustomerOptionRepository)] = (autoDetectChanges, repositories) =>
         {
            if (repositories != null)
            {
               return new CustomerOptionRepository(repositories);
            }
            throw new InvalidOperationException($"Can not resolve ICustomerOptionRepository");
         };

         LookupTable[typeof(ICustomerTypeRepository)] = (autoDetectChanges, repositories) =>
         {
            if (repositories != null)
            {
               return new CustomerTypeRepository(repositories);
            }
            throw new InvalidOperationException($"Can not resolve ICustomerTypeRepository");
         };
      }

      /// <summary>
      /// Registers eight Access factories, seven customer repositories and one unit of work; each
      /// factory call goes through GetAccessDbContext, so two repositories resolved separately for
      /// the same path each get their own GetContext call.
      /// </summary>
      private void InitAccessDbLookupTable()
      {
         AccessDbLookupTable[typeof(ICustomerCloudDirtyRepository)] = (databasePath) =>
         {
            return new CustomerCloudDirtyRepository(GetAccessDbContext(databasePath));
         };
         AccessDbLookupTable[typeof(ICustomerRepository)] = (databasePath) =>
         {
            return new CustomerRepository(GetAccessDbContext(databasePath));
         };
         AccessDbLookupTable[typeof(ICustomerFeeRepository)] = (databasePath) =>
         {
            return new CustomerFeeRepository(GetAccessDbContext(databasePath));
         };
         AccessDbLookupTable[typeof(ICustomerFunctionRepository)] = (databasePath) =>
         {
            return new CustomerFunctionRepository(GetAccessDbContext(databasePath));
         };
         AccessDbLookupTable[typeof(ICustomerOptionRepository)] = (databasePath) =>
         {
            return new CustomerOptionRepository(GetAccessDbContext(databasePath));
         };
         AccessDbLookupTable[typeof(ICustomerTypeRepository)] = (databasePath) =>
         {
            return new CustomerTypeRepository(GetAccessDbContext(databasePath));
         };
         AccessDbLookupTable[typeof(ICustomerSalutationRepository)] = (databasePath) =>
         {
            return new CustomerSalutationRepository(GetAccessDbContext(databasePath));
         };

         AccessDbLookupTable[typeof(INaxAccessDBUnitOfWork)] = (databasePath) =>
         {
            // The Access unit of work also receives this service, while the customer repositories
            // above receive only the context.
            return new NaxAccessDBUnitOfWork(this, GetAccessDbContext(databasePath));
         };
      }
   }
}
