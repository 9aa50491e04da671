/*
 * Factory that hands out user-data repositories and units of work by interface type. Register
 * fills a table mapping each interface type to a creator delegate. Resolve<T> checks that T is an
 * interface, looks it up, and invokes the delegate with the autoDetectChanges flag and an optional
 * repository set. Repository creators reuse that set when one is given and otherwise build on a
 * fresh read-only context; the unit of work gets a writable context that honours
 * autoDetectChanges. One shared instance on a DatabaseConnectionFactory is created when the class
 * is initialised and returned by GetSingleton, and other instances can be built with another
 * connection factory.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;

using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Implementation
{
    public class UserDataPersistenceService : IPersistenceService
    {
        /// <summary>
        /// Source of connections for every UserDataDbContext this service creates.
        /// </summary>
        protected IConnectionFactory ConnectionFactory { get; set; }

        /// <summary>
        /// Maps each supported interface to a delegate taking autoDetectChanges and an optional
        /// repository set. Only Register fills it, so an override of Register decides which types
        /// Resolve accepts.
        /// </summary>
        protected Dictionary<Type, Func<bool, IBaseRepositories, object>> LookupTable { get; private set; }

        public static IPersistenceService GetSingleton()
        {
            return _theSingleton;
        }

        private UserDataPersistenceService() : this(new DatabaseConnectionFactory()) { }

        public UserDataPersistenceService(IConnectionFactory conFactory)
        {
            // Passing null turns off database initialisation for UserDataDbContext, so Entity
            // Framework neither creates nor changes the schema and uses the database as it finds
            // it.
            System.Data.Entity.Database.SetInitializer<UserDataDbContext>(null);
            ConnectionFactory = conFactory;
            // Register is virtual and runs inside this constructor, so an override in a derived
            // class executes before that class's own constructor body.
            Register();
        }

        /// <summary>
        /// For example, Resolve&lt;IReadOnlyUserRepository&gt;(true, null) finds its delegate,
        /// which builds a ReadOnlyUserRepository on a new ReadOnlyDatabaseContext. An unregistered
        /// interface throws InvalidOperationException naming it, a non-interface T throws
        /// ArgumentException, and the as cast yields null if a delegate returns something that is
        /// not a T.
        /// </summary>
        public virtual T Resolve<T>(bool autoDetectChanges = true, IBaseRepositories repositories = null) where T : class
        {
            Type key = GetType<T>();

            Func<bool, IBaseRepositories, object> method = null;

            if (LookupTable.TryGetValue(key, out method))
            {
                return method.Invoke(autoDetectChanges, repositories) as T;
            }

            throw new InvalidOperationException(string.Format("{0} is not supported!", key.Name));
        }

        /// <summary>
        /// The user data service knows no Access database types; NaxPersistenceService overrides this.
        /// </summary>
        public virtual T Resolve<T>(string databasePath) where T : class
        {
            throw new InvalidOperationException(string.Format("{0} is not supported!", GetType<T>().Name));
        }

        /// <summary>
        /// A generic method, separate from object.GetType(). It returns typeof(T) only after
        /// confirming that T is an interface, so every lookup key is an interface type.
        /// </summary>
        protected Type GetType<T>()
        {
            var interfaceType = typeof(T);
            if (!interfaceType.IsInterface)
            {
                throw new ArgumentException(string.Format("{0} is not an interface", typeof(T).Name));
            }
            return interfaceType;
        }

        /// <summary>
        /// Each read builds a new context with false for autoDetectChanges and true as the last
        /// argument, so standalone repositories never share a context with one another.
        /// </summary>
        protected virtual IDatabaseContext ReadOnlyDatabaseContext
        {
            get
            {
                return UserDataDbContext.GetUserDataDbContext(ConnectionFactory, false, true);
            }
        }

        /// <summary>
        /// The writable counterpart passes the caller's autoDetectChanges and false as the last
        /// argument.
        /// </summary>
        protected virtual IDatabaseContext GetWritableDatabaseContext(bool autoDetectChanges = true)
        {
            return UserDataDbContext.GetUserDataDbContext(ConnectionFactory, autoDetectChanges, false);
        }

        protected virtual void Register()
        {
            LookupTable = new Dictionary<Type, Func<bool, IBaseRepositories, object>>();

            // The read-only set gets a new read-only context; its flag and repositories arguments
            // are ignored.
            LookupTable[typeof(Interface.IUserDataReadOnlyRepositories)] = (autoDetectChanges, repositories) =>
            {
                return new UserDataReadOnlyRepositories(this, ReadOnlyDatabaseContext);
            };

            // A unit of work gets a new writable context built with the caller's
            // autoDetectChanges, which its repositories then share.
            LookupTable[typeof(IUserDataUnitOfWork)] = (autoDetectChanges, repositories) =>
            {
                return new UserDataUnitOfWork(this, GetWritableDatabaseContext(autoDetectChanges));
            };

            LookupTable[typeof(IReadOnlyMandatorRepository)] = (autoDetectChanges, repositories) =>
            {
                // When a set is passed, the repository joins that set's context; otherwise it gets
                // a context of its own.
                return (repositories != null) ? new ReadOnlyMandatorRepository(repositories) : new ReadOnlyMandatorRepository(ReadOnlyDatabaseContext);
            };

            LookupTable[typeof(IReadOnlyUserRepository)] = (autoDetectChanges, repositories) =>
            {
                return (repositories != null) ? new ReadOnlyUserRepository(repositories) : new ReadOnlyUserRepository(ReadOnlyDatabaseContext);
            };

            LookupTable[typeof(IAccountPerMandatorRepository)] = (autoDetectChanges, repositories) =>
            {
                return (repositories != null) ? new AccountPerMandatorRepository(repositories) : new AccountPerMandatorRepository(ReadOnlyDatabaseContext);
            };

            LookupTable[typeof(IReadOnlyAccountPerMandatorRepository)] = (autoDetectChanges, repositories) =>
            {
                // Without a set, this repository alone passes an extra true to its context
                // constructor.
                return (repositories != null) ? new ReadOnlyAccountPerMandatorRepository(repositories) : new ReadOnlyAccountPerMandatorRepository(ReadOnlyDatabaseContext, true);
            };

            LookupTable[typeof(IAccountRepository)] = (autoDetectChanges, repositories) =>
            {
                return (repositories != null) ? new AccountRepository(repositories) : new AccountRepository(ReadOnlyDatabaseContext);
            };

            LookupTable[typeof(IReadOnlyAccountRepository)] = (autoDetectChanges, repositories) =>
            {
                return (repositories != null) ? new ReadOnlyAccountRepository(repositories) : new ReadOnlyAccountRepository(ReadOnlyDatabaseContext);
            };

            LookupTable[typeof(IPaymentRepository)] = (autoDetectChanges, repositories) =>
            {
                return (repositories != null) ? new PaymentRepository(repositories) : new PaymentRepository(ReadOnlyDatabaseContext);
            };

            LookupTable[typeof(IReadOnlyPaymentRepository)] = (autoDetectChanges, repositories) =>
            {
                return (repositories != null) ? new ReadOnlyPaymentRepository(repositories) : new ReadOnlyPaymentRepository(ReadOnlyDatabaseContext);
            };

            LookupTable[typeof(IAccountTransactionRepository)] = (autoDetectChanges, repositories) =>
            {
                return (repositories != null) ? new AccountTransactionRepository(repositories) : new AccountTransactionRepository(ReadOnlyDatabaseContext);
            };

            LookupTable[typeof(IReadOnlyAccountTransactionRepository)] = (autoDetectChanges, repositories) =>
            {
                return (repositories != null) ? new ReadOnlyAccountTransactionRepository(repositories) : new ReadOnlyAccountTransactionRepository(ReadOnlyDatabaseContext);
            };
        }

        /// <summary>
        /// The static initialiser runs the private constructor once, before GetSingleton can
        /// return. An exception there surfaces as a TypeInitializationException when the class is
        /// first used.
        /// </summary>
        private static IPersistenceService _theSingleton = new UserDataPersistenceService();
    }
}
