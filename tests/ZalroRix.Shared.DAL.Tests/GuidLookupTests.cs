using System;
using Xunit;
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
                Assert.Equal(120.50m, Assert.Single(repo.Payments.Get(mandatorId, new[] { paymentId })).Amount);
            }
        }
    }
}
