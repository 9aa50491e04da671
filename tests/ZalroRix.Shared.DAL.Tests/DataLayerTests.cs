using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.PmUserData;

namespace ZalroRix.Shared.DAL.Tests
{
    public class DataLayerTests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();

        public void Dispose()
        {
            DalDBManager.AskUserToRetryLastOperation = null;
            databases.Dispose();
        }

        [Fact]
        public void A_save_on_a_locked_database_is_retried_when_the_user_agrees()
        {
            var locker = new SQLiteConnection(DalDBManager.GetConnectionString(KindOfDB.PmUserData) + ";Default Timeout=1");
            locker.Open();
            var exclusive = locker.BeginTransaction();
            new SQLiteCommand("DELETE FROM [Mandator]", locker, exclusive).ExecuteNonQuery();
            string asked = null;
            DalDBManager.AskUserToRetryLastOperation = operation =>
            {
                asked = operation;
                exclusive.Rollback();
                locker.Close();
                return true;
            };

            UserDataTests.SaveMandator("Muster AG", 1);

            Assert.NotNull(asked);
            Assert.Equal(1, Mandator.CountMandators());
        }

        [Fact]
        public void The_database_layer_reads_what_the_entities_wrote()
        {
            int mandatorId = UserDataTests.SaveMandator("Muster AG", 1);
            Guid paymentId = UserDataTests.SaveAccountWithPayment(mandatorId, "CH9300762011623852957", 120.50m);

            using (var connection = new DatabaseConnectionFactory().ReadOnlyPmUserDataSQLiteConnection)
            using (var command = new SQLiteCommand("SELECT p.[PaymentId], p.[Amount], a.[Number] FROM [Payment] p JOIN [Account] a ON a.[AccountId] = p.[AccountId] WHERE p.[MandatorId] = @mandator", connection))
            {
                command.Parameters.AddWithValue("@mandator", mandatorId);
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(paymentId, reader.GetGuid(0));
                    Assert.Equal(120.50m, reader.GetDecimal(1));
                    Assert.Equal("CH9300762011623852957", reader.GetString(2));
                }
            }

            // and the Entity Framework repositories over it read the same GUIDs
            using (var repo = PmUserDatabase.Repo)
            {
                var payment = repo.Payments.GetAll().Single();
                Assert.Equal(paymentId, payment.Id);
                Assert.Equal(120.50m, payment.Amount);
                Assert.Equal("CH9300762011623852957", repo.Accounts.GetAll().Single(a => a.Id == payment.AccountId).Number);
                Assert.Equal("Muster AG", repo.Mandators.GetAll().Single().Name);
            }
        }

        [Fact]
        public void A_user_not_saved_yet_is_copied_without_an_id()
        {
            var user = new User { Name = "Muster", Description = "Buchhaltung" };
            var copy = new User { Id = Guid.NewGuid() };

            user.CopyValues(copy);

            Assert.Null(copy.Id);
            Assert.Equal("Buchhaltung", copy.Description);
        }

        [Fact]
        public void A_monthly_plan_with_a_full_first_date_falls_on_its_day()
        {
            Assert.Equal(new DateTime(2027, 2, 15), PlannedTransaction.CalcNextEvent(6, "20260115", new DateTime(2027, 2, 1)));
        }

        [Fact]
        public void The_licence_checker_refuses_a_key_with_a_wrong_checksum()
        {
            // The checksum covers the first 21 characters; this key carries the next value instead.
            const string key = "ABCDE-FGHIJ-KLMNO-PQR";
            string wrong = ((Convert.ToInt32(LicenseKeyChecker.GetCheckSum(key), 16) + 1) % 251).ToString("X");

            Assert.Equal(LicenseKeyChecker.LicenseStatus.InvalidChecksum, LicenseKeyChecker.OfflineCheck(key + wrong));
        }
    }
}
