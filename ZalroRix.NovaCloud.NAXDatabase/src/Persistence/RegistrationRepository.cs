/*
 * Writable registration repository that adds no members of its own; it inherits the read-only
 * queries and only forwards its constructors.
 */
namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
   using ZalroRix.NovaCloud.NAXDatabase.Entities;
   using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
   using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

   internal class RegistrationRepository : ReadOnlyRegistrationRepository, IRegistrationRepository
   {
      /// <summary>
      /// NaxPersistenceService uses this constructor with its read-only context when no container
      /// is given.
      /// </summary>
      internal RegistrationRepository(IDatabaseContext dbContext) : base(dbContext)
      {
      }

      internal RegistrationRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
      {
      }
   }
}
