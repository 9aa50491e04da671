using System;
using System.Data.Entity;

namespace Sellaza.Welletro.Common.Database.Interfaces
{
    /// <summary>
    /// What entities need of their context: the set of a type, the database and saving.
    /// </summary>
    public interface ICommonDbContext : IDisposable
    {
        DbSet Set(Type entityType);
        System.Data.Entity.Database Database { get; }
        int SaveChanges();
        int ExecuteSqlCommand(string sql, params object[] parameters);
    }
}
