using System;
using System.Linq;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalWelletro;

namespace ZalroRix.Shared.DAL.Tests
{
    /// <summary>
    /// The texts the data layer writes into a new data folder come from its string resource.
    /// </summary>
    public class DefaultTextsTests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();

        public void Dispose() => databases.Dispose();

        [Fact]
        public void A_new_data_folder_gets_a_named_default_mandator_and_named_default_categories()
        {
            // As the program's start does for an empty data folder.
            int mandatorId = Mandator.AddDefaultMandator();
            Category.AddDefaultCategories(mandatorId);

            var mandator = new Mandator(KindOfDB.Configuration);
            Assert.True(mandator.LoadByPrimaryKey(mandatorId));
            Assert.Equal("Standardmandant", mandator.Name);

            var categories = new VWCategoryCollection(KindOfDB.UserData);
            categories.Query.Where(categories.Query.MandatorId == mandatorId);
            Assert.True(categories.Query.Load());
            Assert.Contains(categories, c => c.MainCategory == "Wohnen" && c.Category == "Miete");
            Assert.Contains(categories, c => c.MainCategory == "Einzahlungen" && c.Category == "Bareinzahlung");
        }

        [Fact]
        public void Without_a_licence_key_the_product_title_says_demo_version()
        {
            Assert.EndsWith("(Demoversion)", ProductInformation.GetFullProductTitle());
        }
    }
}
