/*
 * Resolves which database system and SQLite file or SQL Server connection serve each database
 * kind, and caches the resulting connection strings per kind, open mode, flags and per-thread
 * override path. The same class wraps entity saves, collection saves, collection loads and query
 * loads in retry loops. When a call fails with a DbException, the loop attaches diagnostic data to
 * it, such as entity dumps, foreign-key reports, duplicate-key lists and expanded SQL, and asks
 * the AskUserToRetryLastOperation callback whether to repeat busy, locked or timed-out operations.
 * A load that fails with a malformed SQLite disk image runs REINDEX on that database and loads
 * once more. InitDal sets the provider factory and UserContext.Instance.UsedDatabase, which
 * GetDatabaseSystem reads afterwards.
 */
#nullable enable

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Melbetra.SQLiteExtensions;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.LoaderMT;

// Disable warning CA1030: Use events where appropriate
// reason: These are "illegal types" according to CA
#pragma warning disable 1030

namespace ZalroRix.Shared.DAL.DalShared
{
   /// <summary>
   /// Shared state lives in static fields: a connection-string cache guarded by locking on itself,
   /// per-thread overrides for the SQLite path and password, and one transaction slot that every
   /// thread sees.
   /// </summary>
   [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Do not like it ;-)")]
   public static class DalDBManager
   {
      /// <summary>
      /// SqlException.Number value that DoRetry treats as a retryable SQL Server timeout; no other
      /// SQL Server error number leads to a retry prompt.
      /// </summary>
      private const int SqlErrorNumberTimeout = -2;

      private static readonly int MaxKindOfDb = Enumerations.GetMaxValue(typeof(KindOfDB));
      private static readonly int MaxDbOpenMode = Enumerations.GetMaxValue(typeof(DbOpenMode));

      /// <summary>
      /// Keys have the form "kind|mode|checkForeignKeys|binaryGUID|specialPath", e.g.
      /// "PmShared|ReadWrite|True|True|" when no override path is set. Reads and writes lock on
      /// this dictionary, and CurrentMandatorChanged empties it.
      /// </summary>
      private static readonly Dictionary<string, string> connectionStringLookup = new Dictionary<string, string>();

      /// <summary>
      /// Each thread starts with null. While it is non-null, GetDatabaseSystem returns SqLite for
      /// any kind, and the SQLite connection strings use it as the directory instead of the
      /// user-data or base-data path.
      /// </summary>
      [ThreadStatic]
      public static string SpecialDbPath;

      /// <summary>
      /// Per-thread password for SQLite connection strings; when null, Cryptor.GetSQLitePassword()
      /// supplies it.
      /// </summary>
      [ThreadStatic]
      public static string SpecialDbPassword;

      /// <summary>
      /// A plain static field, so all threads share one value; GetGeneratedRowId attaches it to the
      /// SQL Server identity query.
      /// </summary>
      public static DbTransaction ActiveTransaction = null;

      /// <summary>
      /// The database the user-data views open when no kind is given.
      /// </summary>
      public const KindOfDB DefaultKindOfDB = KindOfDB.PmUserData;

      /// <summary>
      /// Runs once, before the first use of the class, so every cached connection string is dropped
      /// as soon as the current mandator changes.
      /// </summary>
      static DalDBManager()
      {
         // subscribe to the change of the current mandator
         UserContext.Instance.CurrentMandatorChanged += CurrentMandatorChanged;
      }

      /// <summary>
      /// The override check comes before the switch, so with SpecialDbPath set even a kind outside
      /// the three listed ones yields SqLite instead of an exception.
      /// </summary>
      public static UsedDatabase GetDatabaseSystem(KindOfDB kindOfDB)
      {
         if(SpecialDbPath != null)
         {
            return UsedDatabase.SqLite;
         }
         
         switch(kindOfDB)
         {
            case KindOfDB.PmUserData:
            case KindOfDB.PmShared:
            case KindOfDB.PmWelletro:
               // All three known kinds use whatever system InitDal stored in the user context.
               return UserContext.Instance.UsedDatabase;
            default:
               throw new InvalidEnumValueException("kindOfDB", kindOfDB);
         }
      }

      /// <summary>
      /// Returns null for SQL Server, because there is no file. For SQLite, PmUserData lies under
      /// UserDataPath and the other two kinds under BaseDataPath. SpecialDbPath is not used for the
      /// directory here, even though it forces SqLite: with the override set, PmShared still maps
      /// to BaseDataPath plus "PmShared.sqlite".
      /// </summary>
      public static string GetDBFilePath(KindOfDB kindOfDB)
      {
         string dbFilePath = null;

         var usedDatabase = GetDatabaseSystem(kindOfDB);

         switch(kindOfDB)
         {
            case KindOfDB.PmUserData:
               switch(usedDatabase)
               {
                  case UsedDatabase.SqlServer:
                     break;
                  case UsedDatabase.SqLite:
                  {
                     dbFilePath = Path.Combine(UserContext.Instance.UserDataPath, "PmUserData.sqlite");
                     break;
                  }
                  default:
                     // Reached for systems other than SqlServer and SqLite, e.g. VistaDB, which
                     // has no file path here.
                     throw new InvalidEnumValueException("UserContext.Instance.UsedDatabase", UserContext.Instance.UsedDatabase);
               }
               break;
            case KindOfDB.PmShared:
               switch(usedDatabase)
               {
                  case UsedDatabase.SqlServer:
                     break;
                  case UsedDatabase.SqLite:
                  {
                     dbFilePath = Path.Combine(UserContext.Instance.BaseDataPath, "PmShared.sqlite");
                     break;
                  }
                  default:
                     throw new InvalidEnumValueException("UserContext.Instance.UsedDatabase", UserContext.Instance.UsedDatabase);
               }
               break;
            case KindOfDB.PmWelletro:
               switch(usedDatabase)
               {
                  case UsedDatabase.SqlServer:
                     break;
                  case UsedDatabase.SqLite:
                  {
                     dbFilePath = Path.Combine(UserContext.Instance.BaseDataPath, "PmWelletro.sqlite");
                     break;
                  }
                  default:
                     throw new InvalidEnumValueException("UserContext.Instance.UsedDatabase", UserContext.Instance.UsedDatabase);
               }
               break;
            default:
               throw new InvalidEnumValueException("UserContext.Instance.UsedDatabase", UserContext.Instance.UsedDatabase);
         }
         return dbFilePath;
      }

      /// <summary>
      /// The cache is checked and filled under the lock, but the string is built outside it, so two
      /// threads missing the same key may both build it and the second store simply overwrites the
      /// first. bool values appear in the key as "True" or "False".
      /// </summary>
      public static string GetConnectionString(KindOfDB kindOfDB, DbOpenMode dbOpenMode = DbOpenMode.ReadWrite, bool checkForeignKeys = true, bool binaryGUID = true)
      {
         // check cache
         string key = $@"{kindOfDB}|{dbOpenMode}|{checkForeignKeys}|{binaryGUID}|{(string.IsNullOrEmpty(SpecialDbPath) ? String.Empty : SpecialDbPath)}";
         lock(connectionStringLookup)
         {
            if(connectionStringLookup.ContainsKey(key))
            {
               return connectionStringLookup[key];
            }
         }
         
         string cs = null;

         var usedDatabase = GetDatabaseSystem(kindOfDB);

         switch(kindOfDB)
         {
            case KindOfDB.PmUserData:
               switch(usedDatabase)
               {
                  case UsedDatabase.SqlServer:
                     // The SQL Server branch for PmUserData builds its string for
                     // KindOfDB.UserData, not for the kind that was passed in; the other two kinds
                     // pass their own kind.
                     cs = SqlServerFunctions.BuildConnectionString(KindOfDB.UserData);
                     break;
                  case UsedDatabase.SqLite:
                     // Only PmUserData forwards the binaryGUID argument; PmShared and PmWelletro
                     // pass true regardless, yet their cache keys still differ by the binaryGUID
                     // value.
                     cs = SQLiteFunctions.BuildConnectionString(dbOpenMode,
                        SpecialDbPath ?? UserContext.Instance.UserDataPath,
                        "PmUserData.sqlite",
                        SpecialDbPassword ?? Cryptor.GetSQLitePassword(),
                        checkForeignKeys,
                        binaryGUID);
                     break;
                  default:
                     throw new InvalidEnumValueException("UserContext.Instance.UsedDatabase", UserContext.Instance.UsedDatabase);
               }
               break;
            case KindOfDB.PmShared:
               switch(usedDatabase)
               {
                  case UsedDatabase.SqlServer:
                     cs = SqlServerFunctions.BuildConnectionString(kindOfDB);
                     break;
                  case UsedDatabase.SqLite:
                     cs = SQLiteFunctions.BuildConnectionString(dbOpenMode,
                        SpecialDbPath ?? UserContext.Instance.BaseDataPath,
                        "PmShared.sqlite",
                        SpecialDbPassword ?? Cryptor.GetSQLitePassword(),
                        checkForeignKeys,
                        true);
                     break;
                  default:
                     throw new InvalidEnumValueException("UserContext.Instance.UsedDatabase", UserContext.Instance.UsedDatabase);
               }
               break;
            case KindOfDB.PmWelletro:
               switch(usedDatabase)
               {
                  case UsedDatabase.SqlServer:
                     cs = SqlServerFunctions.BuildConnectionString(kindOfDB);
                     break;
                  case UsedDatabase.SqLite:
                     cs = SQLiteFunctions.BuildConnectionString(dbOpenMode,
                        SpecialDbPath ?? UserContext.Instance.BaseDataPath,
                        "PmWelletro.sqlite",
                        SpecialDbPassword ?? Cryptor.GetSQLitePassword(),
                        checkForeignKeys,
                        true);
                     break;
                  default:
                     throw new InvalidEnumValueException("UserContext.Instance.UsedDatabase", UserContext.Instance.UsedDatabase);
               }
               break;
            default:
               throw new InvalidEnumValueException("UserContext.Instance.UsedDatabase", UserContext.Instance.UsedDatabase);
         }
         
         // set cache
         lock(connectionStringLookup)
         {
            // The indexer adds the key or replaces an entry that another thread stored in the
            // meantime.
            connectionStringLookup[key] = cs;
         }
         
         return cs;
      }

      /// <summary>
      /// The connection name is the enum name of the chosen system, e.g. "SqLite", and the string
      /// comes from the cache with the default foreign-key and GUID flags.
      /// </summary>
      public static void SetConnectionString(esConnection esConnection, KindOfDB kindOfDb, DbOpenMode dbOpenMode = DbOpenMode.ReadWrite)
      {
         esConnection.Name = GetDatabaseSystem(kindOfDb).ToString();
         esConnection.ConnectionString = GetConnectionString(kindOfDb, dbOpenMode);
      }

      private static void CurrentMandatorChanged(object sender, EventArgs args)
      {
         // clear cache of connection strings
         ClearConnectionStringCache();
      }
      
      /// <summary>
      /// Cleared wholesale under the same lock the lookups use, so a lookup never sees a
      /// half-cleared dictionary.
      /// </summary>
      private static void ClearConnectionStringCache()
      {
         lock(connectionStringLookup)
         {
            connectionStringLookup.Clear();
         }
      }

      /// <summary>
      /// After the SQLite helpers close their connections, a full collection and a wait for pending
      /// finalizers let unreferenced connection objects finish finalizing before the caller touches
      /// the database files.
      /// </summary>
      public static void CloseAllConnections()
      {
         // close SQLite connections
         SQLiteFunctions.CloseAllConnections();
         GC.Collect();
         GC.WaitForPendingFinalizers();
      }
      
      /// <summary>
      /// Receives the text that describes the failed operation and returns true to run it again.
      /// </summary>
      public delegate bool AskUserToRetryLastOperationMethod(string operation);

      /// <summary>
      /// When null, DoRetry never retries, so every DbException from the retry wrappers is
      /// rethrown.
      /// </summary>
      public static AskUserToRetryLastOperationMethod AskUserToRetryLastOperation { get; set; }

      /// <summary>
      /// Loops until Save succeeds. A DbException gets the entity and its ToText dump attached; a
      /// foreign-key failure is rethrown at once, and other database errors loop only when DoRetry
      /// agrees. An exception thrown inside the DbException handler is not caught by the sibling
      /// catch below, so data is never added twice.
      /// </summary>
      public static void SaveEntityWithRetry(esEntity entity)
      {
         while(true)
         {
            try
            {
               entity.Save();
               break;
            }
            catch(DbException ex)
            {
               ex.AddData("entity", entity);
               string entityDump = entity.ToText();
               ex.AddData("entityDump", entityDump);
               
               // Exact match on the SQLite message, including the CR LF; a message with any other
               // wording falls through to the retry check.
               if(ex.Message == "Abort due to constraint violation\r\nforeign key constraint failed")
               {
                  try
                  {
                     // A failure while building the report is logged, and the original exception
                     // is still rethrown unchanged.
                     var invalidForeignKeys = GetInvalidForeignKeys(entity);
                     ex.AddData("invalidForeignKeys", invalidForeignKeys);
                  }
                  catch(Exception exception)
                  {
                     LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Could not get invalid foreign keys info", exception);
                  }
                  throw;
               }
               
               // The formatted operation text is what the retry callback shows.
               string operation = string.Format(Strings.SavingOfEntity, entity.es);
               if(!DoRetry(ex, operation))
               {
                  throw;
               }
            }
            catch(Exception ex)
            {
               ex.AddData("entity", entity);
               ex.AddData("entityDump", entity.ToText());
               throw;
            }
         }
      }

      /// <summary>
      /// Expects a SQLite connection string on the entity's connection. The database file is copied
      /// to DataSource plus ".temp", e.g. "a.sqlite" becomes "a.sqlite.temp", and an older copy is
      /// overwritten. The report is built from the read-only copy, and the finally deletes the copy
      /// even when the report fails.
      /// </summary>
      private static string GetInvalidForeignKeys(esEntity entity)
      {
         var report = new StringBuilder();
         
         var cs = new SQLiteConnectionStringBuilder(entity.es.Connection.ConnectionString);

         // 1. work on a copy of the database to avoid opening/locking the original db
         string tempDatabase = cs.DataSource + ".temp";
         File.Copy(cs.DataSource, tempDatabase, true);

         try
         {
            cs.DataSource = tempDatabase;
            cs.ReadOnly   = true;
            
            using(var connection = new SQLiteConnection(cs.ToString()))
            {
               // The using block disposes the connection before the finally deletes the copy, so
               // the temporary file is no longer held open.
               connection.Open();

               if(entity.RowState == esDataRowState.Deleted)
               {
                  // For a deleted entity the useful question is who still points at it; true
                  // limits the report to references whose ON DELETE action is not CASCADE.
                  ReportReferencesToThisEntity(entity, connection, true, report);
               }
               else
               {
                  ReportInvalidForeignIds(entity, connection, report);
               }
            }
         }
         finally
         {
            File.Delete(tempDatabase);
         }

         return report.ToString();
      }

      private static void ReportInvalidForeignIds(esEntity entity, SQLiteConnection connection, StringBuilder report)
      {
         string entityTypeName = entity.GetType().Name;
         // Parent classes are resolved only in this assembly, under its namespace plus the table
         // name.
         var databaseAssembly = Assembly.Load("ZalroRix.Shared.DAL.DalUserData");
         
         using(var command = connection.CreateCommand())
         {
            command.CommandText = string.Format("PRAGMA foreign_key_list('{0}')", entityTypeName);
            using(var reader = command.ExecuteReader())
            {
               while(reader.Read())
               {
                  var foreignKeyTableName = (string)reader["table"];
                  var foreignKeyFromColumnName = (string)reader["from"];
                  var foreignKeyToColumnName = (string)reader["to"];
                     
                  var columnValue = entity.GetColumn(foreignKeyToColumnName);
                  if(columnValue is null)
                  {
                     continue;
                  }
                     
                  var type = databaseAssembly.GetType("ZalroRix.Shared.DAL.DalUserData." + foreignKeyTableName);
                  // The Guid key overload is tried first, then the Int32 one.
                  var loadMethod = type.GetMethod("Load", new Type[] {typeof(Guid), typeof(DbOpenMode)});
                  if(loadMethod == null)
                  {
                     loadMethod = type.GetMethod("Load", new Type[] { typeof(Int32), typeof(DbOpenMode) });
                  }
                  if(loadMethod == null)
                  {
                     continue;
                  }
                  // The Load method is static, hence the null target; no connection is passed, so
                  // the lookup does not use the temporary copy.
                  var loadedEntity = (esEntity)loadMethod.Invoke(null, new object[] { columnValue, DbOpenMode.ReadWrite});

                  if(loadedEntity == null)
                  {
                     string info = string.Format("Column '{0}.{1}': The foreign key with value {2} doesn't exist in parent column '{3}.{4}'",
                        entityTypeName,
                        foreignKeyToColumnName,
                        columnValue.ToSymbolString(),
                        foreignKeyTableName,
                        foreignKeyFromColumnName);
                     report.AppendLine(info);
                  }
               }
            }
         }
      }
      
      private static void ReportReferencesToThisEntity(esEntity entity, SQLiteConnection connection, bool nonCascadingDeleteOnly, StringBuilder report)
      {
         string entityTypeName = entity.GetType().Name;
         
         using(var tableCommand = connection.CreateCommand())
         {
            tableCommand.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name <> 'sqlite_sequence'";
            using(var tableReader = tableCommand.ExecuteReader())
            {
               while(tableReader.Read())
               {
                  string currentTableName = (string)tableReader[0];
                  // Self-references are skipped, so a table pointing at itself is not reported.
                  if(currentTableName == entityTypeName)
                     continue;

                  using(var foreignKeyCommand = connection.CreateCommand())
                  {
                     foreignKeyCommand.CommandText = string.Format("PRAGMA foreign_key_list('{0}')", currentTableName);
                     using(var reader = foreignKeyCommand.ExecuteReader())
                     {
                        while(reader.Read())
                        {
                           var foreignKeyTableName = (string)reader["table"];
                           var foreignKeyFromColumnName = (string) reader["from"];
                           var foreignKeyToColumnName = (string)reader["to"];
                           var foreignKeyDeleteAction = (string)reader["on_delete"];
                           
                           if(foreignKeyTableName != entityTypeName)
                              continue;

                           // With nonCascadingDeleteOnly, cascading keys are ignored, because
                           // deleting the parent would remove those rows anyway.
                           if(nonCascadingDeleteOnly && foreignKeyDeleteAction == "CASCADE")
                              continue;

                           var propertInfo = entity.GetType().GetProperty(foreignKeyFromColumnName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                           if(propertInfo != null)
                           {
                              var propertyValue = propertInfo.GetValue(entity, null);
                              if(propertyValue != null)
                              {
                                 // The returned text is spliced directly into the WHERE clause as
                                 // the comparison value.
                                 string sql = connection.GetSQLOfValue(propertyValue);

                                 var referringCommand = connection.CreateCommand();
                                 referringCommand.CommandText = string.Format("SELECT * FROM \"{0}\" WHERE \"{1}\" = {2}", currentTableName, foreignKeyToColumnName, sql);

                                 using(var referringReader = referringCommand.ExecuteReader())
                                 {
                                    while(referringReader.Read())
                                    {
                                       // Column 0 of the referring row is reported as its id.
                                       var primaryKeyOfReferringTable = referringReader[0];
                                       // The rows come from the file copy, not from pending
                                       // in-memory changes, which is why the message cannot tell
                                       // whether the row is already marked Deleted.
                                       string info = string.Format("Column '{0}.{1}': The row with id {2} references the column '{3}.{4}' of the entity to delete (value {5}). Could not detect whether this row has the RowState 'Deleted'.",
                                          currentTableName,
                                          foreignKeyToColumnName,
                                          primaryKeyOfReferringTable.ToSymbolString(),
                                          foreignKeyTableName,
                                          foreignKeyFromColumnName,
                                          propertyValue.ToSymbolString());
                                       report.AppendLine(info);
                                    }
                                 }
                              }
                           }
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Builds a multi-line dump: the entity's text and type, the connection string with its
      /// password masked, then one "Name: value" line per non-special column, clipped to 100
      /// characters. A RowError line is added only when IsVisible approves it.
      /// </summary>
      public static string ToText(this esEntity entity)
      {
         StringBuilder sb = new StringBuilder();

         sb.AppendLine(entity + " [" + entity.GetType() + "]");
         sb.AppendLine("ConnectionString: " + GetSecureConnectionString(entity.es.Connection));

         foreach(esColumnMetadata colmeta in entity.es.Meta.Columns)
         {
            if(entity.es.Meta.Columns.IsSpecialColumn(colmeta))
            {
               continue;
            }

            string value = GetProperty(entity, colmeta.Name).ToSymbolString().Clip(100);
            sb.AppendLine($"{colmeta.Name}: {value}");
         }

         if(entity.es.RowError.IsVisible())
         {
            sb.AppendLine("RowError: " + entity.es.RowError);
         }

         return sb.ToString();
      }

      /// <summary>
      /// Same loop as SaveEntityWithRetry, with two extra diagnostics. Foreign-key failures get a
      /// per-entity report, and unique-constraint failures get a list of duplicate keys; both are
      /// logged at debug level and rethrown without asking to retry. Every other DbException is
      /// logged and retried only when DoRetry agrees.
      /// </summary>
      public static void SaveCollectionWithRetry(esEntityCollectionBase collection)
      {
         while(true)
         {
            try
            {
               collection.Save();
               break;
            }
            catch(DbException ex)
            {
               ex.AddData("collection", collection);
               string collectionDump = GetCollectionDump(collection);
               ex.AddData("collectionDump", collectionDump);

               if(ex.Message == "Abort due to constraint violation\r\nforeign key constraint failed")
               {
                  try
                  {
                     var sb = new StringBuilder();
                     // GetInvalidForeignKeys copies the database file once per entity, so this
                     // loop costs one full file copy for each entity in the collection.
                     foreach(esEntity entity in collection)
                     {
                        var invalidForeignKeys = GetInvalidForeignKeys(entity);

                        if(invalidForeignKeys.IsVisible())
                        {
                           // The header uses column 0 as the primary key when the metadata allows
                           // it; a failure while reading that key is swallowed, and the entity's
                           // plain text is used instead.
                           if(entity != null && entity.es != null && entity.es.Meta != null && entity.es.Meta.Columns != null && entity.es.Meta.Columns.Count > 0 && entity.es.Meta.Columns[0] != null && String.IsNullOrEmpty(entity.es.Meta.Columns[0].Name) == false)
                           {
                              object primaryKey = null;
                              try
                              {
                                 primaryKey = entity.GetProperty(entity.es.Meta.Columns[0].Name);
                              }
                              catch
                              {
                              }
                              if(primaryKey != null)
                              {
                                 sb.AppendLine(string.Format("{0} with key {1}:", entity, primaryKey.ToSymbolString()));
                              }
                              else
                              {
                                 sb.AppendLine(string.Format("{0}", entity));
                              }
                           }
                           else if(entity != null)
                           {
                              sb.AppendLine(string.Format("{0}", entity));
                           }

                           sb.AppendLine(invalidForeignKeys);
                        }
                     }

                     var info = sb.ToString();
                     ex.AddData("invalidForeignKeys", info);
                  }
                  catch(Exception exception)
                  {
                     LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Could not get invalid foreign keys info", exception);
                  }
                  LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, ex);
                  throw;
               }

               // Captures the column name from SQLite's uniqueness message; e.g. "Abort due to
               // constraint violation\r\ncolumn Name is not unique" yields "Name" in group 1.
               var regex = new Regex("Abort due to constraint violation\\r\\ncolumn (\\w*) is not unique");
               var m = regex.Match(ex.Message);
               if(m.Success)
               {
                  // find double keys
                  try
                  {
                     var columnName = m.Groups[1].Value;
                     var type = collection.es.Meta.Columns[columnName].Type;
                     var keys = new ArrayList();
                     // A fresh instance of the same collection type needs a parameterless
                     // constructor; it gets the failing collection's connection name and string so
                     // LoadAll reads the same database.
                     var newCollection = (esEntityCollectionBase)Activator.CreateInstance(collection.GetType());
                     newCollection.es.Connection.Name = collection.es.Connection.Name;
                     newCollection.es.Connection.ConnectionString = collection.es.Connection.ConnectionString;
                     newCollection.LoadAll();
                     // Collects the column value of every row already stored in the table.
                     foreach(esEntity existingEntity in newCollection)
                     {
                        var key = existingEntity.GetProperty(columnName);
                        keys.Add(key);
                     }

                     var sb = new StringBuilder();
                     // An entity is reported when its key is already stored or appeared earlier in
                     // the collection. Stored keys {A} and entities with keys A, B, B report the
                     // first and third entities. ArrayList.Contains compares with Equals, so boxed
                     // values match by value.
                     foreach(esEntity entity in collection)
                     {
                        var key = entity.GetProperty(columnName);
                        if(keys.Contains(key))
                        {
                           // Column 0 is again taken as the primary key for the report line.
                           sb.AppendLine(string.Format("{0} with key {1}: Double '{2}' with value {3}", entity, entity.GetProperty(entity.es.Meta.Columns[0].Name).ToSymbolString(), columnName, key.ToSymbolString()));
                        }
                        else
                        {
                           keys.Add(key);
                        }
                     }

                     var info = sb.ToString();
                     ex.AddData("doubleKeys", info);
                  }
                  catch(Exception exception)
                  {
                     LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Could not get double keys info", exception);
                  }
                  LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, ex);
                  throw;
               }

               LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.File, ex);
               string operation = string.Format(Strings.SavingOfCollection, collection.es);
               if(!DoRetry(ex, operation))
               {
                  throw;
               }
            }
            catch(Exception ex)
            {
               ex.AddData("collection", collection);

               string collectionDump = GetCollectionDump(collection);
               ex.AddData("collectionDump", collectionDump);
               throw;
            }
         }
      }

      /// <summary>
      /// Because the builder is still empty when its own text is appended, the result is a blank
      /// line followed by the masked connection string, with no entity data.
      /// </summary>
      public static string GetCollectionDump(esEntityCollectionBase collection)
      {
         StringBuilder sb = new StringBuilder();
         sb.AppendLine(sb.ToString());
         sb.AppendLine("ConnectionString: " + GetSecureConnectionString(collection.es.Connection));

         return sb.ToString();
      }

      /// <summary>
      /// Finds a public instance property by name, ignoring case, so metadata column names resolve
      /// even when their casing differs from the property. Two properties differing only in case
      /// make the lookup throw AmbiguousMatchException.
      /// </summary>
      public static object GetProperty(this esEntity entity, string propertyName)
      {
         Assertions.CheckObject("entity", entity);
         
         var propertyInfo = entity.GetType().GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
         Assertions.CheckObject("property", propertyInfo);

         return propertyInfo.GetValue(entity, null);
      }

      /// <summary>
      /// Copies every metadata column from entity to destination through reflection; the Assertions
      /// check that destination has the entity's type. With newGuid, column 0 must be a Guid and
      /// receives a new value, so the copy can be saved as a separate row.
      /// </summary>
      public static void CopyValues(this esEntity entity, esEntity destination, bool newGuid = false)
      {
         Assertions.CheckObject("entity", entity);
         Assertions.CheckType("destination", destination, entity.GetType());

         foreach(esColumnMetadata metaData in entity.es.Meta.Columns) 
         {
            destination.SetProperty(metaData.Name, entity.GetProperty(metaData.Name));
         }

         if(newGuid)
         {
            // note: this implementation fits all entities but handling column 0 as primary key
            var primaryKeyColumn = destination.es.Meta.Columns[0];
            Assertions.Assert(primaryKeyColumn.Type.Equals(typeof(Guid)), "Column 0 of destination is not a Guid.");
            destination.SetProperty(primaryKeyColumn.Name, Guid.NewGuid());
         }
      }

      /// <summary>
      /// Returns true only when a callback is set, the process is not shutting down, the error is
      /// retryable, and the user agrees. Retryable means SQLite Busy, Locked or Protocol, or a
      /// SqlException with number -2. A false return makes every caller rethrow.
      /// </summary>
      private static bool DoRetry(DbException dbException, string operation)
      {
         bool retry = false;

         if(AskUserToRetryLastOperation != null && 
            !Environment.HasShutdownStarted)
         {
            // retry in case of a locked or busy database
            if(dbException is SQLiteException)
            {
               // SQLite
               var resultCode = ((SQLiteException)dbException).ResultCode;
               if(resultCode == SQLiteErrorCode.Busy ||
                  resultCode == SQLiteErrorCode.Locked ||
                  resultCode == SQLiteErrorCode.Protocol)
               {
                  retry = true;
               }
            }
            else if(dbException is SqlException && ((SqlException)dbException).Number == SqlErrorNumberTimeout)
            {
               // SQL Server 
               retry = true;
            }
         }

         bool response = false;
         if(retry)
         {
            response = AskUserToRetryLastOperation(operation);

            if(!response)
            {
               LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "User aborted retry of operation: " + operation, dbException);
            }
         }

         return response;
      }

      /// <summary>
      /// The bool returned by the load delegate is passed back unchanged by the retry wrappers.
      /// </summary>
      public delegate bool LoadMethod();
      public delegate bool LoadMethodWithSqlAccessType(esSqlAccessType sqlAccessType);

      /// <summary>
      /// The inner try handles a malformed disk image by reindexing and loading once more; a second
      /// failure goes to the outer handlers, where DoRetry may restart the whole loop. After a
      /// successful load, each entity gets the collection's connection string, so later work on a
      /// single entity uses the same database.
      /// </summary>
      public static bool LoadAllWithRetry(esEntityCollectionBase collection, LoadMethod loadMethod)
      {
         bool result;
         while(true)
         {
            try
            {
               try
               {
                  result = loadMethod();
               }
               catch(DbException dbEx)
               {
                  // An empty connection string, including any null link in the chain, skips the
                  // reindex and rethrows the original error.
                  if(DataDiscImageIsMalformedException(dbEx) && !string.IsNullOrWhiteSpace(GetConnectionString(collection)))
                  {
                     result = ReloadAfterReindex(GetConnectionString(collection), loadMethod);
                  }
                  else
                  {
                     throw;
                  }
               }

               foreach(esEntity entity in collection)
               {
                  entity.es.Connection.ConnectionString = collection.es.Connection.ConnectionString;
               }
               break;
            }
            catch(DbException ex)
            {
               ex.AddData("collection", collection);
               ex.AddData("collectionDump", GetCollectionDump(collection));

               string operation = string.Format(Strings.LoadOfCollection, collection.es);
               if(!DoRetry(ex, operation))
               {
                  throw;
               }
            }
            catch(Exception ex)
            {
               ex.AddData("collection", collection);
               ex.AddData("collectionDump", GetCollectionDump(collection));
               throw;
            }
         }

         return result;
      }

      /// <summary>
      /// Same flow as the other overload, but the access type is passed to the delegate and
      /// recorded in the exception data. The loaded entities' connection strings are not touched
      /// here.
      /// </summary>
      public static bool LoadAllWithRetry(esEntityCollectionBase collection, esSqlAccessType sqlAccessType, LoadMethodWithSqlAccessType loadMethodWithSqlSqlAccessType)
      {
         bool result;
         while(true)
         {
            try
            {
               try
               {
                  result = loadMethodWithSqlSqlAccessType(sqlAccessType);
               }
               catch(DbException dbEx)
               {
                  if(DataDiscImageIsMalformedException(dbEx) && !string.IsNullOrWhiteSpace(GetConnectionString(collection)))
                  {
                     result = ReloadAfterReindex(GetConnectionString(collection), loadMethodWithSqlSqlAccessType, sqlAccessType);
                  }
                  else
                  {
                     throw;
                  }
               }
               break;
            }
            catch(DbException ex)
            {
               ex.AddData("collection", collection);
               ex.AddData("collectionDump", GetCollectionDump(collection));
               ex.AddData("sqlAccessType", sqlAccessType);

               string operation = string.Format(Strings.LoadOfCollectionWithSqlAccessType, collection.es, sqlAccessType);
               if(!DoRetry(ex, operation))
               {
                  throw;
               }
            }
            catch(Exception ex)
            {
               ex.AddData("collection", collection);
               ex.AddData("collectionDump", GetCollectionDump(collection));
               ex.AddData("sqlAccessType", sqlAccessType);
               throw;
            }
         }

         return result;
      }

      /// <summary>
      /// Query variant of the reindex-and-retry loop. On a DbException the query details are
      /// attached, and the retry prompt shows the SQL with the parameter values filled in.
      /// </summary>
      public static bool LoadWithRetry(esDynamicQuery query, LoadMethod loadMethod)
      {
         bool result = false;
         while(true)
         {
            try
            {
               try
               {
                  result = loadMethod();
               }
               catch(DbException dbEx)
               {
                  if(DataDiscImageIsMalformedException(dbEx) && !string.IsNullOrWhiteSpace(GetConnectionString(query)))
                  {
                     result = ReloadAfterReindex(GetConnectionString(query), loadMethod);
                  }
                  else
                  {
                     throw;
                  }
               }
               break;
            }
            catch(DbException ex)
            {
               AddQueryInfoToException(query, ex);

               string modifiedSql = GetExpandedSql(query);
               string operation = string.Format(Strings.ExecutionOfQuery, modifiedSql);

               if(!DoRetry(ex, operation))
               {
                  throw;
               }
            }
            catch(Exception ex)
            {
               AddQueryInfoToException(query, ex);
               throw;
            }
         }

         return result;
      }

      /// <summary>
      /// Three lines: the query's own text, the expanded SQL and the masked connection string.
      /// </summary>
      public static string GetQueryInfo(esDynamicQuery query)
      {
         var info = new StringBuilder();
         info.AppendLine("Query: " + query);
         info.AppendLine("ExpandedQuery: " + GetExpandedSql(query));
         info.AppendLine("ConnectionString: " + query.es2.Connection.GetSecureConnectionString());
         return info.ToString();
      }

      /// <summary>
      /// Any failure while gathering the info is logged and swallowed, so the caller still rethrows
      /// its original exception.
      /// </summary>
      public static void AddQueryInfoToException(esDynamicQuery query, Exception exception)
      {
         try
         {
            string queryInfo = GetQueryInfo(query);
            exception.AddData("query", query);
            exception.AddData("queryInfo", queryInfo);
         }
         catch(Exception ex)
         {
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, "Could not get query info", ex);
         }
      }

      /// <summary>
      /// Masks the password value. The first pattern needs a trailing semicolon; the fallback
      /// handles a password at the end of the string. "Data Source=a;Password=pw;Foreign Keys=True"
      /// becomes "Data Source=a;password=***;Foreign Keys=True", and "Data Source=a;Password=pw"
      /// becomes "Data Source=a;password=***". The key is written in lower case. A null connection
      /// yields an empty string.
      /// </summary>
      public static string GetSecureConnectionString(this esConnection connection)
      {
         if(connection is null)
         {
            return string.Empty;
         }

         Regex regex;
         string result;

         regex = new Regex("password=([^;])*;", RegexOptions.IgnoreCase);

         if(regex.IsMatch(connection.ConnectionString))
         {
            result = regex.Replace(connection.ConnectionString, "password=***;");
         }
         else
         {
            regex = new Regex("password=([^;])*", RegexOptions.IgnoreCase);
            result = regex.Replace(connection.ConnectionString, "password=***");
         }

         return result;
      }

      public static string GetExpandedSql(esDynamicQuery query)
      {
         var modifiedSql = ((IDynamicQuerySerializableInternal)query).LastQuery;

         // Without a recorded query or WHERE items, the last SQL is returned as it is, possibly
         // null.
         if(((IDynamicQuerySerializableInternal)query).InternalWhereItems is not null && modifiedSql is not null)
         {
            foreach(esComparison item in ((IDynamicQuerySerializableInternal)query).InternalWhereItems)
            {
               var data = (esComparison.esComparisonData)item;
               if(!String.IsNullOrEmpty(data.Column.Name))
               {
                  var regex = new Regex(" @(?i)" + data.Column.Name + "(?-i)\\p{N}");
                  string value = GetSQLString(data.Value);
                  modifiedSql = regex.Replace(modifiedSql, " " + value);
               }
            }
         }

         return modifiedSql;
      }
      
      /// <summary>
      /// Must run before GetDatabaseSystem is used, because it stores the system that the three
      /// known kinds map to. The provider factory is set only if none is registered yet. The
      /// configured default connection name is parsed into UsedDatabase, e.g. "SqLite".
      /// </summary>
      public static void InitDal()
      {
         // register dynamic SQLite functions
         SQLiteExtensions.Activate();

         if(esProviderFactory.Factory == null)
         {
            esProviderFactory.Factory = new esDataProviderFactory();
         }

         // set the used database system
         string dbs = esConfigSettings.ConnectionInfo.Default;
         UserContext.Instance.UsedDatabase = (UsedDatabase)Enumerations.Parse(typeof(UsedDatabase), dbs, "esConfigSettings.ConnectionInfo.Default");
      }

      /// <summary>
      /// Connections are closed first; the connection string uses ReadWriteShared mode and goes
      /// through the cache like any other.
      /// </summary>
      public static void PackDatabase(KindOfDB kindOfDb)
      {
         CloseAllConnections();
         SQLiteFunctions.PackDatabase(GetConnectionString(kindOfDb, DbOpenMode.ReadWriteShared));
      }

      /// <summary>
      /// Same order as PackDatabase; the worker is handed to the SQLite check.
      /// </summary>
      public static void CheckDatabase(KindOfDB kindOfDb, ICancelableWorker worker)
      {
         CloseAllConnections();
         SQLiteFunctions.CheckDatabase(GetConnectionString(kindOfDb, DbOpenMode.ReadWriteShared), worker);
      }

      public static object GetGeneratedRowId(DbConnection dbConnection)
      {
         if(dbConnection is SQLiteConnection sqLiteConnection)
         {
            return sqLiteConnection.LastInsertRowId;
         }
         else if(dbConnection is SqlConnection)
         {
            var command = dbConnection.CreateCommand();
            command.Transaction = ActiveTransaction;
            command.CommandText = "SELECT @@IDENTITY";
            return command.ExecuteScalar();
         }
         else
         {
            throw new NotImplementedException();
         }
      }

      /// <summary>
      /// Literal text for GetExpandedSql: null becomes NULL; strings, Guids and DateTimes are
      /// quoted around their ToString text, so dates follow the current culture; other values use
      /// ToString unquoted.
      /// </summary>
      private static string GetSQLString(object value)
      {
         if(value == null)
         {
            return "NULL";
         }

         if(value is string || value is Guid || value is DateTime)
         {
            return $"'{value}'";
         }

         return value.ToString();
      }

      /// <summary>
      /// GetDatabaseSystem decides the dialect, so an unknown kind throws there before this switch.
      /// </summary>
      public static string GetLeftFunctionName(KindOfDB kindOfDb)
      {
         switch(GetDatabaseSystem(kindOfDb))
         {
            case UsedDatabase.SqlServer:
            case UsedDatabase.VistaDB:
               return "LEFT";

            case UsedDatabase.SqLite:
               return "LEFTSTR";

            default:
               throw new InvalidEnumValueException("kindOfDB", kindOfDb);
         }
      }

      public static string GetRightFunctionName(KindOfDB kindOfDb)
      {
         switch(GetDatabaseSystem(kindOfDb))
         {
            case UsedDatabase.SqlServer:
            case UsedDatabase.VistaDB:
               return "RIGHT";

            case UsedDatabase.SqLite:
               return "RIGHTSTR";

            default:
               throw new InvalidEnumValueException("kindOfDB", kindOfDb);
         }
      }

      /// <summary>
      /// Left-pads field to length characters with fillChar. With length 5, fill '0' and field
      /// value '42', the prefix '00000' plus '42' gives '0000042', whose last five characters are
      /// '00042'. SQL Server and VistaDB use RIGHT with +; SQLite uses SUBSTR with a negative start
      /// and ||.
      /// </summary>
      public static string GetRightFunctionString(KindOfDB kindOfDb, string field, string alias, char fillChar, int length)
      {
         switch(GetDatabaseSystem(kindOfDb))
         {
            case UsedDatabase.SqlServer:
            case UsedDatabase.VistaDB:
               return string.Format("<RIGHT('{0}' + {1}, {2}) AS {3}>", "".PadRight(length, fillChar), field, length, alias);

            case UsedDatabase.SqLite:
               return string.Format("<SUBSTR('{0}' || {1}, -{2}, {2}) AS {3}>", "".PadRight(length, fillChar), field, length, alias);

            default:
               throw new InvalidEnumValueException("kindOfDB", kindOfDb);
         }
      }

      /// <summary>
      /// Case-insensitive substring test on the message, lowering it first; a null exception or
      /// empty message yields false.
      /// </summary>
      private static bool DataDiscImageIsMalformedException(DbException dbEx)
      {
         return dbEx is not null &&
                !String.IsNullOrEmpty(dbEx.Message) &&
                dbEx.Message.ToLower().Contains("database disk image is malformed");
      }
      
      /// <summary>
      /// Returns an empty string when the query, its es2 part, the connection or the connection
      /// string is missing.
      /// </summary>
      private static string GetConnectionString(esDynamicQuery query)
      {
         if(query is not null && query.es2 is not null && query.es2.Connection is not null && !string.IsNullOrEmpty(query.es2.Connection.ConnectionString))
         {
            return query.es2.Connection.ConnectionString;
         }

         return string.Empty;
      }

      /// <summary>
      /// Returns an empty string when the collection, its es part, the connection or the connection
      /// string is missing.
      /// </summary>
      private static string GetConnectionString(esEntityCollectionBase collection)
      {
         if(collection is not null && collection.es is not null && collection.es.Connection is not null && !string.IsNullOrEmpty(collection.es.Connection.ConnectionString))
         {
            return collection.es.Connection.ConnectionString;
         }

         return string.Empty;
      }

      /// <summary>
      /// Opens its own SQLite connection from the string it is given; REINDEX without arguments
      /// rebuilds all indexes.
      /// </summary>
      private static void Reindex(string connectionString)
      {
         using(var con = new SQLiteConnection(connectionString))
         {
            con.Open();

            using(var cmd = con.CreateCommand())
            {
               cmd.CommandText = "REINDEX";
               cmd.ExecuteNonQuery();
            }

            con.Close();
         }
      }
      
      /// <summary>
      /// Returns false without reindexing when the connection string is blank or the delegate is
      /// null; otherwise reindexes and loads once, and an exception from that load propagates.
      /// </summary>
      private static bool ReloadAfterReindex(string connectionString, LoadMethodWithSqlAccessType loadMethodWithSqlSqlAccessType, esSqlAccessType sqlAccessType)
      {
         if(!string.IsNullOrWhiteSpace(connectionString) && !(loadMethodWithSqlSqlAccessType is null))
         {
            Reindex(connectionString);

            return loadMethodWithSqlSqlAccessType(sqlAccessType);
         }

         return false;
      }
      
      /// <summary>
      /// Same guard and single reload as the other overload, for delegates without an access type.
      /// </summary>
      private static bool ReloadAfterReindex(string connectionString, LoadMethod loadMethod)
      {
         if(!string.IsNullOrWhiteSpace(connectionString) && !(loadMethod is null))
         {
            Reindex(connectionString);

            return loadMethod();
         }

         return false;
      }
   }
}
