/*
 * Replaces the SQLite shared database with the program's template file when the stored version
 * differs from the expected one, then carries currency rates and postal codes from the old file
 * into the new one. The old data is read into reader objects first. All connections are then
 * closed, and the old file is moved to a random name and deleted before the template is copied
 * into its place. Each carry-over step catches and logs its own errors, so a failure there does
 * not stop the migration; any other failure is rethrown wrapped as a migration exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using System.IO;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data.OleDb;
using ZalroRix.Shared.DAL.DalShared.Migration;

namespace ZalroRix.Shared.DAL.DalShared
{
    /// <summary>
    /// Migrates the shared database to the expected version by replacing it with the template
    /// and carrying over the currency rates and the postal codes of the previous database.
    /// </summary>
    public class MigratePmShared
    {
        /// <summary>
        /// The main entry point
        /// </summary>
        public static bool MigrateDatabase(int currentVersion)
        {
            try
            {
                // With SQL Server, or when the version already matches, nothing changes and the
                // method still returns true.
                if (Properties.Settings.Default.ExpectedVersion != currentVersion && UserContext.Instance.UsedDatabase == UsedDatabase.SQLite)
                {
                    // Before the migration we have to read some data from the previous database (which will be deleted lateron)
                    CurrencyReader previousRates = new CurrencyReader();
                    PostalCodeAndCityReader previousCities = new PostalCodeAndCityReader();
                    // Now we can replace the database with the template
                    DalDBManager.CloseAllConnections();

                    // Moving the file away first frees the original path, because File.Copy below
                    // does not overwrite an existing file.
                    string tmpFileName = Path.Combine(UserContext.Instance.BaseDataPath, Path.GetRandomFileName());
                    string originalFileName = Path.Combine(UserContext.Instance.BaseDataPath, "PmShared.sqlite");

                    File.Move(originalFileName, tmpFileName);
                    File.Delete(tmpFileName);
                    File.Copy(Path.Combine(Path.Combine(UserContext.Instance.ProgramPath, "Template"), "PmShared.sqlite"), originalFileName);

                    // Now, migrate the data
                    // 1. The rates
                    TryMigrateCurrencies(previousRates);
                    TryMigrateCities(previousCities);

                    return true;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Wraps any failure, including the file operations, together with the database
                // kind, so callers can see which migration failed.
                throw Utilities.CreateMigrationException(ex, KindOfDB.PmShared.ToString());
            }
        }

        public static int ExpectedVersion()
        {
            return Properties.Settings.Default.ExpectedVersion;
        }

        /// <summary>
        /// Example: the old file has rates for A and B while the new database holds only B; A is
        /// inserted, and B's rate is updated only when its stored LastUpdate is older than the old
        /// file's.
        /// </summary>
        private static void TryMigrateCurrencies(CurrencyReader previsousCurrencies)
        {
            if (previsousCurrencies != null && previsousCurrencies.Currencies.Count > 0)
            {
                try
                {
                    Dictionary<string, CurrencyPoco> toBeMigratedCurrencies = previsousCurrencies.TryGetCurrenciesFromDB();
                    // Nothing is written when the lookup of existing currencies returns null or no
                    // entries.
                    if (toBeMigratedCurrencies != null && toBeMigratedCurrencies.Count > 0)
                    {
                        foreach (CurrencyPoco currency in previsousCurrencies.Currencies.Values)
                        {
                            if (!toBeMigratedCurrencies.ContainsKey(currency.IsoCode))
                            {
                                Currency.Insert(currency.IsoCode, currency.Name, currency.Rate, currency.LastUpdate);
                            }
                            else
                            {
                                if (toBeMigratedCurrencies[currency.IsoCode].LastUpdate < currency.LastUpdate)
                                    Currency.UpdateRate(toBeMigratedCurrencies[currency.IsoCode].Id, currency.Rate, currency.LastUpdate);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logging is optional and its own failures are swallowed, so the log can never
                    // make the migration fail.
                    if (LogManager.Instance != null)
                    {
                        try { LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, "Could not migrate currencies", ex); }
                        catch { }
                    }
                }
            }
        }

        private static void TryMigrateCities(PostalCodeAndCityReader previousCities)
        {
            if (previousCities != null && previousCities.Cities.Count > 0)
            {
                try
                {
                    PostalCodeAndCityReader cityReader = new PostalCodeAndCityReader();
                    // Postal codes are carried over only when the new database already lists
                    // cities, and only codes it lacks are inserted; for a code that exists, the
                    // template's entry is kept.
                    if (cityReader.Cities.Any())
                    {
                        foreach (PostalCodeAndCityPoco city in previousCities.Cities)
                        {
                            if (!cityReader.PostalCodes.Contains(city.Plz))
                            {
                                PlzOrt.Insert(city.Plz, city.Ort, city.Kanton);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (LogManager.Instance != null)
                    {
                        try { LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, "Could not migrate postal codes and cities", ex); }
                        catch { }
                    }
                }
            }
        }

    }
}
