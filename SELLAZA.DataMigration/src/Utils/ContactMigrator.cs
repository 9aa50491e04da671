/*
 * Copies contact-related tables from an Access database into a new per-mandator SQLite database.
 * FillSqliteDatabase first upgrades a copy of the Access file and reads eight tables from that
 * copy. It maps each table to its SQLite entity type with the inherited mapper and inserts them
 * all through one import handler on a background task. The base class provides
 * CreateSqliteDatabase and the mapper, and this class provides the schema script and the progress
 * message. The temporary migrated folder is removed both when the upgrade fails and after the
 * import finishes.
 */
using SELLAZA.DataMigration.DB;
using SELLAZA.DataMigration.DB.AccessDb;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading.Tasks;
using SELLAZA.DataMigration.DB.AccessDb.Finance.SQliteDb;
using SELLAZA.DataMigration.Utils.Mapper;

namespace SELLAZA.DataMigration.Utils
{
    public class ContactMigrator : BaseMigrator
    {
        public ContactMigrator(MigrationSettings migrationSettings, IMapper mapper) : base(migrationSettings, mapper)
        { }

        protected override string sqliteCommandScript
        {
            get
            {
                return ResourcesFG.LanrelorDbSqliteScript;
            }
        }

        protected override string MigrationMessage => "Migrating contacts";

        protected override void FillSqliteDatabase(string accessPath, ZalroRix.Shared.DAL.DalUserData.Mandator mandator)
        {
            DbUpdater dbUpdater = new DbUpdater();

            // A false result stops the migration, and the migrated folder is deleted before the
            // exception so no partly upgraded copy is left.
            if (!dbUpdater.UpdatedWfadata(accessPath))
            {
                DbUpdater.RemoveMigratedDBFolder();
                throw new Exception($"Updating version of {accessPath} was unsuccessful!");
            }

            // All later reads go to the upgraded copy, not to the file at accessPath.
            var contactsAccessPath = dbUpdater.CopiedWfadataName;

            var accessConnectionManager = new AccessDbConnectionManager();
            var contactsAccessDbContext = new ContactsDbContext(accessConnectionManager, contactsAccessPath);

            var accessCustomers = contactsAccessDbContext.GetCustomersAsync();
            var accessAdditionalCosts = contactsAccessDbContext.GetAdditionalCostsAsync();
            var accessCustomerTitles = contactsAccessDbContext.GetCustomerTitlesAsync();
            var accessFunctions = contactsAccessDbContext.GetFunctionsAsync();
            var accessMemberTypes = contactsAccessDbContext.GetMemberTypesAsync();
            var accessOptions = contactsAccessDbContext.GetOptionsAsync();
            var accessMemberTypesSTV = contactsAccessDbContext.GetMemberTypeSTVsAsync();
            var accessMemberTypesSTVLink = contactsAccessDbContext.GetMemberTypeSTVLinkssAsync();

            var mandatorGuid = mandator.MandatorId.Value.ToString();

            var sqlitePath = CreateSqliteDatabase(mandatorGuid);

            var tasksList = new List<Task>();

            // The import handler is disposed when this block ends, after the queued insert task
            // has finished.
            using (var importHandler = new SqliteImportHandler(sqlitePath))
            {
                // Every collection is mapped on the current thread before the insert task starts,
                // so the task only touches mapped SQLite entities and the import handler.
                var sqliteCustomers = mapper.MapCollection<Customer>(accessCustomers);
                var sqliteCustomerTitles = mapper.MapCollection<CustomerTitle>(accessCustomerTitles);
                var sqliteAdditionalCosts = mapper.MapCollection<AdditionalCost>(accessAdditionalCosts);
                var sqliteFunctions = mapper.MapCollection<Functions>(accessFunctions);
                var sqliteMemberTypes = mapper.MapCollection<MemberType>(accessMemberTypes);
                var sqliteOptions = mapper.MapCollection<Options>(accessOptions);
                var sqliteMemberTypeSTVs = mapper.MapCollection<MemberTypeSTV>(accessMemberTypesSTV);
                var sqliteMemberTypeSTVLinks = mapper.MapCollection<MemberTypeSTVLink>(accessMemberTypesSTVLink);

                try
                {
                    // One task runs the inserts in sequence, customers first and member type links
                    // last, so the handler never gets two inserts at once.
                    tasksList.Add(Task.Run(() =>
                    {
                        importHandler.Insert(sqliteCustomers);
                        importHandler.Insert(sqliteCustomerTitles);
                        importHandler.Insert(sqliteAdditionalCosts);
                        importHandler.Insert(sqliteFunctions);
                        importHandler.Insert(sqliteMemberTypes);
                        importHandler.Insert(sqliteOptions);
                        importHandler.Insert(sqliteMemberTypeSTVs);
                        importHandler.Insert(sqliteMemberTypeSTVLinks);
                    }));
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // The Access objects are disposed as soon as the task is queued, because the
                    // task's lambda never uses them.
                    accessConnectionManager.Dispose();
                    contactsAccessDbContext.Dispose();
                }

                tasksList.ForEach(t => t.Wait());
            }

            tasksList.ForEach(t =>
            {
                t.Wait();
            });

            // Runs only after the wait for the inserts, and deletes the upgraded Access copy.
            DbUpdater.RemoveMigratedDBFolder();
        }
    }
}
