using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;
using ZalroRix.InkassoDatabase;
using ZalroRix.InkassoDatabase.Enums;
using ZalroRix.InkassoDatabase.Sqlite.Entities;

namespace ZalroRix.Inkasso.Tests
{
    /// <summary>
    /// Deleting a list removes its payer-list rows and keeps the payers.
    /// </summary>
    public class LsvListDeleteTests
    {
        [Fact]
        public async Task Deleting_a_list_takes_its_payer_entries_with_it()
        {
            var databaseFileName = Path.Combine(InkassoDatabaseTests.NewFolder(), "Inkasso.sqlite");
            await new DatabaseMigrationManager(databaseFileName).MigrateAsync();
            var payer = new LsvPayer { HolderName = "Anna Muster", Iban = "CH9300762011623852957", LsvMethod = LSVMethod.LsvPlus };
            var list = new LsvList { Name = "Monatsbeitrag", NextBillingDate = new DateTime(2027, 1, 31), BillingPeriode = LSVPeriod.Monthly };
            using (var repo = InkassoDatabaseTests.Repository(databaseFileName))
            {
                repo.Add(payer);
                repo.Add(list);
                repo.Add(new LsvPayerList { LsvPayerId = payer.Id, LsvListId = list.Id, Currency = "CHF", Amount = 12.50m });
                await repo.SaveAsync();
            }

            // The delete and the checks each use a separate repository, so the cascade has to
            // follow from what is stored, not from objects held by the first one.
            using (var repo = InkassoDatabaseTests.Repository(databaseFileName))
            {
                await repo.DeleteLsvListByIdAsync(list.Id);
                await repo.SaveAsync();
            }

            using (var repo = InkassoDatabaseTests.Repository(databaseFileName))
            {
                Assert.Empty(await repo.GetAllLsvPayerListsAsync());
                // Only the link row goes. The payer row stays.
                Assert.NotNull(await repo.GetLsvPayerByIdAsync(payer.Id));
            }
        }
    }
}
