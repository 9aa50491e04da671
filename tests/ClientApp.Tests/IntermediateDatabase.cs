using System;
using System.Data.SQLite;
using System.IO;

namespace ClientApp.Tests
{
    /// <summary>
    /// A temporary intermediate database with the tables PaymentStudio (ZalmeRo) creates, and
    /// the rows it writes when it hands the club data over: one client app row with its contact and
    /// address, and the mandators. Points Settings.EnvironMentVariables at it.
    /// </summary>
    public sealed class IntermediateDatabase : IDisposable
    {
        private const string Schema = @"
CREATE TABLE fg_seltedor_clientapp_status (id integer PRIMARY KEY AUTOINCREMENT, status varchar(45) NOT NULL, sort_order integer NOT NULL);
CREATE TABLE fg_seltedor_clientapp (id integer PRIMARY KEY AUTOINCREMENT, license_id varchar(255) NOT NULL, installation_id varchar(255),
  cm_client_id varchar(255), contact_id integer, address_id integer, workflow_status_id integer, lanrelor_status_id integer,
  contactmigration_status_id integer, financemigration_status_id integer, is_deleted integer NOT NULL DEFAULT 0,
  last_accessed_at datetime, lastupdated datetime, refresh_token varchar(255), user_language varchar(10),
  clientapp_reset_at datetime, contactmigration_reset_at datetime, financemigration_reset_at datetime,
  contactmigra_startedat datetime, contactmigra_cancelledat datetime, contactmigra_completedat datetime,
  financemigra_startedat datetime, financemigra_cancelledat datetime, financemigra_completedat datetime);
CREATE TABLE fg_seltedor_mandator (id integer PRIMARY KEY AUTOINCREMENT, clientapp_id integer, cm_club_id varchar(50) NOT NULL,
  cm_mandate_id varchar(50), title varchar(255) NOT NULL, contact_id integer, address_id integer, number_contacts varchar(50),
  founding_year varchar(20), website varchar(50), correspondance_language varchar(255), systemlanguage varchar(10), occupation integer,
  workflow_status_id integer, lanrelor_status_id integer, contactmigration_status_id integer, financemigration_status_id integer,
  desired_date varchar(20), desired_time varchar(20));
CREATE TABLE fg_seltedor_club (id integer PRIMARY KEY AUTOINCREMENT, clientapp_id integer, club_title varchar(255), club_identifier varchar(100),
  number_contacts varchar(50), vouchercode varchar(50), systemlanguage varchar(10), correspondance_language varchar(255),
  founding_year varchar(20), website varchar(50), occupation integer, address_id integer, contact_id integer,
  workflow_status_id integer, lanrelor_status_id integer, booked_package integer, booked_modules varchar(255));
CREATE TABLE fg_seltedor_club_address (id integer PRIMARY KEY AUTOINCREMENT, corr_co varchar(50), corr_street varchar(50), corr_postbox varchar(20),
  corr_postalcode varchar(20), corr_city varchar(30), corr_country integer, corr_region integer, inv_co varchar(255), inv_street varchar(50),
  inv_postbox varchar(30), inv_postalcode varchar(30), inv_city varchar(30), inv_country integer, inv_region integer, inv_issameas_corr integer);
CREATE TABLE fg_seltedor_club_contact (id integer PRIMARY KEY AUTOINCREMENT, firstname varchar(50), lastname varchar(50), email varchar(50),
  gender varchar(10), salutation varchar(255), mobile_number varchar(20), fax_number varchar(50), details longtext, password varchar(255));
CREATE TABLE fg_seltedor_club_mandator_link (id INTEGER PRIMARY KEY AUTOINCREMENT, club_id int, fg_club_id int, mandator_id int, status varchar(45));
CREATE TABLE fg_seltedor_migration (id INTEGER PRIMARY KEY AUTOINCREMENT, mandator_id INTEGER, migration_type VARCHAR(20), migration_status VARCHAR(20),
  migration_uploadedat DATETIME, migration_filesize INTEGER, cddf_status VARCHAR(20), cddf_link TEXT, cddf_customer_filledon DATETIME, cddf_admin_filledon DATETIME);
CREATE TABLE fg_seltedor_country (id integer PRIMARY KEY AUTOINCREMENT, country varchar(45), country_de varchar(45), country_en varchar(45),
  country_fr varchar(45), country_code varchar(6), main_country_id integer, sort_order integer);
CREATE TABLE fg_seltedor_occupation (id integer PRIMARY KEY AUTOINCREMENT, activity varchar(45), main_activity_id integer, sort_order integer);
CREATE TABLE fg_seltedor_meta (param TEXT, value TEXT);";

        public IntermediateDatabase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "clientapp-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            FilePath = Path.Combine(Folder, "fgcrlx_migration.db3");
            Settings.EnvironMentVariables.APPPath = Folder;
            Settings.EnvironMentVariables.APPConnectionString = FilePath;
            Execute(Schema);
        }

        public string Folder { get; private set; }

        public string FilePath { get; private set; }

        /// <summary>
        /// The hand-over as ZalmeRo writes it: contact and address of the client, the client app row
        /// (workflow status 1, contact me) and two mandators.
        /// </summary>
        public void WriteHandOver()
        {
            Execute(@"
INSERT INTO fg_seltedor_club_contact (firstname, lastname, email, gender, salutation, mobile_number) VALUES ('Anna', 'Muster', 'anna@club.example', 'f', 'Frau', '079 000 00 00');
INSERT INTO fg_seltedor_club_address (corr_street, corr_postalcode, corr_city, corr_country, corr_region) VALUES ('Dorfstrasse 1', '3000', 'Bern', 1, 2);
INSERT INTO fg_seltedor_clientapp (license_id, contact_id, address_id, workflow_status_id, is_deleted) VALUES ('LIC-4711', 1, 1, 1, 0);
INSERT INTO fg_seltedor_mandator (clientapp_id, cm_club_id, title, number_contacts) VALUES (1, 'M-1', 'FC Bern', '120');
INSERT INTO fg_seltedor_mandator (clientapp_id, cm_club_id, title, number_contacts) VALUES (1, 'M-2', 'TV Bern', '80');");
        }

        public void Execute(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + FilePath))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        public object Scalar(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + FilePath))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
