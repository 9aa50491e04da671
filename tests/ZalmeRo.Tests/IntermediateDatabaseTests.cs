using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using DataAccess.SQLite;
using DataAccess.SQLite.Common;
using Infrastructure.Cache;
using SELLAZA.ZaldaZo;
using SELLAZA.ZaldaZo.DB;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;

namespace ZalmeRo.Tests
{
    /// <summary>
    /// ZalmeRo creates the intermediate database fgcrlx_migration.db3 in the user data folder (beside
    /// the user data databases of the test), writes the base data and the status, and ClientApp's
    /// data access (DataAccess) reads the same file.
    /// </summary>
    public class IntermediateDatabaseTests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();
        private readonly IntermediateDBBroker broker;

        public IntermediateDatabaseTests()
        {
            UserContext.Instance.UserDataPath = databases.Folder + Path.DirectorySeparatorChar;
            broker = new IntermediateDBBroker();
        }

        private static Mandator SaveMandator(string name, int number)
        {
            var mandator = new Mandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
            mandator.AddNew();
            mandator.Name = name;
            mandator.Number = number;
            mandator.DBType = 0;
            mandator.Id = Guid.NewGuid();
            mandator.Save();
            return mandator;
        }

        private static LanrelorData BaseData(string licenseId, string city)
        {
            return new LanrelorData
            {
                LicenseId = licenseId,
                CustomerFirstName = "Anna",
                CustomerLastName = "Muster",
                CustomerEmail = "anna@club.example",
                CustomerStreet = "Dorfstrasse",
                CustomerStreetNumber = "1",
                CustomerPostalCode = "3000",
                CustomerCity = city,
            };
        }

        private object Scalar(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + broker.DbFilePath))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void BaseDataAndStatusAreWrittenAndClientAppReadsThem()
        {
            SaveMandator("FC Bern", 1);
            SaveMandator("TV Bern", 2);

            Assert.Equal(Path.Combine(databases.Folder, "fgcrlx_migration.db3"), broker.DbFilePath);
            Assert.True(broker.WriteLanrelorBaseData(BaseData("LIC-4711", "Bern")));
            Assert.Equal(FGStatuses.Virgin, broker.DbStatusBroker.GetCurrentContactMeStatusEnum());

            Assert.True(broker.DbStatusBroker.WriteFGStatus(FGStatuses.ContactMeDone, DbStatusBroker.StatusType.ContactMe));
            Assert.Equal("contactme_done", broker.DbStatusBroker.GetWorkflowStatus().Status);
            Assert.Equal("Dorfstrasse 1", Scalar("SELECT corr_street FROM fg_seltedor_club_address"));

            Settings.EnvironMentVariables.APPConnectionString = broker.DbFilePath;
            var token = new TokenDetailsRepository(new DatabaseHelper(), new DataRecordMappingHelper(), new ApplicationState()).GetLicenseKeyFromDB();
            Assert.Equal("LIC-4711", token.license_id);
            Assert.Equal("Muster", token.ContactData.LastName);
            Assert.Equal("Bern", token.ClubContactData.Location);
            var clubs = new ContactDetailsRepository(new DatabaseHelper(), new DataRecordMappingHelper(), new ApplicationState()).GetClubContactDetailsList();
            Assert.Equal(new[] { "FC Bern", "TV Bern" }, clubs.Select(c => c.ClubName));
        }

        [Fact]
        public void SameLicenceUpdatesTheRowsAndAnotherLicenceReplacesThem()
        {
            broker.DbCustomerDataBroker.WriteCustomerData(BaseData("LIC-1", "Bern"));
            broker.DbCustomerDataBroker.WriteCustomerData(BaseData("LIC-1", "Thun"));
            Assert.Equal(1L, Scalar("SELECT count(*) FROM fg_seltedor_club_address"));
            Assert.Equal("Thun", Scalar("SELECT corr_city FROM fg_seltedor_club_address"));

            broker.DbStatusBroker.WriteFGStatus(FGStatuses.ContactMeDone, DbStatusBroker.StatusType.ContactMe);
            broker.DbCustomerDataBroker.WriteCustomerData(BaseData("LIC-2", "Biel"));
            Assert.Equal("LIC-2", Scalar("SELECT group_concat(license_id) FROM fg_seltedor_clientapp"));
            Assert.Equal("1|1|1", Scalar("SELECT contact_id || '|' || address_id || '|' || workflow_status_id FROM fg_seltedor_clientapp"));
            Assert.Equal("Biel", Scalar("SELECT group_concat(corr_city) FROM fg_seltedor_club_address"));
        }

        [Fact]
        public void CheckingMandatorsRenamesStoredOnesAndAddsNone()
        {
            Mandator club = SaveMandator("FC Bern", 1);
            broker.WriteLanrelorBaseData(BaseData("LIC-1", "Bern"));

            club.Name = "FC Bern 1898";
            club.Save();
            SaveMandator("TV Bern", 2);
            Assert.True(broker.CheckMandators());

            Assert.Equal("FC Bern 1898", Scalar("SELECT group_concat(title) FROM fg_seltedor_mandator"));
        }

        [Fact]
        public void StatusWritesAndReadsFollowTheStatusTable()
        {
            broker.DbCustomerDataBroker.WriteCustomerData(BaseData("LIC-1", "Bern"));

            // 0 and numbers that are no status are refused.
            Assert.False(broker.DbStatusBroker.WriteFGStatus(FGStatuses.None, DbStatusBroker.StatusType.ContactMigration));
            Assert.False(broker.DbStatusBroker.WriteFGStatus(5, DbStatusBroker.StatusType.ContactMe));
            Assert.Null(broker.DbStatusBroker.GetCurrentFinanceMigrationStatusEnum());

            // A migration status means contact me is done, whatever the workflow says.
            Assert.True(broker.DbStatusBroker.WriteFGStatus(FGStatuses.FinanceDataExported, DbStatusBroker.StatusType.FinanceMigration));
            FGStatusArgs args = broker.DbStatusBroker.GetFGStatusArgsObject();
            Assert.Equal(FGStatuses.ContactMeDone, args.ContactMeStatus);
            Assert.Equal(0, args.ContactMigrationStatus);
            Assert.Equal(FGStatuses.FinanceDataExported, args.FinanceMigrationStatus);
        }

        [Fact]
        public void AnEmptyDatabaseFileIsCreatedAgain()
        {
            SQLiteConnection.ClearAllPools();
            File.WriteAllBytes(broker.DbFilePath, new byte[0]);

            broker.CreateIfNotExist();

            Assert.Equal(10L, Scalar("SELECT count(*) FROM fg_seltedor_clientapp_status"));
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            databases.Dispose();
        }
    }
}
