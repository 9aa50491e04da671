using System;
using System.IO;
using System.Linq;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.VistaDBMigration;

namespace ZalroRix.Shared.DAL.Tests
{
    /// <summary>
    /// The spellings of KindOfDB open the database that holds the tables they are used for.
    /// </summary>
    public class DatabaseKindTests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();

        public void Dispose() => databases.Dispose();

        [Fact]
        public void The_default_mandator_gets_the_permissions_listed_in_the_shared_database()
        {
            // The template lists the permissions a user can be given (Type 1).
            var listed = new PermissionCollection(KindOfDB.PmShared);
            // Only rows of Type 1 are counted as permissions that can be granted.
            listed.Query.Where(listed.Query.Type == 1);
            Assert.True(listed.Query.Load());

            int mandatorId = Mandator.AddDefaultMandator();

            var granted = new MandatorUserPermissionCollection(KindOfDB.UserData);
            granted.Query.Where(granted.Query.MandatorId == mandatorId);
            Assert.True(granted.Query.Load());
            // Both sides are sorted, so row order does not matter. Duplicates still have to match
            // one for one.
            Assert.Equal(listed.Select(p => p.ComponentPermission.Value).OrderBy(v => v), granted.Select(g => g.PermissionEnum.Value).OrderBy(v => v));
        }

        [Fact]
        public void The_old_configuration_file_is_looked_for_in_the_user_data_folder()
        {
            // BaseDataPath points at the Base subfolder, but the expected file lies one level up,
            // in databases.Folder itself.
            UserContext.Instance.BaseDataPath = Path.Combine(databases.Folder, "Base");

            Assert.Equal(Path.Combine(databases.Folder, "PmConfiguration.vdb4"), VistaDbMigration.GetVistaDbPathName(KindOfDB.MasterDb));
        }

        [Fact]
        public void A_copied_entity_keeps_its_empty_columns_empty()
        {
            // Copying a row (an eDocument, the mandator import) sets every column through SetProperty, empty ones as null.
            foreach (esEntity source in new esEntity[] { new Account(), new AccountParameter { LowerBasicAmount = 12.5m }, new AccountPerMandator(),
                new AccountTransactionImage(), new Contract(), new ContractDtaOrder(), new CostCenter(), new EDocDocumentFile(), new EDocNode(),
                new EDocPackage(), new EbppPayment(), new FinanceLinks(), new GlobalSettings(), new MandatorUser(), new MandatorUserPermission(), new Pain001BLevel(),
                new AccountTransaction { AccountTransactionId = Guid.NewGuid(), AccountId = Guid.NewGuid(), BookingDate = DateTime.Today, Amount = 1m },
                new StandingOrder { Id = Guid.NewGuid(), Active = true, FirstTime = DateTime.Today, StandingOrderType = 1, Abroad = false } })
            {
                // The copy is a fresh instance of the same entity type, filled column by column as
                // a row copy does it.
                var copy = (esEntity)Activator.CreateInstance(source.GetType());
                foreach (esColumnMetadata column in source.es.Meta.Columns)
                    copy.SetProperty(column.PropertyName, DalDBManager.GetProperty(source, column.Name));
                foreach (esColumnMetadata column in source.es.Meta.Columns)
                    Assert.Equal(DalDBManager.GetProperty(source, column.Name), DalDBManager.GetProperty(copy, column.Name));
            }
        }
    }
}
