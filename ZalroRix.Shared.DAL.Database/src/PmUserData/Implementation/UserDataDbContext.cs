using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Implementation
{
	/// <summary>
	/// Provides DbContext for the user data database.
	/// </summary>
	public class UserDataDbContext : EFDatabaseContext
	{
		/// <summary> Creates a UserDataDbContext depending on the ConnectionFactory. </summary>
		/// <param name="conFactory"> ConnectionFactory that holds the specific DbConnection. </param>
		/// <param name="autoDetectChanges"> Indicates whether or not the auto detect changes function is enabled. </param>
		/// <param name="readOnly"> Indicates whether or not the connection is read only. </param>
		/// <returns> A UserDataDbContext. </returns>
		internal static UserDataDbContext GetUserDataDbContext(IConnectionFactory conFactory, bool autoDetectChanges = true, bool readOnly = false)
		{
			// Checked before the try so a missing factory is not logged as a context creation
			// failure.
			if (conFactory == null) { throw new ArgumentNullException(nameof(conFactory)); }

			try
			{
				// Create a user data database context
                var pmContext = new UserDataDbContext(readOnly ? conFactory.ReadOnlyPmUserDataSQLiteConnection : conFactory.PmUserDataSQLiteConnection, true);

				// Complete it for read-only use if necessary
				if (readOnly || !autoDetectChanges)
				{
					// Read-only contexts never save, so change detection is switched off to avoid
					// scanning tracked entities on every query.
					pmContext.Configuration.AutoDetectChangesEnabled = false;
				}

				return pmContext;
			}
			catch (Exception ex)
			{
				try
				{
					// Logging failures are swallowed so the rethrow reports the original
					// construction error.
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.General, "Could not create NAXDbContext", ex);
				}
				catch
				{
					// Eat any exceptions coming from the log manager
				}
				throw;
			}
		}

		/// <summary>
		/// Prevents the table naming convention, which normaly pluralizes the entities names, from being applied, and registers the entities.
		/// </summary>
		/// <param name="modelBuilder">The model builder to configure.</param>
		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
            // Model creation runs once per context type; a failure here is logged and rethrown, so
            // every later context creation fails too.
            try
            {
                // Disable pluralizing table name convention. Allows for more accurate naming convention
                modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
                
                // Registering each entity maps it to a table named exactly like the class, since
                // pluralization is removed above.
                modelBuilder.Entity<Mandator>();
                modelBuilder.Entity<User>();
                modelBuilder.Entity<Account>();
                modelBuilder.Entity<AccountPerMandator>();
                // Registering Account a second time returns the same configuration and has no
                // further effect.
                modelBuilder.Entity<Account>();
                modelBuilder.Entity<Payment>();
                modelBuilder.Entity<AccountTransaction>();
            }
            catch (Exception ex)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.General, "OnModelCreating failed", ex);
                }
                catch
                {
                    // Eat any exceptions coming from the log manager
                }
                throw;
            }
        }

		#region Constructors

		/// <summary>
		/// Protected Constructor
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="contextOwnsConnection"></param>
		protected UserDataDbContext(DbConnection connection
			, bool contextOwnsConnection) : base(connection, contextOwnsConnection)
		{ }
		#endregion
	}
}
