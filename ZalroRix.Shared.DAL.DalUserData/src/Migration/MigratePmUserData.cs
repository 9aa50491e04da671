using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared.Migration;

namespace ZalroRix.Shared.DAL.DalUserData.Migration
{
    /// <summary>
    /// Migrates the user database to the expected version. Unlike the shared database it holds the
    /// user's own data, so it is not replaced: each missing version runs its embedded update script
    /// (V{n}UpdateScripts.txt) and records its Version row.
    /// </summary>
    public class MigratePmUserData
    {
        /// <summary>
        /// The main entry point
        /// </summary>
        public static bool MigrateDatabase(int currentVersion, ICancelableWorker worker)
        {
            try
            {
                for (int version = currentVersion + 1; version <= ExpectedVersion(); version++)
                {
                    var upgrade = new ScriptDbUpgrade(KindOfDB.PmUserData, version, UpdateScriptsManager.GetUpdateScripts(version), null);
                    if (!upgrade.Execute(worker))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw Utilities.CreateMigrationException(ex, KindOfDB.PmUserData.ToString());
            }
        }

        public static int ExpectedVersion()
        {
            return Properties.Settings.Default.ExpectedVersion;
        }
    }
}
