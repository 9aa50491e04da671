/*
 * Provides read-only queries over Registration rows, built either on its own context or on a
 * parent repository container.
 */
namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
   using System.Linq;
   using ZalroRix.NovaCloud.NAXDatabase.Entities;
   using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
   using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
   using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

   internal class ReadOnlyRegistrationRepository : Repository<Registration>, IReadOnlyRegistrationRepository
   {
      internal ReadOnlyRegistrationRepository(IDatabaseContext dbContext) : base(dbContext, true) { }
      internal ReadOnlyRegistrationRepository(IBaseRepositories readOnly) : base(readOnly) { }

      /// <summary>
      /// True as soon as at least one Registration row exists.
      /// </summary>
      public bool HasRegistration => GetQueryable().Any();

      public Registration GetFirst()
      {
         // Returns null when no Registration exists; no ordering is applied here, so which row
         // comes first is left to the queryable.
         return this.GetQueryable().FirstOrDefault();
      }
   }
}
