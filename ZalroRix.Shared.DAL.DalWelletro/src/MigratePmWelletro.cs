using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    /// <summary>
    /// Migrates the PmWelletro database to the expected version the way MigratePmShared does: the file is
    /// replaced with the template and its rows (product information, client registrations) are carried over.
    /// </summary>
    public class MigratePmWelletro
    {
        /// <summary>
        /// The main entry point
        /// </summary>
        public static bool MigrateDatabase(int currentVersion)
        {
            try
            {
                // Only SQLite databases are replaced here; for any other database, or when the
                // versions already match, the method returns true without doing anything.
                if (ExpectedVersion() != currentVersion && UserContext.Instance.UsedDatabase == UsedDatabase.SQLite)
                {
                    // The rows are read before the file is replaced.
                    var previousInformation = new ProductInformationCollection(KindOfDB.PmWelletro);
                    previousInformation.LoadAll();
                    var previousRegistrations = new ClientRegistrationCollection(KindOfDB.PmWelletro);
                    previousRegistrations.LoadAll();

                    DalDBManager.CloseAllConnections();

                    string tmpFileName = Path.Combine(UserContext.Instance.BaseDataPath, Path.GetRandomFileName());
                    string originalFileName = Path.Combine(UserContext.Instance.BaseDataPath, "PmWelletro.sqlite");

                    File.Move(originalFileName, tmpFileName);
                    File.Delete(tmpFileName);
                    File.Copy(Path.Combine(Path.Combine(UserContext.Instance.ProgramPath, "Template"), "PmWelletro.sqlite"), originalFileName);

                    CarryOver(previousInformation, new ProductInformationCollection(KindOfDB.PmWelletro, DbOpenMode.ReadWrite));
                    CarryOver(previousRegistrations, new ClientRegistrationCollection(KindOfDB.PmWelletro, DbOpenMode.ReadWrite));
                }

                return true;
            }
            catch (Exception ex)
            {
                throw Utilities.CreateMigrationException(ex, KindOfDB.PmWelletro.ToString());
            }
        }

        public static int ExpectedVersion()
        {
            return Properties.Settings.Default.ExpectedVersion;
        }

        /// <summary>
        /// Writes every previous row into the new database: over the template's row with the same key
        /// (the product information row 1), or as a new row.
        /// </summary>
        private static void CarryOver<T>(IEnumerable<T> previousRows, esEntityCollection<T> target) where T : esEntity, new()
        {
            var previous = previousRows.ToList();
            if (previous.Count == 0) return;

            IMetadata meta = previous[0].es.Meta;
            var keys = meta.Columns.Cast<esColumnMetadata>().Where(c => c.IsInPrimaryKey).ToList();

            target.LoadAll();
            foreach (T row in previous)
            {
                T newRow = target.FirstOrDefault(t => keys.All(k => Equals(t.GetColumn(k.Name), row.GetColumn(k.Name)))) ?? target.AddNew();
                foreach (esColumnMetadata column in meta.Columns)
                {
                    newRow.SetColumn(column.Name, row.GetColumn(column.Name));
                }
            }
            target.Save();
        }
    }
}
