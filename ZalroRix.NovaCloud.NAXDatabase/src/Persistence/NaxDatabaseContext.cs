/*
 * Builds the Entity Framework context over the user-data SQLite database and registers the
 * NovaCloud entity types in its model. GetNaxDatabaseContext picks the read-only or the writable
 * connection from the connection factory, gives the context ownership of it and turns automatic
 * change detection off for read-only or non-tracking use. Creation errors are logged and rethrown.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Implementation;
using ZalroRix.Shared.Core.Log;

using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    class NaxDatabaseContext : UserDataDbContext
    {
        #region Constructor
        internal static NaxDatabaseContext GetNaxDatabaseContext(IConnectionFactory conFactory, bool autoDetectChanges = true, bool readOnly = false)
        {
            // This check sits outside the try, so a null factory throws without being logged.
            if(conFactory == null)
            {
                throw new ArgumentNullException(nameof(conFactory));
            }

            try
            {
                // readOnly selects the factory's read-only connection; otherwise the writable one
                // is used.
                DbConnection connection = (readOnly) ? conFactory.ReadOnlyPmUserDataSQLiteConnection : conFactory.PmUserDataSQLiteConnection;
                // Passing true makes the context own the connection, so disposing the context also
                // disposes it and callers must not dispose the connection themselves.
                NaxDatabaseContext context = new NaxDatabaseContext(connection, true);
                // Detection stays on only when readOnly is false and autoDetectChanges is true;
                // with it off, edits to loaded entities are not seen by a save unless changes are
                // detected or entity states are set explicitly.
                if (readOnly || !autoDetectChanges)
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                }
                return context;
            }
            catch (Exception e)
            {
                try
                {
                    // A failure while logging is swallowed so the original creation error is what
                    // gets rethrown.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, "Could not create NAXDbContext", e);
                }
                catch
                {
                }
                throw;
            }
        }

        /// <summary>
        /// Constructor with a predefined database connection.
        /// </summary>
        /// <param name="connection">Database connection.</param>
        /// <param name="contextOwnsConnection">Defines the ownershipof the connection. True for context owerner.</param>
        protected NaxDatabaseContext(DbConnection connection, bool contextOwnsConnection)
            : base(connection, contextOwnsConnection)
        {
        }

        #endregion

        #region Protected/Private Methods

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            try
            {
                // Remove plural name convension.
                // By default EF will use the plural name of the DbSet (i.e.:Books) as the table name
                base.OnModelCreating(modelBuilder);
                // Running base.OnModelCreating first keeps the base model setup; removing the
                // convention afterwards maps each entity to a table named like its class.
                modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

                // USERDATA: ConfigItems
                modelBuilder.Entity<NovaCloudCurrentMandatorSetting>();

                // USERDATA: RuntimeSqlCommands
                modelBuilder.Entity<NovaCloudChangeTracking>();

                // USER DATA: NovaCloudAccounts
                modelBuilder.Entity<Registration>();

                // USER DATA: ServiceRegistrations
                modelBuilder.Entity<ServiceRegistration>();

                // USER DATA: NovaCloudUsers
                
                modelBuilder.Entity<NovaUser>();

                // USER DATA: NovaCloudUserPermission

                modelBuilder.Entity<NovaUserPermission>();

                modelBuilder.Entity<NovaUserPermission>();

                // USER DATA: SynchronizeHistory
                modelBuilder.Entity<NovaCloudSyncHistory>();

            }
            catch (Exception err)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, "OnModelCreating failed", err);
                }
                catch
                {
                    // No error.
                }
                // The model-building error is rethrown after logging so context creation fails
                // instead of running with an incomplete model.
                throw;
            }
        }        
        #endregion
    }
}
