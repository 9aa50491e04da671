/*
 * Names the three outcomes a database migration run can end with.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Linq;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.DAL.DalShared.Migration
{

    /// <summary>
    /// Takes a one-time snapshot of currencies when it is constructed, keyed by ISO code.
    /// </summary>
    internal class CurrencyReader
    {
        internal Dictionary<string, CurrencyPoco> Currencies { get; set; }

        internal CurrencyReader()
        {
            Currencies = TryGetCurrenciesFromDB();
        }

        /// <summary>
        /// Builds the dictionary row by row, so if an exception occurs midway, the rows added
        /// before it are still returned. An ISO code that appears twice keeps the later row.
        /// </summary>
        internal Dictionary<string, CurrencyPoco> TryGetCurrenciesFromDB()
        {
            var currencies = new Dictionary<string, CurrencyPoco>();
            try
            {
                var currencyCol = new CurrencyCollection(KindOfDB.Mandator);
                if (currencyCol.LoadAll())
                {
                    foreach (var currency in currencyCol)
                    {
                        // Currencies with no rate or no last-update value are left out of the
                        // result.
                        if (currency.Rate.HasValue && currency.LastUpdate.HasValue)
                        {
                            // If CurrencyID is null, .Value throws, which ends the loop through
                            // the catch below.
                            var poco = new CurrencyPoco(currency.CurrencyID.Value, currency.IsoCode, currency.Name,
                                                        currency.Rate.Value, currency.LastUpdate.Value);
                            currencies[currency.IsoCode] = poco;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // LogManager.Instance may be null, and any exception from logging is swallowed, so
                // this method does not throw from its catch path.
                var logMan = LogManager.Instance;
                if(logMan != null)
                {
                    try
                    {
                        logMan.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Database, "Could not migrate currencies", ex);
                    }
                    catch
                    {
                    }
                }
            }

            return currencies;
        }
    }

    internal class PostalCodeAndCityReader
    {
        internal List<PostalCodeAndCityPoco> Cities { get; private set; }

        internal HashSet<string> PostalCodes { get; private set; }
        
        internal PostalCodeAndCityReader()
        {
            Cities = TryReadCitiesFromDB();
            // Holds the distinct postal codes for quick lookup. For example, two cities that share
            // "8000" give one entry here but two in Cities.
            PostalCodes = new HashSet<string>(Cities.Select(c => c.Plz).ToList());
        }

        internal List<PostalCodeAndCityPoco> TryReadCitiesFromDB()
        {
            // 6000 is only the starting capacity. The list grows past it if needed.
            var cities = new List<PostalCodeAndCityPoco>(6000);
            try
            {
                var plzOrtCol = new PlzOrtCollection(KindOfDB.Mandator);
                if (plzOrtCol.LoadAll())
                {
                    foreach (var plzOrt in plzOrtCol)
                    {
                        // Rows with a blank postal code or city are skipped. A null Kanton becomes
                        // an empty string below.
                        if (string.IsNullOrWhiteSpace(plzOrt.Plz) || string.IsNullOrWhiteSpace(plzOrt.Ort)) continue;

                        var poco = new PostalCodeAndCityPoco(plzOrt.PlzOrtID.Value,  plzOrt.Plz, plzOrt.Ort, plzOrt.Kanton ?? string.Empty);
                        cities.Add(poco);
                    }
                }
            }
            catch(Exception ex)
            {
                var logMan = LogManager.Instance;
                if(logMan != null)
                {
                    try
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Database, "Could not migrate postal codes and cities", ex);
                    }
                    catch
                    {
                    }
                }
            }

            return cities;
        }
    }

    /// <summary>
    /// One versioned upgrade step. Subclasses override the hook for each database engine they
    /// support.
    /// </summary>
    public abstract class DbUpgrade
    {
        protected DbUpgrade(int versionNr)
        {
            VersionNumber = versionNr;
        }

        public int VersionNumber { get; private set; }


        /// <summary>
        /// A null worker is allowed and skips the cancellation check. The method returns true only
        /// for SqlServer or Sqlite. Any other UsedDatabase value runs no hook and returns false.
        /// </summary>
        public virtual bool Execute(ICancelableWorker worker)
        {
            if (worker != null)
                worker.CheckCancellationPending();

            Utilities.LogUserInfo(Strings.UpgradingToVersion, VersionNumber);

            bool logged = false;

            switch (UserContext.Instance.UsedDatabase)
            {
                case UsedDatabase.SqlServer:
                    UpgradeSqlServer(worker);
                    logged = true;
                    break;
                case UsedDatabase.Sqlite:
                    UpgradeSqLite(worker);
                    logged = true;
                    break;
            }

            return logged;
        }

        /// <summary>
        /// The default is a no-op, so a subclass may support only one engine.
        /// </summary>
        protected virtual void UpgradeSqLite(ICancelableWorker worker)
        {
        }

        protected virtual void UpgradeSqlServer(ICancelableWorker worker) { }
    }

    /// <summary>
    /// Holds one script per engine. A null or empty script makes that engine's hook a no-op, with
    /// no Version row written, while Execute still returns true.
    /// </summary>
    public class ScriptDbUpgrade : DbUpgrade
    {
        private readonly string sqlServerScript;
        private readonly KindOfDB kindOfDb;
        private readonly string sqliteDbScript;
        /// <summary>
        /// Passed into the SQLite connection string. It is not used on the SQL Server path.
        /// </summary>
        private readonly bool checkForeignKeys = true;

        public ScriptDbUpgrade(KindOfDB kindOfDb , int versionNumber, string sqliteDbScript, string sqlServerScript, bool checkForeignKeys = true)
            : base(versionNumber)
        {
            this.kindOfDb = kindOfDb;
            this.sqliteDbScript = sqliteDbScript;
            this.sqlServerScript = sqlServerScript;
            this.checkForeignKeys = checkForeignKeys;
        }

        protected override void UpgradeSqLite(ICancelableWorker worker)
        {
            if (string.IsNullOrEmpty(sqliteDbScript)) return;

            // This check is outside the try block, so whatever it raises is not wrapped in the
            // InvalidOperationException below.
            if (worker != null)
                worker.CheckCancellationPending();

            try
            {
                // Clears every pooled connection before this method opens its own read-write
                // connection to the file.
                DalDBManager.CloseAllConnections();

                using (var sqliteConnection = new SQLiteConnection(DalDBManager.GetConnectionString(this.kindOfDb, DbOpenMode.ReadWrite, checkForeignKeys, true)))
                {
                    // NEWID is registered before the connection opens, so the scripts that may
                    // call it find it on this connection.
                    NEWID.Register();
                    sqliteConnection.Open();

                    using (var sqliteTransaction = sqliteConnection.BeginTransaction())
                    {
                        // The script runs on this connection while the transaction is open. The
                        // transaction is passed explicitly only to the Version insert.
                        SQLiteFunctions.ExecuteSqLiteScript(VersionNumber.ToString(), sqliteDbScript, sqliteConnection, kindOfDb, null);

                        // Stores a new GUID as text, the target version and the local time.
                        // Because the insert is in the transaction, it is written only if Commit
                        // is reached.
                        SQLiteFunctions.CallSqLite("UpdateVersion", sqliteConnection, kindOfDb, "INSERT into Version (VersionId, Version, MigrationDate) Values (?,?,?)", sqliteTransaction, new object[] { Guid.NewGuid().ToString(), VersionNumber, DateTime.Now });

                        sqliteTransaction.Commit();
                    }

                    sqliteConnection.Close();
                }

                Utilities.LogUserInfo(string.Format(Strings.UpgradeSuccessful, this.kindOfDb, VersionNumber));
            }
            catch (Exception ex)
            {
                // Every exception, including SQLite errors, is rethrown as an
                // InvalidOperationException that names the database kind and the version, with the
                // original kept as the inner exception.
                throw new InvalidOperationException(string.Format(Strings.UpgradeFailureOnStep, this.kindOfDb, VersionNumber, 1), ex);
            }
        }

        protected override void UpgradeSqlServer(ICancelableWorker worker)
        {
            if (string.IsNullOrEmpty(sqlServerScript)) return;

            if (worker != null)
                worker.CheckCancellationPending();

            try
            {
                // Unlike the SQLite path, this does not clear connection pools first.
                using (var dbConnection = new System.Data.SqlClient.SqlConnection(SqlServerFunctions.BuildConnectionString(this.kindOfDb)))
                {
                    dbConnection.Open();

                    // The script and the Version insert both receive this transaction. If either
                    // throws before Commit, disposing the transaction leaves neither change
                    // committed.
                    using (var sqlXactn = dbConnection.BeginTransaction("Upgrade"))
                    {
                        SqlServerFunctions.ExecuteSqlServerScript(VersionNumber.ToString(), sqlServerScript, sqlXactn, dbConnection, this.kindOfDb);

                        const string sql = "INSERT into Version (VersionId, Version, MigrationDate) Values (@VersionId, @Version, @MigrationDate)";
                        using (var command = new SqlCommand(sql, dbConnection, sqlXactn))
                        {
                            // This path stores the GUID as a Guid parameter, while the SQLite path
                            // stores its string form.
                            command.Parameters.AddWithValue("@VersionId", Guid.NewGuid());
                            command.Parameters.AddWithValue("@Version", VersionNumber);
                            command.Parameters.AddWithValue("@MigrationDate", DateTime.Now);
                            command.ExecuteNonQuery();
                        }

                        sqlXactn.Commit();
                    }

                    Utilities.LogUserInfo(string.Format(Strings.UpgradeSuccessful, this.kindOfDb, VersionNumber));
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only SqlException is wrapped here. Other exception types leave this method
                // unchanged, unlike the SQLite path, which wraps every exception.
                throw new InvalidOperationException(string.Format(Strings.UpgradeFailureOnStep, this.kindOfDb, VersionNumber, 1), ex);
            }
        }
    }
}
