/*
 * Shows up to two notices per mandator about the country field in its wfadata20.mdb database and,
 * if the user agrees, runs column update statements over a fixed list of tables. Each notice has
 * its own counter in a GlobalSettings profile section, keyed by notice and mandator id, and is
 * shown at most MAX_NR_OF_SHOWS times. Whether a notice applies depends on the database model
 * version read from TBVersion and, for the migration, on Customer rows with CNT 'CH'. All queries
 * and updates go through AccessDatabaseHelper against the current mandator's database file, and
 * nothing is queried or changed when that file does not exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using System.IO;

namespace ZalroRix.Shared.PayMaker32Interface
{
    /// <summary>
    /// MigrateCountryFieldCH creates one instance per call and uses it only to reach the private
    /// checks and the update.
    /// </summary>
    public class WinFakturaDBMigration : Control
    {
        /// <summary>
        /// Database model version marking the country extension: versions below it count as old for
        /// the templates notice, versions up to and including it may need the country migration.
        /// </summary>
        private const int DB_VERSION_ADDRESSFIELD_COUNTRY_EXTENSION = 35;
        /// <summary>
        /// The third show is the last one, where declining triggers a confirmation;
        /// ShowMigrationInfo compares with the literal 3, which equals this limit.
        /// </summary>
        private const int MAX_NR_OF_SHOWS = 3;
        private const string PROFILE_SECTION = "MigrateDomesticAddressFieldCountry";
        private const string PROFILE_KEY_NUMBER_OF_SHOWS = "NumOfShows";
        private const string SELECT_CURRENT_DB_VERSION = "SELECT MAX(Version) FROM TBVersion";
        /// <summary>
        /// The templates notice is handled first, then the migration question, each with its own
        /// counter; keys include the mandator id, e.g. MigrateCH_NumOfShows_7 for mandator 7.
        /// </summary>
        public static void MigrateCountryFieldCH(IWin32Window owner)
        {
            var migration = new WinFakturaDBMigration();
            var key = String.Format("InfoListAndLabelTemplate_{0}_{1}", PROFILE_KEY_NUMBER_OF_SHOWS, UserContext.Instance.CurrentMandatorId);
            var numOfShow = GlobalSettings.GetProfileInt(PROFILE_SECTION, key, 0);
            numOfShow = ShowListLableInfo(migration, key, numOfShow);
            key = String.Format("MigrateCH_{0}_{1}", PROFILE_KEY_NUMBER_OF_SHOWS, UserContext.Instance.CurrentMandatorId);
            numOfShow = GlobalSettings.GetProfileInt(PROFILE_SECTION, key, 0);
            numOfShow = ShowMigrationInfo(owner, migration, key, numOfShow);
        }
        /// <summary>
        /// The counter is incremented and saved before the dialog, so a show counts even if the
        /// migration fails. Example: stored 2 becomes 3; answering No to the question then asks for
        /// confirmation, where No still migrates and Yes skips it, after which the limit stops
        /// further shows.
        /// </summary>
        private static int ShowMigrationInfo(IWin32Window owner, WinFakturaDBMigration migration, string key, int numOfShow)
        {
            if (numOfShow < MAX_NR_OF_SHOWS && migration.NeedsMigrateDomesticAddressFieldCountry)
            {
                GlobalSettings.WriteProfileInt(PROFILE_SECTION, key, ++numOfShow);
                if (MessageBox.Show(owner, Strings.KorrekturLaendercodeCH, Strings.KorrekturLaendercodeCHCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                    ||
                    (numOfShow==3 && 
                     MessageBox.Show(owner, Strings.KorrekturLaendercodeCHUeberspringenBestaetigen, Strings.KorrekturLaendercodeCHCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
                {
                    migration.MigrateDomesticAddressFieldCountry();
                }
            }
            return numOfShow;
        }
        /// <summary>
        /// The counter advances on every call below the limit, even when neither database condition
        /// holds and no message appears, so after three starts this notice is never shown again.
        /// </summary>
        private static int ShowListLableInfo(WinFakturaDBMigration migration, string key, int numOfShow)
        {
            if (numOfShow < MAX_NR_OF_SHOWS)
            {
                GlobalSettings.WriteProfileInt(PROFILE_SECTION, key, ++numOfShow);
                if (migration.HasDatabaseVersionBeforeAddressFieldExtension || migration.NeedsMigrateDomesticAddressFieldCountry)
                {
                    MessageBox.Show(Strings.KorrekturListLabelVorlagen, Strings.KorrekturListLabelVorlagenCaption,
                       MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, 0,
                        Strings.KorrekturListLabelVorlagenHelp);
                }
            }
            return numOfShow;
        }

        /// <summary>
        /// True only for a version from 0 to 34; a missing database or a negative result from the
        /// helper counts as not old.
        /// </summary>
        private bool HasDatabaseVersionBeforeAddressFieldExtension
        {
            get
            {
                var dbFile = ExistingDatabaseFilePath;
                if (string.IsNullOrEmpty(dbFile))
                {
                    return false;
                }

                var currentDbModelVersion =
                    AccessDatabaseHelper.ExecuteScalarSqlStatementReturningInt(
                        dbFile, SELECT_CURRENT_DB_VERSION);
                if (currentDbModelVersion < 0 || currentDbModelVersion >= DB_VERSION_ADDRESSFIELD_COUNTRY_EXTENSION)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Unlike the check above, version 35 itself still qualifies, and the database must also
        /// have at least one Customer with CNT 'CH'. Example: version 35 with such customers gives
        /// true here but false above.
        /// </summary>
        private bool NeedsMigrateDomesticAddressFieldCountry
        {
            get
            {
                var dbFile = ExistingDatabaseFilePath;
                if (string.IsNullOrEmpty(dbFile))
                {
                    return false;
                }

                var currentDbModelVersion =
                    AccessDatabaseHelper.ExecuteScalarSqlStatementReturningInt(
                        dbFile, SELECT_CURRENT_DB_VERSION);
                if (currentDbModelVersion < 0 || currentDbModelVersion > DB_VERSION_ADDRESSFIELD_COUNTRY_EXTENSION)
                {
                    return false;
                }

                var countCHCodes = "SELECT COUNT(*) FROM Customer WHERE CNT = 'CH'";
                var count = AccessDatabaseHelper.ExecuteScalarSqlStatementReturningInt(ExistingDatabaseFilePath, countCHCodes);
                return count>0;
            }
        }
        /// <summary>
        /// Returns true without changes when the mandator has no database; otherwise returns the
        /// helper's result for running all update statements.
        /// </summary>
        private bool MigrateDomesticAddressFieldCountry()
        {
            var dbFile = ExistingDatabaseFilePath;
            if (string.IsNullOrEmpty(dbFile))
            {
                return true; //migration not necessary for nonexisting mandants
            }
            return AccessDatabaseHelper.ExecuteSqlUpdateStatements(dbFile, UpdateStatements);
        }

        /// <summary>
        /// Returns an empty string rather than null when the mandator path is unset, the folder is
        /// missing or wfadata20.mdb is absent; callers test the result with IsNullOrEmpty.
        /// </summary>
        private string ExistingDatabaseFilePath
        {
            get
            {
                if (!string.IsNullOrEmpty(UserContext.Instance.CurrentMandatorPath) &&
                    Directory.Exists(UserContext.Instance.CurrentMandatorPath))
                {
                    var potentialDbFile = Path.Combine(UserContext.Instance.CurrentMandatorPath, "wfadata20.mdb");
                    if (File.Exists(potentialDbFile))
                    {
                        return potentialDbFile;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a new list on each read: one statement per tuple of table, column and two values,
        /// in the order listed, via AccessDatabaseHelper.CreateColumnValueUpdateStatement.
        /// </summary>
        private List<string> UpdateStatements
        {
            get
            {
                return new List<Tuple<string, string, string, string>>
                {
                    new Tuple<string, string, string, string>("Customer", "CNT", "", "CH"),
                    new Tuple<string, string, string, string>("CustomerBilling", "COUNTRY", string.Empty, "CH"),
                    new Tuple<string, string, string, string>("CustomerDelivery", "COUNTRY", string.Empty, "CH"),
                    new Tuple<string, string, string, string>("DocumentMaster", "EMPLAND", string.Empty, "CH"),
                    new Tuple<string, string, string, string>("DocumentBilling", "COUNTRY", string.Empty, "CH"),
                    new Tuple<string, string, string, string>("DocumentDelivery", "COUNTRY", string.Empty, "CH"),
                    new Tuple<string, string, string, string>("ImportShopDelivery", "LAND", string.Empty, "CH"),
                    new Tuple<string, string, string, string>("ImportShopMaster", "LAND", string.Empty, "CH")
                }.Select(update => AccessDatabaseHelper.CreateColumnValueUpdateStatement(update.Item1, update.Item2, update.Item3, update.Item4)).ToList();
            }
        }
    }
}
