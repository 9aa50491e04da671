/*
 * Shared base contract for repositories, offering a transaction start and an asynchronous save,
 * and extending IDisposable.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;

namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface IRepoBase : IDisposable
    {
        /// <summary>
        /// Returns an Entity Framework DbContextTransaction, which the caller commits or rolls
        /// back.
        /// </summary>
        DbContextTransaction BeginTransaction();

        Task SaveAsync();
    }
}
