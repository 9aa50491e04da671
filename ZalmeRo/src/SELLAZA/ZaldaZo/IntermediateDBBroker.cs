/*
 * Owns the local SQLite migration database file under the user data path and hands its connection
 * string to the status and customer-data brokers, which callers reach through the properties. The
 * constructor makes sure the file exists and holds its tables before either broker is built.
 * Whenever the file is missing or empty, it is rebuilt from the embedded contacts script and the
 * stored-base-data flag is reset, so the base data is written again.
 */
using System.IO;
using ZalroRix.Shared.Core;
using SELLAZA.ZaldaZo.DB;

using System.Data.SQLite;

namespace SELLAZA.ZaldaZo
{
    /// <summary>
    /// Class to handle database operations
    /// </summary>
    public class IntermediateDBBroker 
    {
        //Connection string for local Sqlite database
        private string connectionString = string.Empty;

        //Full file path for FG local Sqlite database
        private string dbFile = string.Empty;
        
        private DbStatusBroker dbStatusBroker;
        private DbCustomerDataBroker dbCustomerDataBroker;

        public DbCustomerDataBroker DbCustomerDataBroker
        {
            get { return dbCustomerDataBroker; }
            set { dbCustomerDataBroker = value; }
        }

        public DbStatusBroker DbStatusBroker
        {
            get { return dbStatusBroker; }
            set { dbStatusBroker = value; }
        }

        public string DbFilePath
        {
            get
            {
                return dbFile;
            }
        }

       
        public IntermediateDBBroker()
        {
            // The path is a plain concatenation, so UserDataPath must already end with a directory
            // separator.
            dbFile = UserContext.Instance.UserDataPath + "fgcrlx_migration.db3";
            connectionString = "Data Source=" + dbFile;

            // Runs before the brokers are built, so they never get a database without tables.
            CreateIfNotExist();

            dbStatusBroker = new DbStatusBroker(connectionString);
            dbCustomerDataBroker = new DbCustomerDataBroker(connectionString);
        }

        /// <summary>
        /// Check if the sqlite db file exist, if not it will create the db and create
        /// the base tables from script
        /// </summary>
        public void CreateIfNotExist()
        {
            if (!File.Exists(dbFile))
            {
                Utilities.Instance.IsBaseDataStored = false;
                CreateDB();
            }
            else
            {
                var info = new FileInfo(dbFile);
                // A zero-length file has no tables; it is deleted and recreated the same way as a
                // missing one.
                if (info.Length == 0)
                {
                    File.Delete(dbFile);
                    Utilities.Instance.IsBaseDataStored = false;
                    CreateDB();
                }
            }
        }

        public void CreateDB()
        {
            string dbScript = ResourcesFG.LanrelorDbSqliteScript;

            using (SQLiteConnection con = new SQLiteConnection(this.connectionString))
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    con.Open();
                    // The whole resource script goes out as one command, and the SQLite provider
                    // runs its statements in order.
                    cmd.CommandText = dbScript;
                    cmd.ExecuteNonQuery();
                    con.Close();
                }
            }
        }

        public bool WriteLanrelorBaseData(LanrelorData data)
        {
            // Recreates the file first in case it was removed or emptied after construction.
            this.CreateIfNotExist();

            this.dbCustomerDataBroker.WriteCustomerData(data);
            
            // The result reports only the mandator write; the outcome of the customer write is not
            // part of it.
            return this.dbCustomerDataBroker.WriteMandatorsData(data);
        }

        public bool CheckMandators()
        {
            this.dbCustomerDataBroker.CheckMandators();
            return true;
        }
    }
}
