/*
 * Groups seven customer-related repositories with save and transaction control behind one
 * disposable unit of work, so callers reach every repository through the same object.
 */
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    public interface INaxAccessDBUnitOfWork : IDisposable, IBaseRepositories
    {
        ICustomerCloudDirtyRepository CustomerCloudDirties { get; }

        ICustomerRepository Customers { get; }

        ICustomerFeeRepository Fees { get; }

        ICustomerFunctionRepository Functions { get; }

        ICustomerOptionRepository Options { get; }

        ICustomerTypeRepository Types { get; }

        ICustomerSalutationRepository Salutations { get; }

        void Save();

        /// <summary>
        /// The interface itself does not enforce that Commit or Rollback follow Begin.
        /// </summary>
        void BeginTransaction();

        void CommitTransaction();

        void RollbackTransaction();

    }
}
