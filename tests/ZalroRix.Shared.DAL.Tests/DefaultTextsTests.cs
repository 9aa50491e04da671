using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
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

        private static T RoundTrip<T>(T stub)
        {
            var serializer = new XmlSerializer(typeof(T));
            var xml = new StringWriter();
            serializer.Serialize(xml, stub);
            return (T)serializer.Deserialize(new StringReader(xml.ToString()));
        }

        [Fact]
        public void Proxy_stubs_carry_a_changed_setting_and_a_payment_sent_with_its_changed_columns_only()
        {
            var setting = new Settings(KindOfDB.UserData, DbOpenMode.ReadWrite);
            setting.AddNew();
            setting.SettingsId = Guid.NewGuid();
            setting.Section = "Test";
            setting.Key = "Farbe";
            setting.Value = "rot";
            setting.Save();
            setting.Value = "blau";

            Settings copy = RoundTrip(new SettingsProxyStub(setting));
            Assert.Equal(esDataRowState.Modified, copy.es.RowState);
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(copy.es.Connection, KindOfDB.UserData, DbOpenMode.ReadWrite);
            copy.Save();
            var stored = new Settings(KindOfDB.UserData);
            Assert.True(stored.LoadByPrimaryKey(setting.SettingsId.Value));
            Assert.Equal("blau", stored.Value);

            var item = new PaymentListItem();
            item.AcceptChanges();
            item.BenName = "Muster AG";
            PaymentListItem itemCopy = RoundTrip(new PaymentListItemProxyStub(item, true));
            Assert.Equal("Muster AG", itemCopy.BenName);
        }

        [Fact]
        public void A_payment_list_sent_with_its_changed_columns_only_clears_a_flag_set_to_null()
        {
            var list = new PaymentList(KindOfDB.UserData, DbOpenMode.ReadWrite);
            list.AddNew();
            list.PaymentListId = Guid.NewGuid();
            list.Name = "Löhne";
            list.MandatorId = 1;
            list.Flag = 2;
            list.Save();
            list.Flag = null;

            PaymentList copy = RoundTrip(new PaymentListProxyStub(list, true));
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(copy.es.Connection, KindOfDB.UserData, DbOpenMode.ReadWrite);
            copy.Save();
            var stored = new PaymentList(KindOfDB.UserData);
            Assert.True(stored.LoadByPrimaryKey(list.PaymentListId.Value));
            Assert.Null(stored.Flag);
        }

        [Fact]
        public void A_standing_order_stub_carries_its_first_and_last_time_apart_from_the_periods()
        {
            var order = new StandingOrder();
            order.LastPer = new DateTime(2024, 1, 31);
            order.NextPer = new DateTime(2024, 2, 29);
            order.FirstTime = new DateTime(2023, 1, 31);
            order.LastTime = new DateTime(2025, 12, 31);

            StandingOrder copy = RoundTrip(new StandingOrderProxyStub(order));
            Assert.Equal(order.LastPer, copy.LastPer);
            Assert.Equal(order.NextPer, copy.NextPer);
            Assert.Equal(order.FirstTime, copy.FirstTime);
            Assert.Equal(order.LastTime, copy.LastTime);
        }

        [Fact]
        public void A_user_sent_with_its_changed_columns_only_keeps_its_id_and_one_time_password_options()
        {
            var user = new User(KindOfDB.MasterDB, DbOpenMode.ReadWrite);
            user.Name = "Muster";
            user.Id = Guid.NewGuid();
            user.OTPWOptions = OnetimePasswordOptions.Login;
            user.Save();
            user.Description = "Buchhaltung";

            User copy = RoundTrip(new UserProxyStub(user, true));
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(copy.es.Connection, KindOfDB.MasterDB, DbOpenMode.ReadWrite);
            copy.Save();
            User stored = User.Load(user.UserId.Value);
            Assert.Equal("Buchhaltung", stored.Description);
            Assert.Equal(user.Id, stored.Id);
            Assert.Equal(OnetimePasswordOptions.Login, stored.OTPWOptions);
        }

        [Fact]
        public void SetProperty_with_null_clears_the_mandator()
        {
            var category = new MainCategory();
            category.MandatorId = 3;
            category.SetProperty("MandatorId", null);
            Assert.Null(category.MandatorId);

            var text = new BookingText();
            text.MandatorId = 3;
            text.SetProperty("MandatorId", null);
            Assert.Null(text.MandatorId);
        }

        [Fact]
        public void Without_a_licence_key_the_product_title_says_demo_version()
        {
            Assert.EndsWith("(Demoversion)", ProductInformation.GetFullProductTitle());
        }
    }
}
