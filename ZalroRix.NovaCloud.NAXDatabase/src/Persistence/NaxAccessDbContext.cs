using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.Core.Log;
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    /// <summary>
    /// Provides a base functionality for an Entity Framework DbContext for the access of an Access database.
    /// </summary>
    class NaxAccessDbContext : AccessDbContext
    {
        #region Constructor
        /// <summary>
        /// Constructor with a predefined Access database connection.
        /// </summary>
        /// <param name="connection"></param>
        protected NaxAccessDbContext(DbConnection connection)
            : base(connection)
        {
        }
        #endregion

        #region Public/Internal Methods
        /// <summary>
        /// A null factory throws ArgumentNullException. databasePath is passed to GetJetConnection
        /// unchecked.
        /// </summary>
        internal static NaxAccessDbContext GetContext(IConnectionFactory conFactory, string databasePath)
        {
            if(conFactory == null)
            {
                throw new ArgumentNullException(nameof(conFactory));
            }

            try
            {
                DbConnection connection = conFactory.GetJetConnection(databasePath);
                return new NaxAccessDbContext(connection);
            }
            catch (JetProviderNotInstalledException)
            {
                // A missing Jet provider is rethrown without being logged. Every other failure is
                // logged first and then rethrown.
                throw;
            }
            catch (Exception ex)
            {
                // A failure while logging is swallowed so that the original exception, not the
                // logging error, reaches the caller.
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, "Could not create AccessDbContext", ex);
                }
                catch
                {
                    // no error handling
                }
                throw;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Every entity mapped here needs an explicit key on DSN. An entity added to the Access
        /// model without HasKey makes model building fail.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            try
            {
                // Remove plural name convension.
                // By default EF will use the plural name of the DbSet (i.e.:Books) as the table name, so setting it to the singular name (i.e.:Book) which is also our Model class name.
                modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

                #region Set PK for GAS tables
                // Because PK (Primary Key) isn't defined in GAS access tables, so  explicit PK definition is necessary 
                // for EntityFramework.

                modelBuilder.Entity<CustomerCloudDirty>().HasKey(k => k.DSN);

                modelBuilder.Entity<Customer>().HasKey(k => k.DSN);

                modelBuilder.Entity<CustomerSalutation>().HasKey(k => k.DSN);

                modelBuilder.Entity<CustomerFunction>().HasKey(k => k.DSN);

                modelBuilder.Entity<CustomerFee>().HasKey(k => k.DSN);

                modelBuilder.Entity<CustomerOption>().HasKey(k => k.DSN);

                modelBuilder.Entity<CustomerType>().HasKey(k => k.DSN);

                #endregion
            }
            catch (Exception err)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, "AccessDbContext.OnModelCreating failed", err);
                }
                catch
                {
                    // No error.
                }
                // A bare throw keeps the original stack trace after the log entry has been
                // written.
                throw;
            }
        }
        #endregion
    }
}
