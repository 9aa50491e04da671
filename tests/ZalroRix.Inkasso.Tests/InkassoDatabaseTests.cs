using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using ZalroRix.InkassoDatabase;
using ZalroRix.InkassoDatabase.Enums;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.InkassoDatabase.Sqlite.Entities;
using ZalroRix.Shared.Core.StructuredAddress;

// The Inkasso code keeps its container and database path in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalroRix.Inkasso.Tests
{
    /// <summary>
    /// InkassoDatabase through its own classes: the migration manager creates and upgrades Inkasso.sqlite, the repository stores the LSV data.
    /// </summary>
    public class InkassoDatabaseTests
    {
        internal static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "InkassoTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static IInkassoSqliteDbRepository Repository(string databaseFileName)
        {
            return IoCContainer.Resolve<IInkassoSqliteDbRepository, string>(databaseFileName);
        }

        internal static LsvOrder Order(string holderName, string currency, decimal amount, DateTime dueDate, DateTime? lsvCreationDate = null,
            decimal amountPaid = 0m, DateTime? paid = null)
        {
            return new LsvOrder
            {
                HolderName = holderName, HolderPstCd = "8000", HolderTwnNm = "Zürich", HolderAddressType = AddressType.Structured,
                Iban = "CH9300762011623852957", BcNummber = "762", LsvMethod = LSVMethod.BDD, Currency = currency,
                Amount = amount, AmountPaid = amountPaid, DueDate = dueDate, LsvCreationDate = lsvCreationDate, Paid = paid
            };
        }

        [Fact]
        public async Task MigrateAsync_CreatesInkassoSqliteOnceWithItsVersion()
        {
            var databaseFileName = Path.Combine(NewFolder(), "Inkasso.sqlite");

            Assert.True(await new DatabaseMigrationManager(databaseFileName).MigrateAsync());
            Assert.True(File.Exists(databaseFileName));
            Assert.True(await new DatabaseMigrationManager(databaseFileName).MigrateAsync());

            using (var repo = Repository(databaseFileName))
            {
                Assert.Equal(0, await repo.GetCurrentDatabaseVersionAsync());
                var version = Assert.Single(await repo.GetAllDatabaseVersionsAsync());
                Assert.Equal("Initial Inkasso database (LSV billers, payers, lis", version.Comment);
            }
        }

        [Fact]
        public async Task MigrateAsync_WithoutVersionRow_RunsTheScriptsAgainAndKeepsTheData()
        {
            var databaseFileName = Path.Combine(NewFolder(), "Inkasso.sqlite");
            await new DatabaseMigrationManager(databaseFileName).MigrateAsync();
            using (var repo = Repository(databaseFileName))
            {
                await repo.AddAsync(Order("Anna Muster", "CHF", 10m, DateTime.Today));
                repo.Delete((await repo.GetAllDatabaseVersionsAsync()).Single());
                await repo.SaveAsync();
            }

            Assert.True(await new DatabaseMigrationManager(databaseFileName).MigrateAsync());

            using (var repo = Repository(databaseFileName))
            {
                Assert.Equal(0, await repo.GetCurrentDatabaseVersionAsync());
                Assert.Single(await repo.GetAllLsvOrdersAsync());
            }
        }

        [Fact]
        public async Task MigrateAsync_WithAnOldAccessDatabase_FailsAndKeepsTheAccessFile()
        {
            var folder = NewFolder();
            var accessFileName = Path.Combine(folder, "lsvplus.mdb");
            File.WriteAllBytes(accessFileName, new byte[] { 0 });

            // Access (Jet OLE DB) does not exist here: the import stops with the provider's error.
            var ex = await Assert.ThrowsAnyAsync<Exception>(() => new DatabaseMigrationManager(Path.Combine(folder, "Inkasso.sqlite")).MigrateAsync());
            Assert.Contains("Microsoft.Jet.OLEDB.4.0", ex.ToString());
            Assert.Equal(new[] { accessFileName }, Directory.GetFiles(folder, "*.mdb"));
        }

        [Fact]
        public async Task Repository_SavesAndReadsBillerPayerListAndOrders()
        {
            var databaseFileName = Path.Combine(NewFolder(), "Inkasso.sqlite");
            await new DatabaseMigrationManager(databaseFileName).MigrateAsync();

            var payer = new LsvPayer { HolderName = "Anna Muster", Iban = "CH9300762011623852957", LsvMethod = LSVMethod.LsvPlus };
            var list = new LsvList { Name = "Monatsbeitrag", NextBillingDate = new DateTime(2027, 1, 31), BillingPeriode = LSVPeriod.Monthly };
            var pending = Order("Anna Muster", "CHF", 12.50m, new DateTime(2027, 1, 31));
            var created = Order("Anna Muster", "EUR", 99.95m, new DateTime(2026, 12, 31), new DateTime(2026, 12, 1));
            pending.LsvPayerId = payer.Id;
            using (var repo = Repository(databaseFileName))
            {
                repo.Add(new LsvBiller { LsvId = "ABC12", Iban = "CH5604835012345678009", HolderName = "Verein", Currency = "CHF" });
                repo.Add(payer);
                repo.Add(list);
                repo.Add(new LsvPayerList { LsvPayerId = payer.Id, LsvListId = list.Id, Currency = "CHF", Amount = 12.50m });
                await repo.AddAsync(pending);
                await repo.AddAsync(created);
                await repo.SaveAsync();
            }

            Assert.Equal(new[] { 1, 2 }, new[] { pending.OrderNumber, created.OrderNumber });
            using (var repo = Repository(databaseFileName))
            {
                Assert.Equal("ABC12", Assert.Single(await repo.GetAllLsvBillersAsync()).LsvId);
                Assert.Equal(LSVPeriod.Monthly, (await repo.GetLsvListByIdAsync(list.Id)).BillingPeriode);
                Assert.Equal(payer.Id, Assert.Single(await repo.GetAllLsvPayerListsAsync()).LsvPayerId);

                var readPending = Assert.Single(await repo.GetAllPendingLsvOrdersAsync());
                Assert.Equal(pending.Id, readPending.Id);
                Assert.Equal(12.50m, readPending.Amount);
                Assert.Equal(LSVMethod.BDD, readPending.LsvMethod);
                Assert.Equal(new DateTime(2027, 1, 31), readPending.DueDate);
                Assert.Equal("Anna Muster", readPending.LsvPayer.HolderName);
                Assert.Equal(new DateTime(2026, 12, 1), Assert.Single(await repo.GetAllNonPendingLsvOrdersAsync()).LsvCreationDate);
                Assert.Equal(3, await repo.GetNextOrderNumber());

                await repo.DeleteLsvOrderByIdAsync(created.Id);
                await repo.SaveAsync();
            }

            using (var repo = Repository(databaseFileName))
            {
                Assert.Equal(pending.Id, Assert.Single(await repo.GetAllLsvOrdersAsync()).Id);
            }
        }

        [Fact]
        public async Task Repository_DoesNotCreateAMissingDatabase()
        {
            var databaseFileName = Path.Combine(NewFolder(), "Inkasso.sqlite");
            using (var repo = Repository(databaseFileName))
            {
                await Assert.ThrowsAnyAsync<Exception>(() => repo.GetAllLsvOrdersAsync());
            }

            Assert.False(File.Exists(databaseFileName));
        }
    }
}
