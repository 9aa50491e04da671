/*
 * Contracts for the data layer. IEntity requires a Guid Id and Validate, and IAccessDbEntity adds
 * a nullable DSN. Repository interfaces are split into read-only and writable parts, with an
 * Access variant that adds DSN helpers. IDatabaseContext exposes Entity Framework sets, entries,
 * Save and transactions, and IBaseRepositories hands a shared context to repositories.
 * IConnectionFactory supplies a Jet connection per database path and two SQLite connections.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq.Expressions;
using JetEntityFrameworkProvider;
using System.Data.SQLite;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Interface
{
    /// <summary>
    /// Every context has to implement this interface
    /// </summary>
    public interface IDatabaseContext : IDisposable
    {
        #region  Methods

        /// <summary>
        /// The IEntity constraint limits sets and entries to types that have a Guid Id and
        /// Validate.
        /// </summary>
        IDbSet<T> Set<T>() where T : class, IEntity;

        DbEntityEntry<T> Entry<T>(T entry) where T : class, IEntity;

        void Save();

        DbContextTransaction BeginTransaction();

        #endregion
    }

    public interface IPersistenceService
    {
        #region Methods

        T Resolve<T>(bool autoDetectChanges = true, IBaseRepositories baseRepositories = null) where T : class;

        T Resolve<T>(string databasePath) where T : class;

        #endregion
    }

    /// <summary>
    /// All repositories need to have ReadOnly operations
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IReadOnlyRepository<T> : IDisposable where T : IEntity
    {
        #region Methods

        IEnumerable<T> GetAll();

        T Get(System.Guid id);

        T FindFirstOrDefault(Expression<Func<T, bool>> predicate);

        IEnumerable<T> Find(Expression<Func<T, bool>> predicate);

        /// <summary>
        /// A null predicate asks whether the set has any row at all.
        /// </summary>
        bool Any(Expression<Func<T, bool>> predicate = null);

        IEnumerable<T> Get(IEnumerable<Guid> ids);

        int GetCount();

        #endregion
    }

    /// <summary>
    /// This is the interface for all repositories
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IRepository<T> : IReadOnlyRepository<T> where T : IEntity
    {
        #region Methods

        void Add(T entity);

        void Remove(T entity);

        T Update(T entity);

        T AddOrUpdate(T entity);

        void Delete(Guid id);

        void Delete(IEnumerable<Guid> ids);

        #endregion
    }

    /// <summary>
    /// All entities that have to use jet as backend are needed to inherit from this interface
    /// </summary>
    public interface IEntity
    {
        #region  Methods & Properties

        Guid Id { get; set; }

        void Validate();

        #endregion
    }

    public interface IAccessDbEntity : IEntity
    {
        /// <summary>
        /// Null means no DSN has been assigned yet. AccessDatabaseRepository.Add fills it from
        /// GetNextDSN.
        /// </summary>
        int? DSN { get; set; }
    }

    /// <summary>
    /// Repeats the write methods of IRepository instead of inheriting it. AccessDatabaseRepository
    /// satisfies both through its Repository base class.
    /// </summary>
    public interface IAccessDbRepository<T> : IReadOnlyAccessDbRepository<T> where T : IAccessDbEntity
    {
        void Add(T entity);

        void Remove(T entity);

        T Update(T entity);

        T AddOrUpdate(T entity);

        void Delete(Guid id);

        void Delete(IEnumerable<Guid> ids);
    }

    public interface IReadOnlyAccessDbRepository<T> : IReadOnlyRepository<T> where T : IAccessDbEntity
    {
        int GetNextDSN();

        Dictionary<int, Guid> GetIdByDsnLookupTable();

        Dictionary<Guid, int> GetDsnByIdLookupTable();
    }

    public interface IBaseRepositories : IDisposable
    {
        /// <summary>
        /// Every repository built from the same IBaseRepositories works on this one context, and
        /// none of them disposes it.
        /// </summary>
        IDatabaseContext GetContext();
    }

    public interface IConnectionFactory
    {
        JetConnection GetJetConnection(string databasePath);

        SQLiteConnection PmUserDataSQLiteConnection { get; }
        SQLiteConnection ReadOnlyPmUserDataSQLiteConnection { get; }
    }
}
