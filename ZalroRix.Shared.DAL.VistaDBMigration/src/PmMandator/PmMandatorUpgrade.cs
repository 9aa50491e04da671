using System;
using System.Data.SqlClient;
using System.IO;
using VistaDB.DDA;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.VistaDBMigration.PmMandator
{
    /// <summary>
    /// Base class for one schema step of an old mandator database (a VistaDB file or a SQL Server database).
    /// Upgrade walks the steps above the stored version and records each one that ran.
    /// </summary>
    public abstract class PmMandatorUpgrade : VistaDbUpgrade
    {
        private static readonly Func<PmMandatorUpgrade>[] Steps =
        {
            () => new UpgradeToVersion4(), () => new UpgradeToVersion5(), () => new UpgradeToVersion6(),
            () => new UpgradeToVersion7(), () => new UpgradeToVersion8(), () => new UpgradeToVersion9(),
            () => new UpgradeToVersion15(), () => new UpgradeToVersion16(), () => new UpgradeToVersion17()
        };

        /// <summary>
        /// Upgrades one mandator: a file mandator (password) or a SQL Server one (connection string).
        /// </summary>
        public static void Upgrade(int mandatorNumber, string password, string connectionString, ICancelableWorker worker)
        {
            VistaDbMigration.CurrentMandatorNumber = mandatorNumber;
            VistaDbMigration.FileBasedDBPassword = password;
            VistaDbMigration.MandConnectionString = connectionString;

            var currentVersion = VistaDbMigration.GetVersion(VistaDbMigration.UsedDatabase, KindOfDB.MandatorDb);
            foreach (var createStep in Steps)
            {
                var step = createStep();
                if (step.VersionNumber <= currentVersion)
                    continue;

                if (step.Execute(worker))
                {
                    VistaDbMigration.UpdateVersion(VistaDbMigration.UsedDatabase, KindOfDB.MandatorDb, step.VersionNumber);
                }
            }
        }

        protected override void UpgradeVistaDB()
        {
            var pathName = VistaDbMigration.GetVistaDbPathName(KindOfDB.MandatorDb);
            var password = string.IsNullOrEmpty(VistaDbMigration.FileBasedDBPassword) ? null : VistaDbMigration.FileBasedDBPassword;
            try
            {
                using (var db = VistaDBEngine.Connections.OpenDDA().OpenDatabase(pathName, VistaDBDatabaseOpenMode.ExclusiveReadWrite, password))
                {
                    UpgradeVistaDB(db);
                }
                Utilities.LogUserInfo(string.Format(Strings.UpgradeSuccessful, KindOfDB.PmMandator, VersionNumber));
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format(Strings.UpgradeFailureOnStep, KindOfDB.PmMandator, VersionNumber, Step), ex);
            }
        }

        protected virtual void UpgradeVistaDB(IVistaDBDatabase database)
        {
        }

        protected override void UpgradeSqlServer()
        {
            try
            {
                var connectionString = VistaDbMigration.MandConnectionString ?? SqlServerFunctions.BuildConnectionString(KindOfDB.MandatorDb);
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    UpgradeSqlServer(connection);
                }
                Utilities.LogUserInfo(string.Format(Strings.UpgradeSuccessful, KindOfDB.PmMandator, VersionNumber));
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format(Strings.UpgradeFailureOnStep, KindOfDB.PmMandator, VersionNumber, Step), ex);
            }
        }

        protected virtual void UpgradeSqlServer(SqlConnection connection)
        {
        }
    }
}
