using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using ZalroRix.InkassoDatabase.AccessDb.Entities;
using ZalroRix.InkassoDatabase.Interfaces;
using ZalroRix.InkassoDatabase.Interfaces.AccessDb;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.InkassoDatabase.Sqlite.Entities;
using ZalroRix.InkassoDatabase.Sqlite.Sql;
using ZalroRix.Shared.Core.Log;


namespace ZalroRix.InkassoDatabase
{
    /// <summary>
    /// Klasse zum Migrieren der Datenbank.
    /// Gibt es noch keine SQLite-Datenbank, wird sie anhand eines SQL-Scriptes angelegt.
    /// Existiert zusätzlich die alte Access-Datenbank (lsvplus.mdb), werden deren Daten
    /// in die SQLite-Datenbank übernommen und die alte Datei als lsvplus_{Zeitstempel}.mdb gesichert.
    /// </summary>
    public partial class DatabaseMigrationManager : IDatabaseMigrationManager
    {
        #region Constants

        /// <summary>
        /// Die erwartete Version der Datenbank
        /// </summary>
        private const int EXPECTED_DATABASE_VERSION = 0;

        /// <summary>
        /// Original Dateinamen der Microsoft Access Datenbank.
        /// und des Sicherungspfads.
        /// </summary>
        private const string _ACCESS_DB_FILE_NAME = "lsvplus.mdb";
        private const string _ACCESS_DB_BACKUP_FILE_NAME = "lsvplus_{0}.mdb";
        #endregion Constants


        #region Members        
        private readonly string _sqlDatabaseFileName;
        #endregion Members


        #region C'tor
        /// <summary>
        /// Leerer c'tor
        /// </summary>
        public DatabaseMigrationManager() : this(DatabaseContext.DefaultSqliteDatabase)
        { }

        /// <summary>
        /// Initialisier den DatabaseMigrationManager mit dem Pfad zur Sqlite Datenbank                
        /// </summary>
        /// <param name="sqlDatabaseFileName"></param>
        public DatabaseMigrationManager(string sqlDatabaseFileName)
        {
            // Null is rejected at construction; the parameterless constructor passes the static
            // default, which must therefore be set beforehand.
            _sqlDatabaseFileName = sqlDatabaseFileName ?? throw new ArgumentNullException(nameof(sqlDatabaseFileName));
        }
        #endregion C'tor


        #region Methods

        /// <summary>
        /// Migriert die bestehende DB (sofern notwendig) auf die  neue Version und gibt true zurück wenn diese funktioniert hat,
        /// andernfalls false.
        /// 
        /// </summary>  
        public async Task<bool> MigrateAsync()
        {
            // Datenbank vorbereiten. (erstellen, kopieren,...),
            if (await EnsureInitialDbAsync())
            {
                // Aktuelle Version
                int version = await GetCurrentDBVersionAsync();

                // Datenbank migrieren.
                // Wir machen die Migration nur, wenn die Datenbank noch nicht die
                // erwartete Version hat.
                if (EXPECTED_DATABASE_VERSION > version)
                {
                    try
                    {
                        return MigrateDatabase();
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.error, LogManager.LogType.app, $"Failed to migrate database from verion {version} to version {EXPECTED_DATABASE_VERSION}", ex);
                        throw;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Only creation failing or the copy returning false reach here; exceptions are
                // logged and rethrown instead.
                return false;
            }
        }

        /// <summary>
        /// Stellt sicher, dass eine SQLite-Datenbank vorhanden ist.
        /// Existiert sie nicht, wird sie angelegt. Existiert zusätzlich
        /// die alte Microsoft Access Datenbank, werden deren Daten übernommen.
        /// </summary>
        private async Task<bool> EnsureInitialDbAsync()
        {
            try
            {
                // Wenn die SQLite-Datenbank existiert und keine Daten aus der
                // Access-Datenbank kopiert werden müssen, ist nichts zu tun.
                if (File.Exists(_sqlDatabaseFileName) && !RequiresCopyDataFromAccessDb)
                {
                    return true;
                }

                // Schritt 1: Wir erstellen ein leere SQlite-Datenbank und füegen die initialen
                // Tabellen hinzu. Anschließend wird die Version in der
                // Version-table eingetragen.
                if (!File.Exists(_sqlDatabaseFileName))
                {
                    // Create initial SQLite database
                    if (!await IoCContainer.Resolve<ISqliteDatabaseCreater>().CreateInitialDbIfItDoesntExitAsync(_sqlDatabaseFileName))
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.error, LogManager.LogType.app, $"Creating initial database {_sqlDatabaseFileName} failed");
                        return false;
                    }

                    // Scope of sql repositories to save and write data
                    using (IInkassoSqliteDbRepository sqlRepo = IoCContainer.Resolve<IInkassoSqliteDbRepository, string>(_sqlDatabaseFileName))
                    {
                        var dbVersion = new DatabaseVersion()
                        {
                            Version = EXPECTED_DATABASE_VERSION,
                            MigrationDate = DateTime.Now,
                            Comment = SqlScripts.GetCommentFromSqlStatements(SqlScripts.GetCreateInitialDatabaseSqlStatements())
                        };
                        sqlRepo.Add(dbVersion);
                        await sqlRepo.SaveAsync();
                    }
                }


                // Schritt 2: Datenübernahme von Microsoft Access
                if (RequiresCopyDataFromAccessDb)
                {
                    // Datenbank kopieren
                    if (!await CopyDataFromAccessDbAsync())
                    {
                        return false;
                    }

                    // Schritt 3: Alte Access Datenbank umbenennen            
                    var accessDbBackupFileName = AccessDbBackupFileName;

                    try
                    {
                        // Die alte Datei wird durch Umbenennen gesichert.
                        File.Move(AccessDbFileName, accessDbBackupFileName);
                    }
                    catch (Exception)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.error, LogManager.LogType.app, $"renaming {AccessDbFileName} to {accessDbBackupFileName} failed");
                        throw;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.error, LogManager.LogType.app, $"Failed to create initial Database {_sqlDatabaseFileName}", ex);
                throw;
            }
        }



        /// <summary>
        /// Gibt die Aktuelle Version der DB zurück.
        /// </summary>
        private async Task<int> GetCurrentDBVersionAsync()
        {
            using (IInkassoSqliteDbRepository sqlRepo = IoCContainer.Resolve<IInkassoSqliteDbRepository, string>(_sqlDatabaseFileName))
            {
                return await sqlRepo.GetCurrentDatabaseVersionAsync();
            }
        }

        /// <summary>
        /// Kopiert die Daten der Access-Datenbank in die SQLite-Datenbank.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> CopyDataFromAccessDbAsync()
        {
            try
            {
                // Wie funktiniert das? Wir importieren die ausgewählten Access-Tabellen in den SQLite.
                // Zu diesem Zweck erstellen wir zwei Repositories (inkassoSqlRepository, inkassoAccessRepository).
                // Die inkassoAccessRepository liest alle tabellen von der Access-Datenbank und inkassoSqlRepository bearbeitet alle Daten
                // und schreibt ueber Entityframework in die Tabellen in SQLite.

                using (IInkassoAccessDbRepository accessRepo = IoCContainer.Resolve<IInkassoAccessDbRepository, string>(AccessDbFileName))
                {
                    using (IInkassoSqliteDbRepository sqlRepo = IoCContainer.Resolve<IInkassoSqliteDbRepository, string>(_sqlDatabaseFileName))
                    {
                        // Create object converter needed to parse Access Entities into SQLite Entities
                        var converter = IoCContainer.Resolve<IObjectConverter>();

                        // Import LsvBiller
                        var tblsvIds = await accessRepo.GetAllLsvBillersAsync();
                        if (tblsvIds != null && tblsvIds.Any())
                        {
                            foreach (var tblSvId in tblsvIds)
                            {
                                var lsvBiller = converter.Convert<LsvBiller, TBLSVID>(tblSvId);
                                sqlRepo.Add(lsvBiller);
                            }
                        }

                        // We need these dictionaries to handle the TBCustomerList table
                        Dictionary<int, LsvPayer> lsvPayerByOldId = new Dictionary<int, LsvPayer>();
                        Dictionary<Guid, LsvPayer> lsvPayerById = new Dictionary<Guid, LsvPayer>();

                        // Import LsvPayer
                        var tbcustomers = await accessRepo.GetAllLsvPayersAsync();
                        if (tbcustomers != null && tbcustomers.Any())
                        {
                            foreach (var tbcustomer in tbcustomers)
                            {
                                var lsvPayer = converter.Convert<LsvPayer, TBCustomer>(tbcustomer);
                                sqlRepo.Add(lsvPayer);
                                lsvPayerByOldId[tbcustomer.DSN] = lsvPayer;
                                lsvPayerById[lsvPayer.Id] = lsvPayer;
                            }
                        }

                        // We need this dictionary to handle the TBCustomerList table
                        var lsvListIdByOldId = new Dictionary<int, Guid>();

                        // Import LsvList
                        var tblists = await accessRepo.GetAllLsvListsAsync();
                        if (tblists != null && tblists.Any())
                        {
                            foreach (var tblist in tblists)
                            {
                                var lsvList = converter.Convert<LsvList, TBList>(tblist);
                                sqlRepo.Add(lsvList);
                                lsvListIdByOldId[tblist.DSN] = lsvList.Id;
                            }
                        }

                        // We need this dictionary to handle the Orders table
                        Dictionary<int, LsvPayerList> lsvPayerListByOldId = new Dictionary<int, LsvPayerList>();

                        // Import LsvPayerList
                        var tbcustomerlists = await accessRepo.GetAllLsvPayerListsAsync();
                        if (tbcustomerlists != null && tbcustomerlists.Any())
                        {
                            foreach (var tbCustomerList in tbcustomerlists)
                            {
                                var lsvPayerList = converter.Convert<LsvPayerList, TBCustomerList>(tbCustomerList);
                                // A membership is imported only when both its payer and its list
                                // were imported above; rows pointing at missing payers or lists
                                // are dropped silently.
                                if (lsvPayerByOldId.TryGetValue(tbCustomerList.DSN_Customer, out LsvPayer lsvPayer)
                                    && lsvListIdByOldId.TryGetValue(tbCustomerList.DSN_List, out Guid lsvListId))
                                {
                                    lsvPayerList.LsvListId = lsvListId;
                                    lsvPayerList.LsvPayerId = lsvPayer.Id;
                                    sqlRepo.Add(lsvPayerList);
                                    lsvPayerListByOldId[tbCustomerList.DSN] = lsvPayerList;
                                }
                            }
                        }

                        // Import LsvOrder
                        var orders = await accessRepo.GetAllLsvOrdersAsync();
                        if (orders != null && orders.Any())
                        {
                            foreach (var order in orders)
                            {
                                var newOrder = converter.Convert<LsvOrder, TBOrder>(order);
                                // Must run after payers and memberships are imported, because it
                                // reads the maps filled in those loops.
                                TryToSetLsvPayerIdOfLsvOrder(order.DSN_Customer, newOrder, lsvPayerByOldId, lsvPayerById, lsvPayerListByOldId);
                                await sqlRepo.AddAsync(newOrder);
                            }
                        }

                        // Write all new entities to the database file.
                        // Both repositories are disposed explicitly so that the database files are released.

                        await sqlRepo.SaveAsync();
                        // Disposed here, not only at the end of the using blocks, so both files
                        // are released before the Access file is renamed by the caller; the second
                        // Dispose from the using block follows.
                        sqlRepo.Dispose();
                        accessRepo.Dispose();

                        // Waits until the database files are no longer held open; the rename in
                        // the caller would fail while a handle is still open.
                        Utility.WaitForGarbageCollectorToReleaseDatabaseFile();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.error, LogManager.LogType.app, $"Copying data from {AccessDbFileName} to {_sqlDatabaseFileName} failed", ex);
                throw;
            }
        }

        /// <summary>
        /// Links an order to a payer only when holder name or IBAN match, so a wrong key never
        /// attaches an order to an unrelated payer. The key is tried first as a customer key, then
        /// as a membership key; a match on the first route returns early, otherwise the order keeps
        /// whatever payer id the converter gave it.
        /// </summary>
        private void TryToSetLsvPayerIdOfLsvOrder(int tbCustomerDSNOrTbCustomerListDSN, LsvOrder lsvOrder, Dictionary<int, LsvPayer> lsvPayerByTbCustomerDSN, Dictionary<Guid, LsvPayer> lsvPayerById, Dictionary<int, LsvPayerList> lsvPayerListByTbCustomerListDSN)
        {
            if (lsvPayerByTbCustomerDSN.TryGetValue(tbCustomerDSNOrTbCustomerListDSN, out LsvPayer lsvPayer))
            {
                // Whitespace-only or empty names on either side never count as a match, so two
                // blank values cannot link an order.
                if (!string.IsNullOrWhiteSpace(lsvOrder.HolderName) && !string.IsNullOrWhiteSpace(lsvPayer.HolderName) && lsvPayer.HolderName == lsvOrder.HolderName)
                {
                    lsvOrder.LsvPayerId = lsvPayer.Id;
                    return;
                }

                if (!string.IsNullOrWhiteSpace(lsvOrder.Iban) && !string.IsNullOrWhiteSpace(lsvPayer.Iban) && lsvPayer.Iban == lsvOrder.Iban)
                {
                    lsvOrder.LsvPayerId = lsvPayer.Id;
                    return;
                }
            }


            // Fallback: the same key read as a membership key; its payer is found through the
            // payer id written onto that membership during import.
            if (lsvPayerListByTbCustomerListDSN.TryGetValue(tbCustomerDSNOrTbCustomerListDSN, out LsvPayerList lsvPayerList))
            {
                if (lsvPayerById.TryGetValue(lsvPayerList.LsvPayerId, out LsvPayer payer))
                {
                    if (!string.IsNullOrWhiteSpace(lsvOrder.HolderName) && !string.IsNullOrWhiteSpace(payer.HolderName) && payer.HolderName == lsvOrder.HolderName)
                    {
                        lsvOrder.LsvPayerId = payer.Id;
                        return;
                    }

                    if (!string.IsNullOrWhiteSpace(lsvOrder.Iban) && !string.IsNullOrWhiteSpace(payer.Iban) && payer.Iban == lsvOrder.Iban)
                    {
                        lsvOrder.LsvPayerId = payer.Id;
                    }
                }
            }
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Dateiname der alten Access Datentank
        /// </summary>
        private string AccessDbFileName => System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_sqlDatabaseFileName), _ACCESS_DB_FILE_NAME);

        /// <summary>
        /// Backup Dateiname der alten Access Datentank
        /// </summary>
        private string AccessDbBackupFileName
        {
            get
            {
                // The "hh" specifier is the 12-hour clock, e.g. 14:05:09 on 3 March 2024 gives
                // lsvplus_20240303-020509.mdb, the same name as 02:05:09.
                var accessDbBackupFileName = string.Format(_ACCESS_DB_BACKUP_FILE_NAME, DateTime.Now.ToString("yyyyMMdd-hhmmss"));
                return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_sqlDatabaseFileName), accessDbBackupFileName);
            }
        }

        /// <summary>
        /// Wenn Lsvplus.sqlite existiert und lsvplus.mdb existiert, dann wird 
        /// true zurückgegeben.
        /// </summary>
        private bool RequiresCopyDataFromAccessDb
        {
            get
            {
                // Wenn lsvplus.sqlite nicht existiert, dann brauchen wir nicht die Daten kopieren
                if (!File.Exists(_sqlDatabaseFileName))
                {
                    return false;
                }

                // Wenn Lsvplus.sqlite und auch lsvplus.mdb existiert, dann wird true zurückgegeben.
                if (File.Exists(AccessDbFileName))
                {
                    return true;
                }

                return false;
            }
        }
        #endregion Properties
    }
}
