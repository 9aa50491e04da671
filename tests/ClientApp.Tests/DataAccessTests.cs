using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.External.LanrelorIntermediateServer.Model;
using DataAccess.SQLite;
using DataAccess.SQLite.Common;
using DataAccess.SQLite.Migration;
using DataAccess.SQLite.RegistrationDataAccess;
using DataAccess.SQLite.Status;
using Infrastructure.Cache;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientApp.Tests
{
    /// <summary>
    /// DataAccess's SQLite repositories over an intermediate database of the shape ZalmeRo writes.
    /// </summary>
    public class DataAccessTests
    {
        [Fact]
        public void HandOverOfPaymentStudioIsReadByTheRepositories()
        {
            using (var db = new IntermediateDatabase())
            {
                db.WriteHandOver();
                var state = new ApplicationState();
                var helper = new DatabaseHelper();
                var mapping = new DataRecordMappingHelper();

                // Before registration every mandator is shown with the client's contact and address.
                var contacts = new ContactDetailsRepository(helper, mapping, state).GetClubContactDetailsList();
                Assert.Equal(new[] { "FC Bern", "TV Bern" }, contacts.Select(c => c.ClubName));
                Assert.All(contacts, c =>
                {
                    Assert.Equal("Anna", c.FirstName);
                    Assert.Equal("3000", c.ZipCode);
                    Assert.Equal(1, c.CountryId);
                    Assert.Equal(2, c.RegionId);
                    Assert.Equal(1, c.WorkflowStatusId);
                });
                Assert.Equal("M-2", contacts[1].cm_mandate_id);

                // The token request carries licence, contact and address; a new installation id is kept.
                var tokenInput = new TokenDetailsRepository(helper, mapping, state).GetLicenseKeyFromDB();
                Assert.Equal("LIC-4711", tokenInput.license_id);
                Assert.Equal("Muster", tokenInput.ContactData.LastName);
                Assert.Equal("Bern", tokenInput.ClubContactData.Location);
                Assert.False(string.IsNullOrEmpty(tokenInput.client_app_id));
                Assert.Equal(tokenInput.client_app_id, state.GetValue<string>("installation_id"));

                var titles = new StatusDetailRepository(helper, mapping).GetClientAppMandatorTitles(new AuthTokenInput());
                Assert.Contains("\"TV Bern\"", titles.mandators);
            }
        }

        [Fact]
        public void PrerequisiteCheckNamesTheMissingPart()
        {
            using (var db = new IntermediateDatabase())
            {
                var status = new StatusDetailRepository(new DatabaseHelper(), new DataRecordMappingHelper());
                string failed = string.Empty;

                Assert.False(status.IsPrerequisitesAvailable(ref failed));
                Assert.Equal("11100", failed);

                db.Execute("INSERT INTO fg_seltedor_clientapp (license_id, workflow_status_id) VALUES ('LIC-4711', 1)");
                Assert.False(status.IsPrerequisitesAvailable(ref failed));
                Assert.Equal("12100", failed);

                db.Execute("INSERT INTO fg_seltedor_mandator (clientapp_id, cm_club_id, title) VALUES (1, 'M-1', 'FC Bern')");
                Assert.True(status.IsPrerequisitesAvailable(ref failed));

                db.Execute("DROP TABLE fg_seltedor_migration");
                Assert.False(status.IsPrerequisitesAvailable(ref failed));
                Assert.Equal("13000", failed);
            }
        }

        /// <summary>
        /// A club entered anew is stored as a mandator, the table the contact list reads.
        /// </summary>
        [Fact]
        public void NewClubIsStoredAsMandator()
        {
            using (var db = new IntermediateDatabase())
            {
                db.WriteHandOver();
                var contacts = new ContactDetailsRepository(new DatabaseHelper(), new DataRecordMappingHelper(), new ApplicationState());
                contacts.UpdateClubContactDetails(new ContactDetailsInput
                {
                    ClubData = new ClubData { ClientId = "M-3", ClientTitle = "SC Thun" },
                    ContactData = new ContactData { FirstName = "Urs" },
                    ClubContactData = new ClubContactData { Location = "Thun" }
                });

                Assert.Equal("M-3", db.Scalar("select cm_club_id from fg_seltedor_mandator where title = 'SC Thun'"));
            }
        }

        /// <summary>
        /// Reverting a migration of a mandate removes that mandator's migration row of the type and
        /// keeps the other.
        /// </summary>
        [Fact]
        public void RevertingAMigrationRemovesItsRow()
        {
            using (var db = new IntermediateDatabase())
            {
                db.WriteHandOver();
                db.Execute("UPDATE fg_seltedor_mandator SET cm_mandate_id = 'MD-1' WHERE id = 1;" +
                    "INSERT INTO fg_seltedor_migration (mandator_id, migration_type, migration_status) VALUES (1, 'contact', 'uploaded'), (1, 'finance', 'uploaded')");
                var migration = new MigrationRepository(new DatabaseHelper(), new DataRecordMappingHelper(), new ApplicationState());

                Assert.True(migration.RevertMigrationStatusToExported("contact", "MD-1"));
                Assert.Equal("finance", db.Scalar("select group_concat(migration_type) from fg_seltedor_migration"));
            }
        }

        /// <summary>
        /// The server's copy of the data is reshaped into the local tables and read back the way
        /// the registration and contact screens read it.
        /// </summary>
        [Fact]
        public void ServerDataIsStoredInTheLocalTables()
        {
            using (var db = new IntermediateDatabase())
            {
                db.WriteHandOver();
                var state = new ApplicationState();
                var helper = new DatabaseHelper();
                var mapping = new DataRecordMappingHelper();
                var serverData = new ServerDataDetails
                {
                    client = new ClientServer
                    {
                        id = 1,
                        installation_id = "inst-1",
                        workflow_status_id = 3,
                        lastupdated = "2026-12-01 10:00:00",
                        clientapp_reset_at = new DateTime(2026, 1, 1),
                        contactmigration_reset_at = new DateTime(2026, 1, 1),
                        financemigration_reset_at = new DateTime(2026, 1, 1)
                    },
                    mandator = new List<MandatorServer>
                    {
                        new MandatorServer
                        {
                            id = 7, title = "FC Bern", cm_club_id = "M-1", CM_MANDATE_ID = "",
                            contact = new ContactServer { id = 5, firstname = "Beat", lastname = "Keller", email = "beat@club.example" },
                            address = new AddressServer { id = 6, corr_street = "Bahnhofstrasse 2", corr_postalcode = "8000", corr_city = "Zürich", corr_country_id = 1, corr_region_id = 3 }
                        }
                    },
                    club = new List<ClubServer>
                    {
                        new ClubServer
                        {
                            id = 11, club_title = "Junioren", club_identifier = "jun", workflow_status = 3, booked_package_id = 2, booked_modules = "1,2",
                            address = new AddressServer { id = 12, corr_city = "Thun" },
                            contact = new ContactServer { id = 13, firstname = "Cla", lastname = "Caduff" }
                        }
                    },
                    linked = new List<LinkedServer>
                    {
                        new LinkedServer
                        {
                            mandator = new LinkedMandator { id = 7, title = "FC Bern" },
                            linked = new List<LinkedClub> { new LinkedClub { id = 11, title = "Junioren", type = "new" } }
                        }
                    }
                };

                var status = new StatusDetailRepository(helper, mapping);
                status.InsertData(serverData);

                Assert.Equal(3, status.GetStatus());
                Assert.Equal("LIC-4711", db.Scalar("select license_id from fg_seltedor_clientapp"));
                Assert.Equal("inst-1", db.Scalar("select installation_id from fg_seltedor_clientapp"));
                Assert.Equal("M-1", db.Scalar("select cm_mandate_id from fg_seltedor_mandator where id = 7"));
                Assert.Equal("jun", db.Scalar("select club_identifier from fg_seltedor_club where id = 11"));

                state.SetValue("workflowstatus", 3);
                var contact = new ContactDetailsRepository(helper, mapping, state).GetClubContactDetailsList().Single();
                Assert.Equal("FC Bern", contact.ClubName);
                Assert.Equal("Beat", contact.FirstName);
                Assert.Equal("Zürich", contact.Location);
                Assert.Equal(3, contact.RegionId);

                var linked = new RegistrationRepository(helper, mapping, state).GetMandateLinkedClubIDsfromDB(7).Single();
                Assert.Equal(11, linked.Id);
                Assert.Equal("Junioren", linked.Clubtitle);
                Assert.Equal("new", linked.status);
            }
        }
    }
}
