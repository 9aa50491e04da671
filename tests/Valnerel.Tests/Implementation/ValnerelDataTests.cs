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
using Sellaza.Welletro.Valnerel.Implementation.ProcessLogic;
using XHelper;
using XHelper.ServiceContracts;
using Xunit;

namespace Valnerel.Tests.Implementation
{
    /// <summary>
    /// 028's services over 011's EntityProvider and 071's context on a SQLite file made from 071's schema, created as a host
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
