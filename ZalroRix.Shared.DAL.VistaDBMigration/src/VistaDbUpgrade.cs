using System;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.VistaDBMigration
{
    /// <summary>
    /// One schema step of an old VistaDB (or SQL Server) database, as DalShared's DbUpgrade is for SQLite: the step
    /// runs the hook of the database the migration reads from (VistaDbMigration.UsedDatabase). Step tells
    /// which statement of the step is running, for the failure message.
    /// </summary>
    public abstract class VistaDbUpgrade
    {
        public virtual int VersionNumber => 0;

        protected int Step { get; set; }

        /// <summary>
        /// Returns false when the source is neither VistaDB nor SQL Server, in which case no step runs.
        /// </summary>
        public virtual bool Execute(ICancelableWorker worker)
        {
            if (worker != null)
                worker.CheckCancellationPending();

            Step = 0;
            switch (VistaDbMigration.UsedDatabase)
            {
                case UsedDatabase.VistaDB:
                    UpgradeVistaDB();
                    return true;
                case UsedDatabase.SqlServer:
                    UpgradeSqlServer();
                    return true;
            }

            return false;
        }

        protected virtual void UpgradeVistaDB()
        {
        }

        protected virtual void UpgradeSqlServer()
        {
        }
    }
}
