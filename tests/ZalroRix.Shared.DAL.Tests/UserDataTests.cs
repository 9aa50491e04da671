using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Migration;

namespace ZalroRix.Shared.DAL.Tests
{
    public class UserDataTests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();

        public void Dispose() => databases.Dispose();

        internal static int SaveMandator(string name, int number)
        {
            var mandator = new Mandator(KindOfDB.UserData, DbOpenMode.ReadWrite);
            mandator.AddNew();
            mandator.Name = name;
            mandator.Number = number;
            mandator.DBType = 0;
            mandator.Id = Guid.NewGuid();
            mandator.Save();
            return mandator.MandatorId.Value;
        }

        internal static Guid SaveAccountWithPayment(int mandatorId, string number, decimal amount)
        {
            var account = new Account(KindOfDB.UserData, DbOpenMode.ReadWrite);
            account.AddNew();
            account.AccountId = Guid.NewGuid();
            account.Number = number;
            account.Bc = "762";
            account.Type = (int)DebitAccountType.Bank;
            account.HolderAddr1 = "Muster AG";
            account.Currency = "CHF";
            account.HolderAddressType = 0;
            account.Save();
            AccountPerMandator.BindAccountPerMandator(account.AccountId.Value, mandatorId, true);

            var payment = new Payment(KindOfDB.UserData, DbOpenMode.ReadWrite);
            payment.AddNew();
            payment.AccountId = account.AccountId;
            payment.PaymentType = 0;
            payment.DueDate = new DateTime(2026, 12, 14);
            payment.Amount = amount;
            payment.Abroad = false;
            payment.Currency = "CHF";
            payment.MandatorId = mandatorId;
            payment.BenAddressType = 0;
            payment.BankAddressType = 0;
            payment.QRManuallyCreated = 0;
            payment.Save();
            return payment.PaymentId.Value;
        }

        [Fact]
        public void Entities_are_saved_loaded_queried_changed_and_deleted()
        {
            int mandatorId = SaveMandator("Muster AG", 1);
            var user = new User(KindOfDB.UserData, DbOpenMode.ReadWrite);
            user.AddNew();
            user.Name = "anna";
            user.Type = 0;
            user.Id = Guid.NewGuid();
            user.OTPWOptions = 0;
            user.Save();
            Guid paymentId = SaveAccountWithPayment(mandatorId, "CH9300762011623852957", 120.50m);
            SaveAccountWithPayment(mandatorId, "CH5604835012345678009", 30.25m);

            // by key
            var payment = new Payment(KindOfDB.UserData);
            Assert.True(payment.LoadByPrimaryKey(paymentId));
            Assert.Equal(120.50m, payment.Amount);
            Assert.True(new User(KindOfDB.UserData).LoadByPrimaryKey(user.UserId.Value));

            // a join, an aggregate and a Top
            var payments = new PaymentCollection(KindOfDB.UserData);
            var p = payments.Query;
            var a = new AccountQuery("a");
            p.InnerJoin(a).On(p.AccountId == a.AccountId).Where(a.Number == "CH9300762011623852957");
            Assert.True(p.Load());
            Assert.Equal(paymentId, payments.Single().PaymentId);

            var sum = new Payment(KindOfDB.UserData);
            sum.Query.Select(sum.Query.Amount.Sum().As("Total"), sum.Query.PaymentId.Count().As("Count")).Where(sum.Query.MandatorId == mandatorId);
            Assert.True(sum.Query.Load());
            Assert.Equal(150.75m, Convert.ToDecimal(sum.GetColumn("Total")));
            Assert.Equal(2, Convert.ToInt32(sum.GetColumn("Count")));

            var top = new PaymentCollection(KindOfDB.UserData);
            top.Query.OrderBy(top.Query.Amount.Descending).es.Top = 1;
            Assert.True(top.Query.Load());
            Assert.Equal(paymentId, top.Single().PaymentId);

            // the view joins the account
            var view = new VWPaymentCollection(KindOfDB.UserData);
            view.Query.Where(view.Query.PaymentId == paymentId);
            Assert.True(view.Query.Load());
            Assert.Equal("CH9300762011623852957", view[0].Number);

            // changed and deleted
            payment = new Payment(KindOfDB.UserData, DbOpenMode.ReadWrite);
            payment.LoadByPrimaryKey(paymentId);
            payment.Amount = 99m;
            payment.Save();
            Assert.Equal(99m, Payment.Get(paymentId).Amount);
            Assert.True(Payment.Delete(paymentId));
            Assert.Null(Payment.Get(paymentId));
        }

        /// <summary>A password is stored salted: two users given the same one get different hashes, and each one checks.</summary>
        [Fact]
        public void The_same_password_is_stored_as_a_different_salted_hash_for_each_user()
        {
            Assert.True(User.InsertUser("anna", string.Empty, "Geheim!1", false) > 0);
            Assert.True(User.SetUserPassword(User.InsertUser("bert", string.Empty, string.Empty, false), "Geheim!1"));
            string anna = User.GetPasswordHashFromUsername("anna"), bert = User.GetPasswordHashFromUsername("bert");

            Assert.NotEqual(anna, bert);
            Assert.True(Utilities.VerifyPasswordHash("Geheim!1", anna) && Utilities.VerifyPasswordHash("Geheim!1", bert));
        }

        /// <summary>A statement names the account by its Swiss IBAN, while the account is stored with its clearing and formatted number.</summary>
        [Fact]
        public void A_swiss_iban_finds_the_account_stored_with_clearing_and_formatted_number()
        {
            var account = new Account(KindOfDB.UserData, DbOpenMode.ReadWrite);
            account.AddNew();
            account.Number = "11-623852-957";
            account.Bc = "762";
            account.Type = (int)DebitAccountType.Bank;
            account.HolderAddr1 = "Muster AG";
            account.Currency = "CHF";
            account.HolderAddressType = 0;
            account.Save();

            Assert.Equal(account.AccountId.Value, Account.GetAccountId(KindOfDB.UserData, "CH9300762011623852957", null));
        }

        [Fact]
        public void A_transaction_scope_that_is_not_completed_leaves_nothing_behind()
        {
            using (new esTransactionScope())
            {
                SaveMandator("Entwurf", 7);
                Assert.Equal(1, Mandator.CountMandators());
            }

            Assert.Equal(0, Mandator.CountMandators());
        }

        [Fact]
        public void A_fresh_template_is_at_the_version_the_program_expects()
        {
            Assert.Equal(MigratePmUserData.ExpectedVersion(), ZalroRix.Shared.DAL.DalUserData.Version.GetMajorVersion());
            Assert.Equal(ZalroRix.Shared.DAL.DalShared.MigratePmShared.ExpectedVersion(), ZalroRix.Shared.DAL.DalShared.Version.GetMajorVersion());
            Assert.Equal(ZalroRix.Shared.DAL.DalWelletro.MigratePmWelletro.ExpectedVersion(), ZalroRix.Shared.DAL.DalWelletro.Version.GetMajorVersion());
            Assert.True(MigratePmUserData.MigrateDatabase(ZalroRix.Shared.DAL.DalUserData.Version.GetMajorVersion(), null));
        }

        /// <summary>Deleting the transactions selected in one account's statement touches no other account's rows.</summary>
        [Fact]
        public void Deleting_selected_transactions_spares_those_of_another_account()
        {
            int mandatorId = SaveMandator("Muster AG", 1);
            Guid own = Payment.Get(SaveAccountWithPayment(mandatorId, "CH9300762011623852957", 1m)).AccountId.Value;
            Guid other = Payment.Get(SaveAccountWithPayment(mandatorId, "CH5604835012345678009", 1m)).AccountId.Value;
            double balance;
            DateTime at;
            Guid mine = AccountTransaction.UpdateTransaction(KindOfDB.UserData, Guid.Empty, own, DateTime.Today, "Miete", "", -100m, out balance, out at);
            Guid theirs = AccountTransaction.UpdateTransaction(KindOfDB.UserData, Guid.Empty, other, DateTime.Today, "Lohn", "", 50m, out balance, out at);

            Assert.True(AccountTransaction.DeleteTransactions(KindOfDB.UserData, own, new[] { mine, theirs }, out balance, out at));
            Assert.Null(AccountTransaction.GetTransactionFromId(mine));
            Assert.NotNull(AccountTransaction.GetTransactionFromId(theirs));
        }

        /// <summary>An ISR payee whose address changed is found again by the start of its reference and its slip account.</summary>
        [Fact]
        public void An_isr_payee_whose_address_changed_stays_one_payee()
        {
            var payee = new BeneficiaryCreateOrUpdateParam { PaymentType = Constants.PaymentType.ESR5, BenAccount = "210000000003139471430009017",
                BankAccount = "01-39139-1", BenAddr1 = "Robert Schneider AG", BenAddr2 = "Rue du Lac 1268", Date = DateTime.Today };
            Guid first = Beneficiary.FreshUpAccount(payee);
            payee.BenAddr2 = "Seeweg 5";

            Assert.NotEqual(Guid.Empty, first);
            Assert.Equal(first, Beneficiary.FreshUpAccount(payee));
        }

        /// <summary>A QR payment made from a payment list item with another amount carries that amount in its QR code.</summary>
        [Fact]
        public void A_qr_payment_from_a_list_item_has_the_amount_paid_in_its_qr_code()
        {
            var item = new VWPaymentListItem { PaymentType = (short)Constants.PaymentType.SwissQrCodeIsrPayment, Amount = 1949.75m, Currency = "CHF",
                Abroad = false, QRManuallyCreated = 0, QRCode = string.Join("\r\n", "SPC", "0200", "1", "CH4431999123000889012", "S",
                "Robert Schneider AG", "Rue du Lac", "1268", "2501", "Biel", "CH", "", "", "", "", "", "", "", "1949.75", "CHF", "", "", "", "", "", "",
                "", "QRR", "210000000003139471430009017", "", "EPD") };
            item.AccountId = Payment.Get(SaveAccountWithPayment(SaveMandator("Muster AG", 1), "CH9300762011623852957", 1m)).AccountId;

            string qrCode = Payment.Get(Payment.AddPaymentFromPaymentList(item, "100", DateTime.Today, "", "", "", "", 0, 0)).QRCode;
            Assert.Contains("100.00", qrCode);
            Assert.DoesNotContain("1949.75", qrCode);
        }

        /// <summary>A null given to SetProperty clears an eDocument's number and flag columns instead of storing 0 or false.</summary>
        [Fact]
        public void SetProperty_with_null_clears_the_document_type_and_read_state()
        {
            var document = new EDocDocument { DocumentType = 3, ReadState = true };
            document.SetProperty("DocumentType", null);
            document.SetProperty("ReadState", null);

            Assert.Null(document.DocumentType);
            Assert.Null(document.ReadState);
        }

        /// <summary>A null given to SetProperty clears a category rule view's key as it clears its other Guid columns.</summary>
        [Fact]
        public void SetProperty_with_null_clears_the_category_rule_key()
        {
            var roule = new VWCategoryRoule { CategoryRouleId = Guid.NewGuid() };
            roule.SetProperty("CategoryRouleId", null);

            Assert.Null(roule.CategoryRouleId);
        }

        /// <summary>A standing order sent with its changed columns only is read back although its address types were left out.</summary>
        [Fact]
        public void A_standing_order_sent_with_its_changed_columns_only_is_read_back_without_its_address_types()
        {
            var order = new StandingOrder();
            order.BenAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.Structured;
            order.AcceptChanges();
            order.BenName = "Muster AG";

            var serializer = new XmlSerializer(typeof(StandingOrderProxyStub));
            var xml = new StringWriter();
            serializer.Serialize(xml, new StandingOrderProxyStub(order, true));
            StandingOrder copy = (StandingOrderProxyStub)serializer.Deserialize(new StringReader(xml.ToString()));
            Assert.Equal("Muster AG", copy.BenName);
        }
    }
}
