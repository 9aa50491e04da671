using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Resources;
using SELLAZA.DataMigration.DB.AccessDb.Finance.SQliteDb;
using SELLAZA.DataMigration.Entities;
using SELLAZA.DataMigration.Entities.Mapper;
using SELLAZA.DataMigration.Utils;
using Xunit;
using AccessCustomer = SELLAZA.DataMigration.Entities.Customer;
using SqliteCustomer = SELLAZA.DataMigration.DB.Customer;

namespace ZalmeRo.Tests
{
    /// <summary>
    /// SELLAZA.DataMigration maps a contact row of the old Access database into its SQLite entity and stores it in a
    /// contacts database made from its own script.
    /// </summary>
    public class ContactMigrationTests
    {
        [Fact]
        public void ContactRowIsMappedIntoItsSqliteEntityAndStored()
        {
            var id = Guid.NewGuid();
            var row = new AccessCustomer { DSN = 7, Id = id, FN = "Anna", LN = "Muster", COZ = true, SEX = 2, DSN_MemberTypeEx = 5 };

            var mapper = new ContactEntitiesMapper(new ContactsTypeConverter());
            SqliteCustomer customer = mapper.Map<SqliteCustomer>(row);

            Assert.Equal(7, customer.DSN);
            Assert.Equal(id.ToString(), customer.Id);
            Assert.Equal("Muster", customer.LN);
            Assert.Equal(1, customer.COZ);
            Assert.Equal(2, customer.SEX);
            Assert.Equal("5", customer.DSNMemberTypeEx);

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sqlite");
            string connectionString = "Data Source=" + file;
            try
            {
                string script = new ResourceManager("SELLAZA.DataMigration.ResourcesFG", typeof(ContactMigrator).Assembly).GetString("LanrelorDbSqliteScript");
                using (var connection = new SQLiteConnection(connectionString))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = script;
                    command.ExecuteNonQuery();
                }

                Assert.Equal(1, new SqliteImportHandler(connectionString).Insert(new[] { customer }));

                using (var connection = new SQLiteConnection(connectionString))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = "SELECT FN || ' ' || LN || ' ' || DSN FROM Customer";
                    Assert.Equal("Anna Muster 7", command.ExecuteScalar());
                }
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        /// <summary>
        /// An unbooked invoice of one ledger goes into that ledger's database only; one naming no ledger present goes into each.
        /// </summary>
        [Fact]
        public void UnbookedInvoiceGoesIntoItsOwnLedgerOnly()
        {
            Type masterType = typeof(FinanceMigrator).Assembly.GetType("SELLAZA.DataMigration.Entities.DocumentMaster");
            object invoice = Activator.CreateInstance(masterType, true);
            masterType.GetProperty("FIBU").SetValue(invoice, "Verein2019");
            var documents = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(masterType));
            documents.Add(invoice);

            var migrator = new FinanceMigrator(new MigrationSettings(), new ContactEntitiesMapper(new ContactsTypeConverter()));
            MethodInfo populate = typeof(FinanceMigrator).GetMethod("PopulateInvoice", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, int> invoicesOf = ledger => ((IList)populate.Invoke(migrator, new object[]
                { documents, new List<DocumentText>(), new List<TBJournal>(), new List<CustomerTitle>(), ledger, new HashSet<int?>(),
                  new List<string> { "Verein2019.WinFIBU.mdb", "Verein2020.WinFIBU.mdb" } })).Count;

            Assert.Equal(1, invoicesOf("Verein2019"));
            Assert.Equal(0, invoicesOf("Verein2020"));
            masterType.GetProperty("FIBU").SetValue(invoice, "OFF");
            Assert.Equal(1, invoicesOf("Verein2020"));
        }
    }
}
