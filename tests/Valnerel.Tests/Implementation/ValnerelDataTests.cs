using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityProvider.Providers;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.Implementation.Crypto;
using Sellaza.Welletro.Valnerel.Implementation.ProcessLogic;
using XHelper;
using XHelper.ServiceContracts;
using Xunit;

namespace Valnerel.Tests.Implementation
{
    /// <summary>
    /// Valnerel.Implementation's services over the EntityProvider and Valnerel.Data's context on a SQLite file made from its schema, created as a host
    /// creates them. The provider is set in code (as examples/ValnerelHost's App.config sets it): once System.Web's SOAP client
    /// of the Avaloq tests has run, Mono reads no connection strings from this assembly's config file.
    /// </summary>
    public class ValnerelDataTests : IValnerelHelperFactory
    {
        private readonly string _connectionString;

        static ValnerelDataTests()
        {
            DbConfiguration.SetConfiguration(new SQLiteConfiguration());
        }

        public ValnerelDataTests()
        {
            string file = Path.Combine(Path.GetTempPath(), "ValnerelDataTests", Guid.NewGuid().ToString("N") + ".sqlite");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            _connectionString = "Data Source=" + file + ";BinaryGUID=False";
            using (var schema = new StreamReader(typeof(ValnerelDbContext).Assembly.GetManifestResourceStream("Sellaza.Welletro.Valnerel.Data.ValnerelSchema.sqlite.sql")))
            using (var connection = new SQLiteConnection(_connectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = schema.ReadToEnd();
                command.ExecuteNonQuery();
            }
        }

        private class SQLiteConfiguration : DbConfiguration, IDbConnectionFactory
        {
            public SQLiteConfiguration()
            {
                SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
                SetProviderServices("System.Data.SQLite", SQLiteProviderServices.Instance);
                SetDefaultConnectionFactory(this);
                SetDatabaseInitializer<ValnerelDbContext>(null);
            }

            public DbConnection CreateConnection(string nameOrConnectionString) => new SQLiteConnection(nameOrConnectionString);
        }

        public IHelperManager HelperManager { get; } = new XHelperManager();

        public IEntityProvider GetEntityProvider() => new EntityProvider(_connectionString, new UserInfoContent(), null);

        public IValnerelCallbackSvcProvider ValnerelCallbackSvcProvider => null;

        public UserTokenDTO UserToken { get; } = new UserTokenDTO();

        [Fact]
        public async Task ProxySettingIsSavedChangedAndReadBack()
        {
            var admin = new ValnerelAdminImpl(this);
            var proxy = new ProxyDTO { Id = Guid.NewGuid(), Name = "Office", Host = "proxy.local", Port = 3128 };

            await admin.SaveProxy(proxy);
            var stored = await admin.GetProxyByName("Office");
            Assert.Equal(new object[] { proxy.Id, "proxy.local", 3128u }, new object[] { stored.Id, stored.Host, stored.Port });

            // A second save updates the row (its row version changes in the store and is read back).
            proxy.Port = 8080;
            await admin.SaveProxy(proxy);
            await admin.SaveProxy(proxy);
            Assert.Equal(8080u, (await admin.GetProxyById(proxy.Id)).Port);
        }

        [Fact]
        public async Task ListsWithoutSortTextPageInKeyOrder()
        {
            var admin = new ValnerelAdminImpl(this);
            var ids = new List<Guid>();
            for (int i = 0; i < 3; i++)
            {
                ids.Add(Guid.NewGuid());
                await admin.SaveProxy(new ProxyDTO { Id = ids[i], Name = "Proxy " + i, Host = "proxy.local", Port = 3128 });
            }

            var page = (await admin.GetProxyList("", 1, 1)).List;
            Assert.Equal(ids.OrderBy(id => id.ToString(), StringComparer.Ordinal).ElementAt(1), page.Single().Id);

            // The batch list and the worker's pending list page the same way.
            Assert.Empty((await new ValnerelCommImpl(this).GetBatchLogList("", 0, 10)).List);
            Assert.Empty((await new ValnerelIntraImpl(this).GetPendingBatchLogList(Guid.NewGuid())).List);
        }

        private ValnerelCommImpl CommWithFileStore()
        {
            HelperManager.ConfigManager.AppSettings["VALNERELStaticDataDir"] = Path.Combine(Path.GetTempPath(), "ValnerelDataTests", "Files");
            return new ValnerelCommImpl(this);
        }

        [Fact]
        public async Task AttachFilesWithoutIdsRemovesTheLinksAndKeepsTheFiles()
        {
            var comm = CommWithFileStore();
            Guid parent = Guid.NewGuid();
            Guid file = await comm.StartUploadFile(parent, Guid.Empty, "a.txt", "", "a.txt", "", "TXT", false, new byte[] { 1 }, 1);
            await comm.AttachFile(parent, file, "Tag");

            await comm.AttachFiles(parent, null, "Tag");
            Assert.Empty((await comm.GetAttachedFiles(parent)).List);
            Assert.NotNull(await comm.FindFileInfo(file));
        }

        [Fact]
        public async Task BatchLogItemsAreFilteredByDateBeforeTheyArePaged()
        {
            // A batch log needs a stored contract, whose row the entities can't write here: the rows are written in SQL.
            Guid batch = Guid.NewGuid(), older = Guid.NewGuid(), newer = Guid.NewGuid();
            using (var connection = new SQLiteConnection(_connectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "INSERT INTO Valnerel_BatchLog (Id, State, CreatedAt, CreatedByUserId, ModifiedAt, ModifiedByUserId, IsArchived, IsDeleted, ContractId, LogId) " +
                    "VALUES (@b, 'Done', @new, @b, @new, @b, 0, 0, @b, @b);" +
                    "INSERT INTO Valnerel_BatchLogItem (Id, Sequence, Type, State, CreatedAt, CreatedByUserId, ModifiedAt, ModifiedByUserId, IsArchived, IsDeleted, BatchLogId) " +
                    "VALUES (@o, 1, 'KeyMgmReceiveE000', 'Done', @old, @b, @old, @b, 0, 0, @b), (@n, 2, 'KeyMgmReceiveE000', 'Done', @new, @b, @new, @b, 0, 0, @b)";
                command.Parameters.AddWithValue("@b", batch);
                command.Parameters.AddWithValue("@o", older);
                command.Parameters.AddWithValue("@n", newer);
                command.Parameters.AddWithValue("@old", new DateTime(2020, 1, 1));
                command.Parameters.AddWithValue("@new", new DateTime(2024, 1, 1));
                command.ExecuteNonQuery();
            }

            var page = (await new ValnerelCommImpl(this).GetBatchLogItemList(new DateTime(2023, 1, 1), null, "CreatedAt", 0, 1)).List;
            Assert.Equal(newer, page.Single().Id);
        }

        [Fact]
        public void SessionIsFoundByContractAndType()
        {
            Guid contract = Guid.NewGuid(), session = Guid.NewGuid();
            using (var connection = new SQLiteConnection(_connectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "INSERT INTO Valnerel_Session (Id, IsAllowed, IsActive, SequenceNumber, ExpectedSequenceNumber, SentSequenceNumber, Type, " +
                    "CreatedAt, CreatedByUserId, ModifiedAt, ModifiedByUserId, IsArchived, IsDeleted, ContractId) VALUES (@s, 1, 1, 0, 0, 0, 'KeyMgmReceiveE000', @t, @s, @t, @s, 0, 0, @c)";
                command.Parameters.AddWithValue("@s", session);
                command.Parameters.AddWithValue("@c", contract);
                command.Parameters.AddWithValue("@t", new DateTime(2024, 1, 1));
                command.ExecuteNonQuery();
            }

            using (IEntityProvider provider = GetEntityProvider())
                Assert.Equal(session, provider.SessionProvider.FindByContract(contract, SessionType.KeyMgmReceiveE000).Id);
        }

        [Fact]
        public void ChecksumAndKeyFileCipherTakeLettersAboveLatin1()
        {
            // A user name or SBS login key with a euro sign: the checksum takes the letter's low byte, the cipher keeps it.
            Assert.Equal(new Crc().CalcCrc32("CHF \u00AC"), new Crc().CalcCrc32("CHF \u20AC"));
            Assert.Equal("Key \u20AC", ReverseCeasar.Decrypt(ReverseCeasar.Encrypt("Key \u20AC", 158), 158));
        }

        [Fact]
        public void TorlevexContractSettingsAreStoredAsTextAndReadBack()
        {
            // As ContractFactory keeps a contract's settings in its Parameter column.
            string stored = new TORLEVEXContractDTO { Password = "Passwort", SecretKey = "Schluessel", DeviceId = "Geraet-1" }.ToString();

            var read = Assert.IsType<TORLEVEXContractDTO>(ContractBaseDTO.FromString(stored));
            Assert.Equal(new[] { "Passwort", "Schluessel", "Geraet-1" }, new[] { read.Password, read.SecretKey, read.DeviceId });
        }
    }
}
