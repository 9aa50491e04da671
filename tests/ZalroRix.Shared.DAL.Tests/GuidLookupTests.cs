using System;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Database.PmUserData;

namespace ZalroRix.Shared.DAL.Tests
{
    public class GuidLookupTests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();

        public void Dispose() => databases.Dispose();

        [Fact]
        public void The_repositories_find_the_payments_the_entities_wrote_by_their_ids()
        {
            int mandatorId = UserDataTests.SaveMandator("Muster AG", 1);
            Guid paymentId = UserDataTests.SaveAccountWithPayment(mandatorId, "CH9300762011623852957", 120.50m);

            using (var repo = PmUserDatabase.Repo)
            {
                // Looked up by mandator and a list of ids. Assert.Single also proves that no other
                // payment matched.
                Assert.Equal(120.50m, Assert.Single(repo.Payments.Get(mandatorId, new[] { paymentId })).Amount);
            }
        }

        [Fact]
        public void A_duplicated_standing_order_keeps_its_ultimo()
        {
            var order = new StandingOrder(KindOfDB.UserData, DbOpenMode.ReadWrite);
            order.AddNew();
            order.Active = true;
            order.Description = "Miete";
            order.Period = "M";
            // Ultimo "1" on a first date of 31 December. The duplicate must carry the same value.
            order.Ultimo = "1";
            order.FirstTime = new DateTime(2026, 12, 31);
            order.AccountId = Guid.NewGuid();
            order.StandingOrderType = 0;
            order.Amount = 1500m;
            order.Abroad = false;
            order.Currency = "CHF";
            order.MandatorId = UserDataTests.SaveMandator("Muster AG", 1);
            order.Save();

            // One source id yields exactly one new id.
            Guid copyId = Assert.Single(StandingOrder.DuplicateStandingOrders(new[] { order.Id.Value }));
            Assert.Equal("1", StandingOrder.Get(copyId).Ultimo);
        }
    }
}
